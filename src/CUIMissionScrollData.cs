/*
 * Holds one mission's display and reward values, copied from a server mission record in the
 * constructor. The reward name joins the item name with its count. SortPriority ranks entries by
 * their achieved state.
 */
using UnityEngine;

public class CUIMissionScrollData
{
	// ミッションのカテゴリ
	public EMissionCategory m_MissionType;

	// 並び順のナンバー
	public int m_IndexNum;

	// ミッションのID
	public int m_MissionId;

	// 達成状況(％)
	public int m_MissionCount;

	// 達成/受取状態
	public int m_MissionAchieved;

	// 報酬(Item)
	public string m_RewardItemName;

	// 報酬(Item)のアイコンパス
	public string m_RewardItemIconPath;

	// ミッション名
	public string m_MissionName;

	// ミッションの説明
	public string m_Description;

	// ミッションの最大値
	public int m_MissionMaxCount;

	// 報酬アイテムID
	public int m_RewardID;

	// 報酬アイテムタイプ
	public int m_RewardType;

	// 報酬アイテムの数
	public int m_RewardCount;

	/// <summary>
	/// どの程度人目につくJobの情報か。高い方が人目に付く
	/// </summary>
	public int SortPriority
	{
		get
		{
			// Maps the state to a priority as follows: achieved gives 0, locked gives 1, claimed
			// gives 2, and any other value gives 3. For example, a claimed mission yields 2.
			switch (m_MissionAchieved)
			{
				case 0: // LOCKED
					return 1;
				case 1: // ACHIEVED
					return 0;
				case 2: // CLAIMED
					return 2;
				default:
					return 3;
			}
		}
	}

	/// <summary>
	/// ミッションの情報をまとめたデータを作る
	/// </summary>
	/// <param name="inMissionType">ミッションのカテゴリ</param>
	/// <param name="index_num">ミッションのソート用データ</param>
	/// <param name="data">ミッション情報(サーバーから送られてくるもの)</param>
	public CUIMissionScrollData(EMissionCategory inMissionType, int index_num, Pb.PBMissionResp.Mission data)
	{
		m_MissionType = inMissionType;
		m_IndexNum = index_num;
		m_MissionId = data.MissionId;
		m_MissionCount = data.MissionCount;
		m_MissionAchieved = (int)data.mission_achieved;	// データーサーバーがandroidで無理やり対応している 受取フラグはボーナスタイプによって変わる もともと三択をboolで返している
		// For example, a reward count of 5 yields the item name followed by " ×5".
		m_RewardItemName = RewardUtility.GetRewardItemName((ERewardItemType)data.RewardItemType, data.RewardItemId) + " ×" + data.RewardCount.ToString();
		m_RewardItemIconPath = RewardUtility.GetSpritIconPath((ERewardItemType)data.RewardItemType, data.RewardItemId);
		m_MissionName = data.MissionName;
		m_Description = data.Description;
		m_MissionMaxCount = data.MissionMaxCount;

		// 受け取るためのボタンに埋め込む
		m_RewardID = data.RewardItemId;
		// The raw reward id, type and count are kept alongside the display text so the claim
		// button can use them.
		m_RewardType = data.RewardItemType;
		m_RewardCount = data.RewardCount;
	}
}
