/// <summary>
/// Scroll item view fixed to the RocketLauncher weapon type by its constructor.
/// </summary>
public class CUI_NCC_SelectWeaponScrollExItemView_RocketLauncher
    : CUI_NCC_SelectWeaponScrollExItemView
{
	/// <summary>初期化.</summary>
	public CUI_NCC_SelectWeaponScrollExItemView_RocketLauncher() :
		base(EWeaponType.RocketLauncher)
	{
	}
}
