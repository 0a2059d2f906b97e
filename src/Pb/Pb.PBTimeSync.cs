/*
 * Time-sync message with command number 1020 that carries no fields. Each Deserialize variant only
 * walks the keys, rejecting field 0 and skipping everything else, so any content is consumed while
 * the instance stays unchanged. Serialize writes nothing, so the encoded message is zero bytes and
 * its length-delimited form is a single 0 length byte. The PBBase overrides let it travel by
 * command number like the other messages.
 */
namespace Pb
{
	[global::System.Serializable]
	public class PBTimeSync : PBBase
	{
		public PBTimeSync() {}
		public enum CommandNo {
			COMMAND_NO = 1020
		}

		public static PBTimeSync Deserialize(global::System.IO.Stream stream)
		{
			var instance = new PBTimeSync();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBTimeSync DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new PBTimeSync();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBTimeSync DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new PBTimeSync();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBTimeSync Deserialize(byte[] buffer)
		{
			var instance = new PBTimeSync();
			using (var ms = new global::System.IO.MemoryStream(buffer)) {
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static PBTimeSync Deserialize(byte[] buffer, PBTimeSync instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer)) {
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Consumes fields until the end of the stream; since no field is recognized, each one goes
		/// through ReadKey and SkipKey.
		/// </summary>
		public static PBTimeSync Deserialize(global::System.IO.Stream stream, PBTimeSync instance)
		{
			while (true) {
				int keyByte = stream.ReadByte();
				if (keyByte == -1) {
					break;
				}
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0) {
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static PBTimeSync DeserializeLengthDelimited(global::System.IO.Stream stream, PBTimeSync instance)
		{
			// The end position is the prefix plus the position after it; for example, a prefix of
			// 0 makes the limit equal to the current position, so the loop ends at once.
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
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0) {
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static PBTimeSync DeserializeLength(global::System.IO.Stream stream, int length, PBTimeSync instance)
		{
			// Bounds the loop by the caller-supplied length, and throws when a skipped value ends
			// past it.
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
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0) {
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// Writes no bytes to the stream, so every serialized form of this message is empty.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PBTimeSync instance)
		{
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PBTimeSync instance)
		{
			using (var ms = new global::System.IO.MemoryStream()) {
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The data is empty, so the only output is the varint 0.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBTimeSync instance)
		{
			byte[] data = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
				
				
				public override uint CmdNo {
					get { return (uint)CommandNo.COMMAND_NO; }
				}
				
				/// <summary>
				/// Returns an empty array, because Serialize writes nothing.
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
				/// Consumes the buffer and returns this instance unchanged.
				/// </summary>
				public override object Deserializer (byte[] i_Buffer)
				{
					return Deserialize (i_Buffer, this);
				}
			}
		}
