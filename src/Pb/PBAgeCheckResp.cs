/*
 * Carries a single Status enum value, encoded as protobuf field 1 with varint wire type (key byte
 * 8), and reports command number 140211 through CmdNo. The three stream decoders share one switch
 * and differ only in where they stop: at end of stream, at a varint length prefix, or at a
 * caller-given length. The byte-array, Serializer/Deserializer and length-delimited helpers route
 * through these. GetDesc renders the status by name.
 */
namespace Pb
{
  [global::System.Serializable]
  public class PBAgeCheckResp :PBBase
  {
    /// <summary>
    /// Status starts at the enum default 0, SUCCESS, and stays so when a decoded message has no key
    /// 8.
    /// </summary>
    public PBAgeCheckResp() {}
    
    /// <summary>
    /// Holds whatever number was decoded, including values with no named Status member.
    /// </summary>
    private PBAgeCheckResp.Status _status;
    public PBAgeCheckResp.Status status
    {
      get { return _status; }
      set { _status = value; }
    }
    
    [global::System.Serializable]
    public enum CommandNo
    {
      COMMAND_NO = 140211,
    }
    
    /// <summary>
    /// Only the numbers travel on the wire, so reordering or renumbering these members changes how
    /// existing encoded values are read.
    /// </summary>
    [global::System.Serializable]
    public enum Status
    {
      SUCCESS = 0,
      PLAYER_AGE_NOT_DATA = 1,
      USE_GOLD_LIMIT_OVER = 2,
      UPDATE_PLAYER_AGE = 3,
      FAILURE = 4,
    }
    
    /// <summary>
    /// Hard-coded to the same value as CommandNo.COMMAND_NO.
    /// </summary>
    public override uint CmdNo
    {
      get { return 140211; }
    }
    
    /// <summary>
    /// ToArray still works after Close, because MemoryStream keeps its buffer.
    /// </summary>
    public override byte[] Serializer()
    {
      global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
      Serialize(stream, this);
      stream.Close();
      return stream.ToArray();
    }
    
    /// <summary>
    /// Updates status on this instance only if the buffer contains key 8; returns this object.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return Deserialize(i_Buffer, this);
    }
  
    public static PBAgeCheckResp Deserialize(global::System.IO.Stream stream)
    {
      PBAgeCheckResp instance = new PBAgeCheckResp();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static PBAgeCheckResp DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      PBAgeCheckResp instance = new PBAgeCheckResp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
  
    public static PBAgeCheckResp DeserializeLength(global::System.IO.Stream stream, int length)
    {
      PBAgeCheckResp instance = new PBAgeCheckResp();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PBAgeCheckResp Deserialize(byte[] buffer)
    {
      PBAgeCheckResp instance = new PBAgeCheckResp();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static PBAgeCheckResp Deserialize(byte[] buffer, PBAgeCheckResp instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Loops until end of stream. Key 8 sets status, and a repeated key 8 leaves the last value.
    /// </summary>
    public static PBAgeCheckResp Deserialize(global::System.IO.Stream stream, PBAgeCheckResp instance)
    {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch(keyByte)
        {
          
          case 8:
            // The cast does not check the value against the defined members. A varint 9 yields a
            // Status of 9, which GetDesc prints as "9".
            instance.status = (PBAgeCheckResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Unknown fields are skipped by wire type, and a field number of 0 throws because it
            // signals a misaligned stream.
            SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      
      return instance;
    }
  
    public static PBAgeCheckResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBAgeCheckResp instance)
    {
      // The varint prefix is turned into an absolute end position, so the stream must support
      // Position.
      long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while(stream.Position < length)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch(keyByte)
        {
          
          case 8:
            instance.status = (PBAgeCheckResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
  
      // Reached when a value straddled the prefixed end.
      if (stream.Position != length)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      
      return instance;
    }
  
    public static PBAgeCheckResp DeserializeLength(global::System.IO.Stream stream, int length, PBAgeCheckResp instance)
    {
      // Measured from where the stream currently stands.
      long endPosition = stream.Position + length;
      while(stream.Position < endPosition)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch(keyByte)
        {
          
          case 8:
            instance.status = (PBAgeCheckResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
  
      if (stream.Position != endPosition)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    /// <summary>
    /// Always emits two bytes for the named statuses, for example 08 00 for SUCCESS and 08 04 for
    /// FAILURE.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, PBAgeCheckResp instance)
    {
      var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      			
      stream.WriteByte(8);
      // The enum is widened to ulong, so a negative enum value would take 10 varint bytes.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
      			
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
    }
    
    public static byte[] SerializeToBytes(PBAgeCheckResp instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
        {
          PBAgeCheckResp.Serialize(ms, instance);
          return ms.ToArray();
        }
    }
    
    /// <summary>
    /// Writes the message's byte count as a varint, then the bytes, matching
    /// DeserializeLengthDelimited.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBAgeCheckResp instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

    /// <summary>
    /// Enum formatting gives the member name, for example "Status: FAILURE", or the bare number for
    /// undefined values.
    /// </summary>
    public override string GetDesc()
    {
      System.Text.StringBuilder builder = new System.Text.StringBuilder()
        .Append("Status: " + this.status).Append("\n");
      return builder.ToString();
    }
  }
}
