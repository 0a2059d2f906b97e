// Stand-in for the game's server, plain: on 127.0.0.1 at a free port it answers the posts of CWebRequestManager.Send
// (form fields send = hex PBBaseInfo, send2 = hex request, send3 = HMAC, not checked) and the binary frames of the websocket
// that CWebSocketManager opens, framed as the client reads them (4-byte little-endian command number, protobuf body).
// Each request gets the reply its caller casts to (the class of command + 1, named ...Resp), each field from the value kept
// under the reply's class name, else the success status, else the request's same-named value, else the value kept under the
// field's name; a command it does not know gets PBErrorOnServer.
// It keeps one player in GameServer.json under the data folder, as the user wrote it and the requests change it, and answers the
// asset host's download steps (bundle manifest, sound, movie) with nothing to download. No prices, draws, drops,
// rankings or matchmaking of its own: every value comes from the stored player, a request or its clock.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Web;
using Pb;

namespace Server
{
	public class GameServer : IDisposable
	{
		// the one started last: the host points the client's HTTP and websocket addresses at it
		public static GameServer Current { get; private set; }
		// a frame meaning: hold the request and never answer it
		protected static readonly byte[] Held = new byte[0];
		// reply fields that carry a kept value under another name
		static readonly Dictionary<string, string> s_Alias = new Dictionary<string, string> { { "PlayerName", "Name" }, { "CurrentStatus", "TutorialStatus" } };
		// a kept list or message is the Pb class's JSON (enums by name or number)
		static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowReadingFromString, Converters = { new JsonStringEnumConverter() } };

		public readonly string Url;
		public readonly int Port;
		// where each answered command is written (the host's console), or nowhere
		public TextWriter Log;
		readonly HttpListener m_Listener = new HttpListener();
		readonly ConcurrentDictionary<WebSocket, bool> m_Sockets = new ConcurrentDictionary<WebSocket, bool>();
		readonly string m_File;
		// the player: by the name of the reply field that gives it back, or under the name of the one reply class that does
		readonly JsonObject m_Player;

		public GameServer(string i_DataPath)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + Port + "/";
			m_File = Path.Combine(i_DataPath, "GameServer.json");
			m_Player = File.Exists(m_File) ? JsonNode.Parse(File.ReadAllText(m_File)).AsObject() : new JsonObject();
			// the command table is built before the first request waits on it
			CProtoBufUtility.GetType(0, out _);
			m_Listener.Prefixes.Add(Url);
			m_Listener.Start();
			Current = this;
			Task.Run(Serve);
		}

		// the command number of a post, from its hex-encoded PBBaseInfo header
		public static uint CommandOf(NameValueCollection i_Form) => (uint)PBBaseInfo.Deserialize(Convert.FromHexString(i_Form["send"])).commandNo;

		async Task Serve()
		{
			try
			{
				while (true)
				{
					var c = await m_Listener.GetContextAsync();
					_ = Task.Run(() => Handle(c));
				}
			}
			catch (Exception) { }
		}

		async Task Handle(HttpListenerContext c)
		{
			try
			{
				if (c.Request.IsWebSocketRequest)
				{
					await Socket((await c.AcceptWebSocketAsync(null)).WebSocket);
					return;
				}
				byte[] frame;
				if (c.Request.HttpMethod == "POST")
				{
					frame = Answer(HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd()));
					if (frame == null) { c.Response.Abort(); return; }
					if (frame == Held) return;
				}
				else
				{
					// the asset host: a manifest naming no bundle; sound and movie files are empty
					string path = c.Request.Url.AbsolutePath;
					frame = path.StartsWith("/AssetBundles/") ? Encoding.UTF8.GetBytes("AssetBundleManifest\n") : new byte[0];
					if (!path.StartsWith("/AssetBundles/") && !path.StartsWith("/Sound/") && !path.StartsWith("/Movie/")) c.Response.StatusCode = 404;
				}
				c.Response.OutputStream.Write(frame, 0, frame.Length);
				c.Response.Close();
			}
			catch (Exception) { }
		}

		// a websocket: each binary frame is answered as a post
		async Task Socket(WebSocket i_Socket)
		{
			m_Sockets[i_Socket] = true;
			var buf = new byte[64 * 1024];
			var msg = new MemoryStream();
			try
			{
				for (var r = await i_Socket.ReceiveAsync(buf, default); r.MessageType != WebSocketMessageType.Close; r = await i_Socket.ReceiveAsync(buf, default))
				{
					msg.Write(buf, 0, r.Count);
					if (!r.EndOfMessage) continue;
					byte[] data = msg.ToArray();
					msg.SetLength(0);
					if (data.Length >= 4) Push(i_Socket, Frame(Answer(BitConverter.ToUInt32(data, 0), data[4..])));
				}
				await i_Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", default);
			}
			catch (Exception) { }
			m_Sockets.TryRemove(i_Socket, out _);
			i_Socket.Dispose();
		}

		static void Push(WebSocket i_Socket, byte[] i_Frame)
		{
			try { lock (i_Socket) i_Socket.SendAsync(i_Frame, WebSocketMessageType.Binary, true, default).Wait(1000); }
			catch (Exception) { }
		}

		static byte[] Frame(PBBase i_Reply) => BitConverter.GetBytes(i_Reply.CmdNo).Concat(i_Reply.Serializer()).ToArray();

		// the whole answer to a post; a derived server may drop it (null) or hold it (Held)
		protected virtual byte[] Answer(NameValueCollection i_Form)
		{
			PBBase reply = Answer(CommandOf(i_Form), Convert.FromHexString(i_Form["send2"] ?? ""));
			// the sockets learn the player as the game start and register posts do
			if (reply is PBGameStartResp || reply is PBPlayerRegisterResp)
			{
				foreach (var ws in m_Sockets.Keys) Push(ws, Frame(reply));
			}
			return Frame(reply);
		}

		PBBase Answer(uint i_CmdNo, byte[] i_Body)
		{
			PBBase reply;
			lock (m_Player)
			{
				reply = Reply(i_CmdNo, i_Body);
			}
			Log?.WriteLine("game server: " + i_CmdNo + " answered with " + reply.CmdNo + " " + reply.GetType().Name);
			return reply;
		}

		PBBase Reply(uint i_CmdNo, byte[] i_Body)
		{
			PBBase request = null, reply = null;
			Type type;
			if (CProtoBufUtility.GetType(i_CmdNo, out type) && CProtoBufUtility.GetType(i_CmdNo + 1, out var replyType) && replyType.Name.EndsWith("Resp"))
			{
				try
				{
					request = (PBBase)((PBBase)Activator.CreateInstance(type)).Deserializer(i_Body);
					reply = (PBBase)Activator.CreateInstance(replyType);
				}
				catch (Exception) { }
			}
			if (request == null || reply == null)
			{
				return new PBErrorOnServer { RequestedCommandNo = i_CmdNo, Reason = "unknown command" };
			}
			Keep(request);
			Fill(reply, request);
			switch (reply)
			{
			case PBDispatchResp r:
				r.WebRequestHostDomain = Url;
				r.AssetBundleDomain = Url.TrimEnd('/');
				break;
			case PBTimeSyncResp r:
				r.NowTime = DateTime.UtcNow.Ticks;
				break;
			case PBGameStartResp r:
				r.status = m_Player.ContainsKey("PlayerId") ? PBGameStartResp.Status.NORMAL : PBGameStartResp.Status.UNREGISTERED;
				r.Uiid = m_Player["Uiid"].ToString();
				break;
			case PBMyClanResp r:
				// the clan the player created, with the player as its leader (GreetingFlg -1: the player); none yet: not joined
				if (!m_Player.ContainsKey("Clan.Name")) { r.status = PBMyClanResp.Status.ERROR_NOT_HAVE_JOINED; break; }
				foreach (var p in r.GetType().GetProperties().Where(p => p.CanWrite && IsScalar(p.PropertyType) && m_Player.ContainsKey("Clan." + p.Name)))
					p.SetValue(r, Scalar(m_Player["Clan." + p.Name], p.PropertyType));
				r.Members = new List<PBMyClanResp.Member> { new PBMyClanResp.Member { PlayerId = long.Parse(m_Player["PlayerId"].ToString()), Name = m_Player["Name"].ToString(), GreetingFlg = -1, position = PBMyClanResp.Member.Position.LEADER } };
				break;
			case PBPlayerInfoResp r:
				// read without a check for null
				r.StoryBattle = new PBPlayerInfoResp.StoryHistory();
				r.MultiBattle = new PBPlayerInfoResp.BattleHistory();
				break;
			case PBGetReceiveItemResp r when request is PBGetReceiveItem q:
				r.ReceiveItems = q.ItemIdList.Select(id => new PBGetReceiveItemResp.ReceiveItem { ItemId = id, Status = PBGetReceiveItemResp.Status.SUCCESS }).ToList();
				break;
			case PBTreasureOpenResp r when request is PBTreasureOpen q:
				r.OpenBeginDate = long.Parse(Find(Of("PBTreasureListResp"), "TreasureBoxes", "Id", q.Id.ToString())?["OpenBeginDate"]?.ToString() ?? "0");
				break;
			case PBMigrationResp r when request is PBMigration q:
				if (!Migrates(q)) r.status = PBMigrationResp.Status.ERROR_PASSWORD_OR_MIGRATION_CODE;
				break;
			case PBAgeCheckResp r when !m_Player.ContainsKey("PBAgeInput"):
				r.status = PBAgeCheckResp.Status.PLAYER_AGE_NOT_DATA;
				break;
			case PBWeaponRepairResp r when r.RepairStartDate == 0:
				// the client takes the start as the server's time
				r.RepairStartDate = DateTime.UtcNow.Ticks;
				break;
			}
			// a required string left empty is sent as ""
			for (int i = 0; i < 8; i++)
			{
				try
				{
					reply.Serializer();
					break;
				}
				catch (ArgumentNullException e) { reply.GetType().GetProperty(e.ParamName)?.SetValue(reply, ""); }
			}
			return reply;
		}

		// what the client's requests name: identity, name, tutorial step and its weapon, last character, comment, customise values,
		// the debug panel's grants, the entries a request takes away, the migration code and the clan it created
		void Keep(PBBase i_Request)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			switch (i_Request)
			{
			case PBGameStart q:
				if (!m_Player.ContainsKey("Uiid")) m_Player["Uiid"] = string.IsNullOrEmpty(q.Uiid) ? DateTime.UtcNow.Ticks.ToString("x") : q.Uiid;
				break;
			case PBPlayerRegister q:
				if (!m_Player.ContainsKey("PlayerId")) { m_Player["PlayerId"] = (now % int.MaxValue).ToString(); m_Player["FirstConnectDate"] = DateTime.UtcNow.Ticks.ToString(); }
				m_Player["Name"] = q.Name;
				break;
			case PBNameChange q:
				m_Player["Name"] = q.ChangeName;
				break;
			case PBLastCharacter q:
				m_Player["LastCharacterId"] = q.CharacterId.ToString();
				break;
			case PBUpdateTutorial q:
				// the tutorial only goes forward; the title's sync sends the first step to ask for the kept one
				if (q.TutorialStatus > Kept("TutorialStatus")) m_Player["TutorialStatus"] = q.TutorialStatus.ToString();
				// the weapon picked in the tutorial joins the player's weapons (its belonging id from the clock), held in the
				// played character's first slot
				if (q.ServiceWeaponId != 0)
				{
					string weapon = (now % int.MaxValue).ToString();
					Entry(Of("PBPlayerWeaponResp"), "Weapons", "Id", weapon)["WeaponId"] = q.ServiceWeaponId;
					Entry(Of("PBCharacterInfoResp"), "CharacterInfo", "CharacterId", Kept("LastCharacterId").ToString())["WeaponSlot1Id"] = weapon;
				}
				break;
			case PBDebug q:
				// the debug panel's gold (free gold) and medals are added; its stamina recovery fills the stamina up to the kept maximum
				m_Player["GiftGold"] = (Kept("GiftGold") + q.Gold).ToString();
				m_Player["Medal"] = (Kept("Medal") + q.Medal).ToString();
				if (q.Stamina && m_Player["MaxStamina"] != null) m_Player["Stamina"] = m_Player["MaxStamina"].ToString();
				break;
			case PBGetReceiveItem q:
				Drop(Of("PBReceiveItemBoxListResp"), "ReceiveItemList", "Id", q.ItemIdList.Select(i => i.ToString()));
				break;
			case PBSellItem q:
				Drop(Of("PBPlayerWeaponResp"), "Weapons", "Id", q.SellItems.Where(i => i.SellType == (int)ERewardItemType.WEAPON).Select(i => i.SellItemId.ToString()));
				break;
			case PBWeaponDecompose q:
				Drop(Of("PBPlayerWeaponResp"), "Weapons", "Id", new[] { q.WeaponId.ToString() });
				break;
			case PBTreasureOpen q when Find(Of("PBTreasureListResp"), "TreasureBoxes", "Id", q.Id.ToString()) is JsonObject box:
				box["Status"] = "OPENING";
				box["OpenBeginDate"] = DateTime.UtcNow.Ticks.ToString();
				break;
			case PBTreasureOpenReceipt _:
			case PBTreasureSpeedOpen _:
			case PBTreasureDestruction _:
				// an opened or destroyed box
				Drop(Of("PBTreasureListResp"), "TreasureBoxes", "Id", new[] { i_Request.GetType().GetProperty("Id").GetValue(i_Request).ToString() });
				break;
			case PBMigrationCodeGenerate q:
				// a code from the clock, kept with the request's password
				Of("PBMigrationCodeGenerateResp")["MigrationCode"] = DateTime.UtcNow.Ticks.ToString("X");
				Of("PBMigrationCodeGenerateResp")["Password"] = q.Password;
				break;
			case PBCreateClan q:
				foreach (var p in q.GetType().GetProperties().Where(p => p.CanWrite && IsScalar(p.PropertyType))) m_Player["Clan." + p.Name] = Convert.ToString(p.GetValue(q), CultureInfo.InvariantCulture);
				// and its emblem, which my clan gives back
				Of("PBMyClanResp")["Emblem"] = JsonSerializer.SerializeToNode(q.Emblem, s_Json);
				break;
			case PBAgeInput q:
				// the age given: from then on the age check passes
				m_Player["PBAgeInput"] = new JsonObject { ["Year"] = q.Year, ["Month"] = q.Month };
				break;
			case PBViewedList q:
				// the characters, stories and tutorial pages viewed join the kept lists (AddViewedCharaList: ViewedCharaList ...)
				foreach (var p in q.GetType().GetProperties().Where(p => p.Name.StartsWith("Add") && p.GetValue(q) is List<int>))
				{
					var viewed = Of("PBViewedListResp")[p.Name.Substring(3)] as JsonArray ?? (JsonArray)(Of("PBViewedListResp")[p.Name.Substring(3)] = new JsonArray());
					foreach (int id in (List<int>)p.GetValue(q)) if (!viewed.Any(v => (int)v == id)) viewed.Add(id);
				}
				break;
			case PBSetIntroduction q:
				m_Player["Introduction"] = q.Introduction;
				break;
			case PBCustomizeMap q:
				Of("PBCharacterInfoResp")["MapId"] = q.MapId;
				break;
			case var _ when i_Request.GetType().Name.StartsWith("PBCustomize"):
				// the character's entry in the character list: its weapon slots (WeaponSlot1Id ...), costumes or radio chats
				var chara = Entry(Of("PBCharacterInfoResp"), "CharacterInfo", "CharacterId", i_Request.GetType().GetProperty("CharacterId").GetValue(i_Request).ToString());
				foreach (var p in i_Request.GetType().GetProperties().Where(p => p.CanWrite && IsScalar(p.PropertyType) && p.Name != "CharacterId"))
					chara[p.Name.StartsWith("Slot") ? "Weapon" + p.Name : p.Name] = Convert.ToString(p.GetValue(i_Request), CultureInfo.InvariantCulture);
				break;
			default:
				return;
			}
			File.WriteAllText(m_File, JsonSerializer.Serialize(m_Player));
		}

		// what is kept for one reply class
		JsonObject Of(string i_Reply) => m_Player[i_Reply] as JsonObject ?? (JsonObject)(m_Player[i_Reply] = new JsonObject());

		// the list entry whose key field holds that value, or none
		static JsonObject Find(JsonObject i_Reply, string i_List, string i_Key, string i_Value) => (i_Reply[i_List] as JsonArray)?.OfType<JsonObject>().FirstOrDefault(o => o[i_Key]?.ToString() == i_Value);

		// that entry, added if there is none
		static JsonObject Entry(JsonObject i_Reply, string i_List, string i_Key, string i_Value)
		{
			var e = Find(i_Reply, i_List, i_Key, i_Value);
			if (e == null) (i_Reply[i_List] as JsonArray ?? (JsonArray)(i_Reply[i_List] = new JsonArray())).Add(e = new JsonObject { [i_Key] = i_Value });
			return e;
		}

		// the entries whose key field holds one of those values leave the list
		static void Drop(JsonObject i_Reply, string i_List, string i_Key, IEnumerable<string> i_Values)
		{
			if (i_Reply[i_List] is JsonArray list)
				foreach (var e in list.OfType<JsonObject>().Where(o => i_Values.Contains(o[i_Key]?.ToString())).ToList()) list.Remove(e);
		}

		// the code and password that the last code generation kept
		bool Migrates(PBMigration i_Request) => m_Player["PBMigrationCodeGenerateResp"] is JsonObject m && m["MigrationCode"]?.ToString() == i_Request.MigrationCode && m["Password"]?.ToString() == i_Request.Password;

		int Kept(string i_Name) => m_Player.TryGetPropertyValue(i_Name, out var v) ? int.Parse(v.ToString()) : 0;

		static object Scalar(JsonNode i_Value, Type i_Type) => i_Type.IsEnum ? Enum.Parse(i_Type, i_Value.ToString()) : Convert.ChangeType(i_Value.ToString(), i_Type, CultureInfo.InvariantCulture);

		static bool IsScalar(Type i_Type) => i_Type.IsPrimitive || i_Type.IsEnum || i_Type == typeof(string);

		// the value kept under the reply's class name, else the success status, else the request's same-named value, else the
		// value kept by the field's name
		void Fill(PBBase i_Reply, PBBase i_Request)
		{
			foreach (var p in i_Reply.GetType().GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
			{
				string success = p.PropertyType.IsEnum ? Enum.GetNames(p.PropertyType).FirstOrDefault(n => n == "SUCCESS" || n == "SUCCEEDED" || n == "FOUND" || n.EndsWith("_SUCCESS")) : null;
				var same = i_Request.GetType().GetProperty(p.Name);
				if ((m_Player[i_Reply.GetType().Name] as JsonObject)?[p.Name] is JsonNode ofReply)
				{
					Set(p, i_Reply, ofReply);
				}
				else if (success != null)
				{
					p.SetValue(i_Reply, Enum.Parse(p.PropertyType, success));
				}
				else if (same != null && same.PropertyType == p.PropertyType)
				{
					p.SetValue(i_Reply, same.GetValue(i_Request));
				}
				else if (m_Player[s_Alias.TryGetValue(p.Name, out var alias) ? alias : p.Name] is JsonNode kept)
				{
					Set(p, i_Reply, kept);
				}
			}
		}

		static void Set(System.Reflection.PropertyInfo i_Field, PBBase i_Reply, JsonNode i_Kept) =>
			i_Field.SetValue(i_Reply, IsScalar(i_Field.PropertyType) ? Scalar(i_Kept, i_Field.PropertyType) : Blank(i_Kept.Deserialize(i_Field.PropertyType, s_Json)));

		// the strings and messages a kept list or message leaves out are sent empty
		static object Blank(object i_Value)
		{
			foreach (var o in i_Value is System.Collections.IList l ? l.Cast<object>() : new[] { i_Value })
			{
				foreach (var p in o.GetType().GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0 && (!IsScalar(p.PropertyType) || p.PropertyType == typeof(string))))
				{
					if (p.GetValue(o) == null && !typeof(System.Collections.IList).IsAssignableFrom(p.PropertyType)) p.SetValue(o, p.PropertyType == typeof(string) ? "" : Activator.CreateInstance(p.PropertyType));
					if (p.GetValue(o) is object v && !(v is string)) Blank(v);
				}
			}
			return i_Value;
		}

		public virtual void Dispose()
		{
			if (Current == this) Current = null;
			m_Listener.Close();
			foreach (var ws in m_Sockets.Keys) ws.Abort();
		}
	}
}
