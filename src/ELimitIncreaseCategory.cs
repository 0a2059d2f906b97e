/// <summary>
/// 上限解放アイテムの種類
/// </summary>
public enum ELimitIncreaseCategory
{
	WeaponCount = 0,
	ClothesCount,
	WeaponSlot,
	BaseMapCount,
}
