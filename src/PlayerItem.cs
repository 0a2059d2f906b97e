/// <summary>
/// PBPlayerItemResp.Item.ItemType values (the numbers of ERewardItemType)
/// </summary>
public enum PlayerItem
{
	BOOST		= ERewardItemType.BOOST,
	MATERIAL	= ERewardItemType.MATERIAL,
	RADIO		= ERewardItemType.RADIO,
	MAP			= ERewardItemType.MAP,
	WEAPON		= ERewardItemType.WEAPON,
	CLOTHES		= ERewardItemType.COSTUME,
	CHIP		= ERewardItemType.CHIP,
}
