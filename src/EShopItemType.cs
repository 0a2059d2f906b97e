/// <summary>
/// ショップ
/// </summary>
public enum EShopItemType
{
    /// <summary>
    /// Values are explicit hex codes from 0x00 to 0x0A, so reordering the members does not change
    /// any of them.
    /// </summary>
    Unknown			= 0x00,
    Weapon			= 0x01,
    BaseMap			= 0x02,
    Clothes			= 0x03,
    BoostItem		= 0x04,
    LimitIncreaser	= 0x05,
    ChatMessage		= 0x06,
    ClanEmblem		= 0x07,
    GOLD			= 0x08,
    PASS			= 0x09,
    Character		= 0x0A,
}
