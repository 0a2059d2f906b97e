/// <summary>
/// 武器種別
/// 
/// タイプ決定　プレハブ決定　
/// </summary>
public enum EWeaponType
{
    /// <summary>
    /// Unknown is zero; the concrete types run from 1 to 8, and Etc is pinned to 100.
    /// </summary>
    Unknown = 0,

    AssaultRifle,
    Shotgun,
    Handgun,		// ハンドガン
    RocketLauncher,
    HandGrenade,
    GrenadeLauncher,
    SniperRifle,
    SubmachineGun,		// サブマシンガン

    Etc = 100,
}
