/// <summary>
/// Scroll item view fixed to the SniperRifle weapon type by its constructor.
/// </summary>
public class CUI_NCC_SelectWeaponScrollExItemView_SniperRifle
    : CUI_NCC_SelectWeaponScrollExItemView
{
	/// <summary>初期化.</summary>
	public CUI_NCC_SelectWeaponScrollExItemView_SniperRifle() :
		base(EWeaponType.SniperRifle)
	{
	}
}
