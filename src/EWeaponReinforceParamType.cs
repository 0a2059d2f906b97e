/// <summary>
/// Weapon parameters that a reinforcement can change; None, the first member, is the zero default.
/// </summary>
public enum EWeaponReinforceParamType
{
    None,
    FireInterval,
    MuzzleBlur,
    DamageToHuman,
    DamageToMaterial,
    DamageAreaMaxRange,
    MaxMagazineAmmoCount,
    MaxSpareAmmoCount,
    MaxBalisticAngle,
    MinBalisticAngle,
    MaxRange
}
