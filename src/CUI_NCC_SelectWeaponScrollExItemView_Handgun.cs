/// <summary>
/// Scroll item view fixed to weapon type Handgun by its constructor.
/// </summary>
public class CUI_NCC_SelectWeaponScrollExItemView_Handgun
    : CUI_NCC_SelectWeaponScrollExItemView
{
	/// <summary>初期化.</summary>
	public CUI_NCC_SelectWeaponScrollExItemView_Handgun() :
		base(EWeaponType.Handgun)
	{
	}
}
