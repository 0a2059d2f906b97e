/*
 * Defines the reply message that carries only a status code as field 1, converting it to and from
 * protocol buffers bytes with the SilentOrbit ProtocolParser helpers. Decoding goes through one of
 * three loops, ended by the end of the stream, by a varint length prefix or by a caller-given
 * length, and unknown fields are skipped. Serialize writes the status as key 8 followed by a
 * varint. The PBBase overrides report the command number and round-trip this instance through byte
 * arrays.
 */
using System;

namespace Pb {
  [Serializable]
  public class PBClanGreetingResp : PBBase {
    public enum CommandNo: int {
      COMMAND_NO = 51011,
    }
    
    #region Properties
    /// <summary>
    /// Field 1, decoded with an unchecked cast, so any number is kept. Because SUCCESS is 0, a new
    /// instance, or a decoded message with no field 1, reads as SUCCESS, and Serialize still writes
    /// key 8 and 0.
    /// </summary>
    public Pb.PBClanGreetingResp.Status status { get; set; }
    #endregion
    
    #region Implementation of PBBase
    public override uint CmdNo {
      get {
        return (uint)CommandNo.COMMAND_NO;
      }
    }
    
    /// <summary>
    /// MemoryStream allows ToArray after Close, and it returns only the written bytes.
    /// </summary>
    public override byte[] Serializer() {
      using (var memStream = new System.IO.MemoryStream()) {
        PBClanGreetingResp.Serialize(memStream, this);
        memStream.Close();
        return memStream.ToArray();
      }
    }
    
    /// <summary>
    /// Decodes into this object, so status keeps its current value when the buffer has no field 1.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) {
      return Deserialize(i_Buffer, this);
    }
    
    #endregion
    
    public PBClanGreetingResp () {}
    public static PBClanGreetingResp Deserialize(System.IO.Stream stream) {
      var instance = new PBClanGreetingResp();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static PBClanGreetingResp DeserializeLengthDelimited(System.IO.Stream stream) {
      PBClanGreetingResp instance = new PBClanGreetingResp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static PBClanGreetingResp DeserializeLength(System.IO.Stream stream, int length) {
      PBClanGreetingResp instance = new PBClanGreetingResp();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PBClanGreetingResp Deserialize(byte[] buffer) {
      PBClanGreetingResp instance = new PBClanGreetingResp();
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static PBClanGreetingResp Deserialize(byte[] buffer, PBClanGreetingResp instance) {
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Ends at the end of the stream. Key byte 8 is field 1 as a varint, and a repeated field 1
    /// overwrites the earlier value. Any other key is completed by ReadKey and skipped, unless its
    /// field number is 0.
    /// </summary>
    public static PBClanGreetingResp Deserialize(System.IO.Stream stream, PBClanGreetingResp instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte) {
          case 8:
            instance.status = (Pb.PBClanGreetingResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    /// Reads a varint byte count and stops exactly at the position after the prefix plus that
    /// count. For a body made of key 8 and one status byte, the count is 2. A value crossing the
    /// limit throws, and a stream that ends short throws EndOfStreamException.
    /// </summary>
    public static PBClanGreetingResp DeserializeLengthDelimited(System.IO.Stream stream, PBClanGreetingResp instance) {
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
            instance.status = (Pb.PBClanGreetingResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    /// Runs the same bounded loop, with the count given by the caller and no prefix read.
    /// </summary>
    public static PBClanGreetingResp DeserializeLength(System.IO.Stream stream, int length, PBClanGreetingResp instance) {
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
            instance.status = (Pb.PBClanGreetingResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    /// A status of ERROR_IS_NOT_CLAN_MEMBER, value 3, is written as the two bytes 8 and 3.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, PBClanGreetingResp instance) {
      var binWriter = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.status);
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(binWriter);
    }
    
    public static byte[] SerializeToBytes(PBClanGreetingResp instance) {
      using (var memStream = new System.IO.MemoryStream()) {
        PBClanGreetingResp.Serialize(memStream, instance);
        return memStream.ToArray();
      }
    }
    
    /// <summary>
    /// Buffers the body first so its byte count can be written ahead of it as the varint prefix.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBClanGreetingResp instance) {
      byte[] buffer = PBClanGreetingResp.SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    
    /// <summary>
    /// Here SUCCESS is 0, whereas PBClanEmblemListResp.Status starts at 1, so the two enums do not
    /// match value for value.
    /// </summary>
    public enum Status
    {
      SUCCESS = 0,
      ERROR_ALREADY_FINISHED_GREETINGS = 1,
      ERROR_NOT_HAVE_JOINED = 2,
      ERROR_IS_NOT_CLAN_MEMBER = 3,
      FAILURE = 4,
    }
    
  }
  
}
