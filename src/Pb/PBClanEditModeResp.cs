/*
 * Encodes and decodes the reply to a clan edit request, which carries a single varint status code
 * as field 1. The PBBase overrides route through the static Serialize and Deserialize(byte[],
 * instance). The readers differ only in where they stop: at end of stream, after a varint length
 * prefix's worth of bytes, or after a given length.
 */
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;
using System.Collections;

namespace Pb {
  [Serializable]
  public class PBClanEditModeResp : PBBase {
    public PBClanEditModeResp () {}
    /// <summary>
    /// Field 1 (key byte 8). It is always written, so a SUCCESS reply encodes as 8, 0 and FAILURE
    /// as 8, 10. Decoding does not reset it, so an instance reused for a reply without the field
    /// keeps its last status.
    /// </summary>
    public PBClanEditModeResp.Status status { get; set; }
    
    /// <summary>
    /// Codes are cast from the varint without checking. A number outside this list is kept as an
    /// undeclared Status value.
    /// </summary>
    public enum Status
    {
      SUCCESS = 0,
      ERROR_UNAUTHORIZED_PLAYER = 1,
      ERROR_CLAN_MEMBER_NOT_FOUND = 2,
      ERROR_SUB_LEADER_MAX_SIZE = 3,
      ERROR_NOT_HAVE_JOINED = 4,
      ERROR_ELECTED_SUB_LEADER_ALREADY = 5,
      ERROR_IS_NOT_SUB_LEADER = 6,
      UPDATE_STATUS_NOT_FOUND = 7,
      ERROR_MAX_SIZE_FOR_MOTTO = 8,
      ERROR_NG_WORD_MATCH_FOR_MOTTO = 9,
      FAILURE = 10,
      ERROR_NG_WORD_MATCH_FOR_MESSAGE = 11,
      ERROR_MAX_SIZE_FOR_MESSAGE = 12,
    }
    
    public enum CommandNo {
      /// <summary>
      /// The command number reported by CmdNo, one above the request's number.
      /// </summary>
      COMMAND_NO = 50821,
    }

    public override uint CmdNo {
      get { return (uint)CommandNo.COMMAND_NO; }
    }

    /// <summary>
    /// MemoryStream.ToArray still returns the bytes after Close.
    /// </summary>
    public override Byte[] Serializer () {
      using (var m = new MemoryStream()) {
        PBClanEditModeResp.Serialize(m, this);
        m.Close();
        return m.ToArray();
      }
    }

    /// <summary>
    /// Decodes into this object and returns it. A status missing from the buffer leaves the
    /// previous value.
    /// </summary>
    public override System.Object Deserializer (Byte[] i_Buffer) {
      return Deserialize(i_Buffer, this);
    }
    
    public static PBClanEditModeResp Deserialize(Stream stream)
    {
      var instance = new PBClanEditModeResp();
      PBClanEditModeResp.Deserialize(stream, instance);
      return instance;
    }
    
    public static PBClanEditModeResp DeserializeLengthDelimited(Stream stream)
    {
      PBClanEditModeResp instance = new PBClanEditModeResp();
      PBClanEditModeResp.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static PBClanEditModeResp DeserializeLength(Stream stream, int length)
    {
      PBClanEditModeResp instance = new PBClanEditModeResp();
      PBClanEditModeResp.DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PBClanEditModeResp Deserialize(byte[] buffer)
    {
      var instance = new PBClanEditModeResp();
      using (var ms = new MemoryStream(buffer))
        PBClanEditModeResp.Deserialize(ms, instance);
      return instance;
    }
    
    public static PBClanEditModeResp Deserialize(byte[] buffer, PBClanEditModeResp instance)
    {
      using (var ms = new MemoryStream(buffer))
        PBClanEditModeResp.Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until the stream ends. Any key other than 8 is parsed with ReadKey and skipped, and
    /// field 0 is rejected because it means the reader is out of step with the bytes.
    /// </summary>
    public static PBClanEditModeResp Deserialize(Stream stream, PBClanEditModeResp instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        switch (keyByte) {
          case 8: {
            instance.status = (PBClanEditModeResp.Status)ProtocolParser.ReadUInt64(stream);
            continue;
            }
        }
        
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }
    
    public static PBClanEditModeResp DeserializeLengthDelimited(Stream stream, PBClanEditModeResp instance)
    {
      // The prefix plus the current position gives the absolute end. A value that ran past it
      // makes the check after the loop throw.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        
        switch (keyByte) {
          case 8: {
            instance.status = (PBClanEditModeResp.Status)ProtocolParser.ReadUInt64(stream);
            continue;
            }
        }
        
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static PBClanEditModeResp DeserializeLength(Stream stream, int length, PBClanEditModeResp instance)
    {
      // The length comes from the caller, and no prefix is read.
      long limit = stream.Position + length;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        
        switch (keyByte) {
          case 8: {
            instance.status = (PBClanEditModeResp.Status)ProtocolParser.ReadUInt64(stream);
            continue;
            }
        }
        
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    /// <summary>
    /// Writes only the status field, with no length prefix.
    /// </summary>
    public static void Serialize(Stream stream, PBClanEditModeResp instance)
    {
      var ms = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (UInt64)instance.status);
      ProtocolParser.Stack.Push(ms);
    }
    

    public static byte[] SerializeToBytes(PBClanEditModeResp instance)
    {
      using (var ms = new MemoryStream())
      {
        PBClanEditModeResp.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Prefixes the message with its byte count as a varint. Any status below 128 makes that count
    /// 2, matching what DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBClanEditModeResp instance)
    {
      var data = PBClanEditModeResp.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}
