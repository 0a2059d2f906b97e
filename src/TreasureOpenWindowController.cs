/*
 * Drives the treasure box windows. One of two Open methods stores the box as setData along with
 * the caller's callback, and the button handlers then send open, speed-open, receipt or
 * destruction requests over CWebSocketManager. Each response replaces the current common window
 * with an OK dialog, or on success with a reward list, and every such path ends in
 * OnTreasureBoxWinClose. The key-select and gold windows push an action onto BackHistoryManager
 * and call PopAction when closed by their own buttons, so the back key and the buttons finish the
 * same way. The canvas sorting order is raised on a menu open and lowered when the box or a
 * sub-window closes.
 */
using Pb;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TreasureOpenWindowController : MonoBehaviour
{
	[SerializeField]
	private TreasureBoxOpenWin treasureBoxOpenWin;

	[SerializeField]
	private TreasureOpenKeySelectWin treasureOpenKeySelect;

	[SerializeField]
	private TreasureOpenResultWin treasureOpenResult;

	[SerializeField]
	private TreasureGoldOpenWindow treasureGoldOpenWin;

	[SerializeField]
	private ShopGoldListPanel goldListPanel;

	[SerializeField]
	private CUICmnMessageWin cmnMessageWin;

	[SerializeField]
	private Canvas canvas;

	/// <summary>
	/// The box being handled, built by either Open method. The open and speed-open handlers return
	/// early while it is null, and every dialog text uses its Name.
	/// </summary>
	private CUserReplicationData.TreasureDropResult setData;

	/// <summary>
	/// OnTreasureBoxWinClose calls this with true after any server response and with false on
	/// closes that sent no request.
	/// </summary>
	private Action<bool> setCallback;

	private int nowOpenBoxId;

	private string treasureName;

	/// <summary>
	/// True when opened through OpenFromResult. The gold window then acts only on button 0, and its
	/// other buttons leave the canvas order unchanged.
	/// </summary>
	private bool isResultOpen;

	/// <summary>
	/// When true, OnClickOpenStartButton refuses a normal open and only shows a dialog.
	/// </summary>
	private bool isOtherOpening;

	public void OpenFromResult(CUserReplicationData.TreasureDropResult treasureData, Action<bool> callback = null)
	{
		isResultOpen = true;
		setData = treasureData;
		setCallback = callback;
		// Overflowing drops open the window with the ResultOverFlow type; all others use Result.
		TreasureBoxOpenWin.OpenTreasureType type = (!treasureData.IsOverflow) ? TreasureBoxOpenWin.OpenTreasureType.Result : TreasureBoxOpenWin.OpenTreasureType.ResultOverFlow;
		treasureBoxOpenWin.OpenWithData(setData, type);
		// Passes isBackAction true, which makes OnTreasureBoxWinClose skip its own PopAction.
		BackHistoryManager.Instance.AddAction(delegate
		{
			OnTreasureBoxWinClose(false, true);
		});
	}

	/// <summary>
	/// Opens no window itself; it raises the canvas and stores the box, converted to a
	/// TreasureDropResult, together with the callback and the other-opening flag.
	/// </summary>
	public void OpenFromTreasureMenu(PBTreasureListResp.TreasureBox treasureData, bool isOtherOpening, Action<bool> callback = null)
	{
		IncreaseTreasureCanvasOrder();
		isResultOpen = false;
		nowOpenBoxId = treasureData.Id;
		setData = new CUserReplicationData.TreasureDropResult(treasureData);
		setCallback = callback;
		this.isOtherOpening = isOtherOpening;
	}

	public void OnClickTreasureBoxOpenWinCloseButton()
	{
		OnTreasureBoxWinClose(false, false);
	}

	public void OnClickOpenStartButton()
	{
		if (setData == null)
		{
			return;
		}
		if (isOtherOpening)
		{
			// Closes the current common window first, then shows an OK dialog whose OK closes the
			// box window with isChangeList false, since no request was sent.
			cmnMessageWin.CloseCmnWindow(delegate
			{
				cmnMessageWin.OpenCommonWindowOk("\u958b\u5c01\u5931\u6557", "\u4ed6\u306b\u958b\u5c01\u4e2d\u306e\u5b9d\u7bb1\u304c\u3042\u308b\u305f\u3081\u901a\u5e38\u958b\u5c01\u304c\u884c\u3048\u307e\u305b\u3093", delegate
				{
					OnTreasureBoxWinClose(false, false);
				}, "\u958b\u5c01\u5931\u6557");
			});
		}
		else
		{
			// The back key stays off while the request is pending and is turned back on first in
			// the callback, whatever the outcome.
			BackKeyContoroller.Instance.DisableBackKey();
			cmnMessageWin.OpenCommonWindowNoButton("\u901a\u4fe1\u4e2d", "\u30b5\u30fc\u30d0\u3068\u901a\u4fe1\u3057\u3066\u3044\u307e\u3059\u30fb\u30fb\u30fb\u30fb");
			PBTreasureOpen pBTreasureOpen = new PBTreasureOpen();
			pBTreasureOpen.Id = (int)setData.Id;
			CMonoSingleton<CWebSocketManager>.Instance.Send(pBTreasureOpen, this, delegate(EWebSockResult i_Result, object i_pbRespObj)
			{
				BackKeyContoroller.Instance.EnableBackKey();
				PBTreasureOpenResp pbResp = i_pbRespObj as PBTreasureOpenResp;
				// An error, a timeout, and a response that is missing or of another type all get
				// the same failure dialog.
				if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout || pbResp.IsNull())
				{
					cmnMessageWin.CloseCmnWindow(delegate
					{
						cmnMessageWin.OpenCommonWindowOk("\u901a\u4fe1\u30a8\u30e9\u30fc", setData.Name + "\u306e\u958b\u5c01\u306b\u5931\u6557\u3057\u307e\u3057\u305f\u3002\n\u901a\u4fe1\u72b6\u614b\u306e\u826f\u3044\u5834\u6240\u3067\u518d\u5ea6\u304a\u8a66\u3057\u304f\u3060\u3055\u3044\u3002", delegate
						{
							OnTreasureBoxWinClose(true, false);
						}, string.Empty);
					});
				}
				else
				{
					switch (pbResp.status)
					{
					case PBTreasureOpenResp.Status.SUCCESS:
						// Only success resets notifications; every outcome of the request closes
						// the box window with isChangeList true.
						CMonoSingleton<NotificationManager>.Instance.ReSetNotification();
						cmnMessageWin.CloseCmnWindow(delegate
						{
							cmnMessageWin.OpenCommonWindowOk("\u958b\u5c01\u958b\u59cb", setData.Name + "\u306e\u958b\u5c01\u3092\u958b\u59cb\u3057\u307e\u3057\u305f\u3002", delegate
							{
								OnTreasureBoxWinClose(true, false);
							}, "\u958b\u5c01\u958b\u59cb");
						});
						break;
					case PBTreasureOpenResp.Status.ERROR_ALREADY_START:
					case PBTreasureOpenResp.Status.FAILURE:
					// ERROR_ALREADY_START, FAILURE and any unlisted status share the failure
					// dialog.
					default:
						cmnMessageWin.CloseCmnWindow(delegate
						{
							cmnMessageWin.OpenCommonWindowOk("\u901a\u4fe1\u30a8\u30e9\u30fc", setData.Name + "\u306e\u958b\u5c01\u306b\u5931\u6557\u3057\u307e\u3057\u305f\u3002\n\u901a\u4fe1\u72b6\u614b\u306e\u826f\u3044\u5834\u6240\u3067\u518d\u5ea6\u304a\u8a66\u3057\u304f\u3060\u3055\u3044\u3002", delegate
							{
								OnTreasureBoxWinClose(true, false);
							}, string.Empty);
						});
						break;
					}
				}
			});
		}
	}

	public void OnClickSpeedOpenButton()
	{
		if (setData == null)
		{
			return;
		}
		List<TreasureOpenKeyListData> keyList = new List<TreasureOpenKeyListData>();
		// A key qualifies only if it is in setData.OpenKeyList, its first effect is TreasureOpen
		// and the user owns at least one. For example, with OpenKeyList {5, 7}, two of item 5 and
		// none of item 7, only item 5 is offered.
		if (setData.OpenKeyList != null && setData.OpenKeyList.Count > 0)
		{
			CMonoSingleton<CResourceManager>.Instance.DB.ForEachBoostItemDef(delegate(IBoostItemDef def)
			{
				IBoostEffect effect = def.GetEffect(0);
				if (!setData.OpenKeyList.Contains(def.Id))
				{
					return true;
				}
				if (effect != null && effect.Effect == EBoostEffect.TreasureOpen)
				{
					IUserBoostItemData boostItemData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetBoostItemData(def.Id);
					int keyCount = (boostItemData != null) ? boostItemData.Count : 0;
					if (keyCount > 0)
					{
						keyList.Add(new TreasureOpenKeyListData
						{
							Name = def.Name,
							Id = def.Id,
							IconPath = def.IconResPath,
							Count = keyCount
						});
					}
				}
				return true;
			});
		}
		// With any usable key the player goes to key selection; with none, the gold speed-open
		// window opens instead.
		if (keyList.Count > 0)
		{
			treasureOpenKeySelect.IsVisible = true;
			treasureOpenKeySelect.TitleText = "\u9078\u629e\u53ef\u80fd\u306a\u9375\u30ea\u30b9\u30c8";
			treasureOpenKeySelect.OnButtonClickCallback = delegate(int keyId)
			{
				treasureOpenKeySelect.Close(delegate
				{
					// A button close pops the back action pushed below. A keyId above 0
					// speed-opens with that key; any other value cancels and lowers the canvas.
					BackHistoryManager.Instance.PopAction();
					treasureOpenKeySelect.IsVisible = false;
					if (keyId > 0)
					{
						SendSpeedOpen(keyId);
					}
					else
					{
						DecreaseTreasureCanvasOrder();
					}
				});
			};
			treasureOpenKeySelect.OpenWithData(keyList);
			// The back key closes the key window without calling PopAction and always lowers the
			// canvas.
			BackHistoryManager.Instance.AddAction(delegate
			{
				treasureOpenKeySelect.Close(delegate
				{
					treasureOpenKeySelect.IsVisible = false;
					DecreaseTreasureCanvasOrder();
				});
			});
		}
		else
		{
			treasureGoldOpenWin.IsVisible = true;
			treasureGoldOpenWin.OnButtonClickCallback = delegate(int btnId)
			{
				treasureGoldOpenWin.Close(delegate
				{
					BackHistoryManager.Instance.PopAction();
					treasureGoldOpenWin.IsVisible = false;
					// Button 0 pays with gold. Outside a result, button 2 opens goldListPanel with
					// DecreaseTreasureCanvasOrder as its close action, and any other button just
					// lowers the canvas.
					if (btnId == 0)
					{
						SendSpeedOpen(0);
					}
					else if (btnId == 2 && !isResultOpen)
					{
						goldListPanel.SetCloseAction(DecreaseTreasureCanvasOrder);
						goldListPanel.OpenList();
					}
					else if (!isResultOpen)
					{
						DecreaseTreasureCanvasOrder();
					}
				});
			};
			treasureGoldOpenWin.OpenWithData(setData, isResultOpen);
			BackHistoryManager.Instance.AddAction(delegate
			{
				treasureGoldOpenWin.Close(delegate
				{
					treasureGoldOpenWin.IsVisible = false;
					DecreaseTreasureCanvasOrder();
				});
			});
		}
	}

	/// <summary>
	/// Claims the box's rewards. On success, each ReceiveItem is listed and stored in user data,
	/// the treasure-box-open flag is cleared, the result window opens and notifications reset.
	/// </summary>
	public void OnClickRecieveButton()
	{
		cmnMessageWin.OpenCommonWindowNoButton("\u901a\u4fe1\u4e2d", "\u30b5\u30fc\u30d0\u3068\u901a\u4fe1\u3057\u3066\u3044\u307e\u3059\u30fb\u30fb\u30fb\u30fb");
		BackKeyContoroller.Instance.DisableBackKey();
		PBTreasureOpenReceipt pBTreasureOpenReceipt = new PBTreasureOpenReceipt();
		pBTreasureOpenReceipt.Id = (int)setData.Id;
		PBTreasureOpenReceiptResp pbResp = null;
		CMonoSingleton<CWebSocketManager>.Instance.Send(pBTreasureOpenReceipt, this, delegate(EWebSockResult i_Result, object i_pbRespObj)
		{
			BackKeyContoroller.Instance.EnableBackKey();
			pbResp = (i_pbRespObj as PBTreasureOpenReceiptResp);
			// Failure handling matches the open request except for the dialog's last argument.
			if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout || pbResp.IsNull())
			{
				cmnMessageWin.CloseCmnWindow(delegate
				{
					cmnMessageWin.OpenCommonWindowOk("\u901a\u4fe1\u30a8\u30e9\u30fc", setData.Name + "\u306e\u958b\u5c01\u306b\u5931\u6557\u3057\u307e\u3057\u305f\u3002\n\u901a\u4fe1\u72b6\u614b\u306e\u826f\u3044\u5834\u6240\u3067\u518d\u5ea6\u304a\u8a66\u3057\u304f\u3060\u3055\u3044\u3002", delegate
					{
						OnTreasureBoxWinClose(true, false);
					}, "\u958b\u5c01\u5b8c\u4e86");
				});
			}
			else
			{
				switch (pbResp.status)
				{
				case PBTreasureOpenReceiptResp.Status.SUCCESS:
					cmnMessageWin.CloseCmnWindow(delegate
					{
						List<TreasureOpenResultListData> results = new List<TreasureOpenResultListData>();
						foreach (PBTreasureOpenReceiptResp.ReceiveItem receiveItem in pbResp.ReceiveItems)
						{
							results.Add(new TreasureOpenResultListData(receiveItem.RewardType, receiveItem.RewardId, receiveItem.Num));
							CMonoSingleton<CSaveDataManager>.Instance.UserData.SetRewardItemData(receiveItem.RewardType, receiveItem.RewardId, receiveItem.Num);
						}
						CMonoSingleton<CSaveDataManager>.Instance.UserData.SetTreasureBoxOpen(false);
						ShowTreasureOpenResult(results);
						CMonoSingleton<NotificationManager>.Instance.ReSetNotification();
					});
					break;
				case PBTreasureOpenReceiptResp.Status.ERROR_BOX_IS_NOT_FOUND:
				case PBTreasureOpenReceiptResp.Status.FAILURE:
				default:
					cmnMessageWin.CloseCmnWindow(delegate
					{
						cmnMessageWin.OpenCommonWindowOk("\u901a\u4fe1\u30a8\u30e9\u30fc", setData.Name + "\u306e\u958b\u5c01\u306b\u5931\u6557\u3057\u307e\u3057\u305f\u3002\n\u901a\u4fe1\u72b6\u614b\u306e\u826f\u3044\u5834\u6240\u3067\u518d\u5ea6\u304a\u8a66\u3057\u304f\u3060\u3055\u3044\u3002", delegate
						{
							OnTreasureBoxWinClose(true, false);
						}, string.Empty);
					});
					break;
				}
			}
		});
	}

	/// <summary>
	/// A useKeyId of 0 means paying with gold, so UseGold is true exactly when KeyId is 0; a
	/// positive id names the key item to spend.
	/// </summary>
	private void SendSpeedOpen(int useKeyId)
	{
		cmnMessageWin.OpenCommonWindowNoButton("\u901a\u4fe1\u4e2d", "\u30b5\u30fc\u30d0\u3068\u901a\u4fe1\u3057\u3066\u3044\u307e\u3059\u30fb\u30fb\u30fb\u30fb");
		PBTreasureSpeedOpen pBTreasureSpeedOpen = new PBTreasureSpeedOpen();
		pBTreasureSpeedOpen.Id = (int)setData.Id;
		pBTreasureSpeedOpen.UseGold = (useKeyId == 0);
		pBTreasureSpeedOpen.KeyId = useKeyId;
		BackKeyContoroller.Instance.DisableBackKey();
		PBTreasureSpeedOpenResp pbResp = null;
		CMonoSingleton<CWebSocketManager>.Instance.Send(pBTreasureSpeedOpen, this, delegate(EWebSockResult i_Result, object i_pbRespObj)
		{
			BackKeyContoroller.Instance.EnableBackKey();
			pbResp = (i_pbRespObj as PBTreasureSpeedOpenResp);
			if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout || pbResp.IsNull())
			{
				cmnMessageWin.CloseCmnWindow(delegate
				{
					cmnMessageWin.OpenCommonWindowOk("\u901a\u4fe1\u30a8\u30e9\u30fc", setData.Name + "\u306e\u958b\u5c01\u306b\u5931\u6557\u3057\u307e\u3057\u305f\u3002\n\u901a\u4fe1\u72b6\u614b\u306e\u826f\u3044\u5834\u6240\u3067\u518d\u5ea6\u304a\u8a66\u3057\u304f\u3060\u3055\u3044\u3002", delegate
					{
						OnTreasureBoxWinClose(true, false);
					}, string.Empty);
				});
			}
			else
			{
				switch (pbResp.status)
				{
				case PBTreasureSpeedOpenResp.Status.SUCCESS:
					cmnMessageWin.CloseCmnWindow(delegate
					{
						// Key path: takes one from the local count of that key, through a copy
						// that SetBoostItemData stores back.
						if (useKeyId > 0)
						{
							CUserBoostItemData cUserBoostItemData = new CUserBoostItemData(CMonoSingleton<CSaveDataManager>.Instance.UserData.GetBoostItemData(useKeyId));
							cUserBoostItemData.count--;
							CMonoSingleton<CSaveDataManager>.Instance.UserData.SetBoostItemData(cUserBoostItemData);
						}
						else
						{
							// Gift money is spent first, and any shortfall comes out of RBuyMoney.
							// Example: gift 30, cost 50 gives money = -20, so gift becomes 0 and
							// RBuyMoney drops by 20.
							int money = (int)CMonoSingleton<CSaveDataManager>.Instance.UserData.RGiftMoney - setData.OpenCost;
							if (money < 0)
							{
								CMonoSingleton<CSaveDataManager>.Instance.UserData.RGiftMoney = 0u;
								money *= -1;
								CMonoSingleton<CSaveDataManager>.Instance.UserData.RBuyMoney = CMonoSingleton<CSaveDataManager>.Instance.UserData.RBuyMoney - (uint)money;
							}
							else
							{
								CMonoSingleton<CSaveDataManager>.Instance.UserData.RGiftMoney = (uint)money;
							}
						}
						// Rewards are stored in user data before the result window opens.
						List<TreasureOpenResultListData> results = new List<TreasureOpenResultListData>();
						foreach (PBTreasureSpeedOpenResp.ReceiveItem receiveItem in pbResp.ReceiveItems)
						{
							results.Add(new TreasureOpenResultListData(receiveItem.RewardType, receiveItem.RewardId, receiveItem.Num));
							CMonoSingleton<CSaveDataManager>.Instance.UserData.SetRewardItemData(receiveItem.RewardType, receiveItem.RewardId, receiveItem.Num);
						}
						ShowTreasureOpenResult(results);
						CMonoSingleton<NotificationManager>.Instance.ReSetNotification();
					});
					break;
				case PBTreasureSpeedOpenResp.Status.ERROR_BOX_IS_NOT_FOUND:
				case PBTreasureSpeedOpenResp.Status.ERROR_DONT_HAVE_KEY:
				case PBTreasureSpeedOpenResp.Status.ERROR_NOT_VALID_KEY:
				case PBTreasureSpeedOpenResp.Status.ERROR_BOX_OPEND:
				// A missing box, a missing or invalid key, an already opened box and any unlisted
				// status all end in the failure dialog with isChangeList true.
				default:
					cmnMessageWin.CloseCmnWindow(delegate
					{
						cmnMessageWin.OpenCommonWindowOk("\u901a\u4fe1\u30a8\u30e9\u30fc", setData.Name + "\u306e\u958b\u5c01\u306b\u5931\u6557\u3057\u307e\u3057\u305f\u3002\n\u901a\u4fe1\u72b6\u614b\u306e\u826f\u3044\u5834\u6240\u3067\u518d\u5ea6\u304a\u8a66\u3057\u304f\u3060\u3055\u3044\u3002", delegate
						{
							OnTreasureBoxWinClose(true, false);
						}, string.Empty);
					});
					break;
				}
			}
		});
	}

	/// <summary>
	/// All cleanup lives in one back action. The back key and the OK button (through InvokeAction)
	/// both close the result window and then the box window with isChangeList true.
	/// </summary>
	private void ShowTreasureOpenResult(List<TreasureOpenResultListData> results)
	{
		treasureOpenResult.TitleText = "\u958b\u5c01\u7d50\u679c";
		BackHistoryManager.Instance.AddAction(delegate
		{
			treasureOpenResult.Close(delegate
			{
				treasureOpenResult.IsVisible = false;
				OnTreasureBoxWinClose(true, false);
				// If the TreasureBoxRecieve first-view check reports it as not viewed, the home
				// and header return buttons are re-enabled and that tutorial starts.
				bool isViewed = CMonoSingleton<CSaveDataManager>.Instance.UserData.IsViewedFirstCheckOnly(ETutorialFirstView.TreasureBoxRecieve);
				if (!isViewed)
				{
					CUIFundagePanel.instance.SetButtonEnable(CUIFundagePanel.EButton.Home, true);
					HomeSceneManager.instance.SetHeaderTitleReturnButtonEnable(true);
					CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.TreasureBoxRecieve, null);
				}
			});
		});
		treasureOpenResult.OnButtonClickCallback = delegate
		{
			treasureOpenResult.Close(delegate
			{
				BackHistoryManager.Instance.InvokeAction();
			});
		};
		treasureOpenResult.OpenWithData(results);
	}

	public void OnClickDeleteButton()
	{
		PBTreasureDestruction pBTreasureDestruction = new PBTreasureDestruction();
		pBTreasureDestruction.Id = (int)setData.Id;
		PBTreasureDestructionResp pbResp = null;
		EWebSockResult eResult = EWebSockResult.Connecting;
		CMonoSingleton<CWebSocketManager>.Instance.Send(pBTreasureDestruction, this, delegate(EWebSockResult i_Result, object i_pbRespObj)
		{
			eResult = i_Result;
			pbResp = (i_pbRespObj as PBTreasureDestructionResp);
			// The outcome rests on the response object alone: null or FAILURE fails, and any other
			// status counts as destroyed. Both close the box window with isChangeList true.
			if (pbResp.CheckNull() || pbResp.status == PBTreasureDestructionResp.Status.FAILURE)
			{
				cmnMessageWin.CloseCmnWindow(delegate
				{
					cmnMessageWin.OpenCommonWindowOk("\u901a\u4fe1\u30a8\u30e9\u30fc", setData.Name + "\u3092\u7834\u68c4\u306b\u5931\u6557\u3057\u307e\u3057\u305f\u3002\n\u901a\u4fe1\u72b6\u614b\u306e\u826f\u3044\u5834\u6240\u3067\u518d\u5ea6\u304a\u8a66\u3057\u304f\u3060\u3055\u3044\u3002", delegate
					{
						OnTreasureBoxWinClose(true, false);
					}, string.Empty);
				});
			}
			else
			{
				cmnMessageWin.CloseCmnWindow(delegate
				{
					cmnMessageWin.OpenCommonWindowOk("\u5b9d\u7bb1\u7834\u68c4\u5b8c\u4e86", setData.Name + "\u3092\u7834\u68c4\u3057\u307e\u3057\u305f\u3002", delegate
					{
						OnTreasureBoxWinClose(true, false);
					}, string.Empty);
				});
			}
		});
	}

	private void OnTreasureBoxWinClose(bool isChangeList, bool isBackAction = false)
	{
		// Pops history only for button-driven closes while the box window is visible; closes from
		// the back action pass isBackAction true and skip it.
		if (!isBackAction && treasureBoxOpenWin.IsVisible)
		{
			BackHistoryManager.Instance.PopAction();
		}
		if (setCallback != null)
		{
			// The callback runs before Close is called, while the canvas is lowered only after
			// treasureBoxOpenWin has finished closing.
			setCallback(isChangeList);
		}
		treasureBoxOpenWin.Close(delegate
		{
			treasureBoxOpenWin.IsVisible = false;
			DecreaseTreasureCanvasOrder();
		});
	}

	/// <summary>
	/// Order 1 draws this canvas above canvases of lower order; DecreaseTreasureCanvasOrder drops
	/// it to -1, behind those at 0.
	/// </summary>
	public void IncreaseTreasureCanvasOrder()
	{
		if (canvas != null)
		{
			canvas.sortingOrder = 1;
		}
	}

	public void DecreaseTreasureCanvasOrder()
	{
		if (canvas != null)
		{
			canvas.sortingOrder = -1;
		}
	}
}
