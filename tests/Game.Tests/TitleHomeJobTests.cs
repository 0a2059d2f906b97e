/*
 * Tests the start of the game, from the title through login to the prologue, against a local game
 * server whose answers are queued in advance. The constructor loads the scene table and the
 * managers. ReachTitleScreen loads Title, waits for its logo to show and its fade to end, and
 * keeps the title object and its Start button for the test. Each test then clicks through the
 * screens, steps frames until the next scene or window appears, and checks the exact commands the
 * server received along with the player data that was saved.
 */
using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class TitleHomeJobTests : EngineTest
	{
		// the scene table, and the inspector references the resource manager, sound and static canvas prefabs set
		public TitleHomeJobTests()
		{
			Screens();
		}

		CGameInfo_Title m_Title;
		Button m_Start;

		/// <summary>
		/// The dispatch answer points the web request host at the local server's own URL, so every
		/// later request reaches it; the info URL is checked right after.
		/// </summary>
		static PBDispatchResp Dispatch(LocalGameServer s) => new PBDispatchResp { WebRequestHostDomain = s.Url, InfomationUrl = "http://127.0.0.1/info", AssetBundleDomain = "http://127.0.0.1/ab" };

		// the title is on screen (logo shown, fade-in done) and waits for Start
		void ReachTitleScreen()
		{
			SceneManager.LoadScene("Title");
			// m_Title is assigned inside the condition, and the wait gives up after 900 frames.
			RunUntil(() => (m_Title = Object.FindObjectOfType<CGameInfo_Title>()) != null && Get<GameObject>(m_Title, "m_TitleRoot").activeSelf
				&& !Get<CanvasGroup>(CUIManager.Instance.StaticCanvas, "m_blackLayer").gameObject.activeSelf, 900);
			m_Start = Get<Button>(m_Title, "mStartButton");
		}

		[Fact]
		public void Title_NewPlayer_DispatchSetsTheHosts_StartGoesToLoginWithTheServersIdentifier()
		{
			using var server = new LocalGameServer();
			// Answers for dispatch, time sync and game start, in that order; UNREGISTERED, with an
			// empty name, marks a new player.
			server.Reply(Dispatch(server)).Reply(new PBTimeSyncResp { NowTime = System.DateTime.UtcNow.Ticks })
				.Reply(new PBGameStartResp { status = PBGameStartResp.Status.UNREGISTERED, Uiid = "uiid-new", PlayerId = 7, Name = "" });
			ReachTitleScreen();
			var web = CWebRequestManager.Instance;
			Assert.Equal(server.Url, web.URL);
			Assert.Equal("http://127.0.0.1/info", web.InfomationUrl);

			Click(m_Start);
			RunUntil(() => SceneManager.GetActiveScene().name == "Login", 900);
			// Exactly these three commands, in this order, lead to Login.
			Assert.Equal(new uint[] { new PBDispatch().CmdNo, new PBTimeSync().CmdNo, new PBGameStart().CmdNo }, server.Requests.Select(LocalGameServer.CommandOf));
			Assert.Equal("uiid-new", web.GetUIID());
			// The saved user id is built from player id 7.
			Assert.Equal(CNetworkManager.CreateUserId(7), CSaveDataManager.Instance.UserData.UserId);
		}

		[Fact]
		public void Title_RegisteredPlayer_AFailedGameStartAsksToRetry_ThenANotStartedTutorialLeadsToPrologue()
		{
			using var server = new LocalGameServer();
			// The error answers the first game start; the NORMAL answer goes to the retry.
			server.Reply(Dispatch(server)).Reply(new PBTimeSyncResp()).Reply(new PBErrorOnServer { Reason = "db", Detail = "down" })
				.Reply(new PBGameStartResp { status = PBGameStartResp.Status.NORMAL, PlayerId = 8, Name = "Ann" })
				.Reply(new PBUpdateTutorialResp { status = PBUpdateTutorialResp.Status.SUCCESS, CurrentStatus = (int)ETutorialStep.NameInput });
			ReachTitleScreen();
			Click(m_Start);
			var win = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("通信エラー", win.TitleText);
			// Start is pressed again and the window is confirmed; the retried game start gets
			// NORMAL.
			Click(m_Start);
			Click(Ok(win));
			RunUntil(() => SceneManager.GetActiveScene().name == "Prologue", 900);
			// the step the server sent is taken, not echoed back
			Assert.Equal(new uint[] { new PBGameStart().CmdNo, new PBGameStart().CmdNo, new PBUpdateTutorial().CmdNo },
				server.Requests.Select(LocalGameServer.CommandOf).Skip(2));
			Assert.Equal("Ann", CSaveDataManager.Instance.UserData.UserName);
			Assert.Equal(ETutorialStep.NameInput, CSaveDataManager.Instance.UserData.GetTutorialData().CurrentStep);
		}

		// a game start answered with a status other than NORMAL/UNREGISTERED shows Start again, and a second press goes on
		[Fact]
		public void Title_AGameStartWithAnUnknownStatus_ShowsStartAgain_ASecondPressGoesToLogin()
		{
			// Status 2 is neither NORMAL nor UNREGISTERED.
			using var server = new LocalGameServer(true).ReplyTo(new PBGameStart().CmdNo, new PBGameStartResp { status = (PBGameStartResp.Status)2 });
			ReachTitleScreen();
			Press("StartButton");
			// Waits until the press handler lists StartButton again, which shows that Start was
			// offered a second time.
			RunUntil(() => Host.Presses.Handle("").Contains("StartButton, DataConvertInputButton"), 900);
			Press("StartButton");
			RunUntil(() => Active == "Login", 900);
			// One game start per press.
			Assert.Equal(2, server.Requests.Count(r => LocalGameServer.CommandOf(r) == new PBGameStart().CmdNo));
		}

		[Fact]
		public void Login_EmptyNameIsRefusedHere_ADuplicateNameIsShownAndAskedAgain_ASuccessSavesThePlayerAndGoesToPrologue()
		{
			using var server = new LocalGameServer();
			server.Reply(new PBPlayerRegisterResp { status = PBPlayerRegisterResp.Status.ERROR_NAME_DUPLICATE })
				.Reply(new PBPlayerRegisterResp { status = PBPlayerRegisterResp.Status.SUCCESS, PlayerId = 9, Name = "Bob" });
			SceneManager.LoadScene("Login");
			RunUntil(() => Object.FindObjectOfType<CUILogin>() != null);
			var hud = Object.FindObjectOfType<CUILogin>();
			CUICmnMessageWin input = Get<CUICmnMessageWin>(hud, "m_CmnWndInput"), error = Get<CUICmnMessageWin>(hud, "m_CmnWndError");
			InputField field = Get<InputField>(hud, "m_InputField");
			RunUntil(() => input != null && input.WindowState == AUIMessageWin.EWindowState.Opened);

			// An empty name is refused on the device: the error window opens and nothing reaches
			// the server.
			Click(Ok(input));
			RunUntil(() => error.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.StartsWith("名前が入力されていません", Message(error));
			Assert.Empty(server.Requests);
			Click(Ok(error));
			RunUntil(() => input.WindowState == AUIMessageWin.EWindowState.Opened);

			field.text = "Bob";
			Click(Ok(input));
			RunUntil(() => error.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal(CGameInfo_Login.ERR_PLAYERNAME_DUPLICATE, Message(error));
			Click(Ok(error));
			// After the duplicate error is confirmed, that window closes and the name input opens
			// again with "Bob" still in it.
			RunUntil(() => error.WindowState == AUIMessageWin.EWindowState.Closed && input.WindowState == AUIMessageWin.EWindowState.Opened);
			Click(Ok(input));
			RunUntil(() => SceneManager.GetActiveScene().name == "Prologue");
			// Both register requests carried the same name.
			Assert.Equal(new[] { "Bob", "Bob" }, server.Requests.Select(r => PBPlayerRegister.Deserialize(System.Convert.FromHexString(r["send2"])).Name));
			Assert.Equal("Bob", CSaveDataManager.Instance.UserData.UserName);
			Assert.Equal(CNetworkManager.CreateUserId(9), CSaveDataManager.Instance.UserData.UserId);
			// the tutorial's start date is saved with the player
			Assert.Equal(CSystemManager.DateTimeToUnixTime(CSaveDataManager.Instance.UserData.PlayStartDate).ToString(), PlayerPrefs.GetString("PlayStartTime"));
		}

		[Fact]
		public void Prologue_WithoutTheMovie_SkipTellsTheServerThePrologueIsDone_AndGoesToTheInGameTutorial()
		{
			using var server = new LocalGameServer();
			CGameInfo_Prologue prologue = null;
			SceneManager.LoadScene("Prologue");
			RunUntil(() => (prologue = Object.FindObjectOfType<CGameInfo_Prologue>()) != null);
			// Thirty frames pass before the skip.
			EngineHost.Run(30);
			prologue.OnSkipButtonClick();
			RunUntil(() => SceneManager.GetActiveScene().name == "GameField_Stage01");
			var sent = server.Requests.Where(r => LocalGameServer.CommandOf(r) == new PBUpdateTutorial().CmdNo);
			// Exactly one tutorial update is sent, and its step is Prologue.
			Assert.Equal(new[] { (int)ETutorialStep.Prologue }, sent.Select(r => PBUpdateTutorial.Deserialize(System.Convert.FromHexString(r["send2"])).TutorialStatus));
		}
	}
}
