/*
 * Runs the shop screen: a set of tabs, each with a page whose AUIShopColumnBase is re-initialised
 * when the tab is enabled, and a purchase flow started from a product node. A tapped node opens
 * the detail window, and a positive button there leads to BuyItem. BuyItem checks the holding
 * limit and the balance, then asks for confirmation, and a confirmed purchase goes to ItemBuy.
 * ItemBuy sends a PBShoppingItem request. On a success status it stores the returned balances,
 * refreshes the fundage panel, syncs and saves user data, then shows a completion notice. One
 * shared window, m_UICmnMsgWin, is set up again for each prompt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class CUIShopManager : MonoBehaviour
{
	#region UI構成要素
	[SerializeField]
	CUIShopProductDetailWin ProductDetailWin;
	[SerializeField]
	CUICmnMessageWin m_UICmnMsgWin;
	[SerializeField]
	CColorSet m_ColorSet;
	#endregion

	#region タブ関連

	/// <summary>
	/// Enabling this tab re-runs PageInit on its page's column, and CallbackBuy passes a finished
	/// purchase on to that column's CallbackBuyAfter. Both do nothing when m_Page is null.
	/// </summary>
	[Serializable]
	public class CTab : CUI_NewItemBox.CTabBasic
	{
		public override void SetOnEnable( bool i_Enable )
		{
			base.SetOnEnable( i_Enable );

			if( i_Enable == true && m_Page != null )
			{
				AUIShopColumnBase col = m_Page.GetComponent<AUIShopColumnBase>();
				col.ValidAction( ( c ) => c.PageInit() );
			}
		}

		public void CallbackBuy()
		{
			if( m_Page != null )
			{
				AUIShopColumnBase col = m_Page.GetComponent<AUIShopColumnBase>();
				col.ValidAction( ( c ) => c.CallbackBuyAfter() );
			}
		}
	}

	[SerializeField]
	List<CTab> m_TabList = new List<CTab>();

	//タブの選択状態
	CTab m_CurrentTab;
	/// <summary>
	/// InitTab expects m_TabList to hold a tab whose TabType equals this value, because it enables
	/// m_CurrentTab right after its loop.
	/// </summary>
	[SerializeField]
	ETabTypes m_FirstTabType = ETabTypes.WEAPON;

	/// <summary>
	/// タブ番号
	/// </summary>
	public enum ETabTypes
	{
		/// <summary>
		/// The numeric values 0 to 5 are compared with CTab.TabType, and they are what the click
		/// callback casts the category id back into.
		/// </summary>
		RECOMMEND = 0,			//おすすめ
		WEAPON,					//武器
		CLOTHES,				//防具
		BASEMAP,				//ベースマップ
		BOOSTITEM,				//ブースト
		LIMITINCREASER,			//所持数増加
	}
	#endregion

	CSaveDataManager SaveMan { get { return CMonoSingleton<CSaveDataManager>.Instance; } }
	CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }
	CWebSocketManager WebSockMan { get { return CMonoSingleton<CWebSocketManager>.Instance; } }

	/// <summary>
	/// 各Columnのボタンから呼び出されるコールバッッそｋ
	/// </summary>
	/// <param name="i_TabType"></param>
	public void OnClick_TabButton( ETabTypes i_TabType )
	{
		//同じをタップしたときにはTab処理を飛ばす
		if(m_CurrentTab.TabType == (int)i_TabType )
		{
			return;
		}

		//読み込み音を鳴らす
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE( CAdxManager.SeId_Tab );

		//タブの処理
		m_CurrentTab.SetOnEnable(false);
		// If no tab matches, the tab just disabled stays current and is enabled again below. If
		// several match, the last one wins.
		foreach( var tab in m_TabList )
		{
			if( tab.TabType == (int)i_TabType)
			{
				m_CurrentTab = tab;
			}
		}

		m_CurrentTab.SetOnEnable( true );
	}

	/// <summary>
	/// Gives each tab its index and a click callback that casts the reported category id to
	/// ETabTypes and routes it through OnClick_TabButton, so a tap on the current tab is ignored.
	/// </summary>
	private void InitTab()
	{
		for( int i = 0 ; i < m_TabList.Count ; i++ )
		{
			CUIShopManager.CTab t = m_TabList[i];

			t.Init( i ,
				( int categoryId ) =>
				{
					ETabTypes e_TabType = (ETabTypes)categoryId;
					OnClick_TabButton( e_TabType );
				}
			);
			
			// The starting tab is disabled, made current, and enabled once after the loop. If no
			// tab matches, m_CurrentTab stays unset for that final call.
			if( t.TabType == (int)m_FirstTabType )
			{
				t.SetOnEnable( false );
				m_CurrentTab = t;
			}
		}

		m_CurrentTab.SetOnEnable( true );
	}

	#region 購入に関する部分を纏める

	/// <summary>
	/// The callback closes the window and, for a positive button id, starts BuyItem: id 2 pays in
	/// RMoney (Gold) and any other positive id pays in GMoney (Medal). Zero or a negative id only
	/// hides the window.
	/// </summary>
	public void OnClickShopNode( CUIShopScrollNode node )
	{
		CUIShopScrollData data = node.CacheData;

		ProductDetailWin.IsVisible = true;
		ProductDetailWin.OnButtonClickCallback = ( int buttonId ) =>
		{
			ProductDetailWin.Close( () =>
			{
				ProductDetailWin.IsVisible = false;
				if( buttonId > 0 )
				{
					ProductDetailWin.IsVisible = false;
					BuyItem( data , buttonId == 2 );
					return;
				}
			} );
		};
		ProductDetailWin.OpenWithData( data );
	}

	/// <summary>
	/// Two gates come before confirmation, each returning without buying: an already maxed holding
	/// limit gives an OK-only notice, and a price above the balance gives a shortfall notice.
	/// </summary>
	private void BuyItem( CUIShopScrollData data , bool isRmoney )
	{
		#region ブースト持ち数判定

		bool isMaxLimitIncrese = data.IsMaxLimtIncrease();

		// 限界値高いよメッセージ
		if( isMaxLimitIncrese )
		{
			m_UICmnMsgWin.IsVisible = true;
			m_UICmnMsgWin.TitleText = "所持枠限界";
			m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
			m_UICmnMsgWin.SetMessageText( 0 , "所持枠限界まで拡張済みのため、\nこれ以上購入することができません。" );
			m_UICmnMsgWin.OnButtonClickCallback = CloseCmnWindow;
			m_UICmnMsgWin.Open();
			return;
		}

		#endregion

		#region 価格判定

		CUserData userData = CSaveDataManager.Instance.UserData;

		// Price and balance come from the same currency. The int price and the uint balance are
		// compared after both widen to long, so a price of 300 against 250 held shows the
		// shortfall notice.
		int i_NeedMedal = isRmoney ? data.CellingPriceRMoney : data.CellingPriceGMoney;
		uint i_CurrentMoney = isRmoney ? userData.RMoney : userData.GMoney;

		if( i_NeedMedal > i_CurrentMoney )
		{
			//メッセージウィンドウを出す
			string strBase = isRmoney ? "Goldが足りません。\nGoldを購入しますか？" : "Medalが足りません。";
			string moneySet = string.Format( "<color=#FF7515FF>価格：{0}{1}{2}</color>" , i_NeedMedal ,
				isRmoney ? " ｜ 所持Gold：" : " ｜ 所持Medal：" , i_CurrentMoney );

			m_UICmnMsgWin.IsVisible = true;
			m_UICmnMsgWin.SetMessageText( 0 , strBase + "\n\n" + m_ColorSet.GetColorTag( "PriceText" , moneySet ) );
			// Only the Gold shortfall offers OK/Cancel. Button 0 there sets
			// AGameInfo.Current.ToShopGold before the window hides.
			m_UICmnMsgWin.ButtonSet = isRmoney ? CUICmnMessageWin.EButtonSet.OkCancel : CUICmnMessageWin.EButtonSet.Ok;
			m_UICmnMsgWin.OnButtonClickCallback = ( int buttonId ) => {
				m_UICmnMsgWin.Close( () =>
				{
					if( isRmoney && buttonId == 0 )
					{
						AGameInfo.Current.ToShopGold = true;
					}
					m_UICmnMsgWin.IsVisible = false;
				} );
			};
			m_UICmnMsgWin.Open();
			return;
		}

		#endregion

		#region 購入確認

		// The gate above keeps a non-negative price within the balance, so this unsigned
		// subtraction stays in range. For example, 1000 held and a price of 300 shows 1000 → 700.
		uint i_AfterUserMoney = i_CurrentMoney;
		i_AfterUserMoney -= (uint)i_NeedMedal;

		string oldMoeny = isRmoney ? "所持Gold：" : "所持Medal：";
		string castMessage = string.Format( "<color=#FF7515FF>{0}{1} → {2}</color>" ,
			oldMoeny , i_CurrentMoney.ToString() , i_AfterUserMoney.ToString() );

		m_UICmnMsgWin.IsVisible = true;
		m_UICmnMsgWin.TitleText = "購入確認";
		m_UICmnMsgWin.SetMessageText( 0 , data.Name + "を購入します。\nよろしいですか？\n\n" +
			m_ColorSet.GetColorTag( "PriceText" , castMessage ) );
		m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
		m_UICmnMsgWin.OnButtonClickCallback = ( int buttonId ) => {
			m_UICmnMsgWin.Close( () =>
			{
				m_UICmnMsgWin.IsVisible = false;

				// Only button 0 continues to ItemBuy, and only after Close has called back.
				if( buttonId == 0 )
				{
					ItemBuy( data , isRmoney );
				}
			} );
		};
		m_UICmnMsgWin.Open();
		#endregion

	}

	/// <summary>
	/// The request carries the shop id and the chosen currency. For weapon-slot-open products it
	/// also carries the character type converted from m_nWeaponSlotOpenCharacterId; otherwise the
	/// character id is 0.
	/// </summary>
	private void ItemBuy( CUIShopScrollData data , bool isRmoney )
	{
		PBShoppingItem snd = new PBShoppingItem();
		snd.ShopId = data.Id;
		snd.payment_type = isRmoney ? PBShoppingItem.PaymentType.GOLD : PBShoppingItem.PaymentType.MEDAL;
		if( data.m_nWeaponSlotOpenCharacterId != 0 )
		{
			snd.CharacterId = (int)ResMan.DB.ChatacterIdToType( data.m_nWeaponSlotOpenCharacterId );
		}
		else
		{
			snd.CharacterId = 0;
		}

		WebSockMan.Send( snd , this , (EWebSockResult result , object pbRespObj) =>
		{
			// Error and Timeout only log; no window opens.
			if( result == EWebSockResult.Error || result == EWebSockResult.Timeout )
			{
				Debug.Log( "Error" );
				return;
			}
			else
			{
				var resp = pbRespObj as PBShoppingItemResp;
				switch( resp.status )
				{
					case PBShoppingItemResp.Status.SUCCESS:
					case PBShoppingItemResp.Status.SUCCESS_SOME_ITEM_SAVE_ERROR:
					case PBShoppingItemResp.Status.SUCCESS_ALL_ITEM_SAVE_ERROR:
					{
						// moneyBefore is read before the returned gift gold, bought gold and medal
						// are stored, and moneyAfter is read afterwards, so the completion notice
						// shows the change in the paid currency.
						uint moneyBefore = isRmoney ? SaveMan.UserData.RMoney : SaveMan.UserData.GMoney;
						SaveMan.UserData.RGiftMoney = (uint)resp.GiftGold;
						SaveMan.UserData.RBuyMoney = (uint)resp.BuyGold;
						SaveMan.UserData.GMoney = (uint)resp.Medal;

						//アウトゲーム上の所持メダル更新
						GameObject.Find( "Main_Canvas" ).CheckValidAction( ( cvs ) =>
						{
							// Each step of the Main_Canvas, FundagePanel, CUIFundagePanel chain is
							// guarded, so a missing object just skips the panel refresh.
							cvs.FindInChildren( "FundagePanel" , true ).CheckValidAction( ( fp ) =>
							{
								fp.GetComponent<CUIFundagePanel>().CheckValidAction( ( fpscript ) =>
								{
									fpscript.RefreshPanel();
								} );
							} );
						} );

						//データベースも合わせて更新
						StartCoroutine( SaveMan.SrvSyncC_All() );

						uint moneyAfter = isRmoney ? SaveMan.UserData.RMoney : SaveMan.UserData.GMoney;
						// Both save-error success statuses add a note that overflow items went to
						// the receipt box.
						string send_box_text = resp.status == PBShoppingItemResp.Status.SUCCESS ? string.Empty : "\n所持枠を超えたアイテムは受け取りBOXへ送られました。";

						// The completion notice opens from the save callback whatever EDBResult
						// arrives. Its OK hides the window, then lets the current tab's page run
						// CallbackBuyAfter.
						SaveMan.SaveUserDataAsync( ( CUserData.EDBResult eResult ) =>
					   {
						   string oldMoeny = isRmoney ? "所持Gold：" : "所持Medal：";
						   string castMessage = string.Format( "<color=#FF7515FF>{0}{1} → {2}</color>" ,
							   oldMoeny , moneyBefore.ToString() , moneyAfter.ToString() );

						   m_UICmnMsgWin.IsVisible = true;
						   m_UICmnMsgWin.TitleText = "購入完了";
						   m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
						   m_UICmnMsgWin.SetMessageText( 0 , data.Name + "を購入しました。" + send_box_text + "\n\n" +
							   m_ColorSet.GetColorTag( "PriceText" , castMessage ) );
						   m_UICmnMsgWin.OnButtonClickCallback = ( int buttonId ) => {
							   m_UICmnMsgWin.Close( () =>
							   {
								   m_UICmnMsgWin.IsVisible = false;
								   m_CurrentTab.ValidAction( ( t ) => t.CallbackBuy() );
							   } );
						   };
						   m_UICmnMsgWin.Open();
					   } );
					}
					break;

					case PBShoppingItemResp.Status.ERROR_ITEM_NOT_FOUND:
					case PBShoppingItemResp.Status.ERROR_SALE_NOT_APPLICABLE:
					{
						m_UICmnMsgWin.IsVisible = true;
						m_UICmnMsgWin.TitleText = "既に販売が終了しています";
						m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
						m_UICmnMsgWin.SetMessageText( 0 , "この商品は既に販売が終了しています。\nページの更新を行います" +
							"\n\n表示が直らない場合、端末の時間を確認してください。" );
						m_UICmnMsgWin.OnButtonClickCallback = CloseCmnWindow;
						m_UICmnMsgWin.Open();
					}
					return;

					case PBShoppingItemResp.Status.FAILURE:
					default:
					{
						m_UICmnMsgWin.IsVisible = true;
						m_UICmnMsgWin.TitleText = "データエラー";
						m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
						m_UICmnMsgWin.SetMessageText( 0 , "データエラーが発生しました。\nもう一度やり直してください" );
						m_UICmnMsgWin.OnButtonClickCallback = CloseCmnWindow; ;
						m_UICmnMsgWin.Open();
					}
					return;
				}
			}
		} , EWebSockSelect.Request );
	}

	/// <summary>
	/// This is the shared OK handler for notices: it ignores the button id and hides the window
	/// once Close calls back.
	/// </summary>
	private void CloseCmnWindow( int id )
	{
		m_UICmnMsgWin.Close( () => m_UICmnMsgWin.IsVisible = false );
	}

	#endregion

	#region Unity標準関数

	void Start()
	{
		InitTab();
	}

	void Update()
	{
	}

	#endregion
}
