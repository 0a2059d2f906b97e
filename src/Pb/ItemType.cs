namespace Pb
{
	/// <summary>
	/// Item kinds as the server numbers them: the numbers of ERewardItemType, which
	/// EReceiveBoxItemType mirrors.
	/// </summary>
	public enum ItemType
	{
		ITEM_TYPE_BOOST = 0,
		ITEM_TYPE_MATERIAL = 1,
		ITEM_TYPE_RADIO = 2,
		ITEM_TYPE_MAP = 3,
		ITEM_TYPE_WEAPON = 4,
		ITEM_TYPE_COSTUME = 5,
		ITEM_TYPE_MEDAL = 6,
		ITEM_TYPE_GIFT_GOLD = 7,
		ITEM_TYPE_GACHA_TICKET = 8,
		ITEM_TYPE_EXP = 9,
		ITEM_TYPE_CHIP = 10,
		ITEM_TYPE_CHARACTER = 98,
		ITEM_TYPE_PAID_GOLD = 99,
		ITEM_TYPE_NONE = 100,
	}
}
