/// <summary>
/// 部屋状態
/// </summary>
public enum ERoomStatus
{
    /// <summary>
    /// The values are explicit, so reordering the members keeps them stable.
    /// </summary>
    INIT  = 0,
    CLOSE = 1,
    OPEN  = 2,
    INGAME = 3,
    EXIT = 4,
};
