using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class HomeScreensTests : EngineTest
	{
		static string Active => SceneManager.GetActiveScene().name;

		// what a user types, once the control is there to take it
		static void Line(string i_Line, string i_Name)
		{
			RunUntil(() => Host.Presses.Handle("").Contains(i_Name), 1800);
			Assert.StartsWith("pressed", Host.Presses.Handle(i_Line));
		}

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
			Line("press StartButton", "StartButton");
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
				if (menu != null) Line("press " + menu, menu);
				Line("press " + button, button);
				RunUntil(() => SceneManager.GetSceneByName(scene).isLoaded, 900);
				Line("press HomeButton", "HomeButton");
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
			Line("press StoryUnlockPanel", "StoryUnlockPanel");
			// a tap a character not yet viewed
			RunUntil(() => Host.Presses.Handle("").Contains("CharacterUnlockPanel") ? Host.Presses.Handle("press CharacterUnlockPanel") == null : HomeSceneManager.instance.transform.Find("HomeRankChangeWindow(Clone)"));
			Line("press HomeRankChangeWindow(Clone)/CloseButton", "CloseButton");
			Line("press SatisfiedButton", "SatisfiedButton");
			Line("press ReviewButton", "ReviewButton");
			// the information opens once the review has closed and opened the store
			RunUntil(() => log.Exists(m => m.StartsWith("Application.OpenURL: http://play.google.com/store/apps/details?id=")));
			for (int i = 0; i < 5; i++) EngineHost.Step();
			Line("press Information/CloseButton", "CloseButton");
			var notice = TestTree.Get<CUICmnMessageWin>(HomeSceneManager.instance, "opendTreasureWindow");
			RunUntil(() => notice.WindowState == AUIMessageWin.EWindowState.Opened);
			Line("press CancelButton", "CancelButton");
			RunUntil(() => !notice.isActiveAndEnabled);
			var review = System.Linq.Enumerable.Single(server.Requests, r => LocalGameServer.CommandOf(r) == new Pb.PBReviewResult().CmdNo);
			Assert.Equal(Pb.PBReviewResult.Result.SATISFIED_REVIEW, TestTree.Sent(review, new Pb.PBReviewResult()).result);
			Assert.Empty(errors);
		}
	}
}
