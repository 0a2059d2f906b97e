/*
 * Encodes and decodes a response message holding a Status result and an int CurrentStatus as
 * protocol buffer varint fields 1 and 2, and ties it to a fixed command number through the PBBase
 * overrides. Every decode path creates or fills an instance and then loops over key bytes. It
 * stores the two known fields and skips any other field; the paths differ only in where reading
 * stops. Serializer and Deserializer wrap the static byte-array methods so code holding a PBBase
 * can round-trip the message without knowing its concrete type.
 */
#region Generated Code
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;


namespace Pb
{
    [global::System.Serializable]
    public class PBUpdateTutorialResp : PBBase
	{

        public PBUpdateTutorialResp()
		{
		}

		/// <summary>
		/// Reads until the stream reports its end, so the stream must hold this message and nothing
		/// after it.
		/// </summary>
		public static PBUpdateTutorialResp Deserialize(Stream stream)
		{
			PBUpdateTutorialResp instance = new PBUpdateTutorialResp();
			Deserialize(stream, instance);
			return instance;
		}

		public static PBUpdateTutorialResp DeserializeLengthDelimited(Stream stream)
		{
			PBUpdateTutorialResp instance = new PBUpdateTutorialResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PBUpdateTutorialResp DeserializeLength(Stream stream, int length)
		{
			PBUpdateTutorialResp instance = new PBUpdateTutorialResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBUpdateTutorialResp Deserialize(byte[] buffer)
		{
			PBUpdateTutorialResp instance = new PBUpdateTutorialResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fills the given instance instead of a new one; fields absent from the buffer keep
		/// whatever the instance already held.
		/// </summary>
		public static PBUpdateTutorialResp Deserialize(byte[] buffer, PBUpdateTutorialResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PBUpdateTutorialResp Deserialize(Stream stream, PBUpdateTutorialResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					// Key byte 8 is field 1 with wire type 0 (1 << 3 | 0). The varint is narrowed
					// to int and cast to Status with no range check, so an undefined value such as
					// 5 is stored as is.
					case 8:
						instance.status = (PBUpdateTutorialResp.Status)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// Key 16 is field 2, varint. A negative int survives a round trip: -1 is
						// written as the varint of 0xFFFFFFFFFFFFFFFF, and the int cast keeps the
						// low 32 bits, giving -1 again.
						instance.CurrentStatus = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Any other key, including multi-byte keys for field numbers above 15, is
						// decoded in full and its value skipped so that later fields stay aligned.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static PBUpdateTutorialResp DeserializeLengthDelimited(Stream stream, PBUpdateTutorialResp instance)
		{
			// The message is prefixed by its byte length as a varint, and the limit is that length
			// added to the position after the prefix. For example, prefix 4 read at position 0
			// leaves position 1 and limit 5.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;

			while (true)
			{
				// Landing exactly on the limit ends the message; being past it means a field value
				// ran across the boundary.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Unlike the unbounded Deserialize, reaching the end of the stream before the
				// limit is an error here.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 8:
						instance.status = (PBUpdateTutorialResp.Status)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.CurrentStatus = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static PBUpdateTutorialResp DeserializeLength(Stream stream, int length, PBUpdateTutorialResp instance)
		{
            // Same loop as the length-delimited form, but the caller supplies the length and no
            // prefix is read.
            long limit = stream.Position + length;

			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 8:
						instance.status = (PBUpdateTutorialResp.Status)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.CurrentStatus = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static void Serialize(Stream stream, PBUpdateTutorialResp instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			// Both fields are written every time, even when zero, because they are declared
			// required. With SUCCESS and CurrentStatus 3 the output is 08 00 10 03.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CurrentStatus);
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PBUpdateTutorialResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, PBUpdateTutorialResp instance)
		{
			var bytes = SerializeToBytes(instance);
            // Writes the byte count as a varint ahead of the body, the layout
            // DeserializeLengthDelimited expects. The four-byte body above gets prefix 04.
            ProtocolParser.WriteUInt32(stream, ((uint)bytes.Length));
			stream.Write(bytes, 0, bytes.Length);
		}

		public enum CommandNo
		{
			COMMAND_NO = 101121,
		}

		public enum Status
		{
			SUCCESS = 0,
			FAILED = 1,
		}

		//required enum Status
		public Status status { get; set; }

		//required int32 CurrentStatus
		public int CurrentStatus { get; set; }

		public override uint CmdNo
		{
			get
			{
				return (uint)CommandNo.COMMAND_NO;
			}
		}

		public override byte[] Serializer()
		{
			using (var ms = new MemoryStream())
			{
				PBUpdateTutorialResp.Serialize(ms, this);
				// MemoryStream.ToArray still returns the written bytes after Close, so closing
				// first loses nothing.
				ms.Close();
				return ms.ToArray();
			}
		}

		public override object Deserializer(byte[] i_Buffer)
		{
			// Decodes into this object itself and returns it, overwriting each field the buffer
			// contains.
			return PBUpdateTutorialResp.Deserialize(i_Buffer, this);
		}

		public override string GetDesc()
		{
			// Only status appears; CurrentStatus is left out of the description.
			return "Status: " + status;
		}
  	}
	
}

#endregion
