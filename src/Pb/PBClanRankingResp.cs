/*
 * Defines a protocol-buffer response message with three parts: a status, a repeated list of nested
 * Clan records, and an optional single Clan. Its readers and writers are built on the SilentOrbit
 * ProtocolParser helpers. Each convenience Deserialize overload creates or wraps a stream and
 * hands off to one of three loops: read to end of stream, read a varint length prefix and then
 * that many bytes, or read a byte count the caller gives. Nested Clan records are always read
 * through Clan.DeserializeLengthDelimited. They are written with a size prefix measured in a
 * pooled scratch MemoryStream. The PBBase overrides send Serializer and Deserializer through these
 * same static methods.
 */
using System;

namespace Pb
{
	#region Base

	/// <summary>
	/// Response message whose Deserializer fills this same instance rather than a new one, so
	/// decoding twice into one object adds to ClanList instead of replacing it.
	/// </summary>
	[global::System.Serializable]
	public class PBClanRankingResp : PBBase {
		public PBClanRankingResp () {}
		
		public enum CommandNo { COMMAND_NO = 51702 }
		/// <summary>
		/// Record for one clan with thirteen fields, numbered 1 to 13 on the wire. Strings use
		/// length-delimited wire type 2, and every number and enum uses varint wire type 0.
		/// </summary>
		[global::System.Serializable]
		public class Clan {
			public Clan() {}

			/// <summary>
			/// Numbered 1 to 47 with no zero member. A freshly constructed Clan therefore holds
			/// (Place)0, which Serialize still writes as the varint 0.
			/// </summary>
			[global::System.Serializable]
			public enum Place {
				HOKKAIDO = 1,
				AOMORI = 2,
				IWATE = 3,
				MIYAGI = 4,
				AKITA = 5,
				YAMAGATA = 6,
				FUKUSHIMA = 7,
				IBARAKI = 8,
				TOCHIGI = 9,
				GUMMA = 10,
				SAITAMA = 11,
				CHIBA = 12,
				TOKYO = 13,
				KANAGAWA = 14,
				NIIGATA = 15,
				TOYAMA = 16,
				ISHIKAWA = 17,
				FUKUI = 18,
				YAMANASHI = 19,
				NAGANO = 20,
				GIFU = 21,
				SHIZUOKA = 22,
				AICHI = 23,
				MIE = 24,
				SHIGA = 25,
				KYOTO = 26,
				OSAKA = 27,
				HYOGO = 28,
				NARA = 29,
				WAKAYAMA = 30,
				TOTTORI = 31,
				SHIMANE = 32,
				OKAYAMA = 33,
				HIROSHIMA = 34,
				YAMAGUCHI = 35,
				TOKUSHIMA = 36,
				KAGAWA = 37,
				EHIME = 38,
				KOCHI = 39,
				FUKUOKA = 40,
				SAGA = 41,
				NAGASAKI = 42,
				KUMAMOTO = 43,
				OITA = 44,
				MIYAZAKI = 45,
				KAGOSHIMA = 46,
				OKINAWA = 47
			}

			/// <summary>
			/// Wire values 0 to 5, read and written as plain varints.
			/// </summary>
			[global::System.Serializable]
			public enum Frequency {
				NOTHING = 0,
				ONE_TIME_IN_A_WEEK = 1,
				TWO_TIME_IN_A_WEEK = 2,
				OFTEN = 3,
				ALWAYS = 4,
				UNKNOWN = 5
			}

			/// <summary>
			/// Wire values 0 to 2, read and written as plain varints.
			/// </summary>
			[global::System.Serializable]
			public enum Requirement {
				FREE = 0,
				INVITE_ONLY = 1,
				NO_JOIN = 2
			}

			/// <summary>
			/// Reads until the stream ends, so it fits only when the Clan fills the rest of the
			/// stream. A Clan inside a larger message must go through DeserializeLengthDelimited
			/// instead.
			/// </summary>
			public static Clan Deserialize(global::System.IO.Stream stream)
			{
				Clan instance = new Clan();
				Deserialize(stream, instance);
				return instance;
			}
			
			public static Clan DeserializeLengthDelimited(global::System.IO.Stream stream)
			{
				Clan instance = new Clan();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}
			
			/// <summary>
			/// length is the exact byte count of the message, counted from the current Position, so
			/// the stream must support Position.
			/// </summary>
			public static Clan DeserializeLength(global::System.IO.Stream stream, int length)
			{
				Clan instance = new Clan();
				DeserializeLength(stream, length, instance);
				return instance;
			}
			
			public static Clan Deserialize(byte[] buffer)
			{
				Clan instance = new Clan();
				using (var ms = new global::System.IO.MemoryStream (buffer))
					Deserialize(ms, instance);
				return instance;
			}
			
			/// <summary>
			/// Merges buffer into an existing instance. Fields present in buffer overwrite the old
			/// values, and fields absent from it keep them.
			/// </summary>
			public static Clan Deserialize(byte[] buffer, Clan instance)
			{
				using (var ms = new global::System.IO.MemoryStream(buffer))
					Deserialize(ms, instance);
				return instance;
			}


			/// <summary>
			/// Each tag byte is (field number &lt;&lt; 3) | wire type, so 10 is field 1
			/// length-delimited and 24 is field 3 varint. All thirteen tags fit in one byte because
			/// field numbers below 16 encode in a single byte. Here ReadByte returning -1 ends the
			/// message normally.
			/// </summary>
			public static Clan Deserialize(global::System.IO.Stream stream, Clan instance)
			{
				while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					switch (keyByte)
					{
						case 10:
							instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 18:
							instance.Motto = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 24:
							// Varints are read as 64 bits and truncated to int. A negative int
							// written by Serialize, for example -1 sent as 0xFFFFFFFFFFFFFFFF,
							// casts back to -1.
							instance.MemberNum = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.MemberMaxNum = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							// The enum cast does not check the range, so a wire value of 99 is
							// stored as (Place)99 rather than rejected; the same holds for
							// frequency and requirement.
							instance.place = (Place)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
							instance.frequency = (Frequency)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 56:
							instance.requirement = (Requirement)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.ApplyFlg = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
							instance.ClanId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 80:
							instance.ClanPoint = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 90:
							instance.BgEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 98:
							instance.MainEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 104:
							instance.ChangeRank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						// Any other tag lands here, including a known field number that arrives
						// with a different wire type. It is parsed as a full varint key and its
						// payload is skipped by wire type. Field number 0 is never valid in
						// protobuf, so it marks a corrupt stream.
						default:
							var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if (field == 0)
								throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}


			public static Clan DeserializeLengthDelimited(global::System.IO.Stream stream, Clan instance)
			{
				// The prefix is a varint byte count measured from just after itself. For example,
				// a prefix of 40 that ends at Position 100 gives a limit of 140.
				long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (true)
				{
					// Stopping exactly at limit leaves the stream on the next field of the
					// enclosing message. Passing limit means a field's payload crossed the
					// boundary, which is treated as corruption.
					if (stream.Position >= limit)
						if (stream.Position == limit)
							break;
						else
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					// Here, unlike in Deserialize, reaching end of stream before limit is an
					// error, because the length prefix promised more bytes.
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException ();
					switch (keyByte)
					{
						case 10:
							instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 18:
							instance.Motto = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.MemberNum = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.MemberMaxNum = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.place = (Place)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
							instance.frequency = (Frequency)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 56:
							instance.requirement = (Requirement)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.ApplyFlg = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
							instance.ClanId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 80:
							instance.ClanPoint = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 90:
							instance.BgEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 98:
							instance.MainEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 104:
							instance.ChangeRank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if (field == 0)
								throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}
			
			/// <summary>
			/// Same bounded loop as DeserializeLengthDelimited, except that the caller supplies the
			/// byte count instead of it being read from the stream.
			/// </summary>
			public static Clan DeserializeLength(global::System.IO.Stream stream, int length, Clan instance)
			{
				long limit = stream.Position + length;
				while (true)
				{
					if (stream.Position >= limit)
						if (stream.Position == limit)
							break;
						else
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException ();
					switch (keyByte)
					{
						case 10:
							instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 18:
							instance.Motto = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 24:
							instance.MemberNum = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 32:
							instance.MemberMaxNum = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 40:
							instance.place = (Place)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 48:
							instance.frequency = (Frequency)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 56:
							instance.requirement = (Requirement)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 64:
							instance.ApplyFlg = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 72:
							instance.ClanId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 80:
							instance.ClanPoint = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 90:
							instance.BgEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 98:
							instance.MainEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
							continue;
						case 104:
							instance.ChangeRank = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						default:
							var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							if (field == 0)
								throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}

			/// <summary>
			/// Writes all thirteen fields in field-number order. Numeric and enum fields are
			/// written even when zero, and each of the four string fields must be non-null or
			/// ArgumentNullException is thrown.
			/// </summary>
			public static void Serialize(global::System.IO.Stream stream, Clan instance)
			{
				var memStream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
				if (instance.Name == null)
					throw new global::System.ArgumentNullException("Name", "Required by proto specification.");
				stream.WriteByte(10);
				// WriteBytes puts the byte count before the bytes, so the prefix counts UTF-8
				// bytes, not characters.
				var Name_bytes = System.Text.Encoding.UTF8.GetBytes(instance.Name);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, Name_bytes);
				// If Motto is null, the throw comes after Name's bytes are already on stream,
				// which leaves a partial message there.
				if (instance.Motto == null)
					throw new global::System.ArgumentNullException("Motto", "Required by proto specification.");
				stream.WriteByte(18);
				var Motto_bytes = System.Text.Encoding.UTF8.GetBytes(instance.Motto);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, Motto_bytes);

				// Tag 24 is field 3 varint. A negative value is cast to ulong and takes ten bytes
				// on the wire.
				stream.WriteByte(24);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MemberNum);

				stream.WriteByte(32);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MemberMaxNum);

				stream.WriteByte(40);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.place);

				stream.WriteByte(48);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.frequency);

				stream.WriteByte(56);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.requirement);

				stream.WriteByte(64);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ApplyFlg);

				stream.WriteByte(72);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanId);

				stream.WriteByte(80);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanPoint);

				// Same rule as Motto: every field before this one has already been written when
				// the check throws.
				if (instance.BgEmblemPath == null)
					throw new global::System.ArgumentNullException("BgEmblemPath", "Required by proto specification.");
				stream.WriteByte(90);
				var BgEmblemPath_bytes = System.Text.Encoding.UTF8.GetBytes(instance.BgEmblemPath);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, BgEmblemPath_bytes);
				if (instance.MainEmblemPath == null)
					throw new global::System.ArgumentNullException("MainEmblemPath", "Required by proto specification.");
				stream.WriteByte(98);
				var MainEmblemPath_bytes = System.Text.Encoding.UTF8.GetBytes(instance.MainEmblemPath);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, MainEmblemPath_bytes);

				stream.WriteByte(104);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ChangeRank);

				SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memStream);
			}
			
			/// <summary>
			/// Returns the encoded message without a length prefix, which is the form
			/// Deserialize(byte[]) reads back.
			/// </summary>
			public static byte[] SerializeToBytes(Clan instance)
			{
				using (var ms = new global::System.IO.MemoryStream())
				{
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}
			
			/// <summary>
			/// Prefixes the encoded bytes with their length as a varint, as
			/// DeserializeLengthDelimited expects. For example, a 300-byte Clan gets the two-byte
			/// prefix 0xAC 0x02.
			/// </summary>
			public static void SerializeLengthDelimited(global::System.IO.Stream stream, Clan instance)
			{
				byte[] data = SerializeToBytes(instance);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
			
			public string Name { get; set; }
			
			public string Motto { get; set; }
			
			public int MemberNum { get; set; }
			
			public int MemberMaxNum { get; set; }
			
			public Place place { get; set; }
			
			public Frequency frequency { get; set; }
			
			public Requirement requirement { get; set; }
			
			public int ApplyFlg { get; set; }
			
			public int ClanId { get; set; }
			
			public int ClanPoint { get; set; }
			
			public string BgEmblemPath { get; set; }
			
			public string MainEmblemPath { get; set; }
			
			public int ChangeRank { get; set; }
		}

		/// <summary>
		/// SUCCESS is 0, so a successful status goes out as tag 8 followed by a single zero byte.
		/// </summary>
		public enum Status { SUCCESS = 0, FAILURE = 1 }
		
		#region Properties
		public Status status { get; set; }
		/// <summary>
		/// Field 2, repeated. Every Deserialize overload creates the list when it is missing, so it
		/// is never null afterwards.
		/// </summary>
		public global::System.Collections.Generic.List<Clan> ClanList { get; set; }
		/// <summary>
		/// Field 3. It stays null when the field is absent from the wire, and Serialize skips it
		/// when null.
		/// </summary>
		public Clan MyClan { get; set; }
		#endregion

		#region implementation of PBBase
		/// <summary>
		/// Converts the CommandNo constant to uint.
		/// </summary>
		public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

		/// <summary>
		/// MemoryStream.ToArray still works after Close, so the encoded bytes are returned.
		/// </summary>
		public override byte[] Serializer() 
		{ 
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Decodes into this instance and returns it. Clans in the buffer are added to any already
		/// in ClanList, and an existing MyClan is merged into rather than replaced.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) 
		{ 
			return Deserialize(i_Buffer, this);
		}
		#endregion

		/// <summary>
		/// Reads to end of stream, so a response embedded in other data needs the length-bounded
		/// variants.
		/// </summary>
		public static PBClanRankingResp Deserialize(global::System.IO.Stream stream)
		{
			PBClanRankingResp instance = new PBClanRankingResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBClanRankingResp DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			PBClanRankingResp instance = new PBClanRankingResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBClanRankingResp DeserializeLength(global::System.IO.Stream stream, int length)
		{
			PBClanRankingResp instance = new PBClanRankingResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBClanRankingResp Deserialize(byte[] buffer)
		{
			PBClanRankingResp instance = new PBClanRankingResp();
			using (var ms = new global::System.IO.MemoryStream (buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBClanRankingResp Deserialize(byte[] buffer, PBClanRankingResp instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}


		/// <summary>
		/// The list is created before reading so that tag 18 can add entries without a null check.
		/// </summary>
		public static PBClanRankingResp Deserialize(global::System.IO.Stream stream, PBClanRankingResp instance)
		{
			if(instance.ClanList == null)
				instance.ClanList = new System.Collections.Generic.List<Clan>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// Tag 8 is field 1 varint. The cast is unchecked, so an unknown value such as
					// 7 is kept as (Status)7.
					case 8:
						instance.status = (Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					// Tag 18 is field 2 length-delimited. Each occurrence adds one Clan, so a
					// response with three clans carries three tag-18 entries, kept in wire order.
					case 18:
					instance.ClanList.Add(Clan.DeserializeLengthDelimited(stream));
						continue;
					// Tag 26 is field 3. A second occurrence merges into the existing MyClan
					// instead of replacing it, following protobuf rules for a singular message
					// field.
					case 26:
					if(instance.MyClan == null)
						instance.MyClan = Clan.DeserializeLengthDelimited(stream);
					else
						Clan.DeserializeLengthDelimited(stream, instance.MyClan);
						continue;
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}


		/// <summary>
		/// Same field handling as Deserialize, bounded by a varint length prefix. The list is
		/// created before the prefix is read.
		/// </summary>
		public static PBClanRankingResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBClanRankingResp instance)
		{
			if(instance.ClanList == null)
				instance.ClanList = new System.Collections.Generic.List<Clan>();
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException ();
				switch (keyByte)
				{
					case 8:
						instance.status = (Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
					instance.ClanList.Add(Clan.DeserializeLengthDelimited(stream));
						continue;
					case 26:
					if(instance.MyClan == null)
						instance.MyClan = Clan.DeserializeLengthDelimited(stream);
					else
						Clan.DeserializeLengthDelimited(stream, instance.MyClan);
						continue;
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		/// <summary>
		/// Same as DeserializeLengthDelimited, except that the caller supplies the byte count
		/// instead of a prefix.
		/// </summary>
		public static PBClanRankingResp DeserializeLength(global::System.IO.Stream stream, int length, PBClanRankingResp instance)
		{
		if(instance.ClanList == null)
			instance.ClanList = new System.Collections.Generic.List<Clan>();
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
						throw new global::System.IO.EndOfStreamException ();
				switch (keyByte)
				{
					case 8:
						instance.status = (Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
					instance.ClanList.Add(Clan.DeserializeLengthDelimited(stream));
						continue;
					case 26:
					if(instance.MyClan == null)
						instance.MyClan = Clan.DeserializeLengthDelimited(stream);
					else
						Clan.DeserializeLengthDelimited(stream, instance.MyClan);
						continue;
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Writes status every time, then one tag-18 entry per ClanList element, then MyClan when
		/// it is set. A null ClanList writes nothing for field 2.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PBClanRankingResp instance)
		{
			// Scratch buffer taken from the shared pool and pushed back at the end. Each nested
			// Clan is encoded into it first because its byte length must be written before its
			// bytes.
			var memStream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);

			if(instance.ClanList != null)
				foreach (var subInstance in instance.ClanList)
				{
					stream.WriteByte(18);
					// Reset to empty so the previous clan's bytes are not counted in this one's
					// size.
					memStream.SetLength(0);
					Clan.Serialize(memStream, subInstance);
					uint size = (uint)memStream.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
					// GetBuffer may return an array longer than the data, so only size bytes are
					// copied.
					stream.Write(memStream.GetBuffer(), 0, (int)size);
				}
			// Encoded the same way as a list entry, but under tag 26.
			if (instance.MyClan != null)
			{
				stream.WriteByte(26);
				memStream.SetLength(0);
				Clan.Serialize(memStream, instance.MyClan);
				uint size = (uint)memStream.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
				stream.Write(memStream.GetBuffer(), 0, (int)size);
			}
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memStream);
		}
		
		public static byte[] SerializeToBytes(PBClanRankingResp instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Wraps the whole response in a varint length prefix, the form DeserializeLengthDelimited
		/// reads back.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBClanRankingResp instance)
		{
			byte[] data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}

	#endregion
}
