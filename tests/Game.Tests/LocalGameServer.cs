using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using Pb;

namespace Game.Tests
{
	// A game server on 127.0.0.1 for the tests: GAME_SERVER_URL points the client at it; it answers the posts in turn
	// with the queued replies (none left: the connection is dropped), framed as the client reads them (4-byte little-endian command number, protobuf body)
	public sealed class LocalGameServer : IDisposable
	{
		readonly HttpListener m_Listener = new HttpListener();
		readonly ConcurrentQueue<byte[]> m_Replies = new ConcurrentQueue<byte[]>();
		readonly ConcurrentDictionary<uint, ConcurrentQueue<byte[]>> m_RepliesTo = new ConcurrentDictionary<uint, ConcurrentQueue<byte[]>>();
		public readonly ConcurrentQueue<NameValueCollection> Requests = new ConcurrentQueue<NameValueCollection>();
		public readonly string Url;

		public LocalGameServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			m_Listener.Prefixes.Add(Url);
			m_Listener.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
			Task.Run(Serve);
		}

		public LocalGameServer Reply(PBBase i_Reply) => Reply(i_Reply.CmdNo, i_Reply);
		public LocalGameServer Reply(uint i_CmdNo, PBBase i_Body) => Reply(i_CmdNo, i_Body.Serializer());
		public LocalGameServer Reply(uint i_CmdNo, byte[] i_Body) => Raw(BitConverter.GetBytes(i_CmdNo).Concat(i_Body).ToArray());
		// a whole answer body as it is; null: the request is held and never answered
		public LocalGameServer Raw(byte[] i_Frame)
		{
			m_Replies.Enqueue(i_Frame);
			return this;
		}

		// answers the next request of that command number (before the replies in turn)
		public LocalGameServer ReplyTo(uint i_RequestCmdNo, PBBase i_Reply)
		{
			m_RepliesTo.GetOrAdd(i_RequestCmdNo, _ => new ConcurrentQueue<byte[]>()).Enqueue(BitConverter.GetBytes(i_Reply.CmdNo).Concat(i_Reply.Serializer()).ToArray());
			return this;
		}

		// the command number of a request, from its hex-encoded PBBaseInfo header
		public static uint CommandOf(NameValueCollection i_Form) => (uint)PBBaseInfo.Deserialize(Convert.FromHexString(i_Form["send"])).commandNo;

		async Task Serve()
		{
			try
			{
				while (true)
				{
					var c = await m_Listener.GetContextAsync();
					var form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
					Requests.Enqueue(form);
					byte[] frame = null;
					bool found = form["send"] != null && m_RepliesTo.TryGetValue(CommandOf(form), out var to) && to.TryDequeue(out frame);
					if (!found && !m_Replies.TryDequeue(out frame)) { c.Response.Abort(); continue; }
					if (frame == null) continue;
					c.Response.OutputStream.Write(frame, 0, frame.Length);
					c.Response.Close();
				}
			}
			catch (Exception) { }
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
			m_Listener.Close();
		}
	}
}
