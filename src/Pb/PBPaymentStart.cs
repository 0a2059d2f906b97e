/*
 * Holds one receipt string and converts it to and from protocol buffer bytes, with the receipt as
 * field 1 and wire type 2, which gives key byte 10. The static Deserialize overloads lead into one
 * of two loops. One reads keys until the stream ends; the other stops at a byte limit, which the
 * length-prefixed readers work out after reading a varint length. Serialization writes the key and
 * then the length-prefixed UTF-8 text. The instance overrides wrap these static methods so PBBase
 * callers can encode, decode and tag the message by command number.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{	
	[global::System.Serializable]
	public class PBPaymentStart : PBBase
	{
		
		/// <summary>
		/// Deserialize the instance from the stream.
		/// </summary>
		public static PBPaymentStart Deserialize(Stream stream)
		{
// Starts from a new object, so Receipt stays null when the stream carries no field 1.
PBPaymentStart instance = new PBPaymentStart();
			Deserialize(stream, instance);
			return instance;
			
		}
		
		public static PBPaymentStart DeserializeLengthDelimited(Stream stream)
        {
			PBPaymentStart instance = new PBPaymentStart();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBPaymentStart DeserializeLength(Stream stream, int length)
        {
			PBPaymentStart instance = new PBPaymentStart();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBPaymentStart Deserialize(byte[] buffer)
        {
			PBPaymentStart instance = new PBPaymentStart();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
/// <summary>
/// Fills the caller's object instead of a new one, so a field missing from the buffer keeps its
/// earlier value.
/// </summary>
public static PBPaymentStart Deserialize(byte[] buffer, PBPaymentStart instance)
        {
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static PBPaymentStart Deserialize(Stream stream, PBPaymentStart instance)
		{
// Reads until ReadByte returns -1, so every byte up to the end of the stream counts as part of
// this message. If field 1 appears twice, the last value wins.
while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					
					case 10:
						
						instance.Receipt = ProtocolParser.ReadString(stream);
						continue;
					
						
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							default:
								// Skips an unknown field according to its wire type, so a message
								// with extra fields still decodes.
								SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
								break;
							case 0:
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						continue;
				}
			}

			return instance;
		}
public static PBPaymentStart DeserializeLengthDelimited(Stream stream, PBPaymentStart instance)
        {
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		public static PBPaymentStart DeserializeLength(Stream stream, int length, PBPaymentStart instance)
		{
			// Needs a seekable stream because it reads Position. Example: at position 5 with
			// length 4 the loop stops at 9, and a field that runs past 9 throws.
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
					
					case 10:
						
						instance.Receipt = ProtocolParser.ReadString(stream);
						continue;
					
						
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							default:
								SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
								break;
							case 0:
								throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						continue;
				}
			}

			return instance;
		}
		
		public static void Serialize(Stream stream, PBPaymentStart instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			// A null receipt cannot be encoded. An empty string is written as 0x0a followed by a
			// zero length.
			if (instance.Receipt == null)
				throw new System.ArgumentNullException("Receipt", "Required by proto specification.");
			stream.WriteByte(0x0a);
            // Example: "ab" becomes 0A 02 61 62.
            ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Receipt));
            ProtocolParser.Stack.Push(msField);
		}
public static byte[] SerializeToBytes(PBPaymentStart instance)
        {
            using (var ms = new MemoryStream())
            {
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBPaymentStart instance)
        {
			byte[] buffer = SerializeToBytes(instance);
			// Prefixes the byte count so DeserializeLengthDelimited knows where the message ends.
			// For "ab" it writes 04 before the four bytes.
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
		
		
		public string Receipt { get; set; }
		
		
		
        public override uint CmdNo
        {
            get { return (uint)CommandNo.COMMAND_NO; }
        }

        public override byte[] Serializer()
        {
            using (MemoryStream serializerStream = new MemoryStream())
            {
                PBPaymentStart.Serialize(serializerStream, this);
                serializerStream.Close();
                return serializerStream.ToArray();
            }
        }
        public override object Deserializer(byte[] i_Buffer)
        {
            return Deserialize(i_Buffer, this);
        }
        public override string GetDesc()
        {
            // A null Receipt concatenates as empty text, giving "Receipt: " and a newline.
            return new System.Text.StringBuilder().Append("" + "Receipt: " + Receipt).Append("\n").ToString();
        }

		public enum CommandNo
        {
            COMMAND_NO = 140010
        }

    }


}
