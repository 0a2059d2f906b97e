/*
 * Singleton window that runs the character upgrade flow. It opens the character list and passes a
 * chosen node's data to the detail window. On confirm it checks the medal balance and may ask for
 * confirmation when the result would pass the player level. It then sends a reinforce request
 * listing each material column with a positive use count. On SUCCESS it writes the new EXP into
 * the saved character, subtracts used chips and cost, saves asynchronously and plays the level-up
 * animation; other statuses open an error dialog. MaterialManager is the object the detail window
 * fills, so the costs read here are its totals.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using EUserChangeDBResult = CUserData.EDBResult;

public class CUICharacterUpgradeManager : CMonoBehaviour
{
	[SerializeField]
	CharacterUpGradeSelectWindow CharacterList;

	[SerializeField]
	CUICmnMessageWin m_CmnMessageWin;
	
	[SerializeField]
	CColorSet m_ColorSet;

	
	[SerializeField]
	CharaReinforceWindow ReinforceWindow;
	
	[SerializeField]
	CUICharacterUpgradeDetailWindow DetailWindow;
	
	// 以下、共通での管理情報
	[SerializeField]
	CUICharacterUpgradeScrollData MaterialManager;
	
	/// <summary>
	/// Shortcuts to the shared singletons for save data, resources and the web socket.
	/// </summary>
	CSaveDataManager SaveMan { get { return CSaveDataManager.Instance; } }
	CResourceManager ResMan { get { return CResourceManager.Instance; } }
	CWebSocketManager WebSockMan { get { return CWebSocketManager.Instance; } }
	
	/// <summary>
	/// Read only by OnWSResp_UpgradeCaracterFinish to choose its success path; starts false.
	/// </summary>
	private bool isImmediate = false;

	private static CUICharacterUpgradeManager mInstance;

	/// <summary>
	/// The prefab is instantiated once and its component cached; later calls reuse it. Each call
	/// optionally re-parents the window, resets its local position and reopens the character list.
	/// Returns null if instantiation gives no GameObject.
	/// </summary>
	public static CUICharacterUpgradeManager GetInstance(Transform i_Parent) {
		if (mInstance == null) {
			GameObject windowObj = UnityEngine.Object.Instantiate(
				CResourceManager.Instance.Load("Prefabs/UI/OutGame/CharacterUpgradeWindow")
				, new Vector3(0.0f, 0.0f, 0.0f)
				, Quaternion.identity) as GameObject;
			if (windowObj == null) {
				return null;
			}
			mInstance = windowObj.GetComponent<CUICharacterUpgradeManager>();
		}
		if (i_Parent != null) {
			mInstance.gameObject.transform.parent = i_Parent;
		}
		// Setting transform.parent keeps the world position, so the local position is reset
		// afterwards to put the window at the parent's origin.
		mInstance.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		if (mInstance == null) {
			mInstance = new CUICharacterUpgradeManager();
		}
		mInstance.InitCharacterList();
		mInstance.gameObject.SetActive(true);
		return mInstance;
	}
	
	public void CloseWindow()
	{
		this.gameObject.SetActive(false);
	}
	
	void InitCharacterList()
	{
		CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.CharacterUpgradeSelect);

		CharacterList.Open();
	}
	
	/// <summary>
	/// Called from the detail window's Open, so later cost and EXP reads see the totals
	/// UpdateParams writes.
	/// </summary>
	public void SetMaterialManeger(CUICharacterUpgradeScrollData inData)
	{
		MaterialManager = inData;
	}
	
	public void OnClickUpgradeButton(CUICharacterUpgradeScrollNode node)
	{
		DetailWindow.Open(node.CacheData);
	}
	
	/// <summary>
	/// ただ閉じる
	/// </summary>
	public void OnClickReturnButton()
	{
		DetailWindow.Close();
	}	
	
	/// <summary>
	/// 承認作業
	/// </summary>
	public void OnClickDecideButton()
	{
                // Closed first, so the confirm dialog is gone even when a check below returns
                // early.
                ReinforceWindow.CloseUpgradeConfirmDialogue();
		// キャンセルボタンを押す処理、ダイアログをそもそも閉じる
		
		// お金が足りなかったら最初で関数抜け
		if (!isEnoughMoney(MaterialManager.m_nUpgradeCost, false)) return;
		
		if (MaterialManager == null) {
			Debug.Log ("MaterialManager == null!!");
			return;
		}
		
		var user = CSaveDataManager.Instance.UserData;
		int max = CResourceManager.Instance.DB.CalcUserLevel(user.Exp);

		// When the result would pass the player level, a confirmation dialog is shown first. Its
		// back entry closes the dialog and cancels.
		if (MaterialManager.CheckExpOver) {
			
			BackHistoryManager.Instance.AddAction(() => 
			{
				m_CmnMessageWin.Close(() => 
				                      {
					m_CmnMessageWin.IsVisible = false;
				});

                ReinforceWindow.OnClickCancelButton();
				
			});
			
			var message = "<size=30>強化後のキャラLvがプレイヤーLvを超えております\n プレイヤーLvと同Lvまでしか強化されませんが\n強化を実行しますか？</size>";
			
			m_CmnMessageWin.TitleText = "<size=50>キャラクター強化実行確認</size>";
			m_CmnMessageWin.SetMessageText(0, message);
			m_CmnMessageWin.IsVisible = true;
			m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
			// Button 0 is OK. After this dialog's own back entry is popped, a second PopAction
			// removes one more entry before upgrading. This matches the single pop done when no
			// dialog is needed.
			m_CmnMessageWin.OnButtonClickCallback = (buttonId) =>
			{
				// OK
				BackHistoryManager.Instance.PopAction();
				m_CmnMessageWin.Close(() => 
				                      {
					m_CmnMessageWin.IsVisible = false;

					if (buttonId == 0) 
					{
						BackHistoryManager.Instance.PopAction();
						UpgradeCharacter();
					}
					else
					{
						ReinforceWindow.OnClickCancelButton();
					}
				});
			};
			m_CmnMessageWin.Open();
		} else {
			// No warning is needed, so one back entry is popped and the request goes out at once.
			BackHistoryManager.Instance.PopAction();
			UpgradeCharacter();
		}
	}
	
	/// <summary>
	/// Disables the back key until the response handler turns it on again, whatever the result.
	/// Only columns with a positive use count go into the request, and the character id is first
	/// converted through ChatacterIdToType.
	/// </summary>
	private void UpgradeCharacter() {
		Debug.Log("強化開始");
		BackKeyContoroller.Instance.DisableBackKey();
		var lvUpData = new Pb.PBCharacterReinforce();
		lvUpData.CharacterId = (int)CResourceManager.Instance.DB.ChatacterIdToType(MaterialManager.characterId);
		lvUpData.Materials = new List<Pb.PBCharacterReinforce.Material>();
		
		foreach (var colum in DetailWindow.GetMaterialList())
		{
			if (colum.GetUseItemCount() <= 0)
			{
				continue;
			}
			var mate = new Pb.PBCharacterReinforce.Material();
			mate.ChipId = colum.GetUserMaterialData().ChipId;
			mate.Num = colum.GetUseItemCount();
			lvUpData.Materials.Add(mate);
		}
		
		WebSockMan.Send(lvUpData, this, OnWSResp_UpgradeCharacter);
	}
	
	/// <summary>
	/// On error or timeout a dialog opens with a back entry that closes the confirm window.
	/// CmnMessageClose, wired to its button, pops that entry.
	/// </summary>
	private void OnWSResp_UpgradeCharacter(EWebSockResult i_Result, object i_pbRespObj)
	{
		Debug.Log("強化通信開始");

		BackKeyContoroller.Instance.EnableBackKey();
		
		if (i_Result == EWebSockResult.Error
		    || i_Result == EWebSockResult.Timeout) {
			
			m_CmnMessageWin.IsVisible = true;
			m_CmnMessageWin.TitleText = "通信エラー";
			m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
			m_CmnMessageWin.SetMessageText(0, "通信エラーが発生しました\n通信状態の良い場所で再度お試しください");
			BackHistoryManager.Instance.AddAction(() => 
			{
				ReinforceWindow.CloseUpgradeConfirmWindow();
				m_CmnMessageWin.Close();
			});
			m_CmnMessageWin.OnButtonClickCallback = CmnMessageClose;
			m_CmnMessageWin.Open();
			return;
		}
		
		var result = i_pbRespObj as Pb.PBCharacterReinforceResp;
		switch (result.status) {
		case Pb.PBCharacterReinforceResp.Status.SUCCESS:
			Debug.Log ("とりあえず成功");
			
			// New EXP is the pre-upgrade EXP plus the ReinforceExp the server returns, e.g. 1200 +
			// 300 = 1500. It is written on a copy of the saved character, which is then stored
			// back.
			var charaData = new CUICharacterUpgradeScrollData(SaveMan.UserData.GetCharacterData(MaterialManager.CharacterId));
			charaData.exp = MaterialManager.exp + (uint)result.ReinforceExp;
			SaveMan.UserData.SetCharacterData(charaData);
	
			// The back action, sound and level-up animation run in the save callback. The chip and
			// money updates below are made right after the save is requested, not inside the
			// callback.
			SaveMan.SaveUserDataAsync(new Action<EUserChangeDBResult>((EUserChangeDBResult eResult) =>
			                                                          {
				BackHistoryManager.Instance.InvokeAction();

               	CAdxManager.Instance.PlaySysSE(10009);
				DetailWindow.StartLevelUpAnimation(Resources.Load<Sprite>(charaData.CharacterDef.PicResPath));

			}));

			foreach (var colum in DetailWindow.GetMaterialList())
			{
				if (colum.GetUseItemCount() <= 0)
				{
					continue;
				}
				// オブジェクトとしてUserDataの値をコピー
				var material = new CUserChipData(SaveMan.UserData.GetChipData(colum.GetUserMaterialData().ChipId));
				// Each used chip's stored count is lowered by that column's use count.
				material.count -= colum.GetUseItemCount();
				SaveMan.UserData.SetChipData(material);
			}
			
			// Deducts the item cost, the same value isEnoughMoney checked against GMoney before
			// sending.
			SaveMan.UserData.GMoney -= (uint)MaterialManager.m_nUpgradeCost;
			CUIFundagePanel.instance.RefreshPanel();

			// 入れ替えしてなかったycu
			if (SaveMan.UserData.PlayCharacterId == charaData.CharacterId)
            {
				// The home screen's character view is refreshed only when the upgraded character
				// is the one currently played.
				HomeSceneManager.instance.CharacterController.updateCharacterDetails(charaData.CharacterId);
			}

			break;
		default:
			// Any status other than SUCCESS shows a generic data error dialog.
			Debug.Log ("通信失敗、ステータス：" +  result.status);
			// てきとーね


			m_CmnMessageWin.IsVisible = true;
			m_CmnMessageWin.TitleText = "データエラー";
			m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
			m_CmnMessageWin.SetMessageText(0, "データエラーが発生しました。\nもう一度やり直してください");
			BackHistoryManager.Instance.AddAction(() => 
			{
				ReinforceWindow.CloseUpgradeConfirmWindow();
				m_CmnMessageWin.Close();
			});
			m_CmnMessageWin.OnButtonClickCallback = CmnMessageClose;
			m_CmnMessageWin.Open();
			break;
		}
	}
	
	/// <summary>
	/// Runs for any button. After the dialog closes, it pops the back entry registered with the
	/// error dialog and closes the confirm window.
	/// </summary>
	void CmnMessageClose(int buttonId)
	{
		m_CmnMessageWin.Close(() => 
		{
			BackHistoryManager.Instance.PopAction();
			ReinforceWindow.CloseUpgradeConfirmWindow();

			m_CmnMessageWin.IsVisible = false;
		});
	}

	/// <summary>
	/// Builds the same material request as UpgradeCharacter but routes the reply to
	/// OnWSResp_UpgradeCaracterFinish, and does not disable the back key itself.
	/// </summary>
	private void UpgradeStart()
	{
		var lvUpData = new Pb.PBCharacterReinforce();
		lvUpData.CharacterId = (int)CResourceManager.Instance.DB.ChatacterIdToType(MaterialManager.characterId);
		lvUpData.Materials = new List<Pb.PBCharacterReinforce.Material>();
		foreach (var colum in DetailWindow.GetMaterialList())
		{
			if (colum.GetUseItemCount() <= 0)
			{
				continue;
			}
			
			var material = new Pb.PBCharacterReinforce.Material();
			material.ChipId = colum.GetUserMaterialData().ChipId;
			material.Num = colum.GetUseItemCount();
			lvUpData.Materials.Add(material);
			Debug.Log ("material.Num::" + material.Num);
		}

		WebSockMan.Send(lvUpData, this,	OnWSResp_UpgradeCaracterFinish);

	}
	
	/// <summary>
	/// Error handling matches OnWSResp_UpgradeCharacter. On success it also resets the reinforce
	/// begin and end dates to DateTime.MinValue and takes ImmediatelyReinforceCost out of the R
	/// balances.
	/// </summary>
	private void OnWSResp_UpgradeCaracterFinish(EWebSockResult i_Result, object i_pbRespObj)
	{
		BackKeyContoroller.Instance.EnableBackKey();
		
		if (i_Result == EWebSockResult.Error
		    || i_Result == EWebSockResult.Timeout)
		{
			m_CmnMessageWin.IsVisible = true;
			m_CmnMessageWin.TitleText = "通信エラー";
			m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
			m_CmnMessageWin.SetMessageText(0, "通信エラーが発生しました\n通信状態の良い場所で再度お試しください");
			BackHistoryManager.Instance.AddAction(() => 
			{
				ReinforceWindow.CloseUpgradeConfirmWindow();
				m_CmnMessageWin.Close();
			});
			m_CmnMessageWin.OnButtonClickCallback = CmnMessageClose;
			m_CmnMessageWin.Open();
			return;
		}
		
		var result = i_pbRespObj as Pb.PBCharacterReinforceResp;
		switch (result.status) {
		case Pb.PBCharacterReinforceResp.Status.SUCCESS:
			var charaData = new CUICharacterUpgradeScrollData(SaveMan.UserData.GetCharacterData(MaterialManager.CharacterId));
			charaData.exp = MaterialManager.exp + (uint)result.ReinforceExp;
			charaData.reinforceBeginDate = DateTime.MinValue;
			charaData.reinforceEndDate = DateTime.MinValue;
			charaData.reinforceEndDate = DateTime.MinValue;
			SaveMan.UserData.SetCharacterData(charaData);

			SaveMan.SaveUserDataAsync(new Action<EUserChangeDBResult>((EUserChangeDBResult eResult) =>
			                                                          {
                // The sound and animation play only when the stored level differs from the level
                // before the request.
                if (charaData.Level != MaterialManager.Level)
				{
					CAdxManager.Instance.PlaySysSE(10009);
					DetailWindow.StartLevelUpAnimation(Resources.Load<Sprite>(charaData.CharacterDef.PicResPath));

				}
			}));
			
			// With isImmediate, used chips are subtracted, the cost is taken inside the per-column
			// loop, and two back actions are invoked afterwards.
			if (isImmediate)
			{
				foreach (var colum in DetailWindow.GetMaterialList())
				{
					if (colum.GetUseItemCount() <= 0)
					{
						continue;
					}
					// オブジェクトとしてUserDataの値をコピー
					var material = new CUserChipData(SaveMan.UserData.GetChipData(colum.GetUserMaterialData().ChipId));
					material.count -= colum.GetUseItemCount();
					SaveMan.UserData.SetChipData(material);
					
					// The cost comes out of RGiftMoney first and any shortfall out of
					// RBuyMoney, e.g. gift 30 with cost 50 gives gift 0 and RBuyMoney -20.
					var gold = (int)SaveMan.UserData.RGiftMoney - MaterialManager.ImmediatelyReinforceCost;
					if (gold < 0)
					{
						SaveMan.UserData.RGiftMoney = 0;
						gold = gold * -1;
						SaveMan.UserData.RBuyMoney = SaveMan.UserData.RBuyMoney - (uint)gold;;
					}
					else
					{
						SaveMan.UserData.RGiftMoney = (uint)gold;
					}
				}
				BackHistoryManager.Instance.InvokeAction();
				BackHistoryManager.Instance.InvokeAction();
			}
			else
			{
				// Applies the same gift-first split once and leaves chips unchanged.
				var gold = (int)SaveMan.UserData.RGiftMoney - MaterialManager.ImmediatelyReinforceCost;
				if (gold < 0)
				{
					SaveMan.UserData.RGiftMoney = 0;
					gold = gold * -1;
					SaveMan.UserData.RBuyMoney = SaveMan.UserData.RBuyMoney - (uint)gold;
				}
				else
				{
					SaveMan.UserData.RGiftMoney = (uint)gold;
				}
				
			}
			CUIFundagePanel.instance.RefreshPanel();
			break;
		// These statuses show the data error dialog. A status not listed here leaves the switch
		// with no dialog and no data change.
		case Pb.PBCharacterReinforceResp.Status.ERROR_CHIP_NOT_FOUND:
		case Pb.PBCharacterReinforceResp.Status.ERROR_CHARACTER_NOT_FOUND:
		case Pb.PBCharacterReinforceResp.Status.ERROR_CAN_NOT_LEVEL_UP:
		case Pb.PBCharacterReinforceResp.Status.ERROR_DONT_HAVE_ENOUGH_MEDAL:
		case Pb.PBCharacterReinforceResp.Status.FAILURE:
			Debug.Log("result.status::" + result.status);
			// てきとーね
			
			
			m_CmnMessageWin.IsVisible = true;
			m_CmnMessageWin.TitleText = "データエラー";
			m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
			m_CmnMessageWin.SetMessageText(0, "データエラーが発生しました。\nもう一度やり直してください");
			BackHistoryManager.Instance.AddAction(() => 
			{
				ReinforceWindow.CloseUpgradeConfirmWindow();
				m_CmnMessageWin.Close();
			});
			m_CmnMessageWin.OnButtonClickCallback = CmnMessageClose;
			m_CmnMessageWin.Open();
			break;
		}
	}
	
	/// <summary>
	/// isRmoney true checks RMoney labelled "Gold"; false checks GMoney labelled "Medal". cost is
	/// int and money is uint, so the comparison is done as long; e.g. cost 500 with 300 held shows
	/// the shortage dialog and returns false.
	/// </summary>
	private bool isEnoughMoney(int cost, bool isRmoney)
	{
		uint money = isRmoney? SaveMan.UserData.RMoney : SaveMan.UserData.GMoney ;
		string name = isRmoney? "Gold" : "Medal";

		
		if (cost > money)
		{
			// This back entry closes the dialog and cancels the reinforce window. The OK button
			// runs it through InvokeAction.
			BackHistoryManager.Instance.AddAction(() => 
			{
				m_CmnMessageWin.Close(() => 
				                      {
					m_CmnMessageWin.IsVisible = false;

					ReinforceWindow.OnClickCancelButton();
				});
			});
			
			string statement = name + "が足りません";
			// Shows the price and the amount held side by side, coloured through the "PriceText"
			// entry of the colour set.
			string priceText = "価格：" + cost + " ｜ " + "所持" + name + "：" + money;
			
			
			m_CmnMessageWin.IsVisible = true;
			m_CmnMessageWin.TitleText = string.Empty;
			m_CmnMessageWin.SetMessageText(
			0, 
			statement + "\n\n" + m_ColorSet.GetColorTag("PriceText", priceText));
			m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
			m_CmnMessageWin.OnButtonClickCallback = (buttonId) =>
			{
				BackHistoryManager.Instance.InvokeAction();
				return;
			};
			
			m_CmnMessageWin.Open();
			return false;
		}
		
		return true;
	}
}
