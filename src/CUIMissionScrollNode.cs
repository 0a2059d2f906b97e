/*
 * Displays one mission row in a scroll list. ChangeData hands the row data to SetData, which
 * records the mission id, category and order. It then fills the title and reward text and a 0–100
 * gauge, and picks the lock, claim or claimed button from the achieved state. A character reward
 * gets the character's icon. If the user already owns that character, the lock and claim buttons
 * are hidden and either the claimed marker or an already-owned marker shows. Other rewards take
 * their icon from the category sprite table.
 */
using System;

using QuestTask = Pb.QuestTask;
using Task = System.Threading.Tasks.Task;

using UnityEngine;
using UnityEngine.UI;

public class CUIMissionScrollNode : AUIScrollNodeBase<CUIMissionScrollData>
{
	/// <summary>
	/// 鍵かかっている状態の色
	/// </summary>
	public Color LockedColor;
	/// <summary>
	/// 解除された状態の色
	/// </summary>
	public Color UnlockedColor;

	[SerializeField]
	private Text m_TitleText;   // 「タイトル」のテキストコンポーネント

	[SerializeField]
	private Text m_PrizeText;   // 「報酬」のテキストコンポーネント

	[SerializeField] private CUIImageGauge NumberGauge; // 数値の進捗バー

	public Button m_UnlockButton;   // ロック解除ボタン（もしくは移動ボタン）

	public GameObject m_LockButton; // ロックボタン

	public GameObject m_ClaimedButton;  // 受け取り済みの表示

	public System.Guid Id;      // ミッションのID

	// クリアするために ミッションのタイプ を格納するための変数
	[field: SerializeField]
	public EMissionCategory m_MissionType { get; private set; }

	// 見た目の並びを変えるために番号を保持しておく変数
	[field: SerializeField]
	public int m_IndexNum { get; private set; }


	//----- リンク用の情報を記録する -----
	public int MissionID;   // ミッションIDを格納しておく

	[SerializeField]
	private Image Icon;

	[SerializeField]
	private RewardCategorySprite spriteSetter;

	[SerializeField]
	private Text TextSuccesPercent;

	[SerializeField]
	private GameObject alreadyCharacterGet;


	#region AUIScrollNodeBase

	/// <summary>
	/// ノードデータ設定
	/// </summary>
	/// <param name="dataId"></param>
	/// <param name="data"></param>
	public override void ChangeData(int dataId, CUIMissionScrollData data)
	{
		base.ChangeData(dataId, data);
		// The order index is taken from the data's m_IndexNum, not from dataId.
		SetData(data, data.m_IndexNum);
	}

	#endregion AUIScrollNodeBase

	// 表示するテキストをセットする
	// inData:画面に表示する内容をまとめたデータ
	// inIndex_num:見た目の並び順のためのインクリメント
	public void SetData(CUIMissionScrollData inData, int inIndex_num)
	{
		MissionID = inData.m_MissionId;
		m_MissionType = inData.m_MissionType;
		m_IndexNum = inIndex_num;
		
		m_PrizeText.text = inData.m_RewardItemName;
		m_TitleText.text = inData.m_MissionName;
		alreadyCharacterGet.SetActive(false);

		// ミッションの達成状況の更新
		NumberGauge.SetValue(inData.m_MissionCount, 100f);
		// 成功率の更新
		if(TextSuccesPercent != null)
		{
			// The count is shown as a percentage, e.g. 40 becomes "40%"; this text component is
			// optional.
			TextSuccesPercent.text = inData.m_MissionCount.ToString() + "%";
		}

		// Values other than 0, 1 and 2 leave the button objects as they were.
		switch (inData.m_MissionAchieved)
		{
			// 条件未達成
			case 0:
				SetLocked();
				break;
			// 条件達成
			case 1:
				SetAchieved();
				// Listeners are cleared before adding so a reused node sends only this row to the
				// claim handler.
				m_UnlockButton.onClick.RemoveAllListeners();
				m_UnlockButton.onClick.AddListener(() => { CUIMissions.Instance.PressClaimAchievementButton(this); });
				break;
			// 受け取り済み
			case 2:
				SetClaimed();
				break;
		}

		if (inData.m_RewardType == (int)ERewardItemType.CHARACTER)
		{
			var dbData = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(inData.m_RewardID);
			if (dbData != null)
			{
				CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(dbData.IconMbResPath, Icon);
			}


			var userChara = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(inData.m_RewardID);
			if (userChara != null)
			{
				Debug.Log("獲得済み");

				m_LockButton.gameObject.SetActive(false);
				m_UnlockButton.gameObject.SetActive(false);
				// This overrides the switch above: an owned character shows the owned marker until
				// the mission is claimed, then the claimed marker.
				var claimed = inData.m_MissionAchieved == 2;
				m_ClaimedButton.gameObject.SetActive(claimed);
				alreadyCharacterGet.SetActive(!claimed);
			}
			else
			{
				Debug.Log("未取得");
			}
		}
		else
		{
			// A reward type missing from the sprite table leaves the previous icon in place.
			spriteSetter.SetSprite(Icon, (ERewardItemType)inData.m_RewardType);
		}
	}

	// 条件未達成の状態にする
	public void SetLocked()
	{
		m_LockButton.gameObject.SetActive(true);
		m_UnlockButton.gameObject.SetActive(false);
		m_ClaimedButton.gameObject.SetActive(false);
	}

	// 条件達成の状態にする
	public void SetAchieved()
	{
		m_LockButton.gameObject.SetActive(false);
		m_UnlockButton.gameObject.SetActive(true);
		m_ClaimedButton.gameObject.SetActive(false);
	}

	// 受け取り済みの状態にする
	public void SetClaimed()
	{
		m_LockButton.gameObject.SetActive(false);
		m_UnlockButton.gameObject.SetActive(false);
		m_ClaimedButton.gameObject.SetActive(true);
	}
}
