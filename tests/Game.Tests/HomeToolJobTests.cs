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
	public class HomeToolJobTests : EngineTest
	{
		// the scene table and the static canvas with its message window
		public HomeToolJobTests()
		{
			Screens();
		}

		// a message window's button pressed once the window has opened
		static void Ok(CUICmnMessageWin i_Window, string i_Button)
		{
			RunUntil(() => i_Window.WindowState == AUIMessageWin.EWindowState.Opened);
			Press(i_Button);
		}

		[Fact]
		public void HomeSync_AFailedHomeRequestShowsTheErrorAndReturnsToTitle()
		{
			PastTheTutorial();
			using var server = new LocalGameServer(true).ReplyTo(new PBPlayerInfoHome().CmdNo, new PBPlayerInfoHomeResp { status = PBPlayerInfoHomeResp.Status.FAILURE });
			TitleToHome();
			var win = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("通信エラー", win.TitleText);
			Assert.Contains(new PBPlayerInfoHome().CmdNo, Commands(server));
			Click(Get<Button>(win, "m_ButtonSetA_OkButton"));
			RunUntil(() => Active == "Title");
		}

		// a new player's tutorial weapon window (step 400): the weapon picked joins the weapons, in the played character's first slot
		[Fact]
		public void TheTutorialsWeaponPick_JoinsTheWeapons_InThePlayedCharactersFirstSlot()
		{
			File.WriteAllText(Path.Combine(m_DataPath, "GameServer.json"), "{\"Uiid\":\"u\",\"PlayerId\":\"7\",\"Name\":\"Ann\",\"TutorialStatus\":\"400\"}");
			using var server = new LocalGameServer(true);
			Host.SceneTable.Register();
			SceneManager.LoadScene("Startup");
			Press("StartButton");
			Press("Rifle");
			Press("AfterOkButton");
			RunUntil(() => User.GetCharacterData(1)?.GetWeaponDataFromSlot(0) != null, 1800);
			Assert.Equal(16777472, User.GetCharacterData(1).GetWeaponDataFromSlot(0).WeaponId);
		}

		// the unlock panels of a character not yet viewed, tapped through, make it viewed: the server keeps it, so the next visit
		// home (a new process) does not show them again
		[Fact]
		public void HomeSync_ACharactersUnlockPanelsTappedThrough_DoNotComeBackOnTheNextVisit()
		{
			PastTheTutorial();
			uint viewed = new PBViewedList().CmdNo;
			using (var server = new LocalGameServer(true))
			{
				TitleToHome();
				Press("StoryUnlockPanel");
				Press("CharacterUnlockPanel");
				RunUntil(() => server.Requests.Any(r => LocalGameServer.CommandOf(r) == viewed && Sent(r, new PBViewedList()).AddViewedCharaList.Count > 0));
			}
			EngineHost.Reset();
			using (var server = new LocalGameServer(true))
			{
				TitleToHome();
				RunUntil(() => Commands(server).Contains(viewed));
				EngineHost.Run(60);
				Assert.DoesNotContain("StoryUnlockPanel", Host.Presses.Handle(""));
			}
		}

		// a first gold purchase from the gold list: the age check asks the age, an empty year is refused, the date typed goes to
		// the server, and the purchase goes on to the billing stand-in, which answers unpaid; the gold stays as it was
		[Fact]
		public void GoldList_AFirstPurchaseAsksTheAge_AnEmptyYearIsRefused_AndThePurchaseEndsUnpaid()
		{
			PastTheTutorial(",\"PBShopListResp\":{\"PaidItems\":[{\"Name\":\"100 Gold\",\"ProductId\":\"gold100\",\"Value\":100,\"Description\":\"100 gold\"}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			uint gold = User.RMoney;
			Press("SubMenu");
			Press("Shop");
			Press("TabBOOSTITEM/Button");
			Press("TabBOOSTITEM/Page/List/Content/0");
			var shop = UnityEngine.Object.FindObjectOfType<CUIShopManager>();
			RunUntil(() => Get<CUIShopProductDetailWin>(shop, "ProductDetailWin").WindowState == AUIMessageWin.EWindowState.Opened);
			Press("GoldButotn");
			Ok(Get<CUICmnMessageWin>(shop, "m_UICmnMsgWin"), "UICmnMsgWin/ButtonSetB/OkButton");
			Press("BuyButton");
			var list = UnityEngine.Object.FindObjectOfType<ShopGoldListPanel>();
			var message = Get<CUICmnMessageWin>(list, "m_MessageWin");
			Ok(message, "ShopGoldListPanel/MessageWin/ButtonSetB/OkButton");
			var age = Get<CUICmnMessageWin>(Get<ShopGoldAgeCheckWindow>(list, "ageCheckWin"), "m_MessageWin");
			Press("DecideButton");
			Ok(age, "ageCheckWin/MessageWin/ButtonSetA/OkButton");
			Assert.Equal(("入力エラー", "西暦を入力してください"), (age.TitleText, Message(age)));
			RunUntil(() => age.WindowState == AUIMessageWin.EWindowState.Closed);
			Line("type inputAnNoDomini 1990");
			Line("type inputMonth 4");
			Press("DecideButton");
			Ok(age, "ageCheckWin/MessageWin/ButtonSetB/OkButton");
			RunUntil(() => age.TitleText == "登録完了");
			var sent = Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == new PBAgeInput().CmdNo), new PBAgeInput());
			Assert.Equal((1990, 4), (sent.Year, sent.Month));
			Ok(age, "ageCheckWin/MessageWin/ButtonSetA/OkButton");
			RunUntil(() => message.TitleText == "購入失敗" && message.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal(2, Commands(server).Count(c => c == new PBAgeCheck().CmdNo));
			Assert.Equal(gold, User.RMoney);
		}

		[Fact]
		public void ItemBox_BoostersAreListedInPlatesOf999_StaminaItemsLeftOut_AndAnEmptyBoxSaysSo()
		{
			// the item box's booster page
			SceneManager.LoadScene("ItemBox");
			EngineHost.Step();
			var box = UnityEngine.Object.FindObjectsOfType<CUI_NewItemBoxBooster>(true).Single();
			var none = Get<GameObject>(box, "m_NoneItemText");
			box.Init();
			Assert.True(none.activeSelf);
			Assert.Equal(0, box.GetNowScrollDataCount());

			var user = CSaveDataManager.Instance.UserData;
			user.SetBoostItemData(new CUserBoostItemData(new PBPlayerItemResp.Item { ItemType = (int)EItemType.InGameBooster, Id = 2, Num = 2000 }));
			user.SetBoostItemData(new CUserBoostItemData(new PBPlayerItemResp.Item { ItemType = (int)EItemType.InGameBooster, Id = 0x01000001, Num = 5 }));
			box.Init();
			Assert.False(none.activeSelf);
			Assert.Equal(2, box.GetNowScrollDataCount());
			box.GetScrollItemData(0, out var a, out var b);
			box.GetScrollItemData(1, out var c, out var d);
			Assert.Equal(new[] { 999, 999, 2 }, new[] { a.HaveNum, b.HaveNum, c.HaveNum });
			Assert.Equal("Energy", c.Name);
			Assert.Null(d);
		}
	}
}
