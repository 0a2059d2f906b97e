/*
 * Carries a single Status value as a protobuf message under command number 100611, using the
 * SilentOrbit parser. Readers match key byte 8 to set status and skip every other field, either
 * until the stream ends or until a given byte length is used up. Serialize always writes the
 * status field. The PBBase overrides Serializer, Deserializer and CmdNo wrap the static methods
 * for code that works through the base type.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBNameChangeResp : PBBase {
    
    public PBNameChangeResp() {}
    
    /// <summary>
    /// Defaults to 0, which matches no named Status member; Serialize still writes it, as varint 0.
    /// </summary>
    private PBNameChangeResp.Status _status;
    public PBNameChangeResp.Status status {
      get {return _status;}
      set {_status = value;}
    }

    #region Protocol Buffers
    public static PBNameChangeResp Deserialize(global::System.IO.Stream stream)
    {
      PBNameChangeResp instance = new PBNameChangeResp();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBNameChangeResp DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
			PBNameChangeResp instance = new PBNameChangeResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
    }

		public static PBNameChangeResp DeserializeLength(global::System.IO.Stream stream, int length)
		{
			PBNameChangeResp instance = new PBNameChangeResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBNameChangeResp Deserialize(byte[] buffer)
		{
			PBNameChangeResp instance = new PBNameChangeResp();
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static PBNameChangeResp Deserialize(byte[] buffer, PBNameChangeResp instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}
    
    /// <summary>
    /// With no length limit, the message must occupy the rest of the stream; an empty stream leaves
    /// status as it was.
    /// </summary>
    public static PBNameChangeResp Deserialize(global::System.IO.Stream stream, PBNameChangeResp instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        {
          break;
        }



        // 8 is the key for field 1 with wire type 0 (1 << 3 | 0), a varint.
        if (keyByte == 8)
        {
          // The varint is cast to Status without a range check, so a value such as 9 is stored as
          // an unnamed enum value.
          instance.status = (Pb.PBNameChangeResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          continue;
        }
        else
        {
          // A multi-byte key is finished by ReadKey from the byte already taken, and SkipKey then
          // consumes the unknown field's value by its wire type.
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0)
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
        }
      }
      
      return instance;
    }

		public static PBNameChangeResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBNameChangeResp instance)
		{
			// Reads the varint byte count that precedes the body and hands it to the bounded loop.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}

		public static PBNameChangeResp DeserializeLength(global::System.IO.Stream stream, int length, PBNameChangeResp instance)
		{
			// endPosition marks where this message ends inside a larger stream. Reaching it
			// exactly ends the loop, overshooting it inside a skipped field throws, and running
			// out of stream first throws EndOfStreamException.
			long endPosition = stream.Position + length;
			while (true)
			{
				if (stream.Position >= endPosition)
				{
					if (stream.Position == endPosition)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();


				if (keyByte == 8)
				{
					instance.status = (Pb.PBNameChangeResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					continue;
				}
				else
				{
					SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field;
					if (field == 0)
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}
			
			return instance;
		}
		
    public static void Serialize(global::System.IO.Stream stream, PBNameChangeResp instance)
    {
      // Balances a Pop here with the Push after the field is written, leaving the parser's shared
      // Stack as it was.
      var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // The field is written unconditionally as key 0x08 and then the varint, so SUCCESS (1)
      // encodes as 08 01.
      stream.WriteByte(0x08);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(PBNameChangeResp instance)
    {
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}		
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBNameChangeResp instance)
    {
			// Serializing to a separate buffer first gives the length that must precede the body;
			// a 2-byte body gets the prefix 0x02.
			byte[] buffer = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    public enum CommandNo
    {
      COMMAND_NO = 100611,
    }

    /// <summary>
    /// The numbers here differ from PBNameDoubleCheckResp.Status, where 3 is ERROR_NAME_LENGTH_OVER
    /// rather than a gold shortage, so the two enums cannot be converted by number.
    /// </summary>
    public enum Status
    {
      SUCCESS = 1,
      OVERLAP = 2,
      ERROR_DONT_HAVE_ENOUGH_GOLD = 3,
      ERROR_NAME_LENGTH_OVER = 4,
      ERROR_NG_WORD_MATCH = 5,
      FAILURE = 6,
    }
    
    /// <summary>
    /// Returns 100611, the number that tells code holding a PBBase which message this is.
    /// </summary>
    public override uint CmdNo
    {
      get {
        return (uint)CommandNo.COMMAND_NO;
      }
    }

    public override byte[] Serializer() {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, this);
        // ToArray on a MemoryStream still works after Close, which is why the bytes can be taken
        // last.
        ms.Close();
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Decodes the buffer into this same object; status keeps its old value if the buffer has no
    /// field 1.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return PBNameChangeResp.Deserialize(i_Buffer, this);
    }
  }
  
}
