/*
 * Carries a single Status value and converts it to and from protocol buffer wire format, following
 * PBDebug's layout with one field. Status travels as field 1, a varint holding the enum's integer
 * value. The reader overloads share one loop that stops at end of stream, at a varint length
 * prefix, or at a caller-given length. Deserializer fills the existing object in place.
 */
namespace Pb
{
	[global::System.Serializable]
	public class PBDebugResp : PBBase
	{
		#region Commands
		public enum CommandNo
		{
			/// <summary>
			/// Reported by CmdNo; it is one above PBDebug's 1000000.
			/// </summary>
			COMMAND_NO = 1000001,
		}
		#endregion
		#region Enums

		/// <summary>
		/// The readers cast whatever integer arrives into this enum, so a value such as 2 is kept
		/// as an unnamed Status.
		/// </summary>
		public enum Status
		{
			SUCCESS = 0,
			FAILURE = 1
		}
		#endregion
		public PBDebugResp() {}

		/// <summary>
		/// A new instance starts at SUCCESS (0), so it stays SUCCESS when the input has no field 1.
		/// </summary>
		public Pb.PBDebugResp.Status status { get; set; }



		public override uint CmdNo { get {return (uint)Pb.PBDebugResp.CommandNo.COMMAND_NO;}}
		public override byte[] Serializer() {
			using (var stream = new global::System.IO.MemoryStream()) {
				Serialize(stream, this);
				stream.Close();
				return stream.ToArray();
			}
		}
		/// <summary>
		/// Fills this instance; if i_Buffer lacks field 1, status keeps its current value.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
			return Deserialize(i_Buffer, this);
		}

		public override string GetDesc()
		{
			return "Status: " + status;
		}

		public static PBDebugResp Deserialize(global::System.IO.Stream stream)
		{
			PBDebugResp instance = new PBDebugResp();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBDebugResp DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			PBDebugResp instance = new PBDebugResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBDebugResp DeserializeLength(global::System.IO.Stream stream, int length)
		{
			PBDebugResp instance = new PBDebugResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBDebugResp Deserialize(byte[] buffer)
		{
			PBDebugResp instance = new PBDebugResp();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBDebugResp Deserialize(byte[] buffer, PBDebugResp instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Tag 8 is field 1 with the varint wire type. Other tags are decoded with ReadKey and
		/// skipped, except field 0, which throws. End of stream ends the message.
		/// </summary>
		public static PBDebugResp Deserialize(global::System.IO.Stream stream, PBDebugResp instance)
		{
			while (true)
			{
				int i = stream.ReadByte();
				if (i == -1)
					break;
				if (i == 8)
				{
					instance.status = (Pb.PBDebugResp.Status)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
		/// Example: a prefix 02 followed by 08 01 sets limit two bytes past the prefix and sets
		/// status to FAILURE.
		/// </summary>
		public static PBDebugResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBDebugResp instance)
		{
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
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
					instance.status = (Pb.PBDebugResp.Status)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
		
		public static PBDebugResp DeserializeLength(global::System.IO.Stream stream, int length, PBDebugResp instance)
		{
			// The caller supplies the byte count. A read that ends past limit throws, and a stream
			// that ends early throws EndOfStreamException.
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
					instance.status = (Pb.PBDebugResp.Status)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
		/// Always writes status, even SUCCESS, so the output is 08 00 for SUCCESS and 08 01 for
		/// FAILURE. The Stack pop and push leave the parser's shared stack as it was found.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PBDebugResp instance)
		{
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PBDebugResp instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Buffers the message first so its length can be written as a varint prefix before it.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBDebugResp instance)
		{
			byte[] protobuf = PBDebugResp.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)protobuf.Length);
			stream.Write(protobuf, 0, protobuf.Length);
		}
	}
}
