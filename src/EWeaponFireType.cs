/// <summary>
/// 武器の射撃種別
/// </summary>
public enum EWeaponFireType
{
    /// <summary>
    /// Once is zero, the default fire type.
    /// </summary>
    Once,       // 単発
    SemiAuto,   // 三点
    FullAuto,   // フルオート
}
