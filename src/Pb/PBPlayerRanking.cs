/*
 * Message type with no fields of its own, identified by command number 51801. Serialize emits no
 * bytes, and every Deserialize variant reads tags only to skip them. The instance Serializer and
 * Deserializer overrides from PBBase route through the static methods. The stream, length-prefixed
 * and caller-length readers differ only in how they find the end of the data.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Pb
{
	[System.Serializable]
	public class PBPlayerRanking : PBBase
	{
		public PBPlayerRanking()
		{
		}
		#region Implement of PBBase
		public override UInt32 CmdNo
		{
		// Matches CommandNo.COMMAND_NO below.
		get { return 51801; }
		}
		#endregion

		#region Implement of ISilentOrbitProto
		public override byte[] Serializer()
		{
			using (MemoryStream m = new MemoryStream())
			{
				PBPlayerRanking.Serialize(m, this);
				// ToArray still works on a closed MemoryStream, so the result is the written
				// bytes, which here is always an empty array.
				m.Close();
				return m.ToArray();
			}
		}
		public override object Deserializer(byte[] i_Buffer)
		{
			// Fills this object. Since there are no fields, it only walks the tags and returns
			// this.
			return Deserialize(i_Buffer, this);
		}
		#endregion
		
		public static PBPlayerRanking Deserialize(Stream stream)
		{
			PBPlayerRanking instance = new PBPlayerRanking();
			PBPlayerRanking.Deserialize(stream, instance);
			return instance;
		}
		
		public static PBPlayerRanking DeserializeLengthDelimited(Stream stream)
		{
			PBPlayerRanking instance = new PBPlayerRanking();
			PBPlayerRanking.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBPlayerRanking DeserializeLength(Stream stream, int length)
		{
			PBPlayerRanking instance = new PBPlayerRanking();
			PBPlayerRanking.DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBPlayerRanking Deserialize(byte[] buffer)
		{
			PBPlayerRanking instance = new PBPlayerRanking();
			using (MemoryStream ms = new MemoryStream(buffer))
				PBPlayerRanking.Deserialize(ms, instance);
			return instance;
		}
		
		public static PBPlayerRanking Deserialize(byte[] buffer, PBPlayerRanking instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				PBPlayerRanking.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// With no known fields, every tag goes to the default branch, and an empty buffer returns
		/// at once.
		/// </summary>
		public static PBPlayerRanking Deserialize(Stream stream, PBPlayerRanking instance)
		{
			while (true)
			{
				int i = stream.ReadByte();
				switch(i)
				{
					case -1:
						return instance;
					default:
						// Field 0 is rejected as invalid data; any other field is skipped
						// according to its wire type.
						Key key = ProtocolParser.ReadKey((byte)i, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}

		public static PBPlayerRanking DeserializeLengthDelimited(Stream stream, PBPlayerRanking instance)
		{
			// limit is the absolute offset where the message ends: the varint prefix plus the
			// Position after reading it. For example, a prefix of 0 ends the message right there.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// An exact hit ends the read; overshooting means a skipped field ran past the
				// declared length.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int i = stream.ReadByte();
				switch(i)
				{
					case -1:
						throw new System.IO.EndOfStreamException();
					default:
						Key key = ProtocolParser.ReadKey((byte)i, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		
		public static PBPlayerRanking DeserializeLength(Stream stream, int length, PBPlayerRanking instance)
		{
			// The caller supplies the length instead of a prefix; a length of 0 returns
			// immediately without reading.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int i = stream.ReadByte();
				switch(i)
				{
					case -1:
						throw new System.IO.EndOfStreamException();
					default:
						Key key = ProtocolParser.ReadKey((byte)i, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}

		/// <summary>
		/// Takes and returns a pooled scratch stream but writes nothing to stream, so the
		/// serialized form is zero bytes.
		/// </summary>
		public static void Serialize(Stream stream, PBPlayerRanking instance)
		{
			MemoryStream MsSerializeStack = ProtocolParser.Stack.Pop();
			
			ProtocolParser.Stack.Push(MsSerializeStack);
		}
		
		public static byte[] SerializeToBytes(PBPlayerRanking instance)
		{
			using (var ms = new MemoryStream())
			{
				PBPlayerRanking.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Writes only the length prefix 0, a single byte 00, since the body is empty.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBPlayerRanking instance)
		{
			byte[] buffer = PBPlayerRanking.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			stream.Write(buffer , 0, buffer.Length);
		}
		
		public enum CommandNo
		{
			COMMAND_NO = 51801
		}
	}

	
}
