using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class HostTests : EngineTest
	{
		[Fact]
		public void Startup_LeadsToTitle_AndTitleSendsItsFirstRequestToTheGameServer()
		{
			using var server = new LocalGameServer();
			var log = new System.Collections.Generic.List<string>();
			Application.logMessageReceived += (msg, trace, type) => log.Add(msg);
			Host.SceneTable.Register();

			SceneManager.LoadScene("Startup");
			RunUntil(() => SceneManager.GetActiveScene().name == "Title");
			Assert.Contains(">>> Startup Awake <<<", log);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<CGameInfo_Title>());

			RunUntil(() => server.Requests.TryPeek(out var form) && LocalGameServer.CommandOf(form) == new Pb.PBDispatch().CmdNo);
			Assert.Contains(log, m => m.StartsWith("Send Request = <PBDispatch>"));
		}
	}
}
