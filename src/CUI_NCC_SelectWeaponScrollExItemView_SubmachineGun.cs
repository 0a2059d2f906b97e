/// <summary>
/// Scroll item view fixed to the SubmachineGun weapon type by its constructor.
/// </summary>
public class CUI_NCC_SelectWeaponScrollExItemView_SubmachineGun
    : CUI_NCC_SelectWeaponScrollExItemView
{
	/// <summary>初期化.</summary>
	public CUI_NCC_SelectWeaponScrollExItemView_SubmachineGun() :
		base(EWeaponType.SubmachineGun)
	{
	}
}
