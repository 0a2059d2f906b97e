using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Linq;
using Pb;
using UnityEngine;

namespace Game.Tests
{
	// The game server's stand-in for the tests, on the test's data folder; GAME_SERVER_URL points the client at it. Queued replies
	// come first: those for a command number, then those in turn; with none left the stand-in answers if plain, else the connection is dropped
	public sealed class LocalGameServer : Server.GameServer
	{
		readonly ConcurrentQueue<byte[]> m_Replies = new ConcurrentQueue<byte[]>();
		readonly ConcurrentDictionary<uint, ConcurrentQueue<byte[]>> m_RepliesTo = new ConcurrentDictionary<uint, ConcurrentQueue<byte[]>>();
		public readonly ConcurrentQueue<NameValueCollection> Requests = new ConcurrentQueue<NameValueCollection>();
		readonly bool m_Plain;

		public LocalGameServer(bool i_Plain = false) : base(Application.persistentDataPath)
		{
			m_Plain = i_Plain;
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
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

		protected override byte[] Answer(NameValueCollection i_Form)
		{
			Requests.Enqueue(i_Form);
			byte[] frame = null;
			bool found = i_Form["send"] != null && m_RepliesTo.TryGetValue(CommandOf(i_Form), out var to) && to.TryDequeue(out frame);
			if (found || m_Replies.TryDequeue(out frame)) return frame ?? Held;
			return m_Plain ? base.Answer(i_Form) : null;
		}

		public override void Dispose()
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
			base.Dispose();
		}
	}
}
