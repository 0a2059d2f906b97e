/// <summary>
/// Ammo handling: magazine and spare counts with their maxima, a supply interval, a reset, adding
/// spare ammo, a reload check, a reload that returns an int, and popping a requested count from the
/// magazine.
/// </summary>
public interface IUseAmmoWeapon
{
    int MagazineAmmoCount { get; }
    int SpareAmmoCount { get; }
    int MaxMagazineAmmoCount { get; }
    int MaxSpareAmmoCount { get; }

    float SupplyInterval { get; }

    void ResetAmmo();
    void AddSpareAmmo(int i_Count);

    bool CanReloadAmmo();
    int ReloadAmmo();

    int PopAmmoFromMagazine(int i_Count);
}
