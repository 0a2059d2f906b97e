using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class GameServerTests : EngineTest
	{
		CGameInfo_Title m_Title;
		Button m_Start;
		CUICmnMessageWin m_Input;
		InputField m_Name;
		CGameInfo_Prologue m_Prologue;

		// the scene table and the inspector references of Title, Login and Prologue that it does not hold yet
		void Screens()
		{
			TestTree.Screens();
			EngineHost.RegisterScene("Title", () =>
			{
				var go = new GameObject("Title");
				go.SetActive(false);
				m_Title = go.AddComponent<CGameInfo_Title>();
				foreach (var f in new[] { "m_LogoDonuts", "m_TitleRoot", "m_TitleImage", "m_TitleImage2" }) Set(m_Title, f, Child(go, f));
				Set(m_Title, "mStartButton", m_Start = Child(go, "Start").AddComponent<Button>());
				Set(m_Title, "m_ProgressObject", Gauge(go));
				go.SetActive(true);
			});
			EngineHost.RegisterScene("Login", () =>
			{
				var windows = new GameObject("Windows");
				m_Input = Window(Child(Child(windows, "InputRoot"), "Input"));
				var go = new GameObject("Login");
				go.SetActive(false);
				var hud = go.AddComponent<CUILogin>();
				Set(go.AddComponent<CGameInfo_Login>(), "m_HUD", hud);
				Set(hud, "m_InputField", m_Name = Child(go, "Name").AddComponent<InputField>());
				Set(hud, "m_CmnWndInput", m_Input);
				Set(hud, "m_CmnWndError", Window(Child(windows, "Error")));
				Set(hud, "WarningText", Child(go, "Warning"));
				go.SetActive(true);
			});
			EngineHost.RegisterScene("Prologue", () =>
			{
				var go = new GameObject("Prologue");
				go.SetActive(false);
				m_Prologue = go.AddComponent<CGameInfo_Prologue>();
				Set(m_Prologue, "m_LoadingGauge", Gauge(go));
				Set(m_Prologue, "TapStart", Child(go, "TapStart"));
				go.SetActive(true);
			});
		}

		static CUILoadingGauge Gauge(GameObject i_Parent)
		{
			var g = Child(i_Parent, "Gauge").AddComponent<CUILoadingGauge>();
			Set(g, "m_GaugeValue", Under<Text>(g.gameObject, "Value"));
			Set(g, "m_GaugeImage", Under<Image>(g.gameObject, "Image"));
			return g;
		}

		// Title up to its screen, then Start
		void PressStart()
		{
			SceneManager.LoadScene("Title");
			RunUntil(() => m_Title != null && m_Title.transform.Find("m_TitleRoot").gameObject.activeSelf
				&& !CUIManager.Instance.StaticCanvas.transform.Find("Black").gameObject.activeSelf, 900);
			Click(m_Start);
		}

		[Fact]
		public void TheStandIn_RegistersANewPlayerThroughTitleLoginAndPrologue_ASecondLaunchGoesFromTitleToTheStepReached()
		{
			SUserId id;
			using (var server = new LocalGameServer(true))
			{
				Screens();
				PressStart();
				RunUntil(() => m_Input != null && m_Input.WindowState == AUIMessageWin.EWindowState.Opened, 900);
				EngineHost.Run(30);	// the name is typed once the screen has faded in
				m_Name.text = "Ann";
				Click(Ok(m_Input));
				RunUntil(() => m_Prologue != null, 900);
				EngineHost.Run(30);
				m_Prologue.OnSkipButtonClick();
				RunUntil(() => SceneManager.GetActiveScene().name == "GameField_Stage01", 900);
				Assert.Equal(new uint[] { 1010, 1020, 10000, 10110, 101120 }, Commands(server));
				Assert.Equal("Ann", User.UserName);
				id = User.UserId;
			}

			// a new process on the same data folder
			EngineHost.Reset();
			using (var server = new LocalGameServer(true))
			{
				Screens();
				PressStart();
				RunUntil(() => SceneManager.GetActiveScene().name == "GameField_Stage01", 1800);
				Assert.Equal(new uint[] { 1010, 1020, 10000, 101120 }, Commands(server));
				Assert.Equal(("Ann", id), (User.UserName, User.UserId));
				Assert.Equal(ETutorialStep.Prologue, User.GetTutorialData().CurrentStep);
			}
		}
	}
}
