/// <summary>
/// 所持アイテムの種別 (値は報酬アイテム種別ERewardItemTypeと同じ)
/// </summary>
public enum EItemType
{
	InGameBooster	= ERewardItemType.BOOST,
	BaseMap			= ERewardItemType.MAP,
}
