/*
 * Defines three message types that are read from and written to protocol buffer bytes: a response
 * with a status and a list of dated text entries, a request with one integer id, and a response
 * with only a status. Each reader takes the stream byte by byte, switches on the single-byte key
 * of each field it knows, and skips any other field. The three readers per class differ only in
 * where the message ends: at end of stream, at a varint length prefix, or at a length the caller
 * supplies. The PBBase overrides tie each class to a command number and wrap Serialize and
 * Deserialize for byte arrays. Nested entries are written through a scratch stream borrowed from
 * ProtocolParser.Stack, so that each entry's length can be written before its bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Pb {
  /// <summary>
  /// Response message: field 1 is a Status varint and field 2 is a repeated nested HomeInfo. The
  /// readers merge into the instance they are given. HomeInfoList is only created when it is null,
  /// so entries already in it stay and new ones are appended.
  /// </summary>
  [global::System.Serializable]
	public class PBHomeInformationResp : PBBase {
		public PBHomeInformationResp() {}

		/// <summary>
		/// Each wrapper either creates a fresh instance or takes the caller's, then hands it to the
		/// matching stream reader. The byte[] forms wrap the buffer in a MemoryStream that is
		/// disposed after reading.
		/// </summary>
		public static PBHomeInformationResp Deserialize(System.IO.Stream stream) { var instance = new PBHomeInformationResp(); Deserialize(stream, instance); return instance; }
		public static PBHomeInformationResp DeserializeLengthDelimited(System.IO.Stream stream) { var instance = new PBHomeInformationResp(); DeserializeLengthDelimited(stream, instance); return instance; }
		public static PBHomeInformationResp DeserializeLength(System.IO.Stream stream, int length) { var instance = new PBHomeInformationResp(); DeserializeLength(stream, length, instance); return instance; }
		public static PBHomeInformationResp Deserialize(byte[] buffer) { var instance = new PBHomeInformationResp(); using(var ms = new System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }
		public static PBHomeInformationResp Deserialize(byte[] buffer, PBHomeInformationResp instance) { using(var ms = new System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }
		/// <summary>
		/// Reads until ReadByte returns -1, so everything left in the stream is treated as one
		/// message. It suits a buffer holding exactly one message, not a stream with further data
		/// after it.
		/// </summary>
		public static PBHomeInformationResp Deserialize(global::System.IO.Stream stream, PBHomeInformationResp instance) { if (instance.HomeInfoList == null)
				instance.HomeInfoList = new List<PBHomeInformationResp.HomeInfo>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// Key 8 is field 1 with the varint wire type (1 << 3 | 0). A number outside
					// Status is still cast and kept as that number; for example, 7 becomes
					// (Status)7.
					case 8:
						instance.status = (Status)pb.ProtocolParser.ReadUInt64(stream);
						continue;
					// Key 18 is field 2 with the length-delimited wire type (2 << 3 | 2). Each
					// occurrence appends one HomeInfo, which reads its own length prefix and stops
					// there.
					case 18:
						instance.HomeInfoList.Add(PBHomeInformationResp.HomeInfo.DeserializeLengthDelimited(stream));
						continue;
					// ReadKey fully decodes any other first byte and SkipKey consumes its value,
					// so unknown fields are passed over instead of breaking the read. This covers
					// keys of field 16 and up, which need a two-byte varint, and known fields with
					// an unexpected wire type, such as key 10.
					default:
						pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field) {
							// Field 0 never occurs in valid data, so it signals a misaligned
							// stream rather than an unknown field.
							case 0: throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						pb.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		/// <summary>
		/// Bounded version of the reader above. A varint length is read first, and the limit is the
		/// stream position after it plus that length; for example, a prefix of 6 that ends at
		/// position 4 gives a limit of 10. The stream must support Position.
		/// </summary>
		public static PBHomeInformationResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBHomeInformationResp instance) { if (instance.HomeInfoList == null)
				instance.HomeInfoList = new List<PBHomeInformationResp.HomeInfo>();
			long limit = pb.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true) {
				// Stopping exactly at the limit is the normal end. Going past it means the last
				// field ran over the declared length, and this is reported as an error instead of
				// the reader carrying on into whatever follows.
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new pb::ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Unlike the unbounded reader, reaching end of stream before the limit means the
				// data is truncated.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.status = (Status)pb.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.HomeInfoList.Add(PBHomeInformationResp.HomeInfo.DeserializeLengthDelimited(stream));
						continue;
					default:
						pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field) {
							case 0: throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						pb.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		/// <summary>
		/// Bounded version for when the caller already knows the body length, so no prefix is read.
		/// The limit is the current position plus length.
		/// </summary>
		public static PBHomeInformationResp DeserializeLength(global::System.IO.Stream stream, int length, PBHomeInformationResp instance) { if (instance.HomeInfoList == null)
				instance.HomeInfoList = new List<PBHomeInformationResp.HomeInfo>();
			long limit = (stream.Position + length);
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new pb::ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.status = (Status)pb.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.HomeInfoList.Add(PBHomeInformationResp.HomeInfo.DeserializeLengthDelimited(stream));
						continue;
					default:
						pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field) {
							case 0: throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						pb.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Always writes field 1, even when status is SUCCESS (0), then one field-2 record per list
		/// entry; a null list writes no field 2. For example, status 0 with one entry of InfoDate 5
		/// and Contents "ab" gives 08 00 12 06 08 05 12 02 61 62.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PBHomeInformationResp instance) {
			// The scratch stream is taken from the shared pool and pushed back at the end. Each
			// entry is serialized into it first, because the entry's length must be written before
			// its bytes.
			var stream205 = pb.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			if (instance.HomeInfoList != null) {
				foreach (var element in instance.HomeInfoList) {
					stream.WriteByte(18);
					// Clears the scratch stream so the previous entry's bytes are neither counted
					// nor written again.
					stream205.SetLength(0);
					PBHomeInformationResp.HomeInfo.Serialize(stream205, element);
					uint length205 = (uint)stream205.Length;
					pb::ProtocolParser.WriteUInt32(stream, length205);
					// GetBuffer returns the underlying array, which can be longer than the data,
					// so only the first length205 bytes are copied.
					stream.Write(stream205.GetBuffer(), 0, (int)length205);
				}
			}
			pb.ProtocolParser.Stack.Push(stream205);
		}

		/// <summary>
		/// Returns the encoded message with no length prefix in front.
		/// </summary>
		public static byte[] SerializeToBytes(PBHomeInformationResp instance) { using (var ms = new System.IO.MemoryStream()) { Serialize(ms, instance); return ms.ToArray(); } }
		/// <summary>
		/// Encodes the whole message into an array first, so its byte count can be written as a
		/// varint ahead of it. This is the layout DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(System.IO.Stream stream, PBHomeInformationResp instance) { byte[] buffer = SerializeToBytes(instance); pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length); stream.Write(buffer, 0, buffer.Length); }


		/// <summary>
		/// Nested entry: field 1 is InfoDate as a varint and field 2 is Contents as a UTF-8 string.
		/// </summary>
		[global::System.Serializable]
		public class HomeInfo {
			public HomeInfo() {}

			public static HomeInfo Deserialize(System.IO.Stream stream) { var instance = new HomeInfo(); Deserialize(stream, instance); return instance; }
			public static HomeInfo DeserializeLengthDelimited(System.IO.Stream stream) { var instance = new HomeInfo(); DeserializeLengthDelimited(stream, instance); return instance; }
			public static HomeInfo DeserializeLength(System.IO.Stream stream, int length) { var instance = new HomeInfo(); DeserializeLength(stream, length, instance); return instance; }
			public static HomeInfo Deserialize(byte[] buffer) { var instance = new HomeInfo(); using(var ms = new System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }
			public static HomeInfo Deserialize(byte[] buffer, HomeInfo instance) { using(var ms = new System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }
			/// <summary>
			/// Reads until end of stream. Fields that are absent keep their defaults, 0 for
			/// InfoDate and null for Contents on a fresh instance.
			/// </summary>
			public static HomeInfo Deserialize(global::System.IO.Stream stream, HomeInfo instance) { while (true)
				{
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					switch (keyByte)
					{
						case 8:
							// Read as an unsigned 64-bit value and then cast, so a negative
							// InfoDate written as its 64-bit two's complement pattern comes back
							// unchanged.
							instance.InfoDate = (long)pb.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							// A second field-2 record overwrites Contents rather than adding to
							// it.
							instance.Contents = pb.ProtocolParser.ReadString(stream);
							continue;
						default:
							pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field) {
								case 0: throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							}
							pb.ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}

			/// <summary>
			/// PBHomeInformationResp uses this path for each list entry. The prefix-based limit
			/// keeps one entry from reading into the next entry or into the rest of the outer
			/// message.
			/// </summary>
			public static HomeInfo DeserializeLengthDelimited(global::System.IO.Stream stream, HomeInfo instance) {
				long limit = pb.ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (true) {
					if (stream.Position >= limit) {
						if (stream.Position == limit)
							break;
						else
							throw new pb::ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					switch (keyByte)
					{
						case 8:
							instance.InfoDate = (long)pb.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.Contents = pb.ProtocolParser.ReadString(stream);
							continue;
						default:
							pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field) {
								case 0: throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							}
							pb.ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}
			/// <summary>
			/// The caller gives the body length, so the limit is the current position plus length
			/// and no prefix is read.
			/// </summary>
			public static HomeInfo DeserializeLength(global::System.IO.Stream stream, int length, HomeInfo instance) {
				long limit = (stream.Position + length);
				while (true) {
					if (stream.Position >= limit) {
						if (stream.Position == limit)
							break;
						else
							throw new pb::ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new System.IO.EndOfStreamException();
					switch (keyByte)
					{
						case 8:
							instance.InfoDate = (long)pb.ProtocolParser.ReadUInt64(stream);
							continue;
						case 18:
							instance.Contents = pb.ProtocolParser.ReadString(stream);
							continue;
						default:
							pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
							switch (key.Field) {
								case 0: throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							}
							pb.ProtocolParser.SkipKey(stream, key);
							continue;
					}
				}
				return instance;
			}

			/// <summary>
			/// Both fields are written every time, InfoDate first. Contents is required: null
			/// throws ArgumentNullException, while an empty string is written as key 18 followed by
			/// length 0.
			/// </summary>
			public static void Serialize(global::System.IO.Stream stream, HomeInfo instance) {
				var stream206 = pb.ProtocolParser.Stack.Pop();
				stream.WriteByte(8);
				// Casting long to ulong keeps the bit pattern, so an InfoDate of -1 is written as
				// a ten-byte varint.
				pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.InfoDate);
				if (instance.Contents == null)
					throw new ArgumentNullException("Contents", "Required by proto specification.");
				stream.WriteByte(18);
				// The length that WriteBytes puts in front is the UTF-8 byte count, not the
				// character count; for example, a character that encodes to two bytes counts as 2.
				pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Contents));
				pb.ProtocolParser.Stack.Push(stream206);
			}

			public static byte[] SerializeToBytes(HomeInfo instance) { using (var ms = new System.IO.MemoryStream()) { Serialize(ms, instance); return ms.ToArray(); } }
			public static void SerializeLengthDelimited(System.IO.Stream stream, HomeInfo instance) { byte[] buffer = SerializeToBytes(instance); pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length); stream.Write(buffer, 0, buffer.Length); }

			/// <summary>
			/// GetDesc passes this value to PBStrBase.GetDateTime to get the text it shows.
			/// </summary>
			public long InfoDate {get;set;}
			public string Contents {get;set;}

		}
		public enum Status {
			SUCCESS = 0,
			DATA_NOT_FOUND = 1,
			FAILURE = 2,
		}
		/// <summary>
		/// A fresh instance holds SUCCESS (0), so a message without field 1 reads as SUCCESS.
		/// </summary>
		public Status status {get;set;}
		/// <summary>
		/// Stays null until a reader creates it. Serialize handles null by writing no entries, and
		/// GetDesc checks the list with IsValid before using it.
		/// </summary>
		public List<PBHomeInformationResp.HomeInfo> HomeInfoList {get;set;}
		public enum CommandNo {
			COMMAND_NO = 80101,
		}
		/// <summary>
		/// Overrides PBBase by returning the nested CommandNo value as uint.
		/// </summary>
		public override uint CmdNo { get { return (uint) CommandNo.COMMAND_NO; } }
		/// <summary>
		/// MemoryStream.ToArray still works after Close, so reading the bytes after closing is
		/// fine. The result has no length prefix.
		/// </summary>
		public override byte[] Serializer()
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, this);
				ms.Close();

				return ms.ToArray();
			}
		}
		/// <summary>
		/// Fills this same object in place and returns it. List entries are appended, so calling
		/// this twice on one object keeps the entries from both buffers.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer)
		{
			return Deserialize(i_Buffer, this);
		}
		/// <summary>
		/// Builds "Status: " with the enum name, or the number if it is not defined. If the list
		/// passes IsValid and is non-empty, it adds a newline and then one "Date: … Content: …"
		/// line per entry.
		/// </summary>
		public override string GetDesc()
		{
			var buf = new System.Text.StringBuilder();
			buf.Append("Status: " + this.status);
			if (HomeInfoList.IsValid())
			{
				if (0 < HomeInfoList.Count)
				{
					buf.Append("\n");

					foreach (var homeInfo in HomeInfoList)
					{
						string strDate = PBStrBase.GetDateTime(homeInfo.InfoDate);
						buf.Append("Date: " + strDate)
							.Append(" Content: " + homeInfo.Contents)
							.Append("\n");
					}
				}
			}
			return buf.ToString();
		}

	}
  /// <summary>
  /// Request message with a single field 1 holding an int ClanId, so the readers only match key 8.
  /// </summary>
  [global::System.Serializable]
	public class PBJoinClan : PBBase {
		public PBJoinClan() {}

		public static PBJoinClan Deserialize(System.IO.Stream stream) { var instance = new PBJoinClan(); Deserialize(stream, instance); return instance; }
		public static PBJoinClan DeserializeLengthDelimited(System.IO.Stream stream) { var instance = new PBJoinClan(); DeserializeLengthDelimited(stream, instance); return instance; }
		public static PBJoinClan DeserializeLength(System.IO.Stream stream, int length) { var instance = new PBJoinClan(); DeserializeLength(stream, length, instance); return instance; }
		public static PBJoinClan Deserialize(byte[] buffer) { var instance = new PBJoinClan(); using(var ms = new System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }
		public static PBJoinClan Deserialize(byte[] buffer, PBJoinClan instance) { using(var ms = new System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }
		public static PBJoinClan Deserialize(global::System.IO.Stream stream, PBJoinClan instance) { while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					case 8:
						// The varint is read as 64 bits and cast to int, keeping the low 32 bits.
						// A ClanId of -1, written as a ten-byte varint, reads back as -1; values
						// beyond int's range wrap.
						instance.ClanId = (int)pb.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field) {
							case 0: throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						pb.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		/// <summary>
		/// Bounded by a varint length prefix, with the same limit rule as the response readers.
		/// </summary>
		public static PBJoinClan DeserializeLengthDelimited(global::System.IO.Stream stream, PBJoinClan instance) {
			long limit = pb.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new pb::ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.ClanId = (int)pb.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field) {
							case 0: throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						pb.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		/// <summary>
		/// Bounded by the length the caller passes; no prefix is read.
		/// </summary>
		public static PBJoinClan DeserializeLength(global::System.IO.Stream stream, int length, PBJoinClan instance) {
			long limit = (stream.Position + length);
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new pb::ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.ClanId = (int)pb.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field) {
							case 0: throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						pb.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static void Serialize(global::System.IO.Stream stream, PBJoinClan instance) {
			var stream206 = pb.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			// A negative ClanId is sign-extended to 64 bits before encoding, which the (int) cast
			// in the readers undoes.
			pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanId);
			pb.ProtocolParser.Stack.Push(stream206);
		}

		public static byte[] SerializeToBytes(PBJoinClan instance) { using (var ms = new System.IO.MemoryStream()) { Serialize(ms, instance); return ms.ToArray(); } }
		public static void SerializeLengthDelimited(System.IO.Stream stream, PBJoinClan instance) { byte[] buffer = SerializeToBytes(instance); pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length); stream.Write(buffer, 0, buffer.Length); }

		public int ClanId {get;set;}

		public enum CommandNo {
			COMMAND_NO = 50310,
		}
		/// <summary>
		/// Overrides PBBase by returning this message's CommandNo value as uint.
		/// </summary>
		public override uint CmdNo { get { return (uint) CommandNo.COMMAND_NO; } }
		public override byte[] Serializer()
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, this);
				ms.Close();

				return ms.ToArray();
			}
		}
		/// <summary>
		/// Fills this object in place. If the buffer has no field 1, ClanId keeps whatever value it
		/// had before.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer)
		{
			return Deserialize(i_Buffer, this);
		}
	}
  /// <summary>
  /// Response message holding only field 1, a Status varint.
  /// </summary>
  [global::System.Serializable]
	public class PBJoinClanResp : PBBase {
		public PBJoinClanResp() {}

		public static PBJoinClanResp Deserialize(System.IO.Stream stream) { var instance = new PBJoinClanResp(); Deserialize(stream, instance); return instance; }
		public static PBJoinClanResp DeserializeLengthDelimited(System.IO.Stream stream) { var instance = new PBJoinClanResp(); DeserializeLengthDelimited(stream, instance); return instance; }
		public static PBJoinClanResp DeserializeLength(System.IO.Stream stream, int length) { var instance = new PBJoinClanResp(); DeserializeLength(stream, length, instance); return instance; }
		public static PBJoinClanResp Deserialize(byte[] buffer) { var instance = new PBJoinClanResp(); using(var ms = new System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }
		public static PBJoinClanResp Deserialize(byte[] buffer, PBJoinClanResp instance) { using(var ms = new System.IO.MemoryStream(buffer)) Deserialize(ms, instance); return instance; }
		public static PBJoinClanResp Deserialize(global::System.IO.Stream stream, PBJoinClanResp instance) { while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					case 8:
						// A status number that Status does not define is still stored, as the raw
						// number.
						instance.status = (Status)pb.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field) {
							case 0: throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						pb.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		public static PBJoinClanResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBJoinClanResp instance) {
			long limit = pb.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new pb::ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.status = (Status)pb.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field) {
							case 0: throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						pb.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		public static PBJoinClanResp DeserializeLength(global::System.IO.Stream stream, int length, PBJoinClanResp instance) {
			long limit = (stream.Position + length);
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					else
						throw new pb::ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.status = (Status)pb.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						pb.Key key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field) {
							case 0: throw new pb::ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						pb.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Always writes field 1, so SUCCESS is encoded as the two bytes 08 00.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PBJoinClanResp instance) {
			var stream206 = pb.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			pb.ProtocolParser.Stack.Push(stream206);
		}

		public static byte[] SerializeToBytes(PBJoinClanResp instance) { using (var ms = new System.IO.MemoryStream()) { Serialize(ms, instance); return ms.ToArray(); } }
		public static void SerializeLengthDelimited(System.IO.Stream stream, PBJoinClanResp instance) { byte[] buffer = SerializeToBytes(instance); pb::ProtocolParser.WriteUInt32(stream, (uint)buffer.Length); stream.Write(buffer, 0, buffer.Length); }
		public enum Status {
			SUCCESS = 0,
			ERROR_CLAN_NOT_FOUND = 1,
			ERROR_CLAN_MEMBER_OVER = 2,
			ERROR_CLAN_BELONG_ALREADY = 3,
			ERROR_CLAN_NO_JOIN = 4,
			ERROR_CLAN_APPLY_ALREADY = 5,
			ERROR_EXCEED_APPLICATIONS_NUMBER = 6,
		}
		/// <summary>
		/// A fresh instance holds SUCCESS (0), so an empty buffer reads as SUCCESS.
		/// </summary>
		public Status status {get;set;}
		public enum CommandNo {
			COMMAND_NO = 50311,
		}
		/// <summary>
		/// Overrides PBBase by returning this message's CommandNo value as uint.
		/// </summary>
		public override uint CmdNo { get { return (uint) CommandNo.COMMAND_NO; } }
		/// <summary>
		/// Encodes the message into a MemoryStream and returns its bytes with no length prefix.
		/// ToArray works after Close.
		/// </summary>
		public override byte[] Serializer()
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, this);
				ms.Close();

				return ms.ToArray();
			}
		}
		/// <summary>
		/// Fills this object in place and returns it. A buffer without field 1 leaves status
		/// unchanged.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer)
		{
			return Deserialize(i_Buffer, this);
		}
	}
}

#endregion
