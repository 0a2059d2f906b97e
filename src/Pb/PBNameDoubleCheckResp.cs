/*
 * Carries a single Status value as a protobuf message under command number 100511, read and
 * written by the SilentOrbit parser. Each reader sets status from key byte 8 and skips other
 * fields. The stream reader runs to the end of the stream, and the length-bounded reader runs to a
 * computed end position. Serialize always writes the status, and the PBBase overrides expose these
 * static methods through the base type.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBNameDoubleCheckResp : PBBase {
    
    public PBNameDoubleCheckResp() {}
    
    /// <summary>
    /// Starts at 0, which is not one of the named Status members, and Serialize writes 0 unchanged
    /// if nothing set it.
    /// </summary>
    private PBNameDoubleCheckResp.Status _status;
    public PBNameDoubleCheckResp.Status status {
      get {return _status;}
      set {_status = value;}
    }

    #region Protocol Buffers
    public static PBNameDoubleCheckResp Deserialize(global::System.IO.Stream stream)
    {
      PBNameDoubleCheckResp instance = new PBNameDoubleCheckResp();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBNameDoubleCheckResp DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
			PBNameDoubleCheckResp instance = new PBNameDoubleCheckResp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
    }

		public static PBNameDoubleCheckResp DeserializeLength(global::System.IO.Stream stream, int length)
		{
			PBNameDoubleCheckResp instance = new PBNameDoubleCheckResp();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBNameDoubleCheckResp Deserialize(byte[] buffer)
		{
			PBNameDoubleCheckResp instance = new PBNameDoubleCheckResp();
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static PBNameDoubleCheckResp Deserialize(byte[] buffer, PBNameDoubleCheckResp instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}
    
    /// <summary>
    /// Loops until ReadByte returns -1; an empty stream returns the instance untouched.
    /// </summary>
    public static PBNameDoubleCheckResp Deserialize(global::System.IO.Stream stream, PBNameDoubleCheckResp instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        {
          break;
        }



        // Key 8 is field 1 with wire type 0 (1 << 3 | 0), a varint.
        if (keyByte == 8)
        {
          // Any varint is accepted and cast, so a value like 7 is stored as an unnamed Status
          // value instead of failing.
          instance.status = (Pb.PBNameDoubleCheckResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          continue;
        }
        else
        {
          // Keys other than 8 are decoded fully by ReadKey, starting from the byte already read,
          // and SkipKey then skips their values.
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

		public static PBNameDoubleCheckResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBNameDoubleCheckResp instance)
		{
			// Reads the varint byte count written by SerializeLengthDelimited and passes it to the
			// bounded reader.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}

		public static PBNameDoubleCheckResp DeserializeLength(global::System.IO.Stream stream, int length, PBNameDoubleCheckResp instance)
		{
			// The bound lets this message sit inside a longer stream. Landing exactly on
			// endPosition stops the loop, passing it throws, and an early end of stream throws
			// EndOfStreamException.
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
					instance.status = (Pb.PBNameDoubleCheckResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
		
    public static void Serialize(global::System.IO.Stream stream, PBNameDoubleCheckResp instance)
    {
      // Pop and Push here keep the parser's shared Stack at the same count.
      var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Key 0x08 and then the status as a varint, so OVERLAP (2) encodes as 08 02; the field is
      // written even when status is 0.
      stream.WriteByte(0x08);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(PBNameDoubleCheckResp instance)
    {
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}		
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBNameDoubleCheckResp instance)
    {
			// Writes the byte count of the buffered body as a varint and then the body; a 2-byte
			// body becomes 02 followed by those bytes.
			byte[] buffer = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    public enum CommandNo
    {
      COMMAND_NO = 100511,
    }

    /// <summary>
    /// These numbers differ from PBNameChangeResp.Status, where 3 is a gold shortage and 4 is a
    /// length error, so the two enums cannot be converted by number.
    /// </summary>
    public enum Status
    {
      SUCCESS = 1,
      OVERLAP = 2,
      ERROR_NAME_LENGTH_OVER = 3,
      ERROR_NG_WORD_MATCH = 4,
    }
    
    /// <summary>
    /// Returns 100511 for code that tells messages apart through PBBase.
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
        // MemoryStream.ToArray still works after Close, so the copy taken afterwards is complete.
        ms.Close();
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Decodes into this object itself; status is left as it was when the buffer has no field 1.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return PBNameDoubleCheckResp.Deserialize(i_Buffer, this);
    }
  }
  
}
