/*
 * Exercises the HTTP request manager against a local server. It checks how a request is encoded
 * and signed, and how each kind of reply reaches the caller's callback. It also covers a destroyed
 * owner, a silent server and a closed server. Serve stores the server so Dispose shuts it after
 * each test, then returns the shared manager singleton. Requests sent within one test queue up and
 * are answered in order from the server's canned replies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pb;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WebRequestTests : EngineTest
	{
		LocalGameServer m_Server;

		CWebRequestManager Serve(LocalGameServer i_Server)
		{
			m_Server = i_Server;
			return CMonoSingleton<CWebRequestManager>.Instance;
		}

		public override void Dispose()
		{
			m_Server?.Dispose();
			base.Dispose();
		}

		[Fact]
		public void Send_PostsSignedHexForm_AndHandsBackTheReply()
		{
			// The device key in save_reg.dat is sent as the header's Uiid and also used to sign
			// the form.
			FileManager.Write("save_reg.dat", "device-key-1");
			var manager = Serve(new LocalGameServer().Reply(10001, new PBGameStartResp { PlayerId = 4321, Name = "ok" }));
			var results = new List<(EWebSockResult, object)>();

			manager.Send(new PBGameStart { Uiid = "body-uiid", platform = PBGameStart.Platform.ANDROID }, null, (r, o) => results.Add((r, o)));
			RunUntil(() => results.Count > 0);

			Assert.Equal(EWebSockResult.Success, results[0].Item1);
			Assert.Equal(4321, Assert.IsType<PBGameStartResp>(results[0].Item2).PlayerId);
			Assert.True(m_Server.Requests.TryDequeue(out var form));
			string send = form["send"], send2 = form["send2"];
			// send holds the serialized header and send2 the serialized body, both as upper-case
			// hex pairs.
			Assert.Matches("^([0-9A-F]{2})+$", send + send2);
			Assert.Equal("body-uiid", PBGameStart.Deserialize(Convert.FromHexString(send2), new PBGameStart()).Uiid);
			var info = PBBaseInfo.Deserialize(Convert.FromHexString(send));
			Assert.Equal("device-key-1", info.Uiid);
			// The header carries request number 10000, while the canned reply is stored under
			// 10001.
			Assert.Equal(10000, info.commandNo);
			Assert.Equal((int)CNetworkManager.GetLongUserId(CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId), info.PlayerId);
			// send3 is sha256 over the two hex strings joined, with the device key, written as 64
			// lower-case hex digits.
			Assert.Equal(CWebRequestManager.sha256(send + send2, "device-key-1"), form["send3"]);
			Assert.Matches("^[0-9a-f]{64}$", form["send3"]);
		}

		[Fact]
		public void Send_ServerErrorsAndBadReplies_ReachTheCallbackInOrder()
		{
			var manager = Serve(new LocalGameServer()
				.Reply(990101, new PBErrorOnServer { RequestedCommandNo = 1020, Reason = "r", Detail = "d" })
				.Reply(990401, new PBErrorMaintenance())
				.Reply(1020, new PBTimeSync())
				.Raw(new byte[] { 1, 2 }));
			var results = new List<(EWebSockResult, object)>();

			for (int i = 0; i < 4; i++) manager.Send(new PBTimeSync(), null, (r, o) => results.Add((r, o)));
			RunUntil(() => results.Count == 4);

			// In order: a server error, a maintenance notice, a PBTimeSync body under command 1020
			// instead of a response, and two unparseable bytes. Only maintenance gets its own
			// result, and no case hands back an object.
			Assert.Equal(new[] { EWebSockResult.Error, EWebSockResult.Maintenance, EWebSockResult.Error, EWebSockResult.Error }, results.Select(r => r.Item1));
			Assert.All(results, r => Assert.Null(r.Item2));
			// Each failure counts as exactly one posted request, so none is retried.
			Assert.Equal(4, m_Server.Requests.Count);
		}

		[Fact]
		public void Send_SkipsTheCallbackOfADestroyedOwner_AndGoesOnWithTheQueue()
		{
			var manager = Serve(new LocalGameServer().Reply(new PBTimeSyncResp()).Reply(new PBTimeSyncResp()));
			var owner = new GameObject("owner").AddComponent<CMonoBehaviour>();
			var results = new List<string>();

			manager.Send(new PBTimeSync(), owner, (r, o) => results.Add("gone"));
			manager.Send(new PBTimeSync(), null, (r, o) => results.Add("kept " + r));
			// The owner is destroyed before any frame runs, so its reply arrives with no live
			// owner.
			UnityEngine.Object.DestroyImmediate(owner.gameObject);
			RunUntil(() => results.Count > 0);

			// Only the second callback runs, so a skipped callback does not stall the next queued
			// request.
			Assert.Equal(new[] { "kept Success" }, results);
		}

		[Fact]
		public void Send_TimesOutAfterTenSecondsOfFrames_AndReportsARefusedConnection()
		{
			var manager = Serve(new LocalGameServer().Raw(null));
			var results = new List<EWebSockResult>();

			manager.Send(new PBTimeSync(), null, (r, o) => results.Add(r));
			// 590 frames is just short of the timeout, so nothing may be reported yet; twenty more
			// frames must bring it.
			EngineHost.Run(590);
			Assert.Empty(results);
			RunUntil(() => results.Count == 1, 20);
			Assert.Equal(EWebSockResult.Timeout, results[0]);

			// With the server shut, the next post is refused and reported as Error rather than
			// Timeout.
			m_Server.Dispose();
			manager.Send(new PBTimeSync(), null, (r, o) => results.Add(r));
			RunUntil(() => results.Count == 2);
			Assert.Equal(EWebSockResult.Error, results[1]);
		}
	}

}
