/*
 * Carries a request to move to another room as a protocol-buffer message holding a 64-bit room id
 * and two invite-code strings, one per team. The static Serialize writes all three fields as keys
 * 8, 18 and 26 and refuses null strings. The Deserialize overloads read the fields back from a
 * whole stream, a varint-prefixed payload or a caller-given length. The PBBase overrides
 * Serializer and Deserializer wrap these methods for byte arrays, and Deserializer fills the
 * current instance.
 */
using System;

namespace Pb {
	
	/// <summary>
	/// With no constructor, a new instance has RoomID 0 and null invite codes. A message read
	/// without field 2 or 3 therefore leaves a null that Serialize will later reject.
	/// </summary>
	[global::System.Serializable]
	public class CPBJoinAnotherRoom : PBBase
    {
        
		public static CPBJoinAnotherRoom Deserialize(global::System.IO.Stream stream)
		{
			var instance = new CPBJoinAnotherRoom();
			Deserialize(stream, instance);
			return instance;
		}

		public static CPBJoinAnotherRoom DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new CPBJoinAnotherRoom();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static CPBJoinAnotherRoom DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new CPBJoinAnotherRoom();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static CPBJoinAnotherRoom Deserialize(byte[] buffer)
		{
			var instance = new CPBJoinAnotherRoom();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static CPBJoinAnotherRoom Deserialize(byte[] buffer, CPBJoinAnotherRoom instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static CPBJoinAnotherRoom Deserialize(global::System.IO.Stream stream, CPBJoinAnotherRoom instance)
		{
			while (true)
			{
				// Reads to the end of the stream, so the stream must contain just this one
				// message.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					case 8:
						// Key 8 is field 1 as a varint; the ulong is cast back to long, so
						// negative room ids survive the round trip.
						instance.RoomID = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						// 18 and 26 are fields 2 and 3 with wire type 2: a varint byte count
						// followed by that many UTF-8 bytes.
						instance.InviteCodeTeam0 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;
					case 26:
						instance.InviteCodeTeam1 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						continue;

					default:
						// Any other key, including multi-byte keys for higher field numbers, is
						// fully decoded and its value skipped; a field number of 0 means the data
						// is corrupt.
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static CPBJoinAnotherRoom DeserializeLengthDelimited(global::System.IO.Stream stream, CPBJoinAnotherRoom instance)
		{
			// Reading the prefix first and then adding Position makes limit the absolute end of
			// the payload in the stream.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					// Stopping exactly at the limit completes the message; passing it means a
					// string or varint crossed the declared length.
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();

				switch (keyByte)
				{

				case 8:
					instance.RoomID = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				case 18:
					instance.InviteCodeTeam0 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
					continue;
				case 26:
					instance.InviteCodeTeam1 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
					continue;

				default:
					global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					uint fieldId = key.Field;
					if (fieldId == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}

		public static CPBJoinAnotherRoom DeserializeLength(global::System.IO.Stream stream, int length, CPBJoinAnotherRoom instance)
		{
			// The caller supplies the payload length, so no prefix is read; apart from that this
			// matches the length-delimited reader.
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

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();

				switch (keyByte)
				{

				case 8:
					instance.RoomID = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				case 18:
					instance.InviteCodeTeam0 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
					continue;
				case 26:
					instance.InviteCodeTeam1 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
					continue;

				default:
					global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					uint fieldId = key.Field;
					if (fieldId == 0)
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			return instance;
		}

		public static void Serialize(global::System.IO.Stream stream, CPBJoinAnotherRoom instance)
		{
			var imsg = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

			// Every field is written on each call; a RoomID of 0 still costs the 2 bytes 08 00.
			stream.WriteByte(8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RoomID);

			// The null check runs after RoomID has been written, so when it throws, the stream
			// already holds the first field.
			if(instance.InviteCodeTeam0 == null)
				throw new ArgumentNullException("InviteCodeTeam0", "Required by proto specification.");
			stream.WriteByte(18);
			// WriteBytes prefixes the count of UTF-8 bytes, not characters. A 3-character ASCII
			// code becomes key 18, length 3, then the 3 bytes.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.InviteCodeTeam0));

			if(instance.InviteCodeTeam1 == null)
				throw new ArgumentNullException("InviteCodeTeam1", "Required by proto specification.");
			stream.WriteByte(26);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.InviteCodeTeam1));


			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(imsg);
		}

		public static byte[] SerializeToBytes(CPBJoinAnotherRoom instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, CPBJoinAnotherRoom instance)
		{
			// Serializing into a separate buffer first gives the length needed for the varint
			// prefix.
			byte[] data = CPBJoinAnotherRoom.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		public long RoomID { get; set; }

		public string InviteCodeTeam0 { get; set; }

		public string InviteCodeTeam1 { get; set; }
        
		public override byte[] Serializer()
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, this);
                // ToArray still works on a closed MemoryStream.
                ms.Close ();
				return ms.ToArray();
			}
		}
        
		public override System.Object Deserializer(byte[] i_Buffer)
		{
            // Fields missing from the buffer keep this instance's current values.
            return Deserialize(i_Buffer, this);
		}
	}
	
}
