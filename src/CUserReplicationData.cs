using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


#if UNITY_EDITOR
using UnityEditor;
#endif


/**
* ユーザレプリケーション情報クラス
*/
public class CUserReplicationData : IUserReplicationData
{
	//*****************************************************
	//ネットワークリプリケーション
	//*****************************************************
	/** ユーザレプリケーションビュー */
	public CUserReplicationInfo m_URI;

	//*****************************************************
	//サーバー同期によるデータ更新対象
	//*****************************************************
	/////////////////////////////////////////////
	//ユーザー情報

	/** ユーザＩＤ */
	private SUserId m_UserId;

	/** boolean BOT */
	private bool m_bBot;

	/** ボットの場合のみ有効。ボットが参照するuser_dataのID */
	public SUserId m_BotUserDataUserId;



	/** チームＩＤ */
	public int m_TeamId;

	/** チーム内プレイヤーインデックス */
	public int m_TeamPlayerIndex;

	/** マップオーナーフラグ */
	public bool m_bMapOwner;

	/////////////////////////////////////////////
	//ユーザステータス

	/** ユーザー状態 */
	public EUserState m_eUserState;

	/////////////////////////////////////////////
	//プレイヤー情報

	/** ユーザ名 */
	public string m_UserName;

	/** ユーザレベル */
	public int m_UserLevel;

	/** ユーザレート */
	public float m_UserRate;

	/** 戦人受注中フラグ */
	public bool m_IsJoinClan;

	/** プレイヤー生成用カスタマイズパラメータ */
	public CPlayerPawnInstData m_InstData;

	/** プレイヤー用の装備データ */
	public CPlayerPawnEquipmentData m_EquipmentData;

	/** プレイヤー所属拠点 */
	public int m_BaseMapId;



	/** プレイヤー累計勝利数 */
	public int m_TotalWinCount;

	/** プレイヤー累計敗北数 */
	public int m_TotalLoseCount;

	/** 報酬 */
	public List<CReward> Rewards;

	/** 宝箱 */
	public List<TreasureDropResult> TreasureDropResults;


	[Serializable]
	public class TreasureDropResult
	{
		public Int64 Id;
		public String Name;
		public String IconPath;
		/** 箱がいっぱいか */
		public bool IsOverflow;
		/** 開けるのに必要なコイン */
		public int OpenCost;
		/** 開けるのに必要なカギ */
		public List<int> OpenKeyList;

		public TreasureDropResult ()
		{
		}

		public TreasureDropResult (Pb.PBBattleResultResp.PlayerResult.TreasureDrop result)
		{
			Id = result.Id;
			Name = result.Name;
			IconPath = result.IconPath;
			IsOverflow = result.IsOverflow;
			OpenCost = result.OpenCost;
			if (result.OpenKeyList != null) {
				OpenKeyList = result.OpenKeyList;
			}
		}
		public TreasureDropResult (Pb.PBTreasureListResp.TreasureBox result)
		{
			Id = result.Id;
			Name = result.Name;
			IconPath = result.IconPath;
			IsOverflow = false;
			OpenCost = result.OpenCost;
			if (result.OpenKeyList != null) {
				OpenKeyList = result.OpenKeyList;
			}
		}
	}

	[Serializable]
	public class WeaponSlotInfo
	{
		/** 実装武器の効果で上書きされた後の武器疲労度 */
		public float m_SlotAfterFatigue;

		/** 実装武器の効果で上書きされた後の武器故障状態 */
		public bool m_SlotAfterCrash;

		/** 実装武器の効果で上書きされる前（武器基本疲労率から算出した武器疲労度）の武器疲労度 */
		public float m_SlotBeforeFatigue;

		/** 武器ＩＤ */
		public int m_WeaponId;

		/** 武器レベル */
		public int m_WeaponLevel;

		public WeaponSlotInfo(float fatigue, bool isCrash, float beforeFatigue = 0f)
		{
			m_SlotAfterFatigue  = fatigue;
			m_SlotAfterCrash    = isCrash;
			m_SlotBeforeFatigue = beforeFatigue;
			m_WeaponId			= 0;
			m_WeaponLevel		= 0;
		}
	}

	public Dictionary<CPlayerPawn.EWeaponSlot, WeaponSlotInfo> WeaponSlotInfos;


	////////////////////////
	/// <summary> ユーザー実施結果ステータス </summary>
	public enum ResultSetStatus
	{
		NOTYET = 0,
		SUCCESS = 1,
		FAILED = 2,
	}

	/** ユーザーの試合結果書き込みステータス */
	public ResultSetStatus m_ResultStatus;


	/** 戦績 */
	public int m_BattleRanking;

	public CUserReplicationData(	ref SUserId				i_UserId,
									bool					i_bBot,
									ref SUserId				i_BotUserDataUserId,
									CUserReplicationInfo	i_OwnerURI)
	{
		m_URI = i_OwnerURI;
		
		m_UserId = i_UserId;
		m_bBot = i_bBot;
		m_BotUserDataUserId = i_BotUserDataUserId;

		m_TeamId = -1;
		m_TeamPlayerIndex = -1;
		m_bMapOwner = false;

		m_eUserState = EUserState.Unknown;

		m_UserName = string.Empty;
		m_UserLevel = 0;
		m_UserRate = 0.0f;

		m_IsJoinClan = false;

		m_InstData = new CPlayerPawnInstData();
		m_EquipmentData = new CPlayerPawnEquipmentData();

		m_BaseMapId = 0;

		m_TotalWinCount = 0;
		m_TotalLoseCount = 0;

		Rewards = null;
		TreasureDropResults = null;

		WeaponSlotInfos = new Dictionary<CPlayerPawn.EWeaponSlot, WeaponSlotInfo>();
		foreach (CPlayerPawn.EWeaponSlot slot in Enum.GetValues(typeof(CPlayerPawn.EWeaponSlot))) {
			WeaponSlotInfos.Add(slot, new WeaponSlotInfo(-1, false)); // 初回リセットは-1、以降は[0,1]
		}
		m_ResultStatus = ResultSetStatus.NOTYET;
	}




	
	public bool IsOnline
	{
		get
		{
			if (m_URI != null)
			{
				if (!m_URI.NetworkView.isSceneView)
				{
					return true;
				}
				else
				{
					GameObject.Destroy(m_URI);
				}
			}
			return false;
		}
	}
	

	/////////////////////////////////////////////
	//ユーザー情報

	/**
	 * ユーザＩＤを返す
	 */
	public SUserId UserId
	{
		get { return m_UserId; }
	}

	/** boolean BOT */
	public bool IsBot
	{
		get { return m_bBot; }
	}

	public SUserId BotUserDataUserId
	{
		get
		{
			return IsBot ? m_BotUserDataUserId : SUserId.Empty;
		}
	}

	/**
	 * チームＩＤを返す
	 */
	public int TeamId
	{
		get { return m_TeamId; }
	}

	/**
	 * チーム内のプレイヤーインデックスを返す
	 */
	public int TeamPlayerIndex
	{
		get { return m_TeamPlayerIndex; }
	}

	/**
	 * マップのオーナーかどうかのフラグを返す
	 */
	public bool IsMapOwner
	{
		get { return m_bMapOwner; }
	}

	/**
	 * チーム内で一番若い番号かどうかの判定関数を返す
	 */
	public bool IsTeamLeader
	{
		get { return m_TeamPlayerIndex == 0; }
	}

	/////////////////////////////////////////////
	//ユーザステータス

	/** ユーザー状態 */

	public EUserState UserState
	{
		get { return m_eUserState; }
	}
	/** マッチングチーム参加状態を返す */
	public bool IsInMatchingRoom
	{
		get { return m_eUserState == EUserState.MatchingRoom || m_eUserState == EUserState.MatchingRoomStandby; }
	}
	/////////////////////////////////////////////
	//プレイヤー情報
	
	/** ユーザ名を返す */
	public string UserName
	{
		get { return m_UserName; }
	}

	/** プレイヤーレベルを返す */
	public int UserLevel
	{
		get { return m_UserLevel; }
	}

	/** プレイヤーレートを返す */
	public float UserRate
	{
		get { return m_UserRate; }
	}

	/** 戦人受注中フラグを返す */
	public bool IsJoinClan
	{
		get { return m_IsJoinClan; }
	}

	/** プレイヤー生成用カスタマイズパラメータを返す */
	public IPlayerPawnInstData InstantiateData
	{
		get { return m_InstData; }
	}

	/** プレイヤー用の装備データの装備データを返す */
	public IPlayerPawnEquipmentData EquipmentData
	{
		get { return m_EquipmentData; }
	}

	/** プレイヤー所属拠点を返す */
	public int BaseMapId
	{
		get { return m_BaseMapId; }
	}

	
	/** プレイヤー累計勝利数を返す */
	public int TotalWinCount
	{
		get { return m_TotalWinCount; }
	}

	/** プレイヤー累計敗北数を返す */
	public int TotalLoseCount
	{
		get { return m_TotalLoseCount; }
	}

	/** 報酬をリストで返す */
	public List<CReward> RewardList
	{
		get { return Rewards; }
	}

	/** 宝箱をリストで返す */
	public List<TreasureDropResult> TreasureBoxes
	{
		get { return TreasureDropResults; }
	}

	/** 戦績を返す */
	public int BattleRanking
	{
		get { return m_BattleRanking; }
	}
	
	/** ユーザーの試合結果書き込みステータス */
	public ResultSetStatus ResultStatus
	{
		get { return m_ResultStatus; }
	}


//------------------------------ここから使用済みブーストアイテム

	List<int> usedBoostItems = new List<int>();
	List<int> carriedBoostItems = new List<int>{-1, -1, -1};

	public List<int> UsedBoostItems
	{
		get { return usedBoostItems; }
	}
	public List<int> CarriedBoostItems
	{
		get { return carriedBoostItems; }
	}

	public bool GetSlotAfterData(CPlayerPawn.EWeaponSlot i_Slot, out float o_AfterFatigue, out bool o_AfterCrash, out float o_BeforFatigue )
	{

		if ( WeaponSlotInfos != null && WeaponSlotInfos.ContainsKey( i_Slot ) ) {
			o_AfterFatigue  = WeaponSlotInfos[ i_Slot ].m_SlotAfterFatigue;
			o_AfterCrash    = WeaponSlotInfos[ i_Slot ].m_SlotAfterCrash;
			o_BeforFatigue  = WeaponSlotInfos[ i_Slot ].m_SlotBeforeFatigue;
			return ( 0 <= o_AfterFatigue);
		}
		else {
			o_AfterFatigue  = -1f;
			o_AfterCrash    = false;
			o_BeforFatigue  = -1f;
			return false;
		}

	}

	public WeaponSlotInfo GetSlotAfterDataInfo(CPlayerPawn.EWeaponSlot i_Slot )
	{
		if ( WeaponSlotInfos != null && WeaponSlotInfos.ContainsKey( i_Slot ) ) {
			return WeaponSlotInfos[ i_Slot ];
		}
		else {
			return null;
		}
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){
		if (stream.isWriting) {
			stream.SendNext(carriedBoostItems.ToArray());
			stream.SendNext(usedBoostItems.ToArray());
		} else {
			carriedBoostItems = new List<int>((int[])stream.ReceiveNext());
			usedBoostItems = new List<int>((int[])stream.ReceiveNext());
		}
	}

	public void CleanBoostItems()
	{
		foreach (int itemID in usedBoostItems) {
			carriedBoostItems.Remove(itemID);
		}
	}

	public void InitBoostItems()
	{
		carriedBoostItems = new List<int>{-1, -1, -1};
	}

}
