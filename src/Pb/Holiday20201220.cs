/*
 * Encodes and decodes two message types in the protocol buffers wire format, using the SilentOrbit
 * ProtocolParser helpers. One is a review result response with a status and a string; the other is
 * a room-info message with two repeated integer lists. Each class has three decoding entry points
 * that share one tag-dispatch loop and differ only in where reading stops: at end of stream, after
 * a varint length prefix, or after a length the caller gives. The PBBase overrides tie each class
 * to its command number, so a caller can encode, decode and describe a message without knowing its
 * concrete type. Decoding into an existing instance overwrites scalars and appends to lists, so a
 * reused instance keeps its earlier data.
 */
#pragma warning disable 1591, 0612, 3021

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Pb {

  /// <summary>
  /// Carries field 1, a varint status enum, and field 2, a length-delimited UTF-8 string; CmdNo
  /// reports 101111 for it.
  /// </summary>
  [global::System.Serializable]
  public class PBReviewResultResp : PBBase {
		public enum CommandNo
		{
			COMMAND_NO = 101111,
		}
		

    public PBReviewResultResp() {
    }

    /// <summary>
    /// Reads fields until the stream reports end of stream, so the stream must hold this one
    /// message only; any trailing bytes would be parsed as more fields.
    /// </summary>
    public static PBReviewResultResp Deserialize(System.IO.Stream stream) {
      PBReviewResultResp instance = new PBReviewResultResp();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count first, as SerializeLengthDelimited writes it, and stops after
    /// exactly that many bytes.
    /// </summary>
    public static PBReviewResultResp DeserializeLengthDelimited(System.IO.Stream stream) {
      PBReviewResultResp instance = new PBReviewResultResp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// Reads exactly length bytes from the current position, so the stream must support Position.
    /// </summary>
    public static PBReviewResultResp DeserializeLength(System.IO.Stream stream, int length) {
      PBReviewResultResp instance = new PBReviewResultResp();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBReviewResultResp Deserialize(byte[] buffer) {
      PBReviewResultResp instance = new PBReviewResultResp();
      using(var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Fills the given instance instead of a new one, so fields absent from the buffer keep their
    /// previous values; Deserializer relies on this when it passes this.
    /// </summary>
    public static PBReviewResultResp Deserialize(byte[] buffer, PBReviewResultResp instance) {
      using(var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static PBReviewResultResp Deserialize(System.IO.Stream stream, PBReviewResultResp instance) {
      while (true)
      {
        int n = stream.ReadByte();
        if (n == -1)break;
        // Single-byte tags are matched directly: 8 is field 1 with varint wire type (1<<3|0) and
        // 18 is field 2 with length-delimited wire type (2<<3|2); any other byte falls through to
        // the generic key reader.
        switch (n)
        {
          case  8: {
            // The varint is cast straight to the enum, so a value other than 0 or 1 is kept as an
            // unnamed enum value rather than rejected.
            instance.status = (global::Pb.PBReviewResultResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 18: {
            instance.OpenUrl = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          }
        }
        // Decodes the full key, which may use bytes after n, so that an unknown field can be
        // skipped by its wire type instead of breaking the parse.
        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)n, stream);
        uint field = key.Field;
        // Field number 0 is invalid in protobuf, so it signals corrupt or misaligned input.
        if(field == 0) {
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBReviewResultResp DeserializeLengthDelimited(System.IO.Stream stream, PBReviewResultResp instance) {
      // The limit is absolute: the prefix value plus the position after the prefix. For example,
      // prefix 5 read from position 0 leaves Position at 1, so the limit is 6.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Reaching the limit exactly ends the message, while passing it means the last field ran
        // past the declared length; unlike plain Deserialize, end of stream before the limit is an
        // error here.
        if (stream.Position == limit) break;
        else if (stream.Position > limit) {
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int n = stream.ReadByte();
        if (n == -1)throw new System.IO.EndOfStreamException();
        switch (n)
        {
          case  8: {
            instance.status = (global::Pb.PBReviewResultResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 18: {
            instance.OpenUrl = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          }
        }
        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)n, stream);
        uint field = key.Field;
        if(field == 0) {
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }

      return instance;
    }

    public static PBReviewResultResp DeserializeLength(System.IO.Stream stream, int length, PBReviewResultResp instance)
    {
      // The limit is computed from the caller's length instead of a prefix; the checks that follow
      // are the same as in DeserializeLengthDelimited.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position == limit) break;
        else if (stream.Position > limit) {
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int n = stream.ReadByte();
        if (n == -1)throw new System.IO.EndOfStreamException();
        switch (n)
        {
          case  8: {
            instance.status = (global::Pb.PBReviewResultResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }
          case 18: {
            instance.OpenUrl = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          }
        }
        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)n, stream);
        uint field = key.Field;
        if(field == 0) {
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static void Serialize(System.IO.Stream stream, PBReviewResultResp instance) {
      MemoryStream mem_stream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Status is written even when it is SUCCESS (0), so a SUCCESS message with a null OpenUrl
      // encodes as the two bytes 8, 0.
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
      // A null OpenUrl is left out and decodes back as null; an empty string is still written as
      // tag 18 with length 0.
      if(instance.OpenUrl != null) {
        stream.WriteByte(18);
        // The string goes out as its UTF-8 byte count followed by those bytes, so a three-letter
        // ASCII URL becomes 18, 3 and then three bytes.
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.OpenUrl));
      }
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(mem_stream);
    }

    public static byte[] SerializeToBytes(PBReviewResultResp instance) {
      using(var ms = new System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// The body is serialized to an array first because its byte count has to be written as a
    /// varint before the body itself.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBReviewResultResp instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

    public Pb.PBReviewResultResp.Status status { get; set; }

    public string OpenUrl { get; set; }


    // Properties
    public override uint CmdNo { get{ return (uint)CommandNo.COMMAND_NO; } }

    /// <summary>
    /// MemoryStream.ToArray still returns the contents after Close, so closing first loses no data.
    /// </summary>
    public override byte[] Serializer()
    {
        using(var ms = new MemoryStream())
        {
          Serialize(ms, this);
          ms.Close();
          return ms.ToArray();
        }
    }

    /// <summary>
    /// Decodes into this object and returns it, so values not present in the buffer remain from
    /// before.
    /// </summary>
    public override System.Object Deserializer(byte[] i_Buffer)
    {
      return Deserialize(i_Buffer, this);
    }

    /// <summary>
    /// Gives the enum name, such as "Status: FAILED"; OpenUrl is not included.
    /// </summary>
    public override String GetDesc()
    {
      return "Status: " + status;

    }

    /// <summary>
    /// SUCCESS being 0 also makes it the status of a freshly constructed instance.
    /// </summary>
    public enum Status {
			SUCCESS = 0,
			FAILED = 1,
		}

		}

  /// <summary>
  /// Carries two repeated varint fields, field 1 GameRulesId and field 2 RoomId; CmdNo reports
  /// 20200 for it.
  /// </summary>
  [global::System.Serializable]
  public class PBRoomInfo : PBBase {
		public enum CommandNo
		{
			COMMAND_NO = 20200,
		}
		

    public PBRoomInfo() {
    }

    public static PBRoomInfo Deserialize(System.IO.Stream stream) {
      PBRoomInfo instance = new PBRoomInfo();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBRoomInfo DeserializeLengthDelimited(System.IO.Stream stream) {
      PBRoomInfo instance = new PBRoomInfo();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBRoomInfo DeserializeLength(System.IO.Stream stream, int length) {
      PBRoomInfo instance = new PBRoomInfo();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBRoomInfo Deserialize(byte[] buffer) {
      PBRoomInfo instance = new PBRoomInfo();
      using(var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static PBRoomInfo Deserialize(byte[] buffer, PBRoomInfo instance) {
      using(var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static PBRoomInfo Deserialize(System.IO.Stream stream, PBRoomInfo instance) {
      // Lists are created only when missing, so a decoded instance always has non-null lists; an
      // existing list is appended to, not cleared, so decoding the same bytes twice into one
      // instance doubles every entry.
      if(instance.GameRulesId == null)
        instance.GameRulesId = new List<int>();
      if(instance.RoomId == null)
        instance.RoomId = new List<long>();
      while (true)
      {
        int n = stream.ReadByte();
        if (n == -1)break;
        switch (n)
        {
          // Tag 8 is field 1 and tag 16 is field 2, both varint; each tag carries a single
          // element, so only the unpacked form, with one tag per value, is read here.
          case  8: {
            // The value is read as a 64-bit varint and truncated to int: -1 is written as ulong
            // 0xFFFFFFFFFFFFFFFF, which takes ten varint bytes, and casts back to -1.
            instance.GameRulesId.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          }
          case 16: {
            instance.RoomId.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          }
        }
        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)n, stream);
        uint field = key.Field;
        if(field == 0) {
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBRoomInfo DeserializeLengthDelimited(System.IO.Stream stream, PBRoomInfo instance) {
      if(instance.GameRulesId == null)
        instance.GameRulesId = new List<int>();
      if(instance.RoomId == null)
        instance.RoomId = new List<long>();
      // The lists are prepared before the prefix is read; the limit is the prefix value plus the
      // position after the prefix, as in the review response.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if (stream.Position == limit) break;
        else if (stream.Position > limit) {
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int n = stream.ReadByte();
        if (n == -1)throw new System.IO.EndOfStreamException();
        switch (n)
        {
          case  8: {
            instance.GameRulesId.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          }
          case 16: {
            instance.RoomId.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          }
        }
        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)n, stream);
        uint field = key.Field;
        if(field == 0) {
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }

      return instance;
    }

    public static PBRoomInfo DeserializeLength(System.IO.Stream stream, int length, PBRoomInfo instance)
    {
      if(instance.GameRulesId == null)
        instance.GameRulesId = new List<int>();
      if(instance.RoomId == null)
        instance.RoomId = new List<long>();
      // The lists are prepared first, then reading stops after the caller's length exactly, as in
      // the other bounded decoder.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position == limit) break;
        else if (stream.Position > limit) {
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int n = stream.ReadByte();
        if (n == -1)throw new System.IO.EndOfStreamException();
        switch (n)
        {
          case  8: {
            instance.GameRulesId.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          }
          case 16: {
            instance.RoomId.Add((long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          }
        }
        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)n, stream);
        uint field = key.Field;
        if(field == 0) {
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static void Serialize(System.IO.Stream stream, PBRoomInfo instance) {
      MemoryStream mem_stream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // A null list writes nothing; otherwise each element gets its own tag byte, in list order,
      // so three room ids produce three tag-16 entries.
      if(instance.GameRulesId != null) {
        foreach(var instance_element in instance.GameRulesId)
        {
          stream.WriteByte(8);
          // A negative int sign-extends to 64 bits when cast to ulong, so it takes ten varint
          // bytes; this matches the truncating cast on read.
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance_element);
        }
      }
      if(instance.RoomId != null) {
        foreach(var instance_element in instance.RoomId)
        {
          stream.WriteByte(16);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance_element);
        }
      }
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(mem_stream);
    }

    public static byte[] SerializeToBytes(PBRoomInfo instance) {
      using(var ms = new System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(System.IO.Stream stream, PBRoomInfo instance)
    {
      // The body is built first so its length can precede it as a varint.
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

    /// <summary>
    /// Null until it is assigned or deserialized; Serialize writes nothing for it when it is null
    /// or empty.
    /// </summary>
    public List<int> GameRulesId { get; set; }

    public List<long> RoomId { get; set; }


    // Properties
    public override uint CmdNo { get{ return (uint)CommandNo.COMMAND_NO; } }

    public override byte[] Serializer()
    {
        using(var ms = new MemoryStream())
        {
          Serialize(ms, this);
          ms.Close();
          return ms.ToArray();
        }
    }

    public override System.Object Deserializer(byte[] i_Buffer)
    {
      // Decodes into this object, so ids are appended after any already in its lists.
      return Deserialize(i_Buffer, this);
    }

    /// <summary>
    /// Writes one line per non-empty list; each entry is a space, the decimal value, the GetHex
    /// text and a semicolon, and the result is an empty string when both lists are empty.
    /// </summary>
    public override String GetDesc()
    {
      StringBuilder sb = new StringBuilder();
      if(CObjectExtension.IsValid(GameRulesId) && GameRulesId.Count > 0)
      {
         sb.Append("GameRuleID:");
         foreach(int gameRuleId in GameRulesId)
         {
           sb.Append(" " + gameRuleId + PBStrBase.GetHex(gameRuleId) + ";");
         }
           sb.Append("\n");
       }

      if(CObjectExtension.IsValid(RoomId) && RoomId.Count > 0)
      {
         sb.Append("RoomID:");
         foreach(long roomId in RoomId)
         {
           sb.Append(" " + roomId + PBStrBase.GetHex(roomId) + ";");
         }
           sb.Append("\n");
       }

      return sb.ToString();
    }

		}

  #pragma warning restore 1591
}
