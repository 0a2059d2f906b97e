// The table's debug tools, as a developer plays them in the editor: DebugHome's canvas and menus, the debug battle
// menu's way back, the static canvas's debug objects and panel (the tools' own controls are in OutGameTools.cs).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void DebugTools()
		{
			// DebugHome: the canvas that SetupUI finds by name, with its four menus; each Goto of the game info and each
			// OnClick_ of the screen on a Button_ named for it, the toggles on their OnToggle_ handlers
			Scene("DebugHome", null, roots =>
			{
				var info = roots[0].GetComponent<CGameInfo_DebugHome>();
				var ui = roots[1].GetComponent<CUIDebugHome>();
				GameObject canvas = Blanks.Child(roots[1], "Canvas").gameObject;
				canvas.AddComponent<Canvas>();
				GameObject root = Blanks.Child(canvas, "Root").gameObject, test = Blanks.Child(canvas, "Test").gameObject;
				GameObject network = Blanks.Child(canvas, "Network").gameObject, adventure = Blanks.Child(canvas, "Adventure").gameObject;
				Button(root.transform, "Button_ReleaseSequence", info.GotoReleaseSequence);
				Button(root.transform, "Button_TestMenu", ui.ShowTestMenu);
				Button(root.transform, "Button_NetworkSetting", ui.OnClick_NetworkSetting);
				Button(root.transform, "Button_AdventureMenu", ui.ShowAdventureMenu);
				Button(root.transform, "Button_DebugBattle", ui.OnClick_DebugBattle);
				Button(root.transform, "Button_MapEditor", ui.OnClick_MapEditor);
				Button(root.transform, "Button_DeleteABCache", ui.OnClick_DeleteABCache);
				Button(root.transform, "Button_DeleteMapData", ui.OnClick_DeleteMapData);
				Button(root.transform, "Button_DeleteAllData", ui.OnClick_DeleteAllData);
				Blanks.Add<Slider>(root, "BGMVol/Slider");
				Blanks.Add<Slider>(root, "SEVol/Slider");
				Blanks.Add<Text>(root, "TextVer");
				Tick(root, "TglSkipTutorial", ui, "m_TglSkipTutorial", t => ui.OnToggle_SkipTutorial());
				Tick(root, "TglOverwriteData", ui, "m_TglOverwriteData", ui.OnToggle_NotOverwriteData);
				Tick(root, "TglTutorialPlay", null, null, ui.OnToggle_TutorialPlay);
				Tick(root, "TglNonStage", ui, "m_TglNonStage", ui.OnToggle_NonStage);
				Tick(root, "TglInfoPush", ui, "m_TglInfoPush", ui.OnToggle_PushSubscribe);
				foreach (var (name, go) in new[] { ("DebugBattleMenu", (UnityAction)info.GotoDebugBattleMenu), ("MapEditor", info.GotoMapEditor), ("MapTest", info.GotoMapTest),
					("Shop", info.GotoShop), ("Gacha", info.GotoGacha), ("ReceivingBox", info.GotoReceivingBox), ("CharaAnimCheck", info.GotoCharaAnimCheck),
					("SoundTest", info.GotoSoundTest), ("EvcCustomTest", info.GotoEvcCustomTest), ("CharaCustomMenuTest", info.GotoCharaCustomMenuTest),
					("ItemBoxMenuTest", info.GotoItemBoxMenuTest), ("WeaponUpgrade", info.GotoWeaponUpgrade), ("1092Test", info.Goto1092Test),
					("CharacterViewer", info.GotoCharacterViewer), ("Result", info.GotoResult), ("Migration", info.GotoMigration), ("ShopGold", info.GotoShopGold),
					("TreasureBox", info.GotoTreasureBox) })
					Button(test.transform, "Button_" + name, go);
				Button(test.transform, "Button_Back", ui.ShowRootMenu);
				// the result test's choices beside its button (nothing fills them)
				foreach (string field in new[] { "characterDropDown", "weaponDropDown", "winLoseDropDown" })
					Blanks.Set(info, field, Blanks.Add<Dropdown>(test, field));
				// the network settings: the subsystem's three toggles in a group, Photon on as the editor starts
				var group = network.AddComponent<ToggleGroup>();
				foreach (string sub in new[] { "Photon", "LegacyServer", "LegacyClient" })
					Blanks.Set(Tick(network, "Tgl" + sub, ui, "m_Tgl" + sub, ui.OnToggle_ChangeSubsystem, sub == "Photon"), "m_Group", group);
				Tick(network, "TglUseDonus", ui, "m_TglUseDonus", t => ui.OnToggle_UseDonuts());
				Tick(network, "TglUserDBAccess", ui, "m_TglUserDBAccess", t => ui.OnClick_DbgUserDBAccess());
				foreach (string field in new[] { "IPAddress", "PortNumber", "StartupDbgCmd", "ABURLPostfix" })
					Blanks.Set(ui, "m_Ipf" + field, Blanks.Add<InputField>(network, "Ipf" + field));
				Button(network.transform, "Button_NetworkBack", ui.OnClick_NetworkBack);
				// the adventure: the script dropdown that SetupUI fills, the start, the way back
				Blanks.Add<Dropdown>(adventure, "AdventureScript").captionText = Blanks.Add<Text>(adventure, "AdventureScript/Label");
				Button(adventure.transform, "Button_Adventure", info.GotoAdventure);
				Button(adventure.transform, "Button_Back", ui.ShowRootMenu);
			});
			// the static canvas's debug objects, which DebugHome's root menu shows: the debug panel's open button, the treasure
			// debug and the story select's debug; the panel itself, hidden until opened, with a button for each of its requests
			Prefab("Prefabs/Base/StaticCanvas", null, root =>
			{
				var canvas = root.GetComponent<CUIStaticCanvas>();
				var panel = Blanks.Add<StaticDebugPanel>(root, "DebugPanel");
				panel.gameObject.SetActive(false);
				canvas.DebugPanel = panel;
				// the prefab's copy calls its own objects: the inspector's (persistent) calls
				var open = Blanks.Add<Button>(root, "DebugButton");
				open.onClick.AddPersistentCall(panel, "OpenDebugPanel");
				open.onClick.AddPersistentCall(panel.gameObject, "SetActive", true);
				var pb = Blanks.Add<DebugPb>(root, "TreasureDebug");
				Wire(root, "TreasureDebug", "OnClickTreasureDebug");
				Blanks.Set(canvas, "DebugObjects", new System.Collections.Generic.List<GameObject> { open.gameObject, pb.gameObject, Blanks.Add<CDebugStorySelect>(root, "DebugStorySelect").gameObject });
				foreach (var (name, method) in new[] { ("CloseDebugPanel", "CloseDebugPanel"), ("StoryClear", "OnClickStoryClear"), ("Recover", "OnClickRecover"), ("TreasureGet", "TreasureGet"),
					("GoldGetButton", "GoldGetButton"), ("MedalGetButton", "MedalGetButton"), ("GetAllWeapon", "GetAllWeapon"), ("GetAllClothes", "GetAllClothes"),
					("GetAllChara", "GetAllChara"), ("GetChipMaterial", "GetChipMaterial"), ("GetBoostItem", "GetBoostItem") })
					Wire(panel.gameObject, name, method);
			});
			Scene("DebugBattleMenu", null, roots => Button(roots[1].transform, "Button_DebugHome", roots[0].GetComponent<CGameInfo_DebugBattleMenu>().GotoDebugHome));
		}

		// a toggle at path (on as the scene starts it), on the screen's field (where it has one), its changes to handler
		static Toggle Tick(GameObject parent, string path, Component ui, string field, Action<Toggle> handler, bool on = false)
		{
			var t = Blanks.Add<Toggle>(parent, path);
			t.isOn = on;
			if (field != null) Blanks.Set(ui, field, t);
			t.onValueChanged.AddListener(_ => handler(t));
			return t;
		}
	}
}
