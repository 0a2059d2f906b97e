/*
 * Defines a request message and its response for the protocol-buffer wire format, with static
 * readers and writers built on ProtocolParser. Reading uses one of two loops per type: one stops
 * at end of stream, and ReadUntil stops at a byte limit taken from a length prefix or from a
 * caller's length. In both loops each key byte goes to ReadField, and any key it doesn't match
 * goes to SkipUnknown. Writing emits fields in field-number order with one-byte keys, and the
 * response nests each ReceiveItem as a length-prefixed sub-message built in a scratch stream
 * borrowed from ProtocolParser.Stack. The PBBase overrides Serializer and Deserializer wrap these
 * static methods for the instance itself.
 */
using System;
using System.IO;
using System.Text;

using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Pb {
	[global::System.Serializable]
	public class PBTreasureSpeedOpen : PBBase {
		public PBTreasureSpeedOpen() {}

		public int Id { get; set; }

		public bool UseGold { get; set; }

		public int KeyId { get; set; }

		public override uint CmdNo {
			get { return (uint)CommandNo.COMMAND_NO; }
		}

		public enum CommandNo {
			/// <summary>
			/// The value CmdNo returns.
			/// </summary>
			COMMAND_NO = 160300
		}

		/// <summary>
		/// Reads until the stream ends, so the stream must hold this message and nothing after it.
		/// </summary>
		public static PBTreasureSpeedOpen Deserialize(Stream stream) {
			var instance = new PBTreasureSpeedOpen();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte count before the message and reads exactly that many bytes.
		/// </summary>
		public static PBTreasureSpeedOpen DeserializeLengthDelimited(Stream stream) {
			var instance = new PBTreasureSpeedOpen();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBTreasureSpeedOpen DeserializeLength(Stream stream, int length) {
			var instance = new PBTreasureSpeedOpen();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBTreasureSpeedOpen Deserialize(byte[] buffer) {
			var instance = new PBTreasureSpeedOpen();
			using (var ms = new MemoryStream(buffer)) {
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static PBTreasureSpeedOpen Deserialize(byte[] buffer, PBTreasureSpeedOpen instance) {
			using (var ms = new MemoryStream(buffer)) {
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// A -1 from ReadByte is the normal end of the message here, not an error. Keys that
		/// ReadField does not recognise are skipped rather than rejected.
		/// </summary>
		public static PBTreasureSpeedOpen Deserialize(Stream stream, PBTreasureSpeedOpen instance) {
			while (true) {
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				if (ReadField(keyByte, stream, instance))
					continue;
				SkipUnknown(keyByte, stream);
			}
			return instance;
		}

		public static PBTreasureSpeedOpen DeserializeLengthDelimited(Stream stream, PBTreasureSpeedOpen instance) {
			// The prefix counts the bytes after itself, so Position is added after the prefix is
			// read. For example, if a one-byte prefix of 6 is read at position 10, Position
			// becomes 11 and the limit is 17.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			return ReadUntil(stream, limit, instance);
		}

		public static PBTreasureSpeedOpen DeserializeLength(Stream stream, int length, PBTreasureSpeedOpen instance) {
			long limit = stream.Position + length;
			return ReadUntil(stream, limit, instance);
		}

		/// <summary>
		/// Stops exactly at limit. Landing beyond it means a field ran over the boundary, and
		/// running out of stream before it means the data is truncated; both throw.
		/// </summary>
		private static PBTreasureSpeedOpen ReadUntil(Stream stream, long limit, PBTreasureSpeedOpen instance) {
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				if (ReadField(keyByte, stream, instance))
					continue;
				SkipUnknown(keyByte, stream);
			}
			return instance;
		}

		/// <summary>
		/// A key byte is (field number &lt;&lt; 3) | wire type. Here 8, 16 and 24 are fields 1, 2
		/// and 3, each with wire type 0 (varint). Matching on the single byte works only because
		/// these field numbers are small enough to fit the key in one byte.
		/// </summary>
		private static bool ReadField(int keyByte, Stream stream, PBTreasureSpeedOpen instance) {
			switch (keyByte) {
				case 8:
					// The cast keeps the low 32 bits of the varint, so a negative Id written as a
					// 64-bit sign-extended varint comes back unchanged.
					instance.Id = (int)ProtocolParser.ReadUInt64(stream);
					return true;
				case 16:
					instance.UseGold = ProtocolParser.ReadBool(stream);
					return true;
				case 24:
					instance.KeyId = (int)ProtocolParser.ReadUInt64(stream);
					return true;
			}
			return false;
		}

		/// <summary>
		/// ReadKey re-parses the key starting from the byte already consumed, so multi-byte keys
		/// for larger field numbers are handled. SkipKey then moves past the value according to its
		/// wire type. Field number 0 never occurs in valid data, so it signals a misaligned stream.
		/// </summary>
		private static void SkipUnknown(int keyByte, Stream stream) {
			var key = ProtocolParser.ReadKey((byte)keyByte, stream);
			if (key.Field == 0)
				throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			ProtocolParser.SkipKey(stream, key);
		}

		/// <summary>
		/// Writes all three fields, including zero and false values. For example, Id 5, UseGold
		/// true and KeyId 2 produce the bytes 08 05 10 01 18 02. The popped scratch stream is
		/// pushed back before returning so the shared stack stays balanced.
		/// </summary>
		public static void Serialize(Stream stream, PBTreasureSpeedOpen instance) {
			var msField = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
			stream.WriteByte(16);
			ProtocolParser.WriteBool(stream, instance.UseGold);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.KeyId);
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PBTreasureSpeedOpen instance) {
			using (var ms = new MemoryStream()) {
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Writes the byte count first, so DeserializeLengthDelimited on the other side knows where
		/// this message ends.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBTreasureSpeedOpen instance) {
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		/// <summary>
		/// MemoryStream.ToArray still returns the contents after Close, so the bytes are not lost.
		/// </summary>
		public override byte[] Serializer() {
			using (var ms = new MemoryStream()) {
				Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Fills this object in place. Fields absent from the buffer keep whatever values they
		/// already had.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
			return Deserialize(i_Buffer, this);
		}
		
		public override string GetDesc()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("ID: " + Id);
			sb.Append("Gold: " + UseGold);
			sb.Append("Key : " + KeyId);
			sb.Append("\n");
			return sb.ToString();
		}
	}

	[global::System.Serializable]
	public class PBTreasureSpeedOpenResp : PBBase {
		public PBTreasureSpeedOpenResp() {}

		public Status status { get; set; }

		public List<ReceiveItem> ReceiveItems { get; set; }

		public override uint CmdNo {
			get { return (uint)CommandNo.COMMAND_NO; }
		}

		public enum CommandNo {
			COMMAND_NO = 160301
		}

		/// <summary>
		/// The value carried in field 1 of the response. Any number read from the wire is cast to
		/// Status, whether or not it names one of these members.
		/// </summary>
		public enum Status {
			SUCCESS = 1,
			ERROR_BOX_IS_NOT_FOUND = 2,
			ERROR_DONT_HAVE_ENOUGH_GOLD = 3,
			ERROR_DONT_HAVE_KEY = 4,
			ERROR_NOT_VALID_KEY = 5,
			ERROR_BOX_OPEND = 6,
			FAILURE = 7
		}

		public static PBTreasureSpeedOpenResp Deserialize(Stream stream) {
			var instance = new PBTreasureSpeedOpenResp();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBTreasureSpeedOpenResp DeserializeLengthDelimited(Stream stream) {
			var instance = new PBTreasureSpeedOpenResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBTreasureSpeedOpenResp DeserializeLength(Stream stream, int length) {
			var instance = new PBTreasureSpeedOpenResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBTreasureSpeedOpenResp Deserialize(byte[] buffer) {
			var instance = new PBTreasureSpeedOpenResp();
			using (var ms = new MemoryStream(buffer)) {
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static PBTreasureSpeedOpenResp Deserialize(byte[] buffer, PBTreasureSpeedOpenResp instance) {
			using (var ms = new MemoryStream(buffer)) {
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// The list is created only when null. Items read from the stream are appended, so
		/// deserializing into an instance that already holds items adds to them.
		/// </summary>
		public static PBTreasureSpeedOpenResp Deserialize(Stream stream, PBTreasureSpeedOpenResp instance) {
			if (instance.ReceiveItems == null)
				instance.ReceiveItems = new List<ReceiveItem>();
			while (true) {
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				if (ReadField(keyByte, stream, instance))
					continue;
				SkipUnknown(keyByte, stream);
			}
			return instance;
		}

		public static PBTreasureSpeedOpenResp DeserializeLengthDelimited(Stream stream, PBTreasureSpeedOpenResp instance) {
			if (instance.ReceiveItems == null)
				instance.ReceiveItems = new List<ReceiveItem>();
			// Same limit arithmetic as in the request: the prefix length plus the position just
			// after the prefix.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			return ReadUntil(stream, limit, instance);
		}

		public static PBTreasureSpeedOpenResp DeserializeLength(Stream stream, int length, PBTreasureSpeedOpenResp instance) {
			if (instance.ReceiveItems == null)
				instance.ReceiveItems = new List<ReceiveItem>();
			long limit = stream.Position + length;
			return ReadUntil(stream, limit, instance);
		}

		private static PBTreasureSpeedOpenResp ReadUntil(Stream stream, long limit, PBTreasureSpeedOpenResp instance) {
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				if (ReadField(keyByte, stream, instance))
					continue;
				SkipUnknown(keyByte, stream);
			}
			return instance;
		}

		private static bool ReadField(int keyByte, Stream stream, PBTreasureSpeedOpenResp instance) {
			switch (keyByte) {
				case 8:
					instance.status = (Status)(int)ProtocolParser.ReadUInt64(stream);
					return true;
				case 18:
					// Each occurrence of key 18 (field 2, wire type 2, length-delimited) adds one
					// item, so the repeated field keeps arrival order. ReceiveItem's own reader
					// consumes the item's length prefix.
					instance.ReceiveItems.Add(ReceiveItem.DeserializeLengthDelimited(stream));
					return true;
			}
			return false;
		}

		private static void SkipUnknown(int keyByte, Stream stream) {
			var key = ProtocolParser.ReadKey((byte)keyByte, stream);
			if (key.Field == 0)
				throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			ProtocolParser.SkipKey(stream, key);
		}

		/// <summary>
		/// Status is written even when it has never been set, in which case it goes out as 0. A
		/// null ReceiveItems list writes no field-2 entries.
		/// </summary>
		public static void Serialize(Stream stream, PBTreasureSpeedOpenResp instance) {
			var msField = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.status);
			if (instance.ReceiveItems != null) {
				foreach (var item in instance.ReceiveItems) {
					stream.WriteByte(18);
					// Clears the scratch stream so it holds only the current item's bytes and not
					// those of the previous item.
					msField.SetLength(0);
					ReceiveItem.Serialize(msField, item);
					// For example, an item with RewardType 1, RewardId 5 and Num 2 serializes to
					// 08 01 10 05 18 02, so this writes 12 06 08 01 10 05 18 02.
					uint length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, length);
					// GetBuffer returns the stream's underlying array, which can be longer than
					// the data written, so only length bytes are copied.
					stream.Write(msField.GetBuffer(), 0, (int)length);
				}
			}
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PBTreasureSpeedOpenResp instance) {
			using (var ms = new MemoryStream()) {
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBTreasureSpeedOpenResp instance) {
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		public override byte[] Serializer() {
			using (var ms = new MemoryStream()) {
				Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}

		public override object Deserializer(byte[] i_Buffer) {
			return Deserialize(i_Buffer, this);
		}
		
		/// <summary>
		/// Describes only the status; the received items are not included.
		/// </summary>
		public override string GetDesc() {
			var sb = new System.Text.StringBuilder();
			sb.Append(



"Status: " + status
);
			return sb.ToString();
		}

		[global::System.Serializable]
		public class ReceiveItem {
			public ReceiveItem() {}

			public int RewardType { get; set; }

			public int RewardId { get; set; }

			public int Num { get; set; }

			public static ReceiveItem Deserialize(Stream stream) {
				var instance = new ReceiveItem();
				Deserialize(stream, instance);
				return instance;
			}

			public static ReceiveItem DeserializeLengthDelimited(Stream stream) {
				var instance = new ReceiveItem();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static ReceiveItem DeserializeLength(Stream stream, int length) {
				var instance = new ReceiveItem();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static ReceiveItem Deserialize(byte[] buffer) {
				var instance = new ReceiveItem();
				using (var ms = new MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}

			public static ReceiveItem Deserialize(byte[] buffer, ReceiveItem instance) {
				using (var ms = new MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}

			/// <summary>
			/// Used for a standalone item buffer. Inside a response, items are read through
			/// DeserializeLengthDelimited so that reading stops at each item's boundary.
			/// </summary>
			public static ReceiveItem Deserialize(Stream stream, ReceiveItem instance) {
				while (true) {
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						break;
					if (ReadField(keyByte, stream, instance))
						continue;
					SkipUnknown(keyByte, stream);
				}
				return instance;
			}

			public static ReceiveItem DeserializeLengthDelimited(Stream stream, ReceiveItem instance) {
				long limit = ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				return ReadUntil(stream, limit, instance);
			}

			public static ReceiveItem DeserializeLength(Stream stream, int length, ReceiveItem instance) {
				long limit = stream.Position + length;
				return ReadUntil(stream, limit, instance);
			}

			/// <summary>
			/// The limit keeps the item's fields from running into the response's next key.
			/// Reaching exactly the limit ends the item cleanly.
			/// </summary>
			private static ReceiveItem ReadUntil(Stream stream, long limit, ReceiveItem instance) {
				while (true) {
					if (stream.Position >= limit) {
						if (stream.Position == limit)
							break;
						throw new ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1)
						throw new EndOfStreamException();
					if (ReadField(keyByte, stream, instance))
						continue;
					SkipUnknown(keyByte, stream);
				}
				return instance;
			}

			/// <summary>
			/// Uses the same key scheme as the request: 8, 16 and 24 are fields 1 to 3 as varints,
			/// truncated to int on read.
			/// </summary>
			private static bool ReadField(int keyByte, Stream stream, ReceiveItem instance) {
				switch (keyByte) {
					case 8:
						instance.RewardType = (int)ProtocolParser.ReadUInt64(stream);
						return true;
					case 16:
						instance.RewardId = (int)ProtocolParser.ReadUInt64(stream);
						return true;
					case 24:
						instance.Num = (int)ProtocolParser.ReadUInt64(stream);
						return true;
				}
				return false;
			}

			private static void SkipUnknown(int keyByte, Stream stream) {
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}

			/// <summary>
			/// Called with the response's scratch stream as the target. It pops a scratch stream of
			/// its own and pushes it back before returning, so the two borrowed streams are always
			/// distinct.
			/// </summary>
			public static void Serialize(Stream stream, ReceiveItem instance) {
				var msField = ProtocolParser.Stack.Pop();
				stream.WriteByte(8);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.RewardType);
				stream.WriteByte(16);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.RewardId);
				stream.WriteByte(24);
				ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
				ProtocolParser.Stack.Push(msField);
			}

			public static byte[] SerializeToBytes(ReceiveItem instance) {
				using (var ms = new MemoryStream()) {
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			/// <summary>
			/// Writes the item's byte count before its bytes, matching what
			/// DeserializeLengthDelimited reads first.
			/// </summary>
			public static void SerializeLengthDelimited(Stream stream, ReceiveItem instance) {
				var data = SerializeToBytes(instance);
				ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
		}
	}
}
