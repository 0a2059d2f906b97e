/// <summary>
/// One reward: item type, item id and count.
/// </summary>
public interface IReward
{
    ERewardItemType ItemType    { get; }
    int ItemId                  { get; }
    int Count                   { get; }

}
