/// <summary>
/// Unsigned counters for activity outside matches: free gacha plays, clan board posts, weapon
/// repairs and upgrades, coop joins with other players, clan calls sent and joined, and online
/// opens.
/// </summary>
public interface IUserOutGameStatsData
{
    uint PlayFreeGachaCount             { get; }
    uint PostClanBoardCount             { get; }

    uint WeaponRepairCount              { get; }
    uint WeaponUpgradeCount             { get; }

    uint OtherPlayerCoopJoinCount       { get; }
    uint ClanCallSendCount              { get; }
    uint ClanCallJoinCount              { get; }

    uint OnlineOpenCount                { get; }
}
