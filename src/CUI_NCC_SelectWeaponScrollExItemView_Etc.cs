/// <summary>
/// Scroll item view fixed to weapon type Etc by its constructor.
/// </summary>
public class CUI_NCC_SelectWeaponScrollExItemView_Etc
    : CUI_NCC_SelectWeaponScrollExItemView
{
	/// <summary>初期化.</summary>
	public CUI_NCC_SelectWeaponScrollExItemView_Etc() :
		base(EWeaponType.Etc)
	{
	}
}
