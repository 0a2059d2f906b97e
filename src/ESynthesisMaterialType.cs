/// <summary>
/// 錬成素材の種別
/// </summary>
public enum ESynthesisMaterialType
{
    /// <summary>
    /// Unknown is zero; the real types start at 1.
    /// </summary>
    Unknown = 0,
    Material,
    Weapon,
    FieldObject
}
