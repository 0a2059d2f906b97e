using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class HostTests : EngineTest
	{
		[Fact]
		public void Startup_LeadsToTitle_AndTitleSendsItsFirstRequest()
		{
			var log = new System.Collections.Generic.List<string>();
			Application.logMessageReceived += (msg, trace, type) => log.Add(msg);
			Host.SceneTable.Register();

			SceneManager.LoadScene("Startup");
			RunUntil(() => SceneManager.GetActiveScene().name == "Title");
			Assert.Contains(">>> Startup Awake <<<", log);
			Assert.NotNull(Object.FindObjectOfType<CGameInfo_Title>());

			RunUntil(() => log.Exists(m => m.StartsWith("Send Request = <PBDispatch>")));
		}
	}
}
