/*
 * Checks the offline game-mode rules. Small subclasses of each game-info class reach protected
 * steps: StartMatch, LateUpdate, the match coroutine, the setup of the next scene and the chat
 * hook. Make puts a game info on a new object in Photon offline mode. Spawn adds a pawn, sets its
 * team, spawns it and registers it on the current scene; Human also gives that team-0 pawn a
 * player controller. The tests kill pawns or change the remaining time and the score, then read
 * the match-end flag and the battle results for teams 0 and 1. They also check the chat word
 * filter and the scene name for each game mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class GameRuleTests : EngineTest
	{
		class Anni : CGameInfoOffline_Annihilation { public void Begin() { StartMatch(); } }
		/// <summary>
		/// Exposes StartMatch, LateUpdate and the match coroutine so the test can step the match by
		/// hand.
		/// </summary>
		class Def : CGameInfoOffline_Defense { public void Begin() { StartMatch(); } public void Late() { LateUpdate(); } public IEnumerator Run() { return MatchInProgressCoroutine(); } }
		class Demo : CGameInfoOffline_Demolition { }
		/// <summary>
		/// Overrides the receive hook to keep the last message delivered, after any filtering.
		/// </summary>
		class Chat : CGameInfoOffline_AOW { public string m_Heard; protected override void OnReceivedChatMessage(IUserReplicationData i_From, int i_Team, string i_Message) { m_Heard = i_Message; } }
		/// <summary>
		/// Sets the next state to InGame before asking which scenes to load.
		/// </summary>
		class Tut : CGameInfo_MatchingRoomTutorial { public List<string> Next() { m_eNextstate = eNextstate.InGame; return SetupNextLoadScene(); } }

		static T Make<T>() where T : AGameInfo
		{
			PhotonNetwork.offlineMode = true;
			return new GameObject("game").AddComponent<T>();
		}

		static T Spawn<T>(int team) where T : APawn
		{
			var p = new GameObject(typeof(T).Name).AddComponent<T>();
			p.SetTeamId(ENetTargets.Local, team);
			p.SpawnIn();
			AGameInfo.RegisterSceneObjectOnCurrentScene(p);
			return p;
		}

		static CPlayerPawn Human()
		{
			var p = Spawn<CPlayerPawn>(0);
			// Team 0 with a player controller possessing it; the test names treat this pawn as the
			// human player.
			new GameObject("pc").AddComponent<CPlayerController>().Possess(p);
			return p;
		}

		[Fact]
		public void OfflineSingleGame_EndsOnTimeOutOrWhenNoHumanIsLeft()
		{
			var g = Make<Def>();
			var human = Human();
			g.GRI.SetTimeRemain(ENetTargets.Local, 100f);
			g.Begin();
			// The coroutine is stepped by hand: MoveNext returning true means the match is still
			// running.
			var match = g.Run();
			Assert.True(match.MoveNext());
			// With time left and the human alive, LateUpdate must not end the match.
			g.Late();
			Assert.False(g.IsMatchEnd);
			g.GRI.SetTimeRemain(ENetTargets.Local, 0f);
			// At zero time remaining the coroutine finishes, and this is how the time-out is
			// checked.
			Assert.False(match.MoveNext());
			Kill(human);
			// Killing the last human and running LateUpdate once sets IsMatchEnd.
			g.Late();
			Assert.True(g.IsMatchEnd);
		}

		[Fact]
		public void OfflineAnnihilation_FriendWinsWhenAKillTakesTheEnemyScoreToZero()
		{
			var g = Make<Anni>();
			Human();
			var enemy = Spawn<CPlayerPawn>(1);
			// The enemy team starts with score 1, so before any kill team 0 loses and team 1 wins.
			g.GRI.SetScore(ENetTargets.Local, 1, 1);
			Assert.Equal(EBattleResult.Lose, g.GetBattleResult(0));
			Assert.Equal(EBattleResult.Win, g.GetBattleResult(1));
			g.Begin();
			// The kill takes team 1's score from 1 to 0, which ends the match and swaps the
			// results.
			Kill(enemy);
			Assert.Equal(0, g.GRI.GRD.GetScore(1));
			Assert.True(g.IsMatchEnd);
			Assert.Equal(EBattleResult.Win, g.GetBattleResult(0));
			Assert.Equal(EBattleResult.Lose, g.GetBattleResult(1));
			// Only teams 0 and 1 are valid; team 2 throws ArgumentException.
			Assert.Throws<ArgumentException>(() => g.GetBattleResult(2));
		}

		[Fact]
		public void OfflineDefense_FriendWinsOnlyBySurvivingToTheTimeOut()
		{
			var g = Make<Def>();
			var human = Human();
			// With 30 seconds left the friendly team 0 still loses; it wins only once the time
			// reaches 0.
			g.GRI.SetTimeRemain(ENetTargets.Local, 30f);
			Assert.Equal(EBattleResult.Lose, g.GetBattleResult(0));
			Assert.Equal(EBattleResult.Win, g.GetBattleResult(1));
			g.GRI.SetTimeRemain(ENetTargets.Local, 0f);
			Assert.Equal(EBattleResult.Win, g.GetBattleResult(0));
			Assert.Equal(EBattleResult.Lose, g.GetBattleResult(1));
			Kill(human);
			// Even at zero time remaining, a dead human turns team 0's result back to Lose.
			Assert.Equal(EBattleResult.Lose, g.GetBattleResult(0));
		}

		[Fact]
		public void OfflineDemolition_FriendWinsOnceEveryEnemyTargetIsDestroyed()
		{
			var g = Make<Demo>();
			Human();
			// A team-0 mortar unit does not count toward team 0's win; only the two team-1 units
			// do.
			Spawn<CMortarUnit>(0);
			var t1 = Spawn<CMortarUnit>(1);
			var t2 = Spawn<CMortarUnit>(1);
			Assert.Equal(EBattleResult.Lose, g.GetBattleResult(0));
			Kill(t1);
			// One of two enemy targets destroyed is not enough; team 1 still wins.
			Assert.Equal(EBattleResult.Lose, g.GetBattleResult(0));
			Assert.Equal(EBattleResult.Win, g.GetBattleResult(1));
			Kill(t2);
			// With both enemy targets gone, the results swap.
			Assert.Equal(EBattleResult.Win, g.GetBattleResult(0));
			Assert.Equal(EBattleResult.Lose, g.GetBattleResult(1));
		}

		[Fact]
		public void Chat_BannedWordsAreStarredBeforeDelivery()
		{
			// the shipped NG word
			CNetworkManager.Instance.InstantiateMyUserReplicationInfo();
			var g = Make<Chat>();
			// True means the message was sent, and it comes back through OnReceivedChatMessage in
			// the Chat subclass.
			Assert.True(g.BroadcastChatMessage("ngword, you ngword!"));
			// Each letter of the six-letter word becomes one star, 6 stars, and the rest of the
			// text is kept.
			Assert.Equal("******, you ******!", g.m_Heard);
		}

		[Fact]
		public void GameModeSceneName_TutorialCallerGetsTheOfflineScene_OnlineDiffersOnlyForTutorialAndDefault()
		{
			// The configured game mode must be Tutorial before the tutorial room picks its scenes.
			CSystemManager.Instance.GameConfig.m_GameSettings.customGameRuleDef.gameRuleData.eGameMode = EGameMode.Tutorial;
			// Two scenes, the stage and then the offline tutorial system scene, in this order.
			Assert.Equal(new[] { "GameField_Stage01", "Proto_GameSystem_OfflineTutorial" }, Make<Tut>().Next());
			// Online, Tutorial maps to no scene at all.
			Assert.Null(GameDef.GetGameModeSceneName(EGameMode.Tutorial, true));
			Assert.Equal("Proto_GameSystem_MapTest", GameDef.GetGameModeSceneName(EGameMode.AllOutWar));
			Assert.Equal("Proto_GameSystem_OnlineAOW", GameDef.GetGameModeSceneName(EGameMode.AllOutWar, true));
			// Over every EGameMode value, only Tutorial, AllOutWar and Unknown map to a different
			// scene online than offline.
			foreach (EGameMode m in Enum.GetValues(typeof(EGameMode)))
			{
				bool differs = GameDef.GetGameModeSceneName(m) != GameDef.GetGameModeSceneName(m, true);
				Assert.Equal(m == EGameMode.Tutorial || m == EGameMode.AllOutWar || m == EGameMode.Unknown, differs);
			}
		}
	}
}
