/*
 * Buys a paid clan emblem with Gold through the shared message window. EmblemBuy stores the node
 * and compares the user's Gold with its price, then opens either a confirmation dialog or an offer
 * to go to the Gold shop. Confirming calls BuyItem, which sends the shopping request. On success
 * it updates the saved balances and marks the node usable when the completion dialog closes. Each
 * step reuses m_UICmnMsgWin and replaces its text, buttons and click callback.
 */
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class ClanEmblemBuyManager : MonoBehaviour
{
    // 確認ウィンドウ
    [SerializeField] private CUICmnMessageWin m_UICmnMsgWin;


	/// <summary>
	/// Node of the purchase in progress. BuyItem and its completion dialog read it, so a later
	/// EmblemBuy call replaces it.
	/// </summary>
	private Clan.ClanEmblemNode item;

    private CUserData userData;

    private int userMoney;
	private int cellingPrice;

	public bool EmblemBuy(Clan.ClanEmblemNode node)
	{
		item = node;
        // flg is never changed, so both paths return false. The node is unlocked from BuyItem's
        // completion dialog instead.
        bool flg = false;
        CUserData myUserData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
        userMoney = (int)myUserData.RMoney;
        cellingPrice = item.Price;
        // With 500 Gold and a price of 300, this opens the confirmation showing 500 → 200.
        if (userMoney >= cellingPrice)
        {
            PurchaseConfirmation();
            return flg;
        }


		string messageBuyGold = "Goldが足りません。\nGoldを購入しますか？";
		string messageUserPurchaseConfirmation = "価格：" + this.cellingPrice.ToString() + " ｜ 所持Gold：" + this.userMoney.ToString();
		m_UICmnMsgWin.IsVisible = true;
		m_UICmnMsgWin.SetMessageText(0, messageBuyGold + "\n\n" + messageUserPurchaseConfirmation);
		m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
		m_UICmnMsgWin.OnButtonClickCallback = delegate(int buttonId)
		{
			m_UICmnMsgWin.Close(delegate
			{
				// Button 0 is the one that proceeds, and all it does is set
				// AGameInfo.Current.ToShopGold. Both buttons close and hide the window.
				if (buttonId == 0)
				{
					AGameInfo.Current.ToShopGold = true;
				}
				m_UICmnMsgWin.IsVisible = false;
			});
		};
		m_UICmnMsgWin.Open(null, -1f, null);
		return flg;
	}

	private void PurchaseConfirmation()
	{
		uint beforeMoney = (uint)this.userMoney;
		// This cannot go below zero, because EmblemBuy calls this method only when userMoney is at
		// least the price.
		uint afterMoney = beforeMoney - (uint)item.Price;
		string userPurchaseConfirmation = "所持Gold：";
		userPurchaseConfirmation = userPurchaseConfirmation + beforeMoney.ToString() + " → " + afterMoney.ToString();
		m_UICmnMsgWin.IsVisible = true;
		m_UICmnMsgWin.TitleText = "購入確認";
		m_UICmnMsgWin.SetMessageText(0, "アイコン購入します。\nよろしいですか？\n\n" + userPurchaseConfirmation);
		m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
		m_UICmnMsgWin.OnButtonClickCallback = delegate(int buttonId)
		{
			m_UICmnMsgWin.Close(delegate
			{
				m_UICmnMsgWin.IsVisible = false;

				if (buttonId == 0)
				{
					BuyItem();
				}
			});
		};
		m_UICmnMsgWin.Open(null, -1f, null);
    }

	public void BuyItem()
	{
        PBShoppingItem pBShoppingItem = new PBShoppingItem();

		pBShoppingItem.ShopId = item.ShopId;
		pBShoppingItem.payment_type = PBShoppingItem.PaymentType.GOLD;
		Debug.Log("購入処理通過");
		WebSockMan.Send(pBShoppingItem, this, delegate(EWebSockResult i_Result, object i_pbRespObj)
		{
			// Error and Timeout only log, so no dialog tells the user the request failed.
			if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
			{
				Debug.Log("Error");
			}
			else
			{
				PBShoppingItemResp pBShoppingItemResp = i_pbRespObj as PBShoppingItemResp;
				PBShoppingItemResp.Status status = pBShoppingItemResp.status;
				switch (status)
				{
				case PBShoppingItemResp.Status.SUCCESS:
				// The partial save-error successes are handled exactly like SUCCESS.
				case PBShoppingItemResp.Status.SUCCESS_SOME_ITEM_SAVE_ERROR:
				case PBShoppingItemResp.Status.SUCCESS_ALL_ITEM_SAVE_ERROR:
				{
					// Read before the three balances are overwritten from the response, for the
					// before-and-after line in the completion dialog.
					uint moneyBefore = SaveMan.UserData.RMoney;
					SaveMan.UserData.RGiftMoney = (uint)pBShoppingItemResp.GiftGold;
					SaveMan.UserData.RBuyMoney = (uint)pBShoppingItemResp.BuyGold;
					SaveMan.UserData.GMoney = (uint)pBShoppingItemResp.Medal;
					base.StartCoroutine(SaveMan.SrvSyncC_All(null));
					uint moneyAfter = SaveMan.UserData.RMoney;
					SaveMan.SaveUserDataAsync(delegate
					{
						string userPurchaseConfirmation = "所持Gold：";
						userPurchaseConfirmation = userPurchaseConfirmation + moneyBefore.ToString() + " → " + moneyAfter.ToString();
						m_UICmnMsgWin.IsVisible = true;
						m_UICmnMsgWin.TitleText = "購入完了";
						m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
						m_UICmnMsgWin.SetMessageText(0, "アイコンを購入しました。\n\n" + userPurchaseConfirmation);
						m_UICmnMsgWin.OnButtonClickCallback = delegate(int buttonId)
						{
							//購入後の購入ボタン非表示、解放
							m_UICmnMsgWin.Close(delegate
							{
								m_UICmnMsgWin.IsVisible = false;
								// Unlocking waits until the completion dialog is closed.
								this.item.ChangeCanUse();
							});
						};
						m_UICmnMsgWin.Open(null, -1f, null);
					});
					break;
				}
				case PBShoppingItemResp.Status.ERROR_ITEM_NOT_FOUND:
				case PBShoppingItemResp.Status.ERROR_SALE_NOT_APPLICABLE:
					m_UICmnMsgWin.IsVisible = true;
					m_UICmnMsgWin.TitleText = "既に販売が終了しています";
					m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
					m_UICmnMsgWin.SetMessageText(0, "この商品は既に販売が終了しています。\nページの更新を行います\n\n表示が直らない場合、端末の時間を確認してください。");
					m_UICmnMsgWin.OnButtonClickCallback = CloseCmnWindow;
					m_UICmnMsgWin.Open(null, -1f, null);
					break;
				case PBShoppingItemResp.Status.FAILURE:
				default:
					m_UICmnMsgWin.IsVisible = true;
					m_UICmnMsgWin.TitleText = "データエラー";
					m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
					m_UICmnMsgWin.SetMessageText(0, "データエラーが発生しました。\nもう一度やり直してください");
					m_UICmnMsgWin.OnButtonClickCallback = CloseCmnWindow;
					m_UICmnMsgWin.Open(null, -1f, null);
					break;
				}
			}
		}, EWebSockSelect.Request);
	}

	/// <summary>
	/// Shared click handler for the error dialogs: it ignores the button id, then closes and hides
	/// the window.
	/// </summary>
	private void CloseCmnWindow(int id)
	{
		m_UICmnMsgWin.Close(delegate
		{
			m_UICmnMsgWin.IsVisible = false;
		});
	}

	private CSaveDataManager SaveMan
	{
		get
		{
			return CMonoSingleton<CSaveDataManager>.Instance;
		}
	}

	private CResourceManager ResMan
	{
		get
		{
			return CMonoSingleton<CResourceManager>.Instance;
		}
	}

	private CWebSocketManager WebSockMan
	{
		get
		{
			return CMonoSingleton<CWebSocketManager>.Instance;
		}
	}
}
