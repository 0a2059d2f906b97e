/*
 * Encodes and decodes a protocol-buffers message with two varint fields, a Status enum as field 1
 * and a 64-bit OpenBeginDate as field 2, and plugs it into PBBase through CmdNo, Serializer,
 * Deserializer and GetDesc. Serializer and SerializeToBytes go through the static Serialize. Every
 * Deserialize overload ends in one of three loops that differ only in where they stop: at the end
 * of the stream, after a varint length prefix, or after a length the caller gives. Unknown fields
 * are skipped, and a field seen twice keeps its last value.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBTreasureOpenResp : PBBase {
    public enum CommandNo {
      COMMAND_NO = 160101,
    }
    
    /// <summary>
    /// Values start at 1, so a message with no field 1 leaves status at the default 0, which has no
    /// name.
    /// </summary>
    public enum Status {
      SUCCESS = 1,
      ERROR_ALREADY_START = 2,
      ERROR_BOX_IS_NOT_FOUND = 3,
      FAILURE = 4,
    }
    
    public PBTreasureOpenResp() {}
    
    public global::Pb.PBTreasureOpenResp.Status status { get; set; }
    
    public long OpenBeginDate { get; set; }
    
    public override uint CmdNo {
      get {
        return (uint)CommandNo.COMMAND_NO;
      }
    }
    public override byte[] Serializer() {
      using (var ms = new global::System.IO.MemoryStream()) {
        global::Pb.PBTreasureOpenResp.Serialize(ms, this);
        ms.Close();
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Fills this object in place and returns it, so fields missing from the buffer keep their
    /// previous values.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) {
      return global::Pb.PBTreasureOpenResp.Deserialize(i_Buffer, this);
    }
    /// <summary>
    /// Only status is described, by member name or, when unnamed, by number; OpenBeginDate is not
    /// included.
    /// </summary>
    public override string GetDesc() {
      string _desc = "Status: " + status + "";
      return _desc;
    }
    public static PBTreasureOpenResp Deserialize(global::System.IO.Stream stream) {
      global::Pb.PBTreasureOpenResp instance = new global::Pb.PBTreasureOpenResp();
      global::Pb.PBTreasureOpenResp.Deserialize(stream, instance);
      return instance;
    }
    public static PBTreasureOpenResp DeserializeLengthDelimited(global::System.IO.Stream stream) {
      global::Pb.PBTreasureOpenResp instance = new global::Pb.PBTreasureOpenResp();
      global::Pb.PBTreasureOpenResp.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static PBTreasureOpenResp DeserializeLength(global::System.IO.Stream stream, int length) {
      global::Pb.PBTreasureOpenResp instance = new global::Pb.PBTreasureOpenResp();
      global::Pb.PBTreasureOpenResp.DeserializeLength(stream, length, instance);
      return instance;
    }
    public static PBTreasureOpenResp Deserialize(byte[] buffer) {
      global::Pb.PBTreasureOpenResp instance = new global::Pb.PBTreasureOpenResp();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      global::Pb.PBTreasureOpenResp.Deserialize(ms, instance);
      return instance;
    }
    public static PBTreasureOpenResp Deserialize(byte[] buffer, PBTreasureOpenResp instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      global::Pb.PBTreasureOpenResp.Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Reads until ReadByte returns -1, consuming the rest of the stream. Key byte 8 is field 1
    /// with varint wire type (1 &lt;&lt; 3 | 0).
    /// </summary>
    public static PBTreasureOpenResp Deserialize(global::System.IO.Stream stream, global::Pb.PBTreasureOpenResp instance) {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 8:
            // No range check: an unknown number is kept as an unnamed Status value.
            instance.status = (global::Pb.PBTreasureOpenResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          // Key 16 is field 2 with varint wire type (2 << 3 | 0).
          case 16:
            // A negative value, written as its ulong bit pattern in ten bytes, is restored exactly
            // by this cast back to long.
            instance.OpenBeginDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Any other key is decoded in full from this byte and its value skipped. Field 0 is
            // invalid protobuf, so it throws.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static PBTreasureOpenResp DeserializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBTreasureOpenResp instance) {
      // The limit is the position after the prefix plus its value. For example, prefix 04 read at
      // position 0 gives a limit of 5.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Ending exactly at limit finishes the message; overshooting means a field crossed the
        // boundary, so it throws.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Running out of data before limit is an error in the bounded loops.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.status = (global::Pb.PBTreasureOpenResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.OpenBeginDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    public static PBTreasureOpenResp DeserializeLength(global::System.IO.Stream stream, int length, global::Pb.PBTreasureOpenResp instance) {
      // Like the length-delimited loop, but the caller gives the length and no prefix is read.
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
            instance.status = (global::Pb.PBTreasureOpenResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.OpenBeginDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    /// Both fields are always written, so status SUCCESS with OpenBeginDate 0 encodes as 08 01 10
    /// 00. The stream popped from the shared stack is pushed back at the end.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, global::Pb.PBTreasureOpenResp instance) {
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
      stream.WriteByte(16);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.OpenBeginDate);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    public static byte[] SerializeToBytes(global::Pb.PBTreasureOpenResp instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        global::Pb.PBTreasureOpenResp.Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Serializes into a separate array first so the varint length can precede the body. The
    /// four-byte example above gets prefix 04.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBTreasureOpenResp instance) {
      byte[] buffer = global::Pb.PBTreasureOpenResp.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}
