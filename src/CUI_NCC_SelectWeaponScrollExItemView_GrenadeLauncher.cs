/// <summary>
/// Scroll item view fixed to the GrenadeLauncher weapon type by its constructor.
/// </summary>
public class CUI_NCC_SelectWeaponScrollExItemView_GrenadeLauncher
    : CUI_NCC_SelectWeaponScrollExItemView
{
	/// <summary>初期化.</summary>
	public CUI_NCC_SelectWeaponScrollExItemView_GrenadeLauncher() :
		base(EWeaponType.GrenadeLauncher)
	{
	}
}
