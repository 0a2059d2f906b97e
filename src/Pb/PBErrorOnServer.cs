/*
 * Encodes and decodes, in protocol buffers wire format, an error message that carries a numeric
 * command number and two required text fields. It is a PBBase subclass that reports its own
 * command number. The static Deserialize overloads either read until the stream ends or stop at a
 * byte limit taken from a length prefix or an argument. In each case they store the three known
 * fields and skip any others. Serialize writes the fields in field order, and the byte-array,
 * length-prefixed and instance Serializer/Deserializer members all build on these static methods.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
  [global::System.Serializable]
  public class PBErrorOnServer : PBBase {

    public PBErrorOnServer () {}
    /// <summary>
    /// Sent as field 1 in varint form through a ulong cast. A negative value becomes a large
    /// unsigned number on the wire and casts back to the same long when read.
    /// </summary>
    public long RequestedCommandNo { get; set; }

    public string Reason { get; set; }

    public string Detail { get; set; }

    public static PBErrorOnServer Deserialize (Stream stream) {
      var instance = new PBErrorOnServer();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBErrorOnServer DeserializeLengthDelimited (Stream stream) {
      PBErrorOnServer instance = new PBErrorOnServer();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBErrorOnServer DeserializeLength (Stream stream, int length) {
      PBErrorOnServer instance = new PBErrorOnServer();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBErrorOnServer Deserialize (byte[] buffer) {
      PBErrorOnServer instance = new PBErrorOnServer();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Fills the caller's instance rather than a new one, so any field missing from the buffer
    /// keeps whatever value the instance already held.
    /// </summary>
    public static PBErrorOnServer Deserialize (byte[] buffer, PBErrorOnServer instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Each key byte is field number × 8 + wire type, so 8 is field 1 as a varint, and 18 and 26
    /// are fields 2 and 3 as length-prefixed strings. The loop ends only at end of stream, so it
    /// consumes everything left in it. If a field appears twice, the later value overwrites the
    /// earlier one.
    /// </summary>
    public static PBErrorOnServer Deserialize (Stream stream, PBErrorOnServer instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte) {
          case 8:
            instance.RequestedCommandNo = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.Reason = ProtocolParser.ReadString(stream);
            continue;
          case 26:
            instance.Detail = ProtocolParser.ReadString(stream);
            continue;
          // Any other key, including one longer than a byte, is completed by ReadKey and its value
          // skipped. Field number 0 is never valid, so it aborts the read.
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    /// <summary>
    /// Reads a varint byte count first and stops at Position plus that count; this needs a stream
    /// that reports Position. For example, a prefix of 5 read from position 0 leaves Position at 1,
    /// so the limit is 6.
    /// </summary>
    public static PBErrorOnServer DeserializeLengthDelimited (Stream stream, PBErrorOnServer instance) {
      long length = ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position < limit) {
          int keyByte = stream.ReadByte();
          if (keyByte != -1) {
            switch (keyByte) {
              case 8:
                instance.RequestedCommandNo = (long)ProtocolParser.ReadUInt64(stream);
                continue;
              case 18:
                instance.Reason = ProtocolParser.ReadString(stream);
                continue;
              case 26:
                instance.Detail = ProtocolParser.ReadString(stream);
                continue;
              default:
                Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
                uint field = key.Field;
                if (field == 0U)
                  throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
                continue;
            }
          } else
            throw new EndOfStreamException();
        } else
          break;
      }
      // A field whose bytes run past the limit leaves Position beyond it. That case is rejected
      // here, while running out of stream before the limit throws inside the loop.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    /// <summary>
    /// Same bounded loop as the length-delimited reader, but the byte count comes from the caller
    /// instead of a prefix in the stream.
    /// </summary>
    public static PBErrorOnServer DeserializeLength (Stream stream, int length, PBErrorOnServer instance) {
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position < limit) {
          int keyByte = stream.ReadByte();
          if (keyByte != -1) {
            switch (keyByte) {
              case 8:
                instance.RequestedCommandNo = (long)ProtocolParser.ReadUInt64(stream);
                continue;
              case 18:
                instance.Reason = ProtocolParser.ReadString(stream);
                continue;
              case 26:
                instance.Detail = ProtocolParser.ReadString(stream);
                continue;
              default:
                Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
                uint field = key.Field;
                if (field == 0U)
                  throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
                continue;
            }
          } else
            throw new EndOfStreamException();
        } else
          break;
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    /// <summary>
    /// Writes all three fields unconditionally, even when RequestedCommandNo is 0, in field order
    /// 1, 2, 3 with the strings UTF-8 encoded.
    /// </summary>
    public static void Serialize (Stream stream, PBErrorOnServer instance) {
      MemoryStream ms = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.RequestedCommandNo);
      // These checks run after earlier fields have already gone to the stream, so a null string
      // leaves a partial message written before the exception.
      if (instance.Reason == null)
        throw new ArgumentNullException("Reason", "Required by proto specification.");
      stream.WriteByte(18);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Reason));
      if (instance.Detail == null)
        throw new ArgumentNullException("Detail", "Required by proto specification.");
      stream.WriteByte(26);
      ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Detail));
      ProtocolParser.Stack.Push(ms);
    }

    public static byte[] SerializeToBytes (PBErrorOnServer instance) {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Serializes into a temporary buffer first, because the varint length prefix must be known
    /// before the body is written.
    /// </summary>
    public static void SerializeLengthDelimited (Stream stream, PBErrorOnServer instance) {
      var data = PBErrorOnServer.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) data.Length);
      stream.Write(data, 0, data.Length);
    }

    public enum CommandNo { COMMAND_NO = 990101 }
    /// <summary>
    /// Exposes the fixed enum value to PBBase callers as a uint.
    /// </summary>
    public override uint CmdNo { get { return (uint) CommandNo.COMMAND_NO; } }

    public override byte[] Serializer()
    {
      using (MemoryStream memStream = new MemoryStream()) {
        PBErrorOnServer.Serialize(memStream, this);
        memStream.Close();
        return memStream.ToArray();
      }
    }

    /// <summary>
    /// Decodes into this object and returns it, so fields absent from the buffer keep their current
    /// values.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return PBErrorOnServer.Deserialize(i_Buffer, this);
    }

    /// <summary>
    /// The text labelled CmdNo shows RequestedCommandNo, not the CmdNo property.
    /// </summary>
    public override string GetDesc()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("CmdNo: " + RequestedCommandNo)
        .Append(" Reason: " + Reason)
        .Append(" Detail: " + Detail)
        .Append("\n");
      return sb.ToString();
    }
  }
}
