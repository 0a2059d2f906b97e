/*
 * Holds one status result and encodes it as protocol buffer field 1 with varint wire type, which
 * gives key byte 8. Decoding runs in one of two loops. One reads keys until the stream ends; the
 * other stops exactly at a byte limit, and the length-prefixed readers take that limit from a
 * varint they read first. Unknown fields are skipped by wire type, and a field number of 0 throws.
 * Serialize writes the key and the status number, and the PBBase overrides wrap these static
 * methods and tag the message with its command number.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{	
	[global::System.Serializable]
	public class PBPaymentStartResp : PBBase
	{
		/// <summary>
		/// Only these numbers travel on the wire. A decoded number outside 0 to 3 is still cast
		/// into the enum without any error.
		/// </summary>
		public enum Status
		{
			SUCCESS = 0,
			ALREADY = 1,
			FAILURE = 2,
			INVALID = 3
		}

		
		/// <summary>
		/// Deserialize the instance from the stream.
		/// </summary>
		public static PBPaymentStartResp Deserialize(Stream stream)
		{
// Starts from a new object, so status stays SUCCESS (0) when the message has no field 1.
PBPaymentStartResp instance = new PBPaymentStartResp();
			Deserialize(stream, instance);
			return instance;
			
		}
		
		public static PBPaymentStartResp DeserializeLengthDelimited(Stream stream)
        {
			PBPaymentStartResp instance = new PBPaymentStartResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBPaymentStartResp DeserializeLength(Stream stream, int length)
        {
			PBPaymentStartResp instance = new PBPaymentStartResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBPaymentStartResp Deserialize(byte[] buffer)
        {
			PBPaymentStartResp instance = new PBPaymentStartResp();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
/// <summary>
/// Fills the given object, so its existing status stays when the buffer does not carry field 1.
/// </summary>
public static PBPaymentStartResp Deserialize(byte[] buffer, PBPaymentStartResp instance)
        {
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static PBPaymentStartResp Deserialize(Stream stream, PBPaymentStartResp instance)
		{
while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					
					case 8:
						
						// Reads a varint and casts it. Example: a value of 2 becomes FAILURE, and
						// a repeated field leaves the last value.
						instance.status = (PBPaymentStartResp.Status)ProtocolParser.ReadUInt64(stream);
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
public static PBPaymentStartResp DeserializeLengthDelimited(Stream stream, PBPaymentStartResp instance)
        {
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		public static PBPaymentStartResp DeserializeLength(Stream stream, int length, PBPaymentStartResp instance)
		{
			// Relies on a seekable stream. Reaching the limit exactly ends the loop, while
			// overshooting it throws.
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
				// Inside a declared length, an early end of stream is an error, not a normal stop.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					
					case 8:
						
						instance.status = (PBPaymentStartResp.Status)ProtocolParser.ReadUInt64(stream);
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
		
		public static void Serialize(Stream stream, PBPaymentStartResp instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			// Writes the field even for SUCCESS, so the default encodes as 08 00 instead of an
			// empty message.
			stream.WriteByte(0x08);
            // Example: ALREADY encodes as 08 01.
            ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            ProtocolParser.Stack.Push(msField);
		}
public static byte[] SerializeToBytes(PBPaymentStartResp instance)
        {
            using (var ms = new MemoryStream())
            {
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBPaymentStartResp instance)
        {
			byte[] buffer = SerializeToBytes(instance);
			// The varint length prefix comes first. For ALREADY that gives 02 08 01.
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
		
		
		public PBPaymentStartResp.Status status { get; set; }
		
		
		
        public override uint CmdNo
        {
            get { return (uint)CommandNo.COMMAND_NO; }
        }

        public override byte[] Serializer()
        {
            using (MemoryStream serializerStream = new MemoryStream())
            {
                PBPaymentStartResp.Serialize(serializerStream, this);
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
            // Formats the enum by name, for example "Status: FAILURE". A number with no name
            // prints as digits.
            return new System.Text.StringBuilder().Append("" + "Status: " + status).Append("\n").ToString();
        }

		public enum CommandNo
        {
            COMMAND_NO = 140011
        }

    }


}
