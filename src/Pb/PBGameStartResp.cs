/*
 * Holds a game-start response (a status code, a player id, Name and Uiid) and converts it to and
 * from protocol buffer wire format through ProtocolParser, with CmdNo reporting 10001. Three
 * stream readers share one field switch and differ only in where they stop: at the end of the
 * stream, at a varint length prefix, or at a caller-given length. The byte-array overloads wrap
 * the buffer in a MemoryStream and read to its end. Serializer and Deserializer route the PBBase
 * instance calls to the static Serialize and Deserialize(byte[], instance).
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
namespace Pb
{
	[global::System.Serializable]
	public class PBGameStartResp : PBBase
	{
		public PBGameStartResp() {}
		
		public PBGameStartResp.Status status { get; set; }
		public long PlayerId { get; set; }
		
		public string Name { get; set; }
		
		public string Uiid { get; set; }
		
		/// <summary>
		/// Sent as a varint; the reader's cast accepts any number, so an unlisted code is kept as a
		/// bare enum value rather than rejected.
		/// </summary>
		public enum Status
		{
					NORMAL = 0,
			UNREGISTERED = 1,
		}
	
		public enum CommandNo
		{
			COMMAND_NO = 10001,
		}
		
		public override uint CmdNo 
		{
			get
			{
				return (uint)CommandNo.COMMAND_NO;
			}
		}
		public static PBGameStartResp Deserialize(Stream stream)
		{
			PBGameStartResp instance = new PBGameStartResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBGameStartResp DeserializeLengthDelimited(Stream stream)
		{
			PBGameStartResp instance = new PBGameStartResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBGameStartResp DeserializeLength(Stream stream, int length)
		{
			PBGameStartResp instance = new PBGameStartResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBGameStartResp Deserialize(byte[] buffer)
		{
			PBGameStartResp instance = new PBGameStartResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBGameStartResp Deserialize(byte[] buffer, PBGameStartResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads keys until ReadByte returns -1, so the end of the stream marks the end of the
		/// message; a field seen twice keeps its last value, and absent fields keep whatever the
		/// instance already held.
		/// </summary>
		public static PBGameStartResp Deserialize(Stream stream, PBGameStartResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
				
					// Each case matches a one-byte key, (field << 3) | wire type: 8 is field 1
					// varint, 16 is field 2 varint, 26 and 34 are fields 3 and 4 as
					// length-delimited strings.
					case 8:
					{
						instance.status = (PBGameStartResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16:
					{
						// A negative id arrives as the ten-byte varint of its two's-complement
						// bits, and the cast back to long restores the sign.
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 26:
					{
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					}
					case 34:
					{
						instance.Uiid = ProtocolParser.ReadString(stream);
						continue;
					}
				}
				
				// Any other key, including a multi-byte one, is decoded fully and its value
				// skipped by wire type; field number 0 is never valid and aborts the read.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static PBGameStartResp DeserializeLengthDelimited(Stream stream, PBGameStartResp instance)
		{
			// The prefix counts payload bytes, and adding Position turns it into an absolute end
			// offset: a prefix of 5 that leaves Position at 1 gives an end of 6.
			long length = ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
				
					case 8:
					{
						instance.status = (PBGameStartResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16:
					{
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 26:
					{
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					}
					case 34:
					{
						instance.Uiid = ProtocolParser.ReadString(stream);
						continue;
					}
				}
			
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			// A field whose value runs across the end offset leaves Position beyond it, and that
			// is reported here instead of being accepted.
			if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public static PBGameStartResp DeserializeLength(Stream stream, int length, PBGameStartResp instance)
		{
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
				
					case 8:
					{
						instance.status = (PBGameStartResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16:
					{
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 26:
					{
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					}
					case 34:
					{
						instance.Uiid = ProtocolParser.ReadString(stream);
						continue;
					}
				}
			
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		public static void Serialize(Stream stream, PBGameStartResp instance)
		{
			// The stream taken from ProtocolParser.Stack is pushed back at the end.
			var msField = ProtocolParser.Stack.Pop();
			// status and PlayerId are written every time, even when zero, so the output starts
			// with keys 8 and 16; Name and Uiid are dropped when null, while an empty string is
			// still written as its key plus a zero length.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
			if(instance.Name != null)
			{
				stream.WriteByte(26);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Name));
			}
			if(instance.Uiid != null)
			{
				stream.WriteByte(34);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Uiid));
			}
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(PBGameStartResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// The payload is built in a separate array first because its length prefix must come
		/// before it.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PBGameStartResp instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
		public override byte[] Serializer()
		{
			using(var Ms = new MemoryStream())
			{
				Serialize(Ms, this);
				Ms.Close();
				return Ms.ToArray();
			}
		}
		public override object Deserializer(byte[] i_Buffer)
		{
			// Fills this object in place and returns it, so fields missing from the buffer keep
			// their earlier values.
			return Deserialize(i_Buffer, this);
		}
		
		/// <summary>
		/// Yields text such as "Status: NORMAL PlayerID: 42 Name: Ann" and a newline; a null Name
		/// prints as nothing after its label.
		/// </summary>
		public override string GetDesc()
		{
			var strBuilder = new StringBuilder();
			strBuilder.Append("Status: " + status);
			strBuilder.Append(" PlayerID: " + PlayerId);
			strBuilder.Append(" Name: " + Name + "\n");
			return strBuilder.ToString();
		}
		
	}
	
}
