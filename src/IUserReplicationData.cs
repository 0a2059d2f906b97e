using System.Collections.Generic;

/// <summary>
/// Replicated per-user data for a match. It covers online state, user id, team id and index, map
/// owner, team leader and bot flags, and a second bot user id. It also carries user state, profile
/// fields, spawn and equipment data, and a base map. Result fields follow: win and loss totals, a
/// reward list, treasure drops, weapon slot outcomes, a result status, a battle ranking and two
/// boost item id lists.
/// </summary>
public interface IUserReplicationData
{
    bool IsOnline                                                       { get; }
    SUserId UserId                                                      { get; }
    /// <summary>
    /// TeamId and TeamPlayerIndex are separate integers, one for the team and one for the position
    /// within it.
    /// </summary>
    int TeamId                                                          { get; }
    int TeamPlayerIndex                                                 { get; }
    bool IsMapOwner                                                     { get; }
    bool IsTeamLeader                                                   { get; }
    bool IsBot                                                          { get; } // this user is ai
    /// <summary>
    /// A second SUserId, separate from UserId above.
    /// </summary>
    SUserId BotUserDataUserId                                           { get; }

    // State
    EUserState UserState                                                { get; }
    /// <summary>
    /// A plain flag kept alongside the EUserState enum.
    /// </summary>
    bool IsInMatchingRoom                                               { get; }

    // PlayerInfo
    string UserName                                                     { get; }
    int UserLevel                                                       { get; }
    /// <summary>
    /// Rate is a float, unlike the integer level.
    /// </summary>
    float UserRate                                                      { get; }
    bool IsJoinClan                                                     { get; }


    // InstantiateData
    IPlayerPawnInstData InstantiateData                                 { get; }

    // InGameData
    IPlayerPawnEquipmentData EquipmentData                              { get; }
    /// <summary>
    /// Base map id as a plain int on the user, apart from the team-keyed lookup on the game data.
    /// </summary>
    int BaseMapId                                                       { get; }

    // Result_FacilityData
    int TotalWinCount                                                   { get; }
    /// <summary>
    /// Wins and losses have totals here, with no draw counterpart.
    /// </summary>
    int TotalLoseCount                                                  { get; }

    // Result
    System.Collections.Generic.List<CReward> RewardList                 { get; }

    // Result_TreasureBoxData
    System.Collections.Generic.List< CUserReplicationData.TreasureDropResult > TreasureBoxes    { get; }

    // Result_WeaponStatusData
    bool GetSlotAfterData(CPlayerPawn.EWeaponSlot i_Slot, out float o_AfterFatigue, out bool o_AfterCrash, out float o_BeforFatigue);
    /// <summary>
    /// Object form of the slot result, keyed like GetSlotAfterData. GetSlotAfterData instead
    /// returns a bool and fills after fatigue, after crash and before fatigue through out
    /// parameters.
    /// </summary>
    CUserReplicationData.WeaponSlotInfo GetSlotAfterDataInfo(CPlayerPawn.EWeaponSlot i_Slot);

    /// <summary>
    /// A nested CUserReplicationData type that holds the result status.
    /// </summary>
    CUserReplicationData.ResultSetStatus ResultStatus                   { get; }

    // Result_ExpData
    int BattleRanking                                                   { get; }
    
    // ResultComputationResult
    System.Collections.Generic.List<int> UsedBoostItems                 { get; }       // ユーザーが戦闘中に使用したブーストアイテム
    System.Collections.Generic.List<int> CarriedBoostItems              { get; }       // ユーザーがマッチング前に選択したブーストアイテム
}
