/*
 * Defines a request message that carries one 64-bit player id as field 1 and converts it to and
 * from the protocol buffers wire format with the SilentOrbit ProtocolParser helpers. Reads go
 * through one of three loops: until the stream ends, up to a varint length prefix, or up to a
 * caller-given length. The remaining Deserialize overloads only create an instance or wrap a byte
 * array. The PBBase overrides report the command number and serialize, or decode in place, through
 * byte arrays.
 */
using System;

namespace Pb {
  [Serializable]
  public class PBClanGreeting : PBBase {
    public enum CommandNo: int {
      COMMAND_NO = 51010,
    }
    
    #region Properties
    /// <summary>
    /// Field 1. It is cast to ulong on write and back to long on read, so negative values
    /// round-trip, taking ten varint bytes. An unset id is 0 and is still written.
    /// </summary>
    public long TargetPlayerId { get; set; }
    #endregion
    
    #region Implementation of PBBase
    public override uint CmdNo {
      get {
        return (uint)CommandNo.COMMAND_NO;
      }
    }
    
    /// <summary>
    /// MemoryStream still allows ToArray after Close, and it returns just the written bytes.
    /// </summary>
    public override byte[] Serializer() {
      using (var memStream = new System.IO.MemoryStream()) {
        PBClanGreeting.Serialize(memStream, this);
        memStream.Close();
        return memStream.ToArray();
      }
    }
    
    /// <summary>
    /// Decodes into this same object and returns it; a field absent from the buffer keeps its
    /// current value.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) {
      return Deserialize(i_Buffer, this);
    }
    
    #endregion
    
    public PBClanGreeting () {}
    public static PBClanGreeting Deserialize(System.IO.Stream stream) {
      var instance = new PBClanGreeting();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static PBClanGreeting DeserializeLengthDelimited(System.IO.Stream stream) {
      PBClanGreeting instance = new PBClanGreeting();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static PBClanGreeting DeserializeLength(System.IO.Stream stream, int length) {
      PBClanGreeting instance = new PBClanGreeting();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PBClanGreeting Deserialize(byte[] buffer) {
      PBClanGreeting instance = new PBClanGreeting();
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static PBClanGreeting Deserialize(byte[] buffer, PBClanGreeting instance) {
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Stops only at the end of the stream. Key byte 8 is field 1 with the varint wire type
    /// (1*8+0). Any other byte is completed into a key by ReadKey and its value skipped, except
    /// that field number 0 throws because it cannot be valid.
    /// </summary>
    public static PBClanGreeting Deserialize(System.IO.Stream stream, PBClanGreeting instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte) {
          case 8:
            instance.TargetPlayerId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0) {
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }
    
    /// <summary>
    /// Reads a varint byte count, then requires the loop to stop exactly at the position after the
    /// prefix plus that count. Example: a count of 2 whose read ends at position 3 sets the stop at
    /// 5. The loop throws if a value runs to 6, and throws EndOfStreamException if the stream ends
    /// earlier.
    /// </summary>
    public static PBClanGreeting DeserializeLengthDelimited(System.IO.Stream stream, PBClanGreeting instance) {
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true) {
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.TargetPlayerId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0) {
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }
    
    /// <summary>
    /// The caller supplies the byte count; a length of 0 reads nothing and returns the instance
    /// unchanged.
    /// </summary>
    public static PBClanGreeting DeserializeLength(System.IO.Stream stream, int length, PBClanGreeting instance) {
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.TargetPlayerId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0) {
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }
    
    
    /// <summary>
    /// Emits key 8 and then the id as a varint; an id of 300 gives the bytes 8, 172, 2. A scratch
    /// stream is taken from the parser's shared stack and returned to it.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, PBClanGreeting instance) {
      var binWriter = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.TargetPlayerId);
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(binWriter);
    }
    
    public static byte[] SerializeToBytes(PBClanGreeting instance) {
      using (var memStream = new System.IO.MemoryStream()) {
        PBClanGreeting.Serialize(memStream, instance);
        return memStream.ToArray();
      }
    }
    
    /// <summary>
    /// Buffers the body first so its length can be written as the varint prefix that
    /// DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBClanGreeting instance) {
      byte[] buffer = PBClanGreeting.SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  }
  
}
