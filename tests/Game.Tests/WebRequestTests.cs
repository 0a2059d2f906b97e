using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Pb;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WebRequestTests : EngineTest
	{
		readonly ConcurrentQueue<NameValueCollection> m_Seen = new ConcurrentQueue<NameValueCollection>();
		HttpListener m_Listener;

		// a 127.0.0.1 server answering the posts in turn with the given bodies (null: never answers)
		CWebRequestManager Serve(params byte[][] replies)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0); probe.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/"; probe.Stop();
			m_Listener = new HttpListener(); m_Listener.Prefixes.Add(url); m_Listener.Start();
			var next = new ConcurrentQueue<byte[]>(replies);
			Task.Run(() =>
			{
				try
				{
					while (true)
					{
						var c = m_Listener.GetContext();
						m_Seen.Enqueue(HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd()));
						if (!next.TryDequeue(out var body) || body == null) continue;
						c.Response.OutputStream.Write(body, 0, body.Length); c.Response.Close();
					}
				}
				catch (Exception) { }
			});
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
			return CMonoSingleton<CWebRequestManager>.Instance;
		}

		static byte[] Reply(uint cmdNo, PBBase body) => BitConverter.GetBytes(cmdNo).Concat(body.Serializer()).ToArray();

		static void StepUntil(Func<bool> done)
		{
			for (int i = 0; i < 600 && !done(); i++) { EngineHost.Step(); Thread.Sleep(2); }
			Assert.True(done(), "no callback");
		}

		public override void Dispose()
		{
			m_Listener?.Close();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
			base.Dispose();
		}

		[Fact]
		public void Send_PostsSignedHexForm_AndHandsBackTheReply()
		{
			FileManager.Write("save_reg.dat", "device-key-1");
			var manager = Serve(Reply(10001, new PBGameStartResp { PlayerId = 4321, Name = "ok" }));
			var results = new List<(EWebSockResult, object)>();

			manager.Send(new PBGameStart { Uiid = "body-uiid", platform = PBGameStart.Platform.ANDROID }, null, (r, o) => results.Add((r, o)));
			StepUntil(() => results.Count > 0);

			Assert.Equal(EWebSockResult.Success, results[0].Item1);
			Assert.Equal(4321, Assert.IsType<PBGameStartResp>(results[0].Item2).PlayerId);
			Assert.True(m_Seen.TryDequeue(out var form));
			string send = form["send"], send2 = form["send2"];
			Assert.Matches("^([0-9A-F]{2})+$", send + send2);
			Assert.Equal("body-uiid", PBGameStart.Deserialize(Convert.FromHexString(send2), new PBGameStart()).Uiid);
			var info = PBBaseInfo.Deserialize(Convert.FromHexString(send));
			Assert.Equal("device-key-1", info.Uiid);
			Assert.Equal(10000, info.commandNo);
			Assert.Equal((int)CNetworkManager.GetLongUserId(CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId), info.PlayerId);
			Assert.Equal(CWebRequestManager.sha256(send + send2, "device-key-1"), form["send3"]);
			Assert.Matches("^[0-9a-f]{64}$", form["send3"]);
		}

		[Fact]
		public void Send_ServerErrorsAndBadReplies_ReachTheCallbackInOrder()
		{
			var manager = Serve(
				Reply(990101, new PBErrorOnServer { RequestedCommandNo = 1020, Reason = "r", Detail = "d" }),
				Reply(990401, new PBErrorMaintenance()),
				Reply(1020, new PBTimeSync()),
				new byte[] { 1, 2 });
			var results = new List<(EWebSockResult, object)>();

			for (int i = 0; i < 4; i++) manager.Send(new PBTimeSync(), null, (r, o) => results.Add((r, o)));
			StepUntil(() => results.Count == 4);

			Assert.Equal(new[] { EWebSockResult.Error, EWebSockResult.Maintenance, EWebSockResult.Error, EWebSockResult.Error }, results.Select(r => r.Item1));
			Assert.All(results, r => Assert.Null(r.Item2));
			Assert.Equal(4, m_Seen.Count);
		}

		[Fact]
		public void Send_SkipsTheCallbackOfADestroyedOwner_AndGoesOnWithTheQueue()
		{
			var manager = Serve(Reply(1021, new PBTimeSyncResp()), Reply(1021, new PBTimeSyncResp()));
			var owner = new GameObject("owner").AddComponent<CMonoBehaviour>();
			var results = new List<string>();

			manager.Send(new PBTimeSync(), owner, (r, o) => results.Add("gone"));
			manager.Send(new PBTimeSync(), null, (r, o) => results.Add("kept " + r));
			UnityEngine.Object.DestroyImmediate(owner.gameObject);
			StepUntil(() => results.Count > 0);

			Assert.Equal(new[] { "kept Success" }, results);
		}

		[Fact]
		public void Send_TimesOutAfterTenSecondsOfFrames_AndReportsARefusedConnection()
		{
			var manager = Serve(null, null);
			var results = new List<EWebSockResult>();

			manager.Send(new PBTimeSync(), null, (r, o) => results.Add(r));
			EngineHost.Run(590);
			Assert.Empty(results);
			RunUntil(() => results.Count == 1, 20);
			Assert.Equal(EWebSockResult.Timeout, results[0]);

			m_Listener.Close();
			manager.Send(new PBTimeSync(), null, (r, o) => results.Add(r));
			StepUntil(() => results.Count == 2);
			Assert.Equal(EWebSockResult.Error, results[1]);
		}
	}

}
