/// <summary>
/// レアリティ
/// </summary>
public enum ERarety
{
    /// <summary>
    /// None is zero, so the real rarities R1 to R6 run from 1 to 6.
    /// </summary>
    None,
    R1,
    R2,
    R3,
    R4,
    R5,
    R6
}
