/// <summary>
/// Stat set that also exposes separate story and VS sets of the same IUserInGameStatsDataOne shape.
/// </summary>
public interface IUserInGameStatsData : IUserInGameStatsDataOne
{
    IUserInGameStatsDataOne InGameStoryStats    { get; }
    IUserInGameStatsDataOne InGameVSStats       { get; }
}
