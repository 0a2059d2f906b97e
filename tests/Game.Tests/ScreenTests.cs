using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class ScreenTests : EngineTest
	{
		CUICmnMessageWin m_Win;
		Button m_Ok, m_Cancel;

		public ScreenTests()
		{
			BackHistoryManager.Instance.StackReset();
			m_Win = Window(new GameObject("CmnMessageWin"));
			m_Ok = Get<Button>(m_Win, "m_ButtonSetB_OkButton");
			m_Cancel = Get<Button>(m_Win, "m_ButtonSetB_CancelButton");
		}

		[Fact]
		public void CmnMessageWin_OkClickClosesTheWindowAndAnswersYesOnce()
		{
			int yes = 0, no = 0;
			m_Win.OpenCommonWindowOkCancel("title", "message", () => yes++, () => no++);
			Click(m_Ok);
			RunUntil(() => m_Win.WindowState == AUIMessageWin.EWindowState.Opened);
			m_Cancel.interactable = false;
			Click(m_Cancel);
			Assert.Equal(1, BackHistoryManager.Instance.GetStackCount());
			Click(m_Ok);
			Click(m_Ok);
			RunUntil(() => !m_Win.IsVisible);
			Assert.Equal((1, 0), (yes, no));
			Assert.Equal(0, BackHistoryManager.Instance.GetStackCount());
		}

		[Fact]
		public void HomeQuitPopUp_BackKeyOpensAndClosesItAndPopDropsWithoutRunning()
		{
			var homeGo = new GameObject("Home");
			homeGo.SetActive(false);
			var home = homeGo.AddComponent<CUIHome>();
			Set(home, "s_CmnMessageWin", m_Win);
			var back = BackHistoryManager.Instance;
			back.AddAction(() => Assert.Fail("reset by the home screen"));
			home.InitBackKeyHistory();

			back.InvokeAction();
			Assert.Equal(AUIMessageWin.EWindowState.Opening, m_Win.WindowState);
			back.InvokeAction();
			Assert.Equal(AUIMessageWin.EWindowState.Closing, m_Win.WindowState);
			Assert.Equal(1, back.GetStackCount());
			RunUntil(() => !m_Win.IsVisible);

			back.InvokeAction();
			RunUntil(() => m_Win.WindowState == AUIMessageWin.EWindowState.Opened);
			Click(m_Cancel);
			RunUntil(() => !m_Win.IsVisible);
			Assert.False(EngineHost.QuitRequested);
			Assert.Equal(1, back.GetStackCount());

			back.PopAction();
			back.InvokeAction();
			Assert.Equal(0, back.GetStackCount());
			Assert.False(m_Win.IsVisible);
		}
	}
}
