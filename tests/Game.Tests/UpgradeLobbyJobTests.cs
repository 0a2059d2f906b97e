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
	public class UpgradeLobbyJobTests : EngineTest
	{
		[Fact]
		public void DataConvert_Generate_RefusesBadPasswordsAndShowsTheIssuedCode()
		{
			uint generate = new PBMigrationCodeGenerate().CmdNo;
			PastTheTutorial();
			using var server = new LocalGameServer(true).ReplyTo(generate, new PBMigrationCodeGenerateResp { status = PBMigrationCodeGenerateResp.Status.SUCCESS, MigrationCode = "ABCD1234EFGH" });
			TitleToHome();
			Press("SubMenu");
			Press("DataConvert");
			var info = UnityEngine.Object.FindObjectOfType<CGameInfo_DataConvert>();
			var code = Get<Text>(info, "m_CodeText");
			var refused = Get<CUICmnMessageWin>(info, "m_CommonWindow");
			foreach (var (p, a) in new[] { ("short7x", "short7x"), ("thirteen13131", "thirteen13131"), ("password1", "password2") })
			{
				Line("type PasswordField " + p);
				Line("type PasswordResnter " + a);
				Press("GenerateButton");
				RunUntil(() => refused.WindowState == AUIMessageWin.EWindowState.Opened);
				Press("CommonWindow/ButtonSetA/OkButton");
				RunUntil(() => refused.WindowState == AUIMessageWin.EWindowState.Closed);
			}
			Assert.DoesNotContain(server.Requests, r => LocalGameServer.CommandOf(r) == generate);
			Line("type PasswordField password1");
			Line("type PasswordResnter password1");
			Press("GenerateButton");
			RunUntil(() => code.text == "ABCD1234EFGH");
			var form = server.Requests.Single(r => LocalGameServer.CommandOf(r) == generate);
			// the fields upper-case what is typed
			Assert.Equal("PASSWORD1", PBMigrationCodeGenerate.Deserialize(Convert.FromHexString(form["send2"]), new PBMigrationCodeGenerate()).Password);
		}

		[Fact]
		public void GlobalChat_LoadsTopicsAndSelectingOneShowsItsBoard()
		{
			using var server = new LocalGameServer()
				.Reply(new PBGlobalTopicListResp { GlobalTopics = new List<PBGlobalTopicListResp.GlobalTopic> { new PBGlobalTopicListResp.GlobalTopic { TopicId = 77, TopicName = "raid", CommentNumber = 2 } } })
				.Reply(new PBGlobalBoardResp { GlobalBoardMessages = new List<PBGlobalBoardResp.GlobalBoard> { new PBGlobalBoardResp.GlobalBoard { Name = "ann", Message = "hello", UserId = 5 } } });
			var go = new GameObject("GlobalChat");
			go.SetActive(false);
			var chat = go.AddComponent<GlobalChatPannelController>();
			var row = Make<GlobalChatTopicDetailsController>();
			row.button = row.gameObject.AddComponent<Button>();
			var rowText = row.gameObject.AddComponent<Text>();
			foreach (var f in new[] { "title", "commentNumber", "lastCommentDate" }) Set(row, f, rowText);
			var msg = Make<ChatMessageDetailsController>();
			Set(msg, "message", msg.gameObject.AddComponent<Text>());
			Transform topics = new GameObject("topics").transform, content = new GameObject("content").transform;
			var title = Make<Text>();
			foreach (var (f, v) in new (string, object)[] { ("globalChatTopicNode", topics), ("globalChatContentNode", content), ("topicPrefab", row.gameObject),
				("otherPlayerGlobalChatPrefab", msg.gameObject), ("playerGlobalChatPrefab", msg.gameObject), ("topicTitle", title), ("tabManager", Make<TabManager>()),
				("refreshTopicListButton", Make<TemplateButtonController>()), ("noTopicFound", new GameObject()), ("globalTopicObject", new GameObject()),
				("globalContentObject", new GameObject()), ("backButton", new GameObject()), ("searchField", new GameObject()), ("searchButton", new GameObject()) })
				Set(chat, f, v);
			go.SetActive(true);

			RunUntil(() => topics.childCount == 1);
			Click(topics.GetChild(0).GetComponent<Button>());
			RunUntil(() => content.childCount == 1);
			Assert.Equal("raid", title.text);
			Assert.Contains("hello", content.GetChild(0).GetComponent<Text>().text);
			var forms = server.Requests.ToArray();
			Assert.Equal(77, PBGlobalBoard.Deserialize(Convert.FromHexString(forms[1]["send2"]), new PBGlobalBoard()).TopicId);
		}

		[Fact]
		public void TreasureBox_ReceiveAddsTheRewardsAndClearsTheOpeningFlag()
		{
			uint receipt = new PBTreasureOpenReceipt().CmdNo;
			PastTheTutorial(",\"PBViewedListResp\":{\"ViewedTutorialPage\":[15,16,21]},\"PBTreasureListResp\":{\"TreasureBoxes\":[{\"Id\":9,\"Name\":\"box\",\"Status\":\"OPENED\"}]}," +
				"\"PBTreasureOpenReceiptResp\":{\"ReceiveItems\":[{\"RewardType\":6,\"Num\":300}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			var user = CMonoSingleton<CSaveDataManager>.Instance.UserData;
			user.SetTreasureBoxOpen(true);
			uint medals = user.GMoney;
			Press("SideMenu/TreasureBox");
			TreasureBoxList boxes = null;
			RunUntil(() => (boxes = UnityEngine.Object.FindObjectOfType<TreasureBoxList>()) != null);
			var ctrl = Get<TreasureOpenWindowController>(boxes, "treasureOpenWindowController");
			RunUntil(() => Get<List<TreasureBoxNode>>(boxes, "nodeList")[0].CacheData != null);
			var result = Get<TreasureOpenResultWin>(ctrl, "treasureOpenResult");
			Press("Box0/OpenedFrame/ReceiveButton");
			RunUntil(() => result.WindowState != AUIMessageWin.EWindowState.Closed);
			Assert.Equal(medals + 300, user.GMoney);
			Assert.False(user.EnableNowOpenTreasureBox());
			Assert.Equal(9, PBTreasureOpenReceipt.Deserialize(Convert.FromHexString(server.Requests.First(r => LocalGameServer.CommandOf(r) == receipt)["send2"]), new PBTreasureOpenReceipt()).Id);
		}
	}
}
