/// <summary>
/// One item entry: item type, item id and count.
/// </summary>
public interface IReceiveBoxItem
{
    EReceiveBoxItemType ItemType { get; }
    int ItemId { get; }
    int Count { get; }
}
