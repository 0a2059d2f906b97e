/*
 * Drives the game's service code inside the engine host against a local game server: the asset
 * bundle retry window, the push-token send, sound volumes, in-app purchases and the matching
 * room's chat. Each test sets up state, through the shared TestTree helpers or by loading a start
 * scene, and then steps frames until a condition holds. It then checks what the player would see,
 * the saved user data, and the commands the server recorded, often in their exact order. Server
 * answers are queued up front and used in the order the matching requests arrive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Firebase.Messaging;
using Pb;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class ServiceJobTests : EngineTest
	{
		[Fact]
		public void AssetBundles_AFailedDownloadAsksToRetry_RetryLoadsAgain_CancelGoesBackToTitle()
		{
			using var server = new LocalGameServer();
			Host.SceneTable.Register();
			var resources = CResourceManager.Instance;
			// The asset bundle address is the test's data path as a file URL, so the manifest load
			// reads local files; the test expects this load to fail and ask to retry.
			resources.SetAssetBundleIP("file://" + m_DataPath);
			CAssetBundleManager.Instance.LoadAssetBundleManifest();
			var win = CUIManager.Instance.StaticCanvas.RetryWinRef;

			// The retry window being open, with the loader paused, shows that a failed download
			// waits for the player instead of going on.
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.True(resources.DownLoadPause);
			// OK closes the window and loads again; the second failure opens it again, and the
			// retry count then reads 2.
			Press(win, CUICmnMessageWin.BUTTONID_OK);
			RunUntil(() => win.WindowState != AUIMessageWin.EWindowState.Opened);
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal(2, resources.DownLoadRetryCount);

			// Cancel leaves the download for the title screen, with the retry count back at 1 and
			// no manifest set.
			Press(win, CUICmnMessageWin.BUTTONID_CANCEL);
			RunUntil(() => SceneManager.GetActiveScene().name == "Title");
			Assert.Equal(1, resources.DownLoadRetryCount);
			Assert.False(CAssetBundleManager.Instance.isSetedManifest());
		}

		[Fact]
		public void Notifications_TokenGoesToTheServerOnlyOnceItAndTheUserIdAreKnown()
		{
			// One answer is queued, for the single token send this test expects.
			using var server = new LocalGameServer().Reply(new PBTokenSendResp());
			var notifications = NotificationManager.Instance;
			// no user id yet (a new save holds a random one, which would let the token go at once)
			CSaveDataManager.Instance.UserData.UserId = SUserId.Empty;
			EngineHost.Step();
			notifications.StartCoroutine(notifications.SetUserID("user"));
			var token = new TokenReceivedEventArgs();
			// The event args are made empty and their Token is filled in by reflection, as a
			// received event would carry it.
			typeof(TokenReceivedEventArgs).GetProperty("Token").SetValue(token, "device-token-1");

			// Both the user name and the token are known here, yet with an empty user id nothing
			// may be sent in these frames.
			EngineHost.Run(5);
			notifications.OnTokenReceived(null, token);
			EngineHost.Run(5);
			uint tokenSend = new PBTokenSend().CmdNo;
			Assert.DoesNotContain(tokenSend, TestTree.Commands(server));
			// A real user id, made from player id 42, is the last piece; the token send should
			// follow without any further call.
			CSaveDataManager.Instance.UserData.UserId = CNetworkManager.CreateUserId(42);
			RunUntil(() => TestTree.Commands(server).Contains(tokenSend));
			// Single also proves the token went exactly once; the request itself is the hex in the
			// form's send2 field, decoded back into a PBTokenSend.
			var form = server.Requests.Single(f => LocalGameServer.CommandOf(f) == tokenSend);
			Assert.Equal("device-token-1", PBTokenSend.Deserialize(Convert.FromHexString(form["send2"]), new PBTokenSend()).Devicetoken);
		}

		[Fact]
		public void Sound_ConfigVolumesReachTheAudioManager_AndOutOfRangeIsRefused()
		{
			// the program's own sound manager, made by the start scene
			Host.SceneTable.Register();
			SceneManager.LoadScene("Startup");
			RunUntil(() => SceneManager.GetActiveScene().name == "Title");
			var config = new CUserConfigData { bgmVolume = 0.25f, seVolume = 0.5f };
			CSaveDataManager.Instance.UserData.SetConfigData(config);
			var adx = CAdxManager.Instance;
			Assert.Equal(0.25f, adx.GetVolume(CAdxManager.CategoryType.BGM));
			Assert.Equal(0.5f, adx.SEVol);
			// 1.5 is out of range, so the setter keeps the 0.25 that the config gave.
			adx.BGMVol = 1.5f;
			Assert.Equal(0.25f, adx.BGMVol);
			// a new BGM stops the old one, so quick switches never run out of its three slots
			foreach (var cue in new[] { CSound_BGM.ECueId.Result_Win, CSound_BGM.ECueId.Result_Lose, CSound_BGM.ECueId.Result_Draw, CSound_BGM.ECueId.Battle_Main })
				Assert.True(adx.PlayBGM((int)cue), "PlayBGM " + cue);
			// After four quick switches the last cue played is the current one.
			Assert.Equal((int)CSound_BGM.ECueId.Battle_Main, adx.GetCurrentBGM());
		}
			[Fact]
		public void Iap_HomeRegistersTheShopProducts_APurchaseStaysUnpaid_APaidOneIsResentUntilTheServerBooksIt()
		{
			PastTheTutorial();
			var list = new PBShopListResp { PaidItems = new List<PBShopListResp.PaidItem> { new PBShopListResp.PaidItem { Name = "120 gold", ProductId = "gold_120", Value = 120 } } };
			// The two PBPaymentStart answers are used in order: the first send is answered FAILURE
			// and the resend SUCCESS.
			using var server = new LocalGameServer(true).ReplyTo(new PBShopList().CmdNo, list)
				.ReplyTo(new PBPaymentStart().CmdNo, new PBPaymentStartResp { status = PBPaymentStartResp.Status.FAILURE })
				.ReplyTo(new PBPaymentStart().CmdNo, new PBPaymentStartResp { status = PBPaymentStartResp.Status.SUCCESS });
			TitleToHome();
			var purchaser = Purchaser.Instance;
			RunUntil(() => Commands(server).Contains(new PBPlayerInfoHome().CmdNo));
			Product paid = null;
			PurchaseFailureReason? failure = null;
			// An unknown product id is refused at once, and neither callback runs.
			Assert.Equal(Purchaser.PurchaseResult.ProductNotFound, purchaser.BuyProductID("gold_999", p => paid = p, (p, r) => failure = r));
			// Success here only means the purchase was started; the store's default answer then
			// fails it, as the next lines check.
			Assert.Equal(Purchaser.PurchaseResult.Success, purchaser.BuyProductID("gold_120", p => paid = p, (p, r) => failure = r));
			RunUntil(() => failure != null);
			Assert.Equal(PurchaseFailureReason.PurchasingUnavailable, failure);
			Assert.Null(paid);
			Assert.Empty(purchaser.GetPendingProducts());

			// The store's next purchase succeeds, so the paid callback fires with the product.
			StandInStore.SetNextPurchaseResult(true);
			purchaser.BuyProductID("gold_120", p => paid = p, (p, r) => failure = r);
			RunUntil(() => paid != null);
			PBPaymentStartResp.Status? booked = null;
			purchaser.SendPurchase(paid, s => booked = s);
			RunUntil(() => booked != null);
			// The server's FAILURE leaves the paid product pending instead of dropping it.
			Assert.Equal(PBPaymentStartResp.Status.FAILURE, booked);
			Assert.Equal(new[] { paid }, purchaser.GetPendingProducts());

			// back home: its funds panel syncs as it starts and again once the pending purchase is booked
			server.ReplyTo(new PBPlayerInfoLW().CmdNo, new PBPlayerInfoLWResp { BuyGold = 500 }).ReplyTo(new PBPlayerInfoLW().CmdNo, new PBPlayerInfoLWResp { BuyGold = 500 });
			CSystemManager.Instance.LoadScenes(new List<string> { "home" });
			// Home must resend the pending purchase, get SUCCESS and refresh the funds to 500;
			// this can take up to 1800 frames.
			RunUntil(() => purchaser.GetPendingProducts().Length == 0 && CSaveDataManager.Instance.UserData.RBuyMoney == 500, 1800);
			var iap = new[] { new PBShopList().CmdNo, new PBPaymentStart().CmdNo };
			// The shop list goes once and the payment twice, with nothing between them but other
			// screens' commands.
			Assert.Equal(new[] { iap[0], iap[1], iap[1] }, Commands(server).Where(iap.Contains));
			var receipts = server.Requests.Where(f => LocalGameServer.CommandOf(f) == new PBPaymentStart().CmdNo)
				.Select(f => PBPaymentStart.Deserialize(Convert.FromHexString(f["send2"]), new PBPaymentStart()).Receipt).ToArray();
			// The resend carries the same receipt as the first try, and it came from the test
			// store.
			Assert.Equal(receipts[0], receipts[1]);
			Assert.Contains("StandInStore", receipts[0]);
		}

		[Fact]
		public void RoomChat_SendButtonPostsTheTextToTheRoomLog_AndTheLogKeepsTheNewest30()
		{
			// the first story's room, its leader alone (the story's battle start, the scenario skipped)
			using var server = new LocalGameServer(true);
			Screens();
			User.SetCharacterData(new CUserCharacterData { characterId = 1 });
			User.PlayCharacterId = 1;
			StoryHelper.SetStoryAction(CResourceManager.Instance.DB.GetDef<CStoryDef>(1), null);
			SceneManager.LoadScene("MatchingScene");
			// Waits up to 1200 frames for the player's own replication info to exist on team 0.
			RunUntil(() => CNetworkManager.Instance.GetMyUserReplicationInfo() is { } me && me.URD.TeamId == 0, 1200);
			var chat = UnityEngine.Object.FindObjectOfType<CUIMatchingRoom>().ChatWindow;
			var input = Get<InputField>(chat, "m_InputField");
			var send = Get<CUIMR_ChatWindow.Buttons>(chat, "m_Buttons").m_Send;
			var list = Get<CUIMR_ChatWindow.LogListItem>(chat, "m_FirstListItem").m_Root.transform.parent;
			CUIListItem_ChatLog[] Shown() => list.GetComponentsInChildren<CUIListItem_ChatLog>();
			// the room's chat button opens the window (a scene's own wiring)
			chat.Open();
			RunUntil(() => chat.WindowState == AUIMessageWin.EWindowState.Opened);

			// With an empty input, Send posts nothing.
			Click(send);
			Assert.Empty(Shown());
			input.text = "hello";
			Click(send);
			// The input is cleared at once; the log line only shows after some frames.
			Assert.Equal("", input.text);
			RunUntil(() => Shown().Length == 1);
			Assert.Equal(User.UserName + "\nhello", Shown()[0].m_LogText.text);

			// Thirty more lines push "hello" out; the newest sits first, at index 0.
			for (int i = 0; i < 30; i++) chat.AddMessage("m" + i);
			Assert.Equal(30, Shown().Length);
			Assert.Equal("m29", Shown()[0].m_LogText.text);
			Assert.DoesNotContain(Shown(), l => l.m_LogText.text.Contains("hello"));
		}
	}
}
