/*
 * Carries one integer Id as a protocol-buffers message and hooks it into PBBase through CmdNo,
 * Serializer and Deserializer. Serializer writes through the static Serialize into a MemoryStream.
 * Every Deserialize overload ends in one of three reading loops, which differ only in where they
 * stop: at the end of the stream, after a varint length prefix's worth of bytes, or after a length
 * the caller gives. Each loop reads key byte 8 (field 1, varint) as Id and skips any other field.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBTreasureOpenReceipt : PBBase {
    public enum CommandNo {
      COMMAND_NO = 160200,
    }
    
    public PBTreasureOpenReceipt() {}
    
    public int Id { get; set; }
    
    /// <summary>
    /// Exposes the enum value 160200 as the unsigned command number that PBBase callers read.
    /// </summary>
    public override uint CmdNo {
      get {
        return (uint)CommandNo.COMMAND_NO;
      }
    }
    /// <summary>
    /// Builds a fresh array on each call; MemoryStream.ToArray still returns the written bytes
    /// after Close, so closing first loses nothing.
    /// </summary>
    public override byte[] Serializer() {
      using (var ms = new global::System.IO.MemoryStream()) {
        global::Pb.PBTreasureOpenReceipt.Serialize(ms, this);
        ms.Close();
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Fills and returns this same object rather than a new one, so any field the buffer lacks
    /// keeps its current value.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) {
      return global::Pb.PBTreasureOpenReceipt.Deserialize(i_Buffer, this);
    }
    public static PBTreasureOpenReceipt Deserialize(global::System.IO.Stream stream) {
      global::Pb.PBTreasureOpenReceipt instance = new global::Pb.PBTreasureOpenReceipt();
      global::Pb.PBTreasureOpenReceipt.Deserialize(stream, instance);
      return instance;
    }
    public static PBTreasureOpenReceipt DeserializeLengthDelimited(global::System.IO.Stream stream) {
      global::Pb.PBTreasureOpenReceipt instance = new global::Pb.PBTreasureOpenReceipt();
      global::Pb.PBTreasureOpenReceipt.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static PBTreasureOpenReceipt DeserializeLength(global::System.IO.Stream stream, int length) {
      global::Pb.PBTreasureOpenReceipt instance = new global::Pb.PBTreasureOpenReceipt();
      global::Pb.PBTreasureOpenReceipt.DeserializeLength(stream, length, instance);
      return instance;
    }
    /// <summary>
    /// Reads the wrapped array to its end, so the whole buffer must be exactly one message with no
    /// length prefix.
    /// </summary>
    public static PBTreasureOpenReceipt Deserialize(byte[] buffer) {
      global::Pb.PBTreasureOpenReceipt instance = new global::Pb.PBTreasureOpenReceipt();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      global::Pb.PBTreasureOpenReceipt.Deserialize(ms, instance);
      return instance;
    }
    public static PBTreasureOpenReceipt Deserialize(byte[] buffer, PBTreasureOpenReceipt instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      global::Pb.PBTreasureOpenReceipt.Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Stops only when ReadByte returns -1, so it consumes the rest of the stream, and an empty
    /// stream leaves Id unchanged. A repeated field 1 overwrites Id, so the last value wins. Key
    /// byte 8 is field 1 with wire type 0 (1 &lt;&lt; 3 | 0).
    /// </summary>
    public static PBTreasureOpenReceipt Deserialize(global::System.IO.Stream stream, global::Pb.PBTreasureOpenReceipt instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 8:
            // The varint is read as 64 bits and truncated to int. A negative Id, written as its
            // sign-extended ulong in ten bytes, comes back as the same int.
            instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Any key other than the single byte 8 is decoded in full starting from this byte,
            // which covers multi-byte keys and other wire types. Field number 0 is not valid
            // protobuf, so it throws before skipping.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static PBTreasureOpenReceipt DeserializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBTreasureOpenReceipt instance) {
      // The prefix counts only the bytes after itself. With prefix 02 read from position 0,
      // Position becomes 1 and limit becomes 3. The stream must report its Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Landing exactly on limit ends the message. A field that ran past limit means the prefix
        // and the body disagree, so it throws instead of returning.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Unlike the read-to-end loop, running out of data before limit is an error here.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static PBTreasureOpenReceipt DeserializeLength(global::System.IO.Stream stream, int length, global::Pb.PBTreasureOpenReceipt instance) {
      // Same bounded loop as the length-delimited form, but no prefix is read; the caller supplies
      // the byte count.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    /// <summary>
    /// Writes field 1 even when Id is 0, so an Id of 0 encodes as 08 00. The stream taken from
    /// ProtocolParser.Stack goes back at the end, and the pop and push must stay paired.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, global::Pb.PBTreasureOpenReceipt instance) {
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    public static byte[] SerializeToBytes(global::Pb.PBTreasureOpenReceipt instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        global::Pb.PBTreasureOpenReceipt.Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Serializes into a separate array first, because the length prefix comes before the body and
    /// is only known afterwards. Id 5 gives body 08 05 and output 02 08 05.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBTreasureOpenReceipt instance) {
      byte[] buffer = global::Pb.PBTreasureOpenReceipt.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}
