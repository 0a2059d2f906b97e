/// <summary>
/// 受け取り箱種別
/// </summary>
public enum EReceiveBoxItemType
{
    /// <summary>
    /// Each member except Character takes its number from ERewardItemType, so an int cast between
    /// the two enums keeps the same item kind.
    /// </summary>
    BOOST = (int)ERewardItemType.BOOST,
    MATERIAL = (int)ERewardItemType.MATERIAL,
    RADIO = (int)ERewardItemType.RADIO,
    MAP = (int)ERewardItemType.MAP,
    WEAPON = (int)ERewardItemType.WEAPON,
    COSTUME = (int)ERewardItemType.COSTUME,
    MEDAL = (int)ERewardItemType.MEDAL,
    GIFT_GOLD = (int)ERewardItemType.GIFT_GOLD,
    GACHA_TICKET = (int)ERewardItemType.GACHA_TICKET,
    EXP = (int)ERewardItemType.EXP,
    CHIP = (int)ERewardItemType.CHIP,
    /// <summary>
    /// Written as the literal 98, which equals ERewardItemType.CHARACTER, so the two stay aligned
    /// only while that value is 98.
    /// </summary>
    Character = 98,
    PAID_GOLD = (int)ERewardItemType.PAID_GOLD,
    Unknown = (int)ERewardItemType.Unknown,
}
