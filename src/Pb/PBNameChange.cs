/*
 * Carries one name string as a protobuf-encoded message with command number 100610, read and
 * written through the SilentOrbit ProtocolBuffers parser. Each Deserialize overload ends in one of
 * two loops. One reads to the end of the stream; the other, DeserializeLength, stops at a byte
 * limit. Both match key byte 10 to fill ChangeName and skip any other field. Serialize writes that
 * single field. The PBBase overrides Serializer, Deserializer and CmdNo wrap these static methods
 * for code that holds the base type.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBNameChange : PBBase {
    
    public PBNameChange() {}
    
    /// <summary>
    /// Stays null until a read finds field 1, and Serialize refuses to write a null value.
    /// </summary>
    private string _ChangeName;
    public string ChangeName {
      get {return _ChangeName;}
      set {_ChangeName = value;}
    }

    #region Protocol Buffers
    public static PBNameChange Deserialize(global::System.IO.Stream stream)
    {
      PBNameChange instance = new PBNameChange();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBNameChange DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
			PBNameChange instance = new PBNameChange();
			DeserializeLengthDelimited(stream, instance);
			return instance;
    }

		public static PBNameChange DeserializeLength(global::System.IO.Stream stream, int length)
		{
			PBNameChange instance = new PBNameChange();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBNameChange Deserialize(byte[] buffer)
		{
			PBNameChange instance = new PBNameChange();
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Fills the caller's instance instead of a new one, so any field missing from the buffer
		/// keeps its earlier value, because the reader only assigns on a match.
		/// </summary>
		public static PBNameChange Deserialize(byte[] buffer, PBNameChange instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}
    
    /// <summary>
    /// Reads until ReadByte returns -1, so the message must fill the rest of the stream; an empty
    /// stream returns the instance unchanged.
    /// </summary>
    public static PBNameChange Deserialize(global::System.IO.Stream stream, PBNameChange instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        {
          break;
        }



        // 10 is the key for field 1 with wire type 2 (1 << 3 | 2), a length-prefixed string; if
        // field 1 appears twice, the later value wins.
        if (keyByte == 10)
        {
          instance.ChangeName = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        }
        else
        {
          // Other keys may span several varint bytes, so ReadKey continues from the byte already
          // read, and SkipKey then steps over that field's value by its wire type.
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          // Protobuf has no field number 0, so decoding one means the reader is out of step with
          // the data.
          if (field == 0)
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
        }
      }
      
      return instance;
    }

		public static PBNameChange DeserializeLengthDelimited(global::System.IO.Stream stream, PBNameChange instance)
		{
			// The prefix is a varint: a single byte 0x05, for example, announces a 5-byte body.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}

		public static PBNameChange DeserializeLength(global::System.IO.Stream stream, int length, PBNameChange instance)
		{
			// Needs a stream that reports Position. The loop ends exactly at endPosition, a
			// skipped field that runs past it throws, and a stream ending first throws
			// EndOfStreamException; length 0 returns at once.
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


				if (keyByte == 10)
				{
					instance.ChangeName = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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
		
    public static void Serialize(global::System.IO.Stream stream, PBNameChange instance)
    {
      // Takes an entry from the parser's shared Stack and pushes it back at the end of the method.
      var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.ChangeName == null)
        throw new global::System.ArgumentNullException("ChangeName", "Required by proto specification.");
      // Key 0x0A followed by the UTF-8 bytes with their length prefix, so "abc" becomes 0A 03 61
      // 62 63.
      stream.WriteByte(0x0a);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.ChangeName));
      
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(PBNameChange instance)
    {
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}		
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBNameChange instance)
    {
			// The body goes to its own buffer first because its byte count must be written before
			// it.
			byte[] buffer = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    public enum CommandNo
    {
      COMMAND_NO = 100610,
    }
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
        // MemoryStream.ToArray still returns the contents after Close, so the bytes survive the
        // early close.
        ms.Close();
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Decodes into this object and returns it, so values already set persist when the buffer lacks
    /// them.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return PBNameChange.Deserialize(i_Buffer, this);
    }
  }
  
}
