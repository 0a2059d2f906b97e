/*
 * Drives the confirm, buy and sell dialogs of the shop through one shared common message window. A
 * request checks funds and asks OK/Cancel through Confirm, or just asks for a sale. It then sends
 * a websocket request, checks the transport result and then the reply status, and on success
 * writes the server balances or local changes into the user data. Every path ends by calling the
 * caller's finish callback exactly once, with -1 or false on cancel or failure. When the message
 * window is null, dialogs are skipped and callbacks run at once with a negative answer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Pb;

/// <summary>
/// 購入・売却・支払いの確認ウィンドウ: asks through the common message window, sends the shop or
/// sell request and updates the user data from the reply (as ShopBuyController does for the shop).
/// </summary>
public class CUIBuyWindowController : MonoBehaviour
{
	/// <summary>
	/// 購入完了通知: the bought weapon's belonging id, 0 for other items, -1 when nothing was bought
	/// </summary>
	public delegate void FinishFunc( long i_BelongingId );

	/// <summary>
	/// The text shown by IsCommonErrorCheck for any result other than Success.
	/// </summary>
	public const string ERROR_MSG_ERROR = "通信エラーが発生しました。\nもう一度やり直してください";

	[SerializeField] private CUICmnMessageWin m_CmnMessageWin = null;

	CSaveDataManager SaveMan { get { return CSaveDataManager.Instance; } }

	public CUICmnMessageWin GetCmnMessageWin()
	{
		return m_CmnMessageWin;
	}

	//--------------------------------------------------------

	/// <summary>
	/// 通信結果の共通チェック: true (and an error window) when the request did not succeed
	/// </summary>
	public static bool IsCommonErrorCheck( EWebSockResult i_Result, CUICmnMessageWin i_CmnMessageWin = null, Action i_CloseAction = null )
	{
		// Any result other than Success shows the error window and returns true, and callers
		// return straight away.
		if( i_Result == EWebSockResult.Success ) return false;

		CreateErrorWindow( i_CmnMessageWin, ERROR_MSG_ERROR, i_CloseAction );
		return true;
	}

	/// <summary>
	/// エラー表示 (OK closes it, then i_CloseAction)
	/// </summary>
	public static void CreateErrorWindow( CUICmnMessageWin i_CmnMessageWin, string i_Message, Action i_CloseAction = null )
	{
		// Without a window the close action still runs, so the caller's finish path is never lost.
		if( i_CmnMessageWin == null )
		{
			if( i_CloseAction != null ) i_CloseAction();
			return;
		}
		i_CmnMessageWin.IsVisible = true;
		i_CmnMessageWin.TitleText = "エラー";
		i_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
		i_CmnMessageWin.SetMessageText( 0, i_Message );
		// The button id is ignored. The window closes first, then hides, then the close action
		// runs.
		i_CmnMessageWin.OnButtonClickCallback = ( int i_ButtonId ) =>
		{
			i_CmnMessageWin.Close( () =>
			{
				i_CmnMessageWin.IsVisible = false;
				if( i_CloseAction != null ) i_CloseAction();
			} );
		};
		i_CmnMessageWin.Open();
	}

	//--------------------------------------------------------

	/// <summary>
	/// 購入確認: a price below 0 means that currency is not offered; Gold is used when it is.
	/// </summary>
	public void StartBuyConf( EShopItemType i_eType, int i_DefId, string i_Name, int i_ShopId, int i_PriceRMoney, int i_PriceGMoney,
							FinishFunc i_FinishFunc, string i_ActionName, string i_Option = "", int i_CharacterType = 0, Action i_CancelAction = null )
	{
		// A price of 0 or more selects Gold. For example, prices (100, 50) charge 100 Gold, while
		// (-1, 50) charges 50 Medal.
		bool bRMoney = ( 0 <= i_PriceRMoney );
		int needMoney = bRMoney ? i_PriceRMoney : i_PriceGMoney;
		// A -1 result runs the cancel action before FinishFunc, so both hear about it.
		Action<long> finish = ( long i_Id ) =>
		{
			if( i_Id == -1 && i_CancelAction != null ) i_CancelAction();
			if( i_FinishFunc != null ) i_FinishFunc( i_Id );
		};

		Confirm( i_Name, i_ActionName, needMoney, bRMoney, i_Option, ( bool i_Ok ) =>
		{
			if( !i_Ok ) { finish( -1 ); return; }

			PBShoppingItem pbShop = new PBShoppingItem();
			pbShop.ShopId = i_ShopId;
			pbShop.payment_type = bRMoney ? PBShoppingItem.PaymentType.GOLD : PBShoppingItem.PaymentType.MEDAL;
			pbShop.CharacterId = i_CharacterType;
			CWebSocketManager.Instance.Send( pbShop, this, ( i_Result, i_pbRespObj ) =>
			{
				PBShoppingItemResp pbResp = i_pbRespObj as PBShoppingItemResp;
				// The transport result is checked first, then the status. The status check accepts
				// success and both item-save-error success statuses.
				if( IsCommonErrorCheck( i_Result, m_CmnMessageWin, () => finish( -1 ) ) ) return;
				if( pbResp == null || ( pbResp.status != PBShoppingItemResp.Status.SUCCESS &&
										pbResp.status != PBShoppingItemResp.Status.SUCCESS_SOME_ITEM_SAVE_ERROR &&
										pbResp.status != PBShoppingItemResp.Status.SUCCESS_ALL_ITEM_SAVE_ERROR ) )
				{
					CreateErrorWindow( m_CmnMessageWin, "購入できませんでした。", () => finish( -1 ) );
					return;
				}

				// The balances are overwritten with the server's values rather than adjusted
				// locally.
				SaveMan.UserData.RGiftMoney = (uint)pbResp.GiftGold;
				SaveMan.UserData.RBuyMoney = (uint)pbResp.BuyGold;
				SaveMan.UserData.GMoney = (uint)pbResp.Medal;

				// 購入したものを同期してから通知
				System.Collections.IEnumerator sync = ( i_eType == EShopItemType.Weapon )
					? SaveMan.SrvSyncC_UserWeaponUpdateAll( () => finish( pbResp.BelongingWeaponId ), () => finish( pbResp.BelongingWeaponId ) )
					: SaveMan.SrvSyncC_UserItem( ESrvSyncOp.Update, new List<int>{ (int)ShopItemToRewardItem( i_eType ) }, null );
				// For weapons, both sync callbacks call finish with the bought belonging id, so
				// the notice waits for the sync. For other items, finish(0) runs right after the
				// coroutine starts, without waiting for it.
				StartCoroutine( sync );
				if( i_eType != EShopItemType.Weapon ) finish( 0 );
			}, EWebSockSelect.Request );
		} );
	}

	/// <summary>
	/// 支払い確認 (修理など): i_Result gets true when accepted and affordable
	/// </summary>
	public void StartPayMoneyConf( string i_Name, int i_PriceRMoney, int i_PriceGMoney, string i_ActionName, Action<bool> i_Result, string i_Remarks = "" )
	{
		bool bRMoney = ( 0 <= i_PriceRMoney );
		// Uses the same currency rule as StartBuyConf. i_Result gets true only when funds suffice
		// and OK is pressed.
		Confirm( i_Name, i_ActionName, bRMoney ? i_PriceRMoney : i_PriceGMoney, bRMoney, i_Remarks, i_Result );
	}

	/// <summary>
	/// 売却確認
	/// </summary>
	public void StartSellConf( string i_Name, int i_Price, Action<bool> i_Result, string i_Remarks = "" )
	{
		// Only asks for confirmation: there is no balance check, and the price is always shown in
		// Medal.
		string text = i_Name + "を売却します。\nよろしいですか？\n\n<color=#FF7515FF>売却価格：" + i_Price + " Medal</color>";
		if( !string.IsNullOrEmpty( i_Remarks ) ) text += "\n" + i_Remarks;
		AskOkCancel( "売却確認", text, i_Result );
	}

	/// <summary>
	/// 売却実行: weapons are named by belonging id, other items by def id; on success the item
	/// leaves the user data and the price is added.
	/// </summary>
	public void StartSell( EShopItemType i_eType, int i_DefId, long i_BelongingId, int i_Price, Action<bool> i_FinishFunc )
	{
		PBSellItem pb = new PBSellItem();
		PBSellItem.SellItem item = new PBSellItem.SellItem();
		item.SellType = (int)ShopItemToRewardItem( i_eType );
		// Weapons are identified by belonging id, everything else by def id; one unit is sold per
		// request.
		item.SellItemId = ( i_eType == EShopItemType.Weapon ) ? (int)i_BelongingId : i_DefId;
		item.Num = 1;
		pb.SellItems = new List<PBSellItem.SellItem>{ item };

		CWebSocketManager.Instance.Send( pb, this, ( i_Result, i_pbRespObj ) =>
		{
			Action<bool> finish = ( bool b ) => { if( i_FinishFunc != null ) i_FinishFunc( b ); };
			if( IsCommonErrorCheck( i_Result, m_CmnMessageWin, () => finish( false ) ) ) return;
			PBSellItemResp pbResp = i_pbRespObj as PBSellItemResp;
			if( pbResp == null || pbResp.status != PBSellItemResp.Status.SUCCESS )
			{
				CreateErrorWindow( m_CmnMessageWin, "売却できませんでした。", () => finish( false ) );
				return;
			}

			CUserData userData = SaveMan.UserData;
			// Only weapons, clothes and base maps are removed locally; other types just get the
			// money.
			switch( i_eType )
			{
			case EShopItemType.Weapon:	userData.RemoveWeaponData( i_BelongingId ); break;
			case EShopItemType.Clothes:	userData.RemoveClothesData( i_DefId ); break;
			case EShopItemType.BaseMap:	userData.RemoveBaseMapData( i_DefId ); break;
			}
			// A negative price adds nothing.
			userData.GMoney += (uint)Mathf.Max( 0, i_Price );
			// Saved before finish(true), so the caller sees the stored state.
			SaveMan.SaveUserData();
			finish( true );
		}, EWebSockSelect.Request );
	}

	/// <summary>
	/// 確認ウィンドウを閉じる
	/// </summary>
	public void ClosedWindow()
	{
		// The window is closed only if it is visible. The game object deactivates at once, not
		// after the close callback.
		if( m_CmnMessageWin != null && m_CmnMessageWin.IsVisible )
		{
			m_CmnMessageWin.Close( () => { m_CmnMessageWin.IsVisible = false; } );
		}
		gameObject.SetActive( false );
	}

	//--------------------------------------------------------

	private static ERewardItemType ShopItemToRewardItem( EShopItemType i_eType )
	{
		// Types without a case map to ERewardItemType.Unknown.
		switch( i_eType )
		{
		case EShopItemType.Weapon:			return ERewardItemType.WEAPON;
		case EShopItemType.BaseMap:			return ERewardItemType.MAP;
		case EShopItemType.Clothes:			return ERewardItemType.COSTUME;
		case EShopItemType.BoostItem:		return ERewardItemType.BOOST;
		case EShopItemType.ChatMessage:		return ERewardItemType.RADIO;
		case EShopItemType.LimitIncreaser:	return ERewardItemType.LimitIncreaser;
		case EShopItemType.Character:		return ERewardItemType.CHARACTER;
		}
		return ERewardItemType.Unknown;
	}

	/// <summary>
	/// 所持金を確認して OK/Cancel を聞く (short funds: a notice and false)
	/// </summary>
	private void Confirm( string i_Name, string i_ActionName, int i_NeedMoney, bool i_bRMoney, string i_Remarks, Action<bool> i_Result )
	{
		CUserData userData = SaveMan.UserData;
		uint userMoney = i_bRMoney ? userData.RMoney : userData.GMoney;
		string moneyName = i_bRMoney ? "Gold" : "Medal";
		// Comparing int with uint promotes both to long, so a negative price is never counted as
		// too expensive.
		if( i_NeedMoney > userMoney )
		{
			AskOk( moneyName + "不足", moneyName + "が足りません。", () => { if( i_Result != null ) i_Result( false ); } );
			return;
		}

		// Example: 500 held and 120 needed shows "500 → 380".
		uint afterMoney = userMoney - (uint)Mathf.Max( 0, i_NeedMoney );
		string text = i_Name + "を" + i_ActionName + "します。\nよろしいですか？\n\n<color=#FF7515FF>所持" + moneyName + "：" + userMoney + " → " + afterMoney + "</color>";
		if( !string.IsNullOrEmpty( i_Remarks ) ) text += "\n" + i_Remarks;
		AskOkCancel( i_ActionName + "確認", text, i_Result );
	}

	private void AskOkCancel( string i_Title, string i_Text, Action<bool> i_Result )
	{
		// With no window the answer is false, as if cancelled.
		if( m_CmnMessageWin == null ) { if( i_Result != null ) i_Result( false ); return; }
		m_CmnMessageWin.IsVisible = true;
		m_CmnMessageWin.TitleText = i_Title;
		m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
		m_CmnMessageWin.SetMessageText( 0, i_Text );
		m_CmnMessageWin.OnButtonClickCallback = ( int i_ButtonId ) =>
		{
			m_CmnMessageWin.Close( () =>
			{
				m_CmnMessageWin.IsVisible = false;
				// true only for BUTTONID_OK; any other button gives false.
				if( i_Result != null ) i_Result( i_ButtonId == CUICmnMessageWin.BUTTONID_OK );
			} );
		};
		m_CmnMessageWin.Open();
	}

	private void AskOk( string i_Title, string i_Text, Action i_Close )
	{
		if( m_CmnMessageWin == null ) { if( i_Close != null ) i_Close(); return; }
		m_CmnMessageWin.OpenCommonWindowOk( i_Title, i_Text, i_Close );
	}
}
