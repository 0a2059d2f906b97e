/*
 * Shows the player's level, experience gauge, stamina, paid and free gold, and name in a header
 * panel. It also runs the stamina-recovery and gold-purchase dialogs through the shared message
 * window. Start takes the message window from the static canvas and calls ServerSync. Its
 * coroutine fetches player info over the WebSocket, writes stamina, recovery time and money into
 * the save-data user record, then calls RefreshPanel to redraw from that record. While stamina is
 * below max, UpdateStaminaInfo starts ReserveServerSync, which counts down to the next stamina
 * tick and syncs again. As a result, the panel keeps re-syncing itself until stamina is full.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Pb;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CUIFundagePanel : MonoBehaviour
{
	/// <summary>
	/// 通信して更新するかのフラグ
	/// </summary>
	public static bool SyncOnStart = true;

	/// <summary>
	/// Selects the target for SetButtonEnable and OnButtonClick. SetButtonEnable has no case for
	/// RecoverStamina, so passing that value changes nothing there.
	/// </summary>
	public enum EButton : int
	{
		RecoverStamina = 0,
		BuyRMoney,
		Home,
	}

	public static CUIFundagePanel instance;
	[SerializeField]
	private Text m_LevelText;

	[SerializeField]
	private Image m_ExpGaugeImage;

	[SerializeField]
	private Text m_StaminaText;

	[SerializeField]
	private Text staminaRecoverTimer;

	[SerializeField]
	private GameObject staminaRecoverTimerLabel;

	[SerializeField]
	private Image staminaGaugeFill;

	[SerializeField]
	private Text PlayerName;

	[SerializeField]
	private PlayerRankImage playerRankImage;
	/// <summary>
	/// 有償ゴールド
	/// </summary>
	[SerializeField]
	private Text m_RMoneyText;

	[SerializeField]
	private Button m_RMoneyIncButton;

	/// <summary>
	/// 無償ゴールド
	/// </summary>
	[SerializeField]
	private Text m_GMoneyText;

	[SerializeField]
	private TemplateButtonController m_HomeButton;

	/// <summary>
	/// Id of the boost item that OpenRecoverStaminaWindow looks up as the stamina recovery item.
	/// </summary>
	private int m_StaminaItemId = 2;

	[Space]
	[SerializeField]
	private bool isInResultScene; // 結果画面にこのパネルを置くならTrueにすること
	[Tooltip("Set this component only in result scene.")]
	[SerializeField]
	private ResultEXPBarController resultExpBarController;

	private CUICmnMessageWin m_UIMsgWin;

	private bool m_bCanRecoverStamina = false;

	// 有料ゴールド購入できる状態か
	private bool m_bCanBuyRMoney = false;

	/// <summary>
	/// Display caps only. The stored values are never clamped; only the text shown is.
	/// </summary>
	const int MAXLEVEL = 99;
	const int MAXSTAMINA = 999;
	const uint MAXMONEY = 99999999;

	private Action m_OnHomeClick = null;
	private Action m_OnUpdateStamina = null;

	private HomeSceneReturnButton m_HomeSceneReturnButton;

	/// <summary>
	/// Handle to the pending ReserveServerSync countdown, kept so that UpdateStaminaInfo can stop
	/// the previous one before starting another.
	/// </summary>
	private Coroutine ReserveServerCoroutine;

	public HomeSceneReturnButton HomeReturnButton
	{
		get
		{
			// Looked up on the home button's GameObject on first access, then cached.
			if (m_HomeSceneReturnButton == null)
			{
				m_HomeSceneReturnButton = m_HomeButton.gameObject.GetComponent<HomeSceneReturnButton>();
			}

			return m_HomeSceneReturnButton;
		}
	}

	/// <summary>
	/// 表示状態
	/// </summary>
	public bool IsVisible
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			gameObject.SetActive(value);
		}
	}

	/// <summary>
	/// スタミナ回復ボタンが押せるか
	/// </summary>
	public bool CanRecoverStamina
	{
		get { return m_bCanRecoverStamina; }
		set { m_bCanRecoverStamina = value; }
	}

	/// <summary>
	/// 有料ゴールド購入ボタンが押せるか
	/// </summary>
	public bool CanBuyRMoney
	{
		get { return m_bCanBuyRMoney; }
		set { m_bCanBuyRMoney = value; }
	}


	/// <summary>
	/// プレイヤーレベル
	/// </summary>
	private int Level
	{
		set
		{
			if (m_LevelText != null)
			{
				// A negative level shows as "--". A non-negative level is capped, so 120 shows as
				// 99.
				if (0 <= value)
				{
					int disp = Math.Min(MAXLEVEL, value);
					m_LevelText.text = disp.ToString();
				}
				else
				{
					m_LevelText.text = "--";
				}
			}
		}
	}

	/// <summary>
	/// 有料ゴールド
	/// </summary>
	private uint RMoney
	{
		set
		{
			if (m_RMoneyText != null)
			{
				m_RMoneyText.text = MakeMoneyText(value);
			}
		}
	}

	/// <summary>
	/// 無料ゴールド
	/// </summary>
	private uint GMoney
	{
		set
		{
			if (m_GMoneyText != null)
			{
				m_GMoneyText.text = MakeMoneyText(value);
			}
		}
	}

	public Action OnHomeButtonClick { set { m_OnHomeClick = value; } }

	public Action OnUpdateStamina { set { m_OnUpdateStamina = value; } }

	/// <summary>
	/// ボタンのインタラクティブフラグを立てる
	/// </summary>
	/// <param name="i_eButton">対象のボタンのenum</param>
	/// <param name="i_bEnable">インタラクティブフラグ</param>
	public void SetButtonEnable(EButton i_eButton, bool i_bEnable)
	{
		switch (i_eButton)
		{
		case EButton.BuyRMoney:
			if (m_RMoneyIncButton != null)
			{
				m_RMoneyIncButton.interactable = i_bEnable;
			}

			break;
		case EButton.Home:
			if (m_HomeButton != null)
			{
				m_HomeButton.interactable = i_bEnable;
			}

			break;
		}
	}

	/// <summary>
	/// スタミナテキストを作成する
	/// </summary>
	/// <param name="i_Stamina">スタミナ</param>
	/// <param name="i_StaminaMax">最大スタミナ</param>
	/// <returns></returns>
	public static string MakeStaminaText(uint i_Stamina, uint i_StaminaMax)
	{
		// Each side is clamped separately, so 1200 stamina of 1500 max gives "999/999".
		return string.Format("{0}/{1}", Math.Min(MAXSTAMINA, i_Stamina), Math.Min(MAXSTAMINA, i_StaminaMax));
	}

	/// <summary>
	/// お金テキストを作成する
	/// </summary>
	/// <param name="i_Money">お金</param>
	/// <returns></returns>
	public static string MakeMoneyText(uint i_Money)
	{
		// A value above MAXMONEY, such as 123456789, shows as 99999999.
		return Math.Min(MAXMONEY, i_Money).ToString();
	}

	/// <summary>
	/// スタミナ回復ボタンが押せる状態かを調べる
	/// </summary>
	/// <returns></returns>
	private bool CheckCanRecoverStamina()
	{
		return m_bCanRecoverStamina;
	}

	/// <summary>
	/// ゴールド購入ボタンが押せる状態かを調べる
	/// </summary>
	/// <returns></returns>
	private bool CheckCanBuyRMoney()
	{
		return m_bCanBuyRMoney;
	}

	/// <summary>
	/// Builds an OK/Cancel confirmation. If the player holds a stamina item, it offers to spend
	/// one; otherwise it offers to spend the gold price of shop item 50002. On OK, recovery goes
	/// through RecoverStamina when items are held or the paid gold covers the price. Otherwise it
	/// chains to OpenPurchaseGoldWindow.
	/// </summary>
	public void OpenRecoverStaminaWindow()
	{
		var saveManager = CMonoSingleton<CSaveDataManager>.Instance;
		var userData = saveManager.UserData;


		var resourceManager = CMonoSingleton<CResourceManager>.Instance;
		var db = resourceManager.DB;
		var defc = db.GetCommonParametersDef();
		var itemDef = db.GetBoostItemDef(m_StaminaItemId);
		// Stays 0 when the item definition or the user's record for it is missing, which sends the
		// dialog down the gold path.
		int itemNum = 0;
		itemDef.ValidAction(def =>
		{
			userData.GetBoostItemData(def.Id).ValidAction((IUserBoostItemData ubid) =>
			{
				itemNum = ubid.Count;
			});
		});

		long calcStamina = Math.Min(userData.MaxStamina, userData.Stamina + defc.StaminaItemRecoverValue);

		var shopDef = resourceManager.DB.GetShopItemDef(50002);
		m_UIMsgWin.TitleText = "エナジー回復";
		var msg = (itemNum <= 0) ? $"{shopDef.CellingPriceRMoney}Goldを消費して\nエナジーを全回復します。" : $"{itemDef.Name}を1個消費して\nエナジーを全回復します。\n所持数：{itemNum}";
		m_UIMsgWin.SetMessageText(0, msg);
		// Pushed so the back key can close the dialog. The button callback pops it again before
		// closing.
		BackHistoryManager.Instance.AddAction(() =>
		{
			m_UIMsgWin.Close();
		});
		m_UIMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
		m_UIMsgWin.OnButtonClickCallback = (buttonId) =>
		{
			BackHistoryManager.Instance.PopAction();
			// The follow-up runs in the close callback, so the next dialog reuses m_UIMsgWin only
			// after this one has closed.
			m_UIMsgWin.Close(() =>
			{
				if (buttonId == 0)
				{
					if (itemNum <= 0)
					{
						// Equal amounts count as enough: a price of 100 with 100 paid gold goes to
						// RecoverStamina.
						bool isPurchaseable = (long)userData.RMoney >= shopDef.CellingPriceRMoney;
						if (isPurchaseable)
						{
							RecoverStamina(itemDef, userData, true, shopDef);
						}
						else
						{
							OpenPurchaseGoldWindow(shopDef.CellingPriceRMoney, userData.RMoney);
						}
					}
					else
					{
						RecoverStamina(itemDef, userData);
					}
				}
			});
		};
		m_UIMsgWin.Open();
	}

	/// <summary>
	/// RMoney購入ウィンドウを開く
	/// </summary>
	/// <param name="price">必要なRMoney数</param>
	/// <param name="ownedGold">所有しているRMoney数</param>
	private void OpenPurchaseGoldWindow(int price, uint ownedGold)
	{
		var msg = "所持Goldが足りません\nゴールドを購入しますか？";
		msg += $"\n<color=#FF7515FF>価格：{price}｜所持金：{ownedGold}</color>";

		m_UIMsgWin.SetMessageText(0, msg);
		BackHistoryManager.Instance.AddAction(() =>
		{
			m_UIMsgWin.Close();
		});
		m_UIMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
		m_UIMsgWin.OnButtonClickCallback = (buttonID) =>
		{
			BackHistoryManager.Instance.PopAction();
			m_UIMsgWin.Close(() =>
			{
				if (buttonID == 0)
				{
					OnClickGoldPanelButton();
				}
			});
		};
		m_UIMsgWin.Open();
	}

	/// <summary>
	/// Sends a stamina-recovery request for the item, or for the shop entry when isUseGold is set,
	/// and reports the outcome in the shared message window. A gold request without shopDef returns
	/// before anything is sent. On success it lowers the local item count (item path only), resets
	/// notifications and calls ServerSync(true).
	/// </summary>
	private void RecoverStamina(IBoostItemDef boostItemDef, CUserData userData, bool isUseGold = false, IShopItemDef shopDef = null)
	{
		var sendMsg = new PBStaminaRecovery();
		sendMsg.ItemId = boostItemDef.Id;
		sendMsg.UseGold = isUseGold;
		if (isUseGold)
		{
			if (shopDef == null)
			{
				return;
			}

			sendMsg.ShopId = shopDef.Id;
		}
		CMonoSingleton<CWebSocketManager>.Instance.Send(sendMsg, this, (result, pbRespObj) =>
		{
			var pbResp = pbRespObj as PBStaminaRecoveryResp;
			// An error, a timeout or a missing response all show the same connection-error dialog
			// and skip the status handling.
			if (result == EWebSockResult.Error || result == EWebSockResult.Timeout || pbResp.IsNull())
			{
				m_UIMsgWin.TitleText = "通信エラー";
				var msg = "通信に失敗しました。\n通信状態の良い場所で再度お試しください。";
				m_UIMsgWin.SetMessageText(0, msg);
				BackHistoryManager.Instance.AddAction(() =>
				{
					m_UIMsgWin.Close();
				});
				m_UIMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
				m_UIMsgWin.OnButtonClickCallback = (buttonId) =>
				{
					BackHistoryManager.Instance.PopAction();
					m_UIMsgWin.Close();
				};
				m_UIMsgWin.Open();
				return;
			}


			m_UIMsgWin.TitleText = "エナジー回復";
			switch (pbResp.status)
			{
			case PBStaminaRecoveryResp.Status.SUCCESS:
				string msg;
				if (isUseGold == false)
				{
					// ユーザーの所持数を減らす
					int itemNum = userData.GetBoostItemData(boostItemDef.Id).Count - 1;
					msg = $"エナジーを回復しました。\n所持数：{itemNum}";
					boostItemDef.ValidAction(def =>
					{
						userData.GetBoostItemData(def.Id).ValidAction((IUserBoostItemData ubid) =>
						{
							// Builds a CUserBoostItemData from the record, lowers its count and
							// stores it back through SetBoostItemData.
							CUserBoostItemData _ubid = new CUserBoostItemData(ubid);
							_ubid.count--;
							userData.SetBoostItemData(_ubid);
						});
					});
				}
				else
				{
					msg = "エナジーを回復しました。";
				}

				CMonoSingleton<NotificationManager>.Instance.ReSetNotification();
				m_UIMsgWin.SetMessageText(0, msg);
				ServerSync(true);
				break;
			case PBStaminaRecoveryResp.Status.ERROR_STAMINA_IS_MAX:
				m_UIMsgWin.SetMessageText(0, $"既にエナジーは全快です。");
				break;
			case PBStaminaRecoveryResp.Status.ERROR_DONT_HAVE_RECOVERY_ITEM:
				m_UIMsgWin.SetMessageText(0, boostItemDef.Name + "が足りません。");
				break;
			default:
				m_UIMsgWin.SetMessageText(0, "エラーが発生しました。");
				break;
			}
			// Every status ends in this single OK dialog; only the message text differs.
			BackHistoryManager.Instance.AddAction(() =>
			{
				m_UIMsgWin.Close();
			});
			m_UIMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
			m_UIMsgWin.OnButtonClickCallback = (buttonId) =>
			{
				BackHistoryManager.Instance.PopAction();
				m_UIMsgWin.Close();
			};
			m_UIMsgWin.Open();
		});
	}

	/// <summary>
	/// ボタンが押された際の処理
	/// </summary>
	/// <param name="i_eButton">押されたボタンのenum</param>
	private void OnButtonClick(EButton i_eButton)
	{
		switch (i_eButton)
		{
		case EButton.RecoverStamina:
			if ((m_UIMsgWin != null) && CheckCanRecoverStamina())
			{
				OpenRecoverStaminaWindow();
			}

			break;
		case EButton.BuyRMoney:
			// Stays disabled until the gold list closes, or until OnClickGoldPanelButton finds no
			// panel. Both re-enable it, so repeated taps are blocked meanwhile.
			m_RMoneyIncButton.interactable = false;
			OnClickGoldPanelButton();
			break;
		case EButton.Home:
			if (m_OnHomeClick != null)
			{
				m_OnHomeClick();
			}

			break;
		}
	}

	/// <summary>
	/// ゴールド増加ボタンを押す
	/// </summary>
	public void OnClickGoldPanelButton()
	{
		//checked: UI上ボタンが押下出来ないように. ただし「パネルが無い場合」は除外
		if ((CMonoSingleton<CUIManager>.Instance.StaticCanvas == null)
			|| (CMonoSingleton<CUIManager>.Instance.StaticCanvas.GoldPanel == null))
		{
			m_RMoneyIncButton.interactable = true;
			return;
		}

		// The close action pops the back-key entry pushed below and re-enables the gold button.
		// That back-key entry clears this close action before calling CloseList.
		CMonoSingleton<CUIManager>.Instance.StaticCanvas.GoldPanel.SetCloseAction(() =>
		{
			BackHistoryManager.Instance.PopAction();
			m_RMoneyIncButton.interactable = true;
		});
		//Gold一覧画面作成

		CMonoSingleton<CUIManager>.Instance.StaticCanvas.GoldPanel.OpenList();

		//バックボタン履歴追加
		BackHistoryManager.Instance.AddAction(() =>
		{
			CMonoSingleton<CUIManager>.Instance.StaticCanvas.GoldPanel.SetCloseAction(null);
			CMonoSingleton<CUIManager>.Instance.StaticCanvas.GoldPanel.CloseList();
			m_RMoneyIncButton.interactable = true;
		});
	}

	/// <summary>
	/// Both ability flags start true. In tutorial mode the gold button is disabled and gets no
	/// listener. The home button reacts only while HomeSceneManager.instance exists. The static
	/// instance is set last and cleared in OnDestroy.
	/// </summary>
	protected virtual void Awake()
	{
		m_bCanRecoverStamina = true;
		m_bCanBuyRMoney = true;
		if (m_RMoneyIncButton != null)
		{
			if (AGameInfo.Current != null && AGameInfo.Current.IsTutorialMode)
			{
				m_RMoneyIncButton.interactable = false;
			}
			else
			{
				m_RMoneyIncButton.onClick.AddListener(() =>
				{
					OnButtonClick(EButton.BuyRMoney);
				});
			}
		}

		if (m_HomeButton != null)
		{
			m_HomeButton.onClick.AddListener(() =>
				{
				    //ホームシーンでなければ反応しないように
				    if (HomeSceneManager.instance == null) { return; }
				    OnButtonClick(EButton.Home);
				});
		}

		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	/// <summary>
	/// メッセージウィンドウを閉じる
	/// </summary>
	public void UIMessageWindowClose()
	{
		// Closes the window only if it is not already closed. StopAllCoroutines then also halts
		// any ReserveServerSync countdown and any running ServerSyncCoroutine, so automatic
		// re-syncs stop until ServerSync is called again.
		if ((m_UIMsgWin != null) && (m_UIMsgWin.WindowState != CUICmnMessageWin.EWindowState.Closed))
		{
			m_UIMsgWin.Close(() => { m_UIMsgWin.IsVisible = false; });
		}

		// スタミナ回復時など開いて呼んだらCoroutineを止める
		StopAllCoroutines();
	}

	/// <summary>
	/// Redraws everything from the local user record without any request, so it shows whatever
	/// ServerSync last stored.
	/// </summary>
	public void RefreshPanel()
	{
		CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
		// UI ===

		// レベル
		this.Level = CMonoSingleton<CResourceManager>.Instance.DB.CalcUserLevel(userData.Exp);
		// 経験値
		if (m_ExpGaugeImage.IsValid())
		{
			m_ExpGaugeImage.fillAmount = CMonoSingleton<CResourceManager>.Instance.DB.CalcLevelRatio(userData.Exp);
		};

		RefreshStaminaUIs(userData);

		// マネー
		this.RMoney = userData.RMoney;
		this.GMoney = userData.GMoney;

		PlayerName.text = userData.UserName;
	}

	private void RefreshStaminaUIs(CUserData userData)
	{
		m_StaminaText.ValidAction(text =>
		{
			text.text = MakeStaminaText(userData.Stamina, userData.MaxStamina);
		});

		// A max stamina of zero shows a full gauge instead of dividing by zero. Otherwise, for
		// example, 30 of 120 fills a quarter.
		float rate = 1f;
		if (userData.MaxStamina != 0)
		{
			rate = (float)userData.Stamina / (float)userData.MaxStamina;
		}

		updateStaminaGauge(rate);
	}

	/// <summary>
	/// Sets the rank image from a given value, whereas ReadPlayerRankFromUserData takes it from the
	/// stored user record.
	/// </summary>
	public void SetPlayerRank(int rank)
	{
		playerRankImage.SetRank(rank);
	}

	public void ReadPlayerRankFromUserData()
	{
		CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;

		playerRankImage.SetRank(userData.PlayerRank);
	}

	/// <summary>
	/// m_UIMsgWin is assigned only here, so the dialogs depend on this having run. In the result
	/// scene the panel is drawn from local data first, so values show before the sync completes.
	/// </summary>
	private void Start()
	{
		if (!SyncOnStart)
		{
			return;
		}

		m_UIMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
		m_UIMsgWin.IsVisible = false;

		if (isInResultScene)
		{
			RefreshPanel();
		}

		ServerSync(false);
	}

	/// <summary>
	/// サーバからプレイヤー情報を入手。情報を更新しパネルに反映
	/// </summary>
	public void ServerSync(bool isMaxStamina = false)
	{
		// Does nothing unless DbgUserDBAccess is set. In that case neither the request nor its
		// follow-up RefreshPanel happens.
		if (CMonoSingleton<CSaveDataManager>.Instance.DbgUserDBAccess)
		{
			StartCoroutine(ServerSyncCoroutine(isMaxStamina));
		}
	}

	/// <summary>
	/// isStaminaMax sets local stamina to the server's max and the recovery date to the current
	/// server time. RecoverStamina passes it after a successful recovery.
	/// </summary>
	private IEnumerator ServerSyncCoroutine(bool isStaminaMax = false)
	{
		PBPlayerInfoLW pb = new PBPlayerInfoLW();
		PBPlayerInfoLWResp pbResp = null;
		var bRecv = false;
		CMonoSingleton<CWebSocketManager>.Instance.Send(pb, this,
				(i_Result, i_pbRespObj) =>
				{
					// Set on any result, so the wait below ends even on failure. pbResp then stays
					// null, and only RefreshPanel runs.
					bRecv = true;
					if (i_Result != EWebSockResult.Success)
					{
						return;
					}
					pbResp = i_pbRespObj as PBPlayerInfoLWResp;
				}
			);

		// Polls every 0.1 s until the callback has fired.
		while (!bRecv)
		{
			yield return new WaitForSeconds(0.1f);
		}

		CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
		if (pbResp.CheckValid<PBPlayerInfoLWResp>())
		{

			// In the result scene, while the EXP bar is still animating, only the recovery timer
			// and stamina UI are refreshed. The stamina, max and money values are stored after the
			// animation ends.
			if (isInResultScene && resultExpBarController != null && !resultExpBarController.IsExpBarAnimationFinished)
			{
				userData.StaminaRecoverDate = new DateTime(pbResp.StaminaRecoverTime, DateTimeKind.Utc);
				UpdateStaminaInfo(userData);
				RefreshStaminaUIs(userData);
				while (!resultExpBarController.IsExpBarAnimationFinished)
				{
					yield return null;
				}
			}
			userData.MaxStamina = (uint)pbResp.MaxStamina;
			userData.Stamina = (uint)(isStaminaMax ? pbResp.MaxStamina : pbResp.Stamina);

			var recoverDate = isStaminaMax ? CMonoSingleton<CWebRequestManager>.Instance.NowTime : new DateTime(pbResp.StaminaRecoverTime, DateTimeKind.Utc);
			userData.StaminaRecoverDate = recoverDate;
			userData.GMoney = (uint)pbResp.Medal;
			userData.RGiftMoney = (uint)pbResp.GiftGold;
			userData.RBuyMoney = (uint)pbResp.BuyGold;

			UpdateStaminaInfo(userData);
		}

		RefreshPanel();
	}

	/// <summary>
	/// Hides the timer before invoking the m_OnUpdateStamina hook. If stamina is below max, it then
	/// shows the timer and restarts the countdown coroutine; otherwise the timer stays hidden and
	/// no new countdown starts.
	/// </summary>
	private void UpdateStaminaInfo(CUserData userData)
	{
		if (m_OnUpdateStamina != null)
		{
			// 初期化
			staminaRecoverTimer.gameObject.SetActive(false);
			staminaRecoverTimerLabel.SetActive(false);
			m_OnUpdateStamina();
		}

		if (userData.Stamina < userData.MaxStamina)
		{
			if (ReserveServerCoroutine != null)
			{
				StopCoroutine(ReserveServerCoroutine);
			}

			staminaRecoverTimer.gameObject.SetActive(true);
			staminaRecoverTimerLabel.gameObject.SetActive(true);
			double leftTime;

			// 次の回復までの時間
			TimeSpan nextRecoverTimeSpan = userData.StaminaRecoverDate - CMonoSingleton<CWebRequestManager>.Instance.NowTime;
			// Duration makes the span positive, so a recovery time already in the past still
			// yields a positive wait.
			leftTime = nextRecoverTimeSpan.Duration().TotalSeconds;
			{
				int oneRecoverSec = CMonoSingleton<CResourceManager>.Instance.DB.GetCommonParametersDef().StaminaOneRecoverSec;

				// Keeps only the part of one recovery period that is left. For example, 750 s
				// remaining with a 300 s period gives 150 s, and the countdown then runs 5 s past
				// that before syncing.
				float correction = (float)leftTime % oneRecoverSec;
				float calcTime = correction;
				// 回復秒数エリアの挙動が自然になる
				ReserveServerCoroutine = StartCoroutine(ReserveServerSync(calcTime + 5));
			}
		}
		else
		{
			staminaRecoverTimer.gameObject.SetActive(false);
			staminaRecoverTimerLabel.SetActive(false);
		}
	}

	/// <summary>
	/// Updates the timer text each frame, then adds one stamina locally, capped at MaxStamina. It
	/// then calls ServerSync, whose response overwrites stamina when it succeeds.
	/// </summary>
	private IEnumerator ReserveServerSync(float time)
	{
		while (time > 0f)
		{
			time -= UnityEngine.Time.deltaTime;
			updateStaminaText(time);
			yield return null;
		}
		CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
		userData.Stamina += 1;
		userData.Stamina = userData.Stamina <= userData.MaxStamina ? userData.Stamina : userData.MaxStamina;
		ServerSync();
	}
	private void updateStaminaGauge(float rate)
	{
		staminaGaugeFill.fillAmount = rate;
	}
	private void updateStaminaText(float leftTime)
	{
		// seconds holds whole minutes and left holds the remaining seconds, so 125.7 shows
		// "02:05".
		int seconds = (int)leftTime / 60;
		int left = (int)leftTime % 60;

		staminaRecoverTimer.text = seconds.ToString("00") + ":" + left.ToString("00");
	}

	void OnApplicationPause(bool i_bPauseStatus)
	{
		// Syncs only on resume, not when pausing, so stamina and money catch up after time spent
		// in the background.
		if (i_bPauseStatus) { return; }
		ServerSync();
	}

	public void OpenPlayerRankWindow()
	{
		// Works only in the home scene; elsewhere the call is ignored.
		if (HomeSceneManager.instance == null)
		{
			return;
		}

		HomeSceneManager.instance.OpenRankRankingWindow();
	}
}
