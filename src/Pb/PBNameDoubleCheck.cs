/*
 * Encodes a single name string as a protobuf message with command number 100510, using the
 * SilentOrbit ProtocolBuffers parser. The stream-to-end reader, the length-bounded reader and the
 * length-prefixed reader all assign ChangeName from key byte 10 and skip unknown fields. Serialize
 * emits only that field and rejects a null name. The overrides of PBBase let callers serialize,
 * decode and identify the message without knowing its concrete type.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBNameDoubleCheck : PBBase {
    
    public PBNameDoubleCheck() {}
    
    /// <summary>
    /// Null until decoded or set; Serialize throws ArgumentNullException while it stays null.
    /// </summary>
    private string _ChangeName;
    public string ChangeName {
      get {return _ChangeName;}
      set {_ChangeName = value;}
    }

    #region Protocol Buffers
    public static PBNameDoubleCheck Deserialize(global::System.IO.Stream stream)
    {
      PBNameDoubleCheck instance = new PBNameDoubleCheck();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBNameDoubleCheck DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
			PBNameDoubleCheck instance = new PBNameDoubleCheck();
			DeserializeLengthDelimited(stream, instance);
			return instance;
    }

		public static PBNameDoubleCheck DeserializeLength(global::System.IO.Stream stream, int length)
		{
			PBNameDoubleCheck instance = new PBNameDoubleCheck();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PBNameDoubleCheck Deserialize(byte[] buffer)
		{
			PBNameDoubleCheck instance = new PBNameDoubleCheck();
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Decodes into an existing object, which is returned; fields missing from the buffer are
		/// not cleared.
		/// </summary>
		public static PBNameDoubleCheck Deserialize(byte[] buffer, PBNameDoubleCheck instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}
    
    /// <summary>
    /// The only stop condition is ReadByte returning -1, so any bytes after this message would be
    /// read as part of it.
    /// </summary>
    public static PBNameDoubleCheck Deserialize(global::System.IO.Stream stream, PBNameDoubleCheck instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        {
          break;
        }



        // Key 10 means field 1, wire type 2 (1 << 3 | 2), a length-delimited string; a repeated
        // field 1 overwrites the earlier value.
        if (keyByte == 10)
        {
          instance.ChangeName = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        }
        else
        {
          // ReadKey completes the key varint from the first byte already taken, and SkipKey then
          // discards the value according to its wire type, so unknown fields are tolerated.
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          // A key that decodes to field 0 cannot occur in valid protobuf data, so decoding stops
          // with an exception.
          if (field == 0)
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
        }
      }
      
      return instance;
    }

		public static PBNameDoubleCheck DeserializeLengthDelimited(global::System.IO.Stream stream, PBNameDoubleCheck instance)
		{
			// A varint length precedes the body; for example the bytes 0x07 then 7 body bytes
			// describe one message.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}

		public static PBNameDoubleCheck DeserializeLength(global::System.IO.Stream stream, int length, PBNameDoubleCheck instance)
		{
			// Relies on stream.Position. A skipped field running past endPosition throws "Read
			// past max limit", and the stream ending early throws EndOfStreamException; with
			// length 0 nothing is read.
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
		
    public static void Serialize(global::System.IO.Stream stream, PBNameDoubleCheck instance)
    {
      // Pops an entry from the parser's shared Stack and pushes it back once the field is written.
      var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      if (instance.ChangeName == null)
        throw new global::System.ArgumentNullException("ChangeName", "Required by proto specification.");
      // Writes key 0x0A and then the length-prefixed UTF-8 bytes, so "ab" becomes 0A 02 61 62; a
      // non-ASCII character takes two or more bytes, and the prefix counts bytes.
      stream.WriteByte(0x0a);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.ChangeName));
      
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(PBNameDoubleCheck instance)
    {
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}		
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBNameDoubleCheck instance)
    {
			// The body is serialized on its own first because its length has to be written ahead
			// of it.
			byte[] buffer = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
    }
    #endregion
    public enum CommandNo
    {
      COMMAND_NO = 100510,
    }
    /// <summary>
    /// Returns 100510 so code holding a PBBase can tell this message type apart.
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
        // MemoryStream.ToArray remains usable after Close, so closing before copying out the bytes
        // loses nothing.
        ms.Close();
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Fills this object from the buffer and returns it, so ChangeName keeps its old value when the
    /// buffer lacks field 1.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return PBNameDoubleCheck.Deserialize(i_Buffer, this);
    }
  }
  
}
