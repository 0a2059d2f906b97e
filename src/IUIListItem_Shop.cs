public interface IUIListItem_Shop
{
    IShopItemDef ShopItemDef { get; }

    // set shop info to shop item
    void SetupContents( IShopItemDef i_ItemDef );
}
