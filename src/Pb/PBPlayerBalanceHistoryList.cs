/*
 * Defines a message with no fields. Decoding reads the whole input and discards every field, and
 * encoding produces no bytes. The class mainly exposes command number 100700 through CmdNo so
 * PBBase callers can route it. The static readers follow the usual pattern: a read-to-end loop,
 * and a bounded loop driven by a length or a length prefix. The instance overrides wrap them for
 * callers that work with byte arrays.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{	
	[global::System.Serializable]
	public class PBPlayerBalanceHistoryList : PBBase
	{
		
		/// <summary>
		/// Deserialize the instance from the stream.
		/// </summary> 
		public static PBPlayerBalanceHistoryList Deserialize(Stream stream)
		{
// Returns a new object that carries no data, whatever the stream contained.
PBPlayerBalanceHistoryList instance = new PBPlayerBalanceHistoryList();
			Deserialize(stream, instance);
			return instance;			
		}
		
		public static PBPlayerBalanceHistoryList DeserializeLengthDelimited(Stream stream)
        {
			PBPlayerBalanceHistoryList instance = new PBPlayerBalanceHistoryList();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static PBPlayerBalanceHistoryList DeserializeLength(Stream stream, int length)
        {
			PBPlayerBalanceHistoryList instance = new PBPlayerBalanceHistoryList();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static PBPlayerBalanceHistoryList Deserialize(byte[] buffer)
        {
			PBPlayerBalanceHistoryList instance = new PBPlayerBalanceHistoryList();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
public static PBPlayerBalanceHistoryList Deserialize(byte[] buffer, PBPlayerBalanceHistoryList instance)
        {
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static PBPlayerBalanceHistoryList Deserialize(Stream stream, PBPlayerBalanceHistoryList instance)
		{
// With no known fields, every key goes to the default branch and is skipped, or rejected if its
// field number is 0.
while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					
						
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							default:
								// Uses the wire type to skip the field's payload, so the loop
								// stays aligned on the next key.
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
public static PBPlayerBalanceHistoryList DeserializeLengthDelimited(Stream stream, PBPlayerBalanceHistoryList instance)
        {
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		public static PBPlayerBalanceHistoryList DeserializeLength(Stream stream, int length, PBPlayerBalanceHistoryList instance)
		{
			// Reads Position, so the stream must be seekable. Example: position 10 with length 3
			// stops at 13, and a skip that lands past 13 throws.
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
				// Running out of bytes before the limit is treated as an error.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					
						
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
		
		/// <summary>
		/// Writes nothing to the stream, so SerializeToBytes returns an empty array.
		/// </summary>
		public static void Serialize(Stream stream, PBPlayerBalanceHistoryList instance)
		{
			var msField = ProtocolParser.Stack.Pop();
            ProtocolParser.Stack.Push(msField);
		}
public static byte[] SerializeToBytes(PBPlayerBalanceHistoryList instance)
        {
            using (var ms = new MemoryStream())
            {
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PBPlayerBalanceHistoryList instance)
        {
			byte[] buffer = SerializeToBytes(instance);
			// An empty message is sent as a single 00 length byte and no payload.
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		
		
		
        public override uint CmdNo
        {
            get { return (uint)CommandNo.COMMAND_NO; }
        }

        public override byte[] Serializer()
        {
            using (MemoryStream serializerStream = new MemoryStream())
            {
                PBPlayerBalanceHistoryList.Serialize(serializerStream, this);
                serializerStream.Close();
                return serializerStream.ToArray();
            }
        }
        /// <summary>
        /// Returns this same object unchanged, but first reads the whole buffer, so a bad key can
        /// still throw.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return Deserialize(i_Buffer, this);
        }

		public enum CommandNo
        {
            COMMAND_NO = 100700
        }

    }
}
