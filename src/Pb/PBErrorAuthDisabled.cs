/*
 * Models a message whose wire form has no fields, so all it carries is the command number given by
 * CmdNo. Reading goes through the same Deserialize overloads, bounds checks and key decoding as
 * the other messages, but SkipField throws away every field it finds, so the instance comes back
 * unchanged. Serialize writes no bytes, so Serializer and SerializeToBytes return an empty array.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBErrorAuthDisabled : PBBase
  {
    public PBErrorAuthDisabled() {}

    /// <summary>
    /// Reads to end of stream, so all remaining bytes are taken as this message.
    /// </summary>
    public static PBErrorAuthDisabled Deserialize(global::System.IO.Stream stream)
    {
      var instance = new PBErrorAuthDisabled();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBErrorAuthDisabled DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new PBErrorAuthDisabled();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBErrorAuthDisabled DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new PBErrorAuthDisabled();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBErrorAuthDisabled Deserialize(byte[] buffer)
    {
      var instance = new PBErrorAuthDisabled();
      using(var ms = new global::System.IO.MemoryStream(buffer))
      {
        Deserialize(ms, instance);
      }
      return instance;
    }

    public static PBErrorAuthDisabled Deserialize(byte[] buffer, PBErrorAuthDisabled instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
      {
        Deserialize(ms, instance);
      }
      return instance;
    }

    /// <summary>
    /// Every field is skipped, but its key is still decoded, so bytes that are not valid Protocol
    /// Buffers data can still throw.
    /// </summary>
    public static PBErrorAuthDisabled Deserialize(global::System.IO.Stream stream, PBErrorAuthDisabled instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        SkipField(stream, keyByte);
      }
      return instance;
    }

    public static PBErrorAuthDisabled DeserializeLengthDelimited(global::System.IO.Stream stream, PBErrorAuthDisabled instance)
    {
      // Turns the prefix into an absolute stop position, the same way the other messages do.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static PBErrorAuthDisabled DeserializeLength(global::System.IO.Stream stream, int length, PBErrorAuthDisabled instance)
    {
      return ReadUntil(stream, stream.Position + length, instance);
    }

    private static PBErrorAuthDisabled ReadUntil(global::System.IO.Stream stream, long limit, PBErrorAuthDisabled instance)
    {
      while (true)
      {
        // Stops exactly at limit. Passing it or reaching end of stream first throws.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        SkipField(stream, keyByte);
      }
      return instance;
    }

    /// <summary>
    /// Decodes the full key, which may be more than one byte, rejects field 0, then skips the value
    /// according to its wire type.
    /// </summary>
    private static void SkipField(global::System.IO.Stream stream, int keyByte)
    {
      var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
    }

    /// <summary>
    /// Writes nothing. The scratch stream taken from the pool is returned at once, so the pool is
    /// left as it was found.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, PBErrorAuthDisabled instance)
    {
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }

    public static byte[] SerializeToBytes(PBErrorAuthDisabled instance)
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBErrorAuthDisabled instance)
    {
      // With an empty body this writes only a length of zero.
      byte[] data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
  	public enum CommandNo
  	{
  		COMMAND_NO = 990301,
  	}
  
  	/// <summary>
  	/// Reports the value of the nested CommandNo enum as a uint.
  	/// </summary>
  	public override uint CmdNo
  	{
  		get { return (uint)Pb.PBErrorAuthDisabled.CommandNo.COMMAND_NO; }
  	}
  	
    public override byte[] Serializer()
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, this);
        ms.Close();
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Checks that the buffer is readable and returns this object unchanged.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return Deserialize(i_Buffer, this);
    }
    
    /// <summary>
    /// Returns the base class's NO_PARAM value.
    /// </summary>
    public override string GetDesc()
    {
    	return NO_PARAM;
    }
  }
}
