/// <summary>
/// Shop node that is filled either from scroll data or from an item type and item id pair.
/// </summary>
public interface IUIShopProductNodeBase {
	void	SetData(CUIShopScrollData data);
	void	SetData(int itemType , int itemId);
}
