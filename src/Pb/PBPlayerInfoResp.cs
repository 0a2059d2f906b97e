/*
 * Holds a player-information response and converts it to and from the protocol buffer wire format,
 * for the response itself and for its two nested battle-history messages. Each type offers several
 * Deserialize entry points that all end in one of three read loops: one that runs to end of
 * stream, one bounded by a varint length prefix and one bounded by a caller-given length. Each
 * loop switches first on single-byte keys and falls back to ProtocolParser.ReadKey for longer keys
 * or unknown fields. Serialize writes fields in field-number order, and nested messages are
 * written through a scratch stream so their length can precede them. ToCopy then moves the decoded
 * values into the client's page and clan data objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
	/// <summary>
	/// Response message whose CmdNo is 100101; the PBBase overrides at the end let generic code
	/// serialize it, fill it from bytes in place, or print it through GetDesc.
	/// </summary>
	[System.Serializable]
	public class PBPlayerInfoResp : PBBase {
		#region Global
		/// <summary>
		/// Wire values for the status field (field 1); an instance whose status was never read
		/// keeps default(Status), which is 0 and matches neither member.
		/// </summary>
		public enum Status{
			SUCCESS = 1,
			FAILURE = 2,
		}
		/// <summary>
		/// The single member is the command number that CmdNo reports for this message type.
		/// </summary>
		public enum CommandNo {
			COMMAND_NO = 100101,
		}
		/// <summary>
		/// Clan role sent in field 7; the numeric values are cast straight to EClanPosition in
		/// ToCopy, so both enums must keep the same numbering.
		/// </summary>
		public enum Position{
			LEADER = 0,
			SUB_LEADER = 1,
			NORMAL = 2,
		}
		#endregion
		
		#region Instance
		/// <summary>
		/// Field 1; it is written on every Serialize call, even when it still holds the default 0.
		/// </summary>
		public Status status { get; set; }
		public string PlayerName { get; set; }
		public int Level { get; set; }
		public int Exp { get; set; }
		public int ClanId { get; set; }
		public string ClanName { get; set; }
		public Position position { get; set; }
		public int Medal { get; set; }
		public int GiftGold { get; set; }
		public int BuyGold { get; set; }
		public int Credibility { get; set; }
		/// <summary>
		/// Field 12, the only fixed32 field here, so it is read and written as four raw
		/// little-endian bytes through BinaryReader and BinaryWriter rather than as a varint.
		/// </summary>
		public float Rate { get; set; }
		public string Introduction { get; set; }
		public int LastCharacterId { get; set; }
		/// <summary>
		/// Field 15; Serialize throws ArgumentNullException if it is null, and GetDesc and ToCopy
		/// dereference it without checking.
		/// </summary>
		public StoryHistory StoryBattle { get; set; }
		public BattleHistory MultiBattle { get; set; }
		/// <summary>
		/// Field 17, kept as a 64-bit value; GetDesc passes it to PBStrBase.GetDateTime for
		/// display.
		/// </summary>
		public long FirstConnectDate { get; set; }
		public int TutorialStatus { get; set; }
		public int TotalMatchCount { get; set; }
		public int PlayerRank { get; set; }
		public int MaxWeapon { get; set; }
		public int MaxCostume { get; set; }
		public int MaxMaterial { get; set; }
		public int MaxChip { get; set; }
		public int MaxBoost { get; set; }
		public int MaxGachaTicket { get; set; }
		#endregion
		
		#region Sub classes
		

		/// <summary>
		/// Nested message with eleven varint counters on fields 1 to 11, so every key fits in one
		/// byte and no ReadKey fallback is needed for known fields.
		/// </summary>
		[System.Serializable]
		public class BattleHistory {
			#region  Instance
			public int TotalMatchWinCount { get; set; }
			public int TotalMatchLoseCount { get; set; }
			public int TotalMatchDrawCount { get; set; }
			public int TotalMatchMvpCount { get; set; }
			public int TotalPlayerKillCount { get; set; }
			public int TotalPlayerHeadShotKillCount { get; set; }
			public int BestPlayerContinousKillCount { get; set; }
			public int TotalFieldObjectKillCount { get; set; }
			public int TotalMatchFirstCount { get; set; }
			public int TotalMatchSecondCount { get; set; }
			public int TotalMatchThirdCount { get; set; }
			#endregion
			#region  Serialize, Deserialize, Helpers
			/// <summary>
			/// Reads a fresh instance from the current position to the end of the stream, so the
			/// stream must hold nothing after this message.
			/// </summary>
			public static BattleHistory Deserialize(Stream stream) 
			{
				BattleHistory instance = new  BattleHistory ();
				Deserialize(stream, instance);
				return instance;
			}

			/// <summary>
			/// Reads a fresh instance whose bytes are preceded by a varint length, the layout the
			/// parent message uses when it embeds MultiBattle.
			/// </summary>
			public static BattleHistory DeserializeLengthDelimited(Stream stream) 
			{
				BattleHistory instance = new  BattleHistory ();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			/// <summary>
			/// Reads a fresh instance from exactly length bytes starting at the current stream
			/// position.
			/// </summary>
			public static BattleHistory DeserializeLength(Stream stream, int length) {
				BattleHistory instance = new  BattleHistory ();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			
			/// <summary>
			/// Wraps the buffer in a MemoryStream and reads to its end; the stream is disposed
			/// before the instance is returned.
			/// </summary>
			public static BattleHistory Deserialize( byte[] buffer) 
			{
			    BattleHistory instance = new  BattleHistory ();
			    using (var ms = new MemoryStream(buffer)) {
	   				Deserialize(ms, instance); 
				}
				return instance;
			}

			/// <summary>
			/// Fills the caller's instance instead of a new one, so any field absent from the
			/// buffer keeps the value it already had.
			/// </summary>
			public static BattleHistory Deserialize( byte[] buffer, BattleHistory instance )
			{
			    using (var ms = new MemoryStream(buffer)) {
	   				Deserialize(ms, instance); 
	   			}
				return instance;
			}

			/// <summary>
			/// Core end-of-stream read loop. Each known key overwrites its property, so a field
			/// repeated on the wire keeps the last value read.
			/// </summary>
			public static BattleHistory Deserialize(Stream stream, BattleHistory instance) {
				while (true)
				{
					// A return of -1 here is the only normal exit: a clean end of data between
					// fields.
					int keyByte = stream.ReadByte();
					if (keyByte == -1) {
				        break;
					}
					switch(keyByte){
					// The key byte is (field number << 3) | wire type; 8 is field 1 with wire type
					// 0 (varint), 16 is field 2 and so on up to 88 for field 11.
					case 8:
						// The varint is read as 64 bits and truncated to int: a value such as
						// 3000000000 turns into -1294967296, while a negative int written as a
						// sign-extended ulong (for example -1 as ten bytes) reads back unchanged.
						instance.TotalMatchWinCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 16:
						instance.TotalMatchLoseCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 24:
						instance.TotalMatchDrawCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 32:
						instance.TotalMatchMvpCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 40:
						instance.TotalPlayerKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 48:
						instance.TotalPlayerHeadShotKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 56:
						instance.BestPlayerContinousKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 64:
						instance.TotalFieldObjectKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 72:
						instance.TotalMatchFirstCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 80:
						instance.TotalMatchSecondCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 88:
						instance.TotalMatchThirdCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					}
					// Reached only for key bytes not matched above; ReadKey uses this byte as the
					// first byte of the key varint and reads any continuation bytes from the
					// stream.
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint fieldId = key.Field;
					switch(fieldId) {
						default:
							// A field number of 0 cannot appear in valid data, so it is treated as
							// a sign that the reader has lost its place in the stream.
							if(fieldId == 0)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							// Unknown fields are skipped according to their wire type, so data
							// from a newer message definition with extra fields still loads.
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}

			/// <summary>
			/// Same field handling as the end-of-stream loop, but bounded by a varint length prefix
			/// read first.
			/// </summary>
			public static BattleHistory DeserializeLengthDelimited(Stream stream, BattleHistory instance) 
			{
				// Example: with the stream at 20 after a prefix of 12, limit becomes 32 and the
				// loop reads fields until Position reaches 32.
				long length = ProtocolParser.ReadUInt32(stream);
				long limit = stream.Position + length;
				while(stream.Position < limit){
					int keyByte = stream.ReadByte();
					// Inside a bounded loop, running out of data before the limit means the input
					// was cut short, so this is an error rather than a normal exit.
					if (keyByte == -1)
						throw new EndOfStreamException();
					switch(keyByte){
					case 8:
						instance.TotalMatchWinCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 16:
						instance.TotalMatchLoseCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 24:
						instance.TotalMatchDrawCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 32:
						instance.TotalMatchMvpCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 40:
						instance.TotalPlayerKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 48:
						instance.TotalPlayerHeadShotKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 56:
						instance.BestPlayerContinousKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 64:
						instance.TotalFieldObjectKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 72:
						instance.TotalMatchFirstCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 80:
						instance.TotalMatchSecondCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 88:
						instance.TotalMatchThirdCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					}
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint fieldId = key.Field;
					switch(fieldId) {
						default:
							if(fieldId == 0)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				// A value that straddled the limit leaves Position beyond it, which is reported
				// here instead of returning silently.
				if (stream.Position != limit)
					throw new ProtocolBufferException("Read past max limit");
				return instance;
			}

			/// <summary>
			/// Like the length-delimited reader but the caller supplies the byte count, so no
			/// prefix is read from the stream.
			/// </summary>
			public static BattleHistory DeserializeLength(Stream stream, int length, BattleHistory instance) {
				long limit = stream.Position + length;
				while(stream.Position < limit){
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					switch(keyByte){
					case 8:
						instance.TotalMatchWinCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 16:
						instance.TotalMatchLoseCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 24:
						instance.TotalMatchDrawCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 32:
						instance.TotalMatchMvpCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 40:
						instance.TotalPlayerKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 48:
						instance.TotalPlayerHeadShotKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 56:
						instance.BestPlayerContinousKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 64:
						instance.TotalFieldObjectKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 72:
						instance.TotalMatchFirstCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 80:
						instance.TotalMatchSecondCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 88:
						instance.TotalMatchThirdCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					}
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint fieldId = key.Field;
					switch(fieldId) {
						default:
							if(fieldId == 0)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				if (stream.Position != limit)
					throw new ProtocolBufferException("Read past max limit");
				return instance;
			}

			/// <summary>
			/// Writes all eleven counters every time, including zeros, each as a fixed key byte
			/// followed by its value cast to ulong; a negative int therefore takes ten varint
			/// bytes.
			/// </summary>
			public static void Serialize(Stream stream, BattleHistory instance) 
			{
				var tmpStream = ProtocolParser.Stack.Pop();
				
						stream.WriteByte(8);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalMatchWinCount);
						stream.WriteByte(16);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalMatchLoseCount);
						stream.WriteByte(24);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalMatchDrawCount);
						stream.WriteByte(32);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalMatchMvpCount);
						stream.WriteByte(40);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalPlayerKillCount);
						stream.WriteByte(48);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalPlayerHeadShotKillCount);
						stream.WriteByte(56);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.BestPlayerContinousKillCount);
						stream.WriteByte(64);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalFieldObjectKillCount);
						stream.WriteByte(72);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalMatchFirstCount);
						stream.WriteByte(80);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalMatchSecondCount);
						stream.WriteByte(88);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalMatchThirdCount);
				
				ProtocolParser.Stack.Push(tmpStream);
			}
			
			/// <summary>
			/// Serializes into a new MemoryStream and returns a copy of its contents, without any
			/// length prefix.
			/// </summary>
			public static byte[] SerializeToBytes(BattleHistory instance)
			{
				using (var ms = new MemoryStream()) {
					Serialize(ms, instance); 
					return ms.ToArray();
				}
			}

			/// <summary>
			/// Serializes into a byte array first so the total length is known, then writes that
			/// length as a varint followed by the bytes; DeserializeLengthDelimited reads this
			/// layout back.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, BattleHistory instance)
			{
				byte[] bytes = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
				stream.Write(bytes, 0, bytes.Length);
			}

			#endregion
		}
	

		/// <summary>
		/// Nested message with a repeated story id list on field 1 and five varint counters on
		/// fields 2 to 6.
		/// </summary>
		[System.Serializable]
		public class StoryHistory {
			#region  Instance
			/// <summary>
			/// Repeated field 1; every element appears on the wire as its own key byte 8 plus
			/// value, not as one packed block.
			/// </summary>
			public System.Collections.Generic.List<int> StoryList { get; set; }
			public int TotalMatchMvpCount { get; set; }
			public int TotalPlayerKillCount { get; set; }
			public int TotalPlayerHeadShotKillCount { get; set; }
			public int BestPlayerContinousKillCount { get; set; }
			public int TotalFieldObjectKillCount { get; set; }
			#endregion
			#region  Serialize, Deserialize, Helpers
			public static StoryHistory Deserialize(Stream stream) 
			{
				StoryHistory instance = new  StoryHistory ();
				Deserialize(stream, instance);
				return instance;
			}

			public static StoryHistory DeserializeLengthDelimited(Stream stream) 
			{
				StoryHistory instance = new  StoryHistory ();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static StoryHistory DeserializeLength(Stream stream, int length) {
				StoryHistory instance = new  StoryHistory ();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			
			public static StoryHistory Deserialize( byte[] buffer) 
			{
			    StoryHistory instance = new  StoryHistory ();
			    using (var ms = new MemoryStream(buffer)) {
	   				Deserialize(ms, instance); 
				}
				return instance;
			}

			public static StoryHistory Deserialize( byte[] buffer, StoryHistory instance )
			{
			    using (var ms = new MemoryStream(buffer)) {
	   				Deserialize(ms, instance); 
	   			}
				return instance;
			}

			public static StoryHistory Deserialize(Stream stream, StoryHistory instance) {
				// The list is created only when missing; an existing list is kept and new ids are
				// appended to it, so reading into the same instance twice accumulates ids.
				if(instance.StoryList == null)
					instance.StoryList = new List<int>();
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1) {
				        break;
					}
					switch(keyByte){
					case 8:
						// Each occurrence of key byte 8 adds one element, so the wire order of the
						// ids is the list order.
						instance.StoryList.Add((int)ProtocolParser.ReadUInt64(stream));
					continue;
					case 16:
						instance.TotalMatchMvpCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 24:
						instance.TotalPlayerKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 32:
						instance.TotalPlayerHeadShotKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 40:
						instance.BestPlayerContinousKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 48:
						instance.TotalFieldObjectKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					}
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint fieldId = key.Field;
					switch(fieldId) {
						default:
							if(fieldId == 0)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}

			/// <summary>
			/// Length-prefixed variant; the list is prepared before the prefix is read, so even an
			/// empty message leaves a non-null StoryList.
			/// </summary>
			public static StoryHistory DeserializeLengthDelimited(Stream stream, StoryHistory instance) 
			{
				if(instance.StoryList == null)
					instance.StoryList = new List<int>();
				long length = ProtocolParser.ReadUInt32(stream);
				long limit = stream.Position + length;
				while(stream.Position < limit){
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					switch(keyByte){
					case 8:
						instance.StoryList.Add((int)ProtocolParser.ReadUInt64(stream));
					continue;
					case 16:
						instance.TotalMatchMvpCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 24:
						instance.TotalPlayerKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 32:
						instance.TotalPlayerHeadShotKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 40:
						instance.BestPlayerContinousKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 48:
						instance.TotalFieldObjectKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					}
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint fieldId = key.Field;
					switch(fieldId) {
						default:
							if(fieldId == 0)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				if (stream.Position != limit)
					throw new ProtocolBufferException("Read past max limit");
				return instance;
			}

			/// <summary>
			/// Caller-bounded variant with the same list preparation and limit check as the
			/// length-prefixed one.
			/// </summary>
			public static StoryHistory DeserializeLength(Stream stream, int length, StoryHistory instance) {
				if(instance.StoryList == null)
					instance.StoryList = new List<int>();
				long limit = stream.Position + length;
				while(stream.Position < limit){
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					switch(keyByte){
					case 8:
						instance.StoryList.Add((int)ProtocolParser.ReadUInt64(stream));
					continue;
					case 16:
						instance.TotalMatchMvpCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 24:
						instance.TotalPlayerKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 32:
						instance.TotalPlayerHeadShotKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 40:
						instance.BestPlayerContinousKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					case 48:
						instance.TotalFieldObjectKillCount = (int)ProtocolParser.ReadUInt64(stream);
					continue;
					}
					var key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint fieldId = key.Field;
					switch(fieldId) {
						default:
							if(fieldId == 0)
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				if (stream.Position != limit)
					throw new ProtocolBufferException("Read past max limit");
				return instance;
			}

			/// <summary>
			/// Writes every StoryList element first, then the five counters, matching the
			/// field-number order of the readers.
			/// </summary>
			public static void Serialize(Stream stream, StoryHistory instance) 
			{
				var tmpStream = ProtocolParser.Stack.Pop();
				
				// A null list writes no elements, the same bytes as an empty list; a reader then
				// gives back an empty, non-null list.
				if(instance.StoryList != null)
				{
					foreach(var element in instance.StoryList)
					{
						stream.WriteByte(8);
						ProtocolParser.WriteUInt64(stream, (ulong)element);
					}
				}
						stream.WriteByte(16);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalMatchMvpCount);
						stream.WriteByte(24);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalPlayerKillCount);
						stream.WriteByte(32);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalPlayerHeadShotKillCount);
						stream.WriteByte(40);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.BestPlayerContinousKillCount);
						stream.WriteByte(48);
						ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalFieldObjectKillCount);
				
				ProtocolParser.Stack.Push(tmpStream);
			}
			
			public static byte[] SerializeToBytes(StoryHistory instance)
			{
				using (var ms = new MemoryStream()) {
					Serialize(ms, instance); 
					return ms.ToArray();
				}
			}

			public static void SerializeLengthDelimited(Stream stream, StoryHistory instance)
			{
				byte[] bytes = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
				stream.Write(bytes, 0, bytes.Length);
			}

			#endregion
		}
	
		#endregion
		
		#region  Serialize, Deserialize, Helpers
		/// <summary>
		/// Top-level entry points follow the same pattern as the nested types: fresh instance plus
		/// one of the three read loops.
		/// </summary>
		public static PBPlayerInfoResp Deserialize(Stream stream) 
		{
			PBPlayerInfoResp instance = new  PBPlayerInfoResp ();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBPlayerInfoResp DeserializeLengthDelimited(Stream stream) 
		{
			PBPlayerInfoResp instance = new  PBPlayerInfoResp ();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBPlayerInfoResp DeserializeLength(Stream stream, int length) {
			PBPlayerInfoResp instance = new  PBPlayerInfoResp ();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBPlayerInfoResp Deserialize( byte[] buffer) 
		{
		    PBPlayerInfoResp instance = new  PBPlayerInfoResp ();
		    using (var ms = new MemoryStream(buffer)) {
   				Deserialize(ms, instance); 
			}
			return instance;
		}

		/// <summary>
		/// This is the path Deserializer uses, filling an existing instance in place.
		/// </summary>
		public static PBPlayerInfoResp Deserialize( byte[] buffer, PBPlayerInfoResp instance )
		{
		    using (var ms = new MemoryStream(buffer)) {
   				Deserialize(ms, instance); 
   			}
			return instance;
		}

		/// <summary>
		/// End-of-stream reader for the whole response. Fields 1 to 15 are matched by single key
		/// bytes; fields 16 and above need two-byte keys and are handled in the second switch after
		/// ReadKey.
		/// </summary>
		public static PBPlayerInfoResp Deserialize(Stream stream, PBPlayerInfoResp instance) {
			// Used only for the fixed32 Rate field; it reads from the same stream, so its position
			// stays in step with the varint reads around it.
			BinaryReader br = new BinaryReader(stream);
			// Reset before reading, so an instance reused through Deserializer reports LEADER (0)
			// when the incoming message omits field 7 instead of keeping an old role.
			instance.position = Position.LEADER;
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1) {
			        break;
				}
				// Single-byte key dispatch: for example 18 is field 2 with wire type 2
				// (length-delimited), so PlayerName is read as a string.
				switch(keyByte){
				case 8:
					instance.status = (Status)ProtocolParser.ReadUInt64(stream);
					continue;
				case 18:
					// The string on the wire is a varint byte length followed by UTF-8 bytes, the
					// same form Serialize produces with Encoding.UTF8 and WriteBytes.
					instance.PlayerName = ProtocolParser.ReadString(stream);
					continue;
				case 24:
					instance.Level = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 32:
					instance.Exp = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 40:
					instance.ClanId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 50:
					instance.ClanName = ProtocolParser.ReadString(stream);
					continue;
				case 56:
					instance.position = (Position)ProtocolParser.ReadUInt64(stream);
					continue;
				case 64:
					instance.Medal = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 72:
					instance.GiftGold = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 80:
					instance.BuyGold = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 88:
					instance.Credibility = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				// Key 101 is field 12 with wire type 5 (fixed32): 12 << 3 = 96, plus 5.
				case 101:
					instance.Rate = br.ReadSingle();
					continue;
				case 106:
					instance.Introduction = ProtocolParser.ReadString(stream);
					continue;
				case 112:
					instance.LastCharacterId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				// Key 122 is field 15 with wire type 2; the nested reader consumes its own length
				// prefix, and an existing StoryBattle is filled in place so its StoryList keeps
				// growing.
				case 122:
					if(instance.StoryBattle == null)
						instance.StoryBattle = PBPlayerInfoResp.StoryHistory.DeserializeLengthDelimited(stream);
					else
						PBPlayerInfoResp.StoryHistory.DeserializeLengthDelimited(stream, instance.StoryBattle);
					continue;
				}
				// Keys for fields 16 and up take two bytes, so they always fail the single-byte
				// switch and arrive here with the full key decoded.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint fieldId = key.Field;
				switch(fieldId) {
					default:
						if(fieldId == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					// This switch is on field numbers, not key bytes, so case 16 here is
					// MultiBattle and has nothing to do with key byte 16 above.
					case 16:
						// Each case checks the wire type before reading, so the value is only
						// parsed in the form that field is defined to have.
						if(key.WireType != Wire.LengthDelimited)
							break;
				
						if(instance.MultiBattle == null)
							instance.MultiBattle = PBPlayerInfoResp.BattleHistory.DeserializeLengthDelimited(stream);
						else
							PBPlayerInfoResp.BattleHistory.DeserializeLengthDelimited(stream, instance.MultiBattle);
						continue;
					case 17:
						if(key.WireType != Wire.Varint)
							break;
				
						// Read as a full 64-bit value with no truncation, unlike the int fields.
						instance.FirstConnectDate = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.TutorialStatus = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 19:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.TotalMatchCount = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 20:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.PlayerRank = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 21:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxWeapon = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 22:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxCostume = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 23:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxMaterial = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxChip = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 25:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxBoost = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxGachaTicket = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Length-prefixed reader with the same field handling as the end-of-stream one; the LEADER
		/// reset happens before the prefix is read.
		/// </summary>
		public static PBPlayerInfoResp DeserializeLengthDelimited(Stream stream, PBPlayerInfoResp instance) 
		{
			BinaryReader br = new BinaryReader(stream);
			instance.position = Position.LEADER;
			// The prefix bounds the whole response, including nested StoryBattle and MultiBattle
			// bytes, which also check their own inner limits.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(stream.Position < limit){
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch(keyByte){
				case 8:
					instance.status = (Status)ProtocolParser.ReadUInt64(stream);
					continue;
				case 18:
					instance.PlayerName = ProtocolParser.ReadString(stream);
					continue;
				case 24:
					instance.Level = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 32:
					instance.Exp = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 40:
					instance.ClanId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 50:
					instance.ClanName = ProtocolParser.ReadString(stream);
					continue;
				case 56:
					instance.position = (Position)ProtocolParser.ReadUInt64(stream);
					continue;
				case 64:
					instance.Medal = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 72:
					instance.GiftGold = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 80:
					instance.BuyGold = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 88:
					instance.Credibility = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 101:
					instance.Rate = br.ReadSingle();
					continue;
				case 106:
					instance.Introduction = ProtocolParser.ReadString(stream);
					continue;
				case 112:
					instance.LastCharacterId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 122:
					if(instance.StoryBattle == null)
						instance.StoryBattle = PBPlayerInfoResp.StoryHistory.DeserializeLengthDelimited(stream);
					else
						PBPlayerInfoResp.StoryHistory.DeserializeLengthDelimited(stream, instance.StoryBattle);
					continue;
				}
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint fieldId = key.Field;
				switch(fieldId) {
					default:
						if(fieldId == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 16:
						if(key.WireType != Wire.LengthDelimited)
							break;
				
						if(instance.MultiBattle == null)
							instance.MultiBattle = PBPlayerInfoResp.BattleHistory.DeserializeLengthDelimited(stream);
						else
							PBPlayerInfoResp.BattleHistory.DeserializeLengthDelimited(stream, instance.MultiBattle);
						continue;
					case 17:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.FirstConnectDate = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.TutorialStatus = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 19:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.TotalMatchCount = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 20:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.PlayerRank = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 21:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxWeapon = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 22:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxCostume = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 23:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxMaterial = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxChip = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 25:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxBoost = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxGachaTicket = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		/// <summary>
		/// Caller-bounded reader; the limit is taken from the stream position on entry plus the
		/// given length.
		/// </summary>
		public static PBPlayerInfoResp DeserializeLength(Stream stream, int length, PBPlayerInfoResp instance) {
			BinaryReader br = new BinaryReader(stream);
			instance.position = Position.LEADER;
			// Example: starting at position 0 with length 40, fields are read until Position
			// reaches 40, and ending at 41 raises the limit error below.
			long limit = stream.Position + length;
			while(stream.Position < limit){
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch(keyByte){
				case 8:
					instance.status = (Status)ProtocolParser.ReadUInt64(stream);
					continue;
				case 18:
					instance.PlayerName = ProtocolParser.ReadString(stream);
					continue;
				case 24:
					instance.Level = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 32:
					instance.Exp = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 40:
					instance.ClanId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 50:
					instance.ClanName = ProtocolParser.ReadString(stream);
					continue;
				case 56:
					instance.position = (Position)ProtocolParser.ReadUInt64(stream);
					continue;
				case 64:
					instance.Medal = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 72:
					instance.GiftGold = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 80:
					instance.BuyGold = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 88:
					instance.Credibility = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 101:
					instance.Rate = br.ReadSingle();
					continue;
				case 106:
					instance.Introduction = ProtocolParser.ReadString(stream);
					continue;
				case 112:
					instance.LastCharacterId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				case 122:
					if(instance.StoryBattle == null)
						instance.StoryBattle = PBPlayerInfoResp.StoryHistory.DeserializeLengthDelimited(stream);
					else
						PBPlayerInfoResp.StoryHistory.DeserializeLengthDelimited(stream, instance.StoryBattle);
					continue;
				}
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint fieldId = key.Field;
				switch(fieldId) {
					default:
						if(fieldId == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 16:
						if(key.WireType != Wire.LengthDelimited)
							break;
				
						if(instance.MultiBattle == null)
							instance.MultiBattle = PBPlayerInfoResp.BattleHistory.DeserializeLengthDelimited(stream);
						else
							PBPlayerInfoResp.BattleHistory.DeserializeLengthDelimited(stream, instance.MultiBattle);
						continue;
					case 17:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.FirstConnectDate = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.TutorialStatus = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 19:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.TotalMatchCount = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 20:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.PlayerRank = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 21:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxWeapon = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 22:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxCostume = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 23:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxMaterial = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxChip = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 25:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxBoost = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						if(key.WireType != Wire.Varint)
							break;
				
						instance.MaxGachaTicket = (int)ProtocolParser.ReadUInt64(stream);
						continue;
				}
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		/// <summary>
		/// Writes every field in field-number order; ClanName and Introduction are left out when
		/// null, and PlayerName, StoryBattle and MultiBattle must be set or an
		/// ArgumentNullException is thrown.
		/// </summary>
		public static void Serialize(Stream stream, PBPlayerInfoResp instance) 
		{
			// Needed only to write Rate as four little-endian bytes directly onto the same stream.
			BinaryWriter bw = new BinaryWriter(stream);
			// Scratch stream from ProtocolParser.Stack, used to measure each nested message before
			// writing it; it is pushed back at the end for later calls.
			var tmpStream = ProtocolParser.Stack.Pop();
			
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
				// Checked after status has already been written, so a failing call leaves a
				// partial message in the target stream.
				if(instance.PlayerName == null)
					throw new ArgumentNullException("PlayerName", "Required by proto specification.");
					stream.WriteByte(18);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.PlayerName));
					stream.WriteByte(24);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
					stream.WriteByte(32);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Exp);
					stream.WriteByte(40);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanId);
				// Optional string: when null, neither key 50 nor a value is written, and a reader
				// leaves ClanName null.
				if(instance.ClanName != null)
				{
					stream.WriteByte(50);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ClanName));
				}
					stream.WriteByte(56);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.position);
					stream.WriteByte(64);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Medal);
					stream.WriteByte(72);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.GiftGold);
					stream.WriteByte(80);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.BuyGold);
					stream.WriteByte(88);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Credibility);
					// Key 101 marks fixed32 field 12, followed by exactly four bytes from
					// BinaryWriter, matching the reader's ReadSingle.
					stream.WriteByte(101);
				bw.Write(instance.Rate);
				if(instance.Introduction != null)
				{
					stream.WriteByte(106);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Introduction));
				}
					stream.WriteByte(112);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.LastCharacterId);
				// 15:StoryBattle
				if(instance.StoryBattle == null)
					throw new ArgumentNullException("StoryBattle", "Required by proto specification.");
					// Key 122 is field 15, length-delimited; the nested bytes go to the scratch
					// stream first so their length can be written before them.
					stream.WriteByte(122);
				// Clears anything left in the scratch stream by earlier use, so the length
				// measured below covers only this nested message.
				tmpStream.SetLength(0);
				PBPlayerInfoResp.StoryHistory.Serialize(tmpStream, instance.StoryBattle);
				// Example: if StoryBattle serializes to 14 bytes, 14 is written as a one-byte
				// varint and then those 14 bytes follow.
				uint looplength = (uint)tmpStream.Length;
				ProtocolParser.WriteUInt32(stream, looplength);
				// The scratch buffer may be larger than its contents, so only the first looplength
				// bytes are copied.
				stream.Write(tmpStream.GetBuffer(), 0, (int)looplength);
				// 16:MultiBattle
				if(instance.MultiBattle == null)
					throw new ArgumentNullException("MultiBattle", "Required by proto specification.");
					// Field 16, wire type 2 gives key value 130, which needs two varint bytes:
					// 0x82 then 0x01, written as 130 and 1.
					stream.WriteByte(130);
					stream.WriteByte(1);
				tmpStream.SetLength(0);
				PBPlayerInfoResp.BattleHistory.Serialize(tmpStream, instance.MultiBattle);
				uint looplength16 = (uint)tmpStream.Length;
				ProtocolParser.WriteUInt32(stream, looplength16);
				stream.Write(tmpStream.GetBuffer(), 0, (int)looplength16);
					// Field 17, varint: key value 136 encodes as 136, 1; the keys that follow step
					// by 8 up to 208, 1 for field 26.
					stream.WriteByte(136);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.FirstConnectDate);
					stream.WriteByte(144);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.TutorialStatus);
					stream.WriteByte(152);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalMatchCount);
					stream.WriteByte(160);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerRank);
					stream.WriteByte(168);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.MaxWeapon);
					stream.WriteByte(176);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.MaxCostume);
					stream.WriteByte(184);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.MaxMaterial);
					stream.WriteByte(192);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.MaxChip);
					stream.WriteByte(200);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.MaxBoost);
					stream.WriteByte(208);
					stream.WriteByte(1);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.MaxGachaTicket);
			
			ProtocolParser.Stack.Push(tmpStream);
		}
		
		/// <summary>
		/// Returns the full message bytes with no length prefix; Serializer produces the same
		/// bytes.
		/// </summary>
		public static byte[] SerializeToBytes(PBPlayerInfoResp instance)
		{
			using (var ms = new MemoryStream()) {
				Serialize(ms, instance); 
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Length-prefixed form that the top-level DeserializeLengthDelimited reads back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBPlayerInfoResp instance)
		{
			byte[] bytes = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}

		#endregion

		#region  PBBase
		/// <summary>
		/// Fixed command number 100101 for this message type.
		/// </summary>
		public override uint CmdNo {
			get { return (uint)CommandNo.COMMAND_NO; }
		}

		/// <summary>
		/// Serializes this instance into a fresh MemoryStream.
		/// </summary>
		public override byte[] Serializer()
		{
			using (var ms = new MemoryStream()) {
				Serialize(ms, this);
				// ToArray still returns the written bytes after a MemoryStream has been closed, so
				// closing first loses nothing.
				ms.Close();
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Fills this same instance from the buffer and returns it, so values from any earlier
		/// decode stay in place for fields the buffer lacks.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer)
		{
			return Deserialize(i_Buffer, this);
		}

		/// <summary>
		/// Builds a one-line summary ending in a newline; StoryBattle and MultiBattle must both be
		/// non-null, because their counters are read without checks.
		/// </summary>
		public override string GetDesc()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Status: " + status)
				.Append(" PlayerName: " + PlayerName)
				.Append(" Level: " + Level)
				.Append(" Exp: " + Exp)
				.Append(" ClanId: " + ClanId)
				.Append(" ClanName: " + ClanName)
				.Append(" ClanPosition: " + position)
				.Append(" Medal: " + Medal)
				.Append(" GiftGold: " + GiftGold)
				.Append(" BuyGold: " + BuyGold)
				.Append(" Credibility: " + Credibility)
				.Append(" Rate: " + Rate)
				.Append(" Intro: " + Introduction)
				.Append(" CharacterID: " + LastCharacterId)
				.Append(" StoryMVP: " + StoryBattle.TotalMatchMvpCount)
				.Append(" StoryKill: " + StoryBattle.TotalPlayerKillCount)
				.Append(" StoryHeadShot: " + StoryBattle.TotalPlayerHeadShotKillCount)
				.Append(" StoryContKill: " + StoryBattle.BestPlayerContinousKillCount)
				.Append(" StoryObjectKill: " + StoryBattle.TotalFieldObjectKillCount)
				.Append(" MultiWin: " + MultiBattle.TotalMatchWinCount)
				.Append(" MultiLose: " + MultiBattle.TotalMatchLoseCount)
				.Append(" MultiDraw: " + MultiBattle.TotalMatchDrawCount)
				.Append(" MultiMVP: " + MultiBattle.TotalMatchMvpCount)
				.Append(" MultiKill: " + MultiBattle.TotalPlayerKillCount)
				.Append(" MultiHeadShot: " + MultiBattle.TotalPlayerHeadShotKillCount)
				.Append(" MultiContKill: " + MultiBattle.BestPlayerContinousKillCount)
				.Append(" MultiObjectKill: " + MultiBattle.TotalFieldObjectKillCount)
				.Append(" MultiFirst: " + MultiBattle.TotalMatchFirstCount)
				.Append(" MultiSecond: " + MultiBattle.TotalMatchSecondCount)
				.Append(" MultiThird: " + MultiBattle.TotalMatchThirdCount)
				.Append(" Tutorial: " + TutorialStatus)
				.Append(" StartDate: " + PBStrBase.GetDateTime(FirstConnectDate))
				.Append("\n");
			return sb.ToString();
		}
		#endregion

		/// <summary>
		/// Copies decoded values into the page data and clan data objects supplied by the caller,
		/// setting the player id from the argument since the message does not carry one.
		/// StoryBattle, MultiBattle and StoryList must be non-null; Level, Medal, the gold counts,
		/// Credibility, Rate and the Max limits are not copied here.
		/// </summary>
		public void ToCopy(CMyPageData o_MyPageData, CUserClanData o_UserClanData, long i_PlayerId)
		{
			o_MyPageData.m_PlayerId = i_PlayerId;
			o_MyPageData.m_UserName = PlayerName;
			// Casting the int to ulong sign-extends, so a negative Exp would show up as a very
			// large value.
			o_MyPageData.m_Exp = (ulong)Exp;
			// Relies on Position and EClanPosition sharing numeric values; the same cast is
			// repeated for the clan data below.
			o_MyPageData.m_ClanPosition = (EClanPosition)position;
			o_MyPageData.m_ClanName = ClanName;
			o_MyPageData.m_PlayerComment = Introduction;
			o_MyPageData.m_PlayerRank = PlayerRank;
			// Existing history objects are reused and only their fields are overwritten; new ones
			// are made only when missing.
			if(o_MyPageData.m_StoryBattleHistory == null)
				o_MyPageData.m_StoryBattleHistory = new CMypageStoryHistory();
			if(o_MyPageData.m_MultiBattleHistory == null)
				o_MyPageData.m_MultiBattleHistory = new CMypageBattleHistory();
			o_MyPageData.m_PlayCharacter = (ECharacter)LastCharacterId;

			// A new list is built from the decoded ids, so later changes to StoryBattle.StoryList
			// do not reach the page data.
			o_MyPageData.m_StoryBattleHistory.m_StoryIdList = new List<int>(StoryBattle.StoryList);
			// int to uint casts keep the bit pattern, so -1 would become 4294967295.
			o_MyPageData.m_StoryBattleHistory.m_TotalMatchMvpCount = (uint)StoryBattle.TotalMatchMvpCount;
			o_MyPageData.m_StoryBattleHistory.m_TotalPlayerKillCount = (uint)StoryBattle.TotalPlayerKillCount;
			o_MyPageData.m_StoryBattleHistory.m_TotalPlayerHeadShotKillCount = (uint)StoryBattle.TotalPlayerHeadShotKillCount;
			o_MyPageData.m_StoryBattleHistory.m_BestPlayerContinuousKillCount = (uint)StoryBattle.BestPlayerContinousKillCount;
			o_MyPageData.m_StoryBattleHistory.m_TotalFieldObjectKillCount = (uint)StoryBattle.TotalFieldObjectKillCount;

			o_MyPageData.m_MultiBattleHistory.m_TotalMatchWinCount = (uint)MultiBattle.TotalMatchWinCount;
			o_MyPageData.m_MultiBattleHistory.m_TotalMatchLoseCount = (uint)MultiBattle.TotalMatchLoseCount;
			o_MyPageData.m_MultiBattleHistory.m_TotalMatchDrawCount = (uint)MultiBattle.TotalMatchDrawCount;
			o_MyPageData.m_MultiBattleHistory.m_TotalMatchMvpCount = (uint)MultiBattle.TotalMatchMvpCount;
			o_MyPageData.m_MultiBattleHistory.m_TotalPlayerKillCount = (uint)MultiBattle.TotalPlayerKillCount;
			o_MyPageData.m_MultiBattleHistory.m_TotalPlayerHeadShotKillCount = (uint)MultiBattle.TotalPlayerHeadShotKillCount;
			o_MyPageData.m_MultiBattleHistory.m_BestPlayerContinuousKillCount = (uint)MultiBattle.BestPlayerContinousKillCount;
			o_MyPageData.m_MultiBattleHistory.m_TotalFieldObjectKillCount = (uint)MultiBattle.TotalFieldObjectKillCount;
			// The first, second and third place counts of MultiBattle go into the rank fields 1 to
			// 3.
			o_MyPageData.m_MultiBattleHistory.mTotalRank1 = (uint)MultiBattle.TotalMatchFirstCount;
			o_MyPageData.m_MultiBattleHistory.mTotalRank2 = (uint)MultiBattle.TotalMatchSecondCount;
			o_MyPageData.m_MultiBattleHistory.mTotalRank3 = (uint)MultiBattle.TotalMatchThirdCount;
			o_MyPageData.m_TotalMatchCount = (uint)TotalMatchCount;

			o_UserClanData.clanName = ClanName;
			// A ClanId of 0 is read as not being in a clan; any other value, negative ones
			// included, sets joinClan to true.
			o_UserClanData.joinClan = ClanId != 0;
			o_UserClanData.clanPosition = (EClanPosition)position;
		}
	}
	
}
