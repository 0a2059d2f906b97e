/// <summary>
/// Adds matching-room state, a readiness flag, a field id and two per-team vote count arrays to the
/// replication data.
/// </summary>
public interface IGRD_MatchingRoom : IGameReplicationData
{
    bool IsReadyToStart { get; }
    EMatchingRoomState MatchingRoomState { get; }
    EGameFieldType GetGameFieldId { get; }
    int[] VoteMapCountTeam0 { get; }
    int[] VoteMapCountTeam1 { get; }
}
