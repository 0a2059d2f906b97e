/*
 * Drives common message windows through clicks and the back-key stack. Each test starts from the
 * registered screens and an empty BackHistoryManager stack. One test checks that the OK/cancel
 * window answers only once and removes its own back entry. The other checks that the home screen's
 * quit pop-up opens and closes on back presses without asking the host to quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class ScreenTests : EngineTest
	{
		/// <summary>
		/// Runs before every test; clearing the stack keeps back entries left by an earlier test
		/// out of the counts asserted here.
		/// </summary>
		public ScreenTests()
		{
			Screens();
			BackHistoryManager.Instance.StackReset();
		}

		[Fact]
		public void CmnMessageWin_OkClickClosesTheWindowAndAnswersYesOnce()
		{
			// the static canvas's window, from the common prefab
			var win = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
			Button ok = Get<Button>(win, "m_ButtonSetB_OkButton"), cancel = Get<Button>(win, "m_ButtonSetB_CancelButton");
			int yes = 0, no = 0;
			win.OpenCommonWindowOkCancel("title", "message", () => yes++, () => no++);
			Click(ok);
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			cancel.interactable = false;
			Click(cancel);
			// While the window is open it holds exactly one back-stack entry, and a
			// non-interactable cancel has closed nothing.
			Assert.Equal(1, BackHistoryManager.Instance.GetStackCount());
			Click(ok);
			Click(ok);
			RunUntil(() => !win.IsVisible);
			// One OK click before the window opened and two after it still give a single yes, and
			// the disabled cancel gives no no.
			Assert.Equal((1, 0), (yes, no));
			Assert.Equal(0, BackHistoryManager.Instance.GetStackCount());
		}

		[Fact]
		public void HomeQuitPopUp_BackKeyOpensAndClosesItAndPopDropsWithoutRunning()
		{
			using var server = new LocalGameServer(true);
			User.SetCharacterData(new CUserCharacterData { characterId = 1 });
			User.PlayCharacterId = 1;
			SceneManager.LoadScene("home");
			CGameInfo_Home game = null;
			RunUntil(() => (game = Object.FindObjectOfType<CGameInfo_Home>()) != null && game.IsMatchInProgress);
			var home = Object.FindObjectOfType<CUIHome>();
			var back = BackHistoryManager.Instance;
			// This entry should be dropped by InitBackKeyHistory; if it were kept, a later back
			// press would run it and fail the test.
			back.AddAction(() => Assert.Fail("reset by the home screen"));
			home.InitBackKeyHistory();

			// A back press with the pop-up closed opens it, and a second press while it is still
			// opening starts closing it, leaving one entry on the stack.
			back.InvokeAction();
			var win = Get<CUICmnMessageWin>(home, "s_CmnMessageWin");
			var cancel = Get<Button>(win, "m_ButtonSetB_CancelButton");
			Assert.Equal(AUIMessageWin.EWindowState.Opening, win.WindowState);
			back.InvokeAction();
			Assert.Equal(AUIMessageWin.EWindowState.Closing, win.WindowState);
			Assert.Equal(1, back.GetStackCount());
			RunUntil(() => !win.IsVisible);

			back.InvokeAction();
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			// Cancel closes the pop-up without a quit request and keeps home's back entry.
			Click(cancel);
			RunUntil(() => !win.IsVisible);
			Assert.False(EngineHost.QuitRequested);
			Assert.Equal(1, back.GetStackCount());

			// PopAction removes the entry without running it, so the next InvokeAction has nothing
			// to run and the pop-up stays hidden.
			back.PopAction();
			back.InvokeAction();
			Assert.Equal(0, back.GetStackCount());
			Assert.False(win.IsVisible);
		}
	}
}
