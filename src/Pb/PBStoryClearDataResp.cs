/*
 * Converts a story-clear response between the protobuf wire format and a three-level object tree.
 * The response holds a list of StoryHistory entries, and each entry holds an id, a float clear
 * time and a list of BattleReward entries. Each level has the same static entry points: the
 * convenience overloads create an instance or wrap a byte array in a MemoryStream, then hand off
 * to that level's Stream-based loop. Parsing goes downward through nested
 * DeserializeLengthDelimited calls. Serialize writes each nested message into a pooled
 * MemoryStream from ProtocolParser.Stack, so that its length can be written ahead of its bytes.
 */
namespace Pb
{
	/// <summary>
	/// Response message in which StoryHistories is field 1, repeated and length-delimited.
	/// Deserializing into an existing instance appends to its list rather than replacing it.
	/// </summary>
	[global::System.Serializable]
	public class PBStoryClearDataResp : PBBase
	{
		public PBStoryClearDataResp() {}
		/// <summary>
		/// Command number 110001, which CmdNo reports for this message.
		/// </summary>
		public enum CommandNo {
			COMMAND_NO = 110001
		}

		/// <summary>
		/// Reads from the current position to the end of the stream, so the stream must hold
		/// nothing after this message.
		/// </summary>
		public static PBStoryClearDataResp Deserialize(global::System.IO.Stream stream)
		{
			var instance = new PBStoryClearDataResp();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint length prefix ahead of the message body.
		/// </summary>
		public static PBStoryClearDataResp DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new PBStoryClearDataResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// Reads exactly length bytes from the current position and does not read a prefix.
		/// </summary>
		public static PBStoryClearDataResp DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new PBStoryClearDataResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBStoryClearDataResp Deserialize(byte[] buffer)
		{
			var instance = new PBStoryClearDataResp();
			using (var ms = new global::System.IO.MemoryStream(buffer)) {
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Fills the given instance, so histories already in its list stay and the decoded ones are
		/// added after them.
		/// </summary>
		public static PBStoryClearDataResp Deserialize(byte[] buffer, PBStoryClearDataResp instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer)) {
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Loops one field at a time until ReadByte returns -1. Reaching the end of the stream here
		/// is the normal finish, not an error.
		/// </summary>
		public static PBStoryClearDataResp Deserialize(global::System.IO.Stream stream, PBStoryClearDataResp instance)
		{
			// Creates the list only when missing, so Add below never meets null and an existing
			// list is kept.
			if (instance.StoryHistories == null) {
				instance.StoryHistories = new global::System.Collections.Generic.List<PBStoryClearDataResp.StoryHistory>();
			}
			while (true) {
				int keyByte = stream.ReadByte();
				if (keyByte == -1) {
					break;
				}
				// Key byte 10 is field 1 with wire type 2, that is (1 << 3) | 2, and it is handled
				// without decoding the key. The nested call reads its own length prefix.
				if (keyByte == 10) {
					instance.StoryHistories.Add(PBStoryClearDataResp.StoryHistory.DeserializeLengthDelimited(stream));
					continue;
				}
				// Any other key, which may span several bytes, is decoded fully and its value
				// skipped, so unknown fields are ignored. Field 0 never occurs in valid data and
				// means the reader is misaligned.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0) {
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static PBStoryClearDataResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBStoryClearDataResp instance)
		{
			if (instance.StoryHistories == null) {
				instance.StoryHistories = new global::System.Collections.Generic.List<PBStoryClearDataResp.StoryHistory>();
			}
			// The limit is the absolute stream position where this message ends. For example, a
			// prefix of 5 that leaves the position at 11 gives a limit of 16.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true) {
				// Landing exactly on the limit ends the message. Landing past it means a field
				// value crossed the message boundary, so the data is rejected.
				if (stream.Position >= limit) {
					if (stream.Position == limit) {
						break;
					}
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Within a declared length, running out of bytes is an error, unlike in the
				// unbounded Deserialize.
				if (keyByte == -1) {
					throw new global::System.IO.EndOfStreamException();
				}
				if (keyByte == 10) {
					instance.StoryHistories.Add(PBStoryClearDataResp.StoryHistory.DeserializeLengthDelimited(stream));
					continue;
				}
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0) {
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static PBStoryClearDataResp DeserializeLength(global::System.IO.Stream stream, int length, PBStoryClearDataResp instance)
		{
			if (instance.StoryHistories == null) {
				instance.StoryHistories = new global::System.Collections.Generic.List<PBStoryClearDataResp.StoryHistory>();
			}
			// Uses the same bounded loop as DeserializeLengthDelimited, but the caller supplies
			// the length. For example, position 40 and length 12 stop at 52. The stream must
			// support Position.
			long limit = stream.Position + length;
			while (true) {
				if (stream.Position >= limit) {
					if (stream.Position == limit) {
						break;
					}
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1) {
					throw new global::System.IO.EndOfStreamException();
				}
				if (keyByte == 10) {
					instance.StoryHistories.Add(PBStoryClearDataResp.StoryHistory.DeserializeLengthDelimited(stream));
					continue;
				}
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0) {
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// Writes field 1 once per history as key byte 10, then a varint byte length, then the
		/// nested bytes. A null list writes nothing, which gives an empty message.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PBStoryClearDataResp instance)
		{
			// A nested message's length is known only after it is fully written, so it is built in
			// a scratch MemoryStream taken from the shared pool and returned at the end.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.StoryHistories != null) {
				foreach (var history in instance.StoryHistories) {
					stream.WriteByte(10);
					// Empties the scratch stream for each history; without this, each entry's
					// bytes would follow the previous entry's bytes.
					msField.SetLength(0);
					PBStoryClearDataResp.StoryHistory.Serialize(msField, history);
					uint length = (uint)msField.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					// GetBuffer returns the underlying array, which can be larger than the data,
					// so only length bytes are copied.
					stream.Write(msField.GetBuffer(), 0, (int)length);
				}
			}
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		/// <summary>
		/// Runs Serialize on a fresh MemoryStream and returns a copy of exactly the written bytes.
		/// </summary>
		public static byte[] SerializeToBytes(PBStoryClearDataResp instance)
		{
			using (var ms = new global::System.IO.MemoryStream()) {
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes fully first so the varint length prefix can come before the body, which is
		/// the layout DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBStoryClearDataResp instance)
		{
			byte[] data = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
		public global::System.Collections.Generic.List<PBStoryClearDataResp.StoryHistory> StoryHistories
		{
			get;
			set;
		}
	  
	
		/// <summary>
		/// One clear record, in which StoryId is field 1 (varint), ClearTime is field 2 (fixed
		/// 32-bit float) and Rewards is field 3 (repeated nested messages).
		/// </summary>
		[global::System.Serializable]
		 public class StoryHistory
		{
			public StoryHistory() {}

			public static PBStoryClearDataResp.StoryHistory Deserialize(global::System.IO.Stream stream)
			{
				var instance = new PBStoryClearDataResp.StoryHistory();
				Deserialize(stream, instance);
				return instance;
			}

			public static PBStoryClearDataResp.StoryHistory DeserializeLengthDelimited(global::System.IO.Stream stream)
			{
				var instance = new PBStoryClearDataResp.StoryHistory();
				DeserializeLengthDelimited(stream, instance);
				return instance;
			}

			public static PBStoryClearDataResp.StoryHistory DeserializeLength(global::System.IO.Stream stream, int length)
			{
				var instance = new PBStoryClearDataResp.StoryHistory();
				DeserializeLength(stream, length, instance);
				return instance;
			}

			public static PBStoryClearDataResp.StoryHistory Deserialize(byte[] buffer)
			{
				var instance = new PBStoryClearDataResp.StoryHistory();
				using (var ms = new global::System.IO.MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}

			public static PBStoryClearDataResp.StoryHistory Deserialize(byte[] buffer, PBStoryClearDataResp.StoryHistory instance)
			{
				using (var ms = new global::System.IO.MemoryStream(buffer)) {
					Deserialize(ms, instance);
				}
				return instance;
			}

			/// <summary>
			/// Switches on three single-byte keys: 8 is field 1 as a varint, 21 is field 2 with
			/// wire type 5, and 26 is field 3 with wire type 2. When a field repeats in the data,
			/// StoryId and ClearTime take the last value, while Rewards appends.
			/// </summary>
			public static PBStoryClearDataResp.StoryHistory Deserialize(global::System.IO.Stream stream, PBStoryClearDataResp.StoryHistory instance)
			{
				// The BinaryReader decodes the four little-endian bytes of the fixed32 float. It
				// is not disposed, because disposing it would also close the caller's stream.
				var reader = new global::System.IO.BinaryReader(stream);
				if (instance.Rewards == null) {
					instance.Rewards = new global::System.Collections.Generic.List<PBStoryClearDataResp.StoryHistory.BattleReward>();
				}
				while (true) {
					int keyByte = stream.ReadByte();
					if (keyByte == -1) {
						break;
					}
					switch (keyByte) {
					case 8:
						// The varint is read as 64 bits and truncated to int. For example, -1
						// arrives as 0xFFFFFFFFFFFFFFFF (ten varint bytes) and casts back to -1.
						instance.StoryId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 21:
						instance.ClearTime = reader.ReadSingle();
						continue;
					case 26:
						instance.Rewards.Add(PBStoryClearDataResp.StoryHistory.BattleReward.DeserializeLengthDelimited(stream));
						continue;
					}
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0) {
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
				return instance;
			}

			public static PBStoryClearDataResp.StoryHistory DeserializeLengthDelimited(global::System.IO.Stream stream, PBStoryClearDataResp.StoryHistory instance)
			{
				var reader = new global::System.IO.BinaryReader(stream);
				if (instance.Rewards == null) {
					instance.Rewards = new global::System.Collections.Generic.List<PBStoryClearDataResp.StoryHistory.BattleReward>();
				}
				// Follows the outer limit rule: the prefix plus the position after it marks where
				// this record ends, and ending past it throws.
				long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
				limit += stream.Position;
				while (true) {
					if (stream.Position >= limit) {
						if (stream.Position == limit) {
							break;
						}
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1) {
						throw new global::System.IO.EndOfStreamException();
					}
					switch (keyByte) {
					case 8:
						instance.StoryId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 21:
						instance.ClearTime = reader.ReadSingle();
						continue;
					case 26:
						instance.Rewards.Add(PBStoryClearDataResp.StoryHistory.BattleReward.DeserializeLengthDelimited(stream));
						continue;
					}
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0) {
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
				return instance;
			}

			public static PBStoryClearDataResp.StoryHistory DeserializeLength(global::System.IO.Stream stream, int length, PBStoryClearDataResp.StoryHistory instance)
			{
				var reader = new global::System.IO.BinaryReader(stream);
				if (instance.Rewards == null) {
					instance.Rewards = new global::System.Collections.Generic.List<PBStoryClearDataResp.StoryHistory.BattleReward>();
				}
				// Uses the caller-supplied length as the bound instead of a prefix read from the
				// stream.
				long limit = stream.Position + length;
				while (true) {
					if (stream.Position >= limit) {
						if (stream.Position == limit) {
							break;
						}
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
					}
					int keyByte = stream.ReadByte();
					if (keyByte == -1) {
						throw new global::System.IO.EndOfStreamException();
					}
					switch (keyByte) {
					case 8:
						instance.StoryId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 21:
						instance.ClearTime = reader.ReadSingle();
						continue;
					case 26:
						instance.Rewards.Add(PBStoryClearDataResp.StoryHistory.BattleReward.DeserializeLengthDelimited(stream));
						continue;
					}
					var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0) {
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
				return instance;
			}

			/// <summary>
			/// Always writes StoryId and ClearTime, even when they are zero, then writes one
			/// length-prefixed field 3 per reward.
			/// </summary>
			public static void Serialize(global::System.IO.Stream stream, PBStoryClearDataResp.StoryHistory instance)
			{
				var writer = new global::System.IO.BinaryWriter(stream);
				var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
				stream.WriteByte(8);
				// Casting a negative int to ulong sign-extends it, so a negative id takes ten
				// bytes but comes back intact through the (int) cast on read.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.StoryId);
				stream.WriteByte(21);
				// BinaryWriter.Write(float) emits the four little-endian bytes that ReadSingle
				// expects after key 21.
				writer.Write(instance.ClearTime);
				if (instance.Rewards != null) {
					foreach (var reward in instance.Rewards) {
						stream.WriteByte(26);
						// Empties the scratch stream for each reward, for the same reason as in
						// the outer Serialize.
						msField.SetLength(0);
						PBStoryClearDataResp.StoryHistory.BattleReward.Serialize(msField, reward);
						uint length = (uint)msField.Length;
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
						stream.Write(msField.GetBuffer(), 0, (int)length);
					}
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
			}

			public static byte[] SerializeToBytes(PBStoryClearDataResp.StoryHistory instance)
			{
				using (var ms = new global::System.IO.MemoryStream()) {
					Serialize(ms, instance);
					return ms.ToArray();
				}
			}

			/// <summary>
			/// Produces the prefix-then-body layout that the nested DeserializeLengthDelimited on
			/// the reading side expects.
			/// </summary>
			public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBStoryClearDataResp.StoryHistory instance)
			{
				byte[] data = SerializeToBytes(instance);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
				stream.Write(data, 0, data.Length);
			}
			
			public int StoryId
			{
				get;
				set;
			}
			
			public float ClearTime
			{
				get;
				set;
			}
			
			/// <summary>
			/// A null list serializes as no rewards; the Deserialize methods create the list when
			/// it is missing.
			/// </summary>
			public global::System.Collections.Generic.List<PBStoryClearDataResp.StoryHistory.BattleReward> Rewards
			{
				get;
				set;
			}
			/// <summary>
			/// Reward entry with three varint fields: ItemType (key 8), ItemId (key 16) and
			/// IsUnacquire (key 24).
			/// </summary>
			[global::System.Serializable]
			 public class BattleReward
			{
				public BattleReward() {}

				public static PBStoryClearDataResp.StoryHistory.BattleReward Deserialize(global::System.IO.Stream stream)
				{
					var instance = new PBStoryClearDataResp.StoryHistory.BattleReward();
					Deserialize(stream, instance);
					return instance;
				}

				public static PBStoryClearDataResp.StoryHistory.BattleReward DeserializeLengthDelimited(global::System.IO.Stream stream)
				{
					var instance = new PBStoryClearDataResp.StoryHistory.BattleReward();
					DeserializeLengthDelimited(stream, instance);
					return instance;
				}

				public static PBStoryClearDataResp.StoryHistory.BattleReward DeserializeLength(global::System.IO.Stream stream, int length)
				{
					var instance = new PBStoryClearDataResp.StoryHistory.BattleReward();
					DeserializeLength(stream, length, instance);
					return instance;
				}

				public static PBStoryClearDataResp.StoryHistory.BattleReward Deserialize(byte[] buffer)
				{
					var instance = new PBStoryClearDataResp.StoryHistory.BattleReward();
					using (var ms = new global::System.IO.MemoryStream(buffer)) {
						Deserialize(ms, instance);
					}
					return instance;
				}

				public static PBStoryClearDataResp.StoryHistory.BattleReward Deserialize(byte[] buffer, PBStoryClearDataResp.StoryHistory.BattleReward instance)
				{
					using (var ms = new global::System.IO.MemoryStream(buffer)) {
						Deserialize(ms, instance);
					}
					return instance;
				}

				/// <summary>
				/// Reads to the end of the stream like the outer unbounded loops; this level has no
				/// list, so nothing needs creating first.
				/// </summary>
				public static PBStoryClearDataResp.StoryHistory.BattleReward Deserialize(global::System.IO.Stream stream, PBStoryClearDataResp.StoryHistory.BattleReward instance)
				{
					while (true) {
						int keyByte = stream.ReadByte();
						if (keyByte == -1) {
							break;
						}
						switch (keyByte) {
						case 8:
							// The varint is truncated to int in the same way as StoryId.
							instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.ItemId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							// ReadBool reads the varint-encoded boolean written by WriteBool.
							instance.IsUnacquire = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0) {
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					}
					return instance;
				}

				public static PBStoryClearDataResp.StoryHistory.BattleReward DeserializeLengthDelimited(global::System.IO.Stream stream, PBStoryClearDataResp.StoryHistory.BattleReward instance)
				{
					// Computes the end position from the length prefix, as at the other levels;
					// for example, prefix 6 at position 20 gives a limit of 26.
					long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					limit += stream.Position;
					while (true) {
						if (stream.Position >= limit) {
							if (stream.Position == limit) {
								break;
							}
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
						}
						int keyByte = stream.ReadByte();
						if (keyByte == -1) {
							throw new global::System.IO.EndOfStreamException();
						}
						switch (keyByte) {
						case 8:
							instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.ItemId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.IsUnacquire = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0) {
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					}
					return instance;
				}

				public static PBStoryClearDataResp.StoryHistory.BattleReward DeserializeLength(global::System.IO.Stream stream, int length, PBStoryClearDataResp.StoryHistory.BattleReward instance)
				{
					// Uses the caller-supplied length as the bound in place of a prefix.
					long limit = stream.Position + length;
					while (true) {
						if (stream.Position >= limit) {
							if (stream.Position == limit) {
								break;
							}
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
						}
						int keyByte = stream.ReadByte();
						if (keyByte == -1) {
							throw new global::System.IO.EndOfStreamException();
						}
						switch (keyByte) {
						case 8:
							instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 16:
							instance.ItemId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						case 24:
							instance.IsUnacquire = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							continue;
						}
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0) {
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					}
					return instance;
				}

				/// <summary>
				/// Writes all three fields unconditionally, so a default reward still takes six
				/// bytes: three key bytes and three one-byte zero values.
				/// </summary>
				public static void Serialize(global::System.IO.Stream stream, PBStoryClearDataResp.StoryHistory.BattleReward instance)
				{
					var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
					stream.WriteByte(8);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemType);
					stream.WriteByte(16);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
					stream.WriteByte(24);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsUnacquire);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
				}

				public static byte[] SerializeToBytes(PBStoryClearDataResp.StoryHistory.BattleReward instance)
				{
					using (var ms = new global::System.IO.MemoryStream()) {
						Serialize(ms, instance);
						return ms.ToArray();
					}
				}

				public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBStoryClearDataResp.StoryHistory.BattleReward instance)
				{
					// Builds the whole reward first so its byte count can be written as the
					// prefix.
					byte[] data = SerializeToBytes(instance);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
					stream.Write(data, 0, data.Length);
				}
				
				public int ItemType
				{
					get;
					set;
				}
				
				public int ItemId
				{
					get;
					set;
				}
				
				public bool IsUnacquire
				{
					get;
					set;
				}
			}
		
		}
		
				
				
		/// <summary>
		/// Reports 110001 by casting the enum value to uint.
		/// </summary>
		public override uint CmdNo {
			get { return (uint)CommandNo.COMMAND_NO; }
		}
		/// <summary>
		/// ToArray still works on a MemoryStream after Close, so closing before copying loses no
		/// data.
		/// </summary>
		public override byte[] Serializer ()
		{
			using (var stream = new global::System.IO.MemoryStream ()) {
				Serialize (stream, this);
				stream.Close ();
				return stream.ToArray ();
			}
		}

		/// <summary>
		/// Decodes into this instance and returns it, so histories already held are kept and the
		/// new ones are appended.
		/// </summary>
		public override object Deserializer (byte[] i_Buffer)
		{
			return Deserialize (i_Buffer, this);
		}
		
		/// <summary>
		/// Builds one line per history with its id and clear time, followed by one line per reward
		/// with its type and id. When StoryHistories.HasContents() is false, the text is the single
		/// line "No clear data.".
		/// </summary>
		public override string GetDesc ()
		{
			var sb = new System.Text.StringBuilder ();
			if(StoryHistories.HasContents()){
				foreach (var history in StoryHistories) {
					sb.Append ("ID: " + history.StoryId + " Time: " + history.ClearTime );
					sb.Append ("\n");
					// Rewards can be null on an instance built in code rather than decoded, so it
					// is checked before the loop.
					if(history.Rewards != null){
						foreach (var r in history.Rewards) {
							sb.Append ("Type: " + r.ItemType + " Id: " + r.ItemId );
							sb.Append ("\n");
						}
					}
				}
			}
			else{
				sb.Append ("No clear data.");
				sb.Append ("\n");
			}
			
			return sb.ToString ();
		}
	}
}
