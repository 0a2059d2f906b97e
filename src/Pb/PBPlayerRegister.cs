/*
 * Carries a player name to register, encoding it as protocol buffer field 1 and decoding it back.
 * The static readers share one loop and differ only in where a message ends. Deserialize stops at
 * end of stream, DeserializeLengthDelimited first reads a varint byte count, and DeserializeLength
 * takes the count from the caller. Serialize writes the single field, and the PBBase overrides
 * send CmdNo, Serializer and Deserializer through these same methods.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Pb
{
	[System.Serializable]
	public class PBPlayerRegister : PBBase
	{
		
		public enum CommandNo
		{
			/// <summary>
			/// The value CmdNo returns.
			/// </summary>
			COMMAND_NO = 10110
		}
		
		/// <summary>
		/// 席プレイヤー名
		/// </summary>
		public string Name { get; set; }
		
		public PBPlayerRegister()
		{
		}
		
		public static PBPlayerRegister Deserialize(Stream stream)
		{
			PBPlayerRegister instance = new PBPlayerRegister();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static PBPlayerRegister DeserializeLengthDelimited(Stream stream)
		{
			PBPlayerRegister instance = new PBPlayerRegister();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBPlayerRegister DeserializeLength(Stream stream, int length)
		{
			PBPlayerRegister instance = new PBPlayerRegister();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBPlayerRegister Deserialize(byte[] buffer)
		{
			PBPlayerRegister instance = new PBPlayerRegister();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static PBPlayerRegister Deserialize(byte[] buffer, PBPlayerRegister instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads until ReadByte returns -1, so the rest of the stream is taken as one message and
		/// an empty stream leaves the instance unchanged. If Name appears twice, the last one wins.
		/// </summary>
		public static PBPlayerRegister Deserialize(Stream stream, PBPlayerRegister instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
                    // Key byte 10 is field 1 with wire type 2 (1 << 3 | 2), a length-prefixed
                    // string; the name "AB" arrives as 10, 2, 0x41, 0x42.
                    case 10:
                        instance.Name = ProtocolParser.ReadString(stream);
                        continue;
					default:
					{
						// Any other key is rebuilt from this first byte plus any further varint
						// bytes. Field 0 never occurs in valid data, and other fields are skipped
						// by their wire type.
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
		
		public static PBPlayerRegister DeserializeLengthDelimited(Stream stream, PBPlayerRegister instance)
		{
			// The message's byte count comes first as a varint, and the end is tracked as an
			// absolute stream Position, so the stream must report its position.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Stopping exactly at limit ends the message; being past it means the last field
				// crossed the declared length.
				if (stream.Position >= limit)
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				
				int keyByte = stream.ReadByte();
				// Here running out of bytes before limit is an error, because the prefix promised
				// more.
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
                    case 10:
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
		
		public static PBPlayerRegister DeserializeLength(Stream stream, int length, PBPlayerRegister instance)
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
                    case 10:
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
		
		
        public static void Serialize(Stream stream, PBPlayerRegister instance)
        {
            // The value taken from the shared ProtocolParser.Stack is pushed back before a normal
            // return.
            var msTag1 = ProtocolParser.Stack.Pop();
            // Name is required, so null throws rather than producing a message without field 1; an
            // empty string is allowed and encodes as 10, 0.
            if (instance.Name == null)
            {
                throw new ArgumentNullException("Name", "Required by proto specification.");
            }

            stream.WriteByte(10);
            // The name goes out as UTF-8 bytes with their length in front, the form ReadString
            // decodes.
            ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Name));
            ProtocolParser.Stack.Push(msTag1);
        }
        public static byte[] SerializeToBytes(PBPlayerRegister instance)
        {
            using (var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, PBPlayerRegister instance)
        {
            // The body is serialized into an array first so its length can be written ahead of it.
            byte[] data = PBPlayerRegister.SerializeToBytes(instance);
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
            // Fills this object and returns it; Name keeps its current value when the buffer has
            // no field 1.
            return PBPlayerRegister.Deserialize(i_Buffer, this);
        }


	    public override string GetDesc()
	    {
		    var s = new StringBuilder();
			 s.Append("Name: " + Name).Append("\n");
		    return s.ToString();
	    } 
	}
	
}
