/*
 * Carries one integer, BuyPrice, encoded as protobuf field 1 with varint wire type (key byte 8),
 * and reports command number 140210 through CmdNo. The three stream decoders share one switch and
 * differ only in where they stop: at end of stream, at a varint length prefix, or at a
 * caller-given length. The byte-array, Serializer/Deserializer and length-delimited helpers route
 * through these. Serialize always writes the key and value, even for 0.
 */
namespace Pb
{
  [global::System.Serializable]
  public class PBAgeCheck :PBBase
  {
    /// <summary>
    /// Leaves BuyPrice at the int default 0, which decoders keep when the input has no key 8.
    /// </summary>
    public PBAgeCheck() {}

    public PBAgeCheck(int i_BuyPrice)
    {
      BuyPrice = i_BuyPrice;
    }
    
    private int _BuyPrice;
    public int BuyPrice
    {
      get { return _BuyPrice; }
      set { _BuyPrice = value; }
    }
    
    [global::System.Serializable]
    public enum CommandNo
    {
      /// <summary>
      /// Holds the same number that CmdNo returns; changing one without the other would make them
      /// disagree.
      /// </summary>
      COMMAND_NO = 140210,
    }
    
    /// <summary>
    /// Hard-coded rather than read from the CommandNo enum.
    /// </summary>
    public override uint CmdNo
    {
      get { return 140210; }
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
    /// Overwrites BuyPrice on this instance only if the buffer contains key 8; returns this object.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return Deserialize(i_Buffer, this);
    }
  
    public static PBAgeCheck Deserialize(global::System.IO.Stream stream)
    {
      PBAgeCheck instance = new PBAgeCheck();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static PBAgeCheck DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      PBAgeCheck instance = new PBAgeCheck();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
  
    public static PBAgeCheck DeserializeLength(global::System.IO.Stream stream, int length)
    {
      PBAgeCheck instance = new PBAgeCheck();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PBAgeCheck Deserialize(byte[] buffer)
    {
      PBAgeCheck instance = new PBAgeCheck();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static PBAgeCheck Deserialize(byte[] buffer, PBAgeCheck instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Key 8 is the only recognised byte. Any other key goes to the skip path, and the loop ends at
    /// end of stream.
    /// </summary>
    public static PBAgeCheck Deserialize(global::System.IO.Stream stream, PBAgeCheck instance)
    {
      while(true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch(keyByte)
        {
          
          case 8:
            // The 64-bit varint is truncated to int, so a -5 encoded by Serialize (10 varint
            // bytes) comes back as -5.
            instance.BuyPrice = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Handles unknown or multi-byte keys. A field number of 0 means the stream is
            // misaligned; any other unknown field is skipped by wire type.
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
  
    public static PBAgeCheck DeserializeLengthDelimited(global::System.IO.Stream stream, PBAgeCheck instance)
    {
      // The varint prefix becomes an absolute end position, which requires a stream that exposes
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
            instance.BuyPrice = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
  
      // Throws when the last value read crossed the end given by the prefix.
      if (stream.Position != length)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      
      return instance;
    }
  
    public static PBAgeCheck DeserializeLength(global::System.IO.Stream stream, int length, PBAgeCheck instance)
    {
      // Counted from the current position, so the caller must position the stream at the message
      // start.
      long endPosition = stream.Position + length;
      while(stream.Position < endPosition)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch(keyByte)
        {
          
          case 8:
            instance.BuyPrice = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    /// Output is always key 8 followed by the varint. BuyPrice 300 gives 08 AC 02, and 0 still
    /// gives 08 00.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, PBAgeCheck instance)
    {
      var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      			
      stream.WriteByte(8);
      // Negative prices are sign-extended to 64 bits, so -1 encodes as 11 bytes in total.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BuyPrice);
      			
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
    }
    
    public static byte[] SerializeToBytes(PBAgeCheck instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
        {
          PBAgeCheck.Serialize(ms, instance);
          return ms.ToArray();
        }
    }
    
    /// <summary>
    /// Buffers the message so its length can be written as a varint prefix first.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBAgeCheck instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

    /// <summary>
    /// Produces one line, for example "Buyprice: 300" followed by a newline.
    /// </summary>
    public override string GetDesc()
    {
      System.Text.StringBuilder builder = new System.Text.StringBuilder()
        .Append("Buyprice: " + this.BuyPrice).Append("\n");
      return builder.ToString();
    }
  }
}
