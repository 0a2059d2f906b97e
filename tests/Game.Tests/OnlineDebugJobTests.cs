/*
 * Sets up online game modes without a real network, by putting the network manager in offline mode
 * and adding a game info to a new object. It checks battle-royal results by rank, the
 * dedicated-server start, the debug home's release path, and that debug commands neither register
 * nor run. Disposal also disconnects the legacy Unity network, which the dedicated-server test
 * starts as a server.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class OnlineDebugJobTests : EngineTest
	{
		public OnlineDebugJobTests() { LeaveNetwork(); }

		public override void Dispose()
		{
			LeaveNetwork();
			Network.Disconnect();
			base.Dispose();
		}

		// the game rule the settings name, registered in the master data
		static CGameRuleDef Rule(EGameMode mode, int waves = 1)
		{
			// A one-against-one rule under id 7001, with a 10-point, 100-second limit. It is
			// registered through a one-item list, so the settings' gameRuleId resolves to it.
			var def = new CGameRuleDef { id = 7001, gameRuleData = new CGameRuleData { eGameMode = mode, maxScore = 10, timeLimit = 100f, scoreKillHuman = 4, maxPlayerCountTeam0 = 1, maxPlayerCountTeam1 = 1 } };
			def.Waves = new CGameRuleDef.WaveDef[waves];
			// Every wave gets an empty enemy array rather than null, so code reading the waves
			// finds entries with no enemy bots.
			for (int i = 0; i < waves; i++) def.Waves[i] = new CGameRuleDef.WaveDef { Enemys = new CGameRuleDef.EnemyBotInfo[0] };
			var so = ScriptableObject.CreateInstance<CSO_GameRuleDef>();
			so.m_Def = def;
			CResourceManager.Instance.DB.SetupGameRuleDefTableBySOList(new[] { so }, DateTime.Now);
			var settings = CSystemManager.Instance.GameConfig.m_GameSettings;
			settings.storyId = 0;
			settings.gameRuleId = def.id;
			return def;
		}

		// the local master of an offline room holding this user's replication info, then the mode's game info set up as the server does
		static T Online<T>(EGameMode mode, int waves = 1) where T : AGameInfo
		{
			var net = CNetworkManager.Instance;
			net.OfflineMode = true;
			net.InstantiateMyUserReplicationInfo();
			var uri = net.GetMyUserReplicationInfo();
			// leader of team 0 as the lobby sets it
			uri.SetTeamId(ENetTargets.All, 0, 0);
			Rule(mode, waves);
			var go = new GameObject("game");
			go.AddComponent<PhotonView>();
			go.AddComponent<CNetworkView>();
			var g = go.AddComponent<T>();
			// Login is found by reflection and, if present, run as an enumerator to its end within
			// this call. Each yield is stepped past at once, not waited for.
			var login = (IEnumerator)g.GetType().GetMethod("Login")?.Invoke(g, null);
			while (login != null && login.MoveNext()) { }
			return g;
		}

		[Fact]
		public void OnlineBattleRoyal_RankOneWins_RankZeroDraws_OthersLose()
		{
			var g = Online<CGameInfoOnline_BattleRoyal>(EGameMode.BattleRoyal);
			var uri = CNetworkManager.Instance.GetMyUserReplicationInfo();
			// Rank 1 is a win, rank 0 a draw and rank 3 a loss. Each rank is written with the
			// result status NOTYET before the result is read for team 0.
			foreach (var (rank, result) in new[] { (1, EBattleResult.Win), (0, EBattleResult.Draw), (3, EBattleResult.Lose) })
			{
				uri.ProcessResultServerDatas(ENetTargets.All, CUserReplicationData.ResultSetStatus.NOTYET, rank);
				Assert.Equal(rank, uri.URD.BattleRanking);
				Assert.Equal(result, g.GetBattleResult(0));
			}
		}

		[Fact]
		public void DedicatedServer_LaunchesAServer_AndOpensTheLobbyWithTheRule()
		{
			// the shipped annihilation rule
			CSystemManager.Instance.GameConfig.m_GameSettings.gameRuleId = 100000002;
			CGameInfo_MatchingRoomDS ds = null;
			Host.SceneTable.Register();
			using var server = new LocalGameServer();
			CSystemManager.Instance.GameConfig.m_ServerSettings.bDedicatedServer = true;
			SceneManager.LoadScene("Startup");
			// The wait ends only when the dedicated matching room exists, this process is a legacy
			// network server, and the room data gives team 1 a score of 100.
			RunUntil(() => (ds = UnityEngine.Object.FindObjectOfType<CGameInfo_MatchingRoomDS>()) != null && Network.isServer && ds.GRI_MR.GRD_MR.GetScore(1) == 100);
			Assert.Equal(ENetMode.DedicatedServer, CNetworkManager.Instance.NetMode);
			Assert.True(CNetworkManager.Instance.IsUnityLegacy);
			Assert.Equal(EMatchingRoomState.BeforeAutoOpen, ds.GRI_MR.GRD_MR.MatchingRoomState);
			Assert.Equal(EGameFieldType.Building, CSystemManager.Instance.GameConfig.m_GameSettings.gameFieldId);
		}

		[Fact]
		public void DebugHome_ReleaseTarget_LeadsToTitle_AndTheDebugMenuStaysOff()
		{
			using var server = new LocalGameServer();
			Host.SceneTable.Register();
			Host.SceneTable.Start("DebugHome");
			RunUntil(() => Host.Presses.Handle("").Contains("Button_ReleaseSequence"), 1800);
			// The debug menu is off before the release path runs and stays off once Title is
			// reached.
			Assert.False(CSystemManager.EnableDebugMenu);
			Assert.StartsWith("pressed", Host.Presses.Handle("press Button_ReleaseSequence"));
			RunUntil(() => SceneManager.GetActiveScene().name == "Title");
			Assert.False(CSystemManager.EnableDebugMenu);
		}

		[Fact]
		public void DebugConsole_IsStrippedHere_CommandsNeitherRegisterNorRun()
		{
			// A character def with id 1 is registered, so a command that gives characters would
			// have one to give. Its absence afterwards shows that no command ran.
			var so = ScriptableObject.CreateInstance<CSO_CharacterDef>();
			so.m_Def = new CCharacterDef { id = 1 };
			CResourceManager.Instance.DB.SetupCharacterDefTableBySOList(new[] { so }, DateTime.Now);
			var dbg = CDebugManager.Instance;
			var user = CSaveDataManager.Instance.UserData;
			Assert.Null(user.GetCharacterData(1));
			bool ran = false;
			// Adding a command fails, and running it fails, as does a built-in command name; the
			// flag stays false.
			Assert.False(dbg.AddDebugCommand("TestCmd", (args) => { ran = true; }));
			Assert.False(dbg.ExecDebugCommand("TestCmd"));
			Assert.False(dbg.ExecDebugCommand("GiveAllChara"));
			Assert.False(ran);
			Assert.Null(user.GetCharacterData(1));
		}
	}
}
