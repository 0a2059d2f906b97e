using System.Collections.Generic;
using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	// The social and play screens reached from home, as the host's table and the shipped data hold them, with the
	// game server's stand-in: each opens with no exception and goes back home
	public class SocialScreensTests : EngineTest
	{
		readonly LocalGameServer m_Server = new LocalGameServer(true);
		readonly List<string> m_Exceptions = new List<string>();
		string m_Screen;

		public SocialScreensTests()
		{
			Host.SceneTable.Register();
			Host.SceneTable.Managers();
			// the exceptions while a screen of these runs (home is not one of them)
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception && SceneManager.GetActiveScene().name == m_Screen) m_Exceptions.Add(msg + trace); };
			var user = User;
			user.SetCharacterData(new CUserCharacterData { characterId = 1 });
			user.PlayCharacterId = 1;
		}

		public override void Dispose()
		{
			m_Server.Dispose();
			base.Dispose();
		}

		T Open<T>(string scene) where T : Component
		{
			m_Screen = scene;
			SceneManager.LoadScene(scene);
			RunUntil(() => Object.FindObjectOfType<T>() != null);
			return Object.FindObjectOfType<T>();
		}

		// a press (one click) on the object: its button and every other click handler on it, as the event system sends it
		static void Press(Component c)
		{
			foreach (var h in c.GetComponents<Component>().OfType<IPointerClickHandler>().ToList()) h.OnPointerClick(new PointerEventData(null) { button = PointerEventData.InputButton.Left, clickCount = 1 });
		}

		void GoesHome(Component button) => GoesTo("home", button);

		void GoesTo(string scene, Component button)
		{
			Press(button);
			RunUntil(() => SceneManager.GetActiveScene().name == scene);
			Assert.True(m_Exceptions.Count == 0, string.Join("\n", m_Exceptions));
		}

		static Component HomeButton(CUIFundagePanel panel) => Get<Component>(panel, "m_HomeButton");

		[Theory]
		[InlineData("Matching")]
		[InlineData("MatchingScene")]
		[InlineData("Matching_CreateParty")]
		public void MatchingRoom_OpensWithThePlayersCharacter_AndExitGoesHome(string scene)
		{
			var room = Open<CUIMatchingRoom>(scene);
			EngineHost.Step();
			GoesHome(Get<Button>(Get<object>(room, "m_Buttons"), "m_Exit"));
		}

	}
}
