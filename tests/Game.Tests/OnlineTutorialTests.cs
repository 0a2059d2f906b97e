using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class OnlineTutorialTests : EngineTest
	{
		class Tut : CGameInfoOffline_Tutorial
		{
			public void Begin() { StartMatch(); }
			public void Save() { OnBeforeSave(); }
			public List<string> Next() { return SetupNextLoadScene(); }
			public Type Controller(bool i_bBot) { return GetPlayerPawnControllerClass(i_bBot); }
		}

		public OnlineTutorialTests() { LeaveNetwork(); }

		public override void Dispose()
		{
			CGameInfoOnline.DEBUG_MENU_TEST = false;
			LeaveNetwork();
			base.Dispose();
		}

		// the rule the debug battle menu chose, registered in the master data with one bot def
		static void Rule(EGameMode mode, int enemyBots)
		{
			var def = new CGameRuleDef { id = 7001, gameRuleData = new CGameRuleData { eGameMode = mode, maxScore = 10, timeLimit = 100f, maxPlayerCountTeam0 = 1, maxPlayerCountTeam1 = 2, botPlayerReserveCountTeam1 = enemyBots } };
			var so = ScriptableObject.CreateInstance<CSO_GameRuleDef>();
			so.m_Def = def;
			var db = CResourceManager.Instance.DB;
			db.SetupGameRuleDefTableBySOList(new[] { so }, DateTime.Now);
			var bot = ScriptableObject.CreateInstance<CSO_BotDef>();
			bot.m_Def = new CBotDef { id = 1001010101 };
			db.SetupBotDefTableBySOList(new[] { bot }, DateTime.Now);
			var settings = CSystemManager.Instance.GameConfig.m_GameSettings;
			settings.storyId = 0;
			settings.gameRuleId = def.id;
			settings.baseMapIdTeam0 = 100020101;
			settings.baseMapIdTeam1 = 100020102;
		}

		// the scenes the debug battle menu loads for an offline start of the rule; the HUD scene is an empty stand-in until the host's table holds it
		static CGameInfoOnline StartFromDebugMenu(EGameMode mode, int enemyBots)
		{
			Screens();
			EngineHost.RegisterScene("UIInGameHud", () => { });
			Rule(mode, enemyBots);
			CGameInfoOnline.DEBUG_MENU_TEST = true;
			CSystemManager.Instance.LoadScenes(new List<string> { "GameField_Stage01", GameDef.GetGameModeSceneName(mode, false) });
			CGameInfoOnline g = null;
			RunUntil(() => (g = UnityEngine.Object.FindObjectOfType<CGameInfoOnline>()) != null && g.GRI.GRD.GetBaseMapId(1) != 0);
			return g;
		}

		[Fact]
		public void OnlineAnnihilation_FromTheDebugMenu_LogsInAloneAndSetsRuleBaseMapsTimerAndScores()
		{
			var g = StartFromDebugMenu(EGameMode.Annihilation, 0);
			Assert.IsType<CGameInfoOnline_Annihilation>(g);
			Assert.False(CGameInfoOnline.DEBUG_MENU_TEST);
			var net = CNetworkManager.Instance;
			Assert.True(net.OfflineMode);
			Assert.True(net.IsServer);
			Assert.True(net.GetMyUserReplicationData().IsTeamLeader);
			Assert.Equal(EGameMode.Annihilation, g.GRI.GRD.GameRuleData.GameMode);
			Assert.Equal(10, g.GRI.GRD.GameRuleData.MaxScore);
			Assert.Equal(100020101, g.GRI.GRD.GetBaseMapId(0));
			Assert.Equal(100020102, g.GRI.GRD.GetBaseMapId(1));
			Assert.Equal(100f, g.GRI.GRD.TimeRemain);
			Assert.Equal(0, g.GRI.GRD.GetScore(0));
			Assert.Equal(10, g.GRI.GRD.GetScore(1));
		}

		[Fact]
		public void DebugMenuLogin_PutsTheRulesEnemyBotsInTheRoom_WithinTheTeamsSize()
		{
			StartFromDebugMenu(EGameMode.Annihilation, 5);
			var bots = new List<IUserReplicationData>();
			CNetworkManager.Instance.ForEachURD(urd => { bots.Add(urd); return true; }, false, true);
			Assert.Equal(2, bots.Count);
			Assert.All(bots, b => Assert.Equal(1, b.TeamId));
			Assert.Equal(new[] { 0, 1 }, bots.ConvertAll(b => b.TeamPlayerIndex).ToArray());
		}

		[Fact]
		public void MatchAgain_AfterAVersusMatch_GoesBackToMatching()
		{
			var g = StartFromDebugMenu(EGameMode.Annihilation, 0);
			RunUntil(() => !CSystemManager.Instance.IsSceneLoading, 100);
			g.OnClickResultToMatching();
			RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Matching");
		}

		[Fact]
		public void UseItem_RecordsTheUsedBoostItemOnTheUsersReplicationData_OnceWhenSynced()
		{
			StartFromDebugMenu(EGameMode.Annihilation, 0);
			// the network view that the mode scene's game info carries, not yet in the host's table
			var go = new GameObject("game");
			go.AddComponent<PhotonView>();
			go.AddComponent<CNetworkView>();
			var g = go.AddComponent<CGameInfoOnline_Annihilation>();
			g.UseItem(3, 2, true);
			Assert.Equal(new[] { 3, 3 }, CNetworkManager.Instance.GetMyUserReplicationData().UsedBoostItems.ToArray());
		}

		static CPlayerPawn Spawn(int team)
		{
			var p = new GameObject("pawn").AddComponent<CPlayerPawn>();
			p.SetTeamId(ENetTargets.Local, team);
			p.SpawnIn();
			AGameInfo.RegisterSceneObjectOnCurrentScene(p);
			return p;
		}

		static Tut Tutorial()
		{
			PhotonNetwork.offlineMode = true;
			CSaveDataManager.Instance.UserData.SetTutorialData(new CUserTutorialData());
			var g = new GameObject("game").AddComponent<Tut>();
			new GameObject("pc").AddComponent<CPlayerController_Tutorial>().Possess(Spawn(0));
			return g;
		}

		[Fact]
		public void Tutorial_KillingTheTrainingBotWins_FinishesTheInGameStep_AndLeadsHome()
		{
			var g = Tutorial();
			Assert.Equal(typeof(CPlayerController_Tutorial), g.Controller(false));
			Assert.Equal(typeof(CBotController_Tutorial), g.Controller(true));
			var bot = Spawn(1);
			g.Begin();
			Assert.Equal(EBattleResult.Lose, g.GetBattleResult(0));
			Kill(bot);
			Assert.True(g.IsMatchEnd);
			Assert.Equal(EBattleResult.Win, g.GetBattleResult(0));
			Assert.Equal(EBattleResult.Lose, g.GetBattleResult(1));
			g.Save();
			Assert.Equal(ETutorialStep.InGame, User.GetTutorialData().CurrentStep);
			Assert.Equal(new[] { "home" }, g.Next());
		}

		[Fact]
		public void Tutorial_GoesOnWhileAnEnemyStands_AndALostMatchKeepsTheStep()
		{
			var g = Tutorial();
			var first = Spawn(1);
			Spawn(1);
			g.Begin();
			Kill(first);
			Assert.False(g.IsMatchEnd);
			g.Save();
			Assert.Equal(ETutorialStep.First, User.GetTutorialData().CurrentStep);
		}
	}
}
