// The item box's rows as its scene wires them: a weapon plate's sell button opens the weapon page's sell window.
namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameItemBox()
		{
			// a weapon plate's sell button passes the plate to the page above it that sells (the item box's weapon page)
			Blanks.Shape<CUI_NCC_WeaponItem>(p => Blanks.SetIfNull(p, "m_SellActiveButton", Wire(p.gameObject, "SellActiveButton", "OnClick_OpenSellWindow", p)));
		}
	}
}
