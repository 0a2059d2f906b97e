/*
 * Shows the paid gold item list as a single shared panel and runs the purchase flow for a chosen
 * item. Opening loads items through ShopDataManager and fills the scroll controller. Closing plays
 * an exit animation before hiding the panel and running the close action. Buying first settles any
 * pending store purchases, then asks for confirmation, then runs a server age check that may open
 * the age input window, and finally starts the store purchase; the outcome is reported through
 * message boxes.
 */
using UnityEngine;
using System.Collections.Generic;
using Pb;
using System.Collections;
using System;
using UnityEngine.Purchasing;

public class ShopGoldListPanel : ALeftPanel
{
    [SerializeField] ShopGoldListController listController;
    [SerializeField] CUICmnMessageWin m_MessageWin;
    [SerializeField] ShopGoldAgeCheckWindow ageCheckWin;
    [SerializeField] CEventInformationParts m_EventInformation;
    [SerializeField] Animator PlayAnimator;
    [SerializeField] GameObject EmptyObject;

    [SerializeField] float closeTime = 0.6f;//クローズアニメーションの時間

    Action closeAction;
    /// <summary>
    /// Set by OpenList and cleared by CloseList. Async callbacks check it so a response that
    /// arrives after close does nothing. The close coroutine checks it so that reopening during the
    /// animation keeps the panel shown.
    /// </summary>
    bool isOpen = false;

    private static ShopGoldListPanel m_Instance = null;

    /// <summary>
    /// Loads and instantiates the prefab only while m_Instance is null, returning null if that
    /// fails. On every call it reparents to i_Parent when one is given and resets the local
    /// position to zero.
    /// </summary>
    public static ShopGoldListPanel GetInstance(Transform i_Parent)
    {
        if (m_Instance == null)
        {
            GameObject item = Instantiate(CMonoSingleton<CResourceManager>.Instance.Load(@"Prefabs/UI/Common/GoldListPanel"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            if (item == null)
            {
                return null;
            }
            m_Instance = item.GetComponent<ShopGoldListPanel>();
        }

        if (i_Parent != null)
        {
            m_Instance.gameObject.transform.parent = i_Parent;
        }
        m_Instance.gameObject.transform.localPosition = new Vector3(0, 0, 0);

        return m_Instance;
    }

    // Use this for initialization
    void Start()
    {
        // The info close button hides the web view root and pops the back history action that the
        // law buttons push.
        m_EventInformation.ValidAction(info =>
        {
            info.m_CloseButton.onClick.AddListener(() =>
            {
                m_EventInformation.m_Root.SetActive(false);
                BackHistoryManager.Instance.PopAction();
            });
        });
    }

    /// <summary>
    /// ゴールドの購入リスト情報リクエスト
    /// </summary>
    public override void OpenList()
    {
        // Set before the request, so a close during the request turns both the success and failure
        // callbacks into no-ops.
        isOpen = true;
        SingletonBase<ShopDataManager>.Instance.InitializeGoldShopList(() =>
        {
            if (!isOpen)
                return;

            PlayAnimator.ValidAction(anim => anim.Play(GameDef.IntroSubSceneAnimationName));
            gameObject.SetActive(true);
            List<PBShopListResp.PaidItem> dataList = SingletonBase<ShopDataManager>.Instance.GetPaidItemList();
            // With zero items the empty marker is shown and SetDataList is not called.
            EmptyObject.ValidAction(obj => obj.SetActive(dataList.Count == 0));
            if (dataList.Count == 0)
                return;
            listController.SetDataList(dataList);
        },
        () =>
        {
            if (isOpen)
            {
                m_MessageWin.OpenCommonWindowOk("通信エラー", "商品リストの取得に失敗しました", null, string.Empty);
            }
        },this);
    }

    public void SetCloseAction(Action i_CloseAction)
    {
        closeAction = i_CloseAction;
    }

    public override void CloseList()
    {
        isOpen = false;
        // The exit animation runs only when the panel is active and has an animator. Otherwise the
        // panel hides and closeAction fires at once.
        if (gameObject.activeSelf && PlayAnimator != null)
            StartCoroutine(CloseCroutine());
        else
        {
            gameObject.SetActive(false);
            if (closeAction != null)
                closeAction();
        }
    }

    private IEnumerator CloseCroutine()
    {
        PlayAnimator.Play(GameDef.ExitSubSceneAnimationName);
        yield return new WaitForSeconds(closeTime);// クローズ開始
        // If OpenList ran during the wait, isOpen is true again, so the panel stays visible and
        // closeAction is not called.
        if (!isOpen)
        {
            gameObject.SetActive(false);
            if (closeAction != null)
                closeAction();
        }
    }

    public void OnClickGoldBuyButton(ShopGoldListNode node)
    {
        // Pending store purchases are settled before any new one. The user is told, the coroutine
        // reconciles them, and the fundage panel resyncs. The tapped item is not bought on this
        // tap.
        var peddingItem = CMonoSingleton<Purchaser>.Instance.GetPendingProducts();

        // 未処理の購入がないかチェック
        if(peddingItem!=null && peddingItem.Length>0)
        {
            // 処理されていないアイテムがあります
            m_MessageWin.OpenCommonWindowOk("購入処理", "未処理の購入があるため反映します。", () => {
                m_MessageWin.OpenCommonWindowNoButton("通信中", "サーバと通信しています・・・・");
                StartCoroutine(CMonoSingleton<Purchaser>.Instance.CheckPendingItems(() => {
                    CUIFundagePanel.instance.ServerSync(false);
                    m_MessageWin.CloseCmnWindow(() => {
                        m_MessageWin.OpenCommonWindowOk("購入処理完了", "未処理の購入の反映が完了しました。", null, string.Empty);
                    });
                }));
            }, string.Empty);
            return;
        }


        PBShopListResp.PaidItem nodeData = node.CacheData;
        if (nodeData == null)
            return;
        string message = "¥" + nodeData.Value.ToString()+ "で、" + nodeData.Name + "を購入します。\nよろしいですか？\n※通信状態の良いところで行ってください";
        m_MessageWin.OpenCommonWindowOkCancel("購入確認", message,
        () =>
        {
            // With an age window present, the purchase goes through the server age check. First a
            // back action is pushed that closes the window and reports cancellation, and the ng
            // callback invokes back history. Without the window, the purchase starts directly.
            if (ageCheckWin != null)
            {
                BackHistoryManager.Instance.AddAction(() => {
                    ageCheckWin.Close(null);
                    m_MessageWin.OpenCommonWindowOk("キャンセル", "購入処理をキャンセルしました", null, string.Empty);
                });
                CheckAgeC(nodeData, null, () => { BackHistoryManager.Instance.InvokeAction(); });
            }
            else
            {
                PaidAction(nodeData);
            }
        }, null);
    }

    public void PaidAction (PBShopListResp.PaidItem paidItem)
    {
        // Only a result other than OK is handled here. An accepted request reports back later
        // through PurchaseSucess or PurchaseFailure.
        var ret = CMonoSingleton<Purchaser>.Instance.BuyProductID(paidItem.ProductId, PurchaseSucess, PurchaseFailure);
        if (ret != Purchaser.PurchaseCheckResult.OK)
        {
            m_MessageWin.CloseCmnWindow(() => {
                FoxLTVManager.SendLtvEvent(FoxLTVManager.LTVPoint.Purches, paidItem.Value);
                m_MessageWin.OpenCommonWindowOk("購入失敗", "購入処理に失敗しました", null, string.Empty);
            });
        }
    }

    /// <summary>
    /// Forwards the store product to the server. SUCCESS and ALREADY are both shown as completed
    /// and every other status as failure, and the fundage panel resyncs in either case.
    /// </summary>
    private void PurchaseSucess(Product product)
    {
        // 決済完了イベントをサーバーに送信
        CMonoSingleton<Purchaser>.Instance.SendPurchase(product, status =>
        {
            switch (status)
            {
                case PBPaymentStartResp.Status.SUCCESS:
                case PBPaymentStartResp.Status.ALREADY:
                    CUIFundagePanel.instance.ServerSync(false);
                    m_MessageWin.CloseCmnWindow(() => {
                        m_MessageWin.OpenCommonWindowOk("購入完了", "購入が完了しました", null, string.Empty);
                    });
                    break;
                case PBPaymentStartResp.Status.FAILURE:
                case PBPaymentStartResp.Status.INVALID:
                default:
                    CUIFundagePanel.instance.ServerSync(false);
                    m_MessageWin.CloseCmnWindow(() => {
                        m_MessageWin.OpenCommonWindowOk("購入失敗", "購入処理に失敗しました", null, string.Empty);
                    });
                    break;
            }
        });
    }

    private void PurchaseFailure(Product product, PurchaseFailureReason reason)
    {
        // User cancellation gets its own message. Every other reason, listed or not, shows the
        // generic failure message that asks the user to retry.
        switch(reason)
        {
            case PurchaseFailureReason.UserCancelled:
                m_MessageWin.CloseCmnWindow(() => {
                    m_MessageWin.OpenCommonWindowOk("購入キャンセル", "購入処理がキャンセルされました。", null, string.Empty);
                });
                break;
            case PurchaseFailureReason.SignatureInvalid:
            case PurchaseFailureReason.PaymentDeclined:
            case PurchaseFailureReason.ProductUnavailable:
            case PurchaseFailureReason.PurchasingUnavailable:
            case PurchaseFailureReason.Unknown:
            default:
                m_MessageWin.CloseCmnWindow(() => {
                    m_MessageWin.OpenCommonWindowOk("購入失敗", "購入処理に失敗しました。\n通信状態の良いところで再度お試し下さい。", null, string.Empty);
                });
                break;
        }
    }

    /// <summary>
    /// Sends the item's price to the server for an age and spending check, with the back key
    /// disabled. SUCCESS pops the pushed back action and starts the purchase. Missing or outdated
    /// age data opens the age window: its OK re-enables the back key and repeats this check, and
    /// its close runs ngCallback. A spending limit, failure status or network error pops the action
    /// and shows a message that runs ngCallback when dismissed.
    /// </summary>
    public void CheckAgeC(PBShopListResp.PaidItem paidItem,Action okCallback,Action ngCallback)
    {
        PBAgeCheck pbAge = new PBAgeCheck(paidItem.Value);
        BackKeyContoroller.Instance.DisableBackKey();

        m_MessageWin.OpenCommonWindowNoButton("通信中", "サーバと通信しています・・・・");
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbAge, this,
            (EWebSockResult i_Result, object i_pbRespObj) =>
            {
                var resp = i_pbRespObj as PBAgeCheckResp;
                if (resp.IsNull() || i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
                {
                    BackHistoryManager.Instance.PopAction();
                    m_MessageWin.CloseCmnWindow(() =>
                    {
                        BackKeyContoroller.Instance.EnableBackKey();
                        m_MessageWin.OpenCommonWindowOk("通信エラー", "通信に失敗しました。\n通信状態の良い場所で再度お試しください。", ngCallback, string.Empty);
                    });
                    return;
                }

                resp = i_pbRespObj as PBAgeCheckResp;
                switch (resp.status)
                {
                    case PBAgeCheckResp.Status.SUCCESS:
                        BackHistoryManager.Instance.PopAction();
                        PaidAction(paidItem);
                        break;

                    case PBAgeCheckResp.Status.PLAYER_AGE_NOT_DATA:
                    case PBAgeCheckResp.Status.UPDATE_PLAYER_AGE:
                        m_MessageWin.CloseCmnWindow(() => {
                            // The back action stays pushed on this path. The window's OK repeats
                            // the check with the same callbacks, so each retry can end in any of
                            // these cases.
                            ageCheckWin.OpenWindow(() => {
                                BackKeyContoroller.Instance.EnableBackKey();
                                CheckAgeC(paidItem, okCallback, ngCallback);
                            }, () => {
                                ngCallback();
                            });
                        });

                        break;

                    case PBAgeCheckResp.Status.USE_GOLD_LIMIT_OVER:
                        BackHistoryManager.Instance.PopAction();
                        m_MessageWin.CloseCmnWindow(() =>
                        {
                            BackKeyContoroller.Instance.EnableBackKey();
                            m_MessageWin.OpenCommonWindowOk("購入制限", "今月の購入上限を超えるため、\n購入する事ができませんでした", ngCallback, string.Empty);
                        });
                        break;

                    case PBAgeCheckResp.Status.FAILURE:
                    default:
                        BackHistoryManager.Instance.PopAction();
                        m_MessageWin.CloseCmnWindow(() =>
                        {
                            BackKeyContoroller.Instance.EnableBackKey();
                            m_MessageWin.OpenCommonWindowOk("通信エラー", "通信に失敗しました。\n通信状態の良い場所で再度お試しください。", ngCallback, string.Empty);
                        });

                        break;
                }
            }, EWebSockSelect.Request);
    }

    /// <summary>
    /// Points the shared web view at the transaction law URL held by ShopDataManager, shows it, and
    /// pushes a back action that hides it again.
    /// </summary>
    public void OnClickTransactionLawButton()
    {
        this.m_EventInformation.m_WebView.URL = ShopDataManager.Instance.TransactionLawUrl;
        this.m_EventInformation.m_Root.SetActive(true);
        BackHistoryManager.Instance.AddAction(() => {
            m_EventInformation.m_Root.SetActive(false);
        });
    }

    public void OnClickSettlementLawButton()
    {
        // Same flow as the transaction law button, using the settlement law URL instead.
        this.m_EventInformation.m_WebView.URL = ShopDataManager.Instance.SettlementLawUrl;
        this.m_EventInformation.m_Root.SetActive(true);
        BackHistoryManager.Instance.AddAction(() => {
            m_EventInformation.m_Root.SetActive(false);
        });
    }
}
