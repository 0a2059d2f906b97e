/*
 * Shows one weapon slot's durability before and after the match and offers an instant repair paid
 * in gold. SetDetails fills in the row and stores the character ID, slot index and after value.
 * OnClickRepairButton uses those to price the repair and open a confirm window. Confirming sends a
 * speed-repair request; on success the cost is deducted locally and a repaired copy of the weapon
 * is saved.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WeaponDamageStatus : MonoBehaviour
{
	[SerializeField]
	private Image weaponIcon;
	[SerializeField]
	private Text weaponName;
	[SerializeField]
	private Text weaponStatus;
	[SerializeField]
	private Text beforeStatus;
	[SerializeField]
	private Gradient percentageGrediant;
	[SerializeField]
	private Button repairButton;
	[SerializeField]
	private CUICmnMessageWin repairWindow;
	[SerializeField]
	private CUICmnMessageWin m_CmnMessageWin;

	private CUserWeaponData nowSelectWeaponData;

	// 修理用に保存
	private int charaId;
	private int slotIndex;
	private int afterPercentage;
	private int nowCost;

	public void SetDetails(Hashtable slotData, int i_CharaId, int i_SlotIndex)
	{
		// icon
		string iconPath = (string)slotData["icon"];
		CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(iconPath, weaponIcon);

		// 名前
		weaponName.text = (string)slotData["weaponName"];

		// 修理前後
		int before = (int)slotData["before"];
		int after = (int)slotData["after"];
		// Red marks durability that changed during the match.
		Color statusColor = (before != after) ? Color.red : Color.white;
		// The button appears only for 0 < after < 100, so broken (0) and full (100) weapons cannot
		// be repaired from here.
		repairButton.gameObject.SetActive(after < 100 && 0 < after);

		weaponStatus.text = after.ToString("n0") + "%";
		weaponStatus.color = statusColor;
		beforeStatus.text = "(" + before.ToString("n0") + "%)";

		charaId = i_CharaId;
		slotIndex = i_SlotIndex;
		afterPercentage = after;
	}

	public void OnClickRepairButton()
	{
		// 修理するか選択 ⇒ yes なら即時修理
		var charData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(charaId);
		if (charData == null)
			return;

		var weaponData = charData.GetWeaponDataFromSlot(slotIndex);
		if (weaponData == null)
			return;

		// 状態を更新
		nowSelectWeaponData = new CUserWeaponData(weaponData);
		if (nowSelectWeaponData == null)
			return;

		// Rebuilds fatigue from the shown value, e.g. after 70 gives fatigue 30, so the duration
		// and price match the displayed durability.
		nowSelectWeaponData.fatigue = 100 - afterPercentage;

		// 即時完了に必要なお金を計算する
		// 修理時間を取ってくる
		var interval = CUserData.CalcWeaponRepairDuration(nowSelectWeaponData);

		// 修理時間から必要なクレジットを計算
		var needCredit = CUserData.CalcWeaponInstantRepairPriceRMoney(interval, true);

		// お金持ってるか
		if (needCredit > CMonoSingleton<CSaveDataManager>.Instance.UserData.RMoney)
		{
			// 足りない
			m_CmnMessageWin.OpenCommonWindowOk("Goldが不足しています", "必要Gold：" + needCredit.ToString());
			return;
		}

		// 選択窓
		nowCost = needCredit;
		repairWindow.IsVisible = true;
		repairWindow.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
		repairWindow.SetMessageText(0, "必要Gold：" + needCredit.ToString());
		repairWindow.SetMessageText(1, string.Empty);
		// Button 0 confirms; any button first pops the back-history entry registered below and
		// closes the window.
		repairWindow.OnButtonClickCallback = (buttonId) =>
		{
			BackHistoryManager.Instance.PopAction();
			repairWindow.Close(() =>
			{
				repairWindow.IsVisible = false;
			});

			if (buttonId == 0)
			{
				// yes
				WeaponSpeedRepair(true);
			}
		};

		// 戻る戻るを登録
		BackHistoryManager.Instance.AddAction(() =>
		{
			// Back navigation closes the window without repairing.
			repairWindow.Close(() =>
			{
				repairWindow.IsVisible = false;
			});
		});

		// 窓出す
		repairWindow.Open();
	}

	private void WeaponSpeedRepair(bool isImmediate)
	{
		// 即時修理してくれ ⇒ Congratulation
		var m_Request = new Pb.PBWeaponSpeedRepair();
		m_Request.WeaponId = nowSelectWeaponData.BelongingId;
		m_Request.ImmediateCompletion = isImmediate;

		string m_WeaponName = nowSelectWeaponData.Def.Name;

		// The waiting window stays open until a response arrives; on Error or Timeout the handler
		// only logs.
		m_CmnMessageWin.OpenCommonWindowNoButton("通信中", "サーバと通信しています・・・・");
		CMonoSingleton<CWebRequestManager>.Instance.Send(m_Request, this,
			(EWebSockResult i_Result, object i_pbRespObj) =>
		{
			if ((i_Result == EWebSockResult.Error) || (i_Result == EWebSockResult.Timeout))
			{
				Debug.Log("Error");
				return;
			}

			Pb.PBWeaponSpeedRepairResp m_Response = i_pbRespObj as Pb.PBWeaponSpeedRepairResp;

			string m_Message = string.Empty;
			// These three statuses close the waiting window and then show the failure message.
			if (m_Response.status == Pb.PBWeaponSpeedRepairResp.Status.ERROR_WEAPON_IS_NOT_FOUND ||
				m_Response.status == Pb.PBWeaponSpeedRepairResp.Status.ERROR_DONT_HAVE_ENOUGH_GOLD ||
				m_Response.status == Pb.PBWeaponSpeedRepairResp.Status.ERROR_WEAPON_IS_REPAIR_RISE)
			{
				m_Message += (m_WeaponName + "の即時完了が行えませんでした。");
				m_CmnMessageWin.CloseCmnWindow(() =>
				{
					m_CmnMessageWin.OpenCommonWindowOk("通信エラー", m_Message);
				});
			}
			else
			{
				CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;

				// Gift money is spent first; any shortfall comes out of RBuyMoney, e.g. gift 30 with
				// cost 50 sets gift to 0 and takes 20.
				int amari = (int)userData.RGiftMoney - nowCost;
				if (amari < 0)
				{
					userData.RGiftMoney = 0;
					amari *= -1;
					userData.RBuyMoney = userData.RBuyMoney - (uint)amari;
				}
				else
				{
					userData.RGiftMoney = (uint)amari;
				}

				// 修理終了
				FinishRepair();

				// 金目表示
				if (CUIFundagePanel.instance != null)
				{
					// Refreshes the currency panel when one exists.
					CUIFundagePanel.instance.ServerSync(false);
				}
			}
		});
	}

	private void FinishRepair()
	{
		// cacheを修正、サーバに保存
		CUserWeaponData newData = new CUserWeaponData((IUserWeaponData)nowSelectWeaponData);
		// A reset copy replaces the weapon in the save data; the row changes to 100% only after
		// the player closes the completion window.
		newData.ResetRepair();
		CMonoSingleton<CSaveDataManager>.Instance.UserData.SetWeaponData(newData);
		// UI修正
		string mes = nowSelectWeaponData.Def.Name+ "の修理を完了しました";

		m_CmnMessageWin.OpenCommonWindowOk("修理完了", mes, () =>
		{
			weaponStatus.text = "100%";
			weaponStatus.color = Color.white;
			repairButton.gameObject.SetActive(false);
		});
	}
}
