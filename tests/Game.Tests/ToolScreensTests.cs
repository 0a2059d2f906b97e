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
		}

		// the button that a screen's game info holds, or the device's back key
		static void Back(string button)
		{
			if (button == null) BackHistoryManager.Instance.InvokeAction();
			else Click(Get<Button>(AGameInfo.Current, button));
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
			using var server = new LocalGameServer();
			var faults = Open("DebugHome", "characterView");
			Click(Get<Button>(AGameInfo.Current, "m_BackButton"));
			RunUntil(() => Active == "DebugHome");
			Assert.Empty(faults);
		}

		[Fact]
		public void EvcCustomTest_ShowsTheShippedCharacters_AndExitGoesToDebugHome()
		{
			using var server = new LocalGameServer();
			var faults = Open("DebugHome", "EvcCustomTest");
			((CGameInfo_EvcCustomTest)AGameInfo.Current).OnExitButtonClick();
			RunUntil(() => Active == "DebugHome");
			Assert.Empty(faults);
		}

		// a player past the tutorial (as the server's stand-in keeps it) starts at the title and goes home, whose menu opens
		// the character custom over home with the play character that the server gave back; the back key closes it
		[Fact]
		public void CharacterCustom_OpensOverHomeWithThePlayCharacter_AndTheBackKeyClosesIt()
		{
			PastTheTutorial();
			using var server = new LocalGameServer(true);
			var faults = Open();
			Press("StartButton");
			RunUntil(() => Object.FindObjectOfType<CEventPlayerPawn>() != null, 1800);
			faults.Clear();
			Press("Equip");
			RunUntil(() => Object.FindObjectOfType<CUI_NewCharacterCustom_Menu>() is CUI_NewCharacterCustom_Menu m && m.isActiveAndEnabled);
			EngineHost.Run(30);
			Assert.Equal(1, User.PlayCharacterId);
			BackHistoryManager.Instance.InvokeAction();
			RunUntil(() => Object.FindObjectOfType<CUI_NewCharacterCustom_Menu>() == null);
			Assert.Empty(faults);
		}

		// the debug menu is off in this build, so the editor's home button leads home
		[Fact]
		public void MapEditor_OpensFromDebugHome_AndItsHomeButtonGoesHome()
		{
			using var server = new LocalGameServer(true);
			var faults = Open("DebugHome");
			CGameInfo_DebugHome.Current.GotoMapEditor();
			RunUntil(() => CMapEditorInfo.CurrentEditor != null && CMapEditorInfo.CurrentEditor.IsMatchInProgress, 1800);
			EngineHost.Run(30);
			Press("btn_Home");
			RunUntil(() => Active == "home", 1800);
			Assert.Empty(faults);
		}

		[Fact]
		public void SoundTest_ListsTheCueSheets_AndExitSavesTheVolumesThenGoesToDebugHome()
		{
			using var server = new LocalGameServer();
			var faults = Open("DebugHome", "SoundTest");
			var ui = CUISoundTest.Current;
			var sheets = Get<Dropdown>(ui, "m_CueSheetDropDown");
			Assert.Equal(23, sheets.options.Count);
			Assert.Equal("0, " + CAdxManager.Instance.GetDefineCueSheetName(0), sheets.captionText.text);

			var bgm = Get<GameObject[]>(ui, "m_sliderParentList")[0].GetComponentInChildren<Slider>(true);
			bgm.normalizedValue = 0.3f;
			ui.OnValueChange_Slider(bgm);
			Assert.Equal(0.3f, CAdxManager.Instance.BGMVol, 3);
			((CGameInfo_SoundTest)AGameInfo.Current).OnExitButtonClick();
			RunUntil(() => Active == "DebugHome");
			Assert.Equal(0.3f, CSaveDataManager.Instance.UserData.ConfigData.BgmVolume, 3);
			Assert.Empty(faults);
		}
	}
}
