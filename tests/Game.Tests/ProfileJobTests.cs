/*
 * Walks home's ranking, profile and mission screens against a local game server whose replies are
 * set up per command number. It checks what the player sees, the requests that were sent, and the
 * messages shown when a reply fails. Chained ReplyTo calls for the same command give their replies
 * in order. Requests keeps each sent form, and its send2 field holds the hex-encoded request body
 * that the tests decode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class ProfileJobTests : EngineTest
	{
		/// <summary>
		/// True once a message window has finished opening, the state the tests wait for before
		/// they read its text.
		/// </summary>
		static bool Opened(CUICmnMessageWin w) => w.WindowState == AUIMessageWin.EWindowState.Opened;

		/// <summary>
		/// Builds a player-info reply with an empty story list and the given win and kill counts,
		/// which the profile shows as its multi-battle figures.
		/// </summary>
		static PBPlayerInfoResp Info(PBPlayerInfoResp.Status status, string name, string clan, string intro, int wins, int kills) => new PBPlayerInfoResp { status = status, PlayerName = name,
			ClanName = clan, Introduction = intro, StoryBattle = new PBPlayerInfoResp.StoryHistory { StoryList = new List<int>() },
			MultiBattle = new PBPlayerInfoResp.BattleHistory { TotalMatchWinCount = wins, TotalPlayerKillCount = kills } };

		// my page's ranking of the stored player's four: a row's and the first's page, then a lookup that fails
		[Fact]
		public void PlayerRanking_ARowAndTheFirstOfTheTopThreeOpenTheirPlayersPage_AFailedLookupClosesTheRanking()
		{
			// Four ranking rows in this order, the last carrying id 7, the id of this user's own
			// page lookup.
			PastTheTutorial(",\"PBPlayerRankingResp\":{\"Players\":[" + string.Join(",", new[] { (41, "Ada"), (42, "Ben"), (43, "Cal"), (7, "Ann") }.Select(p => $"{{\"PlayerId\":{p.Item1},\"Name\":\"{p.Item2}\"}}")) + "]}");
			using var server = new LocalGameServer(true);
			uint info = new PBPlayerInfo().CmdNo;
			// the players looked up (home's own lookups first)
			long[] Asked() => server.Requests.Where(f => LocalGameServer.CommandOf(f) == info).Select(f => Sent(f, new PBPlayerInfo()).PlayerId).ToArray();
			TitleToHome();
			Press("SubMenu");
			Press("MyPage");
			// my own page's lookup answered, the ranking's next
			RunUntil(() => Asked().Contains(7));
			server.ReplyTo(info, Info(PBPlayerInfoResp.Status.SUCCESS, "Ben", "Owls", "hi", 4, 9));
			Press("rankingButton");
			// The list's rows start at 0, so row 1 is the second player, id 42, as the final
			// assert shows.
			Press("Content/1/InfoButton");
			CUI_MyPage pop = null;
			RunUntil(() => (pop = UnityEngine.Object.FindObjectsOfType<CUI_MyPage>().FirstOrDefault(p => p.name.StartsWith("MyPage_CranPop"))) != null && Get<Text>(pop, "m_NameText").text == "Ben");
			// The win count carries a unit suffix, while the kill count is the bare number.
			Assert.Equal(("Owls", "hi", "4戦", "9"), (Get<Text>(pop, "m_CuranText").text, Get<Text>(pop, "m_PlayerCommentText").text,
				Get<MyapegeTextList>(pop, "multiHistory").WinCntText.text, Get<MyapegeTextList>(pop, "multiHistory").KillText.text));
			// The first top-three emblem looks up id 41, the first ranking row.
			Press("RankingEmblem1");
			RunUntil(() => Asked().Contains(41));

			server.ReplyTo(info, Info(PBPlayerInfoResp.Status.FAILURE, "", null, null, 0, 0));
			// The second emblem asks for id 42 again, and this time the failure reply opens the
			// ranking's error window.
			Press("RankingEmblem2");
			var ranking = UnityEngine.Object.FindObjectOfType<PlayerRanking>();
			var win = Get<CUICmnMessageWin>(ranking, "m_CommonWindow");
			RunUntil(() => Opened(win));
			Assert.Equal("プレイヤーデータの取得に失敗しました", Message(win));
			// OK on the error window hides the whole ranking, not just the window.
			Press("PlayerRanking/CommonWindow/ButtonSetA/OkButton");
			RunUntil(() => !ranking.gameObject.activeSelf);
			// SkipWhile drops home's own lookups, up to and including this user's page. What
			// follows is 42 for row 1, then 41 and 42 for the two emblems.
			Assert.Equal(new[] { 42L, 41L, 42L }, Asked().SkipWhile(id => id != 7).Skip(1));
		}

		// a ranking of two players: listed, and the top three's emblems look for the two alone
		[Fact]
		public void PlayerRanking_OfTwoPlayers_ListsBoth_WithNoException()
		{
			// Only two ranking players, fewer than the three top emblems; the first row also
			// carries a last character id.
			PastTheTutorial(",\"PBPlayerRankingResp\":{\"Players\":[{\"PlayerId\":41,\"Name\":\"Ada\",\"LastCharacterId\":2},{\"PlayerId\":7,\"Name\":\"Ann\"}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			var errors = new List<string>();
			// Hooked after home is reached, so only exceptions from opening the ranking are
			// collected.
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception) errors.Add(msg + trace); };
			Press("SubMenu");
			Press("MyPage");
			Press("rankingButton");
			// Row 1's button becoming pressable shows that both rows were built.
			RunUntil(() => Host.Presses.Handle("").Contains("Content/1/InfoButton"));
			Assert.Empty(errors);
		}

		// home, started, at its top state
		static bool AtHomeTop() => HomeSceneManager.instance is HomeSceneManager m && Get<Stack<HomeSceneState>>(m, "stateStack")?.Count > 0 && m.IsInitialState();

		/// <summary>
		/// One rank-ranking row with an empty clan name.
		/// </summary>
		static PBRankRankingResp.RankRankingData Row(long id, string name, int rank, int prev) => new PBRankRankingResp.RankRankingData { PlayerId = id, PlayerName = name, RankRanking = rank, PreRankRanking = prev, ClanName = "" };

		[Fact]
		public void RankRanking_OpenFetchesTheSelfListAndShowsMyRankAndChange_AFailedTop10EmptiesTheList()
		{
			PastTheTutorial();
			using var server = new LocalGameServer(true);
			TitleToHome();
			RunUntil(AtHomeTop, 1800);
			// Row ids are derived from this user's long id, so Me is this user and Top is the id
			// one above.
			long me = CNetworkManager.GetLongUserId(CSaveDataManager.Instance.UserData.UserId);
			// The first rank request gets the two-row success, the second gets the failure.
			server.ReplyTo(new PBRankRanking().CmdNo, new PBRankRankingResp { status = PBRankRankingResp.Status.SUCCESS, UpdateTime = "01/01 12:00",
					RankRankingDataList = new List<PBRankRankingResp.RankRankingData> { Row(me + 1, "Top", 1, 1), Row(me, "Me", 3, 5) } })
				.ReplyTo(new PBRankRanking().CmdNo, new PBRankRankingResp { status = PBRankRankingResp.Status.FAILURE });
			var manager = Get<RankRankingManager>(HomeSceneManager.instance, "rankRankingWindowManager");
			var (window, list) = (Get<RankRankingWindow>(manager, "rankRankingWindow"), Get<RankRankingEntryListController>(manager, "listController"));
			var (win, top10) = (Get<CUICmnMessageWin>(window, "cmnMessageWin"), Get<Toggle>(window, "top10RankingTab"));
			var (rankText, diffText, timeText) = (Get<Text>(window, "currentRankingtText"), Get<Text>(window, "rankingDiffText"), Get<Text>(window, "updateTimeText"));

			// the funds panel's rank button
			RunUntil(() => Host.Presses.Handle("").Contains("PlayerRankButton"));
			Host.Presses.Handle("press PlayerRankButton");
			// My rank of 3 against a previous 5 shows a change of 2.
			RunUntil(() => rankText.text == "3");
			Assert.Equal(new[] { "Top", "Me" }, Get<List<RankRankingEntryData>>(list, "m_DataList").Select(e => e.PlayerName));
			Assert.Equal(("2", "01/01 12:00"), (diffText.text, timeText.text));

			// Turning the tab on requests the top ten, which gets the failure reply.
			top10.isOn = true;
			RunUntil(() => Opened(win));
			Assert.Equal("通信に失敗しました。\n通信状態の良い場所で再度お試しください。", Message(win));
			Click(Ok(win));
			// After OK the list is emptied and the update time is hidden.
			RunUntil(() => Get<List<RankRankingEntryData>>(list, "m_DataList").Count == 0);
			Assert.False(timeText.gameObject.activeSelf);
			// Exactly two rank requests were sent, decoded from send2: the self list on opening
			// and the top ten from the tab.
			Assert.Equal(new[] { PBRankRanking.RankingListType.SELF, PBRankRanking.RankingListType.TOP_TEN },
				server.Requests.Where(f => LocalGameServer.CommandOf(f) == new PBRankRanking().CmdNo).Select(f => PBRankRanking.Deserialize(Convert.FromHexString(f["send2"])).ranking_list_type));
		}

		/// <summary>
		/// A ranking clan with only a name and points; its other strings are empty and it has no
		/// members.
		/// </summary>
		static PBClanRankingRecResp.Clan Clan(string name, int points) => new PBClanRankingRecResp.Clan { Name = name, Motto = "", ClanPoint = points, BgEmblemPath = "", MainEmblemPath = "",
			Members = new List<PBClanRankingRecResp.Clan.Member>() };

		[Fact]
		public void ClanRanking_OpenListsTheBannersAndTheClansInServerOrder_AFailureSaysSo()
		{
			// The first ranking request succeeds with one banner and two clans, and the second
			// gets the failure.
			using var server = new LocalGameServer(true)
				.ReplyTo(new PBClanRankingRec().CmdNo, new PBClanRankingRecResp { status = PBClanRankingRecResp.Status.SUCCESS, StartYMDHMS = "", EndYMDHMS = "",
					Banner = new List<PBClanRankingRecResp.BannerData> { new PBClanRankingRecResp.BannerData { RankingId = 3, ImagePass = "b3" } },
					Clans = new List<PBClanRankingRecResp.Clan> { Clan("Owls", 900), Clan("Cats", 500) } })
				.ReplyTo(new PBClanRankingRec().CmdNo, new PBClanRankingRecResp { status = PBClanRankingRecResp.Status.FAILURE, StartYMDHMS = "", EndYMDHMS = "" });
			// the own clan's page
			server.ReplyTo(new PBMyClan().CmdNo, new PBMyClanResp { status = PBMyClanResp.Status.SUCCESS, Name = "Owls", Motto = "", MaxMemberNum = 10, BgEmblemPath = "", MainEmblemPath = "", Message = "",
				Emblem = new PBMyClanResp.ClanEmblem(), Members = new List<PBMyClanResp.Member> { new PBMyClanResp.Member { PlayerId = 1, Name = "Me", position = PBMyClanResp.Member.Position.LEADER } } });
			Screens();
			UnityEngine.SceneManagement.SceneManager.LoadScene("Clan");
			RunUntil(() => UnityEngine.Object.FindObjectOfType<CClan_Belong>()?.gameObject.activeInHierarchy == true);
			var belong = UnityEngine.Object.FindObjectOfType<CClan_Belong>();
			// Passing true includes inactive objects, so the frame is found before it is opened,
			// and Single requires exactly one.
			var frame = UnityEngine.Object.FindObjectsOfType<ClanRankingRecordFrame>(true).Single();
			var (clans, banners, win) = (Get<ClanRankingRecordContoroller>(frame, "m_RankingContoroller"), Get<BannerScrollController>(frame, "m_BannerContoroller"), Get<CUICmnMessageWin>(frame, "m_CommonWindow"));

			Click(Get<Button>(belong, "m_RankingButton"));
			RunUntil(() => Get<List<ClanRankingRecordNodeBase>>(clans, "m_DataList")?.Count == 2);
			// Ranks are numbered from 1 in the server's order, and points are shown as text.
			Assert.Equal(new[] { (1, "Owls", "900"), (2, "Cats", "500") }, Get<List<ClanRankingRecordNodeBase>>(clans, "m_DataList").Select(c => (c.Rank, c.Name, c.ClanPoint)));
			Assert.Equal(3, Assert.Single(Get<List<BannerScrollNodeBase>>(banners, "m_DataList")).RankingId);

			// Closing and reopening sends a second request, which gets the failure reply.
			frame.Close();
			Click(Get<Button>(belong, "m_RankingButton"));
			RunUntil(() => Opened(win));
			Assert.Equal("不明なエラー", Message(win));
			Assert.Equal(2, server.Requests.Count(f => LocalGameServer.CommandOf(f) == new PBClanRankingRec().CmdNo));
		}

		[Fact]
		public void Missions_FromHome_ARowsButtonClaimsItsMission_ReceiveAllTheAchievedDailies_AFailedClaimSaysSo_AndTheHomeButtonGoesBack()
		{
			// the server's dailies, as the stored player's: achieved 7 and 9, not 8
			PastTheTutorial(",\"PBMissionResp\":{\"Daily\":[" + string.Join(",", new[] { (7, "ACHIEVED"), (8, "NOT_ACHIEVED"), (9, "ACHIEVED") }.Select(m =>
				$"{{\"MissionId\":{m.Item1},\"RewardItemType\":{(int)ERewardItemType.MEDAL},\"RewardCount\":100,\"mission_achieved\":\"{m.Item2}\"}}")) + "]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			// the sync's unlock panels, each ended by a tap, until it is done
			RunUntil(() => { foreach (string panel in new[] { "StoryUnlockPanel", "CharacterUnlockPanel" }) Host.Presses.Handle("press " + panel); return !Get<bool>(HomeSceneManager.instance, "initSycnFlag"); }, 1800);
			// The first claim pays 300 medals to hand and sends 50 gift gold to the receive box;
			// the second claim fails.
			server.ReplyTo(new PBMissionDailyReward().CmdNo, new PBMissionDailyRewardResp { status = PBMissionDailyRewardResp.Status.SUCCESS, RewardsList = new List<PBMissionDailyRewardResp.RewardItem> {
					new PBMissionDailyRewardResp.RewardItem { ItemType = (int)ERewardItemType.MEDAL, Num = 300, status = PBMissionDailyRewardResp.RewardItem.Status.SUCCESS },
					new PBMissionDailyRewardResp.RewardItem { ItemType = (int)ERewardItemType.GIFT_GOLD, Num = 50, status = PBMissionDailyRewardResp.RewardItem.Status.SUCCESS_IS_RECEIVE_BOX } } })
				.ReplyTo(new PBMissionDailyReward().CmdNo, new PBMissionDailyRewardResp { status = PBMissionDailyRewardResp.Status.FAILURE });
			var errors = new List<string>();
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception) errors.Add(msg + trace); };
			var home = UnityEngine.Object.FindObjectOfType<CUIHome>();
			// Home's mission badge count before any claim, which should drop by one after a single
			// claim.
			int badge = Get<int>(home, "nowMissionSticker");
			var user = CSaveDataManager.Instance.UserData;
			// Balances before claiming: medals should rise by 300, and gift money stays the same
			// because its item went to the box.
			var (medals, gift) = (user.GMoney, user.RGiftMoney);

			Press("Mission");
			RunUntil(() => UnityEngine.Object.FindObjectOfType<CUIMissions>() != null);
			var missions = UnityEngine.Object.FindObjectOfType<CUIMissions>();
			var win = Get<CUICmnMessageWin>(missions, "m_UICmnMsgWin");
			RunUntil(() => Get<List<CUIMissionScrollData>>(missions, "nowShowMissionDataList")?.Count == 3);
			Press("Content/0/UnlockButton");
			RunUntil(() => Opened(win));
			Assert.Equal("ミッション達成報酬を獲得しました。\n所持制限を超えたものは受け取りボックスに送られました。", Message(win));
			Assert.Equal((medals + 300, gift, badge - 1), (user.GMoney, user.RGiftMoney, Get<int>(home, "nowMissionSticker")));
			Click(Ok(win));
			// Waits for the window to close and for the missions list to be requested a second
			// time, after the claim.
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Closed && server.Requests.Count(f => LocalGameServer.CommandOf(f) == new PBMission().CmdNo) >= 2);

			Press("AllRecieveButton");
			RunUntil(() => Opened(win));
			Assert.Equal("報酬受取に失敗しました。", Message(win));
			// The claim requests carry their reward indices: 1 for the single row, then 1 and 3
			// for receive-all.
			Assert.Equal(new[] { "1", "1,3" }, server.Requests.Where(f => LocalGameServer.CommandOf(f) == new PBMissionDailyReward().CmdNo)
				.Select(f => string.Join(",", PBMissionDailyReward.Deserialize(Convert.FromHexString(f["send2"])).RewardIdx)));
			Click(Ok(win));
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Closed);
			// home's funds panel, which the missions use; home's sync runs to its end
			Press("FundagePanel/HomeButton");
			// Done once the Mission_d scene is unloaded, home is back at its top state, and its
			// home sync flag is false.
			RunUntil(() => !UnityEngine.SceneManagement.SceneManager.GetSceneByName("Mission_d").isLoaded && AtHomeTop()
				&& !Get<bool>(HomeSceneManager.instance, "homeSycnFlag"));
			Assert.Empty(errors);
		}
	}
}
