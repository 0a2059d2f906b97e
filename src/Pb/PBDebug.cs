/*
 * Holds a debug request with two integer amounts and ten flags, and converts it to and from
 * protocol buffer wire format with the SilentOrbit parser. Serialize writes all twelve fields as
 * varints under field numbers 1 to 12, and Serializer, SerializeToBytes and
 * SerializeLengthDelimited build on it. The three stream readers share one tag-matching loop and
 * differ only in where they stop: at end of stream, at a varint length prefix, or at a
 * caller-given length. The byte-array and instance-creating overloads wrap those readers.
 * Deserializer fills the existing object, so fields missing from the input keep their current
 * values.
 */
namespace Pb
{
	[global::System.Serializable]
	public class PBDebug : PBBase
	{
		/// <summary>
		/// Value reported by CmdNo; PBDebugResp reports the next number, 1000001.
		/// </summary>
		public enum CommandNo
		{
			COMMAND_NO = 1000000,
		}

		public PBDebug() {}

		/// <summary>
		/// Field 1, sent as a varint. A negative value is written as a 64-bit two's-complement
		/// varint and truncated back to int on reading, so -1 round-trips as -1.
		/// </summary>
		public int Gold { get; set; }

		public int Medal { get; set; }

		/// <summary>
		/// Material through BoostItem are fields 3 to 12 in declaration order, each written as a
		/// varint 0 or 1.
		/// </summary>
		public bool Material { get; set; }

		public bool Story { get; set; }

		public bool Weapon { get; set; }

		public bool Clothes { get; set; }

		public bool Stamina { get; set; }

		public bool PassWeek { get; set; }

		public bool PassMonth { get; set; }

		public bool TreasureGet { get; set; }

		public bool CharaAll { get; set; }

		public bool BoostItem { get; set; }


		public override uint CmdNo { get {return (uint)Pb.PBDebug.CommandNo.COMMAND_NO;}}
		/// <summary>
		/// Closing the MemoryStream before ToArray does no harm, because ToArray still returns the
		/// written bytes of a closed MemoryStream.
		/// </summary>
		public override byte[] Serializer() {
			using (var stream = new global::System.IO.MemoryStream()) {
				Serialize(stream, this);
				stream.Close();
				return stream.ToArray();
			}
		}
		/// <summary>
		/// Reads into this instance rather than a new one, so fields absent from i_Buffer keep
		/// their prior values; the return value is this same object.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
			return Deserialize(i_Buffer, this);
		}

		/// <summary>
		/// Lists only Gold, Medal, Material, Story, PassWeek and PassMonth; the other six flags do
		/// not appear in the text.
		/// </summary>
		public override string GetDesc()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append("GOLD: " + Gold);
			sb.Append(" Medal: " + Medal);
			sb.Append(" Material: " + Material);
			sb.Append(" Story: " + Story);
			sb.Append(" Weekly: " + PassWeek);
			sb.Append(" Montly: " + PassMonth);
			sb.Append("\n");

			return sb.ToString();
		}

		/// <summary>
		/// Reads until the stream ends, so the stream must hold exactly one message and nothing
		/// after it.
		/// </summary>
		public static PBDebug Deserialize(global::System.IO.Stream stream)
		{
			PBDebug instance = new PBDebug();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte count before the message, in the form SerializeLengthDelimited
		/// writes.
		/// </summary>
		public static PBDebug DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			PBDebug instance = new PBDebug();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// Reads exactly length bytes, with the caller supplying the count instead of a prefix in
		/// the stream.
		/// </summary>
		public static PBDebug DeserializeLength(global::System.IO.Stream stream, int length)
		{
			PBDebug instance = new PBDebug();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBDebug Deserialize(byte[] buffer)
		{
			PBDebug instance = new PBDebug();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBDebug Deserialize(byte[] buffer, PBDebug instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Each tag byte is (field number &lt;&lt; 3) | wire type, so 8, 16, ..., 96 are fields 1
		/// to 12 with wire type 0 (varint), matched directly as single bytes. A field repeated in
		/// the input is assigned again, so the last occurrence wins.
		/// </summary>
		public static PBDebug Deserialize(global::System.IO.Stream stream, PBDebug instance)
		{
			while (true)
			{
				int i = stream.ReadByte();
				// End of stream is the normal stop here, not an error, because this overload has
				// no length to check against.
				if (i == -1)
					break;
				if (i == 8)
				{
					// Example: bytes 08 AC 02 set Gold to 300, since the varint AC 02 decodes as
					// 0x2C + (0x02 << 7) = 44 + 256.
					instance.Gold = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				if (i == 16)
				{
					instance.Medal = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				if (i == 24)
				{
					instance.Material = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 32)
				{
					instance.Story = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 40)
				{
					instance.Weapon = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 48)
				{
					instance.Clothes = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 56)
				{
					instance.Stamina = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 64)
				{
					instance.PassWeek = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 72)
				{
					instance.PassMonth = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 80)
				{
					instance.TreasureGet = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 88)
				{
					instance.CharaAll = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 96)
				{
					instance.BoostItem = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				
				// Any other tag byte, including a known field number with a different wire type,
				// is decoded as a full key, which may span several bytes. Its value is then
				// skipped, so unknown fields do not stop reading. Field 0 is never valid in
				// protocol buffers, so it signals corrupt input.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
				switch (key.Field)
				{
					default:
						if(key.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			return instance;
		}

		public static PBDebug DeserializeLengthDelimited(global::System.IO.Stream stream, PBDebug instance)
		{
			// The prefix is read first and then turned into an absolute end position, so the
			// stream must support Position. Example: a one-byte prefix 05 read at position 0
			// leaves Position at 1, so limit is 6.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Landing exactly on limit ends the message. Overshooting means a field value ran
				// past the declared length, and that is reported as corrupt input.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int i = stream.ReadByte();
				// Running out of bytes before limit is an error here, unlike in the plain
				// Deserialize loop.
				if (i == -1)
					throw new global::System.IO.EndOfStreamException();
				if (i == 8)
				{
					instance.Gold = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				if (i == 16)
				{
					instance.Medal = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				if (i == 24)
				{
					instance.Material = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 32)
				{
					instance.Story = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 40)
				{
					instance.Weapon = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 48)
				{
					instance.Clothes = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 56)
				{
					instance.Stamina = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 64)
				{
					instance.PassWeek = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 72)
				{
					instance.PassMonth = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 80)
				{
					instance.TreasureGet = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 88)
				{
					instance.CharaAll = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 96)
				{
					instance.BoostItem = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}

				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
				switch (key.Field)
				{
					default:
						if(key.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			return instance;
		}
		
		public static PBDebug DeserializeLength(global::System.IO.Stream stream, int length, PBDebug instance)
		{
			// Uses the same bounds rule as DeserializeLengthDelimited, but length counts from the
			// current position and no prefix is read. A length of 0 returns the instance
			// unchanged.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int i = stream.ReadByte();
				if (i == -1)
					throw new global::System.IO.EndOfStreamException();
				if (i == 8)
				{
					instance.Gold = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				if (i == 16)
				{
					instance.Medal = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				if (i == 24)
				{
					instance.Material = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 32)
				{
					instance.Story = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 40)
				{
					instance.Weapon = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 48)
				{
					instance.Clothes = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 56)
				{
					instance.Stamina = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 64)
				{
					instance.PassWeek = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 72)
				{
					instance.PassMonth = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 80)
				{
					instance.TreasureGet = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 88)
				{
					instance.CharaAll = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}
				if (i == 96)
				{
					instance.BoostItem = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					continue;
				}

				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)i, stream);
				switch (key.Field)
				{
					default:
						if(key.Field == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			return instance;
		}

		/// <summary>
		/// Writes every field, even zero and false ones, so the output always holds twelve tag and
		/// value pairs. That makes at least 24 bytes, and exactly 24 when Gold and Medal are each
		/// between 0 and 127.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PBDebug instance)
		{
			// Takes an entry from the parser's shared Stack and pushes it back after writing,
			// leaving the stack as it was found.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Gold);
			stream.WriteByte(16);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Medal);
			stream.WriteByte(24);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Material);
			stream.WriteByte(32);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Story);
			stream.WriteByte(40);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Weapon);
			stream.WriteByte(48);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Clothes);
			stream.WriteByte(56);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Stamina);
			stream.WriteByte(64);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.PassWeek);
			stream.WriteByte(72);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.PassMonth);
			stream.WriteByte(80);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.TreasureGet);
			stream.WriteByte(88);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.CharaAll);
			stream.WriteByte(96);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.BoostItem);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PBDebug instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializes to a temporary array first so the byte count is known before the varint
		/// length prefix is written.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBDebug instance)
		{
			byte[] protobuf = PBDebug.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)protobuf.Length);
			stream.Write(protobuf, 0, protobuf.Length);
		}
	}
}
