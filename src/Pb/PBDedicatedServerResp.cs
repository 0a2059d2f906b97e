/*
 * Encodes and decodes a protocol-buffer message with five fields (status, room name, two team room
 * numbers and a room id) using the SilentOrbit ProtocolParser helpers, and exposes it through the
 * PBBase overrides. Each decoding entry point leads into one of three loops: read to end of
 * stream, read a varint length prefix and then a bounded span, or read a span whose length the
 * caller gives. Each loop fills either an instance passed in or a newly created one. Encoding goes
 * through Serialize, which SerializeToBytes, SerializeLengthDelimited and Serializer wrap.
 */
using System.Collections.Generic;

namespace Pb {
  [System.Serializable]
  public class PBDedicatedServerResp : PBBase {
    /// <summary>
    /// The value CmdNo returns.
    /// </summary>
    public enum CommandNo {
      COMMAND_NO = 20001
    }

    /// <summary>
    /// Result codes carried in field 1. The members take the implicit values 0 to 4, so SUCCESS is
    /// 0, which is also the status of a new instance.
    /// </summary>
    public enum Status {
      SUCCESS,
      ERROR_ROOM_NOT_FOUND,
      ERROR_SET_OPTIONAL,
      ROOM_IS_INGAME,
      ROOM_IS_EXIT
    }

    public PBDedicatedServerResp() { }

    /// <summary>
    /// Reads fields until the stream reports its end, so the stream must hold exactly one message
    /// with nothing after it.
    /// </summary>
    public static PBDedicatedServerResp Deserialize(System.IO.Stream stream)
    {
      PBDedicatedServerResp instance = new PBDedicatedServerResp();
      PBDedicatedServerResp.Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count before the message body; the instance overload does the bounds
    /// checks.
    /// </summary>
    public static PBDedicatedServerResp DeserializeLengthDelimited(System.IO.Stream stream)
    {
      PBDedicatedServerResp instance = new PBDedicatedServerResp();
      PBDedicatedServerResp.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// For callers that already know the body length; no prefix is read.
    /// </summary>
    public static PBDedicatedServerResp DeserializeLength(System.IO.Stream stream, int length)
    {
      PBDedicatedServerResp instance = new PBDedicatedServerResp();
      PBDedicatedServerResp.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBDedicatedServerResp Deserialize(byte[] buffer)
    {
      PBDedicatedServerResp instance = new PBDedicatedServerResp();
      using(System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        PBDedicatedServerResp.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Fills the given instance instead of a new one, so fields absent from the buffer keep the
    /// values the instance already had.
    /// </summary>
    public static PBDedicatedServerResp Deserialize(byte[] buffer, PBDedicatedServerResp instance)
    {
      using(System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        PBDedicatedServerResp.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Key bytes are the field number times eight plus the wire type. So 8 is field 1 as a varint,
    /// 18, 26 and 34 are fields 2 to 4 as length-prefixed strings, and 40 is field 5 as a varint. A
    /// field that appears twice overwrites the earlier value.
    /// </summary>
    public static PBDedicatedServerResp Deserialize(System.IO.Stream stream, PBDedicatedServerResp instance)
    {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte) {
          case 8:
            // The varint is cast straight to the enum, so a small number outside 0 to 4 still
            // loads, as an unnamed Status value.
            instance.status = ((PBDedicatedServerResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          case 18:
            instance.RoomName = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.RoomNumberTeam0 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 34:
            instance.RoomNumberTeam1 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          case 40:
            // RoomId travels as the unsigned 64-bit form of the long and is cast back here,
            // matching the (ulong) cast in Serialize.
            instance.RoomId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Any other key byte, including the first byte of a multi-byte key, goes to ReadKey to
            // finish decoding. The field's payload is then skipped by wire type, so fields this
            // class does not know are tolerated.
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            // Field number 0 is never valid in protobuf, so a zero here means the stream is
            // misaligned, and decoding stops with an exception.
            if ((int) field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    /// <summary>
    /// Reads a UInt32 varint length and decodes only that many bytes after it, using
    /// stream.Position to track the limit. Example: a one-byte prefix of 7 read at position 10
    /// leaves the position at 11, so the limit is 18.
    /// </summary>
    public static PBDedicatedServerResp DeserializeLengthDelimited(System.IO.Stream stream, PBDedicatedServerResp instance)
    {
      long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position < limit) {
          int keyByte = stream.ReadByte();
          // Running out of data before the limit means a truncated message here, unlike the
          // unbounded overload, where end of stream ends decoding normally.
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.status = ((PBDedicatedServerResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 18:
              instance.RoomName = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 26:
              instance.RoomNumberTeam0 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 34:
              instance.RoomNumberTeam1 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 40:
              instance.RoomId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            default:
              SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
              uint field = key.Field;
              if ((int) field == 0)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        } else
          break;
      }
      // A field whose payload ran beyond the limit leaves the position past it, and that is
      // rejected.
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static PBDedicatedServerResp DeserializeLength(System.IO.Stream stream, int length, PBDedicatedServerResp instance)
    {
      // The limit comes from the current position plus the length argument instead of a prefix
      // read from the stream.
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position < limit) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.status = ((PBDedicatedServerResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
              continue;
            case 18:
              instance.RoomName = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 26:
              instance.RoomNumberTeam0 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 34:
              instance.RoomNumberTeam1 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 40:
              instance.RoomId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            default:
              SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
              uint field = key.Field;
              if ((int) field == 0)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        } else
          break;
      }
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }

    /// <summary>
    /// Writes fields in number order. Status and RoomId are always written, even when 0, while each
    /// string is written only when it is not null. An empty string still produces its key and a
    /// zero length. Strings go out as UTF-8 bytes behind a length prefix.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, PBDedicatedServerResp instance)
    {
      System.IO.MemoryStream msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.status);
      if (instance.RoomName != null) {
        stream.WriteByte(18);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.RoomName));
      }
      if (instance.RoomNumberTeam0 != null) {
        stream.WriteByte(26);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.RoomNumberTeam0));
      }
      if (instance.RoomNumberTeam1 != null) {
        stream.WriteByte(34);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.RoomNumberTeam1));
      }
      stream.WriteByte(40);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.RoomId);
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }

    /// <summary>
    /// Encodes to an array first so the length is known, then writes that length as a varint
    /// followed by the bytes, the layout DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBDedicatedServerResp instance)
    {
      byte[] buffer = PBDedicatedServerResp.SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

    public static byte[] SerializeToBytes(PBDedicatedServerResp instance)
    {
      using(System.IO.MemoryStream ms = new System.IO.MemoryStream())
        {
          PBDedicatedServerResp.Serialize(ms, instance);
          return ms.ToArray();
        }
    }


    public PBDedicatedServerResp.Status status { get; set; }

    public string RoomName { get; set; }

    public string RoomNumberTeam0 { get; set; }

    public string RoomNumberTeam1 { get; set; }

    public long RoomId { get; set; }

    public override uint CmdNo {
      get {
        return (uint) CommandNo.COMMAND_NO;
      }
    }

    /// <summary>
    /// MemoryStream.ToArray still returns the contents after Close, so closing before taking the
    /// array loses nothing.
    /// </summary>
    public override byte[] Serializer(){
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream ())
      {
        PBDedicatedServerResp.Serialize(ms, this);
        ms.Close();
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Decodes into this object and returns it, so earlier values survive wherever the buffer omits
    /// a field.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer){
      return Deserialize(i_Buffer, this);
    }

    /// <summary>
    /// Produces one line of text ending in a newline. Null strings show as empty text, and Status
    /// shows its name, or its number when it has no name.
    /// </summary>
    public override string GetDesc()
    {
      System.Text.StringBuilder builder = new System.Text.StringBuilder();
      return builder.Append("Status: " + status).Append(" ID: " + RoomId).Append(" InvCodeT0: " + RoomNumberTeam0).Append(" InvCodeT1: " + RoomNumberTeam1).Append(" RoomName: " + RoomName).Append("\n").ToString();
    }

  }
}
