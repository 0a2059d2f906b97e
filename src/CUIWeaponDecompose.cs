/*
 * Runs the weapon decomposition flow. GetInstance creates or reuses a shared window from a prefab.
 * OnClick_OpenDetailWindow loads the weapon through Init and asks for confirmation,
 * CheckEquipChara asks again if the weapon is equipped, and WeaponDecompose sends the request over
 * the web socket. Init fills the weapon data, display name, equip flag, character and slot that
 * all later steps read, so it runs first. On success the weapon is removed from local save data
 * and saved, the result window lists gained materials, and closing it starts a full server sync
 * and ends the item box's sale.
 */
using UnityEngine;

public class CUIWeaponDecompose : MonoBehaviour
{
	private const string MESSAGE_DECOMPOSE_WEAPON_WARNING = "{0}を分解しますか？\r\n<color=red>※分解した武器は無くなります。</color>";
	private const string MESSAGE_SELL_EQUIPING_TO_DUST_OPTION = "<color=red>この武器は、{0}が装備中です。\r\n本当に分解しますか？\r\n※分解した武器は無くなります。</color>";

	[SerializeField] private CUICmnMessageWin m_CmnMessageWin;
	[SerializeField] private CUIWeaponDecomposeWin m_DecomposeWin;
	[SerializeField] private CUI_NewItemBoxWeapon m_ItemBoxWeapon;
	private IWeaponDef          m_SelectWeaponDef;
	private CUserWeaponData     m_SelectUserWeaponData;
	private string              m_WeaponName;
	bool equipedFlag;

	int characterId;
	int slotIndex;

	private static CUIWeaponDecompose mInstance;

	private CSaveDataManager SaveMan { get { return CMonoSingleton<CSaveDataManager>.Instance; } }
	private CResourceManager ResMan   { get { return CMonoSingleton<CResourceManager>.Instance;  } }
	private CWebSocketManager WebSockMan   { get { return CMonoSingleton<CWebSocketManager>.Instance;  } }

	#region DebugCode
	[SerializeField] Pb.PBWeaponDecomposeResp.Status DebugSendResult;
	#endregion

	private CUIWeaponDecompose()
	{
	}

	public static CUIWeaponDecompose GetInstance( Transform i_Parent )
	{
		// The prefab is instantiated only on first use; later calls reuse the static instance.
		if( mInstance == null )
		{
			GameObject InstanceObj = Instantiate( CMonoSingleton<CResourceManager>.Instance.Load( "Prefabs/UI/OutGame/WeaponDecomposeWindow" ) , new Vector3(0, 0 , 0 ) , Quaternion.identity ) as GameObject;
			if( InstanceObj == null )
			{
				return null;
			}

			mInstance = InstanceObj.GetComponent< CUIWeaponDecompose >();
		}

		if( i_Parent != null ) {
			// Setting transform.parent keeps world position, so the local position is reset to
			// zero afterwards.
			mInstance.gameObject.transform.parent = i_Parent;
		}
		mInstance.gameObject.transform.localPosition = new Vector3(0, 0 , 0 );

		if( mInstance == null ) {
			mInstance = new CUIWeaponDecompose();
		}

		mInstance.gameObject.SetActive( true );

		return mInstance;
	}

	public void CloseWindow()
	{
		gameObject.SetActive( false );
	}

	public void Init( long i_BelongingId )
	{
		IUserWeaponData data          = this.SaveMan.UserData.GetWeaponData( i_BelongingId );
		this.m_SelectUserWeaponData      = new CUserWeaponData( data );
		this.m_SelectWeaponDef           = this.ResMan.DB.GetWeaponDef( data.WeaponId);
		// E.g. rarity 3 at level 2 becomes "【☆3】" + name + "+2"; level 0 or below drops the
		// suffix.
		m_WeaponName = "【☆" + ( (int)m_SelectWeaponDef.Rarety ).ToString() + "】" + m_SelectWeaponDef.Name + ( m_SelectUserWeaponData.Level <= 0 ? string.Empty : string.Format( "+{0}", m_SelectUserWeaponData.Level ) );

		characterId = 0;
		slotIndex = 0;
		// The returned flag and the out character id and slot feed the second confirmation and the
		// equip handling on success.
		equipedFlag = CUI_NCC_WeaponMenu.GetEquipCharaIdAndSlotIndex( m_SelectUserWeaponData.BelongingId , out characterId , out slotIndex );
	}

	public void OnClick_OpenDetailWindow( CUI_HaveWeaponItem i_Item )
	{
		Init( i_Item.m_ItemData.m_BelongingId );

		m_CmnMessageWin.IsVisible             = true;
		m_CmnMessageWin.TitleText             = "分解";
		m_CmnMessageWin.SetMessageText( 0, string.Format( MESSAGE_DECOMPOSE_WEAPON_WARNING , m_WeaponName ) );
		m_CmnMessageWin.ButtonSet             = CUICmnMessageWin.EButtonSet.OkCancel;
		m_CmnMessageWin.OnButtonClickCallback = ( int buttonId ) =>
		{
			// The same message window is reused for the next prompt, so it closes before the next
			// step reconfigures it; button 0 means OK.
			m_CmnMessageWin.Close( () =>
				{
					m_CmnMessageWin.IsVisible = false;

					if( buttonId == 0 )
					{
						CheckEquipChara();
					}
				}
			);
		};
		m_CmnMessageWin.Open();
	}


	private void CheckEquipChara()
	{
		if( equipedFlag )
		{
			m_CmnMessageWin.IsVisible = true;
			m_CmnMessageWin.TitleText = "装備中の武器";
			m_CmnMessageWin.SetMessageText( 0, string.Format(  MESSAGE_SELL_EQUIPING_TO_DUST_OPTION ,  CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef( characterId ).FirstName ) );
			m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
			m_CmnMessageWin.OnButtonClickCallback = ( int buttonId ) => 
			{
				m_CmnMessageWin.Close( () =>
				{
					m_CmnMessageWin.IsVisible = false;
					if( buttonId == 0 )
					{
						WeaponDecompose();
					}
				});
			};
			m_CmnMessageWin.Open();
		}
		else
		{
			WeaponDecompose();
		}
	}

	void WeaponDecompose()
	{
		Pb.PBWeaponDecompose req = new Pb.PBWeaponDecompose();

		req.WeaponId = m_SelectUserWeaponData.BelongingId;

		WebSockMan.Send( req , this , 
			( EWebSockResult i_Result , object i_pbRespObj ) =>
			{
				Debug.Log( i_Result );
				// Error or timeout only logs, with no dialog, so the window stays as it was.
				if( i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout )
				{
					Debug.Log("Error");
					return;
				}

				Pb.PBWeaponDecomposeResp resp = i_pbRespObj as Pb.PBWeaponDecomposeResp;

				string message = string.Empty;
				// Only ERROR_NOT_DECOMPOSE counts as failure; every other status,
				// ERROR_ITEM_MAX_OVER included, is handled as success.
				if( resp.status == Pb.PBWeaponDecomposeResp.Status.ERROR_NOT_DECOMPOSE )
				{
					message += m_WeaponName + "の分解に失敗しました。";

					m_CmnMessageWin.IsVisible = true;
					m_CmnMessageWin.TitleText = "分解結果";
					m_CmnMessageWin.SetMessageText( 0, message );
					m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
					m_CmnMessageWin.OnButtonClickCallback = ( int buttonId ) => 
					{
						m_CmnMessageWin.Close( () =>
						{
							m_CmnMessageWin.IsVisible = false;
							m_ItemBoxWeapon.FinishSell( true );
						});
					};
					m_CmnMessageWin.Open();
				}
				else
				{
					message += "以下の素材を獲得しました。";

					if( resp.status == Pb.PBWeaponDecomposeResp.Status.ERROR_ITEM_MAX_OVER )
					{
						message += "\r\n所持枠が一杯のため、受け取りBOXへ送られました。";
					}

					if( equipedFlag )
					{
						// Handles the equipped character's slot before the weapon leaves local
						// data.
						CUI_NCC_WeaponMenu.SetEquipDustWeapon( characterId, slotIndex , this , m_CmnMessageWin );
					}

					SaveMan.UserData.RemoveWeaponData( m_SelectUserWeaponData.BelongingId );
					// The result window opens in the save callback whatever eResult is.
					SaveMan.SaveUserDataAsync( ( CUserData.EDBResult eResult ) =>
					{
						m_DecomposeWin.IsVisible = true;
						m_DecomposeWin.TitleText = "分解結果";
						m_DecomposeWin.SetMessageText( 0, message );
						m_DecomposeWin.OnButtonClickCallback = ( int buttonId ) => 
						{
							m_DecomposeWin.Close( () =>
							{
								m_DecomposeWin.IsVisible = false;
								// The full sync runs as a coroutine on this component.
								StartCoroutine( SaveMan.SrvSyncC_All( null ) );
								m_ItemBoxWeapon.FinishSell( true );
							});
						};
						m_DecomposeWin.OpenWithData( resp.DecompItems );
					}	);
				}
			} , EWebSockSelect.Request
		);
	}


}
