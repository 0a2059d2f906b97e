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
			using var server = new LocalGameServer().ReplyTo(migrate, new PBMigrationResp { status = PBMigrationResp.Status.ERROR_PASSWORD_OR_MIGRATION_CODE })
				.ReplyTo(migrate, new PBMigrationResp { status = PBMigrationResp.Status.SUCCESS });
			SceneManager.LoadScene("DataConvert_Input");
			RunUntil(() => AGameInfo.Current is CGameInfo_DataConvert_Input g && g.IsMatchInProgress);
			var ui = UnityEngine.Object.FindObjectOfType<CUIDataConvert_Input>();
			var win = Get<CUICmnMessageWin>(ui, "m_UICmnMsgWin");
			var enter = Get<Button>(ui, "m_EnterButton");
			InputField code = Get<InputField>(Get<object>(ui, "m_CodeInput"), "m_InputText"), pass = Get<InputField>(Get<object>(ui, "m_PassInput"), "m_InputText");
			bool titleLoaded = false;
			SceneManager.sceneLoaded += (scene, mode) => titleLoaded |= string.Equals(scene.name, "title", StringComparison.OrdinalIgnoreCase);

			code.text = "abcd1234efgh";
			pass.text = "pw1";
			Assert.False(enter.interactable);
			pass.text = "pw12";
			Assert.True(enter.interactable);
			Click(enter);
			RunUntil(() => Shows(win, "引き継ぎエラー"));
			Assert.Equal("この引き継ぎIDとパスワードはご利用できません。", Message(win));
			Click(Ok(win));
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
			Assert.Equal(("ABCD1234EFGH", "PW12", CWebRequestManager.Instance.GetUIID()), (sent.MigrationCode, sent.Password, sent.Uiid));
		}

		// home's treasure button opens the list over home: a closed box's open is refused while another box opens, and home
		// syncs again once its home button closes the list
		[Fact]
		public void TreasureBox_TheListOverHome_RefusesAnOpenWhileAnotherOpens_AndHomeSyncsAfterwards()
		{
			PastTheTutorial(",\"PBViewedListResp\":{\"ViewedTutorialPage\":[15,16,21]},\"PBTreasureListResp\":{\"TreasureBoxes\":[{\"Id\":1,\"Name\":\"box1\",\"Status\":\"OPENING\",\"OpenTime\":3600},{\"Id\":2,\"Name\":\"box2\",\"Status\":\"CLOSE\",\"OpenTime\":60}]}");
			uint open = new PBTreasureOpen().CmdNo, sync = new PBPlayerInfoHome().CmdNo;
			using var server = new LocalGameServer(true);
			TitleToHome();
			// the sync's unlock panels, each ended by a tap, until it is done
			RunUntil(() =>
			{
				foreach (string panel in new[] { "StoryUnlockPanel", "CharacterUnlockPanel" }) Host.Presses.Handle("press " + panel);
				EngineHost.Step();
				return !Get<bool>(HomeSceneManager.instance, "initSycnFlag");
			}, 1800);
			Press("TreasureBox");
			RunUntil(() => UnityEngine.Object.FindObjectOfType<TreasureBoxList>() is TreasureBoxList list && list.transform.parent == HomeSceneManager.instance.transform && Get<List<TreasureBoxNode>>(list, "nodeList")[1].CacheData != null);
			var win = Get<CUICmnMessageWin>(Get<TreasureOpenWindowController>(UnityEngine.Object.FindObjectOfType<TreasureBoxList>(), "treasureOpenWindowController"), "cmnMessageWin");
			Press("Box1/UnopenedFrame/OpenButton");
			RunUntil(() => Shows(win, "開封失敗"));
			Press("OpenWindow/cmnMessageWin/ButtonSetA/OkButton");
			Assert.DoesNotContain(open, Commands(server));
			int syncs = Commands(server).Count(c => c == sync);
			Press("HomeButton");
			RunUntil(() => Commands(server).Count(c => c == sync) == syncs + 1);
		}

		[Fact]
		public void ItemBox_CostumeSell_ConfirmSendsTheSale_SuccessRemovesTheCostumeAndAddsMedals_RefusalKeepsIt()
		{
			uint sell = new PBSellItem().CmdNo;
			using var server = new LocalGameServer(true).ReplyTo(sell, new PBSellItemResp { status = PBSellItemResp.Status.ERROR_CANNOT_SELL_ITEM })
				.ReplyTo(sell, new PBSellItemResp { status = PBSellItemResp.Status.SUCCESS });
			// the item box's costume page (it lists the costumes of the player's characters), with its data window and buy window
			User.SetCharacterData(new CUserCharacterData { characterId = 1 });
			SceneManager.LoadScene("ItemBox");
			RunUntil(() => AGameInfo.Current is CGameInfo_NewItemBox info && info.IsMatchInProgress);
			UnityEngine.Object.FindObjectOfType<CUI_NewItemBox>().OnClick_TabButton(CUI_NewItemBox.ETabTypes.CLOTHES);
			var page = UnityEngine.Object.FindObjectOfType<CUI_NewItemBoxCostume>();
			var data = Get<CUI_CostumeDataWindow>(page, "m_CostumeDataWindow");
			var buy = Get<CUIBuyWindowController>(page, "m_CUIBuyWindowController");
			var win = Get<CUICmnMessageWin>(buy, "m_CmnMessageWin");
			User.SetClothesData(new CUserClothesData { clothesId = 101, count = 1 });
			uint medals = User.GMoney;
			var sold = new List<bool>();

			foreach (var expected in new[] { false, true })
			{
				data.Set(CResourceManager.Instance.DB.GetClothesDef(101), 0, buy, sold.Add);
				data.Open();
				data.OnClick_SellButton();
				RunUntil(() => Shows(win, "売却確認"));
				Assert.StartsWith("TohkaTopsを売却します。", Message(win));
				Click(Ok(win));
				if (!expected)
				{
					RunUntil(() => Shows(win, "エラー"));
					Assert.Equal("売却できませんでした。", Message(win));
					Click(Ok(win));
				}
				RunUntil(() => sold.Count == (expected ? 2 : 1));
				Assert.Equal(expected, sold.Last());
				Assert.Equal(expected, User.GetClothesData(101) == null);
			}
			Assert.Null(User.GetClothesData(101));
			Assert.Equal(medals + 40, User.GMoney);
			Assert.False(buy.gameObject.activeSelf || data.gameObject.activeSelf);
			var item = Sent(server.Requests.Last(r => LocalGameServer.CommandOf(r) == sell), new PBSellItem()).SellItems.Single();
			Assert.Equal(((int)ERewardItemType.COSTUME, 101, 1), (item.SellType, item.SellItemId, item.Num));
		}
	}
}
