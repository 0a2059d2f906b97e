using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	// The tool screens as the host's table holds them: each opens from DebugHome with no exception and goes back
	public class ToolScreensTests : EngineTest
	{
		// DebugHome played as the program plays it (`FRAMES DebugHome`), then a target of its test menu opened by its button
		static List<string> Tool(string button, string scene)
		{
			var faults = new List<string>();
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception) faults.Add(Active + ": " + msg); };
			Host.SceneTable.Register();
			Host.SceneTable.Start("DebugHome");
			RunUntil(() => AGameInfo.Current is CGameInfo_DebugHome h && h.IsMatchInProgress, 1800);
			if (button == null) return faults;
			Press("Button_TestMenu");
			Press(button);
			RunUntil(() => Active == scene && AGameInfo.Current != null && AGameInfo.Current.IsMatchInProgress, 1800);
			return faults;
		}

		static void BackToDebugHome(string button)
		{
			Press(button);
			RunUntil(() => Active == "DebugHome", 1800);
		}

		[Fact]
		public void CharacterViewer_OpensFromDebugHome_AndItsBackButtonReturns()
		{
			using var server = new LocalGameServer(true);
			var faults = Tool("Button_CharacterViewer", "characterView");
			BackToDebugHome("BackButton");
			Assert.Empty(faults);
		}

		// a character row picked by its index loads its character; the exit goes back
		[Fact]
		public void EvcCustomTest_APickedCharacterRowLoadsIt_AndExitGoesToDebugHome()
		{
			using var server = new LocalGameServer(true);
			var faults = Tool("Button_EvcCustomTest", "EvcCustomTest");
			Press("CharacterChange");
			Press("UICharacterList/ListRoot/Item(Clone)/Button#2");
			RunUntil(() => Get<int>(AGameInfo.Current, "m_iLastCharaId") > 0 && Object.FindObjectOfType<CEventPlayerPawn>() != null);
			BackToDebugHome("Exit");
			Assert.Empty(faults);
		}

		// DebugHome's network settings typed there are kept in the save data, and shown again after a relaunch
		[Fact]
		public void DebugHome_TheTypedNetworkSettingsAreKept_AndShownAgainAfterARelaunch()
		{
			using var server = new LocalGameServer(true);
			var faults = Tool(null, null);
			Press("Button_NetworkSetting");
			Press("TglLegacyClient");
			// the address is typed once the game server's own (donuts) is unticked
			Press("TglUseDonus");
			Line("type IpfIPAddress 10.1.2.3");
			Press("Button_NetworkBack");
			Assert.Equal("10.1.2.3", CSaveDataManager.Instance.DbgIPAddress);
			Assert.Empty(faults);

			// a new process on the same data folder
			EngineHost.Reset();
			faults = Tool(null, null);
			Press("Button_NetworkSetting");
			Assert.EndsWith("(was on)", Host.Presses.Handle("press TglLegacyClient"));
			Assert.EndsWith("(was 10.1.2.3)", Host.Presses.Handle("type IpfIPAddress 10.1.2.4"));
			Assert.Empty(faults);
		}

		// the static canvas's debug panel opens from DebugHome's root menu and sends its gold grant
		[Fact]
		public void DebugPanel_OpensFromDebugHome_AndSendsItsGoldGrant()
		{
			using var server = new LocalGameServer(true);
			Tool(null, null);
			Press("DebugButton");
			Press("GoldGetButton");
			RunUntil(() => Commands(server).Contains(new Pb.PBDebug().CmdNo));
		}

		// the map editor with the shipped settings: a part placed at the screen's centre is saved with its slot when the next
		// slot opens, and the slot shows it again; a part deleted leaves the grid placeable; the debug menu is off in this
		// build, so the editor's home button leads home
		[Fact]
		public void MapEditor_APartPlacedIsSavedWithItsSlot_AndShownAgainWhenTheSlotOpens()
		{
			const int Mortar = 3;
			using var server = new LocalGameServer(true);
			Tool(null, null);
			Press("Button_TestMenu");
			Press("Button_MapEditor");
			// the slot's map loaded: its parts can be touched
			RunUntil(() => Host.Presses.Handle("").Contains("SpawnPoint(Clone)"), 1800);
			Press("btn_ObjectFolder");
			Press("Mortar");
			Press("ScrollView_Object/Content/Mortar");
			Press("btn_ObjectSet");
			var map = CMapEditorInfo.CurrentEditor.MapInfo;
			Assert.Contains(map.FieldObjInfos, i => i.SaveData.FieldObjectID == Mortar && i.FieldObject != null);
			Press("btn_NextMap");
			RunUntil(() => !Host.Presses.Handle("").Contains("Mortar(Clone)"));
			Press("btn_PrevMap");
			RunUntil(() => Host.Presses.Handle("").Contains("Mortar(Clone)"));
			Assert.Contains(map.FieldObjInfos, i => i.SaveData.FieldObjectID == Mortar && i.FieldObject != null);
			// a set part tapped is taken off the grid and the editor's delete removes it; a part placed after that is set again
			// (the host's tap on a part points at the screen's corner, cell 2,20, so that part is moved there with its arrows)
			string[] pick = { "btn_ObjectFolder", "Mortar", "ScrollView_Object/Content/Mortar" };
			int Mortars() => map.FieldObjInfos.Count(i => i.SaveData.FieldObjectID == Mortar && i.FieldObject != null);
			foreach (string button in pick) Press(button);
			for (int i = 0; i < 25; i++) Press(i < 14 ? "ME_ObjMoveArrow(Clone)_MX#1" : "ME_ObjMoveArrow(Clone)_MZ#1");
			Press("btn_ObjectSet");
			Assert.Equal(2, Mortars());
			Press("Mortar(Clone)#1");
			Press("btn_ObjectDelete");
			Assert.Equal(1, Mortars());
			foreach (string button in pick) Press(button);
			Press("btn_ObjectSet");
			Assert.Equal(2, Mortars());
			Press("btn_Home");
			RunUntil(() => Active == "home", 1800);
		}

		// the result test's button builds its dummy result from the master data's characters and weapons and opens the result
		[Fact]
		public void ResultTest_OpensTheResultFromDebugHome()
		{
			using var server = new LocalGameServer(true);
			Tool("Button_Result", "result");
		}

		[Fact]
		public void SoundTest_ListsTheCueSheets_A3dSliderMoves_AndExitSavesTheVolumesThenGoesToDebugHome()
		{
			using var server = new LocalGameServer(true);
			var faults = Tool("Button_SoundTest", "SoundTest");
			var sheets = Get<Dropdown>(CUISoundTest.Current, "m_CueSheetDropDown");
			Assert.Equal(23, sheets.options.Count);
			Assert.Equal("0, " + CAdxManager.Instance.GetDefineCueSheetName(0), sheets.captionText.text);
			Press("VolumeOption");
			Line("set Vol0/Slider 0.3");
			Assert.Equal(0.3f, CAdxManager.Instance.BGMVol, 3);
			// a 3D position slider moves and shows its value; the reset takes it back
			Press("3dOption");
			Line("set 3d/LeftToRight 0.5");
			Line("set 3d/BottomToTop 0.2");
			string Shown(string i_Slider) => CUISoundTest.Current.transform.Find("3d/" + i_Slider + "/Text").GetComponent<Text>().text;
			float Value(string i_Slider) => CUISoundTest.Current.transform.Find("3d/" + i_Slider).GetComponent<Slider>().value;
			Assert.Equal("0.5", Shown("LeftToRight"));
			Press("Reset3dPosition");
			Assert.Equal((0f, 0f, "0.0", "0.0"), (Value("LeftToRight"), Value("BottomToTop"), Shown("LeftToRight"), Shown("BottomToTop")));
			BackToDebugHome("Exit");
			Assert.Equal(0.3f, CSaveDataManager.Instance.UserData.ConfigData.BgmVolume, 3);
			Assert.Empty(faults);
		}

		// the debug battle menu opens from DebugHome; the online settings' back button shows the root menu and drops the
		// connection; the wave screen (a rule with waves) goes back to the online settings it was opened from, whose start is
		// not offered, so the menu stays; its DebugHome button goes back
		[Fact]
		public void DebugBattleMenu_OpensFromDebugHome_TheWaveScreenGoesBackOnline_AnOnlineStartDoesNothing_AndItGoesBack()
		{
			using var server = new LocalGameServer(true);
			var faults = Tool("Button_DebugBattleMenu", "DebugBattleMenu");
			Press("buttonOnline");
			// the online settings' back button: the root menu again, offline; then online again
			RunUntil(() => PhotonNetwork.connected);
			Press("GameSettings/buttonBack");
			Assert.Equal((CUIDebugBattleMenu.EMenu.Root, false), (Object.FindObjectOfType<CUIDebugBattleMenu>().CurrentMenu, PhotonNetwork.connected));
			Press("buttonOnline");
			Line("set dropdownGameRuleDefID Annihilation id = 100000002");
			foreach (string button in new[] { "buttonWave", "BackButton", "GameSettings/buttonNext", "PlayerSettings/buttonNext" }) Press(button);
			EngineHost.Run(5);
			Assert.Equal(new[] { "DebugBattleMenu" }, Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name));
			BackToDebugHome("Button_DebugHome");
			Assert.Empty(faults);
		}
	}
}
