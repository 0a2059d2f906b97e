/*
 * Pass shop panel. It fetches the pass list, fills a weekly and a monthly node, and runs the
 * purchase flow: settling pending transactions, a server age check, the store purchase through
 * Purchaser, server confirmation, then a forced list refresh. Each stage reports through the
 * shared message window, usually closing the communicating window before opening a result dialog.
 * isOpen makes list callbacks that arrive after closing do nothing. buyMon carries the pass length
 * from PaidAction to the success callback.
 */
using System.Collections;
using System.Collections.Generic;
using Pb;
using UnityEngine;
using UnityEngine.Purchasing;

public class ShopPassListPanel : ALeftPanel
{
	[SerializeField]
	private CUICmnMessageWin m_MessageWin;

	[SerializeField]
	private ShopGoldAgeCheckWindow ageCheckWin;

	[SerializeField]
	private ShopPassListNode weeklyNode;
	[SerializeField]
	private ShopPassListNode monthlyNode;

	[SerializeField]
	private CEventInformationParts m_EventInformation;

	[SerializeField]
	private Animator PlayAnimator;

	[SerializeField]
	private GameObject EmptyObject;

	bool isOpen;
	/// <summary>
	/// Set in PaidAction to true when the pass price is above 500. PurchaseSucess then refreshes
	/// with 30 days instead of 7.
	/// </summary>
	bool buyMon;
	
	[SerializeField]
	private float closeTime = 0.6f;

	void Start() 
	{
		// Closing the web view both hides it and pops the back action added by the
		// legal-information buttons below.
		m_EventInformation.m_CloseButton.onClick.AddListener(()=>{
			m_EventInformation.m_Root.SetActive(false);
			BackHistoryManager.Instance.PopAction();
		});

		// The panel hides itself 0.01 s after Start. It becomes visible again only through
		// OpenList's load callback.
		BrilatoExtensions.DelayAction(this, 0.01f, () => {
			gameObject.SetActive(false);
		});
	}

	public override void OpenList()
	{
		isOpen = true;

		// The panel appears only after the pass list has loaded. On a load failure it stays hidden
		// and an error window opens.
		UpdatePassNode(() => {
			PlayAnimator.Play(GameDef.IntroSubSceneAnimationName);
			gameObject.SetActive (true);
		});
	}

	/// <summary>
	/// buyDay and forceUpdate are passed straight to InitializePassShopList. The purchase paths
	/// send 7 or 30 together with true.
	/// </summary>
	void UpdatePassNode(System.Action okCallback, int buyDay = 0, bool forceUpdate = false)
	{
		SingletonBase<ShopDataManager>.Instance.InitializePassShopList(
			() => {
				if (!isOpen) {
					return;
				}

				List<PBShopListResp.PassItem> dataList = SingletonBase<ShopDataManager>.Instance.GetPassItemList();

				EmptyObject.ValidAction(obj => obj.SetActive(dataList.Count == 0));

				// Only a list of exactly two passes fills the nodes; any other count hides both
				// nodes. EmptyObject appears only when the count is zero. okCallback runs in both
				// cases.
				if (dataList.Count != 2) {
					weeklyNode.gameObject.SetActive(false);
					monthlyNode.gameObject.SetActive(false);
					if (okCallback != null) {
						okCallback();
					}
					return;
				}

				// Sorting by ascending Value puts the cheaper pass in the weekly node and the
				// dearer one in the monthly node. For example, values 480 and 1600 fill weekly and
				// monthly in that order.
				dataList.Sort((a, b) => {
					return a.Value - b.Value;   
				});
				
				weeklyNode.ChangeData(0, dataList[0]);
				monthlyNode.ChangeData(1, dataList[1]);

				if (okCallback != null) {
					okCallback();
				}
			}, 
			() => {
				if (!isOpen) {
					return;
				}
				m_MessageWin.OpenCommonWindowOk("通信エラー","商品リストの取得に失敗しました",null, string.Empty);
			},
			this,
			buyDay, 
			forceUpdate
		);
	}


	public override void CloseList ()
	{
		isOpen = false;
		if (gameObject.activeSelf) {
			StartCoroutine (CloseCroutine());
		}
	}
	
	IEnumerator CloseCroutine ()
	{
		PlayAnimator.Play(GameDef.ExitSubSceneAnimationName);
		yield return new WaitForSeconds(closeTime);

		if (!isOpen) {
			gameObject.SetActive (false);
		}
	}

	public void OnClickBuyPassButton(ShopPassListNode node)
	{
		// Unfinished store transactions are settled first, instead of starting a new purchase. The
		// refresh day count comes from the tapped node's price: Value 500 or less gives 7,
		// otherwise 30.
		Product[] productList = Purchaser.Instance.GetPendingProducts ();
		if (productList != null && productList.Length > 0) {
			m_MessageWin.OpenCommonWindowOk("購入処理", "未処理の購入があるため反映します。", delegate {
				m_MessageWin.OpenCommonWindowNoButton("通信中","サーバと通信しています・・・・");
				StartCoroutine (Purchaser.Instance.CheckPendingItems(delegate {
					CUIFundagePanel.instance.ServerSync(false);
					UpdatePassNode(delegate {
						m_MessageWin.CloseCmnWindow(delegate {
							m_MessageWin.OpenCommonWindowOk("購入完了","購入が完了しました",null, string.Empty);
						});
					}, node.CacheData.Value <= 500 ? 7 : 30, true);
				}));
			}, string.Empty);
			return;
		}

		Pb.PBShopListResp.PassItem passItem = node.CacheData;
		if (passItem == null) {
			return;
		}

		string message = "¥" + passItem.Value.ToString() + "で、"+passItem.Name+"を購入します。\nよろしいですか？\n※通信状態の良いところで行ってください";
		m_MessageWin.OpenCommonWindowOkCancel(
			"購入確認",
			message,
			delegate { CheckAgeC(passItem, null, null); },
			null
		);
	}

	public void CheckAgeC(Pb.PBShopListResp.PassItem passItem, System.Action okCallback, System.Action ngCallback)
	{
		// The request carries the pass price, and the server's reply status decides whether the
		// purchase may go on.
		Pb.PBAgeCheck pbAgeCheck = new Pb.PBAgeCheck (passItem.Value);
		m_MessageWin.OpenCommonWindowNoButton("通信中","サーバと通信しています・・・・");

		CMonoSingleton<CWebSocketManager>.Instance.Send (pbAgeCheck, this, (EWebSockResult i_Result, object i_pbRespObj) => 
		{
			Pb.PBAgeCheckResp ageResult = i_pbRespObj as Pb.PBAgeCheckResp;
			// An error, a timeout and a reply that is not a PBAgeCheckResp all lead to the same
			// communication-error dialog.
			if (i_Result == EWebSockResult.Error 
				|| i_Result == EWebSockResult.Timeout
				|| ageResult.IsNull()) 
			{
				m_MessageWin.CloseCmnWindow(delegate {
					m_MessageWin.OpenCommonWindowOk("通信エラー","通信に失敗しました。\n通信状態の良い場所で再度お試しください。", ngCallback, string.Empty);
				});
				return;
			}
			
			ageResult = i_pbRespObj as Pb.PBAgeCheckResp;
			switch (ageResult.status)
			{
			case PBAgeCheckResp.Status.SUCCESS:
				// On success the communicating window stays open. PaidAction or the purchase
				// callbacks close it later.
				PaidAction(passItem);
				break;
			case PBAgeCheckResp.Status.PLAYER_AGE_NOT_DATA:
			// Missing or outdated age data opens the age input window. Confirming runs this check
			// again with the same callbacks, and cancelling shows a cancel notice.
			case PBAgeCheckResp.Status.UPDATE_PLAYER_AGE:
				m_MessageWin.CloseCmnWindow(delegate {
					ageCheckWin.OpenWindow(delegate {
						CheckAgeC(passItem, okCallback, ngCallback);
					}, delegate {
						m_MessageWin.OpenCommonWindowOk("キャンセル","購入処理をキャンセルしました", ngCallback, string.Empty);
					});
				});
				break;
			case PBAgeCheckResp.Status.USE_GOLD_LIMIT_OVER:
				m_MessageWin.CloseCmnWindow(delegate { 
					m_MessageWin.OpenCommonWindowOk("購入制限","今月の購入上限を超えるため、\n購入する事ができませんでした", ngCallback, string.Empty);
				});
				break;
			case PBAgeCheckResp.Status.FAILURE: // 通信エラー
			default:
				m_MessageWin.CloseCmnWindow(delegate { 
					m_MessageWin.OpenCommonWindowOk("通信エラー","通信に失敗しました。\n通信状態の良い場所で再度お試しください。", ngCallback, string.Empty);
				});
				break;
			}
		}, EWebSockSelect.Request);
	}

	public void PaidAction(Pb.PBShopListResp.PassItem passItem)
	{
		// buyMon must be set before BuyProductID, because PurchaseSucess reads it later.
		buyMon = passItem.Value > 500;
		Purchaser.PurchaseResult result = Purchaser.Instance.BuyProductID(passItem.ProductId, PurchaseSucess, PurchaseFailure);
		// A result other than Success means the store call did not start. Otherwise the store's
		// outcome arrives later through PurchaseSucess or PurchaseFailure.
		if (result != Purchaser.PurchaseResult.Success) {
			m_MessageWin.CloseCmnWindow(delegate {
				m_MessageWin.OpenCommonWindowOk("購入失敗", "購入処理に失敗しました", null, string.Empty);
			});
		}
	}

	private void PurchaseSucess(Product product)
	{
		// The store receipt is confirmed with the server. SUCCESS and ALREADY are both treated as
		// done and force a list refresh with the day count taken from buyMon. ServerSync runs on
		// both success and failure.
		Purchaser.Instance.SendPurchase(product,delegate(PBPaymentStartResp.Status status) 
		{
			switch (status) {
			case PBPaymentStartResp.Status.SUCCESS:
			case PBPaymentStartResp.Status.ALREADY:
				CUIFundagePanel.instance.ServerSync(false);
				UpdatePassNode(delegate {
					m_MessageWin.CloseCmnWindow(delegate {
						m_MessageWin.OpenCommonWindowOk("購入完了","購入が完了しました",null, string.Empty);
					});
				}, buyMon ? 30 : 7, true);
				break;
			case PBPaymentStartResp.Status.FAILURE:
			case PBPaymentStartResp.Status.INVALID:
			default:
				CUIFundagePanel.instance.ServerSync(false);
				m_MessageWin.CloseCmnWindow(delegate {
					m_MessageWin.OpenCommonWindowOk("購入失敗","購入処理に失敗しました",null, string.Empty);
				});
				break;
			}
		});  
	}

	private void PurchaseFailure(Product product,PurchaseFailureReason reason)
	{
		// Only a user cancellation gets its own message; every other reason shows the same generic
		// failure.
		switch (reason) 
		{
		case PurchaseFailureReason.UserCancelled:
			m_MessageWin.CloseCmnWindow(delegate {
				m_MessageWin.OpenCommonWindowOk("購入キャンセル","購入処理がキャンセルされました。",null, string.Empty);
			});
			break;
		case PurchaseFailureReason.PurchasingUnavailable:
		case PurchaseFailureReason.ProductUnavailable:
		case PurchaseFailureReason.SignatureInvalid:
		case PurchaseFailureReason.PaymentDeclined:
		case PurchaseFailureReason.Unknown:
		default:
			m_MessageWin.CloseCmnWindow(delegate {
				m_MessageWin.OpenCommonWindowOk("購入失敗","購入処理に失敗しました。\n通信状態の良いところで再度お試し下さい。",null, string.Empty);
			});
			break;
		}
	}

	public void OnClickTransactionLawButton()
	{
		// The URL comes from ShopDataManager and loads into the shared web view. The back action
		// added here hides the view, matching the close button set up in Start.
		m_EventInformation.m_WebView.URL = SingletonBase<ShopDataManager>.Instance.TransactionLawUrl;
		m_EventInformation.m_Root.SetActive(true);
		BackHistoryManager.Instance.AddAction(() => {
			m_EventInformation.m_Root.SetActive(false);
		});
	}

	public void OnClickSettlementLawButton()
	{
		m_EventInformation.m_WebView.URL = SingletonBase<ShopDataManager>.Instance.SettlementLawUrl;
		m_EventInformation.m_Root.SetActive(true);
		BackHistoryManager.Instance.AddAction(() => {
			m_EventInformation.m_Root.SetActive(false);
		});
	}
}
