/// <summary>
/// Scroll item view fixed to weapon type Shotgun by its constructor.
/// </summary>
public class CUI_NCC_SelectWeaponScrollExItemView_Shotgun
    : CUI_NCC_SelectWeaponScrollExItemView
{
	/// <summary>初期化.</summary>
	public CUI_NCC_SelectWeaponScrollExItemView_Shotgun() :
		base(EWeaponType.Shotgun)
	{
	}
}
