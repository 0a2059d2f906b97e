/// <summary>
/// One shop element: item type, item id and count.
/// </summary>
public interface IShopItemElement
{
    EShopItemType ItemType  { get; }
    int ItemId              { get; }
    int Count               { get; }
}
