/// <summary>
/// ショップの衣装ページ
/// </summary>
public class CUIShopColumnClothes : AUIShopColumnBase
{
	/// <summary>
	/// 衣装ページの絞り込み部位
	/// </summary>
	public enum ShopClothePosition
	{
		Tops = 0,
		Bottoms,
		Set,
		Accessory,
	}
}
