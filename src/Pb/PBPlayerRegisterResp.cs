/*
 * Holds the result of a player registration, a status code, an assigned player ID and the name,
 * and moves it to and from protocol buffer bytes as fields 1, 2 and 3. The readers differ only in
 * where a message ends: end of stream, a varint length prefix, or a length given by the caller.
 * Each reader dispatches on the key byte and skips unknown fields. Serialize always writes the
 * status and ID and adds the name only when it is set, and the PBBase overrides route CmdNo,
 * Serializer and Deserializer to these static methods.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Pb
{
	[System.Serializable]
	public class PBPlayerRegisterResp : PBBase
	{
		/// <summary>
		/// Sent as field 1. A number outside these four is still cast into the enum on reading,
		/// because C# enum casts do not check the value.
		/// </summary>
		public enum Status
		{
			SUCCESS             = 0,///成功
			FAILURE             = 1,///登録失敗
			ERROR_NG_WORD       = 2,///プレイヤー名に禁則文字が含まれる
			ERROR_NAME_DUPLICATE = 3,///プレイヤー名がDBですでに登録されている
		}
		
		public enum CommandNo
		{
			COMMAND_NO = 10111
		}
		
		/// <summary>
		/// Defaults to SUCCESS (0) when field 1 is absent, because a new instance starts with the
		/// zero value.
		/// </summary>
		public PBPlayerRegisterResp.Status status { get; set; }
		
		/// <summary>
		/// 席プレイヤーID
		/// </summary>
		public Int64 PlayerId { get; set; }
		
		/// <summary>
		/// 席プレイヤー名
		/// </summary>
		public string Name { get; set; }
		
		public PBPlayerRegisterResp()
		{
		}
		
		public static PBPlayerRegisterResp Deserialize(Stream stream)
		{
			PBPlayerRegisterResp instance = new PBPlayerRegisterResp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBPlayerRegisterResp DeserializeLengthDelimited(Stream stream)
		{
			PBPlayerRegisterResp instance = new PBPlayerRegisterResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBPlayerRegisterResp DeserializeLength(Stream stream, int length)
		{
			PBPlayerRegisterResp instance = new PBPlayerRegisterResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBPlayerRegisterResp Deserialize(byte[] buffer)
		{
			PBPlayerRegisterResp instance = new PBPlayerRegisterResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBPlayerRegisterResp Deserialize(byte[] buffer, PBPlayerRegisterResp instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Key bytes 8, 16 and 26 are fields 1 and 2 as varints and field 3 as a length-prefixed
		/// string (field &lt;&lt; 3 | wire type). Missing fields keep their current values, and a
		/// repeated field is overwritten by its last occurrence.
		/// </summary>
		public static PBPlayerRegisterResp Deserialize(Stream stream, PBPlayerRegisterResp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					case 8:
						instance.status = (PBPlayerRegisterResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// The varint is read as unsigned and cast back, so a negative ID written
						// as its 64-bit two's-complement pattern comes back as the same value.
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					default:
					{
						var key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
			}
			
			return instance;
		}
		
		public static PBPlayerRegisterResp DeserializeLengthDelimited(Stream stream, PBPlayerRegisterResp instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Ending exactly at the limit finishes the message; being past it means a field
				// crossed the declared length, and that is reported as an error.
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				
				int keyByte = stream.ReadByte();
				// Running out of bytes before the limit is an error here, unlike the plain reader,
				// where end of stream simply ends the message.
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.status = (PBPlayerRegisterResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					default:
					{
						var key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
			}
			
			return instance;
		}
		
		public static PBPlayerRegisterResp DeserializeLength(Stream stream, int length, PBPlayerRegisterResp instance)
		{
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.status = (PBPlayerRegisterResp.Status)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.Name = ProtocolParser.ReadString(stream);
						continue;
					default:
					{
						var key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
				}
			}
			
			return instance;
		}
		
		
		public static void Serialize(Stream stream, PBPlayerRegisterResp instance)
		{
			var msTag1 = ProtocolParser.Stack.Pop();
			// Status and PlayerId are written even when zero, so status FAILURE, ID 5 and a null
			// name give exactly the bytes 8, 1, 16, 5.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
			
			// Only the name is optional. Leaving it null omits field 3, and a reader then keeps
			// whatever Name it already had.
			if(instance.Name != null)
			{
				stream.WriteByte(26);
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Name));
			}
			ProtocolParser.Stack.Push(msTag1);
		}
		
		public static byte[] SerializeToBytes(PBPlayerRegisterResp instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBPlayerRegisterResp instance)
		{
			// The body is built first so its byte count can be written as the varint prefix ahead
			// of it.
			byte[] data = PBPlayerRegisterResp.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
        public override uint CmdNo
        {
			get{
                return (uint)CommandNo.COMMAND_NO; 
			}
        }
        public override byte[] Serializer()
        {
            using (var ms = new MemoryStream())
            {
                Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        public override object Deserializer(byte[] i_Buffer)
        {
            // Decodes into this object and returns it, so fields absent from the buffer keep their
            // previous values.
            return PBPlayerRegisterResp.Deserialize(i_Buffer, this);
        }


	    public override string GetDesc()
	    {
		    var s = new StringBuilder();
			// Status prints by enum name, for example "Status: FAILURE PlayerID: 5 Name: " and a
			// newline when Name is null.
			s.Append("Status: " + status).Append(" PlayerID: " + PlayerId).Append(" Name: " + Name).Append("\n");
		    return s.ToString();
	    } 
	}
	
}
