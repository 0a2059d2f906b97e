/// <summary>
/// Pairs a mission reward id with one IReward.
/// </summary>
public interface IMissionRewardDef
{
    int Id              { get; }

    IReward Reward { get; }

}
