// The upgrade room's windows beyond the tool screens' entries: the decompose window that the room loads by path,
// the item rows that the result windows copy, the character upgrade's material column.
using UnityEngine;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameUpgrade()
		{
			Prefab("Prefabs/UI/OutGame/WeaponDecomposeWindowNew", new[] { "WeaponDecomposeWindow" }, root => root.AddComponent<RectTransform>());
			// the result windows copy a row that shows the item's icon
			Blanks.Shape<CUIWeaponDecomposeWin>(w => Blanks.Set(w, "m_ItemBase", DecomposeNode(w.gameObject)));
			Blanks.Shape<TreasureOpenResultWin>(w => Blanks.Set(w, "m_ItemBase", DecomposeNode(w.gameObject)));
			// the detail window holds a material column for each shipped chip, and its level-up animation hidden
			Scene("CharacterUpgrade", null, roots =>
			{
				var detail = Blanks.Add<CUICharacterUpgradeDetailWindow>(roots[1], "DetailWindow");
				Blanks.Set(roots[1].GetComponent<CUICharacterUpgradeManager>(), "DetailWindow", detail);
				detail.GetMaterialList().Add(Blanks.Add<CharaUpGradeItemColum>(detail.gameObject, "Chip"));
				var levelUp = Blanks.Add<CUICharacterLevelUpAnimation>(detail.gameObject, "CharacterLevelUpAnimation");
				Blanks.Set(detail, "m_CharacterLevelUpAnimation", levelUp);
				levelUp.gameObject.SetActive(false);
			});
		}

		static RectTransform DecomposeNode(GameObject parent)
		{
			var node = Blanks.Add<CUIWeaponDecomposeNode>(parent, "ItemBase");
			Blanks.Set(node, "icon", node.gameObject.AddComponent<UnityEngine.UI.Image>());
			return (RectTransform)node.transform;
		}
	}
}
