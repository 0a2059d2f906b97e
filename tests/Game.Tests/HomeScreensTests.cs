using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class HomeScreensTests : EngineTest
	{
		static void Opened<T>(string scene) where T : AGameInfo
		{
			RunUntil(() => Active == scene && UnityEngine.Object.FindObjectOfType<T>() is T info && info.IsMatchInProgress, 1800);
		}

		// the stand-in with its stored player: registered, the tutorial done
		LocalGameServer StoredPlayer()
		{
			PastTheTutorial();
			return new LocalGameServer(true);
		}

		// the program starts and the user presses Start; the exceptions logged
		static List<string> StartHome()
		{
			var errors = new List<string>();
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception) errors.Add(msg); };
			Host.SceneTable.Register();
			SceneManager.LoadScene("Startup");
			Press("StartButton");
			return errors;
		}

		[Fact]
		public void APlayerPastTheTutorial_GoesFromTitleHome_AndThroughHomesButtonsToEachScreen_AndBack()
		{
			using var server = StoredPlayer();
			var errors = StartHome();
			// each screen loaded in place of home, or over it (the character custom)
			foreach (var (menu, button, scene) in new[] { ("SubMenu", "Shop", "ShopDev"), ("SubMenu", "Gacha", "Gacha_Simple"), (null, "ReceivingBox", "ReceivingBox"), ("SubMenu", "PurchaseHistory", "Purchase_history"),
				(null, "Matching", "Matching"), ("SubMenu", "ItemBox", "ItemBox"), ("SubMenu", "Option", "Option"), ("SubMenu", "DataConvert", "DataConvert"), (null, "Equip", "CharacterCustom"),
				(null, "Clan", "Clan"), ("SubMenu", "PartyList", "PartyList"), (null, "Coop", "Cooperation") })
			{
				Opened<CGameInfo_Home>("home");
				if (menu != null) Press(menu);
				Press(button);
				RunUntil(() => SceneManager.GetSceneByName(scene).isLoaded, 900);
				Press("HomeButton");
				RunUntil(() => !SceneManager.GetSceneByName(scene).isLoaded, 900);
			}
			Opened<CGameInfo_Home>("home");
			Assert.Equal("Ann", CSaveDataManager.Instance.UserData.UserName);
			Assert.Empty(errors);
		}

		// home's sync, a window after another: the unlock panels end at taps, the rank change closes, the review's
		// answer goes to the server (and the store opens), the information closes, the opened-treasure notice is declined
		[Fact]
		public void HomeSync_TheUserTapsThroughTheUnlockPanels_RankChange_Review_Information_AndTreasureNotice()
		{
			PastTheTutorial(",\"PrevPlayerRank\":2,\"PlayerRank\":3,\"ReviewPopup\":true,\"IsNewInfo\":true,\"TreasureOpenedCount\":1");
			using var server = new LocalGameServer(true);
			var log = new List<string>();
			Application.logMessageReceived += (msg, trace, type) => log.Add(msg);
			var errors = StartHome();
			Press("StoryUnlockPanel");
			// a tap a character not yet viewed
			RunUntil(() => Host.Presses.Handle("").Contains("CharacterUnlockPanel") ? Host.Presses.Handle("press CharacterUnlockPanel") == null : HomeSceneManager.instance.transform.Find("HomeRankChangeWindow(Clone)"));
			Press("HomeRankChangeWindow(Clone)/CloseButton");
			Press("SatisfiedButton");
			Press("ReviewButton");
			// the information opens once the review has closed and opened the store
			RunUntil(() => log.Exists(m => m.StartsWith("Application.OpenURL: http://play.google.com/store/apps/details?id=")));
			for (int i = 0; i < 5; i++) EngineHost.Step();
			Press("Information/CloseButton");
			var notice = TestTree.Get<CUICmnMessageWin>(HomeSceneManager.instance, "opendTreasureWindow");
			RunUntil(() => notice.WindowState == AUIMessageWin.EWindowState.Opened);
			Press("CancelButton");
			RunUntil(() => !notice.isActiveAndEnabled);
			var review = System.Linq.Enumerable.Single(server.Requests, r => LocalGameServer.CommandOf(r) == new Pb.PBReviewResult().CmdNo);
			Assert.Equal(Pb.PBReviewResult.Result.SATISFIED_REVIEW, TestTree.Sent(review, new Pb.PBReviewResult()).result);
			Assert.Empty(errors);
		}

		// home's funds panel: the stamina button's Ok recovers it with Gold (the server is sent the shop's item); the gold
		// button's list closes
		[Fact]
		public void FundsPanel_StaminaIsRecoveredForGold_TheGoldListCloses()
		{
			PastTheTutorial(",\"Stamina\":3,\"MaxStamina\":10,\"BuyGold\":120,\"GiftGold\":30");
			using var server = new LocalGameServer(true);
			var errors = StartHome();
			Opened<CGameInfo_Home>("home");
			var user = CSaveDataManager.Instance.UserData;
			RunUntil(() => (user.Stamina, user.RMoney) == (3u, 150u) && TestTree.Get<UnityEngine.UI.Text>(UnityEngine.Object.FindObjectOfType<CUIFundagePanel>(), "m_RMoneyText").text == "150");
			Press("RecoverStaminaButton");
			RunUntil(() => CUIManager.Instance.StaticCanvas.CmnMessageWinRef.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.StartsWith("100Goldを消費して", TestTree.Message(CUIManager.Instance.StaticCanvas.CmnMessageWinRef));
			Press("OkButton");
			RunUntil(() => user.Stamina == 10);
			var sent = TestTree.Sent(System.Linq.Enumerable.Single(server.Requests, r => LocalGameServer.CommandOf(r) == new Pb.PBStaminaRecovery().CmdNo), new Pb.PBStaminaRecovery());
			Assert.Equal((true, 50002, 2), (sent.UseGold, sent.ShopId, sent.ItemId));
			Press("RMoneyIncButton");
			var gold = TestTree.Get<ShopGoldListPanel>(CUIManager.Instance.StaticCanvas, "GoldPanel");
			RunUntil(() => gold.gameObject.activeSelf);
			Press("GoldPanel/CloseButton");
			RunUntil(() => !gold.gameObject.activeSelf);
			Assert.Empty(errors);
		}

		// the sub menu's options: the sensitivity steps up twice and down once (kept), the voice test plays, the back
		// button goes home; its purchase history: the gold tab shows the player's Gold, the back button goes home
		[Fact]
		public void Options_SensitivityStepsAndIsKept_TheVoiceTestPlays_PurchaseHistorysGoldTabShows_EachBackGoesHome()
		{
			PastTheTutorial(",\"BuyGold\":120,\"GiftGold\":30");
			using var server = new LocalGameServer(true);
			var errors = StartHome();
			Opened<CGameInfo_Home>("home");
			float before = CSaveDataManager.Instance.UserData.ConfigData.Sensitivity;
			Press("SubMenu");
			Press("Option");
			foreach (string name in new[] { "IncreaseButton", "IncreaseButton", "DecreaseButton" }) Press(name);
			Assert.Equal(before + 0.01f, CSaveDataManager.Instance.UserData.ConfigData.Sensitivity, 3);
			// the test voice's cue plays (for a frame: the stand-in's cue is silent)
			Assert.StartsWith("pressed", Host.Presses.Handle("press TestVoiceButton"));
			RunUntil(() => GameObject.Find("VOICE_1010000") != null, 5);
			Press("BackButton");
			RunUntil(() => !SceneManager.GetSceneByName("Option").isLoaded, 900);
			Opened<CGameInfo_Home>("home");
			Press("SubMenu");
			Press("PurchaseHistory");
			Press("GoldDetaileTab");
			// the tab's top image gives way to the gold detail
			var detail = UnityEngine.Object.FindObjectOfType<CUIPurchaseHistoryDetail>();
			Assert.Equal((false, "150"), (TestTree.Get<GameObject>(detail, "m_BGTopImage").activeSelf, TestTree.Get<UnityEngine.UI.Text>(detail, "m_TotalGoldText").text));
			Press("CUIPurchaseHistory/BackButton");
			RunUntil(() => !SceneManager.GetSceneByName("Purchase_history").isLoaded, 900);
			Opened<CGameInfo_Home>("home");
			Assert.Empty(errors);
		}
	}
}
