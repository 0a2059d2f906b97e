/*
 * Drives the character customization screen. SetupCaches builds m_UserCharacters from the user's
 * valid characters and appends one placeholder entry at the end. Next and back cycle
 * m_CurrentCharacterIndex through that list, and each visible character rebuilds the weapon page.
 * The weapon, clothes, chat, character and slot-purchase handlers open a sub-window, hide
 * WeaponMenue and ButtonMenue, and register an action with BackHistoryManager. That action closes
 * the window, calls back() to restore the menus, and calls Init() to rebuild the list from save
 * data. Init, which Start calls, must run before any handler that reads the current character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CUI_NewCharacterCustom_Menu : AUIScene
{
	[Serializable]
	class MenueButtonColumn
	{
		public Button Buttton;
		public GameObject Menue;
	}

	public enum ETabTypes
	{
		WEAPON,
		COSTUME,
		RADIO_CHAT,
		MY_MAP,
	}

	public delegate void OnClickCallMethod_SelectWeapon( CUI_HaveWeaponItem i_Item );

	[SerializeField]
	GameObject m_DataParent;

	[SerializeField]
	private Animator mainCanvasAnimator;

	[SerializeField]
	GameObject WeaponMenue;

	[SerializeField]
	GameObject ButtonMenue;

	GameObject m_SelectMenue;

	[SerializeField]
	private ETabTypes m_FirstTabType;

	[SerializeField]
	CUI_NewCharacterCustom_Character m_Character;

	[SerializeField]
	CUI_NewCharacterCustom_MenuWeapon m_WeaponPage;

	[SerializeField]
	private HomeSubScene SubSceneManager;

	/// <summary>
	/// Index into m_UserCharacters. It is set by Init and wrapped around by the next and back
	/// buttons.
	/// </summary>
	int m_CurrentCharacterIndex;

	CUI_NCC_SelectWeaponMenu m_SelectWeaponMenu;

	CUI_NCC_SelectRadioChatMenu m_SelectRadioChatMenu;

	[SerializeField]
	GameObject m_CharaDetailParent;

	[SerializeField]
	Text m_CharaNameText;

	[SerializeField]
	Text m_CharaInfoText;

	[SerializeField]
	Image m_CharaImage;

	[SerializeField]
	Button m_CloseCharaDetailButton;

	[SerializeField]
	Canvas m_FrontCanvas;

	[SerializeField]
	Camera m_UICamera;

	[SerializeField]
	CUIBuyWindowController m_CUIBuyWindowController;

	CUI_NCC_SelectCostumeMenu m_SelectCostumeMenu;

	CUI_NCC_SelectMyMapMenu m_SelectMyMapMenu;

	[SerializeField]
	GameObject m_NewReleaseCharacterEffectObject;

	/// <summary>
	/// Lets OnApplicationPause ignore a repeated pause or resume callback, so the server time
	/// resync runs only on a resume that follows a pause.
	/// </summary>
	private bool isSuspended = false;

	/// <summary>
	/// Holds a UIStatus value as an int, starting at Top. BackUIStatus acts only when this is
	/// Secound, and then steps it down one value.
	/// </summary>
	private int MoveStatus = (int)UIStatus.Top;


	private CSaveDataManager SaveMan
	{
		get { return CSaveDataManager.Instance; }
	}

	private CResourceManager ResMan
	{
		get { return CResourceManager.Instance; }
	}

	/// <summary>
	/// Rebuilt on every Init. After SetupCaches the last element is always the placeholder, so the
	/// list is never empty and Init's fallback to index 0 cannot go out of range.
	/// </summary>
	List<IUserCharacterData> m_UserCharacters = new List<IUserCharacterData>();

	/// <summary>
	/// Filled once, lazily, by CarryingCharactersData. Unlike m_UserCharacters it has no IsValid
	/// filter, no placeholder, and is never cleared.
	/// </summary>
	List<IUserCharacterData> m_CarryingCharacterData = new List<IUserCharacterData>();

	/// <summary>
	/// Assumes m_CurrentCharacterIndex is in range; Init falls back to 0 when PlayCharacterId is
	/// not in the list.
	/// </summary>
	IUserCharacterData GetCurrentUserCharaData()
	{
		return m_UserCharacters[m_CurrentCharacterIndex];
	}

	IUserCharacterData GetUserCharacter( int i_CharacterId )
	{
		foreach( var characterData in m_UserCharacters )
		{
			if( characterData.CharacterId == i_CharacterId )
			{
				return characterData;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns -1 when no entry has the id. Init treats -1 as "fall back to the first entry".
	/// </summary>
	int GetUserCharacterListIndex( int i_CharacterId )
	{
		for( int i = 0; i < m_UserCharacters.Count; ++i )
		{
			IUserCharacterData userChara = m_UserCharacters[i];
			if( userChara.CharacterId == i_CharacterId )
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Wraps from the last index to 0. With two valid characters plus the placeholder (Count 3),
	/// index 2 becomes 3, which is not below 3, so it resets to 0. The placeholder branch only
	/// hides the model and disables the data panel. A real character clears all character cue
	/// sheets before its page is refreshed.
	/// </summary>
	public void OnClick_ChangeNextCharacter()
	{
		m_CurrentCharacterIndex++;
		if( m_CurrentCharacterIndex >= m_UserCharacters.Count )
		{
			m_CurrentCharacterIndex = 0;
		}

		int nCharacterId = GetCurrentUserCharaData().CharacterId;

		//選択しているキャラが地雷というOP的な味付け用
		if( nCharacterId == 0 )
		{
			//操作できなくする
			m_DataParent.SetActive( false );

			//非表示にする
			m_Character.NonShowCharacterModel();
		}
		else
		{
			// 1キャラ1声にするためこの2行追加
			CMonoSingleton<CAdxManager>.Instance.RemoveCueSheet_AllCharacter();
			m_DataParent.SetActive( true );
			// The choice is saved as PlayCharacterId only when the character's reinforce state at
			// server time is EnableReinforce. Otherwise it is shown but not saved, and the next
			// Init returns to the previously saved character.
			if( GetCurrentUserCharaData().CheckReinforceState( CWebRequestManager.Instance.NowTime ) == EReinforceRemainState.EnableReinforce )
			{
				SaveMan.UserData.PlayCharacterId = nCharacterId;
			}

			SetShowCharacter( nCharacterId );
		}
	}

	/// <summary>
	/// Wraps from 0 to Count - 1, which is always the placeholder entry. So stepping back from the
	/// first character lands on the placeholder.
	/// </summary>
	public void OnClick_ChangeBackCharacter()
	{
		m_CurrentCharacterIndex--;
		if( m_CurrentCharacterIndex < 0 )
		{
			m_CurrentCharacterIndex = m_UserCharacters.Count - 1;
		}

		int nCharacterId = GetCurrentUserCharaData().CharacterId;

		//選択しているキャラが地雷というOP的な味付け用
		if( nCharacterId == 0 )
		{
			//操作できなくする
			m_DataParent.SetActive( false );

			//非表示にする
			m_Character.NonShowCharacterModel();
		}
		else
		{
			// 1キャラ1声にするためこの2行追加
			CMonoSingleton<CAdxManager>.Instance.RemoveCueSheet_AllCharacter();
			m_DataParent.SetActive( true );
			if( GetCurrentUserCharaData().CheckReinforceState( CWebRequestManager.Instance.NowTime ) == EReinforceRemainState.EnableReinforce )
			{
				SaveMan.UserData.PlayCharacterId = nCharacterId;
			}

			SetShowCharacter( nCharacterId );
		}
	}

	[SerializeField]
	private float m_NewReleaseWaitSec = 1.0f;

	/// <summary>
	/// Must be run through StartCoroutine. It waits m_NewReleaseWaitSec, runs the optional action,
	/// then waits another 0.1 seconds before hiding the release effect object.
	/// </summary>
	IEnumerator CloseNewCharacterEffect( Action i_ApplyAction = null )
	{
		yield return new WaitForSeconds( m_NewReleaseWaitSec );
		if( i_ApplyAction != null )
		{
			i_ApplyAction();
		}
		yield return new WaitForSeconds( 0.1f );
		m_NewReleaseCharacterEffectObject.gameObject.SetActive( false );
	}

	private void SetShowCharacter( int i_CharacterId )
	{
		IUserCharacterData charaData = GetUserCharacter( i_CharacterId );

		Apply_SetShowCharacter( i_CharacterId );
	}

	private void Apply_SetShowCharacter( int i_CharacterId )
	{
		IUserCharacterData charaData = GetUserCharacter( i_CharacterId );

		long nSlot0WeaponBelongId = charaData.GetWeaponBelongingId( (int)CPlayerPawn.EWeaponSlot.Slot0 );
		if( nSlot0WeaponBelongId == GameDefine.INVALID_ID )
		{
			nSlot0WeaponBelongId = -2;
		}

		int nWeaponId = SaveMan.UserData.GetWeaponData( nSlot0WeaponBelongId ).WeaponId;

		// The weapon page gets OnClick_SelectWeapon as its item callback, so slot taps on that
		// page come back to this class.
		m_WeaponPage.Init( charaData, OnClick_SelectWeapon );

        // SetUpEquipMapPage ends in ServerSync(false), so every character switch and every Init
        // triggers a sync.
        SetUpEquipMapPage();
	}

	private void SetupCaches()
	{
		m_UserCharacters.Clear();

		SaveMan.UserData.ForEachCharacterData( ( data ) =>
		{
			IUserCharacterData charaData = SaveMan.UserData.GetCharacterData( data.CharacterId );
			// Each entry is looked up again by CharacterId through GetCharacterData, and only
			// entries whose IsValid() passes are kept.
			if( charaData.IsValid() )
			{
				m_UserCharacters.Add( charaData );
			}
			return true;
		}
		);

		// キャラクタマークを表示するダミーキャラクタ無しキャラクタ追加するので最後に
		// ダミーキャラクタのCharacterIdは0。
		{
			var addCharaData = new CUserCharacterData();
			m_UserCharacters.Add( addCharaData );
		}
	}

	List<IUserCharacterData> CarryingCharactersData
	{
		get
		{
			// The list is refilled only while it is empty. If the user has no character data,
			// every access iterates the save data again.
			if( m_CarryingCharacterData.Count == 0 )
			{
				SaveMan.UserData.ForEachCharacterData( ( data ) =>
				{
					m_CarryingCharacterData.Add( data );
					return true;
				}
				);
			}

			return m_CarryingCharacterData;
		}
	}

	/// <summary>
	/// The clicked item's slot is only logged. The window is opened for the item whose slot value
	/// equals the current WeaponSlotCount. For example, with WeaponSlotCount 2 it targets slot
	/// value 2, the first locked slot when slots count from 0.
	/// </summary>
	public void OnClick_ConfSlotUnLock( CUI_HaveWeaponItem i_Item )
	{
		CPlayerPawn.EWeaponSlot nSlotNo = i_Item.GetSot();
		int nNowCharacterSlotNum = GetCurrentUserCharaData().WeaponSlotCount;

		Debug.Log( "OnClick_ConfSlotUnLock ... " + nSlotNo );

		CreateUnLockItemBuyConfWindow( m_WeaponPage.GetItem( (CPlayerPawn.EWeaponSlot)nNowCharacterSlotNum ) );
	}

	/// <summary>
	/// Reads the definition from m_Character rather than from m_UserCharacters. The sprite is
	/// replaced only when the load returns one, so a missing image keeps the previous picture.
	/// </summary>
	public void OnClick_OpenCharacterDetail()
	{
		Debug.Log( "OnClick_OpenCharacterDetail" );

		ICharacterDef cd = m_Character.CurrentCharacterDef;

		m_CharaNameText.text = cd.Name;
		m_CharaInfoText.text = cd.Description;

		Sprite pic = CResourceManager.Instance.Load<Sprite>( cd.PicResPath );
		if( pic != null )
		{
			m_CharaImage.sprite = pic;
		}

		m_CharaDetailParent.SetActive( true );
	}

	public void OnClick_CloseCharacterDetail()
	{
		Debug.Log( "OnClick_CloseCharacterDetail" );
		m_CharaDetailParent.SetActive( false );
	}

	public void Save()
	{
		CUserData.EDBResult eSaveResult = CUserData.EDBResult.FailedUnknown;
		SaveMan.SaveUserDataAsync( ( CUserData.EDBResult eResult ) =>
		{
			eSaveResult = eResult;
		} );

		//セーブに失敗したらエラー表示を出す
		if( CUserData.IsFailed( eSaveResult ) )
		{
			Debug.Log( "error" );
		}
	}

	/// <summary>
	/// Rebuilds the cache first, so GetUserCharacterListIndex searches current save data. If the
	/// saved PlayCharacterId is not in the list, both the index and the id come from entry 0.
	/// </summary>
	public void Init()
	{
		SetupCaches();

		int nCharacterId = SaveMan.UserData.PlayCharacterId;
		m_CurrentCharacterIndex = GetUserCharacterListIndex( nCharacterId );
		if( m_CurrentCharacterIndex < 0 )
		{
			m_CurrentCharacterIndex = 0;
			nCharacterId = m_UserCharacters[0].CharacterId;
		}

		SetShowCharacter( nCharacterId );
	}

	/// <summary>
	/// The close-detail listener is added only when the button is assigned. Init runs before the
	/// tutorial check.
	/// </summary>
	void Start()
	{
		if( m_CloseCharaDetailButton != null )
		{
			m_CloseCharaDetailButton.onClick.AddListener( () =>
			{
				OnClick_CloseCharacterDetail();
			} );
		}
		Init();

		CUITutorialAdventure.GetInstanceWithCheck( ETutorialFirstView.CharacterCustomTop );
	}

	/// <summary>
	/// 武器選択時の処理
	/// </summary>
	/// <param name="i_Item"></param>
	public void OnClick_SelectWeapon( CUI_HaveWeaponItem i_Item )
	{
		// The server time sync is started but not awaited. The window itself opens only from
		// CheckWeaponSyncAction's success callback.
		StartCoroutine( CWebRequestManager.Instance.ServerTimeSync() );

		CSaveDataManager.Instance.CheckWeaponSyncAction(
			() =>
			{
				var win = SelectWeaponWindow.GetInstance( gameObject.transform, GetCurrentUserCharaData(), (int)i_Item.GetSot() );
				WeaponMenue.SetActive( false );
				ButtonMenue.SetActive( false );

				HomeSceneManager.instance.SetHeaderTitle( "武器選択" );

				// Undo order: close the window, restore the menus, then back() and Init(), so the
				// weapon page is rebuilt for the saved character.
				BackHistoryManager.Instance.AddAction( () =>
					{
						win.Close();
						WeaponMenue.SetActive( true );
						ButtonMenue.SetActive( true );
						back();
						Init();
					}
				);
			}
			,
			() =>
			{
				CUICmnMessageWin cmnWin = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
				cmnWin.OpenCommonWindowOk(
					"通信エラー", "データの取得に失敗しました。\n通信状態の良いところでやり直してください", () =>
					{
						// On sync failure no window is opened and no history action is registered.
						// Only back() runs after the OK button.
						back();
					}, string.Empty
				);
			}
		);

	}

	/// <summary>
	/// 衣装選択時の処理
	/// </summary>
	public void OnClick_SelectClothes()
	{
		var win = SelectClothesWindow.GetInstance( gameObject.transform, GetCurrentUserCharaData() );
		WeaponMenue.SetActive( false );
		ButtonMenue.SetActive( false );

		HomeSceneManager.instance.SetHeaderTitle( "衣装選択" );

		BackHistoryManager.Instance.AddAction( () =>
			{
				win.Close();
				back();
				Init();
			}
		);
	}

	/// <summary>
	/// チャット選択時の処理
	/// </summary>
	public void OnClick_SelectChat()
	{
		var win = SelectChatWindow.GetInstance( gameObject.transform, GetCurrentUserCharaData() );
		HomeSceneManager.instance.SetHeaderTitle( "ボイス選択" );
		WeaponMenue.SetActive( false );
		ButtonMenue.SetActive( false );

		HomeSceneManager.instance.SetHeaderTitle( "チャット選択" );

		BackHistoryManager.Instance.AddAction( () =>
			{
				win.Close();
				back();
				Init();
			}
		);
	}

	/// <summary>
	/// キャラクター選択時の処理
	/// </summary>
	public void OnClick_SelectCharacter()
	{
		var win = SelectCharacterManager.GetInstance( gameObject.transform );
		WeaponMenue.SetActive( false );
		ButtonMenue.SetActive( false );

		HomeSceneManager.instance.SetHeaderTitle( "キャラ選択" );


		// When the panel exists, its home return button also closes this window and re-runs Init,
		// so leaving through home rebuilds the screen just like the back action.
		if( CUIFundagePanel.instance != null )
		{
			CUIFundagePanel.instance.HomeReturnButton.RegisterReturnEvent( win.Close );
			CUIFundagePanel.instance.HomeReturnButton.RegisterReturnEvent( Init );
		}

		BackHistoryManager.Instance.AddAction( () =>
			{
				back();
				win.Close();
				Init();
			}
		);
	}

	public void ClosedWeaponSelectWindow( long i_WeaponBelongingId )
	{
		IUserCharacterData chData = GetCurrentUserCharaData();

		// Rebuilds the weapon page from current save data before the sync call at the end.
		m_WeaponPage.Init( chData, OnClick_SelectWeapon );

		// キャラに反映されているのか見る。
		IUserWeaponData wepData = SaveMan.UserData.GetWeaponData( i_WeaponBelongingId );
		if( wepData != null )
		{
			if( m_Character.GetWeaponId() != wepData.WeaponId )
			{
			}
		}

		CUIFundagePanel.instance.ServerSync( false );
	}

	/// <summary>
	/// The chat menu gets the character id and the tapped item's slot index. Closing it only
	/// triggers a server sync.
	/// </summary>
	public void OnClick_SlotRadioChat( CUI_NCC_RadioChatItem i_Item )
	{
		m_SelectRadioChatMenu = CUI_NCC_SelectRadioChatMenu.GetInstance( gameObject.transform, GetCurrentUserCharaData().CharacterId, i_Item.GetSotIndex() );
		m_SelectRadioChatMenu.SetClosedFunc( ColosedRadioChatWindow );

		m_SelectRadioChatMenu.gameObject.SetActive( true );
	}

	public void ColosedRadioChatWindow()
	{
		CUIFundagePanel.instance.ServerSync( false );
	}

	public void OnClick_SlotCostume( CUI_NCC_CostumeItem i_Item )
	{
		// キャラの服を着せかえることができないキャラの場合、服を変更する処理へ遷移しない
		if( !m_Character.IsEffectiveClothChangeCharacterId( GetCurrentUserCharaData().CharacterId ) )
		{
			CMonoSingleton<CAdxManager>.Instance.PlaySysSE( CAdxManager.SeId_IG_TakeDamage0 );
			return;
		}

		// The front canvas is hidden while the costume menu is open. ColosedCostumeWindow, passed
		// as the close callback, shows it again.
		m_FrontCanvas.gameObject.SetActive( false );

		// The current character id is passed twice, as both the character and the model character.
		m_SelectCostumeMenu = CUI_NCC_SelectCostumeMenu.GetInstance( gameObject.transform, GetCurrentUserCharaData().CharacterId, GetCurrentUserCharaData().CharacterId, i_Item.GetSotIndex(), m_UICamera, m_Character );
		m_SelectCostumeMenu.SetClosedFunc( ColosedCostumeWindow );

		m_SelectCostumeMenu.gameObject.SetActive( true );
	}

	public void ColosedCostumeWindow()
	{
		m_FrontCanvas.gameObject.SetActive( true );
		CUIFundagePanel.instance.ServerSync( false );
	}

	/// <summary>
	/// 現在選択しているベースマップのデータを取得
	/// </summary>
	/// <returns></returns>
	public static IBaseMapDef GetBaseMapDef()
	{
		// Returns the map menu's definition as-is, even when IsNull() reports true.
		IBaseMapDef bManDef = CUI_NCC_SelectMyMapMenu.GetCurrentBaseMapDef();
		if( bManDef.IsNull() )
		{
			// 取得できなかった場合はそのまま（表示しない）のほうが良さそう
		}
		return bManDef;
	}

	public void OnClick_SelectMyMap()
	{
		m_SelectMyMapMenu = CUI_NCC_SelectMyMapMenu.GetInstance( gameObject.transform );
		// Closing the map menu runs SetUpEquipMapPage, which ends in a server sync.
		m_SelectMyMapMenu.SetClosedFunc( SetUpEquipMapPage );

		m_SelectMyMapMenu.gameObject.SetActive( true );
	}

	public void SetUpEquipMapPage()
	{
		IBaseMapDef bManDef = CUI_NCC_SelectMyMapMenu.GetCurrentBaseMapDef();
		if( bManDef.IsNull() )
		{
		}

		CUIFundagePanel.instance.ServerSync( false );
	}

	/// <summary>
	/// Shows the buy window, then looks for a shop item to sell. If none is found, it hides the
	/// window again and registers nothing.
	/// </summary>
	void CreateUnLockItemBuyConfWindow( CUI_HaveWeaponItem i_Item )
	{
		m_CUIBuyWindowController.gameObject.SetActive( true );

		//現在の選択キャラ
		ECharacter nowCharacterType = ResMan.DB.GetCharacterDef( GetCurrentUserCharaData().CharacterId ).CharaType;

		//ゲットするアイテムデータ
		ILimitIncreaserDef setLimitIncDef = null;
		IShopItemDef setShopItemDef = null;

		DateTime now = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
		//テーブル回して検索
		ResMan.DB.ForEachShopItemDef( ( shopItemDef ) =>
		{
			//ショップIDの中にリミットプラス系がなかったらスキップ
			IShopItemElement limiterElement = shopItemDef.GetElement( EShopItemType.LimitIncreaser );
			if( limiterElement == null )
			{
				return true;
			}

			//現在販売中でなかったらスキップ
			if( !shopItemDef.CheckOpened( now ) )
			{
				return true;
			}

			//リミットプラスアイテムIDの設定
			ILimitIncreaserDef s = ResMan.DB.GetLimitIncreaserDef( limiterElement.ItemId );
			if( s == null )
			{
				return true;
			}

			//取得できるのが武器スロットでなければスキップ
			if( s.Category != ELimitIncreaseCategory.WeaponSlot )
			{
				return true;
			}

			//選択中のキャラと取得できるキャラが合っているかチェック
			if( s.Character == nowCharacterType )
			{
				setShopItemDef = shopItemDef;
				setLimitIncDef = s;
				return false;
			}

			return true;
		}
		);

		//ダメだったらエラー出しとく
		if( setShopItemDef == null || setLimitIncDef == null )
		{
			Debug.Log( "error : data is null" );
			m_CUIBuyWindowController.gameObject.SetActive( false );
			return;
		}

		// Back-key path: close the buy window, restore the menus, then back() and Init().
		BackHistoryManager.Instance.AddAction( () =>
			{
				m_CUIBuyWindowController.ClosedWindow();
				WeaponMenue.SetActive( true );
				ButtonMenue.SetActive( true );
				back();
				Init();
			}
		);

		// The cancel path does the same restore work itself. It then pops the history action
		// registered just above, so no stale entry for the closed window is left.
		Action cenceledAction = ()=>
		{
			BackKeyContoroller.Instance.EnableBackKey();
			WeaponMenue.SetActive( true );
			ButtonMenue.SetActive( true );
			back();
			Init();


			BackHistoryManager.Instance.PopAction();
		};

		m_CUIBuyWindowController.StartBuyConf( EShopItemType.LimitIncreaser, setLimitIncDef.Id, setLimitIncDef.Name, setShopItemDef.Id, setShopItemDef.CellingPriceRMoney, setShopItemDef.CellingPriceGMoney,
			( i_BelongingId ) =>
			{
				// A belonging id of -1 means nothing was bought. Otherwise the slot is unlocked
				// and the weapon page rebuilt only after the character info sync reports back.
				if( i_BelongingId != -1 )
				{
					//サーバーに通知
					SaveMan.SrvSyncC_CharacterInfo( ESrvSyncOp.Update, () =>
					{
						BackKeyContoroller.Instance.EnableBackKey();
						i_Item.UnLockSlot();
						var chData = GetCurrentUserCharaData();
						m_WeaponPage.Init( chData, OnClick_SelectWeapon );
						CUIFundagePanel.instance.ServerSync( false );
					}
					);
				}

				// Runs on both outcomes, so the buy window is hidden before the server callback
				// above arrives.
				m_CUIBuyWindowController.gameObject.SetActive( false );
			}
			, "購入", string.Empty, (int)CResourceManager.Instance.DB.ChatacterIdToType( GetCurrentUserCharaData().CharacterId ), cenceledAction
		);
	}

	/// <summary>
	/// In any state other than Secound it only logs. In Secound it hides m_SelectMenue if set,
	/// shows WeaponMenue, and steps MoveStatus down to Top.
	/// </summary>
	public void BackUIStatus()
	{
		Debug.Log( "MoveStatus::" + MoveStatus );

		if( MoveStatus == (int)UIStatus.Secound )
		{
			if( m_SelectMenue != null )
			{
				m_SelectMenue.SetActive( false );
			}
			if( WeaponMenue != null )
			{
				WeaponMenue.SetActive( true );
			}
			MoveStatus--;
		}
	}

	public UIStatus GetMoveStatuts()
	{
		return (UIStatus)MoveStatus;
	}

	/// <summary>
	/// Shared by every back and cancel action: resets the header title, re-enables both menus, asks
	/// HomeSceneManager to go back a state, and replays the sub-scene show animation.
	/// </summary>
	private void back()
	{
		HomeSceneManager.instance.SetHeaderTitle( "編成" );
		WeaponMenue.SetActive( true );
		ButtonMenue.SetActive( true );
		HomeSceneManager.instance.TryChangeStateBack( false );
		mainCanvasAnimator.Play( GameDef.ShowSubSceneAnimationName );
	}

	/// <summary>
	/// The order is relied on: BackUIStatus decrements the stored int, so Secound minus one is Top.
	/// </summary>
	public enum UIStatus
	{
		MoveScene,
		Top,
		Secound,
		Third
	}


    // アプリケーションが一時停止/再開した際の処理
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // アプリケーションが一時停止された時の処理
            if (isSuspended)
            {
                // 二重Pause対策
                return;
            }
            isSuspended = true;
        }
        else
        {
            // アプリケーションが再開された時の処理
            // 二重Resume対策
            if (!isSuspended)
            {
                return;
            }
            isSuspended = false;
            // A real resume restarts the server time sync, which the reinforce check and the shop
            // opening checks read as NowTime.
            StartCoroutine(CWebRequestManager.Instance.ServerTimeSync());
        }
    }
}
