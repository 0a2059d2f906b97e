/// <summary>
/// Weapon condition: Normal is zero and the default, and Broken is one.
/// </summary>
public enum EWeaponState
{
    Normal = 0,
    Broken,
}
