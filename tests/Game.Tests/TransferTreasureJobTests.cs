/*
 * Drives the data transfer input screen and two home screens, the treasure box list and the item
 * box's costume sale, against LocalGameServer replies queued per command. Shows waits for a
 * message window to be open with a given title. Tests press UI elements by path, wait on window
 * states, then decode the last request of a command to check what was sent.
 */
using System;
using System.Collections.Generic;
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
	public class TransferTreasureJobTests : EngineTest
	{
		/// <summary>
		/// True only once the window is fully Opened and its title matches.
		/// </summary>
		static bool Shows(CUICmnMessageWin w, string title) => w.WindowState == AUIMessageWin.EWindowState.Opened && w.TitleText == title;

		// the scene table and the static canvas with its message window
		public TransferTreasureJobTests()
		{
			Screens();
		}

		[Fact]
		public void DataConvert_Input_RefusedCodeShowsTheMessageAndClearsTheFields_AcceptedCodeReturnsToTheTitle()
		{
			uint migrate = new PBMigration().CmdNo;
			// The first migration is refused, the second accepted.
			using var server = new LocalGameServer().ReplyTo(migrate, new PBMigrationResp { status = PBMigrationResp.Status.ERROR_PASSWORD_OR_MIGRATION_CODE })
				.ReplyTo(migrate, new PBMigrationResp { status = PBMigrationResp.Status.SUCCESS });
			SceneManager.LoadScene("DataConvert_Input");
			RunUntil(() => AGameInfo.Current is CGameInfo_DataConvert_Input g && g.IsMatchInProgress);
			var ui = UnityEngine.Object.FindObjectOfType<CUIDataConvert_Input>();
			var win = Get<CUICmnMessageWin>(ui, "m_UICmnMsgWin");
			var enter = Get<Button>(ui, "m_EnterButton");
			InputField code = Get<InputField>(Get<object>(ui, "m_CodeInput"), "m_InputText"), pass = Get<InputField>(Get<object>(ui, "m_PassInput"), "m_InputText");
			bool titleLoaded = false;
			// Records any load of a scene named title, ignoring case, so the test can tell the
			// title loads only after the OK.
			SceneManager.sceneLoaded += (scene, mode) => titleLoaded |= string.Equals(scene.name, "title", StringComparison.OrdinalIgnoreCase);

			code.text = "abcd1234efgh";
			pass.text = "pw1";
			// A three-character password leaves Enter disabled; four characters enable it.
			Assert.False(enter.interactable);
			pass.text = "pw12";
			Assert.True(enter.interactable);
			Click(enter);
			RunUntil(() => Shows(win, "引き継ぎエラー"));
			Assert.Equal("この引き継ぎIDとパスワードはご利用できません。", Message(win));
			Click(Ok(win));
			// Closing the refusal clears both fields and re-enables code input, leaving Enter
			// disabled.
			RunUntil(() => code.text == "" && code.interactable);
			Assert.Equal(("", false), (pass.text, enter.interactable));

			code.text = "abcd1234efgh";
			pass.text = "pw12";
			Click(enter);
			var done = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
			RunUntil(() => Shows(done, "引き継ぎ完了"));
			Assert.False(titleLoaded);
			Click(Ok(done));
			RunUntil(() => titleLoaded && string.Equals(SceneManager.GetActiveScene().name, "title", StringComparison.OrdinalIgnoreCase));
			var sent = PBMigration.Deserialize(Convert.FromHexString(server.Requests.Last(r => LocalGameServer.CommandOf(r) == migrate)["send2"]));
			// The code and password are sent upper-cased, together with the device's UIID.
			Assert.Equal(("ABCD1234EFGH", "PW12", CWebRequestManager.Instance.GetUIID()), (sent.MigrationCode, sent.Password, sent.Uiid));
		}

		// home's treasure button opens the list over home: a closed box's open is refused while another box opens, and home
		// syncs again once its home button closes the list
		[Fact]
		public void TreasureBox_TheListOverHome_RefusesAnOpenWhileAnotherOpens_AndHomeSyncsAfterwards()
		{
			// Box 1 is already opening and box 2 is closed.
			PastTheTutorial(",\"PBViewedListResp\":{\"ViewedTutorialPage\":[15,16,21]},\"PBTreasureListResp\":{\"TreasureBoxes\":[{\"Id\":1,\"Name\":\"box1\",\"Status\":\"OPENING\",\"OpenTime\":3600},{\"Id\":2,\"Name\":\"box2\",\"Status\":\"CLOSE\",\"OpenTime\":60}]}");
			uint open = new PBTreasureOpen().CmdNo, sync = new PBPlayerInfoHome().CmdNo;
			using var server = new LocalGameServer(true);
			TitleToHome();
			// the sync's unlock panels, each ended by a tap, until it is done
			RunUntil(() =>
			{
				// Each frame presses whichever unlock panel is up, until home's init sync flag
				// clears; up to 1800 frames are allowed.
				foreach (string panel in new[] { "StoryUnlockPanel", "CharacterUnlockPanel" }) Host.Presses.Handle("press " + panel);
				EngineHost.Step();
				return !Get<bool>(HomeSceneManager.instance, "initSycnFlag");
			}, 1800);
			Press("TreasureBox");
			// Waits for the list placed under home with its second node's data filled in.
			RunUntil(() => UnityEngine.Object.FindObjectOfType<TreasureBoxList>() is TreasureBoxList list && list.transform.parent == HomeSceneManager.instance.transform && Get<List<TreasureBoxNode>>(list, "nodeList")[1].CacheData != null);
			var win = Get<CUICmnMessageWin>(Get<TreasureOpenWindowController>(UnityEngine.Object.FindObjectOfType<TreasureBoxList>(), "treasureOpenWindowController"), "cmnMessageWin");
			// Opening the closed box while box 1 opens is refused on the client: a failure window
			// and no open request.
			Press("Box1/UnopenedFrame/OpenButton");
			RunUntil(() => Shows(win, "開封失敗"));
			Press("OpenWindow/cmnMessageWin/ButtonSetA/OkButton");
			Assert.DoesNotContain(open, Commands(server));
			// Counts the syncs so far; the home button must add exactly one.
			int syncs = Commands(server).Count(c => c == sync);
			Press("HomeButton");
			RunUntil(() => Commands(server).Count(c => c == sync) == syncs + 1);
		}

		// the item box's costume page from home: a plate opens its detail, whose sell is confirmed and sent; the server's
		// refusal keeps the costume, its success removes it and adds the medals
		[Fact]
		public void ItemBox_CostumeSell_ConfirmSendsTheSale_SuccessRemovesTheCostumeAndAddsMedals_RefusalKeepsIt()
		{
			// One costume, id 101, with a count of 1.
			PastTheTutorial(",\"PBCharacterInfoResp\":{\"CharacterInfo\":[{\"CharacterId\":1,\"WeaponSlot1Id\":-1,\"WeaponSlot2Id\":-1,\"WeaponSlot3Id\":-1,\"WeaponSlot4Id\":-1}]},\"PBPlayerItemResp\":{\"Items\":[{\"Id\":101,\"ItemType\":5,\"Num\":1}]}");
			uint sell = new PBSellItem().CmdNo;
			using var server = new LocalGameServer(true).ReplyTo(sell, new PBSellItemResp { status = PBSellItemResp.Status.ERROR_CANNOT_SELL_ITEM })
				.ReplyTo(sell, new PBSellItemResp { status = PBSellItemResp.Status.SUCCESS });
			TitleToHome();
			foreach (string name in new[] { "SubMenu", "ItemBox", "TabCLOTHES/Button" }) Press(name);
			var win = Get<CUICmnMessageWin>(Get<CUIBuyWindowController>(UnityEngine.Object.FindObjectOfType<CUI_NewItemBoxCostume>(), "m_CUIBuyWindowController"), "m_CmnMessageWin");
			uint medals = User.GMoney;
			// The first pass gets the refusal and the costume stays; the second gets the success
			// and it is gone.
			foreach (var expected in new[] { false, true })
			{
				Press("Plate0/Button");
				Press("SellButton");
				RunUntil(() => Shows(win, "売却確認"));
				Assert.StartsWith("TohkaTopsを売却します。", Message(win));
				Press("OkButton");
				if (!expected)
				{
					RunUntil(() => Shows(win, "エラー"));
					Assert.Equal("売却できませんでした。", Message(win));
					Press("OkButton");
				}
				RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Closed && (User.GetClothesData(101) == null) == expected);
			}
			// Only the successful sale adds medals, 40 in total.
			Assert.Equal(medals + 40, User.GMoney);
			var item = Sent(server.Requests.Last(r => LocalGameServer.CommandOf(r) == sell), new PBSellItem()).SellItems.Single();
			// The sale names the costume type, item 101 and a count of 1.
			Assert.Equal(((int)ERewardItemType.COSTUME, 101, 1), (item.SellType, item.SellItemId, item.Num));
		}
	}
}
