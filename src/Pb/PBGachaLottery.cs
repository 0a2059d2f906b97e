/*
 * Encodes and decodes, in protocol buffers wire format, a message holding one integer machine id
 * as field 1, and reports its own command number through PBBase. The static readers either run to
 * end of stream or stop at a byte limit from a length prefix or an argument. They treat only key
 * byte 8 as the id and skip every other field. Serialize writes that single field, and the
 * byte-array, length-prefixed and instance members wrap it.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
  [global::System.Serializable]
  public class PBGachaLottery : PBBase {
    public PBGachaLottery () {}
    /// <summary>
    /// Written as a varint through a ulong cast, so a negative int is sign-extended. For example,
    /// -1 goes out as ulong.MaxValue and the (int) cast on reading restores -1.
    /// </summary>
    public int MachineId { get; set; }

    public static PBGachaLottery Deserialize (Stream stream) {
      var instance = new PBGachaLottery();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBGachaLottery DeserializeLengthDelimited (Stream stream) {
      PBGachaLottery instance = new PBGachaLottery();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBGachaLottery DeserializeLength (Stream stream, int length) {
      PBGachaLottery instance = new PBGachaLottery();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBGachaLottery Deserialize (byte[] buffer) {
      PBGachaLottery instance = new PBGachaLottery();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Updates the given instance; if the buffer lacks field 1, MachineId keeps its earlier value.
    /// </summary>
    public static PBGachaLottery Deserialize (byte[] buffer, PBGachaLottery instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Key byte 8 is field 1 as a varint; everything else is read as a full key and skipped, with
    /// field 0 rejected. Reading continues to end of stream, and a repeated field 1 leaves the last
    /// value.
    /// </summary>
    public static PBGachaLottery Deserialize (Stream stream, PBGachaLottery instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        if (keyByte != 8) {
          Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
          uint field = key.Field;
          if (field == 0U)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
        } else {
          instance.MachineId = (int)ProtocolParser.ReadUInt64(stream);
          continue;
        }
      }
      return instance;
    }

    /// <summary>
    /// The varint prefix gives the body length, and the loop stops at Position plus that length.
    /// Hitting end of stream first throws EndOfStreamException.
    /// </summary>
    public static PBGachaLottery DeserializeLengthDelimited (Stream stream, PBGachaLottery instance) {
      long length = ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position < limit) {
          int keyByte = stream.ReadByte();
          if (keyByte != -1) {
            if (keyByte != 8) {
              Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
              uint field = key.Field;
              if (field == 0U)
                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              ProtocolParser.SkipKey(stream, key);
            } else {
              instance.MachineId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
            }
          } else
            throw new EndOfStreamException();
        } else
          break;
      }
      // Reached when the last value read overran the limit, which leaves Position beyond it.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    /// <summary>
    /// Uses a caller-supplied byte count in place of a prefix read from the stream.
    /// </summary>
    public static PBGachaLottery DeserializeLength (Stream stream, int length, PBGachaLottery instance) {
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position < limit) {
          int keyByte = stream.ReadByte();
          if (keyByte != -1) {
            if (keyByte != 8) {
              Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
              uint field = key.Field;
              if (field == 0U)
                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              ProtocolParser.SkipKey(stream, key);
            } else {
              instance.MachineId = (int)ProtocolParser.ReadUInt64(stream);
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
    /// Always writes field 1, even for 0, so a message is never empty. An id of 5 produces the two
    /// bytes 8, 5.
    /// </summary>
    public static void Serialize (Stream stream, PBGachaLottery instance) {
      MemoryStream ms = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.MachineId);
      ProtocolParser.Stack.Push(ms);
    }

    public static byte[] SerializeToBytes (PBGachaLottery instance) {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Buffers the body to learn its length. With an id of 5, the body is 2 bytes, so the prefix is
    /// 2.
    /// </summary>
    public static void SerializeLengthDelimited (Stream stream, PBGachaLottery instance) {
      var data = PBGachaLottery.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) data.Length);
      stream.Write(data, 0, data.Length);
    }

    public enum CommandNo { COMMAND_NO = 130110 };
    public override uint CmdNo { get { return (uint) CommandNo.COMMAND_NO; } }

    public override byte[] Serializer()
    {
      using (MemoryStream memStream = new MemoryStream()) {
        PBGachaLottery.Serialize(memStream, this);
        memStream.Close();
        return memStream.ToArray();
      }
    }

    /// <summary>
    /// Decodes into this object and returns it.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return PBGachaLottery.Deserialize(i_Buffer, this);
    }

    public override string GetDesc()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("MachineID: " + MachineId)
        .Append("\n");
      return sb.ToString();
    }
  }
}
