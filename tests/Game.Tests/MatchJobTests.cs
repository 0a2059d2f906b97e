using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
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
	public class MatchJobTests : EngineTest
	{
		// the map settings the save data manager reads
		public MatchJobTests()
		{
			LeaveNetwork();
			Screens();
		}

		public override void Dispose()
		{
			// LeaveNetwork runs before base.Dispose, while the base test's state is still in
			// place.
			LeaveNetwork();
			base.Dispose();
		}

		// a shipped game rule for the next battle
		static void Rule(int id)
		{
			var settings = CSystemManager.Instance.GameConfig.m_GameSettings;
			// storyId is zeroed here, so a test that wants a story must set it after calling Rule,
			// as the first test does.
			settings.storyId = 0;
			settings.gameRuleId = id;
		}

		[Fact]
		public void MatchingRoom_AStoryStartNeedsTheLeadersStamina_TheSortieDeductsIt_AndLoadsTheFieldAndModeScenes()
		{
			using var server = new LocalGameServer(true);
			// the first shipped story: 10 stamina, 5 more a bot, its Annihilation rule
			Rule(100000002);
			// Set after Rule, since Rule resets storyId to 0.
			CSystemManager.Instance.GameConfig.m_GameSettings.storyId = 1;
			// The character data and PlayCharacterId are made to agree on character 1.
			User.SetCharacterData(new CUserCharacterData { characterId = 1 });
			User.PlayCharacterId = 1;
			// the host's matching room, online in a room of its own, this user its story team's leader
			SceneManager.LoadScene("Matching");
			CGameInfo_MatchingRoom room = null;
			CUserReplicationInfo uri = null;
			// room and uri are assigned inside the predicate, so once the wait ends both hold the
			// objects that passed; it waits until this user leads its team, which the stamina
			// check reads.
			RunUntil(() => (room = UnityEngine.Object.FindObjectOfType<CGameInfo_MatchingRoom>()) != null && (uri = CNetworkManager.Instance.GetMyUserReplicationInfo()) != null && uri.URD.IsTeamLeader, 1200);
			Assert.False(PhotonNetwork.offlineMode);
			var user = CSaveDataManager.Instance.UserData;
			user.Stamina = 9;
			// 9 stamina is short of the story's 10: refused.
			Assert.False(room.CheckStaminaForStartStory());
			// With the same 9, switching this user's team id to 1 makes the check pass; it is set
			// back to 0 below.
			uri.SetTeamId(ENetTargets.All, 0, 1);
			Assert.True(room.CheckStaminaForStartStory());
			uri.SetTeamId(ENetTargets.All, 0, 0);
			// 12 covers the 10 the story asks for, so the check passes on team 0.
			user.Stamina = 12;
			Assert.True(room.CheckStaminaForStartStory());

			room.StartGame();
			RunUntil(() => SceneManager.GetActiveScene().name == "GameField_Stage01", 1200);
			// 12 − 10 = 2: the sortie deducts the story's 10 and nothing for bots.
			Assert.Equal(2u, user.Stamina);
			// After the field scene, the mode's game info object for Annihilation must appear too.
			RunUntil(() => UnityEngine.Object.FindObjectOfType<CGameInfoOnline_Annihilation>() != null);
		}

		[Fact]
		public void Result_AWonBattleGoesBackHome_WithTheRewardsTheServerGave()
		{
			using var server = new LocalGameServer(true);
			// the table's field and mode scenes from the debug battle menu, one kill to win
			BattleFlowTests.StartFromDebugMenu(EGameMode.Annihilation, 1, 180);
			CGameInfoOnline_Annihilation g = null;
			// g is assigned in the predicate; the wait ends only once the match is in progress, so
			// the rewards set below belong to this match.
			RunUntil(() => (g = UnityEngine.Object.FindObjectOfType<CGameInfoOnline_Annihilation>()) != null && g.IsMatchInProgress, 1200);
			var user = CSaveDataManager.Instance.UserData;
			var uri = CNetworkManager.Instance.GetMyUserReplicationInfo();
			uri.SetReward(new CReward { eItemType = ERewardItemType.EXP, count = 30 });
			uri.SetReward(new CReward { eItemType = ERewardItemType.MEDAL, count = 20 });
			// Two EXP rewards, 30 and 5, which the result sums.
			uri.SetReward(new CReward { eItemType = ERewardItemType.EXP, count = 5 });
			// shipped items of each kind the server can give, each marked known as its own kind
			var items = new (ERewardItemType type, int id, Func<int, bool> unknown)[] {
				(ERewardItemType.CHIP, 16777232, user.IsChipUnknown), (ERewardItemType.WEAPON, 50331904, user.IsWeaponUnknown),
				(ERewardItemType.MAP, 2, user.IsBaseMapUnknown), (ERewardItemType.CHARACTER, 2, user.IsCharacterUnknown),
				(ERewardItemType.COSTUME, 203, user.IsClothesUnknown), (ERewardItemType.BOOST, 2, user.IsBoostItemUnknown) };
			// Each shipped item is given once, count 1.
			foreach (var item in items) uri.SetReward(new CReward { eItemType = item.type, itemId = item.id, count = 1 });
			// One kill of a living team-1 pawn wins the one-kill match.
			Kill(UnityEngine.Object.FindObjectsOfType<CPlayerPawn>().First(p => p.TeamId == 1 && p.AliveState == EAliveState.Alive));
			RunUntil(() => SceneManager.GetActiveScene().name == "result", 1200);
			var result = CBattleResult.Instance;
			Assert.Equal("home", result.backScene);
			Assert.Equal(EBattleResult.Win, result.localResult);
			var shown = ResultDataLoader.CreateResultData();
			Assert.Equal(1, shown["ownerWin"]);
			// Exactly one result row is marked as the owner's.
			Assert.Single((List<Hashtable>)shown["results"], r => r.ContainsKey("owner"));
			// before the tutorial is done the earned exp shown is a fixed 40
			var first = ResultDataLoader.CreateIndividualResultData();
			var early = first.resultDataTable;
			Assert.Equal((true, 40), (early.ContainsKey("tutorial"), (int)early["baseExp"]));
			foreach (var item in items)
			{
				// Each item shows once in the reward list, flagged new.
				Assert.Single(first.rewardList, r => r.RewardType == item.type && r.RewardID == item.id && r.IsNew);
				Assert.False(item.unknown(item.id), item.type + " " + item.id + " still unknown");
			}
			var done = new CUserTutorialData();
			// The tutorial step is written by reflection, and the result data is built again for
			// the finished-tutorial case.
			Set(done, "currentStep", ETutorialStep.Complete);
			user.SetTutorialData(done);
			var mine = ResultDataLoader.CreateIndividualResultData().resultDataTable;
			Assert.False(mine.ContainsKey("tutorial"));
			// 30 + 5 = 35 EXP, the 20 Medals shown as gmoney, and exp equal to the user's own.
			Assert.Equal((35, 20, (int)user.Exp), ((int)mine["baseExp"], (int)mine["gmoney"], (int)mine["exp"]));
		}

		[Fact]
		public void Cooperation_FiveDigitsEnableEntry_WhichLooksForTheInviteCodesRoom_AndNoneFoundIsAnError()
		{
			// The clan room log request is answered with no clan joined, ahead of any plain
			// answer.
			using var server = new LocalGameServer(true).ReplyTo(new PBClanRoomLog().CmdNo, new PBClanRoomLogResp { status = PBClanRoomLogResp.Status.ERROR_NO_CLAN_JOINED });
			SceneManager.LoadScene("Cooperation");
			// the screen goes online (the stand-in's server, where no other client's room is)
			RunUntil(() => UnityEngine.Object.FindObjectOfType<CUICooperation>() != null && PhotonNetwork.connectedAndReady);
			var coop = UnityEngine.Object.FindObjectOfType<CUICooperation>();
			var input = Get<object>(coop, "m_CodeInput");
			// The tenkey buttons, the code text and the entry button are read by reflection from
			// the input.
			var (keys, code, entry) = (Get<Button[]>(input, "m_TenkeyButtons"), Get<Text>(input, "m_InputCodeText"), Get<Button>(input, "m_EntryButton"));

			foreach (int k in new[] { 1, 2, 3, 4 }) Click(keys[k]);
			// Four digits leave entry off.
			Assert.False(entry.interactable);
			// Key 10 clears the code to empty.
			Click(keys[10]);
			Assert.Equal("", code.text);
			foreach (int k in new[] { 1, 2, 3, 4, 5, 6 }) Click(keys[k]);
			// Six presses give "12345": the sixth digit is dropped, so a code stops at five.
			Assert.Equal("12345", code.text);
			Assert.True(entry.interactable);
			// A code with a letter is refused.
			Assert.False(CNetworkManager.Instance.IsValidInviteCode("1234a"));
			Click(entry);
			Assert.Equal("12345", CNetworkManager.Instance.InviteCode);
			Assert.False(PhotonNetwork.inRoom);
			var win = Get<CUICmnMessageWin>(coop, "m_UICmnMsgWin");
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("参加しようとしたパーティーが見つかりませんでした。", Message(win));
		}

		// home's battle-royal button, with the home reply's battle schedule open, opens the matching, whose Ready makes
		// its room; its cancel leaves it, and goes offline before the cloud's answer could make another
		[Fact]
		public void BattleRoyal_HomesButtonWithAnOpenSchedule_OpensTheMatching_WhoseReadyMakesItsRoom()
		{
			File.WriteAllText(Path.Combine(m_DataPath, "GameServer.json"), "{\"Uiid\":\"u\",\"PlayerId\":\"7\",\"Name\":\"Ann\",\"TutorialStatus\":\"1000\",\"BattleRoyalRoomCloseTime\":60,"
				+ "\"PBPlayerInfoHomeResp\":{\"Schedule\":[{\"StartDate\":639028224000000000,\"EndDate\":640290528000000000}]}}");
			using var server = new LocalGameServer(true);
			int rooms = 0;
			// Counts the Photon create-room log lines for the whole test.
			Application.logMessageReceived += (msg, trace, type) => { if (msg.StartsWith("Photon: Create room")) rooms++; };
			TitleToHome();
			foreach (string name in new[] { "BattleRoyal", "Ready" })
			{
				// Each button is awaited in the press host's list before it is pressed.
				RunUntil(() => Host.Presses.Handle("").Contains(name), 1800);
				Assert.StartsWith("pressed", Host.Presses.Handle("press " + name));
			}
			// Waits for a real room, not the offline one.
			RunUntil(() => PhotonNetwork.inRoom && PhotonNetwork.room.name != "offline room", 1800);
			Assert.Equal(EMultiPlayMode.BattleRoyal, CNetworkManager.Instance.MatchingType);
			Assert.StartsWith("pressed", Host.Presses.Handle("press CancelMatching"));
			RunUntil(() => PhotonNetwork.offlineMode, 600);
			// One create is logged in all, and the client is back in its offline room, so
			// cancelling made no second room.
			Assert.Equal((1, "offline room"), (rooms, PhotonNetwork.room.name));
		}

		// home's battle-royal button, every window of the home reply's schedule already ended, says the next is undecided
		[Fact]
		public void BattleRoyal_HomesButtonAfterEveryScheduleEnded_ShowsTheUndecidedMessage()
		{
			// two windows in 2020
			PastTheTutorial(",\"PBPlayerInfoHomeResp\":{\"Schedule\":[{\"StartDate\":637134336000000000,\"EndDate\":637135200000000000},"
				+ "{\"StartDate\":637136064000000000,\"EndDate\":637136928000000000}]}");
			using var server = new LocalGameServer(true);
			var exceptions = new List<string>();
			// Collects logged exceptions, to check the press throws none.
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception) exceptions.Add(msg); };
			TitleToHome();
			Press("MainMenu/BattleRoyal");
			Assert.Empty(exceptions);
			// The status button's message window, read by reflection.
			var win = Get<CUICmnMessageWin>(UnityEngine.Object.FindObjectOfType<HomeSceneRTBattleUIStatusButton>(), "_messageWin");
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("ただいまの時間はリアルタイム対戦が行えません。\n次の開催時刻は、未定です。", Message(win));
			// The scene stays home.
			Assert.Equal("home", Active);
		}
	}
}
