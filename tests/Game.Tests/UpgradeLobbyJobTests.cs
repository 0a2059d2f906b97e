/*
 * Drives the game from the title screen to home against a local game server, then checks two
 * screens end to end. The data-convert form must refuse bad password pairs without contacting the
 * server, then show the issued code. The treasure-box receive button must credit the reward and
 * clear the opening flag. Screen state is read through private fields fetched with Get, and every
 * press waits for a window to reach Opened or Closed first.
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
	public class UpgradeLobbyJobTests : EngineTest
	{
		[Fact]
		public void DataConvert_Generate_RefusesBadPasswordsAndShowsTheIssuedCode_WhoseOkGoesHome()
		{
			uint generate = new PBMigrationCodeGenerate().CmdNo;
			PastTheTutorial();
			using var server = new LocalGameServer(true).ReplyTo(generate, new PBMigrationCodeGenerateResp { status = PBMigrationCodeGenerateResp.Status.SUCCESS, MigrationCode = "ABCD1234EFGH" });
			var errors = new List<string>();
			// Exceptions logged during the flow are collected, so the final assertion fails on
			// errors the UI would otherwise swallow.
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception) errors.Add(msg); };
			TitleToHome();
			Press("SubMenu");
			Press("DataConvert");
			var info = UnityEngine.Object.FindObjectOfType<CGameInfo_DataConvert>();
			var code = Get<Text>(info, "m_CodeText");
			var refused = Get<CUICmnMessageWin>(info, "m_CommonWindow");
			// Each pair breaks one rule: seven characters, thirteen characters, or two fields that
			// differ, and each must open the refusal window, which is closed before the next try.
			foreach (var (p, a) in new[] { ("short7x", "short7x"), ("thirteen13131", "thirteen13131"), ("password1", "password2") })
			{
				Line("type PasswordField " + p);
				Line("type PasswordResnter " + a);
				Press("GenerateButton");
				RunUntil(() => refused.WindowState == AUIMessageWin.EWindowState.Opened);
				Press("CommonWindow/ButtonSetA/OkButton");
				RunUntil(() => refused.WindowState == AUIMessageWin.EWindowState.Closed);
			}
			// Refusal happens on the client, so no attempt may have posted the generate command.
			Assert.DoesNotContain(server.Requests, r => LocalGameServer.CommandOf(r) == generate);
			Line("type PasswordField password1");
			Line("type PasswordResnter password1");
			Press("GenerateButton");
			RunUntil(() => code.text == "ABCD1234EFGH");
			// Single also proves the valid press sent exactly one generate request; its body
			// arrives hex-encoded in send2.
			var form = server.Requests.Single(r => LocalGameServer.CommandOf(r) == generate);
			// the fields upper-case what is typed
			Assert.Equal("PASSWORD1", PBMigrationCodeGenerate.Deserialize(Convert.FromHexString(form["send2"]), new PBMigrationCodeGenerate()).Password);
			var success = Get<CUICmnMessageWin>(info, "m_SuccessWindow");
			RunUntil(() => success.WindowState == AUIMessageWin.EWindowState.Opened);
			Press("SuccessWindow/ButtonSetA/OkButton");
			// Reaching home takes many frames, so the wait is raised to 900.
			RunUntil(() => Active == "home", 900);
			Assert.Empty(errors);
		}

		[Fact]
		public void TreasureBox_ReceiveAddsTheRewardsAndClearsTheOpeningFlag()
		{
			uint receipt = new PBTreasureOpenReceipt().CmdNo;
			// The extra JSON adds one opened box with Id 9 and a receipt reply granting a reward
			// of 300.
			PastTheTutorial(",\"PBViewedListResp\":{\"ViewedTutorialPage\":[15,16,21]},\"PBTreasureListResp\":{\"TreasureBoxes\":[{\"Id\":9,\"Name\":\"box\",\"Status\":\"OPENED\"}]}," +
				"\"PBTreasureOpenReceiptResp\":{\"ReceiveItems\":[{\"RewardType\":6,\"Num\":300}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			var user = CMonoSingleton<CSaveDataManager>.Instance.UserData;
			// The flag is set by hand so the receive step can be seen to clear it.
			user.SetTreasureBoxOpen(true);
			uint medals = user.GMoney;
			Press("SideMenu/TreasureBox");
			TreasureBoxList boxes = null;
			RunUntil(() => (boxes = UnityEngine.Object.FindObjectOfType<TreasureBoxList>()) != null);
			var ctrl = Get<TreasureOpenWindowController>(boxes, "treasureOpenWindowController");
			// Waiting for the first node's cached data keeps the press from acting on an empty
			// row.
			RunUntil(() => Get<List<TreasureBoxNode>>(boxes, "nodeList")[0].CacheData != null);
			var result = Get<TreasureOpenResultWin>(ctrl, "treasureOpenResult");
			Press("Box0/OpenedFrame/ReceiveButton");
			RunUntil(() => result.WindowState != AUIMessageWin.EWindowState.Closed);
			// Example: 1000 before the receipt must become 1300 after it.
			Assert.Equal(medals + 300, user.GMoney);
			Assert.False(user.EnableNowOpenTreasureBox());
			Assert.Equal(9, PBTreasureOpenReceipt.Deserialize(Convert.FromHexString(server.Requests.First(r => LocalGameServer.CommandOf(r) == receipt)["send2"]), new PBTreasureOpenReceipt()).Id);
		}
	}
}
