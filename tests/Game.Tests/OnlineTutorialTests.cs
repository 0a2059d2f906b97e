/*
 * Starts versus and tutorial battles, either from the debug battle menu's scene list or from the
 * prologue, and checks what follows them. A rematch leads back to matching, a used boost item is
 * recorded, and a lost tutorial match still returns home without finishing its step. The
 * DEBUG_MENU_TEST flag set for a debug start is cleared on disposal so it cannot leak into other
 * tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class OnlineTutorialTests : EngineTest
	{
		public OnlineTutorialTests() { LeaveNetwork(); }

		public override void Dispose()
		{
			CGameInfoOnline.DEBUG_MENU_TEST = false;
			LeaveNetwork();
			base.Dispose();
		}

		// the rule the debug battle menu chose, registered in the master data
		static void Rule(EGameMode mode)
		{
			// Team 1 allows two players against team 0's one. Both base maps are set because the
			// start waits until team 1's base map id is non-zero.
			var def = new CGameRuleDef { id = 7001, gameRuleData = new CGameRuleData { eGameMode = mode, maxScore = 10, timeLimit = 100f, maxPlayerCountTeam0 = 1, maxPlayerCountTeam1 = 2 } };
			var so = ScriptableObject.CreateInstance<CSO_GameRuleDef>();
			so.m_Def = def;
			var db = CResourceManager.Instance.DB;
			db.SetupGameRuleDefTableBySOList(new[] { so }, DateTime.Now);
			var settings = CSystemManager.Instance.GameConfig.m_GameSettings;
			settings.storyId = 0;
			settings.gameRuleId = def.id;
			settings.baseMapIdTeam0 = 100020101;
			settings.baseMapIdTeam1 = 100020102;
		}

		// the scenes the debug battle menu loads for an offline start of the rule, from the host's table
		static CGameInfoOnline StartFromDebugMenu(EGameMode mode)
		{
			Screens();
			Rule(mode);
			CGameInfoOnline.DEBUG_MENU_TEST = true;
			// The field scene loads first, then the mode's own scene, whose name GameDef gives for
			// this mode.
			CSystemManager.Instance.LoadScenes(new List<string> { "GameField_Stage01", GameDef.GetGameModeSceneName(mode, false) });
			CGameInfoOnline g = null;
			RunUntil(() => (g = UnityEngine.Object.FindObjectOfType<CGameInfoOnline>()) != null && g.GRI.GRD.GetBaseMapId(1) != 0);
			return g;
		}

		[Fact]
		public void MatchAgain_AfterAVersusMatch_GoesBackToMatching()
		{
			var g = StartFromDebugMenu(EGameMode.Annihilation);
			RunUntil(() => !CSystemManager.Instance.IsSceneLoading, 100);
			g.OnClickResultToMatching();
			RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Matching");
		}

		[Fact]
		public void UseItem_RecordsTheUsedBoostItemOnTheUsersReplicationData_OnceWhenSynced()
		{
			var g = StartFromDebugMenu(EGameMode.Annihilation);
			// The arguments 3 and 2 leave two entries of 3 in this user's used-boost list.
			g.UseItem(3, 2, true);
			Assert.Equal(new[] { 3, 3 }, CNetworkManager.Instance.GetMyUserReplicationData().UsedBoostItems.ToArray());
		}

		[Fact]
		public void Tutorial_FromThePrologue_ALostMatchKeepsTheStep_AndStillLeadsHome()
		{
			using var server = new LocalGameServer(true);
			Screens();
			SceneManager.LoadScene("Prologue");
			CGameInfo_Prologue prologue = null;
			RunUntil(() => (prologue = UnityEngine.Object.FindObjectOfType<CGameInfo_Prologue>()) != null && prologue.IsMatchInProgress);
			prologue.OnSkipButtonClick();
			CGameInfoOffline_Tutorial g = null;
			RunUntil(() => (g = UnityEngine.Object.FindObjectOfType<CGameInfoOffline_Tutorial>()) != null && g.IsMatchInProgress, 1200);
			// the training bot stands: the clock runs a second a frame to the time-out
			EngineHost.FrameStep = 1f;
			RunUntil(() => g.IsMatchEnd, 600);
			// The frame step is set back to a sixtieth, so later waits run at normal speed.
			EngineHost.FrameStep = 1f / 60f;
			Assert.Equal(EBattleResult.Lose, g.GetBattleResult(0));
			RunUntil(() => SceneManager.GetActiveScene().name == "home", 1200);
			// The InGame step stays unfinished after the loss, even though the flow has returned
			// home.
			Assert.False(User.GetTutorialData().IsFinished(ETutorialStep.InGame));
		}
	}
}
