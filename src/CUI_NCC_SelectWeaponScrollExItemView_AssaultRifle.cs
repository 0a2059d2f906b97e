/// <summary>
/// Scroll item view fixed to the AssaultRifle weapon type by its constructor.
/// </summary>
public class CUI_NCC_SelectWeaponScrollExItemView_AssaultRifle
    : CUI_NCC_SelectWeaponScrollExItemView
{
	/// <summary>初期化.</summary>
	public CUI_NCC_SelectWeaponScrollExItemView_AssaultRifle() :
		base(EWeaponType.AssaultRifle)
	{
	}
}
