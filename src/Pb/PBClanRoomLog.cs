/*
 * Declares a protocol-buffer message that carries no fields. Every deserializer skips each field
 * it meets, and the serializer writes nothing. The convenience overloads wrap a byte array or
 * create an instance and pass it to one of three loops: read to end of stream, read to a varint
 * length prefix, or read to a caller-given byte count. The PBBase overrides go through these same
 * methods.
 */
using System;

namespace Pb
{
	#region Base

	/// <summary>
	/// Deserializer leaves this instance unchanged because no field is ever stored.
	/// </summary>
	[global::System.Serializable]
	public class PBClanRoomLog : PBBase {
		public PBClanRoomLog () {}
		
		public enum CommandNo { COMMAND_NO = 51400 }

		public static PBClanRoomLog Deserialize(global::System.IO.Stream stream)
		{
			PBClanRoomLog instance = new PBClanRoomLog();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBClanRoomLog DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			PBClanRoomLog instance = new PBClanRoomLog();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBClanRoomLog DeserializeLength(global::System.IO.Stream stream, int length)
		{
			PBClanRoomLog instance = new PBClanRoomLog();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBClanRoomLog Deserialize(byte[] buffer)
		{
			PBClanRoomLog instance = new PBClanRoomLog();
			using (var ms = new global::System.IO.MemoryStream (buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBClanRoomLog Deserialize(byte[] buffer, PBClanRoomLog instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}


		/// <summary>
		/// Only the default case exists, so every field is skipped by its wire type. A field number
		/// of 0 still throws.
		/// </summary>
		public static PBClanRoomLog Deserialize(global::System.IO.Stream stream, PBClanRoomLog instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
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
		/// Consumes exactly the prefixed byte count. For example, a prefix of 0 returns at once
		/// without reading a tag.
		/// </summary>
		public static PBClanRoomLog DeserializeLengthDelimited(global::System.IO.Stream stream, PBClanRoomLog instance)
		{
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
		
		public static PBClanRoomLog DeserializeLength(global::System.IO.Stream stream, int length, PBClanRoomLog instance)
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
		/// Writes no bytes to stream, so SerializeToBytes yields an empty array.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, PBClanRoomLog instance)
		{
			var memStream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memStream);
		}
		
		public static byte[] SerializeToBytes(PBClanRoomLog instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Since the body is empty, this writes only the single varint byte 0x00.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBClanRoomLog instance)
		{
			byte[] data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

		
		#region implementation of PBBase
		public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

		public override byte[] Serializer() 
		{ 
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, this);
				ms.Close();
				return ms.ToArray();
			}
		}

		public override object Deserializer(byte[] i_Buffer) 
		{ 
			return Deserialize(i_Buffer, this);
		}

		/// <summary>
		/// Returns NO_PARAM, since the message holds no field to describe.
		/// </summary>
		public override string GetDesc()
		{
			return NO_PARAM;
		}
		#endregion

	}

	#endregion
}
