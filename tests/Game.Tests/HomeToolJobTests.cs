using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class HomeToolJobTests : EngineTest
	{
		static Dropdown Drop(GameObject parent, string name)
		{
			var d = Under<Dropdown>(parent, name);
			d.captionText = Under<Text>(d.gameObject, "Caption");
			return d;
		}

		// the scene table and the static canvas with its message window
		public HomeToolJobTests()
		{
			Screens();
		}

		static string Active => SceneManager.GetActiveScene().name;

		// a scene of one root object holding T, its inspector references set before it wakes
		static T Scene<T>(string name, Action<GameObject, T> setup = null) where T : Component
		{
			T made = null;
			EngineHost.RegisterScene(name, () =>
			{
				var go = new GameObject(name);
				go.SetActive(false);
				made = go.AddComponent<T>();
				setup?.Invoke(go, made);
				go.SetActive(true);
			});
			SceneManager.LoadScene(name);
			RunUntil(() => made != null && ((AGameInfo)(Component)made).IsMatchInProgress);
			return made;
		}

		[Fact]
		public void HomeSync_AFailedHomeRequestShowsTheErrorAndReturnsToTitle()
		{
			PastTheTutorial();
			using var server = new LocalGameServer(true).ReplyTo(new PBPlayerInfoHome().CmdNo, new PBPlayerInfoHomeResp { status = PBPlayerInfoHomeResp.Status.FAILURE });
			TitleToHome();
			var win = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("通信エラー", win.TitleText);
			Assert.Equal(new PBPlayerInfoHome().CmdNo, Commands(server).Last());
			Click(Get<Button>(win, "m_ButtonSetA_OkButton"));
			RunUntil(() => Active == "Title");
		}

		[Fact]
		public void HomeNavigation_TheChosenButtonLoadsItsScreen()
		{
			PastTheTutorial();
			using var server = new LocalGameServer(true);
			TitleToHome();
			((CGameInfo_Home)AGameInfo.Current).GotoNextScene(CGameInfo_Home.ENextScene.ItemBox);
			RunUntil(() => Active == "ItemBox");
		}

		[Fact]
		public void ItemBox_BoostersAreListedInPlatesOf999_StaminaItemsLeftOut_AndAnEmptyBoxSaysSo()
		{
			var go = new GameObject("booster");
			go.SetActive(false);
			var box = go.AddComponent<CUI_NewItemBoxBooster>();
			var none = new GameObject("none");
			Set(box, "m_NoneItemText", none);
			box.Init();
			Assert.True(none.activeSelf);
			Assert.Equal(0, box.GetNowScrollDataCount());

			var user = CSaveDataManager.Instance.UserData;
			user.SetBoostItemData(new CUserBoostItemData(new PBPlayerItemResp.Item { ItemType = (int)EItemType.InGameBooster, Id = 2, Num = 2000 }));
			user.SetBoostItemData(new CUserBoostItemData(new PBPlayerItemResp.Item { ItemType = (int)EItemType.InGameBooster, Id = 0x01000001, Num = 5 }));
			box.Init();
			Assert.False(none.activeSelf);
			Assert.Equal(2, box.GetNowScrollDataCount());
			box.GetScrollItemData(0, out var a, out var b);
			box.GetScrollItemData(1, out var c, out var d);
			Assert.Equal(new[] { 999, 999, 2 }, new[] { a.HaveNum, b.HaveNum, c.HaveNum });
			Assert.Equal("Energy", c.Name);
			Assert.Null(d);
		}

		[Fact]
		public void EvcCustomTest_OffersTheCharactersAndFiltersTheLoadedOutfitsByCharacterAndKeyword()
		{
			var skins = new GameObject("skins");
			skins.SetActive(false);
			var yuzuki = skins.AddComponent<EventCharacterChangeSkinController>();
			Set(yuzuki, "characterType", ECharacter.PC_Yuzuki);
			var go = new GameObject("evc");
			go.SetActive(false);
			var evc = go.AddComponent<EventCharacterSceneManager>();
			Set(evc, "characterSkinController", new List<EventCharacterChangeSkinController> { yuzuki });
			Set(evc, "chooserList", new List<EventCharacterChooser>());
			go.SetActive(true);
			EngineHost.Step();
			Assert.Same(evc, EventCharacterSceneManager.instance);
			Assert.Equal(new[] { "Yuzuki" }, evc.characterDictionary.Keys);
			Assert.Equal(new[] { 201, 202 }, evc.GetClothDefList(ECharacter.PC_Yuzuki, string.Empty).Select(c => c.m_Def.Id).OrderBy(i => i));
			Assert.Equal(new[] { 202 }, evc.GetClothDefList(ECharacter.PC_Yuzuki, "Bottoms").Select(c => c.m_Def.Id));
			Assert.Null(evc.cloneCharacter("Saki"));
		}

		[Fact]
		public void DebugBattleMenu_OfflineStartTakesTheSelectedRule_AndLoadsFieldAndModeScenes_OnlineDoesNothing()
		{
			EngineHost.RegisterScene("Proto_GameSystem_OnlineAnnihilation", () => new GameObject("mode"));
			CUIDebugBattleMenu ui = null;
			DebugMenu.CDropdown rules = null;
			Scene<CGameInfo_DebugBattleMenu>("DebugBattleMenu", (go, g) =>
			{
				// the menu's own set-up needs the whole tree; only the rule and story dropdowns the start reads are built
				var uiGo = new GameObject("menu");
				uiGo.SetActive(false);
				ui = uiGo.AddComponent<CUIDebugBattleMenu>();
				var settings = Get<object>(ui, "m_GameSettings");
				rules = new DebugMenu.CDropdown(Drop(uiGo, "Rules"));
				rules.AddItem("未設定", 0);
				rules.AddItem("Annihilation", 100000002);
				var stories = new DebugMenu.CDropdown(Drop(uiGo, "Stories"));
				stories.AddItem("未設定", 0);
				Set(settings, "ddGameRuleID", rules);
				Set(settings, "ddStoryId", stories);
				Set(g, "m_UI", ui);
			});
			var start = Get<Action<CUIDebugBattleMenu.ENetType, CGameRuleDef>>(ui, "m_OnGameStartClickCallback");
			var custom = new CGameRuleDef { name = "CustomSetting", gameRuleData = new CGameRuleData { eGameMode = EGameMode.Annihilation } };
			var game = CSystemManager.Instance.GameConfig.m_GameSettings;

			start(CUIDebugBattleMenu.ENetType.Online, custom);
			EngineHost.Run(5);
			Assert.Equal("DebugBattleMenu", Active);

			rules.DropdownRef.value = 1;
			start(CUIDebugBattleMenu.ENetType.Offline, custom);
			RunUntil(() => Active == "GameField_Stage01" && SceneManager.GetSceneByName("Proto_GameSystem_OnlineAnnihilation").isLoaded);
			Assert.Equal((true, 100000002, 0), (game.isTestMode, game.gameRuleId, game.storyId));
			Assert.True(CGameInfoOnline.DEBUG_MENU_TEST);
			CGameInfoOnline.DEBUG_MENU_TEST = false;
		}
	}
}
