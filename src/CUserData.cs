/*
 * Holds the local player's whole profile in memory: scalar values such as stamina, currencies,
 * experience and rate, plus keyed tables of weapons, field objects, clothes, materials, chips,
 * gacha tickets, boost items, chat messages, characters, base maps, user maps, pending gifts and a
 * history of received gifts. Nearly every value has a paired dirty flag that its setter raises
 * only on a real change, and outside code reads and clears these flags around saving. Each table
 * round-trips through a Make...String method, which joins item save strings with ';', and a
 * Setup...ByString method, which splits and reparses them. Removing weapons, field objects,
 * characters, maps or chat messages also clears the references to them held in other tables.
 * Picking up a gift turns its items into table updates through SetRewardItemData and moves the
 * gift into the history.
 */
using Pb;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// ユーザデータ
/// </summary>
public class CUserData
{
    /// <summary>
    /// Zero means "no item" for the belonging ids shared by weapons and field objects.
    /// NewBelongingId starts its search at 1, so it hands out 0 only as its failure result. The
    /// Get, Set, Remove and Is... methods treat 0 as an empty key and return null, false or 0 for
    /// it without looking anything up.
    /// </summary>
    public const long InvalidBelongingId = 0L;
    public const long DustAssultBelongingId = -2L;
    /// <summary>
    /// Starting rate given to a profile by ClearAllData. The Rate setter and SetPlayerRate replace
    /// it later.
    /// </summary>
    public const float DefaultUserRate = 1500f;
    public const float DefaultBotRate = 1500f;

    /// <summary>
    /// Result codes for data operations. Negative values are failures, positive values are
    /// successes, and None (0) is neither; IsSucceeded and IsFailed test these signs rather than
    /// comparing with named members. PickUpReceiveBoxData returns FailedInvalidId, FailedExpiration
    /// or Succeeded.
    /// </summary>
    public enum EDBResult : int
    {
        FailedBusy = -6,
        FailedExpiration = -5,
        FailedLimitOver = -4,
        FailedInvalidId = -3,
        FailedTimeout = -2,
        FailedUnknown = -1,

        None = 0,

        Succeeded = 1,
    }


    /// <summary>
    /// 成功かどうか
    /// </summary>
    /// <param name="i_eResult"></param>
    /// <returns></returns>
    public static bool IsSucceeded(EDBResult i_eResult)
    {
        // Any positive code counts, so success codes added above 1 need no change here. None
        // returns false both from this method and from IsFailed.
        return (0 < (int)i_eResult);
    }

    /// <summary>
    /// 失敗かどうか
    /// </summary>
    /// <param name="i_eResult"></param>
    /// <returns></returns>
    public static bool IsFailed(EDBResult i_eResult)
    {
        // Tests the sign only. Each code from -1 down to -6 returns true here, and None and
        // Succeeded return false.
        return ((int)i_eResult < 0);
    }

    public CUserData()
    {
		// Running the reset with false creates every table and sub-object, since they all start
		// null, and leaves their dirty flags clear. A fresh instance therefore has nothing to
		// report as changed until a setter runs.
		ClearAllData(false);
    }



    //===========================================================================
    // 各種データ
    //===========================================================================
    #region // 各種データ
    //---------------------------------------------------------------------------
    // 設定データ
    //---------------------------------------------------------------------------
    //---
    CUserConfigData	m_Config;
	/// <summary>
	/// Each value below is paired with a dirty flag like this one. A setter raises the flag only
	/// when the stored value actually changes, ClearAllData sets it to its argument, and an
	/// Is...Dirty property with a setter lets the saving code read it and clear it again.
	/// </summary>
	bool				m_bConfigDirty;


    //---------------------------------------------------------------------------
    // プレイヤーID
    //---------------------------------------------------------------------------
    //---
    SUserId	            m_UserId;
	bool				m_bUserIdDirty;



    //---------------------------------------------------------------------------
    // プレイヤー名
    //---------------------------------------------------------------------------
    //---
    string				m_UserName;
	bool				m_bUserNameDirty;



    //---------------------------------------------------------------------------
    // プレイヤーのコメント
    //---------------------------------------------------------------------------
    //---
    string				m_PlayerComment;
	bool				m_bPlayerCommentDirty;
    /// <summary>
    /// Rank starts at 1 on construction and changes only through SetPlayerRank. ClearAllData leaves
    /// it as it is, and it has no dirty flag.
    /// </summary>
    int m_PlayerRank = 1;

    //---------------------------------------------------------------------------
    // プレー開始日
    //---------------------------------------------------------------------------
    //---
    DateTime			m_PlayStartDate;
	bool				m_bPlayStartDateDirty;



    //---------------------------------------------------------------------------
    // スタミナ
    //---------------------------------------------------------------------------
    //---
    uint				m_Stamina;
	bool				m_bStaminaDirty;



    //---------------------------------------------------------------------------
    // 最大スタミナ
    //---------------------------------------------------------------------------
    //---
    uint				m_MaxStamina;
	bool				m_bMaxStaminaDirty;



    //---------------------------------------------------------------------------
    // スタミナ回復日時
    //---------------------------------------------------------------------------
    //---
    DateTime			m_StaminaRecoverDate;
	bool				m_bStaminaRecoverDateDirty;



    //---------------------------------------------------------------------------
    // RMoney
    //---------------------------------------------------------------------------
    //---
    uint						m_RMoney;
    uint						m_RGiftMoney;
    uint						m_RBuyMoney;
	/// <summary>
	/// One flag covers all three RMoney fields. The RMoney property reports the sum of the gift
	/// part and the bought part.
	/// </summary>
	bool						m_bRMoneyDirty;

    //---------------------------------------------------------------------------
    // GMoney
    //---------------------------------------------------------------------------
    //---
    uint				m_GMoney;
	bool				m_bGMoneyDirty;



    //---------------------------------------------------------------------------
    // 修理ポイント
    //---------------------------------------------------------------------------
    //---
    uint				m_RepairPoint;
	bool				m_bRepairPointDirty;



    //---------------------------------------------------------------------------
    // 経験ポイント
    //---------------------------------------------------------------------------
    //---
    ulong				m_Exp;
	bool				m_bExpDirty;

	//---------------------------------------------------------------------------
	// レートポイント
	//---------------------------------------------------------------------------
	//---
	float				m_Rate;
	bool				m_bRateDirty;

    //---------------------------------------------------------------------------
    // 実績情報
    //---------------------------------------------------------------------------
    //---
    CUserStatsData          m_StatsData;
	bool				    m_bStatsDataDirty;



    //---------------------------------------------------------------------------
    // 編成キャラクター
    //---------------------------------------------------------------------------
    //---
    int[]						m_aUnitMemberCharaIds;		// 固有IDを入れているので intにしています
		/// <summary>
		/// ClearAllData allocates four slots the first time it runs and only zeroes them after
		/// that, so MaxUnitMemberCount stays 4. A value of 0 marks an empty slot, and
		/// PlayUnitMemberIndex selects which slot is being played.
		/// </summary>
		bool					m_bUnitMemberCharaIdsDirty;



    //---------------------------------------------------------------------------
    // プレイユニットメンバーインデックス
    //---------------------------------------------------------------------------
    //---
    int							m_PlayUnitMemberIndex;
	bool						m_bPlayUnitMemberIndexDirty;



    //---------------------------------------------------------------------------
    // プレイマップ
    //---------------------------------------------------------------------------
    //---
    int							m_PlayUserMapId;
	/// <summary>
	/// m_PlayUserMapId holds a key into m_MapTable, the user's own maps. m_PlayMapId holds a base
	/// map id that is checked against m_BaseMapTable or the default base map list. Both getters
	/// validate the stored id before returning it.
	/// </summary>
	bool						m_bPlayUserMapIdDirty;



    //---------------------------------------------------------------------------
    // プレイベースマップ
    //---------------------------------------------------------------------------
    //---
    int							m_PlayMapId;
	bool						m_bPlayMapIdDirty;


    //---------------------------------------------------------------------------
    // 武器のストック最大数
    //---------------------------------------------------------------------------
    int m_MaxWeaponCount;
	bool m_bMaxWeaponCountDirty;

    //---------------------------------------------------------------------------
    // 素材の管理最大数
    //---------------------------------------------------------------------------
    int m_MaxMaterialCount;
	bool m_bMaxMaterialCountDrity;

    //---------------------------------------------------------------------------
    // チップの管理最大数
    //---------------------------------------------------------------------------
    int m_MaxChipCount;
	bool m_bMaxChipCountDrity;
    
    //---------------------------------------------------------------------------
    // ガチャチケットの管理最大数
    //---------------------------------------------------------------------------
    int m_MaxGachaTicketCount;
	bool m_bMaxGachaTicketCountDrity;
    
    //---------------------------------------------------------------------------
    // ブーストアイテムの管理最大数
    //---------------------------------------------------------------------------
    int m_MaxBoostItemCount;
	bool m_bMaxBoostItemCountDirty;
    
    //---------------------------------------------------------------------------
    // 衣装の管理最大数
    //---------------------------------------------------------------------------
    int m_MaxClothCount;
	bool m_bMaxClothCountDirty;
    
    //---------------------------------------------------------------------------
    // マップテンプレートの管理最大数
    //---------------------------------------------------------------------------
    int m_MaxBasemapCount;
	bool m_bMaxBasemapCountDirty;

    //---------------------------------------------------------------------------
    // 武器テーブル
    //---------------------------------------------------------------------------
    //---
    Dictionary<long, CUserWeaponData> m_WeaponTable;
		/// <summary>
		/// Weapons are keyed by belonging id, which comes from the same number space as the keys of
		/// m_FieldObjTable. SetWeaponData refuses the default weapons listed in
		/// CResourceManager.DefaultWeaponDictionary, and GetWeaponData resolves their belonging ids
		/// before it looks in this table.
		/// </summary>
		bool								m_bWeaponTableDirty;


    // 武器の変更が未同期かどうか
    public bool WeaponChangeNotSync { get; set; }

    //---------------------------------------------------------------------------
    // フィールドオブジェクトテーブル
    //---------------------------------------------------------------------------
    //---
    Dictionary<long, CUserFieldObjectData>    m_FieldObjTable;
		bool								    m_bFieldObjTableDirty;



    //---------------------------------------------------------------------------
    // 衣装テーブル
    //---------------------------------------------------------------------------
    //---
    Dictionary<int, CUserClothesData>   m_ClothesTable;
		bool							    m_bClothesTableDirty;



    //---------------------------------------------------------------------------
    // 素材テーブル
    //---------------------------------------------------------------------------
    //---
    Dictionary<int, CUserMaterialData>  m_MaterialTable;
		bool							    m_bMaterialTableDirty;



    //---------------------------------------------------------------------------
    // チップテーブル
    //---------------------------------------------------------------------------
    //---
    Dictionary<int, CUserChipData>  m_ChipTable;
		bool							m_bChipTableDirty;



    //---------------------------------------------------------------------------
    // ガチャチケットテーブル
    //---------------------------------------------------------------------------
    //---
    Dictionary<int, CUserGachaTicketData>   m_GachaTicketTable;
		bool									m_bGachaTicketTableDirty;



    //---------------------------------------------------------------------------
    // ブーストアイテムテーブル
    //---------------------------------------------------------------------------
    //---
    Dictionary<int, CUserBoostItemData> m_BoostItemTable;
		bool								m_bBoostItemTableDirty;



    //---------------------------------------------------------------------------
    // メッセージテーブル
    //---------------------------------------------------------------------------
    //---
    Dictionary<int, CUserChatMessageData>   m_ChatMessageTable;
		bool									m_bChatMessageTableDirty;



    //---------------------------------------------------------------------------
    // キャラクターテーブル
    //---------------------------------------------------------------------------
    //---
    Dictionary<int, CUserCharacterData>	m_CharaTable;
		bool							    m_bCharaTableDirty;



    //---------------------------------------------------------------------------
    // ベースマップテーブル
    //---------------------------------------------------------------------------
    //---
    Dictionary<int, CUserBaseMapData>	m_BaseMapTable;	// テンプレートマップテーブル
    /// <summary>
    /// Base maps carry a count. SetBaseMapData and SetupBaseMapDataTableByString skip new entries
    /// whose count is not above zero, and the counted RemoveBaseMapData deletes an entry once its
    /// count reaches zero.
    /// </summary>
    bool                                m_bBaseMapTableDirty;



    //---------------------------------------------------------------------------
    // マップテーブル
    //---------------------------------------------------------------------------
    //---
    Dictionary<int, CUserMapData>		m_MapTable;		// ユーザーマップテーブル
		bool							    m_bMapTableDirty;



    //---------------------------------------------------------------------------
    // プレゼント受け取り箱
    //---------------------------------------------------------------------------
    //---
    Dictionary<Guid, CUserReceiveBoxData>   m_ReceiveBoxTable;
		/// <summary>
		/// Gifts waiting to be picked up, keyed by Guid. SetReceiveBoxData gives a newly generated
		/// Guid to any entry that arrives with Guid.Empty.
		/// </summary>
		bool                                    m_bReceiveBoxTableDirty;



    //---------------------------------------------------------------------------
    // 受け取り済みプレゼント履歴
    //---------------------------------------------------------------------------
    //---
    LinkedList<CUserReceiveBoxData>			m_ReceivedDataHistoryList;
		/// <summary>
		/// Picked-up gifts, newest first. AddReceivedDataHistory inserts at the head, and
		/// ShrinkReceivedDataHistory trims from the tail.
		/// </summary>
		bool									m_bReceivedDataHistoryListDirty;

    /// <summary>
    /// Upper bound for the history list. It is applied after each pickup and whenever the
    /// MaxReceivedDataHistoryCount setter changes it; ClearAllData does not reset it.
    /// </summary>
    int m_MaxReceivedDataHistoryCount = 200;


    CUserClanData m_ClanData;
    bool m_bClanDataDirty;

    Dictionary<int, CUserStoryData> m_StoryTable;
    bool m_bStoryTableDirty;

    CUserTutorialData m_TutorialData;
    bool m_bTutorialDataDirty;


    //---------------------------------------------------------------------------
    // アセットバンドル更新日付
    //---------------------------------------------------------------------------
    //---
    DateTime m_AssetBundleUpdateTime;
    bool m_bAssetBundleUpdateTimeDirty;

    //---------------------------------------------------------------------------
    // New･既知情報
    //---------------------------------------------------------------------------
    //---
    CUserNewKnownData		m_NewKnownData;
    bool					m_bNewKnownDataDirty;

    /// <summary>
    /// PlayerPrefs keys used by the last-played story methods and the treasure box methods. These
    /// values live in device storage, outside the dirty-flag and save-string scheme, so
    /// ClearAllData does not reset them.
    /// </summary>
    readonly string LAST_PLAY_ID_KEY = "LAST_PLAY_STORY_ID";
    readonly string LAST_STORY_ID_KEY = "LAST_CLEAR_STORY_ID";
    readonly string LAST_CHARA_STORY_ID_KEY = "LAST_CLEAR_CHARA_STORY_ID";
    readonly string OPEN_TREASURE_BOX = "OPEN_TREASURE_BOX";

    //---------------------------------------------------------------------------
    // 年齢確認フラグ
    //---------------------------------------------------------------------------
    bool m_AgeRegistered;

    //---------------------------------------------------------------------------
    // ストーリー位置
    //---------------------------------------------------------------------------
    //---
    int m_StoryPage;
    int m_StoryIndex;

    /// <summary>
    /// Static, so every instance shares it. SetupUserReplicationData copies it into each
    /// replication record as the user state.
    /// </summary>
    public static EUserState	SetupUserState;
    #endregion



    //===========================================================================
    // ID生成
    //===========================================================================
    #region // ID生成
    //----------------------------------------------
    //プロパティ取得子
    //----------------------------------------------
    #region // プロパティ取得子

    /// <summary>
    /// 未使用のBelongingId 取得
    /// </summary>
    /// <remarks>
    /// 武器と配置物で使用していないIdを取得
    /// </remarks>
    /// <returns>未使用ID</returns>
    long NewBelongingId
    {
        // Gathers the keys of both the weapon table and the field object table, so any new id is
        // free in both, then returns the smallest positive id not in use. For example, weapons {1,
        // 2} and field objects {3, 5} give 4. Each step costs one set lookup. The search gives up
        // and returns InvalidBelongingId once the candidate reaches int.MaxValue, even though the
        // keys are long.
        get
        {
            var ids = new HashSet<long>();
            ids.UnionWith(m_WeaponTable.Keys);
            ids.UnionWith(m_FieldObjTable.Keys);

            long newId = 1;
            while(ids.Contains(newId))
            {
                ++newId;
                if(newId == int.MaxValue)
                {
                    return InvalidBelongingId;
                }
            }

            return newId;
        }
    }

    #endregion
    #endregion



    //===========================================================================
    // データのクリア
    //===========================================================================
    //---------------------------------------------------------------------------
    // クリア
    //---------------------------------------------------------------------------
    public void ClearAllData(bool i_bDirty)
    {
        // Resets each value to its default and sets the dirty flags of the cleared values to
        // i_bDirty; passing true marks the whole cleared profile as changed. Existing tables and
        // sub-objects are cleared in place instead of being replaced. References handed out
        // earlier through ConfigData, StatsData, GetClanData or GetTutorialData therefore stay
        // attached to this profile.
        if(m_Config == null)
        {
            m_Config = new CUserConfigData();
        }
        else
        {
            m_Config.Clear();
        }
        m_bConfigDirty = i_bDirty;

        m_UserId = SUserId.Empty;
        m_bUserIdDirty = i_bDirty;

        m_UserName = String.Empty;
        m_bUserNameDirty = i_bDirty;

        m_PlayerComment = String.Empty;
        m_bPlayerCommentDirty = i_bDirty;

        m_PlayStartDate = DateTime.MinValue;
        m_bPlayStartDateDirty = i_bDirty;

        m_Stamina = 0;
        m_bStaminaDirty = i_bDirty;

        m_MaxStamina = 0;
        m_bMaxStaminaDirty = i_bDirty;

        m_StaminaRecoverDate = DateTime.MinValue;
        m_bStaminaRecoverDateDirty = i_bDirty;

        m_RMoney = 0;
        m_RGiftMoney = 0;
        m_RBuyMoney = 0;
        m_bRMoneyDirty = i_bDirty;

        m_GMoney = 0;
        m_bGMoneyDirty = i_bDirty;

        m_RepairPoint = 0;
		m_bRepairPointDirty = i_bDirty;

        m_Exp = 0;
        m_bExpDirty = i_bDirty;

        // Rate resets to DefaultUserRate, not to zero.
        m_Rate = DefaultUserRate;
        m_bRateDirty = i_bDirty;
		
        // 年齢確認フラグ
        m_AgeRegistered = false;


        if(m_StatsData == null)
        {
            m_StatsData = new CUserStatsData();
        }
        else
        {
            m_StatsData.Clear();
        }
		m_bStatsDataDirty = i_bDirty;

        if(m_aUnitMemberCharaIds == null)
        {
            // Only allocated when missing, so the slot count fixed here survives later resets.
            m_aUnitMemberCharaIds = new int[4];
        }
        for(int i = 0; i < m_aUnitMemberCharaIds.Length; ++i)
        {
            m_aUnitMemberCharaIds[i] = 0;
        }
        m_bUnitMemberCharaIdsDirty = i_bDirty;

        m_PlayUnitMemberIndex = 0;
        m_bPlayUnitMemberIndexDirty = i_bDirty;

        m_PlayUserMapId = 0;
        m_bPlayUserMapIdDirty = i_bDirty;

        // The played base map resets to the first entry of the default list. PlayMapId accepts
        // that id even when the user owns no base maps.
        m_PlayMapId = CResourceManager.DefaultBaseMapIdList[0];
        m_bPlayMapIdDirty = i_bDirty;

        m_MaxWeaponCount = 0;
        m_bMaxWeaponCountDirty = i_bDirty;

        m_MaxMaterialCount = 0;
        m_bMaxMaterialCountDrity = i_bDirty;

        m_MaxChipCount = 0;
        m_bMaxChipCountDrity = i_bDirty;

        m_MaxGachaTicketCount = 0;
        m_bMaxGachaTicketCountDrity = i_bDirty;

        m_MaxBoostItemCount = 0;
        m_bMaxBoostItemCountDirty = i_bDirty;

        m_MaxClothCount = 0;
        m_bMaxClothCountDirty = i_bDirty;

        m_MaxBasemapCount = 0;
        m_bMaxBasemapCountDirty = i_bDirty;

        m_AssetBundleUpdateTime = DateTime.MinValue;
        m_bAssetBundleUpdateTimeDirty = i_bDirty;

        if(m_WeaponTable == null)
        {
            m_WeaponTable = new Dictionary<long, CUserWeaponData>();
        }
        else
        {
            m_WeaponTable.Clear();
        }
        m_bWeaponTableDirty = i_bDirty;

        if(m_FieldObjTable == null)
        {
            m_FieldObjTable = new Dictionary<long, CUserFieldObjectData>();
        }
        else
        {
            m_FieldObjTable.Clear();
        }
        m_bFieldObjTableDirty = i_bDirty;

        if(m_ClothesTable == null)
        {
            m_ClothesTable = new Dictionary<int, CUserClothesData>();
        }
        else
        {
            m_ClothesTable.Clear();
        }
        m_bClothesTableDirty = i_bDirty;

        if(m_MaterialTable == null)
        {
            m_MaterialTable = new Dictionary<int, CUserMaterialData>();
        }
        else
        {
            m_MaterialTable.Clear();
        }
        m_bMaterialTableDirty = i_bDirty;

        if(m_ChipTable == null)
        {
            m_ChipTable = new Dictionary<int, CUserChipData>();
        }
        else
        {
            m_ChipTable.Clear();
        }
        m_bChipTableDirty = i_bDirty;

        if(m_GachaTicketTable == null)
        {
            m_GachaTicketTable = new Dictionary<int, CUserGachaTicketData>();
        }
        else
        {
            m_GachaTicketTable.Clear();
        }
        m_bGachaTicketTableDirty = i_bDirty;

        if(m_BoostItemTable == null)
        {
            m_BoostItemTable = new Dictionary<int, CUserBoostItemData>();
        }
        else
        {
            m_BoostItemTable.Clear();
        }
        m_bBoostItemTableDirty = i_bDirty;

        if(m_ChatMessageTable == null)
        {
            m_ChatMessageTable = new Dictionary<int, CUserChatMessageData>();
        }
        else
        {
            m_ChatMessageTable.Clear();
        }
        m_bChatMessageTableDirty = i_bDirty;

        if(m_CharaTable == null)
        {
            m_CharaTable = new Dictionary<int, CUserCharacterData>();
        }
        else
        {
            m_CharaTable.Clear();
        }
        m_bCharaTableDirty = i_bDirty;

        if(m_BaseMapTable == null)
        {
            m_BaseMapTable = new Dictionary<int, CUserBaseMapData>();
        }
        else
        {
            m_BaseMapTable.Clear();
        }
        m_bBaseMapTableDirty = i_bDirty;

        if(m_MapTable == null)
        {
            m_MapTable = new Dictionary<int, CUserMapData>();
        }
        else
        {
            m_MapTable.Clear();
        }
        m_bMapTableDirty = i_bDirty;

        if(m_ReceiveBoxTable == null)
        {
            m_ReceiveBoxTable = new Dictionary<Guid, CUserReceiveBoxData>();
        }
        else
        {
            m_ReceiveBoxTable.Clear();
        }
        m_bReceiveBoxTableDirty = i_bDirty;

        if(m_ReceivedDataHistoryList == null)
        {
            m_ReceivedDataHistoryList = new LinkedList<CUserReceiveBoxData>();
        }
        else
        {
            m_ReceivedDataHistoryList.Clear();
        }
        m_bReceivedDataHistoryListDirty = i_bDirty;

        if(m_ClanData == null)
        {
            m_ClanData = new CUserClanData();
        }
        else
        {
            m_ClanData.Clear();
        }
        m_bClanDataDirty = i_bDirty;

        if (m_StoryTable == null)
        {
            m_StoryTable = new Dictionary<int, CUserStoryData>();
        }
        else
        {
            m_StoryTable.Clear();
        }
        m_bStoryTableDirty = i_bDirty;
        
        if (m_TutorialData == null)
        {
            m_TutorialData = new CUserTutorialData();
        }
        else
        {
            m_TutorialData.Clear();
        }
        m_bTutorialDataDirty = i_bDirty;
        
        if(m_NewKnownData == null)
        {
            m_NewKnownData = new CUserNewKnownData();
        }
        else
        {
			m_NewKnownData.Clear();
        }

        WeaponChangeNotSync = false;


    }



    //===========================================================================
    // 設定データ
    //===========================================================================
    //---------------------------------------------------------------------------
    // 取得
    //---------------------------------------------------------------------------
    //---
    public IUserConfigData	ConfigData
    {
        get
        {
            // Returns the live m_Config object through its interface, not a copy. Later
            // SetConfigData or parse calls are visible through any reference taken here.
            return m_Config;
        }
    }
	public bool				IsConfigDataDirty
	{
		get
		{
			return m_bConfigDirty;
		}
		set
		{
			m_bConfigDirty = value;
		}
	}

    //---------------------------------------------------------------------------
    // 設定
    //---------------------------------------------------------------------------
    //---
    public void SetConfigData( CUserConfigData i_Data )
    {
        // Copies field by field into the existing m_Config rather than storing i_Data, so the
        // caller keeps its own object. The dirty flag is raised only when Equals reports a
        // difference.
        if( !m_Config.Equals( i_Data ) )
        {
            m_Config.CopyFrom( i_Data );
            m_bConfigDirty = true;
        }
    }



    //---------------------------------------------------------------------------
    // 設定データ文字列の作成
    //---------------------------------------------------------------------------
    //---
    public string	MakeConfigDataString()
    {
        return m_Config.MakeSaveDataString();
    }



    //---------------------------------------------------------------------------
    // 設定データ文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupConfigDataByString( string i_Str )
    {
        // Parses straight into m_Config without calling Clear first, unlike
        // SetupStatsDataByString, and does not touch the dirty flag.
        m_Config.ParseSaveDataString( i_Str );
    }



    //---------------------------------------------------------------------------
    // ユーザーデータ
    //---------------------------------------------------------------------------
    //---------------------------------------------------------------------------
    // プレイヤーID
    //---------------------------------------------------------------------------
    //---
    public SUserId	    UserId
    {
        get
        {
            return m_UserId;
        }
        set
        {
            // Each scalar setter below has this compare-then-assign shape, so assigning an
            // unchanged value never marks the profile dirty.
            if(m_UserId != value)
            {
                m_UserId = value;
			    m_bUserIdDirty = true;
            }
        }
    }
	public bool			IsUserIdDirty
	{
		get
		{
			return m_bUserIdDirty;
		}
		set
		{
			m_bUserIdDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // プレイヤー名
    //---------------------------------------------------------------------------
    //---
    public string		UserName
    {
        get
        {
            return m_UserName;
        }
        set
        {
            if(m_UserName != value)
            {
                m_UserName = value;
			    m_bUserNameDirty = true;
            }
        }
    }
	public bool			IsUserNameDirty
	{
		get
		{
			return m_bUserNameDirty;
		}
		set
		{
			m_bUserNameDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // プレイヤーのコメント
    //---------------------------------------------------------------------------
    public string		PlayerComment
    {
        get
        {
            return m_PlayerComment;
        }
        set
        {
            if(m_PlayerComment != value)
            {
                m_PlayerComment = value;
			    m_bPlayerCommentDirty = true;
            }
        }
    }
	public bool			IsPlayerCommentDirty
	{
		get
		{
			return m_bPlayerCommentDirty;
		}
		set
		{
			m_bPlayerCommentDirty = value;
		}
	}

    /// <summary>
    /// Age check flag with no dirty flag of its own. ClearAllData sets it back to false.
    /// </summary>
    public bool IsAgeRegistered
    {
        get { return m_AgeRegistered; }
        set { m_AgeRegistered = value; }
    }
    public int PlayerRank { get { return m_PlayerRank; } }

    /// <summary>
    /// Stores the rank directly with no dirty flag, so no Is...Dirty property reports this change.
    /// </summary>
    public void SetPlayerRank(int rank)
    {
        m_PlayerRank = rank;
    }

    /// <summary>
    /// Writes m_Rate directly instead of going through the Rate setter, so this call does not raise
    /// IsRateDirty.
    /// </summary>
    public void SetPlayerRate(float rate)
    {
		m_Rate = rate;
    }


    //---------------------------------------------------------------------------
    // プレー開始日
    //---------------------------------------------------------------------------
    //---
    public DateTime	    PlayStartDate
    {
        get
        {
            return m_PlayStartDate;
        }
        set
        {
            if(m_PlayStartDate != value)
            {
                m_PlayStartDate = value;
			    m_bPlayStartDateDirty = true;
            }
        }
    }
	public bool			IsPlayStartDateDirty
	{
		get
		{
			return m_bPlayStartDateDirty;
		}
		set
		{
			m_bPlayStartDateDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // スタミナ
    //---------------------------------------------------------------------------
    //---
    public uint			Stamina
    {
        get
        {
            return m_Stamina;
        }
        set
        {
            if(m_Stamina != value)
            {
                m_Stamina = value;
			    m_bStaminaDirty = true;
            }
        }
    }
	public bool			IsStaminaDirty
	{
		get
		{
			return m_bStaminaDirty;
		}
		set
		{
			m_bStaminaDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // 最大スタミナ
    //---------------------------------------------------------------------------
    //---
    public uint			MaxStamina
    {
        get
        {
            return m_MaxStamina;
        }
        set
        {
            if(m_MaxStamina != value)
            {
                m_MaxStamina = value;
			    m_bMaxStaminaDirty = true;
            }
        }
    }
	public bool			IsMaxStaminaDirty
	{
		get
		{
			return m_bMaxStaminaDirty;
		}
		set
		{
			m_bMaxStaminaDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // スタミナ回復日時
    //---------------------------------------------------------------------------
    //---
    public DateTime		StaminaRecoverDate
    {
        get
        {
            return m_StaminaRecoverDate;
        }
        set
        {
            if(m_StaminaRecoverDate != value)
            {
                m_StaminaRecoverDate = value;
			    m_bStaminaRecoverDateDirty = true;
            }
        }
    }
	public bool			IsStaminaRecoverDateDirty
	{
		get
		{
			return m_bStaminaRecoverDateDirty;
		}
		set
		{
			m_bStaminaRecoverDateDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // RMoney
    //---------------------------------------------------------------------------
    //---
    public uint			RMoney
    {
        get
        {
            // Computed on every read from the gift part and the bought part. There is no setter,
            // so callers change RGiftMoney or RBuyMoney instead.
            return m_RGiftMoney + m_RBuyMoney;
        }
    }
    public uint			RGiftMoney
    {
        get
        {
            return m_RGiftMoney;
        }
        set
        {
            if(m_RGiftMoney != value)
            {
                m_RGiftMoney = value;
            }
        }
    }
    public uint			RBuyMoney
    {
        get
        {
            return m_RBuyMoney;
        }
        set
        {
            if(m_RBuyMoney != value)
            {
                m_RBuyMoney = value;
            }
        }
    }
	public bool			IsRMoneyDirty
	{
		get
		{
			return m_bRMoneyDirty;
		}
		set
		{
			m_bRMoneyDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // GMoney
    //---------------------------------------------------------------------------
    //---
    public uint			GMoney
    {
        get
        {
            return m_GMoney;
        }
        set
        {
            if(m_GMoney != value)
            {
                m_GMoney = value;
			    m_bGMoneyDirty = true;
            }
        }
    }
	public bool			IsGMoneyDirty
	{
		get
		{
			return m_bGMoneyDirty;
		}
		set
		{
			m_bGMoneyDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // 修理ポイント
    //---------------------------------------------------------------------------
    //---
    public uint			RepairPoint
    {
        get
        {
            return m_RepairPoint;
        }
        set
        {
            if(m_RepairPoint != value)
            {
                m_RepairPoint = value;
			    m_bRepairPointDirty = true;
            }
        }
    }
	public bool			IsRepairPointDirty
	{
		get
		{
			return m_bRepairPointDirty;
		}
		set
		{
			m_bRepairPointDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // 経験ポイント
    //---------------------------------------------------------------------------
    //---
    public ulong		Exp
    {
        get
        {
            return m_Exp;
        }
        set
        {
            if(m_Exp != value)
            {
                m_Exp = value;
			    m_bExpDirty = true;
            }
        }
    }
	public bool			IsExpDirty
	{
		get
		{
			return m_bExpDirty;
		}
		set
		{
			m_bExpDirty = value;
		}
	}

	//---------------------------------------------------------------------------
	// レートポイント
	//---------------------------------------------------------------------------
	//---
	public float Rate
	{
		get
		{
			return m_Rate;
		}
		set
		{
			if (m_Rate != value)
			{
				m_Rate = value;
				m_bRateDirty = true;
			}
		}
	}
	public bool IsRateDirty
	{
		get
		{
			return m_bRateDirty;
		}
		set
		{
			m_bRateDirty = value;
		}
	}


    //---------------------------------------------------------------------------
    // 編成メンバーキャラクター設定
    //---------------------------------------------------------------------------
    //---
    public void		SetUnitMemberCharaId( int i_Index , int i_CharaId )
    {
        // An index outside the slot range (0 to 3 with the four slots from ClearAllData) is
        // ignored without any error report.
        if( (i_Index < 0) || ( m_aUnitMemberCharaIds.Length <= i_Index ) )
        {
            // ……エラー
            return ;
        }

        if( m_aUnitMemberCharaIds[ i_Index ] != i_CharaId )
        {
            m_aUnitMemberCharaIds[ i_Index ] = i_CharaId;
            m_bUnitMemberCharaIdsDirty = true;
        }
    }



    //---------------------------------------------------------------------------
    // 編成メンバーキャラクター取得
    //---------------------------------------------------------------------------
    //---
    public int				GetUnitMemberCharaId( int i_Index )
    {
        // An out-of-range index reads as 0, the same value an empty slot holds, so callers cannot
        // tell the two cases apart.
        if( (i_Index < 0) || ( m_aUnitMemberCharaIds.Length <= i_Index ) )
        {
            // ……エラー
            return 0;
        }

        return m_aUnitMemberCharaIds[ i_Index ];
    }
	public bool				IsUnitMemberCharaIdsDirty
	{
		get
		{
			return m_bUnitMemberCharaIdsDirty;
		}
		set
		{
			m_bUnitMemberCharaIdsDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // 編成メンバー最大数
    //---------------------------------------------------------------------------
    //---
    public int				MaxUnitMemberCount
    {
        get
        {
            // The length of the array allocated by the first ClearAllData, which is four slots.
            return m_aUnitMemberCharaIds.Length;
        }
    }



    //---------------------------------------------------------------------------
    // プレイユニットメンバーインデックス
    //---------------------------------------------------------------------------
    //---
    public int				PlayUnitMemberIndex
    {
        get
        {
            return m_PlayUnitMemberIndex;
        }
        set
        {
            // Values outside the slot range are dropped silently, which keeps the index valid for
            // PlayCharacterId. RemoveCharacterData is the only other code here that writes
            // m_PlayUnitMemberIndex.
            if( (0 <= value) && ( value < m_aUnitMemberCharaIds.Length ) )
            {
                if(m_PlayUnitMemberIndex != value)
                {
                    m_PlayUnitMemberIndex = value;
			        m_bPlayUnitMemberIndexDirty = true;
                }
            }
        }
    }
	public bool				IsPlayUnitMemberIndexDirty
	{
		get
		{
			return m_bPlayUnitMemberIndexDirty;
		}
		set
		{
			m_bPlayUnitMemberIndexDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // プレイユニットメンバー に キャラクター設定か取得
    //---------------------------------------------------------------------------
    //---
    public int				PlayCharacterId
    {
        get
        {
            // Falls back to slot 0 if the index is ever out of range, so both the getter and the
            // setter address a real slot. An empty slot yields character id 0.
            int	PlayIndex	= m_PlayUnitMemberIndex;
            if( (PlayIndex < 0) || ( m_aUnitMemberCharaIds.Length <= PlayIndex ) )
            {
                // …… エラー
                PlayIndex	= 0;
            }

            int				Result	= m_aUnitMemberCharaIds[ PlayIndex ];
           
            return Result;
        }
        set
        {
            int	PlayIndex	= m_PlayUnitMemberIndex;
            if( (PlayIndex < 0) || ( m_aUnitMemberCharaIds.Length <= PlayIndex ) )
            {
                // …… エラー
                PlayIndex	= 0;
            }

            // Writes into the slot chosen by m_PlayUnitMemberIndex and raises the unit member
            // flag, not the play index flag.
            if( m_aUnitMemberCharaIds[ PlayIndex ] != value )
            {
                m_aUnitMemberCharaIds[ PlayIndex ]	= value;
                m_bUnitMemberCharaIdsDirty			= true;
            }
        }
    }



    //---------------------------------------------------------------------------
    // プレイマップ
    //---------------------------------------------------------------------------
    //---
    public int			PlayUserMapId
    {
        get
        {
            // An id whose map has been removed, or was never added, reads as
            // CUserMapData.InvalidId even though the field still holds it. RemoveMapData and
            // RemoveAllMapData also reset the field itself.
            return m_MapTable.ContainsKey( m_PlayUserMapId ) ? m_PlayUserMapId : CUserMapData.InvalidId;
        }
        set
        {
            if( m_PlayUserMapId != value )
            {
	            m_PlayUserMapId = value;
                m_bPlayUserMapIdDirty = true;
            }
        }
    }
	public bool			IsPlayUserMapIdDirty
	{
		get
		{
			return m_bPlayUserMapIdDirty;
		}
		set
		{
			m_bPlayUserMapIdDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // プレイベースマップ
    //---------------------------------------------------------------------------
    //---
    public int			PlayMapId
    {
        get
        {
            // Returns the stored id if the user owns that base map or it is one of the default
            // base maps, and 0 otherwise. The setter stores any value without this check.
            if (m_BaseMapTable.ContainsKey(m_PlayMapId))
            {
                return m_PlayMapId;
            }

            if(CResourceManager.DefaultBaseMapIdList.Contains(m_PlayMapId))
            {
                return m_PlayMapId;
            }

            return 0;
        }
        set
        {
            if( m_PlayMapId != value )
            {
	            m_PlayMapId = value;
                m_bPlayMapIdDirty = true;
            }
        }
    }
	public bool			IsPlayMapIdDirty
	{
		get
		{
			return m_bPlayMapIdDirty;
		}
		set
		{
			m_bPlayMapIdDirty = value;
		}
	}


    //---------------------------------------------------------------------------
    // 武器のストック最大数設定
    //---------------------------------------------------------------------------
    public int				MaxWeaponCount
    {
        get
        {
            return m_MaxWeaponCount;
        }
        set
        {
            // ApplyLimitIncreaser raises this value through the setter with +=, so an increase of
            // zero leaves the dirty flag down.
            if(m_MaxWeaponCount != value)
            {
                m_MaxWeaponCount = value;
			    m_bMaxWeaponCountDirty = true;
            }
        }
    }
	public bool			    IsMaxWeaponCountDirty
	{
		get
		{
			return m_bMaxWeaponCountDirty;
		}
		set
		{
			m_bMaxWeaponCountDirty = value;
		}
	}

    //---------------------------------------------------------------------------
    // 素材の管理最大数設定
	//---------------------------------------------------------------------------
	public int				MaxMaterialCount
    {
        get
        {
            return m_MaxMaterialCount;
        }
        set
        {
            if(m_MaxMaterialCount != value)
            {
                m_MaxMaterialCount = value;
			    m_bMaxMaterialCountDrity = true;
            }
        }
    }
	public bool			    IsMaxMaterialCountDirty
	{
		get
		{
			return m_bMaxMaterialCountDrity;
		}
		set
		{
			m_bMaxMaterialCountDrity = value;
		}
	}

    //---------------------------------------------------------------------------
    // チップの管理最大数設定
	//---------------------------------------------------------------------------
	public int				MaxChipCount
    {
        get
        {
            return m_MaxChipCount;
        }
        set
        {
            if(m_MaxChipCount != value)
            {
                m_MaxChipCount = value;
			    m_bMaxChipCountDrity = true;
            }
        }
    }
	public bool			    IsMaxChipCountDirty
	{
		get
		{
			return m_bMaxChipCountDrity;
		}
		set
		{
			m_bMaxChipCountDrity = value;
		}
	}

    //---------------------------------------------------------------------------
    // ガチャチケットの管理最大数設定
	//---------------------------------------------------------------------------
	public int				MaxGachaTicketCount
    {
        get
        {
            return m_MaxGachaTicketCount;
        }
        set
        {
            if(m_MaxGachaTicketCount != value)
            {
                m_MaxGachaTicketCount = value;
			    m_bMaxGachaTicketCountDrity = true;
            }
        }
    }
	public bool				IsMaxGachaTicketCountDirty
	{
		get
		{
			return m_bMaxGachaTicketCountDrity;
		}
		set
		{
			m_bMaxGachaTicketCountDrity = value;
		}
	}

    //---------------------------------------------------------------------------
    // ブーストアイテムの管理最大数設定
	//---------------------------------------------------------------------------
	public int				MaxBoostItemCount
    {
        get
        {
            return m_MaxBoostItemCount;
        }
        set
        {
            if(m_MaxBoostItemCount != value)
            {
                m_MaxBoostItemCount = value;
			    m_bMaxBoostItemCountDirty = true;
            }
        }
    }
	public bool				IsMaxBoostItemCountDirty
	{
		get
		{
			return m_bMaxBoostItemCountDirty;
		}
		set
		{
			m_bMaxBoostItemCountDirty = value;
		}
	}

    //---------------------------------------------------------------------------
    // 衣装の管理最大数設定
	//---------------------------------------------------------------------------
	public int				MaxClothCount
    {
        get
        {
            return m_MaxClothCount;
        }
        set
        {
            if(m_MaxClothCount != value)
            {
                m_MaxClothCount = value;
			    m_bMaxClothCountDirty = true;
            }
        }
    }
	public bool				IsMaxClothCountDirty
	{
		get
		{
			return m_bMaxClothCountDirty;
		}
		set
		{
			m_bMaxClothCountDirty = value;
		}
	}

    //---------------------------------------------------------------------------
    // マップテンプレートの管理最大数設定
	//---------------------------------------------------------------------------
	public int				MaxBasemapCount
    {
        get
        {
            return m_MaxBasemapCount;
        }
        set
        {
            if(m_MaxBasemapCount != value)
            {
                m_MaxBasemapCount = value;
			    m_bMaxBasemapCountDirty = true;
            }
        }
    }
	public bool				IsMaxBasemapCountDirty
	{
		get
		{
			return m_bMaxBasemapCountDirty;
		}
		set
		{
			m_bMaxBasemapCountDirty = value;
		}
	}

    public int               StoryPage
    {
        get
        {
            return m_StoryPage;
        }
        set
        {
            // Story page and index are plain fields. They have no dirty flag, and ClearAllData
            // leaves them as they are.
            m_StoryPage = value;
        }
    }
    public int               StoryIndex
    {
        get
        {
            return m_StoryIndex;
        }
        set
        {
            m_StoryIndex = value;
        }
    }


    //---------------------------------------------------------------------------
    // アセットバンドル更新日時設定
    //---------------------------------------------------------------------------
    //---
	public DateTime         AssetBundleUpdateTime
    {
        get
        {
            return m_AssetBundleUpdateTime;
        }
        set
        {
            if(m_AssetBundleUpdateTime != value)
            {
                m_AssetBundleUpdateTime = value;
			    m_bAssetBundleUpdateTimeDirty = true;
            }
        }
    }
	public bool				IsAssetBundleUpdateTimeDirty
	{
		get
		{
			return m_bAssetBundleUpdateTimeDirty;
		}
		set
		{
			m_bAssetBundleUpdateTimeDirty = value;
		}
	}


    //---------------------------------------------------------------------------
    // ネットワーク用ユーザー情報をまとめて設定
    //---------------------------------------------------------------------------
    //---
    public void		SetupUserReplicationData( CUserReplicationData io_URD )
    {
        // ……ユーザー情報の準備
        if( io_URD == null )
        {
            return ;
        }

        // Fills the replication record for the character currently being played. It sets the name,
        // the level that the resource database computes from total Exp, the rate and the clan
        // flag. It then sets the character's level and clothes, the base map, the overall win and
        // loss counts, the shared SetupUserState and the four weapon slots. Both lookups use
        // PlayCharacterId, so an empty play slot gives character id 0, a null CharaData and zeroed
        // character fields.
        ICharacterDef		CharaDef	= CResourceManager.Instance.DB.GetCharacterDef( this.PlayCharacterId );
        IUserCharacterData	CharaData	= GetCharacterData( this.PlayCharacterId );


        io_URD.m_UserName		= this.m_UserName;

        io_URD.m_UserLevel		= CResourceManager.Instance.DB.CalcUserLevel( m_Exp );
		io_URD.m_UserRate		= this.Rate;
        io_URD.m_IsJoinClan     = this.m_ClanData.IsJoinClan;

        // ……キャラクター情報
        io_URD.m_InstData.charaId					= this.PlayCharacterId;
        // The level needs both the definition, for CalcLevel, and the owned character's Exp. If
        // either is missing, the level is sent as 0.
        io_URD.m_InstData.charaLevel				= (CharaDef == null) || (CharaData == null)
            ? 0 : CharaDef.CalcLevel( CharaData.Exp );
        io_URD.m_InstData.clothesIdTops				= (CharaData == null) ?  0 : CharaData.ClothesIdTops;
        io_URD.m_InstData.clothesIdBottoms			= (CharaData == null) ?  0 : CharaData.ClothesIdBottoms;
        // The two accessory fields carry the character's head clothes id and face clothes id.
        io_URD.m_InstData.clothesIdAccessory0		= (CharaData == null) ?  0 : CharaData.ClothesIdHead;
        io_URD.m_InstData.clothesIdAccessory1		= (CharaData == null) ?  0 : CharaData.ClothesIdFace;


        // ……マップ
        io_URD.m_BaseMapId	= this.m_PlayMapId;

        // Match totals come from the overall in-game stats and are narrowed to int. The base map
        // id above is the raw m_PlayMapId field, not the validated PlayMapId getter.
        io_URD.m_TotalWinCount	= (int) this.m_StatsData.TotalInGameStats.MatchWinCount;
        io_URD.m_TotalLoseCount	= (int) this.m_StatsData.TotalInGameStats.MatchLoseCount;

        // set StateInfo. role invite... 
        io_URD.m_eUserState = SetupUserState;


        // ……武器データ
        for( int iWeaponIndex = 0 ; iWeaponIndex <= 3 ; ++iWeaponIndex )
        {
            // Slots 0 to 3 are read from the character. GetWeaponData also resolves default
            // weapons to a CNotEditableUserWeaponData, so a slot holding a default weapon still
            // sends full data.
            long					WeaponId	= ((CharaData == null) ? 0 : CharaData.GetWeaponBelongingId(iWeaponIndex));
            IUserWeaponData	WeaponData	= GetWeaponData( WeaponId );
            if(WeaponData != null)
            {
                IWeaponDef	WeaponDef	= CResourceManager.Instance.DB.GetWeaponDef( WeaponData.WeaponId );

                // Deterioration comes from the weapon definition's ratio for this level and
                // fatigue. Without a definition it is sent as 0.
                float	Deterioration00to01	= (WeaponDef == null) ? 0.0f : WeaponDef.CalcDeteriorationRatio( WeaponData.Level, WeaponData.Fatigue );

                io_URD.m_EquipmentData.SetWeaponSlotData( iWeaponIndex
                                                        , WeaponData.WeaponId
                                                        , WeaponId
														, WeaponData.State
														, WeaponData.Level
                                                        , Deterioration00to01
                                                        , WeaponData.ReinforceFireInterval
                                                        , WeaponData.ReinforceMuzzleBlur
                                                        , WeaponData.ReinforceDamageToHuman
                                                        , WeaponData.ReinforceDamageToMaterial
                                                        , WeaponData.ReinforceDamageAreaMaxRange
                                                        , WeaponData.ReinforceMaxMagazineAmmoCount
                                                        , WeaponData.ReinforceMaxSpareAmmoCount
                                                        , WeaponData.ReinforceMaxBalisticAngle
                                                        );
            }
            else
            {
                // An empty or unresolved slot is sent with zero ids, Normal state and zeroed
                // reinforcement values, so every one of the four slots is always written.
                io_URD.m_EquipmentData.SetWeaponSlotData( iWeaponIndex
                                                        , 0
                                                        , 0
                                                        , EWeaponState.Normal
                                                        , 0
                                                        , 0.0f
                                                        , 0.0f
                                                        , 0.0f
                                                        , 0.0f
                                                        , 0.0f
                                                        , 0.0f
                                                        , 0
                                                        , 0
                                                        , 0.0f
                                                        );
            }
        }
    }


    //---------------------------------------------------------------------------
    // ネットワーク用ユーザー情報を作成
    //---------------------------------------------------------------------------
    //---
    public CUserReplicationData		CreateURD()
    {
        // Builds a record around this user's id with an empty requesting user id, then fills it
        // through SetupUserReplicationData. m_UserId is passed by ref.
        SUserId	            RequestUserId	= SUserId.Empty;
        CUserReplicationData	URD	= new CUserReplicationData( ref m_UserId
                                                                    , false
                                                                    , ref RequestUserId
                                                                    , null
                                                                    );
        SetupUserReplicationData( URD );

        return URD;
    }


    //===========================================================================
    // リミット拡張
    //===========================================================================
    //---------------------------------------------------------------------------
    // 拡張定義を適用
    //---------------------------------------------------------------------------
    //---
    public void		ApplyLimitIncreaser( ILimitIncreaserDef i_Def )
    {
        if(i_Def == null)
        {
            return;
        }

        // Each category adjusts a different limit. Weapon count and base map count go through
        // their setters, so they raise dirty flags only when IncreaseSize is non-zero. A clothes
        // count definition changes nothing here. A weapon slot definition is applied to every
        // owned character whose definition's CharaType equals i_Def.Character. Categories without
        // a case are ignored.
        ELimitIncreaseCategory  Category    = i_Def.Category;
        switch(Category)
        {
            case ELimitIncreaseCategory.WeaponCount:
                this.MaxWeaponCount	+= i_Def.IncreaseSize;
                break;
            case ELimitIncreaseCategory.ClothesCount:
                break;
            case ELimitIncreaseCategory.WeaponSlot:
                foreach( var CharaData in m_CharaTable.Values )
                {
                    var CharaDef	= CResourceManager.Instance.DB.GetCharacterDef( CharaData.characterId );
                    if(CharaDef.CharaType == i_Def.Character)
                    {
                        CharaData.ApplyWeaponSlotIncruser( i_Def.IncreaseSize );
						m_bCharaTableDirty = true;
                    }
                }
                break;
            case ELimitIncreaseCategory.BaseMapCount:
                this.MaxBasemapCount	+= i_Def.IncreaseSize;
                break;
        }
    }



    //---------------------------------------------------------------------------
    // マイページ設定
    //---------------------------------------------------------------------------
    //---
    public void SetupMyPageData( CMyPageData io_MyPageData )
    {
        if (io_MyPageData == null)
        {
            return;
        }

        // Copies the profile, clan and played character into the my-page record. It then fills two
        // battle histories from the total in-game stats: story figures from inGameStoryStats and
        // versus figures from inGameVSStats. Only the versus history gets a match win count, and a
        // played character with no definition is reported as ECharacter.Unknown.
        ICharacterDef		CharaDef = CResourceManager.Instance.DB.GetCharacterDef(this.PlayCharacterId);
        CUserInGameStatsData Data = this.m_StatsData.totalInGameStats;

        // The player id is the long form of m_UserId produced by CNetworkManager.GetLongUserId.
        io_MyPageData.m_PlayerId = CNetworkManager.GetLongUserId(m_UserId);
        io_MyPageData.m_UserName = this.m_UserName;
        io_MyPageData.m_Exp = this.m_Exp;
        io_MyPageData.m_ClanPosition = this.m_ClanData.ClanPosition;
        io_MyPageData.m_ClanName = this.m_ClanData.ClanName;        
        io_MyPageData.m_PlayerComment = this.m_PlayerComment;
        io_MyPageData.m_PlayCharacter = (null != CharaDef)
            ? CharaDef.CharaType : ECharacter.Unknown;
        io_MyPageData.m_FavoriteCharacter = Data.FavoriteCharacter;


        io_MyPageData.m_StoryBattleHistory.m_TotalMatchMvpCount = Data.inGameStoryStats.MatchMvpCount;
        io_MyPageData.m_StoryBattleHistory.m_TotalPlayerKillCount = Data.inGameStoryStats.PlayerKillCount;
        io_MyPageData.m_StoryBattleHistory.m_BestPlayerContinuousKillCount = Data.inGameStoryStats.PlayerKillCountContinuous;
        io_MyPageData.m_StoryBattleHistory.m_TotalPlayerHeadShotKillCount = Data.inGameStoryStats.PlayerKillCountHeadShot;
        io_MyPageData.m_StoryBattleHistory.m_TotalFieldObjectKillCount = Data.inGameStoryStats.FieldObjectKillCount;
        
        io_MyPageData.m_MultiBattleHistory.m_TotalMatchWinCount = Data.inGameVSStats.MatchWinCount;
        io_MyPageData.m_MultiBattleHistory.m_TotalMatchMvpCount = Data.inGameVSStats.MatchMvpCount;
        io_MyPageData.m_MultiBattleHistory.m_TotalPlayerKillCount = Data.inGameVSStats.PlayerKillCount;
        io_MyPageData.m_MultiBattleHistory.m_BestPlayerContinuousKillCount = Data.inGameVSStats.PlayerKillCountContinuous;
        io_MyPageData.m_MultiBattleHistory.m_TotalPlayerHeadShotKillCount = Data.inGameVSStats.PlayerKillCountHeadShot;
        io_MyPageData.m_MultiBattleHistory.m_TotalFieldObjectKillCount = Data.inGameVSStats.FieldObjectKillCount;
    }

    //===========================================================================
    // プレー実績
    //===========================================================================
    #region プレー実績
    //---------------------------------------------------------------------------
    // 取得
    //---------------------------------------------------------------------------
    //---
    public IUserStatsData	StatsData
    {
        get
        {
            // Exposes the live stats object through its read-only interface. The object keeps its
            // identity across ClearAllData and SetStatsData, which both work on it in place.
            return m_StatsData;
        }
    }



    //---------------------------------------------------------------------------
    // 更新？
    //---------------------------------------------------------------------------
    //---
    public bool				IsStatsDataDirty
	{
		get
		{
			return m_bStatsDataDirty;
		}
		set
		{
			m_bStatsDataDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // プレー実績設定
    //---------------------------------------------------------------------------
    //---
    public void		SetStatsData( CUserStatsData i_Data )
    {
        if(i_Data == null)
        {
            return;
        }

        // This compares references. Passing any object other than m_StatsData itself copies it and
        // raises the dirty flag, even if the contents already match.
        if( m_StatsData != i_Data )
        {
            m_StatsData.CopyFrom( i_Data );
		    m_bStatsDataDirty = true;
        }
    }



    //---------------------------------------------------------------------------
    // プレー実績文字列の作成
    //---------------------------------------------------------------------------
    //---
    public string	MakeStatsDataString()
    {
        return m_StatsData.MakeSaveDataString();
    }



    //---------------------------------------------------------------------------
    // プレー実績文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupStatsDataByString( string i_Str )
    {
        // Clears before parsing, so the parse starts from a cleared object. The dirty flag is left
        // unchanged.
        m_StatsData.Clear();
        m_StatsData.ParseSaveDataString( i_Str );
    }
    #endregion



    //===========================================================================
    // 武器データ
    //===========================================================================
    //---------------------------------------------------------------------------
    // 武器ダーティー
    //---------------------------------------------------------------------------
    //---
    public bool		IsWeaponTableDirty
	{
		get
		{
			return m_bWeaponTableDirty;
		}
		set
		{
			m_bWeaponTableDirty = value;
		}
	}


    //---------------------------------------------------------------------------
    // 所持武器の数を取得
    //---------------------------------------------------------------------------
    //---
    public int			GetTotalWeaponCount( bool i_bEquipped, bool i_bSharable )
    {
        // Counts stored weapons. It skips sharable ones when i_bSharable is false and skips ones
        // equipped by any character when i_bEquipped is false. With five weapons, one sharable and
        // two others equipped, (true, true) gives 5, (true, false) gives 3 and (false, false)
        // gives 2. Only entries in m_WeaponTable are counted.
        int				Result	= 0;

        foreach( var WeaponData in m_WeaponTable.Values )
        {
            // ……共有可能な武器は数えない
            if(! i_bSharable)
            {
                var	WeaponDef	= CResourceManager.Instance.DB.GetWeaponDef( WeaponData.WeaponId );
                if( (WeaponDef != null) && WeaponDef.IsSharable )
                {
                    continue;
                }
            }

            // ……装備武器は数えない
            if(! i_bEquipped)
            {
                // Passing false skips the sharable check inside IsWeaponEquippedByCharacter, so a
                // sharable weapon sitting in a slot still counts as equipped here.
                if( IsWeaponEquippedByCharacter( WeaponData.BelongingId, false ) )
                {
                    continue;
                }
            }

            ++Result;
        }

        return Result;
    }



    //---------------------------------------------------------------------------
    // 武器データすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachWeaponData( Func<IUserWeaponData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        // Visits weapons in dictionary order until the callback returns false. The callback gets
        // the live objects, and adding or removing weapons from inside it would invalidate the
        // enumeration. Every other ForEach method works the same way on its own table.
        foreach( var Data in m_WeaponTable.Values )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // 指定した武器がすでにキャラクターに装備されているか（共有不可でない場合のみチェック）
    //---------------------------------------------------------------------------
    //---
    public bool			IsWeaponEquippedByCharacter( long i_BelongingId, bool i_bCheckSharable )
    {
        // Answers whether any owned character has this belonging id in a weapon slot. With
        // i_bCheckSharable set, a weapon whose definition is sharable is reported as not equipped
        // wherever it sits, which lets FindEquippableWeapon give the same sharable weapon to
        // several characters. Otherwise the method scans slots until it finds a match.
        if( i_BelongingId == InvalidBelongingId )
        {
            return false;
        }


        if(i_bCheckSharable)
        {
            IUserWeaponData	WeaponData	= GetWeaponData( i_BelongingId );
            if(WeaponData != null)
            {
                var	WeaponDef	= CResourceManager.Instance.DB.GetWeaponDef( WeaponData.WeaponId );
                if( (WeaponDef != null) && WeaponDef.IsSharable )
                {
                    return false;
                }
            }
        }


        foreach( var CharaData in m_CharaTable.Values )
        {
            foreach( var BelongingId in CharaData.weaponSlotTable.Values )
            {
                if( BelongingId == i_BelongingId )
                {
                    return true;
                }
            }
        }

        return false;		
    }



    //---------------------------------------------------------------------------
    // 装備可能な武器を探す（デフォルト武器を優先）
    //---------------------------------------------------------------------------
    //---
    public long			FindEquippableWeapon( int i_WeaponId )
    {
        // Default weapons come first. The dictionary maps belonging id to weapon id, so the first
        // key whose value matches is returned without checking whether it is already equipped.
        // Otherwise the first owned weapon of that type that is free or sharable is returned.
        // InvalidBelongingId means none is free, and SetCharacterData then creates one. Weapon id
        // 0 returns 0, the same value as InvalidBelongingId.
        if( i_WeaponId == 0 )
        {
            return 0;
        }

        // ……デフォルト武器をチェック
        if( CResourceManager.DefaultWeaponDictionary.ContainsValue( i_WeaponId ) )
        {
            foreach( var Pair in CResourceManager.DefaultWeaponDictionary )
            {
                if( Pair.Value != i_WeaponId )
                {
                    continue;
                }

                // ……デフォルト武器ならこれを返す
                return Pair.Key;
            }
        }

        // ……武器をチェック
        foreach( var WeaponData in m_WeaponTable.Values )
        {
            if( WeaponData.WeaponId != i_WeaponId )
            {
                continue;
            }

            if(! IsWeaponEquippedByCharacter( WeaponData.BelongingId, true ) )
            {
                // …… 装備できる武器
                return WeaponData.BelongingId;
            }
        }


        return InvalidBelongingId;
    }



    //---------------------------------------------------------------------------
    // 武器データを取得
    //---------------------------------------------------------------------------
    //---
    public IUserWeaponData		GetWeaponData( long i_BelongingId )
    {
        // Id 0 stands for an empty slot and returns null, which SetupUserReplicationData turns
        // into an empty weapon slot.
        if(i_BelongingId == InvalidBelongingId)
        {
            return null;
        }

        // Default weapons get a new wrapper object on every call, built from the dictionary. Two
        // calls never return the same object, and the wrapper is not stored in m_WeaponTable.
        if( CResourceManager.DefaultWeaponDictionary.ContainsKey( i_BelongingId ) )
        {
            return new CNotEditableUserWeaponData( i_BelongingId, CResourceManager.DefaultWeaponDictionary[ i_BelongingId ] );
        }

        CUserWeaponData			Data;
        if( m_WeaponTable.TryGetValue( i_BelongingId, out Data ) )
        {
            return Data;
        }

        return null;
    }



    //---------------------------------------------------------------------------
    // 武器データを追加・変更（デフォルト武器は不可）
    //---------------------------------------------------------------------------
    //---
    public long		    SetWeaponData( CUserWeaponData i_Data, bool i_bForceAdd = false )
    {
        // Rejects null and weapon id 0 with InvalidBelongingId. Anything tied to a default weapon,
        // by belonging id or by weapon id, is logged as an error and its own belonging id is
        // returned without touching the table. Everything else goes to SetWeaponDataIgnoreDust.
        if( i_Data == null || i_Data.weaponId == 0 )
        {
            return InvalidBelongingId;
        }


        // ……ダストアサルトをチェック
        if( CResourceManager.DefaultWeaponDictionary.ContainsKey( i_Data.belongingId ) || CResourceManager.DefaultWeaponDictionary.ContainsValue( i_Data.weaponId ) )
        {
            Debug.LogError( "ERROR : Call SetWeaponData with DustAssult" );
            return i_Data.belongingId;
        }


        // Only ordinary weapons reach this call, and the force-add flag is passed along unchanged.
        return SetWeaponDataIgnoreDust( i_Data, i_bForceAdd );
    }

    //---------------------------------------------------------------------------
    // 武器データを追加・変更（デフォルト武器のチェックなし）
    //---------------------------------------------------------------------------
    //---
    public long		    SetWeaponDataIgnoreDust( CUserWeaponData i_Data, bool i_bForceAdd = false )
    {
        if( i_Data == null || i_Data.weaponId == 0 )
        {
            return InvalidBelongingId;
        }


        long				BelongingId;
        // Belonging id 0 means a new weapon. A copy of i_Data is stored under the next free id
        // from NewBelongingId, the caller's object is left unchanged, and the new id is returned.
        if( i_Data.belongingId == InvalidBelongingId )
        {
            // ……新規追加
            CUserWeaponData		AddData	= new CUserWeaponData( i_Data );
            BelongingId					= NewBelongingId;
            AddData.belongingId			= BelongingId;

            m_WeaponTable.Add( AddData.belongingId, AddData );
            m_bWeaponTableDirty	= true;
        }
        else
        {
            // ……既存の置き換え
            CUserWeaponData		TargetData;
            // A non-zero id must already exist unless i_bForceAdd is set, in which case a copy is
            // stored under the caller's own id. Without the flag, the call logs a warning and
            // returns InvalidBelongingId.
            if( ! m_WeaponTable.TryGetValue( i_Data.belongingId, out TargetData ) )
            {
                if(i_bForceAdd)
                {
                    // …… 存在しないので強制追加
                    TargetData				= new CUserWeaponData( i_Data );
                    m_WeaponTable.Add( TargetData.belongingId, TargetData );
                    m_bWeaponTableDirty	= true;
                }
                else
                {
                    Debug.LogWarning( "WeaponBelongingId " + i_Data.belongingId + " is not found." );
                    return InvalidBelongingId;
                }
            }

            // Existing entries are updated in place with CopyFrom, so references obtained from
            // GetWeaponData stay valid. The flag is raised only on a real difference.
            if( ! TargetData.Equals( i_Data ) )
            {
                TargetData.CopyFrom( i_Data );
                m_bWeaponTableDirty	= true;
            }
            BelongingId				= TargetData.belongingId;
        }

        return BelongingId;
    }


    //---------------------------------------------------------------------------
    // 武器データを削除
    //---------------------------------------------------------------------------
    //---
    public bool			RemoveWeaponData( long i_BelongingId )
    {
        // Returns false for id 0, for default weapons (also logged as an error) and for ids not
        // owned. On success the weapon is removed, and every character slot holding it is reset to
        // InvalidBelongingId, so no character points at a missing weapon.
        if(i_BelongingId == InvalidBelongingId)
        {
            //無効なID
            return false;
        }

        //デフォルト武器は削除しない
        if(CResourceManager.DefaultWeaponDictionary.ContainsKey(i_BelongingId))
        {
            Debug.LogError("ERROR : Call RemoveWeaponData with DustAssult");
            return false;
        }

        //所持チェック
        if(! m_WeaponTable.ContainsKey(i_BelongingId))
        {
            return false;
        }
        //削除
        m_WeaponTable.Remove(i_BelongingId);
        m_bWeaponTableDirty = true;

        foreach(var CharaData in m_CharaTable.Values)
        {
            // Iterates over a snapshot of the slot pairs, so weaponSlotTable can be written during
            // the loop.
            foreach(var Slot in CharaData.weaponSlotTable.ToList())
            {
                if(Slot.Value == i_BelongingId)
                {
                    CharaData.weaponSlotTable[ Slot.Key ] = InvalidBelongingId;
                    m_bCharaTableDirty = true;
                }
            }
        }

        return true;
    }

    //---------------------------------------------------------------------------
    // 全武器データを削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllWeaponData()
    {
        // Returns before touching any character when no weapons are stored. Otherwise every
        // non-empty slot of every character is reset, including slots that hold default weapons,
        // which are not in m_WeaponTable.
        if(m_WeaponTable.Count == 0)
        {
            return ;
        }

        foreach(var CharaData in m_CharaTable.Values)
        {
            // Keys are copied into a list first, so the slots can be written while looping.
            var				KeyList	= new List<int>( CharaData.weaponSlotTable.Keys );
            foreach( var Key in KeyList )
            {
                if( CharaData.weaponSlotTable[ Key ] != InvalidBelongingId )
                {
                    CharaData.weaponSlotTable[ Key ]	= InvalidBelongingId;
                    m_bCharaTableDirty				= true;
                }
            }
        }

        m_WeaponTable.Clear();
        m_bWeaponTableDirty	= true;
    }


    //---------------------------------------------------------------------------
    // 武器データテーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeWeaponDataTableString()
    {
        // Each entry's save string is followed by ';', so two weapons give "A;B;" and an empty
        // table gives an empty string. An item's save format therefore must not contain ';'. Every
        // other Make...TableString method here uses the same layout.
        string	Result	= String.Empty;
        foreach( var Data in m_WeaponTable.Values )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ";";
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // 武器データテーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupWeaponDataTableByString( string i_Str )
    {
        // Replaces the table with the parsed entries. Splitting "A;B;" gives three pieces, the
        // last one empty, and only pieces for which ParseSaveDataString returns true are stored. A
        // later entry with the same belonging id overwrites an earlier one. Dirty flags are not
        // touched and character slot references are not checked. The other Setup...TableByString
        // methods follow this pattern with their own key.
        m_WeaponTable.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserWeaponData		Data		= new CUserWeaponData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                m_WeaponTable[ Data.belongingId ]	= Data;
            }
        }
    }



    //---------------------------------------------------------------------------
    // 武器の修理時間を計算
    //---------------------------------------------------------------------------
    //---
    public static int	CalcWeaponRepairDuration( IUserWeaponData i_WeaponData )
    {
        // Returns -1, meaning no repair, when the weapon or its definition is missing or when the
        // weapon shows no deterioration.
        if( i_WeaponData == null )
        {
            return -1;
        }

        IWeaponDef	WeaponDef	= CResourceManager.Instance.DB.GetWeaponDef( i_WeaponData.WeaponId );
        if( WeaponDef == null )
        {
            return -1;
        }

		//一度でも使用している場合は修理必要
        float	Deterioration00to01	= WeaponDef.CalcDeteriorationRatio( i_WeaponData.Level, i_WeaponData.Fatigue );
        if( Deterioration00to01 <= 0.0f )
        {
            return -1;
        }

        // ……武器タイプの係数
        float				weaponTypeScale;
        // Scales the rarity-and-level term for each weapon type; types without a case use 1.
        switch(WeaponDef.WeaponType)
        {
        case EWeaponType.AssaultRifle:
            weaponTypeScale = 4.0f;
            break;
        case EWeaponType.Shotgun:
            weaponTypeScale = 4.0f;
            break;
        case EWeaponType.Handgun:
            weaponTypeScale = 3.0f;
            break;
        case EWeaponType.RocketLauncher:
            weaponTypeScale = 6.0f;
            break;
        case EWeaponType.GrenadeLauncher:
            weaponTypeScale = 6.0f;
            break;
        case EWeaponType.SniperRifle:
            weaponTypeScale = 5.0f;
            break;
        case EWeaponType.SubmachineGun:
            weaponTypeScale = 4.0f;
            break;
        default:
            weaponTypeScale = 1.0f;
            break;
        }
        // Worked example: Rarety value 2, level 1, an assault rifle (scale 4), weight 3 and
        // deterioration 0.5. That gives factorA = 2 * 2 * 4 = 16, factorB = 3 and factorC = 50.
        // The duration is ((16 / 2 + 3) * 50 + 30) * 1.5 = 870, truncated to int. Any
        // deterioration above zero costs at least the base 30 * 1.5 = 45.
        float				factorA				= (int)WeaponDef.Rarety * ( 1 + i_WeaponData.Level ) * weaponTypeScale;
        float				factorB				= WeaponDef.Weight;
        float				factorC				= Deterioration00to01 * 100f;


        float				repairTime			= ( ( factorA / 2.0f + factorB ) * factorC + 30.0f ) * (1.5f);

		Debug.Log("weaponDef.Rarety::"+WeaponDef.Rarety);
		Debug.Log("i_WeaponData.Level+1::"+i_WeaponData.Level+1);
		Debug.Log("weaponTypeScale::"+weaponTypeScale);
		Debug.Log("weaponDef.Weight"+WeaponDef.Weight);
		Debug.Log("factorC"+factorC);

		return (int) repairTime;
    }



    //---------------------------------------------------------------------------
    // 武器の修理時間（完了までの時間）をGMoneyで支払うときの価格を計算
    //---------------------------------------------------------------------------
    //---
    public static int   CalcWeaponRepairPriceGMoney( int i_RepairDuration )
    {
        if(i_RepairDuration < 0)
        {
            return 0;
        }

        // Linear in the duration and truncated, so 870 gives 261. A negative duration, such as the
        // -1 from CalcWeaponRepairDuration, costs 0.
        int				priceGMoney		= (int) ( i_RepairDuration * 0.3f);
        return priceGMoney;
    }



    //---------------------------------------------------------------------------
    // 武器の修理時間（完了までの時間）をRMONEYで支払うときの価格を計算
    //---------------------------------------------------------------------------
    //---
	public static int   CalcWeaponInstantRepairPriceRMoney( int i_RepairDuration , bool isImmediate = false )
    {
        if(i_RepairDuration < 0)
        {
            return 0;
        }

		// 1 / 60 * 18 equals 0.3, so the normal price is (int)(duration / 200) + 3; for 870 that
		// is (int)4.35 + 3 = 7. The immediate price adds (int)(duration * 0.004 + 1) on top; for
		// 870 that is (int)4.48 = 4, so the total is 4 + 4 + 3 = 11.
		if ( isImmediate == true) {
			return (int)( i_RepairDuration * 0.5f * 0.008 + 1.0)+ (int) (i_RepairDuration / 60.0f * (1.0f / 60.0f * 18.0f)) + 3;			
		}
        return (int) ( i_RepairDuration / 60.0f * (1.0f/60.0f * 18.0f) ) + 3;
    }



    //---------------------------------------------------------------------------
    // 武器の修理にかかるGMoneyを修理ポイントに変換（本来のゲームの性質歪める処理なのはわかってます）
    //---------------------------------------------------------------------------
    //---
    public static uint  CalcWeaponRepairPointByGMoney( int i_PriceGMoney )
    {
        if(i_PriceGMoney < 0)
        {
            return 0;
        }

        // Integer division drops the remainder: 261 GMoney becomes 26 repair points, and anything
        // under 10 becomes 0.
        uint			price	= (uint) ( i_PriceGMoney / 10 );
        return price;
    }



    //===========================================================================
    // フィールドオブジェクトデータ
    //===========================================================================
    //---------------------------------------------------------------------------
    // フィールドオブジェクトダーティー
    //---------------------------------------------------------------------------
    //---
    public bool		IsFieldObjectTableDirty
	{
		get
		{
			return m_bFieldObjTableDirty;
		}
		set
		{
			m_bFieldObjTableDirty = value;
		}
	}


    //---------------------------------------------------------------------------
    // 所持フィールドオブジェクトの数を取得
    //---------------------------------------------------------------------------
    //---
    public int			GetTotalFieldObjectCount( bool i_bPlaced, bool i_bSharable )
    {
        // Counts stored field objects and skips sharable ones when i_bSharable is false. Here a
        // true i_bPlaced excludes objects that appear in any user map's object list, so (true,
        // false) counts only unplaced, non-sharable objects.
        int				Result	= 0;

        foreach( var FieldObjData in m_FieldObjTable.Values )
        {
            // ……共有可能なものは数えない
            if(! i_bSharable)
            {
                var	FieldObjDef	= CResourceManager.Instance.DB.GetFieldObjectDef( FieldObjData.FieldObjectId );
                if( (FieldObjDef != null) && FieldObjDef.IsSharable )
                {
                    continue;
                }
            }

            // ……配置物は数えない
            if( i_bPlaced )
            {
                if( IsFieldObjectPlacedOnMap( FieldObjData.BelongingId, false ) )
                {
                    continue;
                }
            }

            ++Result;
        }

        return Result;
    }



    //---------------------------------------------------------------------------
    // フィールドオブジェクトデータすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachFieldObjectData( Func<IUserFieldObjectData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach( var Data in m_FieldObjTable.Values )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // 指定したフィールドオブジェクトがすでにマップに配置されているか（共有不可でない場合のみチェック）
    //---------------------------------------------------------------------------
    //---
    public bool			IsFieldObjectPlacedOnMap( long i_BelongingId, bool i_bCheckSharable )
    {
        // Same shape as IsWeaponEquippedByCharacter. With i_bCheckSharable set, a sharable object
        // always reads as not placed. Otherwise the object lists of the user maps are scanned for
        // the belonging id until a match is found.
        if( i_BelongingId == InvalidBelongingId )
        {
            return false;
        }


        if(i_bCheckSharable)
        {
            IUserFieldObjectData	FieldObjData	= GetFieldObjectData( i_BelongingId );
            if(FieldObjData != null)
            {
                var	FieldObjDef	= CResourceManager.Instance.DB.GetFieldObjectDef( FieldObjData.FieldObjectId );
                if( (FieldObjDef != null) && FieldObjDef.IsSharable )
                {
                    return false;
                }
            }
        }


        foreach( var MapData in m_MapTable.Values )
        {
            foreach( var MapObjectData in MapData.objectList )
            {
                if( MapObjectData.fieldObjectBelongingId == i_BelongingId )
                {
                    return true;
                }
            }
        }

        return false;		
    }



    //---------------------------------------------------------------------------
    // 配置可能なフィールドオブジェクトを探す
    //---------------------------------------------------------------------------
    //---
    public long			FindPlacableFieldObject( int i_FieldObjId )
    {
        // Returns the first owned object of the given type that is either off every map or
        // sharable, so it can be placed again. InvalidBelongingId means none is free. Unlike
        // weapons, there are no default field objects to fall back on.
        if( i_FieldObjId == 0 )
        {
            return 0;
        }

        foreach( var FieldObjData in m_FieldObjTable.Values )
        {
            if( FieldObjData.FieldObjectId != i_FieldObjId )
            {
                continue;
            }

            if(! IsFieldObjectPlacedOnMap( FieldObjData.BelongingId, true ) )
            {
                // …… 未配置
                return FieldObjData.BelongingId;
            }
        }

        return InvalidBelongingId;
    }



    //---------------------------------------------------------------------------
    // フィールドオブジェクトIDを取得
    //---------------------------------------------------------------------------
    public int			GetFieldObjectID( long i_BelongingId )
    {
        // Maps a belonging id to its field object type id, returning 0 for id 0 or for an id that
        // is not owned.
        if( i_BelongingId == InvalidBelongingId )
        {
            return 0;
        }

        IUserFieldObjectData	data	= GetFieldObjectData( i_BelongingId );
        if(data.IsNull())
        {
            return 0;
        }

        return data.FieldObjectId;
    }

    //---------------------------------------------------------------------------
    // フィールドオブジェクトデータを取得
    //---------------------------------------------------------------------------
    //---
    public IUserFieldObjectData		GetFieldObjectData( long i_BelongingId )
    {
        if(i_BelongingId == InvalidBelongingId)
        {
            return null;
        }

        CUserFieldObjectData		Data;
        if( m_FieldObjTable.TryGetValue( i_BelongingId, out Data ) )
        {
            return Data;
        }

        return null;
    }



    //---------------------------------------------------------------------------
    // フィールドオブジェクトデータを取得（種類IDで検索）
    //---------------------------------------------------------------------------
    //---
    public List<IUserFieldObjectData>	GetFieldObjectList( int i_FieldObjectId )
    {
        // Type id 0 returns null rather than an empty list, which is why the count methods check
        // for 0 before calling. Any other id gives a list, possibly empty. The callback always
        // returns true, so every object is visited.
        if( i_FieldObjectId == 0 )
        {
            return null;
        }

        List<IUserFieldObjectData> fieldObjDataList
             = new List<IUserFieldObjectData>();

        this.ForEachFieldObjectData(
            ( IUserFieldObjectData data ) =>
            {
                if( data.FieldObjectId == i_FieldObjectId )
                {
                    fieldObjDataList.Add( data );
                }
                return true;
            }
        );
        return fieldObjDataList;
    }

    public List<IUserFieldObjectData> GetFieldObjectListOnMap()
    {
        List<IUserFieldObjectData> fieldObjDataList
             = new List<IUserFieldObjectData>();

        this.ForEachFieldObjectData(
            ( IUserFieldObjectData data ) =>
            {
                // This overload and the next rely on each object's own OnMap flag.
                // IsFieldObjectPlacedOnMap scans the map object lists instead, so the two views
                // agree only while OnMap is kept in step with the maps.
                if( data.OnMap )
                {
                    fieldObjDataList.Add( data );
                }
                return true;
            }
        );
        return fieldObjDataList;
    }

    public List<IUserFieldObjectData> GetFieldObjectListOnMap(int i_FieldObjectId )
    {
        if( i_FieldObjectId == 0 )
        {
            return null;
        }

        List<IUserFieldObjectData> fieldObjDataList
             = new List<IUserFieldObjectData>();

        this.ForEachFieldObjectData(
            ( IUserFieldObjectData data ) =>
            {
                if( data.OnMap && data.FieldObjectId == i_FieldObjectId )
                {
                    fieldObjDataList.Add( data );
                }
                return true;
            }
        );
        return fieldObjDataList;
    }

    public List<IUserFieldObjectData> GetFieldObjectListNotPlaced( bool i_bIncludeSharable )
    {
        List<IUserFieldObjectData> fieldObjDataList
             = new List<IUserFieldObjectData>();
        this.ForEachFieldObjectData(
            ( IUserFieldObjectData data ) =>
            {
                // An object is listed when it is not on a map, or when i_bIncludeSharable is set
                // and its definition is sharable. Sharable objects may therefore appear even while
                // they are placed.
                if( !( data.OnMap )
                    || ( i_bIncludeSharable 
                        && CResourceManager.Instance.DB.GetFieldObjectDef( data.FieldObjectId ).IsSharable )
                 )
                {
                    fieldObjDataList.Add( data );
                }
                return true;
            }
        );
        return fieldObjDataList;
    }

    public List<IUserFieldObjectData> GetFieldObjectListNotPlaced( int i_FieldObjectId, bool i_bIncludeSharable )
    {
        if( i_FieldObjectId == 0 )
        {
            return null;
        }

        List<IUserFieldObjectData> fieldObjDataList
             = new List<IUserFieldObjectData>();
        this.ForEachFieldObjectData(
            ( IUserFieldObjectData data ) =>
            {
                if( !( data.OnMap )
                    ||( 
                        i_bIncludeSharable 
                        && CResourceManager.Instance.DB.GetFieldObjectDef( data.FieldObjectId ).IsSharable )
                        )
                {
                    // The type filter runs after the placement test, so the result is the
                    // intersection of both conditions.
                    if( data.FieldObjectId == i_FieldObjectId )
                    {
                        fieldObjDataList.Add( data );
                    }
                }
                return true;
            }
        );
        return fieldObjDataList;
    }

    public int GetFieldObjectCount( int i_FieldObjectId )
    {
        if( i_FieldObjectId == 0 )
        {
            // Returns -1 for type id 0, where GetFieldObjectList would give null. Any other id
            // returns the size of the filtered list, possibly 0.
            return -1;
        }

        return GetFieldObjectList( i_FieldObjectId ).Count;
    }

    public int GetFieldObjectCountNotPlaced( int i_FieldObjectId, bool i_bIncludeSharable )
    {
        if( i_FieldObjectId == 0 )
        {
            return -1;
        }

        return GetFieldObjectListNotPlaced( i_FieldObjectId, i_bIncludeSharable ).Count;
    }

    //---------------------------------------------------------------------------
    // フィールドオブジェクトデータを追加・変更
    //---------------------------------------------------------------------------
    //---
    public long		    SetFieldObjectData( CUserFieldObjectData i_Data )
    {
        if( i_Data == null || i_Data.fieldObjectId == 0 )
        {
            return InvalidBelongingId;
        }

        long				BelongingId;
        // Same rules as SetWeaponDataIgnoreDust but without the force-add path. Id 0 adds a copy
        // under a new belonging id from NewBelongingId, shared with weapons. Any other id must
        // already exist, or the call logs a warning and returns InvalidBelongingId.
        if( i_Data.belongingId == InvalidBelongingId )
        {
            // ……新規追加
            CUserFieldObjectData		AddData	= new CUserFieldObjectData( i_Data );
            BelongingId							= NewBelongingId;
            AddData.belongingId					= BelongingId;

            m_FieldObjTable.Add( AddData.belongingId, AddData );
            m_bFieldObjTableDirty	= true;
        }
        else
        {
            // ……既存の置き換え
            CUserFieldObjectData		TargetData;
            if( ! m_FieldObjTable.TryGetValue( i_Data.belongingId, out TargetData ) )
            {
                Debug.LogWarning( "FieldObjectBelongingId " + i_Data.belongingId + " is not found." );
                return InvalidBelongingId;
            }

            if( ! TargetData.Equals( i_Data ) )
            {
                TargetData.CopyFrom( i_Data );
                m_bFieldObjTableDirty	= true;
            }
            BelongingId					= TargetData.belongingId;
        }

        return BelongingId;
    }



    //---------------------------------------------------------------------------
    // フィールドオブジェクトデータを削除
    //---------------------------------------------------------------------------
    //---
    public bool			RemoveFieldObjectData(int  i_BelongingId )
    {
        // Removes the object and every placement of it on user maps, raising the map dirty flag
        // when a placement is dropped, so no map keeps a reference to a missing object.
        if(i_BelongingId == InvalidBelongingId)
        {
            return false;
        }

        if(! m_FieldObjTable.ContainsKey( i_BelongingId ))
        {
            return false;
        }
        m_FieldObjTable.Remove( i_BelongingId );
        m_bFieldObjTableDirty	= true;

        foreach( var MapData in m_MapTable.Values )
        {
            // Walking backwards lets RemoveAt drop entries without skipping the entry that slides
            // into the freed index.
            for( int i = MapData.objectList.Count - 1 ; 0 <= i ; --i )
            {
                if( MapData.objectList[i].fieldObjectBelongingId == i_BelongingId )
                {
                    MapData.objectList.RemoveAt( i );
                    m_bMapTableDirty				= true;
                }
            }
        }

        return true;
    }



    //---------------------------------------------------------------------------
    // 全フィールドオブジェクトデータを削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllFieldObjectData()
    {
        if( m_FieldObjTable.Count == 0 )
        {
            return ;
        }

        // Empties every user map's object list before clearing the table, because no placement can
        // remain valid once all objects are gone. Maps that are already empty leave the map dirty
        // flag alone.
        foreach( var MapData in m_MapTable.Values )
        {
            if( MapData.objectList.Count == 0 )
            {
                continue;
            }

            MapData.objectList.Clear();
            m_bMapTableDirty				= true;
        }

        m_FieldObjTable.Clear();
		m_bFieldObjTableDirty	= true;
    }
    


    //---------------------------------------------------------------------------
    // フィールドオブジェクトデータテーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeFieldObjectDataTableString()
    {
        string	Result	= String.Empty;
        foreach( var Data in m_FieldObjTable.Values )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ";";
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // フィールドオブジェクトデータテーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupFieldObjectDataTableByString( string i_Str )
    {
        m_FieldObjTable.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserFieldObjectData		Data		= new CUserFieldObjectData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                m_FieldObjTable[ Data.belongingId ]	= Data;
            }
        }
    }



    //===========================================================================
    // 衣装データ
    //===========================================================================
    //---------------------------------------------------------------------------
    // 衣装ダーティー
    //---------------------------------------------------------------------------
    //---
    public bool		IsClothesTableDirty
	{
		get
		{
			return m_bClothesTableDirty;
		}
		set
		{
			m_bClothesTableDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // 持っている衣装の数を取得（各カウントの合計）
    //---------------------------------------------------------------------------
    //---
    public int			GetTotalClothesCount()
    {
        // Sums each entry's Count, so three copies of one costume count as three. The material,
        // chip, gacha ticket and boost item totals work the same way; chat messages, characters
        // and base maps count entries instead.
        int				Result	= 0;
        foreach( var Data in m_ClothesTable.Values )
        {
            Result	+= Data.Count;
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // 衣装データすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachClothesData( Func<IUserClothesData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach( var Data in m_ClothesTable.Values )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // ユーザー衣装情報データを取得
    //---------------------------------------------------------------------------
    //---
    public IUserClothesData		GetClothesData( int i_ClothesId )
    {
        // 0 is treated as no clothes and returns null without a lookup. The material, chip, gacha
        // ticket, boost item, message, character, base map and story getters treat 0 the same way.
        if(i_ClothesId == 0)
        {
            return null;
        }

        CUserClothesData		Data;
        if( m_ClothesTable.TryGetValue( i_ClothesId, out Data ) )
        {
            return Data;
        }

        return null;
    }



    //---------------------------------------------------------------------------
    // ユーザー衣装情報を追加・変更
    //---------------------------------------------------------------------------
    //---
    public bool		SetClothesData( CUserClothesData i_Data )
    {
        // Add-or-update keyed by clothesId. An unknown id stores a copy of i_Data, and a known one
        // is overwritten with CopyFrom when it differs. Any accepted input returns true, even when
        // nothing changed. The material, chip, gacha ticket, boost item, chat message, map and
        // story setters follow the same pattern.
        if( i_Data == null || i_Data.clothesId == 0 )
        {
            return false;
        }


        CUserClothesData		TargetData;
        if( ! m_ClothesTable.TryGetValue( i_Data.clothesId, out TargetData ) )
        {
            TargetData				= new CUserClothesData( i_Data );
            m_ClothesTable.Add( TargetData.clothesId, TargetData );
            m_bClothesTableDirty				= true;
        }
        else if( ! TargetData.Equals( i_Data ) )
        {
            TargetData.CopyFrom( i_Data );
            m_bClothesTableDirty				= true;
        }

        return true;
    }



    //---------------------------------------------------------------------------
    // ユーザー衣装情報を削除
    //---------------------------------------------------------------------------
    //---
    public bool		RemoveClothesData( int i_ClothesId ,int count = 1)
    {
        //削除対象なし
        if ( i_ClothesId == 0 )
        {
            return false;
        }
        //所持有無チェック
        if ( m_ClothesTable.ContainsKey ( i_ClothesId ) == false )
        {
            return false;
        }
        // Takes count copies away while more remain, and otherwise drops the entry. Holding 3,
        // removing 1 leaves 2, while removing 3 or 5 deletes the costume. The default count of 1
        // removes one copy, and the dirty flag is raised either way.
        if (m_ClothesTable [ i_ClothesId].count > count)
        {
            m_ClothesTable[i_ClothesId].count -= count;
        }
        else
        {
            if(m_ClothesTable.ContainsKey(i_ClothesId) == false )
            {
                return false;
            }
          
            //衣装削除
            m_ClothesTable.Remove(i_ClothesId);
        }
        m_bClothesTableDirty = true;
        
        return true;
    }



    //---------------------------------------------------------------------------
    // ユーザー衣装情報を削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllClothesData()
    {
        // Unequips face, tops and bottoms on every character before looking at the clothes table,
        // so this part runs even when no clothes are stored.
        foreach( var CharaData in m_CharaTable.Values )
        {
            if( CharaData.clothesIdFace != 0 )
            {
                CharaData.clothesIdFace		= 0;
                m_bCharaTableDirty			= true;
            }
            if( CharaData.clothesIdTops != 0 )
            {
                CharaData.clothesIdTops		= 0;
                m_bCharaTableDirty			= true;
            }
            if( CharaData.clothesIdBottoms != 0 )
            {
                CharaData.clothesIdBottoms	= 0;
                m_bCharaTableDirty			= true;
            }
        }

        if(m_ClothesTable.Count == 0)
        {
            return ;
        }

        m_ClothesTable.Clear();
        m_bClothesTableDirty	= true;
    }




    //---------------------------------------------------------------------------
    // ユーザー衣装情報テーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeClothesDataTableString()
    {
        string	Result	= String.Empty;
        foreach( var Data in m_ClothesTable.Values )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ";";
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // ユーザー衣装情報テーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupClothesDataTableByString( string i_Str )
    {
        m_ClothesTable.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserClothesData		Data		= new CUserClothesData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                m_ClothesTable[ Data.clothesId ]	= Data;
            }
        }
    }


    //===========================================================================
    // 素材データ
    //===========================================================================
    //---------------------------------------------------------------------------
    // 素材ダーティー
    //---------------------------------------------------------------------------
    //---
    public bool		IsMaterialTableDirty
	{
		get
		{
			return m_bMaterialTableDirty;
		}
		set
		{
			m_bMaterialTableDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // 素材の持ち数を取得（各カウントの合計）
    //---------------------------------------------------------------------------
    //---
    public int			GetTotalMaterialCount()
    {
        int				Result	= 0;
        foreach( var Data in m_MaterialTable.Values )
        {
            Result	+= Data.Count;
        }
        return Result;
    }


    //---------------------------------------------------------------------------
    // 素材データすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachMaterialData( Func<IUserMaterialData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach( var Data in m_MaterialTable.Values )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // ユーザー素材情報データを取得
    //---------------------------------------------------------------------------
    //---
    public IUserMaterialData	GetMaterialData( int i_MaterialId )
    {
        if(i_MaterialId == 0)
        {
            return null;
        }

        CUserMaterialData		Data;
        if( m_MaterialTable.TryGetValue( i_MaterialId, out Data ) )
        {
            return Data;
        }

        return null;
    }



    //---------------------------------------------------------------------------
    // ユーザー素材情報を追加・変更
    //---------------------------------------------------------------------------
    //---
    public bool		SetMaterialData( CUserMaterialData i_Data )
    {
        if( i_Data == null || i_Data.materialId == 0 )
        {
            return false;
        }


        CUserMaterialData		TargetData;
        if( ! m_MaterialTable.TryGetValue( i_Data.materialId, out TargetData ) )
        {
            TargetData				= new CUserMaterialData( i_Data );
            m_MaterialTable.Add( TargetData.materialId, TargetData );
            m_bMaterialTableDirty				= true;
        }
        else if( ! TargetData.Equals( i_Data ) )
        {
            TargetData.CopyFrom( i_Data );
            m_bMaterialTableDirty				= true;
        }

        return true;
    }


    /// <summary>
    /// A negative count, including the default -1, deletes the entry outright. A count of zero or
    /// more subtracts while more remain and deletes otherwise: holding 5, removing 2 leaves 3 and
    /// removing 5 deletes. A count of 0 leaves the amount unchanged but still raises the dirty
    /// flag.
    /// </summary>
    public bool		RemoveMaterialData( int i_MaterialId ,int count = -1 )
    {
        //削除対象なし
        if(i_MaterialId == 0)
        {
            return false;
        }

        //所持有無チェック
        if ( m_MaterialTable.ContainsKey ( i_MaterialId ) == false )
        {
            return false;
        }

        CUserMaterialData tmpData = m_MaterialTable[i_MaterialId];

        if ( count >= 0 && tmpData.count > count)
        {
            tmpData.count -= count;
        }
        else
        {
            m_MaterialTable.Remove(i_MaterialId);
        }

        m_bMaterialTableDirty = true;

        return true;
    }



    //---------------------------------------------------------------------------
    // ユーザー素材を削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllMaterialData()
    {
        if( m_MaterialTable.Count == 0 )
        {
            return ;
        }

        m_MaterialTable.Clear();
        m_bMaterialTableDirty	= true;
    }


    //---------------------------------------------------------------------------
    // ユーザー素材情報テーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeMaterialDataTableString()
    {
        string	Result	= String.Empty;
        foreach( var Data in m_MaterialTable.Values )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ";";
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // ユーザー素材情報テーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupMaterialDataTableByString( string i_Str )
    {
        m_MaterialTable.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserMaterialData		Data		= new CUserMaterialData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                m_MaterialTable[ Data.materialId ]	= Data;
            }
        }
    }




    //===========================================================================
    // チップデータ
    //===========================================================================
    //---------------------------------------------------------------------------
    // チップダーティー
    //---------------------------------------------------------------------------
    //---
    public bool		IsChipTableDirty
	{
		get
		{
			return m_bChipTableDirty;
		}
		set
		{
			m_bChipTableDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // チップの持ち数を取得（各カウントの合計）
    //---------------------------------------------------------------------------
    //---
    public int			GetTotalChipCount()
    {
        int				Result	= 0;
        foreach( var Data in m_ChipTable.Values )
        {
            Result	+= Data.Count;
        }
        return Result;
    }


    //---------------------------------------------------------------------------
    // チップデータすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachChipData( Func<IUserChipData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach( var Data in m_ChipTable.Values )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // ユーザーチップ情報データを取得
    //---------------------------------------------------------------------------
    //---
    public IUserChipData		GetChipData( int i_ChipId )
    {
        if(i_ChipId == 0)
        {
            return null;
        }

        CUserChipData		Data;
        if( m_ChipTable.TryGetValue( i_ChipId, out Data ) )
        {
            return Data;
        }

        return null;
    }



    //---------------------------------------------------------------------------
    // ユーザーチップ情報を追加・変更
    //---------------------------------------------------------------------------
    //---
    public bool		SetChipData( CUserChipData i_Data )
    {
        if( i_Data == null || i_Data.ChipId == 0 )
        {
            return false;
        }


        CUserChipData		TargetData;
        if( ! m_ChipTable.TryGetValue( i_Data.ChipId, out TargetData ) )
        {
            TargetData				= new CUserChipData( i_Data );
            m_ChipTable.Add( TargetData.ChipId, TargetData );
            m_bChipTableDirty				= true;
        }
        else if( ! TargetData.Equals( i_Data ) )
        {
            TargetData.CopyFrom( i_Data );
            m_bChipTableDirty				= true;
        }

        return true;
    }


    /// <summary>
    /// Only a positive count subtracts; 0 and the default -1 both delete the whole entry, unlike
    /// RemoveMaterialData, where 0 subtracts nothing. Holding 4, removing 1 leaves 3 and removing 4
    /// deletes.
    /// </summary>
    public bool		RemoveChipData( int i_ChipId ,int count = -1)
    {
        //削除対象なし
        if ( i_ChipId == 0 )
        {
            return false;
        }
        //所持有無チェック
        if ( m_ChipTable.ContainsKey ( i_ChipId ) == false )
        {
            return false;
        }

        CUserChipData tmpData = m_ChipTable[i_ChipId];

        if ( count > 0 && tmpData.count > count)
        {
            tmpData.count -= count;
        }
        else
        {
            m_ChipTable.Remove(i_ChipId);
        }
        
        m_bChipTableDirty = true;

        return true;
    }



    //---------------------------------------------------------------------------
    // ユーザーチップ情報を削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllChipData()
    {
        if( m_ChipTable.Count == 0 )
        {
            return ;
        }

        m_ChipTable.Clear();
        m_bChipTableDirty	= true;
    }




    //---------------------------------------------------------------------------
    // ユーザーチップ情報テーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeChipDataTableString()
    {
        string	Result	= String.Empty;
        foreach( var Data in m_ChipTable.Values )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ";";
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // ユーザーチップ情報テーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupChipDataTableByString( string i_Str )
    {
        m_ChipTable.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserChipData		Data		= new CUserChipData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                m_ChipTable[ Data.ChipId ]	= Data;
            }
        }
    }



    //===========================================================================
    // ガチャチケットデータ
    //===========================================================================
    //---------------------------------------------------------------------------
    // ガチャチケットダーティー
    //---------------------------------------------------------------------------
    //---
    public bool		IsGachaTicketTableDirty
	{
		get
		{
			return m_bGachaTicketTableDirty;
		}
		set
		{
			m_bGachaTicketTableDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // ガチャチケットの持ち数を取得（各カウントの合計）
    //---------------------------------------------------------------------------
    //---
    public int			GetTotalGachaTicketCount()
    {
        int				Result	= 0;
        foreach( var Data in m_GachaTicketTable.Values )
        {
            Result	+= Data.Count;
        }
        return Result;
    }

    //---------------------------------------------------------------------------
    // ガチャチケットデータすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachGachaTicketData( Func<IUserGachaTicketData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach( var Data in m_GachaTicketTable.Values )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // ユーザーガチャチケット情報データを取得
    //---------------------------------------------------------------------------
    //---
    public IUserGachaTicketData		GetGachaTicketData( int i_GachaTicketId )
    {
        if(i_GachaTicketId == 0)
        {
            return null;
        }

        CUserGachaTicketData		Data;
        if( m_GachaTicketTable.TryGetValue( i_GachaTicketId, out Data ) )
        {
            return Data;
        }

        return null;
    }



    //---------------------------------------------------------------------------
    // ユーザーガチャチケット情報を追加・変更
    //---------------------------------------------------------------------------
    //---
    public bool		SetGachaTicketData( CUserGachaTicketData i_Data )
    {
        if( i_Data == null || i_Data.GachaTicketId == 0 )
        {
            return false;
        }


        CUserGachaTicketData		TargetData;
        if( ! m_GachaTicketTable.TryGetValue( i_Data.GachaTicketId, out TargetData ) )
        {
            TargetData				= new CUserGachaTicketData( i_Data );
            m_GachaTicketTable.Add( TargetData.GachaTicketId, TargetData );
            m_bGachaTicketTableDirty				= true;
        }
        else if( ! TargetData.Equals( i_Data ) )
        {
            TargetData.CopyFrom( i_Data );
            m_bGachaTicketTableDirty				= true;
        }

        return true;
    }



    //---------------------------------------------------------------------------
    // ユーザーガチャチケット情報を削除
    //---------------------------------------------------------------------------
    //---
    public bool		RemoveGachaTicketData( int i_GachaTicketId )
    {
        //削除対象なし
        if ( i_GachaTicketId == 0 )
        {
            // Id 0 is rejected before any lookup. Gacha tickets have no partial removal, so the
            // whole entry goes whatever its count.
            return false;
        }
        //所持有無チェック
        if ( m_GachaTicketTable.ContainsKey ( i_GachaTicketId ) == false )
        {
            return false;
        }
        //チケット削除
        m_GachaTicketTable.Remove(i_GachaTicketId);
        m_bGachaTicketTableDirty				= true;

        return true;
    }

    //---------------------------------------------------------------------------
    // ユーザーガチャチケット情報を削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllGachaTicketData()
    {
        if( m_GachaTicketTable.Count == 0 )
        {
            return ;
        }

        m_GachaTicketTable.Clear();
        m_bGachaTicketTableDirty	= true;
    }



    //---------------------------------------------------------------------------
    // ユーザーガチャチケット情報テーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeGachaTicketDataTableString()
    {
        string	Result	= String.Empty;
        foreach( var Data in m_GachaTicketTable.Values )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ";";
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // ユーザーガチャチケット情報テーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupGachaTicketDataTableByString( string i_Str )
    {
        m_GachaTicketTable.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserGachaTicketData		Data		= new CUserGachaTicketData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                m_GachaTicketTable[ Data.GachaTicketId ]	= Data;
            }
        }
    }




    //===========================================================================
    // ブーストアイテムデータ
    //===========================================================================
    //---------------------------------------------------------------------------
    // ブーストアイテムダーティー
    //---------------------------------------------------------------------------
    //---
    public bool		IsBoostItemTableDirty
	{
		get
		{
			return m_bBoostItemTableDirty;
		}
		set
		{
			m_bBoostItemTableDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // ブーストアイテムの持ち数を取得（各カウントの合計）
    //---------------------------------------------------------------------------
    //---
    public int			GetTotalBoostItemCount()
    {
        int				Result	= 0;
        foreach( var Data in m_BoostItemTable.Values )
        {
            Result	+= Data.Count;
        }
        return Result;
    }


    //---------------------------------------------------------------------------
    // ブーストアイテムデータすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachBoostItemData( Func<IUserBoostItemData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach( var Data in m_BoostItemTable.Values )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // ユーザーブーストアイテム情報データを取得
    //---------------------------------------------------------------------------
    //---
    public IUserBoostItemData		GetBoostItemData( int i_BoostItemId )
    {
        if(i_BoostItemId == 0)
        {
            return null;
        }

        CUserBoostItemData		Data;
        if( m_BoostItemTable.TryGetValue( i_BoostItemId, out Data ) )
        {
            return Data;
        }

        return null;
    }



    //---------------------------------------------------------------------------
    // ユーザーブーストアイテム情報を追加・変更
    //---------------------------------------------------------------------------
    //---
    public bool		SetBoostItemData( CUserBoostItemData i_Data )
    {
        if( i_Data == null || i_Data.boostItemId == 0 )
        {
            return false;
        }


        CUserBoostItemData		TargetData;
        if( ! m_BoostItemTable.TryGetValue( i_Data.boostItemId, out TargetData ) )
        {
            TargetData				= new CUserBoostItemData( i_Data );
            m_BoostItemTable.Add( TargetData.boostItemId, TargetData );
            m_bBoostItemTableDirty				= true;
        }
        else if( ! TargetData.Equals( i_Data ) )
        {
            TargetData.CopyFrom( i_Data );
            m_bBoostItemTableDirty				= true;
        }

        return true;
    }


    /// <summary>
    /// Deletes the whole boost item entry whatever its count. It returns false for id 0 or for an
    /// id not held.
    /// </summary>
    public bool		RemoveBoostItemData( int i_BoostItemId )
    {
        //削除対象なし
        if ( i_BoostItemId == 0 )
        {
            return false;
        }
        //所持有無チェック
        if ( m_BoostItemTable.ContainsKey ( i_BoostItemId ) == false )
        {
            return false;
        }
        //ブーストアイテム削除
        m_BoostItemTable.Remove(i_BoostItemId);
        m_bBoostItemTableDirty				= true;

        return true;
    }



    //---------------------------------------------------------------------------
    // ユーザーブーストアイテム情報を削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllBoostItemData()
    {
        if( m_BoostItemTable.Count == 0 )
        {
            return ;
        }

        m_BoostItemTable.Clear();
        m_bBoostItemTableDirty	= true;
    }




    //---------------------------------------------------------------------------
    // ユーザーブーストアイテム情報テーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeBoostItemDataTableString()
    {
        string	Result	= String.Empty;
        foreach( var Data in m_BoostItemTable.Values )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ";";
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // ユーザーブーストアイテム情報テーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupBoostItemDataTableByString( string i_Str )
    {
        m_BoostItemTable.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserBoostItemData		Data		= new CUserBoostItemData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                m_BoostItemTable[ Data.boostItemId ]	= Data;
            }
        }
    }



    //===========================================================================
    // メッセージデータ
    //===========================================================================
    //---------------------------------------------------------------------------
    // メッセージダーティー
    //---------------------------------------------------------------------------
    //---
    public bool		IsChatMessageTableDirty
	{
		get
		{
			return m_bChatMessageTableDirty;
		}
		set
		{
			m_bChatMessageTableDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // 持っているメッセージの数を取得
    //---------------------------------------------------------------------------
    //---
    public int			GetTotalChatMessageCount()
    {
        // Counts entries, not copies, because chat messages carry no count here.
        return m_ChatMessageTable.Count;
    }



    //---------------------------------------------------------------------------
    // メッセージデータすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachChatMessageData( Func<IUserChatMessageData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach( var Data in m_ChatMessageTable.Values )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // ユーザーメッセージ情報データを取得
    //---------------------------------------------------------------------------
    //---
    public IUserChatMessageData	GetChatMessageData( int i_ChatMessageId )
    {
        if(i_ChatMessageId == 0)
        {
            return null;
        }

        CUserChatMessageData		Data;
        if( m_ChatMessageTable.TryGetValue( i_ChatMessageId, out Data ) )
        {
            return Data;
        }

        return null;
    }



    //---------------------------------------------------------------------------
    // ユーザーメッセージ情報を追加・変更
    //---------------------------------------------------------------------------
    //---
    public bool		SetChatMessageData( CUserChatMessageData i_Data )
    {
        if( i_Data == null || i_Data.ChatMessageId == 0 )
        {
            return false;
        }


        CUserChatMessageData		TargetData;
        if( ! m_ChatMessageTable.TryGetValue( i_Data.ChatMessageId, out TargetData ) )
        {
            TargetData				= new CUserChatMessageData( i_Data );
            m_ChatMessageTable.Add( TargetData.ChatMessageId, TargetData );
            m_bChatMessageTableDirty				= true;
        }
        else if( ! TargetData.Equals( i_Data ) )
        {
            TargetData.CopyFrom( i_Data );
            m_bChatMessageTableDirty				= true;
        }

        return true;
    }



    //---------------------------------------------------------------------------
    // ユーザーメッセージ情報を削除
    //---------------------------------------------------------------------------
    //---
    public bool		RemoveChatMessageData( int i_ChatMessageId )
    {
        //削除対象なし
        if ( i_ChatMessageId == 0 )
        {
            return false;
        }

        //キャラクターが装備している場合は装備解除
        foreach( var CharaData in m_CharaTable.Values )
        {
            // Clears the message from each character's three message slots (indexes 0 to 2) before
            // checking ownership. Slots are cleared, and the character flag may be raised, even
            // when the call then returns false because the message is not held.
            for( int i = 0 ; i < 3; ++i  )
            {
                if( CharaData.GetChatMessageId( i ) == i_ChatMessageId )
                {
                    //メッセージをクリアする
                    CharaData.SetChatMessageId( i, 0 );
                    m_bCharaTableDirty	= true;
                }
            }
        }

        //メッセージ所持チェック
        if ( m_ChatMessageTable.ContainsKey ( i_ChatMessageId ) == false )
        {
            return false;
        }
        //メッセージ削除
        m_ChatMessageTable.Remove(i_ChatMessageId);
        m_bChatMessageTableDirty = true;

        return true;
    }



    //---------------------------------------------------------------------------
    // ユーザーメッセージ情報を削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllChatMessageData()
    {
        //キャラクターが装備している場合は装備解除
        foreach( var CharaData in m_CharaTable.Values )
        {
            // Every non-empty message slot on every character is reset before the table is
            // cleared, even when the table is already empty.
            for( int i = 0 ; i < 3; ++i  )
            {
                if( CharaData.GetChatMessageId( i ) != 0 )
                {
                    CharaData.SetChatMessageId( i, 0 );
                    m_bCharaTableDirty	= true;
                }
            }
        }
        if( m_ChatMessageTable.Count == 0 )
        {
            return ;
        }
        //メッセージデータ削除
        m_ChatMessageTable.Clear();
        m_bChatMessageTableDirty	= true;
    }




    //---------------------------------------------------------------------------
    // ユーザーメッセージ情報テーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeChatMessageDataTableString()
    {
        string	Result	= String.Empty;
        foreach( var Data in m_ChatMessageTable.Values )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ';';
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // ユーザーメッセージ情報テーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupChatMessageDataTableByString( string i_Str )
    {
        m_ChatMessageTable.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserChatMessageData		Data		= new CUserChatMessageData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                m_ChatMessageTable[ Data.ChatMessageId ]	= Data;
            }
        }
    }



    //===========================================================================
    // キャラクターデータ
    //===========================================================================
    //---------------------------------------------------------------------------
    // キャラクターダーティー
    //---------------------------------------------------------------------------
    //---
    public bool		IsCharacterTableDirty
	{
		get
		{
			return m_bCharaTableDirty;
		}
		set
		{
			m_bCharaTableDirty = value;
		}
	}


    //---------------------------------------------------------------------------
    // 所持キャラクターの数を取得
    //---------------------------------------------------------------------------
    //---
    public int			GetTotalCharacterCount()
    {
        return m_CharaTable.Count;
    }



    //---------------------------------------------------------------------------
    // キャラクターデータすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachCharacterData( Func<IUserCharacterData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach( var Data in m_CharaTable.Values )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // ユーザーキャラクター情報データを取得
    //---------------------------------------------------------------------------
    //---
    public IUserCharacterData	GetCharacterData( int i_CharaId )
    {
        // Returns the live stored character. PlayCharacterId of an empty slot is 0, so it yields
        // null here.
        if(i_CharaId == 0)
        {
            return null;
        }

        CUserCharacterData			Data;
        if( m_CharaTable.TryGetValue( i_CharaId, out Data ) )
        {
            return Data;
        }

        return null;
    }



    //---------------------------------------------------------------------------
    // ユーザーキャラクター情報を追加・変更
    //---------------------------------------------------------------------------
    //---
    public bool		SetCharacterData( CUserCharacterData i_Data )
    {
        if( i_Data == null || i_Data.characterId == 0 )
        {
            return false;
        }


        CUserCharacterData		TargetData;
        // A new character is stored as a copy whose empty weapon slots 0 to 3 are filled with the
        // preset weapons from its definition. An existing character is only overwritten with
        // CopyFrom, with no preset filling, so slots the caller left empty stay empty.
        if( ! m_CharaTable.TryGetValue( i_Data.characterId, out TargetData ) )
        {
            TargetData				= new CUserCharacterData( i_Data );

            ICharacterDef			CharaDef		= CResourceManager.Instance.DB.GetCharacterDef( TargetData.characterId );
            if(CharaDef != null)
            {
                for( int i = 0; i <= 3; ++ i )
                {
                    if( TargetData.GetWeaponBelongingId( i ) != InvalidBelongingId )
                    {
                        continue;
                    }
                    // The slot index is cast to CPlayerPawn.EWeaponSlot, so indexes 0 to 3 have to
                    // line up with that enum's values.
                    CPlayerPawn.EWeaponSlot PutSlot = (CPlayerPawn.EWeaponSlot)i;
                    int  WeaponId = CharaDef.GetPresetWeaponId( PutSlot );
                    if(WeaponId == 0)
                    {
                        continue;
                    }

                    // FindEquippableWeapon returns either a default weapon's belonging id or a
                    // free owned weapon. Only when neither exists is a new level-0, unreinforced
                    // weapon created through SetWeaponData, which gives it a new belonging id and
                    // raises the weapon table flag.
                    long			BelongingId	= FindEquippableWeapon( WeaponId );
                    if( BelongingId == InvalidBelongingId )
                    {

                        // …… 持っていない
                        CUserWeaponData		Weapon	= new CUserWeaponData();
                        Weapon.weaponId							= WeaponId;
                        Weapon.fatigue							= 0.0f;
                        Weapon.level							= 0;
                        Weapon.reinforceFireInterval			= 0.0f;
                        Weapon.reinforceMuzzleBlur				= 0.0f;
                        Weapon.reinforceDamageToHuman			= 0.0f;
                        Weapon.reinforceDamageToMaterial		= 0.0f;
                        Weapon.reinforceDamageAreaMaxRange		= 0.0f;
                        Weapon.reinforceMaxMagazineAmmoCount	= 0;
                        Weapon.reinforceMaxSpareAmmoCount		= 0;
                        Weapon.reinforceMaxBalisticAngle		= 0.0f;
                        BelongingId							= SetWeaponData( Weapon );
                    }

                    TargetData.weaponSlotTable[ i ]	= BelongingId;
                }
            }

            // The character is added only after its slots are filled, so the equip checks above
            // did not yet count this character's own slots.
            m_CharaTable.Add( TargetData.characterId, TargetData );
		    m_bCharaTableDirty						= true;
        }
        else if( ! TargetData.Equals( i_Data ) )
        {
            TargetData.CopyFrom( i_Data );
		    m_bCharaTableDirty						= true;
        }

        return true;
    }



    //---------------------------------------------------------------------------
    // ユーザーキャラクター情報を削除
    //---------------------------------------------------------------------------
    //---
    public bool		RemoveCharacterData( int i_CharaId )
    {
        if( i_CharaId == 0 )
        {
            return false;
        }

        if(! m_CharaTable.ContainsKey( i_CharaId ))
        {
            return false;
        }

        // After the entry is gone, every unit slot holding this character is emptied. Weapons that
        // were in its slots stay in the weapon table.
        m_CharaTable.Remove( i_CharaId );
        m_bCharaTableDirty	= true;


        for( int i = 0 ; i < m_aUnitMemberCharaIds.Length ; ++i )
        {
            if( m_aUnitMemberCharaIds[i] == i_CharaId )
            {
                // If the playing slot held the removed character, play moves to the next slot and
                // wraps to 0. With four slots, index 1 becomes 2 and index 3 becomes 0. The new
                // slot may itself be empty.
                if( m_PlayUnitMemberIndex == i )
                {
                    if( m_aUnitMemberCharaIds.Length <= (++m_PlayUnitMemberIndex) )
                    {
                        m_PlayUnitMemberIndex	= 0;
                    }
                    m_bPlayUnitMemberIndexDirty	= true;
                }

                m_aUnitMemberCharaIds[i]	= 0;
                m_bUnitMemberCharaIdsDirty	= true;
            }
        }

        return true;
    }



    //---------------------------------------------------------------------------
    // 全キャラクターデータを削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllCharacterData()
    {
        if( m_CharaTable.Count == 0 )
        {
            return ;
        }

        // Empties every unit slot but leaves m_PlayUnitMemberIndex where it was. Nothing changes
        // at all when no characters are stored.
        for( int i = 0 ; i < m_aUnitMemberCharaIds.Length ; ++i )
        {
            if( m_aUnitMemberCharaIds[i] != 0 )
            {
                m_aUnitMemberCharaIds[i]	= 0;
                m_bUnitMemberCharaIdsDirty	= true;
            }
        }

        m_CharaTable.Clear();
        m_bCharaTableDirty	= true;
    }



    //---------------------------------------------------------------------------
    // キャラクターデータテーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeCharacterDataTableString()
    {
        string	Result	= String.Empty;
        foreach( var Data in m_CharaTable.Values )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ";";
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // キャラクターデータテーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupCharacterDataTableByString( string i_Str )
    {
        m_CharaTable.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserCharacterData		Data		= new CUserCharacterData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                m_CharaTable[ Data.characterId ]	= Data;
            }
        }
    }





    //===========================================================================
    // ベースマップデータ
    //===========================================================================
    //---------------------------------------------------------------------------
    // ベースマップダーティー
    //---------------------------------------------------------------------------
    //---
    public bool		IsBaseMapTableDirty
	{
		get
		{
			return m_bBaseMapTableDirty;
		}
		set
		{
			m_bBaseMapTableDirty = value;
		}
	}


    //---------------------------------------------------------------------------
    // 所持ベースマップの数を取得
    //---------------------------------------------------------------------------
    //---
    public int			GetTotalBaseMapCount()
    {
        return m_BaseMapTable.Count;
    }



    //---------------------------------------------------------------------------
    // ベースマップデータすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachBaseMapData( Func<IUserBaseMapData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach( var Data in m_BaseMapTable.Values )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // ユーザーベースマップ情報データを取得
    //---------------------------------------------------------------------------
    //---
    public IUserBaseMapData		GetBaseMapData( int i_BaseMapId )
    {
        if(i_BaseMapId == 0)
        {
            return null;
        }

        CUserBaseMapData			Data;
        if( m_BaseMapTable.TryGetValue( i_BaseMapId, out Data ) )
        {
            return Data;
        }

        return null;
    }



    //---------------------------------------------------------------------------
    // ユーザーベースマップ情報を追加・変更
    //---------------------------------------------------------------------------
    //---
    public bool		SetBaseMapData( CUserBaseMapData i_Data )
    {
        if( i_Data == null || i_Data.baseMapId == 0 )
        {
            return false;
        }


        CUserBaseMapData		TargetData;
        if( ! m_BaseMapTable.TryGetValue( i_Data.baseMapId, out TargetData ) )
        {
            TargetData				= new CUserBaseMapData( i_Data );
            // A new base map is stored only when its count is above zero, yet the method returns
            // true even when it skips the entry. An existing entry is copied over whatever the new
            // count is.
            if (TargetData.count > 0 )
            {
                m_BaseMapTable.Add( TargetData.baseMapId, TargetData );
                m_bBaseMapTableDirty				= true;
            }
        }
        else if( ! TargetData.Equals( i_Data ) )
        {
            TargetData.CopyFrom( i_Data );
            m_bBaseMapTableDirty				= true;
        }

        return true;
    }



    //---------------------------------------------------------------------------
    // ユーザーベースマップ情報を削除
    //---------------------------------------------------------------------------
    //---
    public bool		RemoveBaseMapData( int i_BaseMapId )
    {
        if( i_BaseMapId == 0 )
        {
            return false;
        }

        if(! m_BaseMapTable.ContainsKey( i_BaseMapId ))
        {
            return false;
        }

        m_BaseMapTable.Remove( i_BaseMapId );
        m_bBaseMapTableDirty	= true;

        return true;
    }


    public bool RemoveBaseMapData( int i_BaseMapId ,int i_Count )
    {
        if( i_BaseMapId == 0 )
        {
            return false;
        }

        // Works on a copy and writes back through SetBaseMapData, so the stored object is updated
        // with CopyFrom. Holding 3, removing 1 leaves 2. Holding 2, removing 2 deletes the entry.
        // Holding 1, removing 2 returns false and changes nothing.
        CUserBaseMapData tmpBase;
        m_BaseMapTable.TryGetValue( i_BaseMapId, out tmpBase );

        if(tmpBase == null)
        {
            //持っていない
            return false;
        }

        if ( tmpBase.Count < i_Count )
        {
            // これ以上削除するのはオーバーフロー
            return false;
        }

        CUserBaseMapData tmpCopyBase = new CUserBaseMapData ( tmpBase );
        if(tmpCopyBase.Count > i_Count)
        {
            tmpCopyBase.count -= i_Count;
            return SetBaseMapData(tmpCopyBase);
        }//0になった時は削除

        return RemoveBaseMapData (i_BaseMapId);
    }




    //---------------------------------------------------------------------------
    // 全ユーザーベースマップ情報を削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllBaseMapData()
    {
        if( m_BaseMapTable.Count == 0 )
        {
            return ;
        }

        m_BaseMapTable.Clear();
		m_bBaseMapTableDirty	= true;
    }



    //---------------------------------------------------------------------------
    // ベースマップ情報テーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeBaseMapDataTableString()
    {
        string	Result	= String.Empty;
        foreach( var Data in m_BaseMapTable.Values )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ';';
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // ベースマップ情報テーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupBaseMapDataTableByString( string i_Str )
    {
        m_BaseMapTable.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserBaseMapData		Data		= new CUserBaseMapData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                // Entries with a count of zero or less are dropped on load, the same rule
                // SetBaseMapData applies to new entries.
                if(Data.count > 0)
                {
                    m_BaseMapTable[ Data.baseMapId ]	= Data;
                }
            }
        }
    }



    //===========================================================================
    // マップデータ
    //===========================================================================
    //---------------------------------------------------------------------------
    // マップダーティー
    //---------------------------------------------------------------------------
    //---
    public bool		IsMapDataTableDirty
	{
		get
		{
			return m_bMapTableDirty;
		}
		set
		{
			m_bMapTableDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // マップデータすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachMapData( Func<IUserMapData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach( var Data in m_MapTable.Values )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // ユーザーマップ情報データを取得
    //---------------------------------------------------------------------------
    //---
    public IUserMapData		GetMapData( int i_MapId )
    {
        // Map ids are compared with CUserMapData.InvalidId rather than with 0.
        if(i_MapId == CUserMapData.InvalidId)
        {
            return null;
        }

        CUserMapData			Data;
        if( m_MapTable.TryGetValue( i_MapId, out Data ) )
        {
            return Data;
        }

        return null;
    }



    //---------------------------------------------------------------------------
    // ユーザーマップ情報を追加・変更
    //---------------------------------------------------------------------------
    //---
    public bool		SetMapData( CUserMapData i_Data )
    {
        if( i_Data == null || i_Data.mapId == CUserMapData.InvalidId )
        {
            return false;
        }


        CUserMapData		TargetData;
        if( ! m_MapTable.TryGetValue( i_Data.mapId, out TargetData ) )
        {
            TargetData				= new CUserMapData( i_Data );
            m_MapTable.Add( TargetData.mapId, TargetData );
            m_bMapTableDirty				= true;
        }
        else if( ! TargetData.Equals( i_Data ) )
        {
            TargetData.CopyFrom( i_Data );
            m_bMapTableDirty				= true;
        }

        return true;
    }



    //---------------------------------------------------------------------------
    // ユーザーマップ情報を削除
    //---------------------------------------------------------------------------
    //---
    public bool		RemoveMapData( int i_MapId )
    {
        if( i_MapId == CUserMapData.InvalidId )
        {
            return false;
        }

        if(! m_MapTable.ContainsKey( i_MapId ))
        {
            return false;
        }

        m_MapTable.Remove( i_MapId );
        m_bMapTableDirty	= true;

        // Keeps the played map field from pointing at the removed map.
        if( m_PlayUserMapId == i_MapId )
        {
            m_PlayUserMapId			= CUserMapData.InvalidId;
            m_bPlayUserMapIdDirty	= true;
        }

        return true;
    }



    //---------------------------------------------------------------------------
    // 全ユーザーマップ情報を削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllMapData()
    {
        if( m_MapTable.Count == 0 )
        {
            return ;
        }

        // The played map is reset here too, so the field and the PlayUserMapId getter both report
        // InvalidId afterwards.
        if(m_PlayUserMapId != CUserMapData.InvalidId)
        {
            m_PlayUserMapId			= CUserMapData.InvalidId;
            m_bPlayUserMapIdDirty	= true;
        }

        m_MapTable.Clear();
		m_bMapTableDirty	= true;
    }



    //---------------------------------------------------------------------------
    // ネットワークで使用するマップ情報を文字列に
    //（独自マップはマップ情報に。基本マップは基本IDで）
    //---------------------------------------------------------------------------
    //---
    public string   MakeReplicationMapDataString( int i_MapId )
    {
        // Delegates to CUserMapInfo with the map id and true; this method reads nothing from this
        // instance.
        return CUserMapInfo.ConvertUserMapData2UserMapInfo( i_MapId, true );
    }



    //---------------------------------------------------------------------------
    // マップ情報テーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeMapDataTableString()
    {
        string	Result	= String.Empty;
        foreach( var Data in m_MapTable.Values )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ";";
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // マップ情報テーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupMapDataTableByString( string i_Str )
    {
        m_MapTable.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserMapData		Data		= new CUserMapData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                // Keyed by the MapId property of each parsed map.
                m_MapTable[ Data.MapId ]	= Data;
            }
        }
    }



    //===========================================================================
    // プレゼント受け取り箱データ
    //===========================================================================
    //---------------------------------------------------------------------------
    // 取得
    //---------------------------------------------------------------------------
    //---
    public bool				IsReceiveBoxTableDirty
	{
		get
		{
			return m_bReceiveBoxTableDirty;
		}
		set
		{
			m_bReceiveBoxTableDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // プレゼント受け取り箱データすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachReceiveBoxData( Func<IUserReceiveBoxData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach( var Data in m_ReceiveBoxTable.Values )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // プレゼント受け取り箱データを取得（内部用）
    //---------------------------------------------------------------------------
    //---
    private CUserReceiveBoxData GetReceiveBoxData_Internal(Guid i_ReceiveBoxDataId )
    {
        // Returns the concrete type, so PickUpReceiveBoxData can pass it to
        // AddReceivedDataHistory. The public GetReceiveBoxData hands out only the interface.
        if(i_ReceiveBoxDataId == Guid.Empty)
        {
            return null;
        }

        CUserReceiveBoxData		Data;
        if( m_ReceiveBoxTable.TryGetValue( i_ReceiveBoxDataId, out Data ) )
        {
            return Data;
        }

        return null;
    }



    //---------------------------------------------------------------------------
    // プレゼント受け取り箱データを取得
    //---------------------------------------------------------------------------
    //---
    public IUserReceiveBoxData	GetReceiveBoxData( Guid i_ReceiveBoxDataId )
    {
        return GetReceiveBoxData_Internal( i_ReceiveBoxDataId );
    }



    //---------------------------------------------------------------------------
    // プレゼント受け取り箱データ追加
    //---------------------------------------------------------------------------
    //---
    public Guid		SetReceiveBoxData( CUserReceiveBoxData i_Data, bool i_bForceAdd = false )
    {
        if( i_Data == null )
        {
            return Guid.Empty;
        }


        Guid		ReceiveBoxDataId;
        // Guid.Empty marks a new gift: a copy is stored under a newly generated Guid, and that
        // Guid is returned. A non-empty id updates the matching entry, or with i_bForceAdd stores
        // a copy under that id. Otherwise the call logs a warning and returns Guid.Empty.
        if( i_Data.id == Guid.Empty )
        {
            // ……新規追加
            CUserReceiveBoxData		AddData	= new CUserReceiveBoxData( i_Data );
            ReceiveBoxDataId					= Guid.NewGuid();
            AddData.id							= ReceiveBoxDataId;

            m_ReceiveBoxTable.Add( AddData.id, AddData );
            m_bReceiveBoxTableDirty	= true;
        }
        else
        {
            // ……既存の置き換え
            CUserReceiveBoxData		TargetData;
            if( ! m_ReceiveBoxTable.TryGetValue( i_Data.id, out TargetData ) )
            {
                if(i_bForceAdd)
                {
                    // ……強制追加
                    TargetData				= new CUserReceiveBoxData( i_Data );
                    ReceiveBoxDataId	    = TargetData.id;
                    m_ReceiveBoxTable.Add( TargetData.id, TargetData );
                    m_bReceiveBoxTableDirty	= true;
                }
                else
                {
                    Debug.LogWarning( "ReceiveBoxDataId " + i_Data.id.ToString() + " is not found." );
                    return Guid.Empty;
                }
            }

            if( ! TargetData.Equals( i_Data ) )
            {
                TargetData.CopyFrom( i_Data );
                m_bReceiveBoxTableDirty	= true;
            }
            ReceiveBoxDataId				= TargetData.id;
        }

        return ReceiveBoxDataId;
    }



    //---------------------------------------------------------------------------
    // プレゼント受け取り箱データを削除
    //---------------------------------------------------------------------------
    //---
    public bool		RemoveReceiveBoxData( Guid i_ReceiveBoxDataId )
    {
        if(i_ReceiveBoxDataId == Guid.Empty)
        {
            return false;
        }

        if(! m_ReceiveBoxTable.ContainsKey( i_ReceiveBoxDataId ))
        {
            return false;
        }
        m_ReceiveBoxTable.Remove( i_ReceiveBoxDataId );
        m_bReceiveBoxTableDirty	= true;

        return true;
    }



    //---------------------------------------------------------------------------
    // プレゼント受け取り箱データを削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllReceiveBoxData()
    {
        if( m_ReceiveBoxTable.Count == 0 )
        {
            return ;
        }

        m_ReceiveBoxTable.Clear();
		m_bReceiveBoxTableDirty	= true;
    }



    //---------------------------------------------------------------------------
    // プレゼント受け取り箱データを受け取る
    //---------------------------------------------------------------------------
    //---
    public EDBResult	PickUpReceiveBoxData( Guid i_ReceiveBoxDataId )
    {
        // ……データの準備
        CUserReceiveBoxData		Data	= GetReceiveBoxData_Internal( i_ReceiveBoxDataId );
        // Picks up one gift in a fixed order: validate it, drop it if expired, grant each item,
        // record it in the history, trim the history, then remove it from the box. An ExpireDate
        // of DateTime.MinValue means no expiry; otherwise the date is compared with
        // CWebRequestManager's NowTime, not the device clock.
        if(Data == null)
        {
            // ……無効なID
            return EDBResult.FailedInvalidId;
        }

        // ……期限切れは削除
        if (Data.ExpireDate != DateTime.MinValue && Data.ExpireDate < CMonoSingleton<CWebRequestManager>.Instance.NowTime)
        {
            // An expired gift is removed without granting anything, and the result code tells the
            // caller why.
            RemoveReceiveBoxData(i_ReceiveBoxDataId);
            return EDBResult.FailedExpiration;
        }

        for( int i=0 ; i < Data.ItemCount ; ++ i )
        {
            IReceiveBoxItem	Item	= Data.GetItem( i );

            // The item type is passed as int and converted back to EReceiveBoxItemType inside
            // SetRewardItemData; types without a case there grant nothing.
            SetRewardItemData((int)Item.ItemType, Item.ItemId, Item.Count);
        }


        // ……履歴追加
        DateTime	Now	= CMonoSingleton<CWebRequestManager>.Instance.NowTime;
        // The history copy gets Now written into its expiry field as the receipt date, and a gift
        // whose id is already in the history is not added twice. Trimming right afterwards keeps
        // the list within m_MaxReceivedDataHistoryCount.
        AddReceivedDataHistory( Data, Now );
        ShrinkReceivedDataHistory( m_MaxReceivedDataHistoryCount );

        // ……受け取り箱から削除。
        RemoveReceiveBoxData( i_ReceiveBoxDataId );


        return EDBResult.Succeeded;
    }

    public void SetRewardItemData(int itemType, int itemId, int cnt)
    {
        // Turns one reward into a profile change. MEDAL adds to GMoney and GIFT_GOLD adds to
        // RGiftMoney, each only for a positive count. Character adds the character through
        // SetCharacterData, presets included, only if it is not already owned. WEAPON only raises
        // WeaponChangeNotSync. The counted types build a new record from the current one, add cnt
        // to its count and write it back through their Set...Data method.
        switch ((EReceiveBoxItemType)itemType)
        {
            case EReceiveBoxItemType.MEDAL:
                if (0 < cnt)
                {
                    GMoney += (uint)cnt;
                }
                break;
            case EReceiveBoxItemType.GIFT_GOLD:
                if (0 < cnt)
                {
                    RGiftMoney += (uint)cnt;
                }
                break;
            case EReceiveBoxItemType.Character:
                // Adds only characters the user lacks, so receiving one already owned changes
                // nothing.
                var character = GetCharacterData(itemId);

                // キャラ追加
                if (character == null)
                {
                    CUserCharacterData data = new CUserCharacterData();
                    data.characterId = itemId;
                    SetCharacterData(data);
                }
                break;
            case EReceiveBoxItemType.WEAPON:
                // No weapon record is created on this path; only WeaponChangeNotSync is raised,
                // for other code to act on.
                WeaponChangeNotSync = true;
                break;
            // コスチューム
            case EReceiveBoxItemType.COSTUME:
                // Costumes are checked against the clothes definitions first, and an unknown id
                // returns from the method without granting anything. The other counted types below
                // have no such check.
                var cloth = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(itemId);
                if (cloth == null)
                {
                    return;
                }

                // The id is set explicitly after copying the current record, which is null when
                // the costume is not yet held.
                CUserClothesData clothesData = new CUserClothesData(GetClothesData(itemId));
                clothesData.clothesId = itemId;
                // Example: holding 2 and receiving 3 stores a count of 5.
                clothesData.count += cnt;
                SetClothesData(clothesData);

                break;
            // 素材
            case EReceiveBoxItemType.MATERIAL:
                CUserMaterialData materialData = new CUserMaterialData(GetMaterialData(itemId));
                materialData.materialId = itemId;
                materialData.count += cnt;
                SetMaterialData(materialData);

                break;
            // ブースト
            case EReceiveBoxItemType.BOOST:
                CUserBoostItemData boostData = new CUserBoostItemData(GetBoostItemData(itemId));
                boostData.boostItemId = itemId;
                boostData.count += cnt;
                SetBoostItemData(boostData);

                break;
            // チップ
            case EReceiveBoxItemType.CHIP:
                CUserChipData chipData = new CUserChipData(GetChipData(itemId));
                chipData.chipId = itemId;
                chipData.count += cnt;
                SetChipData(chipData);

                break;
            default:
                break;
        }
    }


    //---------------------------------------------------------------------------
    // プレゼント受け取り箱データテーブルを文字列に
    //---------------------------------------------------------------------------
    public string	MakeReceiveBoxDataTableString()
    {
        string	Result	= String.Empty;
        foreach( var Data in m_ReceiveBoxTable.Values )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ";";
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // プレゼント受け取り箱データテーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    public void		SetupReceiveBoxDataTableByString( string i_Str )
    {
        m_ReceiveBoxTable.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserReceiveBoxData		Data		= new CUserReceiveBoxData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                m_ReceiveBoxTable[ Data.id ]	= Data;
            }
        }
    }



    //===========================================================================
    // 受け取り済みプレゼント履歴データ
    //===========================================================================
    //---------------------------------------------------------------------------
    // 受け取り済みプレゼント履歴ダーティー
    //---------------------------------------------------------------------------
    //---
    public bool		IsReceivedDataHistoryListDirty
	{
		get
		{
			return m_bReceivedDataHistoryListDirty;
		}
		set
		{
			m_bReceivedDataHistoryListDirty = value;
		}
	}


    //---------------------------------------------------------------------------
    // 受け取り済みプレゼント履歴データ数
    //---------------------------------------------------------------------------
    //---
    public int		ReceivedDataHistoryCount
    {
        get
        {
            return m_ReceivedDataHistoryList.Count;
        }
    }



    //---------------------------------------------------------------------------
    // 受け取り済みプレゼント履歴データの最大数
    //---------------------------------------------------------------------------
    //---
    public int		MaxReceivedDataHistoryCount
    {
        get
        {
            return m_MaxReceivedDataHistoryCount;
        }
        set
        {
            // Changing the maximum trims the list at once: lowering it discards old history
            // immediately, and raising it removes nothing.
            if(m_MaxReceivedDataHistoryCount != value)
            {
                m_MaxReceivedDataHistoryCount = value;
                ShrinkReceivedDataHistory( m_MaxReceivedDataHistoryCount );
            }
        }
    }



    //---------------------------------------------------------------------------
    // 受け取り済みプレゼント履歴データすべてに対してコールバック処理を行う
    //---------------------------------------------------------------------------
    //---
    public void		ForEachReceivedDataHistory( Func<IUserReceiveBoxData,bool> i_Callback )
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach( var Data in m_ReceivedDataHistoryList )
        {
            if(! i_Callback( Data ) )
            {
                break;
            }
        }
    }



    //---------------------------------------------------------------------------
    // 受け取り済みプレゼント履歴データを追加
    //---------------------------------------------------------------------------
    //---
    public bool		AddReceivedDataHistory( CUserReceiveBoxData i_Data, DateTime i_ReceivedDate )
    {
        // Returns false for null, for an empty id and for any id already in the history; the
        // duplicate check walks the whole list.
        if( (i_Data == null) || (i_Data.Id == Guid.Empty) )
        {
            return false;
        }

        bool			Result	= true;

        // ……重複チェック
        foreach( var Data in m_ReceivedDataHistoryList )
        {
            if( Data.Id == i_Data.Id )
            {
                Result	= false;
                break;
            }
        }

        if(Result)
        {
            // ……追加
            CUserReceiveBoxData			AddData		= new CUserReceiveBoxData( i_Data );
            AddData.expireDate						= i_ReceivedDate;	// 受け取り日付として期限日付を上書き
            m_ReceivedDataHistoryList.AddFirst( AddData );	// 最近受け取ったものから並ぶように先頭付近に入れてる

            m_bReceivedDataHistoryListDirty				= true;
        }

        return Result;
    }



    //---------------------------------------------------------------------------
    // 直近の受け取り済みプレゼント履歴リストを取得
    //---------------------------------------------------------------------------
    //---
    public List<IUserReceiveBoxData>	GetReceivedDataHistory( int i_Index, int i_Count )
    {
        List<IUserReceiveBoxData>	Result	= new List<IUserReceiveBoxData>();

        // Pages through the history from the newest entry, where index 0 is the most recent. With
        // 10 entries, (0, 3) returns the three newest and (8, 5) returns the last two. An index
        // past the end, or a count of zero or less, returns an empty list, never null.
        if( (i_Index < 0) || (m_ReceivedDataHistoryList.Count <= i_Index) || (i_Count <= 0) )
        {
            return Result;
        }


        LinkedListNode<CUserReceiveBoxData>		Node	= m_ReceivedDataHistoryList.First;
        // A loop with an empty body that only advances Node to position i_Index.
        for( int i = 0 ; (Node != null) && (i != i_Index) ; Node = Node.Next, ++i );

        for( int i = 0 ; (Node != null) && (i < i_Count) ; Node = Node.Next, ++i )
        {
            Result.Add( Node.Value );
        }

        return Result;
    }



    //---------------------------------------------------------------------------
    // 履歴を任意のデータ数以下に。
    // （指定した最大数より多い分を、古い履歴から削除する）
	//---------------------------------------------------------------------------
	//---
	public int		ShrinkReceivedDataHistory( int i_MaxCount )
    {
        // Removes the oldest entries from the tail until at most i_MaxCount remain and returns how
        // many were removed; 203 entries with a maximum of 200 removes 3. A maximum of zero or
        // less empties the list. The dirty flag is raised only when something was removed.
        if( m_ReceivedDataHistoryList.Count <= i_MaxCount)
        {
            return 0;
        }

        int		Result	= 0;
        if(i_MaxCount <= 0)
        {
            Result	= m_ReceivedDataHistoryList.Count;
            m_ReceivedDataHistoryList.Clear();
        }
        else
        {
            while( i_MaxCount < m_ReceivedDataHistoryList.Count )
            {
                m_ReceivedDataHistoryList.RemoveLast();
                ++Result;
            }
        }

        if(0 < Result)
        {
            m_bReceivedDataHistoryListDirty	= true;
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // 受け取り済みプレゼント履歴データを削除
    //---------------------------------------------------------------------------
    //---
    public bool		RemoveReceivedDataHistory( Guid i_ReceiveBoxDataId )
    {
        for( LinkedListNode<CUserReceiveBoxData> Node = m_ReceivedDataHistoryList.First ; Node != null ; Node = Node.Next )
        {
            // Removes only the first entry with that id. AddReceivedDataHistory keeps ids unique,
            // but a list loaded from a string is not checked for duplicates.
            if( Node.Value.Id == i_ReceiveBoxDataId )
            {
                m_ReceivedDataHistoryList.Remove( Node );
                m_bReceivedDataHistoryListDirty	= true;
                return true;
            }
        }

        return false;
    }



    //---------------------------------------------------------------------------
    // 受け取り済みプレゼント履歴を削除
    //---------------------------------------------------------------------------
    //---
    public void		RemoveAllReceivedDataHistory()
    {
        // Reuses the trimming path, so the dirty flag is raised only if the history was not
        // already empty.
        ShrinkReceivedDataHistory( 0 );
    }



    //---------------------------------------------------------------------------
    // 受け取り済みプレゼント履歴データ情報テーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeReceivedDataHistoryListString()
    {
        string	Result	= String.Empty;
        foreach( var Data in m_ReceivedDataHistoryList )
        {
            Result	+= Data.MakeSaveDataString();
            Result	+= ";";
        }
        return Result;
    }



    //---------------------------------------------------------------------------
    // 受け取り済みプレゼント履歴データ情報テーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupReceivedDataHistoryListByString( string i_Str )
    {
        m_ReceivedDataHistoryList.Clear();

        string[]		StrArray	= i_Str.Split(';');
        for( int i = 0 ; i < StrArray.Length ; ++i )
        {
            CUserReceiveBoxData		Data		= new CUserReceiveBoxData();
            if( Data.ParseSaveDataString( StrArray[i] ) )
            {
                // AddLast keeps the saved order. The list is saved from head to tail, so the
                // newest-first order survives a save and load.
                m_ReceivedDataHistoryList.AddLast( Data );
            }
        }
    }




    //===========================================================================
    // クランデータ
    //===========================================================================
    #region クランデータ
    //---------------------------------------------------------------------------
    // クランダーティー
    //---------------------------------------------------------------------------
    //---
    public bool IsClanDataDirty
    {
        get
        {
            return m_bClanDataDirty;
        }
        set
        {
            m_bClanDataDirty = value;
        }
    }


    //---------------------------------------------------------------------------
    // クラン情報を取得
    //---------------------------------------------------------------------------
    //---
    public IUserClanData GetClanData()
    {
       // Returns the live clan object, which keeps its identity across ClearAllData and
       // SetClanData.
       return m_ClanData;
    }

    public string CranName
    {
        get
        {
            return m_ClanData.ClanName;
        }
    }


    //---------------------------------------------------------------------------
    // ユーザークラン情報を追加・変更
    //---------------------------------------------------------------------------
    //---
    public bool SetClanData(CUserClanData i_Data)
    {
        if (i_Data == null)
        {
            return false;
        }


        // Compared with Equals and copied in place, as in SetConfigData, so the dirty flag
        // reflects real changes only.
        if (!m_ClanData.Equals(i_Data))
        {
            m_ClanData.CopyFrom(i_Data);
            m_bClanDataDirty = true;
        }

        return true;
    }



    //---------------------------------------------------------------------------
    // ユーザークラン情報データテーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string MakeClanDataString()
    {
        string Result = String.Empty;
        Result += m_ClanData.MakeSaveDataString();
        return Result;
    }


    //---------------------------------------------------------------------------
    // ユーザークラン情報データテーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void SetupClanDataByString(string i_Str)
    {
        // Cleared first so the parse starts from an empty object; as with the other Setup methods,
        // the dirty flag is not touched.
        m_ClanData.Clear();
        m_ClanData.ParseSaveDataString(i_Str);
    }

    #endregion

    //===========================================================================
    // ストーリーモードデータ
    //===========================================================================
    #region ストーリーモードデータ
    public bool IsStoryTableDirty
    {
        get
        {
            return m_bStoryTableDirty;
        }
        set
        {
            m_bStoryTableDirty = value;
        }
    }


    /// <summary>
    /// Same early-stop rule as the other ForEach methods: returning false from the callback ends
    /// the loop.
    /// </summary>
    public void ForEachStoryData(Func<IUserStoryData, bool> i_Callback)
    {
        if(i_Callback == null)
        {
            return;
        }

        foreach(var Data in m_StoryTable.Values)
        {
            if(!i_Callback(Data))
            {
                break;
            }
        }
    }


    public IUserStoryData GetStoryData(int i_StoryId)
    {
        if(i_StoryId == 0)
        {
            return null;
        }

        CUserStoryData			Data;
        if(m_StoryTable.TryGetValue(i_StoryId, out Data))
        {
            return Data;
        }

        return null;
    }


    //---------------------------------------------------------------------------
    // ユーザーストーリー設定を追加・変更
    //---------------------------------------------------------------------------
    //---
    public bool SetStoryData(CUserStoryData i_Data)
    {
        if(i_Data == null || i_Data.storyId == 0)
        {
            return false;
        }


        
        CUserStoryData		TargetData;
        if(!m_StoryTable.TryGetValue(i_Data.storyId, out TargetData) )
        {
            TargetData = new CUserStoryData(i_Data);
            m_StoryTable.Add(TargetData.storyId, TargetData);
            m_bStoryTableDirty = true;
        }
        else if(!TargetData.Equals(i_Data))
        {
            TargetData.CopyFrom(i_Data);
            m_bStoryTableDirty = true;
        }


       

        return true;
    }

    //---------------------------------------------------------------------------
    // ユーザーストーリー設定情報を削除
    //---------------------------------------------------------------------------
    //---
    public bool RemoveStoryData(int i_StoryId)
    {
        if(i_StoryId == 0)
        {
            return false;
        }

        if(! m_StoryTable.ContainsKey(i_StoryId))
        {
            return false;
        }
        m_StoryTable.Remove(i_StoryId);
        m_bStoryTableDirty = true;

        return true;
    }

    //---------------------------------------------------------------------------
    // ユーザーストーリー設定を削除
    //---------------------------------------------------------------------------
    //---
    public void RemoveAllStoryData()
    {
        if(m_StoryTable.Count == 0)
        {
            return;
        }

        m_StoryTable.Clear();
        m_bStoryTableDirty = true;
    }


    //---------------------------------------------------------------------------
    // ユーザーストーリー設定テーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string MakeStoryDataTableString()
    {
        string Result = String.Empty;
        foreach(var Data in m_StoryTable.Values)
        {
            Result += Data.MakeSaveDataString();
            Result += ";";
		}
        return Result;
    }


    //---------------------------------------------------------------------------
    // ユーザーストーリー設定テーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void SetupStoryDataTableByString(string i_Str)
    {
        m_StoryTable.Clear();

        string[]		StrArray = i_Str.Split(';');
        for(int i = 0;i < StrArray.Length;++i)
        {
            CUserStoryData		Data = new CUserStoryData();
            if(Data.ParseSaveDataString(StrArray[i]))
            {
                // Keyed by the StoryId property of the parsed entry.
                m_StoryTable[Data.StoryId] = Data;
            }
        }
    }
    #endregion

    //===========================================================================
    // チュートリアルデータ
    //===========================================================================
    #region チュートリアルデータ

    public bool IsTutorialDataDirty
    {
        get
        {
            return m_bTutorialDataDirty;
        }
        set
        {
            m_bTutorialDataDirty = value;
        }
    }


    //---------------------------------------------------------------------------
    // ユーザーチュートリアル情報を取得
    //---------------------------------------------------------------------------
    //---
    public IUserTutorialData GetTutorialData()
    {
        return m_TutorialData;
    }


    //---------------------------------------------------------------------------
    // ユーザーチュートリアル情報を追加・変更
    //---------------------------------------------------------------------------
    //---
    public bool SetTutorialData(CUserTutorialData i_Data)
    {
        if (i_Data == null)
        {
            return false;
        }

        if (!m_TutorialData.Equals(i_Data))
        {
            m_TutorialData.CopyFrom(i_Data);
            m_bTutorialDataDirty = true;
        }

        return true;
    }



    //---------------------------------------------------------------------------
    // チュートリアル情報テーブルを文字列に
    //---------------------------------------------------------------------------
    //---
    public string MakeTutorialDataString()
    {
        string Result = String.Empty;
        Result +=  m_TutorialData.MakeSaveDataString();
        return Result;
    }


    //---------------------------------------------------------------------------
    // チュートリアル情報テーブル文字列をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void SetupTutorialDataByString(string i_Str)
    {
        m_TutorialData.Clear();
        m_TutorialData.ParseSaveDataString(i_Str);
    }
    #endregion

    //===========================================================================
    // New･既知情報
    //===========================================================================
    //---------------------------------------------------------------------------
    // New･既知情報データ
    //---------------------------------------------------------------------------
    //---
    public bool		IsNewKnownDataDirty
	{
		get
		{
			return m_bNewKnownDataDirty;
		}
		set
		{
			m_bNewKnownDataDirty = value;
		}
	}



    //---------------------------------------------------------------------------
    // 武器のNew状態を変更
    //---------------------------------------------------------------------------
    //---
    public void		SetWeaponNew( long i_DefId, bool i_bNew )
    {
        // Weapons take a long id here, the same type IsWeaponNew uses, while SetWeaponKnown and
        // IsWeaponUnknown take int ids.
        SetNew( CUserNewKnownData.ECategory.Weapon, i_DefId, i_bNew, 0 );
    }



    //---------------------------------------------------------------------------
    // 衣装のNew状態を変更
    //---------------------------------------------------------------------------
    //---
    public void		SetClothesNew( int i_DefId, bool i_bNew )
    {
        SetNew( CUserNewKnownData.ECategory.Clothes, i_DefId, i_bNew, 0 );
    }



    //---------------------------------------------------------------------------
    // メッセージのNew状態を変更
    //---------------------------------------------------------------------------
    //---
    public void		SetChatMessageNew( int i_DefId, bool i_bNew )
    {
        SetNew( CUserNewKnownData.ECategory.ChatMessage, i_DefId, i_bNew, 0 );
    }



    //---------------------------------------------------------------------------
    // ベースマップのNew状態を変更
    //---------------------------------------------------------------------------
    //---
    public void		SetBaseMapNew( int i_DefId, bool i_bNew )
    {
        SetNew( CUserNewKnownData.ECategory.BaseMap, i_DefId, i_bNew, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定データのNew状態を変更
    //---------------------------------------------------------------------------
    //---
    void			SetNew( CUserNewKnownData.ECategory i_Category, long i_Id, bool i_bNew, long i_InvalidId )
    {
        // An id equal to i_InvalidId, which is 0 from every caller, is ignored. Marking an item as
        // new removes its id from the list that RemoveNewedList and AddNewedList maintain, and
        // marking it not new adds the id. The dirty flag is raised only when that call returns
        // true.
        if(i_Id == i_InvalidId)
        {
            return;
        }

        if(i_bNew)
        {
            if( m_NewKnownData.RemoveNewedList( i_Category, i_Id ) )
            {
                m_bNewKnownDataDirty	= true;
            }
        }
        else
        {
            if( m_NewKnownData.AddNewedList( i_Category, i_Id ) )
            {
                m_bNewKnownDataDirty	= true;
            }
        }
    }



    //---------------------------------------------------------------------------
    // 指定した武器がNew状態であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsWeaponNew( long i_BelongingId )
    {
        return IsNew( CUserNewKnownData.ECategory.Weapon, i_BelongingId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定した衣装がNew状態であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsClothesNew( int i_DefId )
    {
        return IsNew( CUserNewKnownData.ECategory.Clothes, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定したメッセージがNew状態であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsChatMessageNew( int i_DefId )
    {
        return IsNew( CUserNewKnownData.ECategory.ChatMessage, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定したベースマップがNew状態であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsBaseMapNew( int i_DefId )
    {
        return IsNew( CUserNewKnownData.ECategory.BaseMap, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定データがNew状態かどうか
    //---------------------------------------------------------------------------
    //---
    bool			IsNew( CUserNewKnownData.ECategory i_Category, long i_Id, long i_InvalidId )
    {
        if(i_Id == i_InvalidId)
        {
            return false;
        }

        // Id 0 is answered as not new without consulting the stored data.
        return m_NewKnownData.IsNew( i_Category, i_Id );
    }



    //---------------------------------------------------------------------------
    // 武器を既知にする
    //---------------------------------------------------------------------------
    //---
    public void		SetWeaponKnown( int i_DefId )
    {
        SetKnown( CUserNewKnownData.ECategory.Weapon, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 衣装を既知にする
    //---------------------------------------------------------------------------
    //---
    public void		SetClothesKnown( int i_DefId )
    {
        SetKnown( CUserNewKnownData.ECategory.Clothes, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // メッセージを既知にする
    //---------------------------------------------------------------------------
    //---
    public void		SetChatMessageKnown( int i_DefId )
    {
        SetKnown( CUserNewKnownData.ECategory.ChatMessage, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // キャラクターを既知にする
    //---------------------------------------------------------------------------
    //---
    public void		SetCharacterKnown( int i_DefId )
    {
        SetKnown( CUserNewKnownData.ECategory.Character, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // ベースマップを既知にする
    //---------------------------------------------------------------------------
    //---
    public void		SetBaseMapKnown( int i_DefId )
    {
        SetKnown( CUserNewKnownData.ECategory.BaseMap, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 素材を既知にする
    //---------------------------------------------------------------------------
    //---
    public void		SetMaterialKnown( int i_DefId )
    {
        SetKnown( CUserNewKnownData.ECategory.Material, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // チップを既知にする
    //---------------------------------------------------------------------------
    //---
    public void		SetChipKnown( int i_DefId )
    {
        SetKnown( CUserNewKnownData.ECategory.Chip, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // ガチャチケットを既知にする
    //---------------------------------------------------------------------------
    //---
    public void		SetGachaTicketKnown( int i_DefId )
    {
        SetKnown( CUserNewKnownData.ECategory.GachaTicket, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // ブーストアイテムを既知にする
    //---------------------------------------------------------------------------
    //---
    public void		SetBoostItemKnown( int i_DefId )
    {
        SetKnown( CUserNewKnownData.ECategory.BoostItem, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定データを既知にする
    //---------------------------------------------------------------------------
    //---
    void			SetKnown( CUserNewKnownData.ECategory i_Category, int i_DefId, int i_InvalidId )
    {
        if(i_DefId == i_InvalidId)
        {
            return;
        }

        // ……既知状態にする
        if( m_NewKnownData.AddKnownList( i_Category, i_DefId ) )
        {
            m_bNewKnownDataDirty	= true;
        }
    }



    //---------------------------------------------------------------------------
    // 指定した武器が未知であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsWeaponUnknown( int i_DefId )
    {
        return IsUnknown( CUserNewKnownData.ECategory.Weapon, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定した衣装が未知であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsClothesUnknown( int i_DefId )
    {
        return IsUnknown( CUserNewKnownData.ECategory.Clothes, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定したメッセージが未知であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsChatMessageUnknown( int i_DefId )
    {
        return IsUnknown( CUserNewKnownData.ECategory.ChatMessage, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定したキャラクターが未知であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsCharacterUnknown( int i_DefId )
    {
        return IsUnknown( CUserNewKnownData.ECategory.Character, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定したベースマップが未知であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsBaseMapUnknown( int i_DefId )
    {
        return IsUnknown( CUserNewKnownData.ECategory.BaseMap, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定した素材が未知であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsMaterialUnknown( int i_DefId )
    {
        return IsUnknown( CUserNewKnownData.ECategory.Material, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定したチップが未知であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsChipUnknown( int i_DefId )
    {
        return IsUnknown( CUserNewKnownData.ECategory.Chip, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定したガチャチケットが未知であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsGachaTicketUnknown( int i_DefId )
    {
        return IsUnknown( CUserNewKnownData.ECategory.GachaTicket, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定したブーストアイテムが未知であるかどうか
    //---------------------------------------------------------------------------
    //---
    public bool		IsBoostItemUnknown( int i_DefId )
    {
        return IsUnknown( CUserNewKnownData.ECategory.BoostItem, i_DefId, 0 );
    }



    //---------------------------------------------------------------------------
    // 指定データが未知かどうか
    //---------------------------------------------------------------------------
    //---
    bool			IsUnknown( CUserNewKnownData.ECategory i_Category, int i_DefId, int i_InvalidId )
    {
        if(i_DefId == i_InvalidId)
        {
            return false;
        }

        // Unknown is the negation of known, except that id 0 is never reported as unknown.
        return (! m_NewKnownData.IsKnown( i_Category, i_DefId ));
    }



    //---------------------------------------------------------------------------
    // New状態と既知状態の情報を文字列に
    //---------------------------------------------------------------------------
    //---
    public string	MakeNewKnownDataString()
    {
        string		Result	= String.Empty;

        Result	+= m_NewKnownData.MakeSaveDataString();

        return Result;
    }



    //---------------------------------------------------------------------------
    // New状態と既知状態の情報をパースして準備
    //---------------------------------------------------------------------------
    //---
    public void		SetupNewKnownDataByString( string i_Str )
    {
        m_NewKnownData.Clear();
        m_NewKnownData.ParseSaveDataString( i_Str );
    }
    //===========================================================================
    // その他
    //===========================================================================
    #region // その他
    //----------------------------------------------
    //プロパティ取得子
    //----------------------------------------------
    #region // プロパティ取得子
    public int		GetReinforcedCharacterCount()
    {

        // Counts characters whose CheckReinforceState returns Reinforced.
        int Result = 0;
        foreach( var CharaData in m_CharaTable.Values )
        {
            if(
                CharaData.CheckReinforceState()
                    ==	EReinforceState.Reinforced )
            {
                ++Result;
            }
        }

        return Result;
    }


    //---------------------------------------------------------------------------
    // 最後に読んだストーリーを変更
    //---------------------------------------------------------------------------
    public void SetLastPlayStoryId(int storyId,EStoryType type)
    {
        // Writes the id under the key for its story type: the main key for Main and the character
        // key for every other type. It also writes the id under the general last-played key, then
        // calls PlayerPrefs.Save so the values are written to storage right away.
        if (type == EStoryType.Main)
        {
            PlayerPrefs.SetInt(LAST_STORY_ID_KEY, storyId);
        }
        else
        {
            PlayerPrefs.SetInt(LAST_CHARA_STORY_ID_KEY, storyId);
        }
        PlayerPrefs.SetInt(LAST_PLAY_ID_KEY,storyId);
        PlayerPrefs.Save();
    }

    //---------------------------------------------------------------------------
    // 最後に読んだストーリーを取得
    //---------------------------------------------------------------------------
    //---
    public int GetLastPlayStoryId(EStoryType type)
    {
        // Main and Character each read their own key. Any other type reads the general key, which
        // every SetLastPlayStoryId call updates, so it returns the last id stored for any type.
        // Missing keys read as 0.
        if (type == EStoryType.Main)
        {
            return PlayerPrefs.GetInt(LAST_STORY_ID_KEY,0);
        }
        else if(type == EStoryType.Character)
        {
            return PlayerPrefs.GetInt(LAST_CHARA_STORY_ID_KEY, 0);
        }
        return PlayerPrefs.GetInt(LAST_PLAY_ID_KEY, 0);
    }


    //---------------------------------------------------------------------------
    /// 次回起動時の宝箱オープンステート設定
    //---------------------------------------------------------------------------
    public void SetTreasureBoxOpen(bool inOpenFlg)
    {
        // Stored as 1 or 0 because PlayerPrefs has no bool type. EnableNowOpenTreasureBox treats
        // only 1 as open, and a missing key as closed.
        int setInt = 0;
        if (inOpenFlg == true)
        {
            setInt = 1;
        }

        PlayerPrefs.SetInt(OPEN_TREASURE_BOX, setInt );
        PlayerPrefs.Save();
    }

    //---------------------------------------------------------------------------
    /// 宝箱をオープンするかどうか
    //---------------------------------------------------------------------------
    public bool EnableNowOpenTreasureBox()
    {
        bool retFlg = (1==PlayerPrefs.GetInt(OPEN_TREASURE_BOX, 0));
        return retFlg;
    }

    public bool IsViewedFirst(ETutorialFirstView i_eFirstView)
    {
        // Tells whether a first-time tutorial view has been seen, and records it when it has not.
        // The two select-window views and TreasureBox always answer false and record nothing. When
        // the viewed list is not loaded (null), the view counts as seen. When the list is loaded
        // and lacks the id, the id is sent to CSaveDataManager.SetFirstTutoViewd and false is
        // returned; the local list is not changed here.
        if(i_eFirstView == ETutorialFirstView.TutorialSelectWin
                || i_eFirstView == ETutorialFirstView.TutorialSelectWin2
            || i_eFirstView == ETutorialFirstView.TreasureBox)
        {
            return false;
        }

        bool viewdFlg = false;
        int id = (int)i_eFirstView;
		if (ViewedTutorialPage != null) {
			viewdFlg = ViewedTutorialPage.Contains (id);
		} else {
			viewdFlg = true;
		}
        if (viewdFlg)
        {
            return true;
        }
		else
        {
			List<int> saveList = new List<int> ();
			saveList.Add (id);
            CMonoSingleton<CSaveDataManager>.Instance.SetFirstTutoViewd(saveList);
        }
        return false;
    }

    public bool IsViewedFirstCheckOnly(ETutorialFirstView i_eFirstView)
    {
        // Read-only variant that records nothing. It answers false for the two select-window views
        // and checks TreasureBox normally. A list that is not loaded counts as not viewed, the
        // opposite of what IsViewedFirst does.
        if(i_eFirstView == ETutorialFirstView.TutorialSelectWin
                || i_eFirstView == ETutorialFirstView.TutorialSelectWin2)
        {
            return false;
        }

        bool viewdFlg = false;
        int id = (int)i_eFirstView;
		if (ViewedTutorialPage != null) {
			viewdFlg = ViewedTutorialPage.Contains (id);
		}
        if (viewdFlg)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Filled only by ViewedListSync. The lists are null until its first run, then empty from the
    /// start of each run until the response replaces them.
    /// </summary>
    private List<int> ViewedCharaList;
    private List<int> ViewedStoryList;
    private List<int> ViewedTutorialPage;

    public bool IsCharacterViewd(int defId)
    {
        // A list that has not been loaded reads as not viewed.
        return (ViewedCharaList != null && ViewedCharaList.Contains(defId));
    }

    public bool IsStoryOpenViewd(int defId)
    {
        return (ViewedStoryList != null && ViewedStoryList.Contains(defId));
    }

	public IEnumerator ViewedListSync(List<int> addChara = null,List<int> addStory = null,List<int> addTutorial = null)
	{
		// Coroutine that sends the ids to add in each viewed category and replaces the local lists
		// with those in the response. The lists are set to new empty lists before the request, so
		// until the response arrives every viewed check sees nothing viewed, and IsViewedFirst may
		// record a view again. Null arguments are sent as empty lists.
		ViewedCharaList = new List<int> ();
		ViewedStoryList = new List<int> ();
		ViewedTutorialPage = new List<int> ();
		PBViewedList sendPb = new PBViewedList ();
		sendPb.AddViewedCharaList = new List<int> ();
		if (addChara != null) {
			sendPb.AddViewedCharaList = addChara;
		}
		sendPb.AddViewedStoryList = new List<int> ();
		if (addStory != null) {
			sendPb.AddViewedStoryList = addStory;
		}
		sendPb.AddViewedTutorialPage = new List<int> ();
		if (addTutorial != null) {
			sendPb.AddViewedTutorialPage = addTutorial;
		}
		// The success callback casts the response to PBViewedListResp and leaves a local list
		// empty when the response's list for it is null; the error callback only logs. The meaning
		// of the final 0.1f argument is defined by PBBaseHelper.requestCoroutine.
		yield return PBBaseHelper.requestCoroutine(sendPb,null,obj => {
			var resp = obj as PBViewedListResp;

			if(resp.ViewedCharaList != null)
			{
				this.ViewedCharaList = resp.ViewedCharaList;
			}
			if(resp.ViewedStoryList != null)
			{
				this.ViewedStoryList = resp.ViewedStoryList;
			}
			if(resp.ViewedTutorialPage != null)
			{
				this.ViewedTutorialPage = resp.ViewedTutorialPage;
			}

		} , 
         () => {
			Debug.LogError("Viewd List Error");
		},0.1f);
	}
    #endregion
    #endregion

}
