// The upgrade room's character upgrade window that the room loads by path: the character list with its row template
// (a row's button passes the row to OnClickUpgradeButton), the hidden detail window with a material column for each
// shipped chip (in the defs' order), its decide and return buttons, the confirm dialogue's OK and cancel, the level's parameter panel, and the level-up animation hidden.
// The character custom over home: the header's back button and the state that the custom's sub-buttons push.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameCharacterUpgrade()
		{
			Prefab("Prefabs/UI/OutGame/CharacterUpgradeWindow", new[] { "CUICharacterUpgradeManager" }, root =>
			{
				root.AddComponent<RectTransform>();
				var manager = root.GetComponent<CUICharacterUpgradeManager>();
				var select = Blanks.Add<CharacterUpGradeSelectWindow>(root, "CharacterList");
				Blanks.Set(manager, "CharacterList", select);
				var list = Blanks.Add<CUICharacterUpgradeScrollController>(ScrollView(select.gameObject, "List"), "Content");
				var row = Blanks.Add<CUICharacterUpgradeScrollNode>(list.gameObject, "Item");
				Blanks.Set(row, "m_UpgradeButton", Wire(row.gameObject, "UpgradeButton", "OnClickUpgradeButton", row));
				Blanks.Fill(row.gameObject);
				list.GetComponent<InfiniteScroll>().itemBase = (RectTransform)row.transform;
				var detail = Blanks.Add<CUICharacterUpgradeDetailWindow>(root, "DetailWindow");
				Blanks.Set(manager, "DetailWindow", detail);
				Blanks.Set(detail, "UpGradeManager", manager);
				Blanks.Set(detail, "m_DecideButton", Wire(Blanks.Add<TemplateButtonController>(detail.gameObject, "DecideButton"), "OpenResultWindow"));
				Wire(detail.gameObject, "ReturnButton", "OnClickReturnButton");
				foreach (string chip in new[] { "Chip", "PresetChip" })
				{
					var column = Blanks.Add<CharaUpGradeItemColum>(detail.gameObject, chip);
					Blanks.Set(column, "Manager", detail);
					Blanks.Set(column, "AddButton", Blanks.Add<TemplateButtonController>(column.gameObject, "AddButton"));
					Blanks.Set(column, "DecButton", Blanks.Add<TemplateButtonController>(column.gameObject, "DecButton"));
					detail.GetMaterialList().Add(column);
				}
				var levelUp = Blanks.Add<CUICharacterLevelUpAnimation>(detail.gameObject, "CharacterLevelUpAnimation");
				Blanks.Set(detail, "m_CharacterLevelUpAnimation", levelUp);
				levelUp.gameObject.SetActive(false);
				// one confirm window, which the detail window opens and the manager closes
				var reinforce = Blanks.Add<CharaReinforceWindow>(detail.gameObject, "ReinforceWindow");
				Blanks.Set(detail, "ResultWindow", reinforce);
				Blanks.Set(manager, "ReinforceWindow", reinforce);
				// its panel of the level's parameters with a title for each shipped character
				var result = Blanks.Add<CharaUpGradeResultWindow>(reinforce.gameObject, "ResultWindow");
				Blanks.Set(reinforce, "ResultWindow", result);
				var headers = new System.Collections.Generic.List<CharacterDetailsHeader>();
				foreach (string name in new[] { "Tohka", "Yuzuki" })
					headers.Add(new CharacterDetailsHeader { CharacterName = name, CharacterNameObject = Blanks.Child(result.gameObject, "Header" + name).gameObject });
				Blanks.Set(result, "detailHeaderList", headers);
				var dialogue = Blanks.Child(reinforce.gameObject, "ConfirmWindow/Dialogue").gameObject;
				Wire(dialogue, "OkButton", "OnClickDecideButton");
				Wire(dialogue, "CancelButton", "OnClickCancelButton");
				detail.gameObject.SetActive(false);
			});
			// home's header: its back button runs the back stack
			Blanks.Shape<HeaderTitle>(h => Blanks.Set(h, "m_BackButton", Wire(h.gameObject, "BackButton", "OnClickBackButton")));
			// the custom's sub-buttons (the weapon slots, clothes, chat, character) push home's state with the home button,
			// which the custom's back() pops when the window closes
			Scene("CharacterCustom", null, roots =>
			{
				foreach (string path in new[] { "SelectClothes", "SelectChat", "SelectCharacter", "WeaponPage/Item0/SlotButton", "WeaponPage/Item1/SlotButton", "WeaponPage/Item2/SlotButton", "WeaponPage/Item3/SlotButton" })
				{
					var state = new HomeSceneState();
					state.SetShowComponentList(HomeSceneComponent.HeaderTitle);
					state.SetShowComponentList(HomeSceneComponent.HomeButton);
					Blanks.Set(Blanks.Add<Button>(roots[0], path).gameObject.AddComponent<HomeSceneUIStatusButton>(), "_state", state);
				}
			});
		}
	}
}
