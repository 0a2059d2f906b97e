using System;
using System.Net;
using System.Net.Sockets;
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
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			using var server = new HttpListener();
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.Start();
			var request = server.GetContextAsync();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
			try
			{
				var log = new System.Collections.Generic.List<string>();
				Application.logMessageReceived += (msg, trace, type) => log.Add(msg);
				Host.SceneTable.Register();

				SceneManager.LoadScene("Startup");
				RunUntil(() => SceneManager.GetActiveScene().name == "Title");
				Assert.Contains(">>> Startup Awake <<<", log);
				Assert.NotNull(UnityEngine.Object.FindObjectOfType<CGameInfo_Title>());

				RunUntil(() => request.IsCompleted);
				Assert.Equal("POST", request.Result.Request.HttpMethod);
				Assert.Contains(log, m => m.StartsWith("Send Request = <PBDispatch>"));
				request.Result.Response.Abort();
			}
			finally
			{
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
			}
		}
	}
}
