/*
 * Displays one weapon's stats, description, picture, rarity and name in a single window shared
 * through a static reference, and drives selling that weapon. GetInstance instantiates the prefab
 * once and refills it through Set on every call. Set stores the id, belonging id, name and price
 * that the sell flow reads later. OnClick_SellButton asks the buy window controller for
 * confirmation and routes an equipped weapon through CUI_NCC_WeaponMenu.SetEquipDustWeapon first.
 * StartSell then hands the sale to the controller, passing FinishSell, which hides both windows
 * and fires the caller's callback once.
 */
using UnityEngine;

using Pb;




public class CUI_WeaponDataWindow : CMonoBehaviour
{
	const string MESSAGE_SELL_EQUIPING_TO_DUST_OPTION = "\r\n<color=red>※この武器は、{0}が装備中です。\r\n装備中の武器を売却すると装備解除されます。</color>";
	
	/// <summary>
	/// Shared by all GetInstance calls, so one window is reused; Delete resets it so the next call
	/// instantiates again.
	/// </summary>
	static CUI_WeaponDataWindow	m_Instance;

	[ SerializeField ] UnityEngine.UI.Text			m_WeaponNameText	= null;
	[ SerializeField ] UnityEngine.UI.Image			m_WeaponImage		= null;
	[ SerializeField ] GameObject[]					m_RarityList		= null;

	[ SerializeField ] UnityEngine.UI.Text			m_SpecValues		= null;
	[ SerializeField ] UnityEngine.UI.Text			m_ExplanationText	= null;

	[ SerializeField ] UnityEngine.UI.Button		m_CloseButton		= null;
	[ SerializeField ] UnityEngine.UI.Button		m_SellButton		= null;
	[ SerializeField ] UnityEngine.UI.Text			m_SellPriceText		= null;
	[ SerializeField ] UnityEngine.UI.Button		m_EntryBazaarButton	= null;	// 武器バザー検討対応
	/// <summary>
	/// Replaced only by a non-null argument to Set and cleared once FinishSell invokes it, so each
	/// stored callback fires at most once.
	/// </summary>
	System.Action<bool> m_FinishSellFunc = null;
	
	int					m_WeaponId		= 0;
	long				m_BelongingId	= 0;
	string				m_WeaponName	= string.Empty;
	int					m_SellPrice		= 0;

	CUIBuyWindowController	m_BuyWindowController	= null;
	
	/// <summary>
	/// Returns null only when the prefab fails to instantiate; otherwise the existing window is
	/// refilled, so earlier references to it show the new weapon.
	/// </summary>
	public static CUI_WeaponDataWindow	GetInstance( IWeaponDef i_WeaponDef, IUserWeaponData i_UserWeaponData, Transform i_Parent = null, CUIBuyWindowController i_BuyWindowController = null, System.Action<bool > i_FinishSellFunc = null )
	{
		if ( m_Instance == null )
		{
			// プレハブの取得.
			GameObject tmp = GameObject.Instantiate( CMonoSingleton< CResourceManager >.Instance.Load( "Prefabs/UI/OutGame/" + "WeaponDataWindow" ), new Vector3 ( 0.0f, 0.0f, 0.0f ), Quaternion.identity ) as GameObject;
			if ( tmp == null )
			{
				return null;
			}
			m_Instance = tmp.GetComponent< CUI_WeaponDataWindow >();
		}
		if ( i_Parent != null )
		{
			m_Instance.gameObject.transform.SetParent( i_Parent, false );
		}
		m_Instance.Set( i_WeaponDef, i_UserWeaponData, i_BuyWindowController, i_FinishSellFunc );
		
		return m_Instance;
	}
	
	public void	Delete()
	{
		if ( m_Instance != null )
		{
			Destroy( m_Instance.gameObject );
			m_Instance = null;
		}
	}

	public void	Set( IWeaponDef i_WeaponDef, IUserWeaponData i_UserWeaponData, CUIBuyWindowController i_BuyWindowController, System.Action<bool> i_FinishSellFunc )
	{
		// The figures in parentheses below come from the applied perf parameters fetched with
		// true, beside the GetSpecParam values fetched with false.
		CUI_WeaponStatusTexts.CStatusParam sParam = CUI_WeaponStatusTexts.GetSpecParam( i_WeaponDef, i_UserWeaponData );

		IWeaponPerfParams perfParam = i_UserWeaponData.GetAppliedPerfParams( true );
		
		// ステータスの設定.
		m_SpecValues.text = string.Format	( "{0} ({1}) \r\n{2} ({3}) \r\n{4}\r\n{5}/{6}\r\n{7}\r\n{8}\r\n{9}\r\n{10}\r\n{11}"
											, sParam.m_Attack_Man.ToString( "0.#" )
											, perfParam.StrengthParams.DamageToHuman.ToString( "0.#" )
											, sParam.m_Attack_Obj.ToString( "0.#" )
											, perfParam.StrengthParams.DamageToMaterial.ToString( "0.#" )
											, sParam.m_Weight.ToString( "0.#" )
											, sParam.m_Bullet1.ToString( "0.#" )
											, sParam.m_Bullet2.ToString( "0.#" )
											, sParam.m_CollectionBulletRate.ToString( "0.#" )
											, sParam.m_Distance.ToString( "0.#" )
											, sParam.m_ShotRate.ToString( "0.#" )
											, sParam.m_Burst.ToString( "0.#" )
											, sParam.DeteriorationLevelText
										);
		m_ExplanationText.text = i_WeaponDef.Description;


		int level = 0;
		if ( i_UserWeaponData != null
			&& i_UserWeaponData != null
			)
		{
			level = i_UserWeaponData.Level;
		}

		// ボタンの設定.
		m_SellButton.gameObject.SetActive( i_BuyWindowController == null ? false : true );

		// 売却ボタンを表示.
		m_SellPriceText.transform.parent.gameObject.SetActive( m_SellButton.gameObject.activeSelf );

		// 売却に関する処理.
		if ( i_BuyWindowController != null )
		{
			// 売値の決定.
			m_BuyWindowController = i_BuyWindowController;
			// The sell button is shown and a price set only when a controller is given. The price
			// is (server level / 10 + 1) × trade-in price: a server level of 5 and a trade-in
			// price of 200 give 1.5 × 200 = 300, and a half such as 302.5 rounds away from zero to
			// 303.
			double sellPrice = ( CUserWeaponData.GetServerLevel( i_UserWeaponData.Level ) / 10.0 + 1.0 ) * i_WeaponDef.TradeInPriceGMoney;
			m_SellPrice = (int)System.Math.Round( sellPrice, System.MidpointRounding.AwayFromZero );
			m_SellPriceText.text = m_SellPrice.ToString();
		}
		m_WeaponId = i_WeaponDef.Id;
		m_BelongingId = i_UserWeaponData.BelongingId;


		// Level 0 or below leaves the bare name, and level 3 appends "+3"; this is also the name
		// passed to the sell confirmation.
		m_WeaponName = i_WeaponDef.Name + ( level <= 0 ? string.Empty : string.Format( "+{0}", level ) );
		m_WeaponNameText.text = m_WeaponName;

		// 武器画像のロード.
		Sprite weaponPicture	= CMonoSingleton< CResourceManager >.Instance.Load< Sprite >(	i_WeaponDef.PicResPath );
		if ( weaponPicture != null )
		{
			m_WeaponImage.sprite	= weaponPicture;
		}
		
		// レアリティの設定.
		if ( m_RarityList != null )
		{
			// The rarity is the count of lit markers from the start: rarity 3 with five markers
			// activates indexes 0 to 2 and hides 3 and 4.
			int i = (int)i_WeaponDef.Rarety;
			
			for ( int j = 0; j < m_RarityList.Length; j++ )
			{
				m_RarityList[ j ].SetActive( j < i ? true : false );
			}
		}
		
		if ( i_FinishSellFunc != null )
		{
			m_FinishSellFunc = i_FinishSellFunc;
		}
		
	}

	// Use this for initialization
	void Start () 
	{
		// Start runs once per component, so each listener is added once; closing only deactivates
		// the object, so the shared instance can be reused.
		m_CloseButton.onClick.AddListener
		(
			delegate() 
			{
				gameObject.SetActive( false );
			}
		);	
		
		// 売却ボタン.
		m_SellButton.onClick.AddListener
		(
			delegate() 
			{
				OnClick_SellButton ();
			}
		);
		
		// 武器バザー検討対応.
		if ( m_EntryBazaarButton != null )
		{
			m_EntryBazaarButton.onClick.AddListener
			(
				delegate() 
				{
					OnClick_EntryBazaar ();
				}
			);
		}
	}
	
	public void	OnClick_SellButton()
	{
		// 操作音.
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE( CAdxManager.SeId_Ok );

		// 売却ウィンドウを表示.
		m_BuyWindowController.gameObject.SetActive( true );
		
		int characterId = 0;
		int slotIndex = 0;
		// When the belonging id is equipped, the character's first name fills the red warning
		// appended to the confirmation, and the slot index is kept for the unequip step.
		bool equipedFlag = CUI_NCC_WeaponMenu.GetEquipCharaIdAndSlotIndex( m_BelongingId, out characterId, out slotIndex );
		string optionMessage = !equipedFlag ? string.Empty : string.Format( MESSAGE_SELL_EQUIPING_TO_DUST_OPTION, CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef( characterId ).FirstName );
		// 売却ウィンドウの表示.
		m_BuyWindowController.StartSellConf(
			m_WeaponName,
			m_SellPrice,
			(bool i_SellStart) => {
				// On confirmation, an equipped weapon goes to SetEquipDustWeapon with StartSell as
				// its callback, while an unequipped one sells at once; cancelling ends through
				// FinishSell(false).
				if( i_SellStart )
				{
					if( equipedFlag )
					{
						m_BuyWindowController.gameObject.SetActive( true );
						CUI_NCC_WeaponMenu.SetEquipDustWeapon(characterId, slotIndex, this, m_BuyWindowController.GetCmnMessageWin(), StartSell);
					}
					else
					{
						StartSell();
					}
				}
				else
				{
					FinishSell( false );
				}
			},
			optionMessage
		);
	}

	/// <summary>
	/// The default of true lets it be called directly; a false result returns without selling or
	/// calling FinishSell, so both windows stay as they are.
	/// </summary>
	public void StartSell( bool i_ApiResult = true )
	{
		if( !i_ApiResult )
		{
			return;
		}
		m_BuyWindowController.StartSell( EShopItemType.Weapon, m_WeaponId, m_BelongingId, m_SellPrice, FinishSell );

	}

	void FinishSell( bool i_SellEndFlag )
	{
		m_BuyWindowController.gameObject.SetActive( false );
		
		// 送ったデリゲートを呼び出す.
		if ( m_FinishSellFunc != null )
		{
			// 武器選択ウィンドウ書き換えメソッドが保存されてたら呼び出す.
			m_FinishSellFunc ( i_SellEndFlag );
			m_FinishSellFunc = null;
		}
		
		gameObject.SetActive( false );
	}
	
	/// <summary>
	/// 武器バザー検討対応.
	/// バザーへ登録.
	/// </summary>
	public void	OnClick_EntryBazaar()
	{
		Debug.Log( "TODO-EntryBazaar_武器：バザーへの登録処理は未実装です" );

		// 操作音.
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE( CAdxManager.SeId_Ok );
	}

	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// 武器選択ウィンドウ表示用.
	/// </summary>
	public void	Open()
	{
		// 操作音.
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE( CAdxManager.SeId_Popup );
		
		gameObject.SetActive( true );
	}
}
