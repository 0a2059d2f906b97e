using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	// Battles as the program starts them: the debug battle menu's offline start, the field and mode scenes from the
	// host's table and the shipped data, pawns and bots spawned by the mode, the match ended by its rule, the result
	public class BattleFlowTests : EngineTest
	{
		public BattleFlowTests() { LeaveNetwork(); }

		public override void Dispose()
		{
			LeaveNetwork();
			base.Dispose();
		}

		// the debug battle menu: the mode, its score and time limit typed in, the character's preset weapons, then start
		static void StartFromDebugMenu(EGameMode i_eMode, int i_MaxScore, int i_TimeLimit)
		{
			Screens();
			// the user's first character, as the server hands it over at login
			User.SetCharacterData(new CUserCharacterData { characterId = 1 });
			SceneManager.LoadScene("DebugBattleMenu");
			CGameInfo_DebugBattleMenu menu = null;
			RunUntil(() => (menu = UnityEngine.Object.FindObjectOfType<CGameInfo_DebugBattleMenu>()) != null && menu.IsMatchInProgress);
			var ui = UnityEngine.Object.FindObjectOfType<CUIDebugBattleMenu>();
			object game = Get<object>(ui, "m_GameSettings"), player = Get<object>(ui, "m_PlayerSettings");
			var mode = Get<Dropdown>(game, "dropdownGameMode");
			mode.value = mode.options.FindIndex(o => o.text == i_eMode.ToString());
			Get<InputField>(game, "fieldMaxScore").text = i_MaxScore.ToString();
			Get<InputField>(game, "fieldTimeLimit").text = i_TimeLimit.ToString();
			Click(Get<Button>(game, "buttonNext"));
			Click(Get<Button>(player, "buttonWeaponPreset"));
			Click(Get<Button>(player, "buttonNext"));
		}

		static T Mode<T>() where T : AGameInfoInGame
		{
			T g = null;
			RunUntil(() => (g = UnityEngine.Object.FindObjectOfType<T>()) != null && g.IsMatchInProgress, 1200);
			return g;
		}

		static string[] Scenes() => Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToArray();

		static CPlayerPawn[] Pawns(int i_TeamId) => UnityEngine.Object.FindObjectsOfType<CPlayerPawn>().Where(p => p.TeamId == i_TeamId && p.AliveState == EAliveState.Alive).ToArray();

		static void ResultShows(EBattleResult i_eResult)
		{
			RunUntil(() => SceneManager.GetActiveScene().name == "result", 1200);
			Assert.Equal(i_eResult, CBattleResult.Instance.localResult);
		}

		[Fact]
		public void MapTest_AllOutWar_KillsTakeTheEnemyScoreToZero_AndTheResultIsAWin()
		{
			using var server = new LocalGameServer(true);
			StartFromDebugMenu(EGameMode.AllOutWar, 1, 180);
			var g = Mode<CGameInfo_MapTest>();
			Assert.Equal(new[] { "GameField_Stage01", "Proto_GameSystem_MapTest" }, Scenes().Where(n => n.StartsWith("Proto") || n.StartsWith("GameField")));
			Assert.NotEmpty(Pawns(0));
			var enemy = Pawns(1).First();
			Assert.True(enemy.PRI.PRD.IsBot);
			Kill(enemy);
			RunUntil(() => g.IsMatchEnd);
			Assert.Equal(0, g.GRI.GRD.GetScore(1));
			ResultShows(EBattleResult.Win);
		}
	}
}
