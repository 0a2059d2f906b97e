/*
 * Drives social screens against LocalGameServer: purchase history tabs, login bonus windows after
 * home's sync, and the topic and clan chat boards. PastTheTutorial stores the player with extra
 * JSON fields, and TitleToHome brings the game to home. Press and Line act on UI elements by path
 * through Host.Presses. Asserts read private UI fields through Get and decode sent requests with
 * Sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class SocialJobTests : EngineTest
	{
		[Fact]
		public void PurchaseHistory_ShowsTheUseGoldTab_AndAnEmptyTabSaysNone()
		{
			using var server = new LocalGameServer(true).ReplyTo(new PBPlayerBalanceHistoryList().CmdNo, new PBPlayerBalanceHistoryListResp { status = PBPlayerBalanceHistoryListResp.Status.SUCCESS,
				UseGolds = new List<PBPlayerBalanceHistoryListResp.Gold> { new PBPlayerBalanceHistoryListResp.Gold { Name = "pack", Price = 120 } } });
			Screens();
			// Gift 10 plus bought 25 gives the total of 35 checked below.
			User.RGiftMoney = 10;
			User.RBuyMoney = 25;
			SceneManager.LoadScene("Purchase_history");
			EngineHost.Step();
			var detail = UnityEngine.Object.FindObjectOfType<CUIPurchaseHistoryDetail>();
			var tabs = Get<List<CUIPurchaseHistoryDetail.CTab>>(detail, "m_TabList");
			// the screen asks for the history as it starts
			Assert.True(detail.IsConneecting);
			RunUntil(() => !detail.IsConneecting);

			// The single use-gold row sits on the first tab, which is current and hides its none
			// text; the second tab has no rows and shows that text.
			Assert.Equal("pack", detail.GetScrollItemData_Gold(0).Name);
			Assert.Same(tabs[0], detail.CurrentTab);
			Assert.False(Get<GameObject>(tabs[0], "m_NoneItemText").activeSelf);
			Assert.Equal("35", Get<Text>(detail, "m_TotalGoldText").text);
			Press("TabUSEMEDAL/Button");
			Assert.Same(tabs[1], detail.CurrentTab);
			Assert.True(Get<GameObject>(tabs[1], "m_NoneItemText").activeSelf);
		}

		// two login bonuses, each claimed and closed in turn; home's sync then goes on to the rank change
		[Fact]
		public void LoginBonus_EachWindowsOkOpensTheNext_AndAfterTheLastHomesSyncGoesOnToTheRankChange()
		{
			// Two special bonuses, Spring and Winter, plus a rank change from 2 to 3 for home's
			// sync to reach after them.
			PastTheTutorial(",\"PrevPlayerRank\":2,\"PlayerRank\":3,\"PBPlayerInfoHomeResp\":{\"LoginBonusList\":[{\"Type\":\"Special\",\"BonusTitle\":\"Spring\",\"ItemList\":[{\"ItemType\":6,\"Num\":50}]},"
				+ "{\"Type\":\"Special\",\"BonusTitle\":\"Winter\",\"ItemList\":[{\"ItemType\":6,\"Num\":20}]}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			LoginBonusManager window = null;
			RunUntil(() => (window = UnityEngine.Object.FindObjectOfType<LoginBonusManager>()) != null, 1800);
			// the day's reward window takes a press once it has opened
			var reward = Get<CUICmnMessageWin>(window, "RecieveWindow");
			// Each pass waits for the reward window, then presses its OK and the bonus window's
			// OK, which brings up the next bonus title.
			foreach (string title in new[] { "Spring", "Winter" })
			{
				Assert.Equal(title, Get<Text>(window, "MainWindowTitleText").text);
				RunUntil(() => reward.WindowState == AUIMessageWin.EWindowState.Opened, 1800);
				Line("press RecieveWindow/ButtonSetA/OkButton");
				Line("press LoginBonusWindow(Clone)/OkButton");
			}
			// After the last bonus the login bonus object is inactive.
			Assert.False(window.gameObject.activeSelf);
			Press("StoryUnlockPanel");
			// Handle with an empty line lists what can be pressed; the wait ends when a character
			// unlock panel is listed and pressing it returns null, or when the rank change window
			// is found under home.
			RunUntil(() => Host.Presses.Handle("").Contains("CharacterUnlockPanel") ? Host.Presses.Handle("press CharacterUnlockPanel") == null : HomeSceneManager.instance.transform.Find("HomeRankChangeWindow(Clone)"));
		}

		// the chat over home, hidden until its button: a topic's board, a line posted there, back to the topics; a line on the clan board
		[Fact]
		public void Chat_ATopicOpensItsBoard_ALineIsPosted_ReturnListsTheTopics_AndTheClanBoardPosts()
		{
			PastTheTutorial(",\"PBGlobalTopicListResp\":{\"GlobalTopics\":[{\"TopicId\":501,\"TopicName\":\"Maps\"},{\"TopicId\":502,\"TopicName\":\"Guns\"}]},"
				+ "\"PBGlobalBoardResp\":{\"GlobalBoardMessages\":[{\"Name\":\"Ada\",\"Message\":\"Hi\",\"UserId\":41}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			// Posting on the clan board is refused before the chat has been opened.
			Assert.Contains("can't be used now", Host.Presses.Handle("press ClanChat/PostButton"));
			Press("ChatButton");
			// The second topic, Guns, whose id is 502.
			Press("Topic(Clone)#2");
			var global = UnityEngine.Object.FindObjectOfType<GlobalChatPannelController>();
			// Waits until the board's first line, the stored message from Ada, ends with Hi.
			RunUntil(() => Get<Transform>(global, "globalChatContentNode").GetComponentInChildren<Text>()?.text.EndsWith("Hi</color>") == true);
			Assert.Equal("Guns", Get<Text>(global, "topicTitle").text);
			// the board was asked for by the topic's id
			Assert.Equal(502L, Sent(server.Requests.First(f => LocalGameServer.CommandOf(f) == new PBGlobalBoard().CmdNo), new PBGlobalBoard()).TopicId);
			Line("type Board/MessageInputField Meet at the harbour");
			Press("Board/PostButton");
			Press("ReturnButton");
			// Return lists the topics again.
			RunUntil(() => Host.Presses.Handle("").Contains("Topic(Clone)#2"));
			Line("type ClanChat/MessageInputField Eight tonight");
			Press("ClanChat/PostButton");
			RunUntil(() => Commands(server).Count(c => c == new PBClanBoard().CmdNo) == 2);
			// The last global board request carries topic 502 and the typed line; the last clan
			// board request carries the clan line.
			var post = Sent(server.Requests.Last(f => LocalGameServer.CommandOf(f) == new PBGlobalBoard().CmdNo), new PBGlobalBoard());
			Assert.Equal((502L, "Meet at the harbour"), (post.TopicId, post.ChatMessage));
			Assert.Equal("Eight tonight", Sent(server.Requests.Last(f => LocalGameServer.CommandOf(f) == new PBClanBoard().CmdNo), new PBClanBoard()).Message);
		}

	}
}
