/*
 * Drives a shop purchase from the product detail window through balance checks, a confirmation
 * dialog, the server request and a result dialog, then reports the outcome to the caller through
 * endCallback. StartBuyAction opens the detail window and stores the callback. A buy button leads
 * to BuyItem, which checks the holding limit and the balance before asking for confirmation, and
 * Ok there leads to ItemBuy. Every dialog after the detail window reuses the one m_UICmnMsgWin, so
 * each step sets its title, text, button set and OnButtonClickCallback again before Open, and a
 * following dialog is built inside the previous one's Close callback. Each dialog pushes a close
 * action onto BackHistoryManager, and its buttons pop or invoke that action so the back key and
 * the buttons close it the same way.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Pb;
using UnityEngine.Events;
using DG.Tweening;

public class ShopBuyController : MonoBehaviour
{
    #region - Property -
    CSaveDataManager SaveMan { get { return CSaveDataManager.Instance; } }
    CResourceManager ResMan { get { return CResourceManager.Instance; } }
    CWebRequestManager WebSockMan { get { return CWebRequestManager.Instance; } }

    [SerializeField] CUIShopProductDetailWin detailWin = null;
    [SerializeField] CUICmnMessageWin m_UICmnMsgWin = null;
    [SerializeField] ShopGoldListPanel goldBuyPanel = null;

    /// <summary>
    /// Caller's result handler, replaced on each StartBuyAction call. True is passed once a server
    /// reply has been handled, whether it was a success or a reported error. False is passed when
    /// the user backs out or cancels.
    /// </summary>
    System.Action<bool> endCallback = null;
    private static Action<int> dgv;
    private static Action<Action<bool>> dgw;
    #endregion

    #region - Public -
    /// <summary>
    /// Opens the detail window for data and wires its buttons. A button id above 0 buys, and id 2
    /// chooses RMoney while any other positive id chooses GMoney; 0 or below cancels. For example,
    /// id 1 leads to BuyItem(data, false, ...), a Medal purchase. canMoveGoldShop is passed on to
    /// decide whether a Gold shortage may lead to the gold list.
    /// </summary>
    public void StartBuyAction(CUIShopScrollData data, System.Action<bool> callback, bool canMoveGoldShop = true)
    {
        endCallback = callback;

        detailWin.OpenWithData(data);
        detailWin.IsVisible = true;

        // The back key closes the detail window and reports false, the same result as the cancel
        // button below.
        BackHistoryManager.Instance.AddAction(() => {
            detailWin.Close(() => {
                detailWin.IsVisible = false;
                endCallback.ValidAction((act) => { act.Invoke(false); });
            });
        });

        // Each branch closes the window first and then pops the back action pushed above, since
        // the button has already closed the window.
        detailWin.OnButtonClickCallback = (buttonId) =>
        {
            detailWin.Close(() =>
            {
                detailWin.IsVisible = false;
                if (buttonId > 0) {
                    BackHistoryManager.Instance.PopAction();//PurchasePanelを閉じた後に呼ばれてしまうのを防止
                    detailWin.IsVisible = false;
                    BuyItem(data, buttonId == 2, canMoveGoldShop);
                }
                else
                {
                    BackHistoryManager.Instance.PopAction();
                    endCallback.ValidAction((act) => { act.Invoke(false); });
                }
            });
        };
    }
    #endregion

    #region - Private -
    /// <summary> 購入処理 </summary>
    void BuyItem(CUIShopScrollData data, bool isRmoney, bool canMoveGoldShop)
    {
        // isRmoney selects RMoney (shown as Gold) over GMoney (shown as Medal). The holding-limit
        // check comes first: if it fails, an Ok-only notice is shown and the method returns. Its
        // button runs the pushed back action, which only closes the window.
        if (data.IsMaxLimtIncrease())
        {
            // 表示初期化
            m_UICmnMsgWin.IsVisible = true;
            m_UICmnMsgWin.TitleText = "所持枠限界";
            m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            m_UICmnMsgWin.SetMessageText(0, "所持枠限界まで拡張済みのため、\nこれ以上購入することができません。");

            BackHistoryManager.Instance.AddAction(() =>
            {
                m_UICmnMsgWin.Close();
            });

            m_UICmnMsgWin.OnButtonClickCallback = (buttonId) =>
            {
                BackHistoryManager.Instance.InvokeAction();
            };

            m_UICmnMsgWin.Open();
            return;
        }

        // The balance compared here is the locally saved one; after confirmation, ItemBuy acts on
        // the status the server returns.
        CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;

        int needMoney = isRmoney ? data.CellingPriceRMoney : data.CellingPriceGMoney;
        uint userMoney = isRmoney ? userData.RMoney : userData.GMoney;
        // needMoney is int and userMoney is uint, so both are compared as long. A price of 300
        // against 120 held enters the shortage branch, while 300 against 300 does not.
        if (needMoney > userMoney) {
            // Without permission to move to the gold shop, only an Ok notice is shown and no back
            // action is pushed here.
            if (!canMoveGoldShop)
            {
                m_UICmnMsgWin.OpenCommonWindowOk("Gold不足", "Goldが不足しているため購入できません。");
                return;
            }
            //所持金足りない表示
            string MessageText = isRmoney ? "Goldが足りません。\nGoldを購入しますか？" : "Medalが足りません。";
            // Example: a price of 300 with 120 Gold held gives "価格：300 ｜ 所持Gold：120" inside an
            // orange color tag.
            string moneyText = "<color=#FF7515FF>価格：" + needMoney + (isRmoney ? " ｜ 所持Gold：" : " ｜ 所持Medal：") + userMoney.ToString() + "</color>";

            // 表示初期化
            m_UICmnMsgWin.IsVisible = true;
            m_UICmnMsgWin.TitleText = string.Empty;
            m_UICmnMsgWin.SetMessageText(0, MessageText + "\n\n" + moneyText);
            // Only the RMoney shortage offers OkCancel, and button 0 then opens the gold list;
            // the Medal shortage just shows Ok.
            m_UICmnMsgWin.ButtonSet = isRmoney ? CUICmnMessageWin.EButtonSet.OkCancel : CUICmnMessageWin.EButtonSet.Ok;

            BackHistoryManager.Instance.AddAction(() =>
            {
                m_UICmnMsgWin.Close();
            });

            // InvokeAction runs the close action pushed just above, and then the gold list opens;
            // endCallback is not called on this path.
            m_UICmnMsgWin.OnButtonClickCallback = (buttonId) =>
            {
                BackHistoryManager.Instance.InvokeAction();
                if (isRmoney && buttonId == 0) {
                    this.goldBuyPanel.OpenList();
                }
            };

            m_UICmnMsgWin.Open();

            return;
        }

        uint beforeMoney = userMoney;
        // This cannot go below zero, because the shortage branch returned whenever needMoney
        // exceeded userMoney. For example, 500 held and a price of 120 show "500 → 380". This is
        // only a preview; the real balances come from the server reply.
        uint afterMoney = beforeMoney - (uint)needMoney;
        string text = isRmoney ? "所持Gold：" : "所持Medal：";
        string affectedMoneyText = "<color=#FF7515FF>" + text + beforeMoney.ToString() + " → " + afterMoney.ToString() + "</color>";

        // 表示初期化
        m_UICmnMsgWin.IsVisible = true;
        m_UICmnMsgWin.TitleText = "購入確認";
        m_UICmnMsgWin.SetMessageText(0, data.Name + "を購入します。\nよろしいですか？" + "\n\n" + affectedMoneyText);
        m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;

        // The back key here counts as a cancel and reports false.
        BackHistoryManager.Instance.AddAction(() =>
        {
            m_UICmnMsgWin.Close(()=> 
            {
                m_UICmnMsgWin.IsVisible = false;
                endCallback.ValidAction((act) => { act.Invoke(false); });
            });
        });

        // In this window button 0 is Ok and buys, while any id above 0 cancels, which is the
        // reverse of the detail window's numbering. Both branches pop the back action before
        // moving on.
        m_UICmnMsgWin.OnButtonClickCallback = (buttonId) =>
        {
            m_UICmnMsgWin.Close(() => 
            {
                m_UICmnMsgWin.IsVisible = false;
                if (buttonId > 0)
                {
                    BackHistoryManager.Instance.PopAction();
                    endCallback.ValidAction((act) => { act.Invoke(false); });
                }
                else
                {
                    BackHistoryManager.Instance.PopAction();
                    m_UICmnMsgWin.IsVisible = false;
                    ItemBuy(data, isRmoney);
                }
            });
        };

        m_UICmnMsgWin.Open();
    }

    /// <summary>
    /// Sends the purchase request and applies the reply. The back key is disabled first and is
    /// re-enabled by passing EnableBackKey to Open on a result dialog. A progress window with no
    /// buttons stays up during the request, and CloseCmnMessageWin closes it before each result
    /// dialog is built.
    /// </summary>
    void ItemBuy(CUIShopScrollData data, bool isRmoney)
    {
        //購入したらバックキー開かないように
        BackKeyContoroller.Instance.DisableBackKey();
        // サーバに commit
        Pb.PBShoppingItem pbShop = new Pb.PBShoppingItem();
        pbShop.ShopId = data.Id;
        // Payment type follows the same isRmoney choice: GOLD for RMoney, MEDAL for GMoney.
        pbShop.payment_type = isRmoney ? PBShoppingItem.PaymentType.GOLD : PBShoppingItem.PaymentType.MEDAL;
        if (data.m_nWeaponSlotOpenCharacterId != 0)
        {//キャラ所持枠ボタンの場合はtypeで送らないと反映されない
            pbShop.CharacterId = (int)ResMan.DB.ChatacterIdToType(data.m_nWeaponSlotOpenCharacterId);
        }
        else
        { 
            pbShop.CharacterId = 0;
        }

        OpenCmnMessageWin("通信中", "サーバと通信しています・・・・");
        WebSockMan.Send(pbShop, this, (i_Result, i_pbRespObj) =>
        {
            //------------------------------------------------------------------
            // 通信に失敗:
            if ((i_Result == EWebSockResult.Error) || (i_Result == EWebSockResult.Timeout))
            {
                // On Error or Timeout the handler only logs and returns. It neither closes the
                // progress window nor calls endCallback.
                Debug.Log("Error");
                return;
            }

            // 正しく通信が完了:
            Pb.PBShoppingItemResp pbResp = i_pbRespObj as Pb.PBShoppingItemResp;
            // The three SUCCESS statuses share one path, the two sale errors share another, and
            // FAILURE or any other status takes a third.
            switch (pbResp.status)
            {
                case PBShoppingItemResp.Status.SUCCESS:
                case PBShoppingItemResp.Status.SUCCESS_SOME_ITEM_SAVE_ERROR:
                case PBShoppingItemResp.Status.SUCCESS_ALL_ITEM_SAVE_ERROR:
                    //所持金差分表示で使用
                    uint beforeMoney = isRmoney ? SaveMan.UserData.RMoney : SaveMan.UserData.GMoney;

                    //所持金反映
                    SaveMan.UserData.RGiftMoney = (uint)pbResp.GiftGold;
                    // The server's GiftGold, BuyGold and Medal replace the local values outright.
                    // RMoney is not written here, and afterMoney reads it back only after these
                    // assignments.
                    SaveMan.UserData.RBuyMoney = (uint)pbResp.BuyGold;
                    SaveMan.UserData.GMoney = (uint)pbResp.Medal;
                    // Refreshes the displayed balances at once, before the item sync below
                    // finishes.
                    CUIFundagePanel.instance.RefreshPanel();

                    // Every success path runs the same chain: server sync, then SaveUserDataAsync,
                    // then closing the progress window, then the completion dialog. The paths
                    // differ only in the sync call. Weapons use SrvSyncC_UserWeaponUpdateAll, chat
                    // messages use SrvSyncC_UserItem with Update and a one-entry list, and all
                    // other items use SrvSyncC_UserItem with ForceSync and a six-entry list.
                    if (data.ShopItemType == EShopItemType.Weapon) {
                        StartCoroutine(CSaveDataManager.Instance.SrvSyncC_UserWeaponUpdateAll(() =>
                        {
                            uint afterMoney = isRmoney ? SaveMan.UserData.RMoney : SaveMan.UserData.GMoney;

                            // Any status other than plain SUCCESS on this path is a save-error
                            // status, so a note that the surplus items went to the receive box is
                            // appended.
                            string send_box_text = pbResp.status == PBShoppingItemResp.Status.SUCCESS ? "" : "\n所持枠を超えたアイテムは受け取りBOXへ送られました。";

                            // eResult is not checked; the completion dialog is shown whatever the
                            // save returns.
                            SaveMan.SaveUserDataAsync(delegate (CUserData.EDBResult eResult)
                            {
                                CloseCmnMessageWin(() =>
                                {
                                    string text = isRmoney ? "所持Gold：" : "所持Medal：";
                                    string affectedMoneyText = "<color=#FF7515FF>" + text + beforeMoney.ToString() + " → " + afterMoney.ToString() + "</color>";

                                    // 完了通知
                                    m_UICmnMsgWin.IsVisible = true;
                                    m_UICmnMsgWin.TitleText = "購入完了";
                                    m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                                    m_UICmnMsgWin.SetMessageText(0, data.Name + "を購入しました。" + send_box_text + "\n\n" + affectedMoneyText);

                                    // Ok on the completion dialog runs this back action, which
                                    // reports true and then hides the window.
                                    BackHistoryManager.Instance.AddAction(() =>
                                    {
                                        m_UICmnMsgWin.Close(() =>
                                        {
                                            endCallback.ValidAction((act) => { act.Invoke(true); });
                                            m_UICmnMsgWin.IsVisible = false;
                                        });
                                    });
                                    m_UICmnMsgWin.OnButtonClickCallback = (buttonId) =>
                                    {
                                        BackHistoryManager.Instance.InvokeAction();
                                    };

                                    // Passing EnableBackKey to Open re-enables the back key that
                                    // was disabled at the start of ItemBuy.
                                    m_UICmnMsgWin.Open(BackKeyContoroller.Instance.EnableBackKey);
                                });
                            });
                        }));
                    }
                    else
                    {
                        // クライアント情報更新
                        List<int> additionalKinds = null;
                        // Chat messages take the Update sync; all other non-weapon items take the
                        // ForceSync branch below.
                        if (data.ShopItemType == EShopItemType.ChatMessage) {
                            additionalKinds = new List<int> { 2 };

                            StartCoroutine(CSaveDataManager.Instance.SrvSyncC_UserItem(ESrvSyncOp.Update, additionalKinds, () =>
                                {
                                    uint afterMoney = isRmoney ? SaveMan.UserData.RMoney : SaveMan.UserData.GMoney;
                                    string send_box_text = pbResp.status == PBShoppingItemResp.Status.SUCCESS ? "" : "\n所持枠を超えたアイテムは受け取りBOXへ送られました。";

                                    SaveMan.SaveUserDataAsync(delegate (CUserData.EDBResult eResult)
                                    {
                                        CloseCmnMessageWin(() =>
                                        {
                                            string text = isRmoney ? "所持Gold：" : "所持Medal：";
                                            string affectedMoneyText = "<color=#FF7515FF>" + text + beforeMoney.ToString() + " → " + afterMoney.ToString() + "</color>";
                                            // 完了通知
                                            m_UICmnMsgWin.IsVisible = true;
                                            m_UICmnMsgWin.TitleText = "購入完了";
                                            m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                                            m_UICmnMsgWin.SetMessageText(0, data.Name + "を購入しました。" + send_box_text + "\n\n" + affectedMoneyText);
                                            BackHistoryManager.Instance.AddAction(() =>
                                            {
                                                m_UICmnMsgWin.Close(()=> 
                                                {
                                                    endCallback.ValidAction((act) => { act.Invoke(true); });
                                                    m_UICmnMsgWin.IsVisible = false;
                                                });
                                            });
                                            m_UICmnMsgWin.OnButtonClickCallback = (buttonId) =>
                                            {
                                                BackHistoryManager.Instance.InvokeAction();
                                            };

                                            m_UICmnMsgWin.Open(BackKeyContoroller.Instance.EnableBackKey);
                                        });
                                    });
                                }));
                        } else { 
                            // クライアント情報更新
                            additionalKinds = new List<int>();
                            additionalKinds.Add(2);
                            additionalKinds.Add(5);
                            additionalKinds.Add(0);
                            additionalKinds.Add(1);
                            additionalKinds.Add(10);
                            additionalKinds.Add(3);
                            // ForceSync with the six kinds added above; the steps after the sync
                            // are the same as in the chat-message branch.
                            StartCoroutine(CSaveDataManager.Instance.SrvSyncC_UserItem(ESrvSyncOp.ForceSync, additionalKinds, () =>
                                {
                                    uint afterMoney = isRmoney ? SaveMan.UserData.RMoney : SaveMan.UserData.GMoney;
                                    string send_box_text = pbResp.status == PBShoppingItemResp.Status.SUCCESS ? "" : "\n所持枠を超えたアイテムは受け取りBOXへ送られました。";

                                    SaveMan.SaveUserDataAsync(delegate (CUserData.EDBResult eResult)
                                    {
                                        CloseCmnMessageWin(() =>
                                        {
                                            string text = isRmoney ? "所持Gold：" : "所持Medal：";
                                            string affectedMoneyText = "<color=#FF7515FF>" + text + beforeMoney.ToString() + " → " + afterMoney.ToString() + "</color>";
                                            // 完了通知
                                            m_UICmnMsgWin.IsVisible = true;
                                            m_UICmnMsgWin.TitleText = "購入完了";
                                            m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                                            m_UICmnMsgWin.SetMessageText(0, data.Name + "を購入しました。" + send_box_text + "\n\n" + affectedMoneyText);
                                            BackHistoryManager.Instance.AddAction(() =>
                                            {
                                                m_UICmnMsgWin.Close(()=> 
                                                {
                                                    endCallback.ValidAction((act) => { act.Invoke(true); });
                                                    m_UICmnMsgWin.IsVisible = false;
                                                });
                                            });
                                            m_UICmnMsgWin.OnButtonClickCallback = (buttonId) =>
                                            {
                                                BackHistoryManager.Instance.InvokeAction();
                                            };

                                            m_UICmnMsgWin.Open(BackKeyContoroller.Instance.EnableBackKey);
                                        });
                                    });
                                }));
                        }
                    }
                    break;
                // Both sale errors share one notice. Closing it reports true, the same result the
                // caller gets after a purchase.
                case PBShoppingItemResp.Status.ERROR_ITEM_NOT_FOUND:
                case PBShoppingItemResp.Status.ERROR_SALE_NOT_APPLICABLE:
                    CloseCmnMessageWin(() =>
                    {
                        m_UICmnMsgWin.IsVisible = true;
                        m_UICmnMsgWin.TitleText = "既に販売が終了しています";
                        m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                        m_UICmnMsgWin.SetMessageText(0, "この商品は既に販売が終了しています。\nページの更新を行います\n\n表示が直らない場合、端末の時間を確認してください。");
                        BackHistoryManager.Instance.AddAction(() =>
                        {
                            m_UICmnMsgWin.Close(() => 
                            {
                                endCallback.ValidAction((act) => { act.Invoke(true); });//常に更新  
                                m_UICmnMsgWin.IsVisible = false;
                            });
                        });
                        m_UICmnMsgWin.OnButtonClickCallback = (buttonId) =>
                        {
                            BackHistoryManager.Instance.InvokeAction();
                        };

                        m_UICmnMsgWin.Open(BackKeyContoroller.Instance.EnableBackKey);
                    });
                    break;

                // FAILURE and any unlisted status show a data-error notice; closing it also
                // reports true.
                case PBShoppingItemResp.Status.FAILURE:
                default:
                    CloseCmnMessageWin(() =>
                    {
                        m_UICmnMsgWin.IsVisible = true;
                        m_UICmnMsgWin.TitleText = "データエラー";
                        m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                        m_UICmnMsgWin.SetMessageText(0, "データエラーが発生しました。\nもう一度やり直してください");
                        BackHistoryManager.Instance.AddAction(() =>
                        {
                            m_UICmnMsgWin.Close(()=> 
                            {
                                endCallback.ValidAction((act) => { act.Invoke(true); });//常に更新  
                                m_UICmnMsgWin.IsVisible = false;
                            });
                        });
                        m_UICmnMsgWin.OnButtonClickCallback = (buttonId) =>
                        {
                            BackHistoryManager.Instance.InvokeAction();
                        };

                        m_UICmnMsgWin.Open(BackKeyContoroller.Instance.EnableBackKey);
                    });
                    break;
            }

        }, EWebSockSelect.Request, true);
    }

    /// <summary>
    /// Closes the shared window, hides it and reports false to endCallback.
    /// </summary>
    private void CloseCmnWindow(int id)
    {
        m_UICmnMsgWin.Close(() => 
        {
            m_UICmnMsgWin.IsVisible = false;
            endCallback.ValidAction((act) => { act.Invoke(false); });
        });
    }

    /// <summary>
    /// Shows the shared window with the given title, text and buttons. The default button set is
    /// None, which ItemBuy uses for its progress window. Any button closes the window first and
    /// then passes its id to callback, if one was given. It replaces OnButtonClickCallback and
    /// pushes no back action.
    /// </summary>
    public void OpenCmnMessageWin(string Title, string Message, CUICmnMessageWin.EButtonSet buttonSet = CUICmnMessageWin.EButtonSet.None, Action<int> callback = null)
    {
        m_UICmnMsgWin.IsVisible = true;
        m_UICmnMsgWin.TitleText = Title;
        m_UICmnMsgWin.SetMessageText(0, Message);
        m_UICmnMsgWin.ButtonSet = buttonSet;
        m_UICmnMsgWin.OnButtonClickCallback = (buttonId) => 
        {
            m_UICmnMsgWin.Close(()=> 
            {
                m_UICmnMsgWin.IsVisible = false;
                if (callback != null)
                {
                    callback.Invoke(buttonId);
                }
            });
        };

        m_UICmnMsgWin.Open(null, 0.0f);
    }

    /// <summary>
    /// Closes and hides the shared window, then runs callback if it is not null. ItemBuy builds
    /// each result dialog inside this callback, so the new content is set only after the progress
    /// window has closed.
    /// </summary>
    public void CloseCmnMessageWin(Action callback)
    {
        m_UICmnMsgWin.Close(() => 
        {
            m_UICmnMsgWin.IsVisible = false;
            if (callback != null)
            {
                callback.Invoke();
            }
        });
    }
    #endregion
}
