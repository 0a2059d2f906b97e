/*
 * Runs a real websocket server on loopback to test how the socket manager connects, becomes ready
 * and reconnects. StartServer picks a free port and accepts sockets on a background task. It
 * points the manager at that port by writing the manager's private settings field. Each accepted
 * socket is queued and its binary frames are logged in m_Received. The manager is only ready once
 * the server pushes a game start answer. PushGameStart sends that answer on the oldest queued
 * socket, and Drop closes that socket, so calls must follow connection order.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Pb;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WebSocketTests : EngineTest
	{
		readonly HttpListener m_Listener = new HttpListener();
		readonly ConcurrentQueue<WebSocket> m_Sockets = new ConcurrentQueue<WebSocket>();
		readonly ConcurrentQueue<byte[]> m_Received = new ConcurrentQueue<byte[]>();
		readonly LocalGameServer m_Http = new LocalGameServer();	// the game start request itself goes over HTTP
		/// <summary>
		/// Number of upgrade requests to answer with 403 before accepting. Each request decrements
		/// it, so it goes negative once used up.
		/// </summary>
		int m_Refuse;

		// a websocket server on 127.0.0.1 that keeps each socket it accepts and records the binary frames it gets
		CWebSocketManager StartServer()
		{
			// Binding port 0 lets the system choose a free port, which is read back and released
			// for the HttpListener to take.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			m_Listener.Start();
			Task.Run(async () =>
			{
				while (m_Listener.IsListening)
				{
					var c = await m_Listener.GetContextAsync();
					if (Interlocked.Decrement(ref m_Refuse) >= 0) { c.Response.StatusCode = 403; c.Response.Close(); continue; }
					var ws = (await c.AcceptWebSocketAsync(null)).WebSocket;
					m_Sockets.Enqueue(ws);
					_ = Task.Run(async () =>
					{
						var buf = new byte[4096];
						for (var r = await ws.ReceiveAsync(buf, default); r.MessageType != WebSocketMessageType.Close; r = await ws.ReceiveAsync(buf, default))
							m_Received.Enqueue(buf.Take(r.Count).ToArray());
						// Answering the client's close completes the closing handshake before the
						// socket is disposed.
						if (ws.State == WebSocketState.CloseReceived) await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", default);
						ws.Dispose();
					});
				}
			});
			var settings = ScriptableObject.CreateInstance<CSO_NetworkSettings>();
			settings.MasterServerIP = "127.0.0.1";
			settings.MasterServerPort = port.ToString();
			settings.WS_Timeout = 3;
			var manager = CMonoSingleton<CWebSocketManager>.Instance;
			// The settings field is private, so it is set by reflection before any Connect reads
			// it.
			typeof(CWebSocketManager).GetField("m_NetworkSettings", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(manager, settings);
			return manager;
		}

		// the server greets the newest socket with the game start answer (4-byte LE command number + protobuf body)
		void PushGameStart(long i_PlayerId)
		{
			// Blocks until a socket is accepted, so it must follow a Connect or a Send that
			// reconnects.
			RunUntil(() => m_Sockets.Count > 0);
			m_Sockets.TryDequeue(out var ws);
			var body = new PBGameStartResp { status = PBGameStartResp.Status.NORMAL, PlayerId = i_PlayerId, Name = "ws-user" }.Serializer();
			// Example: on a little-endian machine 10001 becomes hex bytes 11 27 00 00 ahead of the
			// body.
			ws.SendAsync(BitConverter.GetBytes(10001u).Concat(body).ToArray(), WebSocketMessageType.Binary, true, default).Wait(1000);
			// The socket goes back in the queue so a later Drop or push can still reach it.
			m_Sockets.Enqueue(ws);
		}

		void Drop() { m_Sockets.TryDequeue(out var ws); ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", default).Wait(1000); }

		public override void Dispose()
		{
			base.Dispose();
			m_Listener.Close();
			m_Http.Dispose();
		}

		[Fact]
		public void Connect_GameStartPushedOverTheSocket_MakesTheRequestLineReady()
		{
			var manager = StartServer();
			Assert.True(manager.Connect(EWebSockSelect.Request));
			PushGameStart(77);
			RunUntil(() => manager.IsConnectedAndReady(EWebSockSelect.Request));

			Assert.Equal(77, manager.PlayerID);
			Assert.True(manager.IsAlive(EWebSockSelect.Request));
			Assert.Equal("ws-user", CMonoSingleton<CSaveDataManager>.Instance.UserData.UserName);
		}

		[Fact]
		public void RefusedOrDroppedSocket_IsDisconnected_AndASendReconnectsAndResendsIt()
		{
			var manager = StartServer();
			// Only the first handshake is refused, so this Connect falls to Disconnected and the
			// next one is accepted.
			m_Refuse = 1;
			manager.Connect(EWebSockSelect.Request);
			RunUntil(() => manager.ReqState == CWebSocketManager.EConnectionState.Disconnected);

			manager.Connect(EWebSockSelect.Request);
			PushGameStart(5);
			RunUntil(() => manager.IsConnectedAndReady(EWebSockSelect.Request));
			Drop();
			RunUntil(() => manager.ReqState == CWebSocketManager.EConnectionState.Disconnected);
			// Losing the socket also invalidates the player id until a new game start arrives.
			Assert.False(manager.IsPlayerIDValid());

			// Sending while disconnected must reconnect. The bytes reach the server on the new
			// socket, and the player id reads 6 only after game start 6 arrives.
			manager.Send(new byte[] { 1, 2, 3 });
			PushGameStart(6);
			RunUntil(() => m_Received.Any(b => b.SequenceEqual(new byte[] { 1, 2, 3 })));
			Assert.Equal(6, manager.PlayerID);
		}
	}
}
