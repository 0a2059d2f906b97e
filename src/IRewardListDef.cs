/// <summary>
/// Database definition holding rewards of a type constrained to IReward, read by index alongside
/// RewardCount.
/// </summary>
public interface IRewardListDef<IRewardClass> : CDataBase.IDataBaseDef where IRewardClass : IReward
{
    int RewardCount { get; }
    IRewardClass GetReward(int i_Index);
}
