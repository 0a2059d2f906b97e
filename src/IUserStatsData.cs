/// <summary>
/// Three daily mission ids, plus total and daily stat sets, each split into in-game and out-game
/// parts.
/// </summary>
public interface IUserStatsData
{
    int DailyMissionId0                 { get; }
    int DailyMissionId1                 { get; }
    int DailyMissionId2                 { get; }

    IUserInGameStatsData TotalInGameStats   { get; }
    IUserOutGameStatsData TotalOutGameStats { get; }
    IUserInGameStatsData DailyInGameStats   { get; }
    IUserOutGameStatsData DailyOutGameStats { get; }
}
