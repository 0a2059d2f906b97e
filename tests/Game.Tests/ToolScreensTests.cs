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
	// The tool screens as the host's table holds them: each opens from home with no exception and goes back
	public class ToolScreensTests : EngineTest
	{
		static string Active => SceneManager.GetActiveScene().name;

		// Startup to Title, then the scenes loaded as the game loads them, noting what goes wrong in each
		static List<string> Open(params string[] scenes)
		{
			var faults = new List<string>();
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception) faults.Add(Active + ": " + msg); };
			Host.SceneTable.Register();
			SceneManager.LoadScene("Startup");
			RunUntil(() => Active == "Title");
			foreach (string scene in scenes)
			{
				CSystemManager.Instance.LoadScenes(new List<string> { scene });
				RunUntil(() => Active == scene && AGameInfo.Current != null && AGameInfo.Current.IsMatchInProgress);
			}
			return faults;
		}

		// what a user types, once the control can be pressed
		static void Press(string name)
		{
			RunUntil(() => Host.Presses.Handle("").Contains(name), 1800);
			Host.Presses.Handle("press " + name);
			EngineHost.Run(2);
		}

		// the button that a screen's game info holds, or the device's back key
		static void Back(string button)
		{
			if (button == null) BackHistoryManager.Instance.InvokeAction();
			else Click(Get<Button>(AGameInfo.Current, button));
		}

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

		[Theory]
		[InlineData("Option", "m_HomeButton")]
		[InlineData("TreasureBox", "m_BackButton")]
		[InlineData("UpgradeRoom", "m_BackButton")]
		[InlineData("ItemBox", null)]
		public void Screen_OpensFromHome_AndGoesBackHome(string scene, string back)
		{
			using var server = new LocalGameServer();
			var faults = Open("home", scene);
			Back(back);
			RunUntil(() => Active == "home");
			Assert.DoesNotContain(faults, f => f.StartsWith(scene));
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

		// DebugHome's network settings typed there are kept in the save data
		[Fact]
		public void DebugHome_TheTypedNetworkSettingsAreKept()
		{
			using var server = new LocalGameServer(true);
			var faults = Tool(null, null);
			Press("Button_NetworkSetting");
			// the address is typed once the game server's own (donuts) is unticked
			Press("TglUseDonus");
			Host.Presses.Handle("type IpfIPAddress 10.1.2.3");
			Press("Button_NetworkBack");
			Assert.Equal("10.1.2.3", CSaveDataManager.Instance.DbgIPAddress);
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

		// a player past the tutorial (as the server's stand-in keeps it) starts at the title and goes home, whose menu opens
		// the shipped settings: the map rolls; the debug menu is off in this build, so the editor's home button leads home
		[Fact]
		public void MapEditor_OpensFromDebugHome_RollsTheMap_AndItsHomeButtonGoesHome()
		{
			using var server = new LocalGameServer(true);
			var faults = Tool(null, null);
			Press("Button_TestMenu");
			Press("Button_MapEditor");
			RunUntil(() => CMapEditorInfo.CurrentEditor != null && CMapEditorInfo.CurrentEditor.IsMatchInProgress, 1800);
			EngineHost.Run(30);
			Press("btn_MapRoll");
			Press("btn_Home");
			RunUntil(() => Active == "home", 1800);
			Assert.Empty(faults);
		}

		[Fact]
		public void SoundTest_ListsTheCueSheets_AndExitSavesTheVolumesThenGoesToDebugHome()
		{
			using var server = new LocalGameServer(true);
			var faults = Tool("Button_SoundTest", "SoundTest");
			var sheets = Get<Dropdown>(CUISoundTest.Current, "m_CueSheetDropDown");
			Assert.Equal(23, sheets.options.Count);
			Assert.Equal("0, " + CAdxManager.Instance.GetDefineCueSheetName(0), sheets.captionText.text);
			Press("VolumeOption");
			Host.Presses.Handle("set Vol0/Slider 0.3");
			Assert.Equal(0.3f, CAdxManager.Instance.BGMVol, 3);
			BackToDebugHome("Exit");
			Assert.Equal(0.3f, CSaveDataManager.Instance.UserData.ConfigData.BgmVolume, 3);
			Assert.Empty(faults);
		}

		// the debug battle menu opens from DebugHome; its online start is not offered, so the menu stays; its DebugHome button goes back
		[Fact]
		public void DebugBattleMenu_OpensFromDebugHome_AnOnlineStartDoesNothing_AndItGoesBack()
		{
			using var server = new LocalGameServer(true);
			var faults = Tool("Button_DebugBattleMenu", "DebugBattleMenu");
			foreach (string button in new[] { "buttonOnline", "GameSettings/buttonNext", "PlayerSettings/buttonNext" }) Press(button);
			EngineHost.Run(5);
			Assert.Equal(new[] { "DebugBattleMenu" }, Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name));
			BackToDebugHome("Button_DebugHome");
			Assert.Empty(faults);
		}
	}
}
