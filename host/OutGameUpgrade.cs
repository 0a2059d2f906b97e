// The upgrade room's windows beyond the tool screens' entries: the decompose window that the room loads by path,
// the item rows that the result windows copy, the character upgrade's material column, the room's weapon upgrade
// button and back button, the weapon upgrade's material column and result rows, and home's repaired weapons' list.
using UnityEngine;
using UnityEngine.UI;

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
			Scene("UpgradeRoom", null, roots =>
			{
				var room = roots[1].GetComponent<CUIUpgradeRoom>();
				Blanks.Add<Button>(roots[1], "WeaponUpgrade").onClick.AddListener(room.OnClickWeaponUpGrade);
				Wire(roots[1], "BackButton", "OnClicKBackButton");
			});
			// the repaired weapons' list that home opens: its rows and its finish button
			Prefab("Prefabs/UI/OutGame/WeaponListWindow", new[] { "WeaponListWindow" }, root =>
			{
				root.AddComponent<RectTransform>();
				Blanks.Set(root.GetComponent<WeaponListWindow>(), "dataListController", RowList<SelectWeaponListController, SelectWeaponListNode>(root, null));
				Wire(root, "RepairFinshButton", "OnClickRepairFinshButton");
			});
			// the status view's nine parameter columns, each with its rise mark in a row
			Blanks.Shape<WeaponReinforceStatusParam>(v =>
			{
				var columns = (System.Collections.Generic.List<WeaponReinforceStatusParam.ReinForceColum>)Blanks.Field(typeof(WeaponReinforceStatusParam), "ColumList").GetValue(v);
				for (int i = 0; i < 9; i++)
				{
					var row = Blanks.Child(v.gameObject, "Column" + i).gameObject;
					columns.Add(new WeaponReinforceStatusParam.ReinForceColum { m_Text = Blanks.Add<Text>(row, "Text"), m_UpView = Blanks.Child(row, "Up").gameObject });
				}
			});
			// the room's weapon upgrade window: the icon pool, the upgrade screen with a column for the shipped rifle material
			// and the result window's nine parameter rows
			Prefab("Prefabs/UI/OutGame/WeaponUpgradeWindow", new[] { "CUITutorialWeapnUpgrade" }, root =>
			{
				root.AddComponent<RectTransform>();
				Blanks.Add<IconPool>(root, "IconPool");
				var screen = Blanks.Add<CUIWeaponUpgrade>(root, "WeaponUpgrade");
				Blanks.Set(root.GetComponent<CUITutorialWeapnUpgrade>(), "m_WeaponUpgradeWindow", screen);
				// one weapon list, which the window and the screen share, and which opens the screen
				var list = Blanks.Add<WeaponUpGradeList>(root, "WeaponUpGradeList");
				Blanks.Set(list, "mUpGradeMenue", screen);
				Blanks.Set(root.GetComponent<CUITutorialWeapnUpgrade>(), "m_WeaponUpGradeList", list);
				// the reinforce button sits in the status panel that a picked weapon shows
				var status = Blanks.Add<SelectWeaponStatusPanel>(root, "WeaponStatusPanel");
				Blanks.Set(root.GetComponent<CUITutorialWeapnUpgrade>(), "m_WeaponStatusPanel", status);
				Blanks.Set(root.GetComponent<CUITutorialWeapnUpgrade>(), "m_ReinforceButton", Blanks.Add<Button>(status.gameObject, "ReinforceButton"));
				Blanks.Set(screen, "m_WeaponUpgradeList", list);
				Blanks.Set(screen, "m_DecideButton", Wire(Blanks.Add<TemplateButtonController>(screen.gameObject, "DecideButton"), "OnClick_DecideButton"));
				Blanks.Add<Button>(screen.gameObject, "ReturnButton").onClick.AddPersistentCall(screen, "OnClick_ReturnButton", true);
				var column = Blanks.Add<WeaponMaterialColumn>(screen.gameObject, "MaterialColumn");
				Blanks.Set(column, "Manager", screen);
				Blanks.Set(column, "AddButton", Blanks.Add<TemplateButtonController>(column.gameObject, "AddButton"));
				Blanks.Set(column, "DecButton", Blanks.Add<TemplateButtonController>(column.gameObject, "DecButton"));
				((System.Collections.Generic.List<WeaponMaterialColumn>)Blanks.Field(typeof(CUIWeaponUpgrade), "m_MaterialColumList").GetValue(screen)).Add(column);
				var result = Blanks.Add<WeaponReinforceResultWindow>(screen.gameObject, "ReinforceCompleteWin");
				Blanks.Set(screen, "m_ReinforceCompleteWin", result);
				var rows = (System.Collections.Generic.List<WeaponReinforceResultWindow.Add_Param_ResultObject>)Blanks.Field(typeof(WeaponReinforceResultWindow), "m_ParamObjList").GetValue(result);
				for (int i = 0; i < 9; i++)
				{
					var row = Blanks.Child(result.gameObject, "Param" + i).gameObject;
					rows.Add(new WeaponReinforceResultWindow.Add_Param_ResultObject { m_Value = Blanks.Add<Text>(row, "Value"), m_ResultValue = Blanks.Add<Text>(row, "ResultValue"),
						m_PlusObj = Blanks.Child(row, "Plus").gameObject, m_DecObj = Blanks.Child(row, "Dec").gameObject });
				}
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
