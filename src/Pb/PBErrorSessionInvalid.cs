/*
 * Decodes and encodes an empty notice message in the protocol buffers wire format and reports its
 * command number through PBBase. The three stream readers each repeat the same loop inline: read a
 * key, throw on field id 0, then skip the field. The whole-stream reader stops at end of stream.
 * The two length-based readers stop at a computed limit and insist on landing exactly on it.
 * Serializer and SerializeToBytes both produce an empty array, because Serialize writes nothing.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
  /// <summary>
  /// Notice that the session is no longer valid. It carries no fields, so its encoded body is
  /// always empty.
  /// </summary>
  [global::System.Serializable]
  public class PBErrorSessionInvalid : PBBase
  {

    public PBErrorSessionInvalid () {}

    public static PBErrorSessionInvalid Deserialize (Stream stream) {
      var instance = new PBErrorSessionInvalid();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBErrorSessionInvalid DeserializeLengthDelimited (Stream stream) {
      PBErrorSessionInvalid instance = new PBErrorSessionInvalid();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBErrorSessionInvalid DeserializeLength (Stream stream, int length) {
      PBErrorSessionInvalid instance = new PBErrorSessionInvalid();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// A zero-length buffer yields a fresh instance. The using statement disposes the MemoryStream
    /// once the single Deserialize call returns.
    /// </summary>
    public static PBErrorSessionInvalid Deserialize (byte[] buffer) {
      PBErrorSessionInvalid instance = new PBErrorSessionInvalid();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static PBErrorSessionInvalid Deserialize (byte[] buffer, PBErrorSessionInvalid instance) {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Every tag is unknown to this type and gets skipped, so any payload is accepted and discarded
    /// as long as its field numbers are nonzero.
    /// </summary>
    public static PBErrorSessionInvalid Deserialize (Stream stream, PBErrorSessionInvalid instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // ReadKey is given the stream as well as the first byte, so a key longer than one byte can
        // be completed before SkipKey moves past the field's value.
        Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
        uint field = key.Field;
        if (field == 0U)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBErrorSessionInvalid DeserializeLengthDelimited (Stream stream, PBErrorSessionInvalid instance) {
      // Position is taken after the prefix has been read, so limit marks the end of the body. A
      // prefix of 0 leaves limit equal to Position, and the loop never runs.
      long length = ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position < limit) {
          // Hitting end of stream before limit means the prefix promised more bytes than exist,
          // which throws EndOfStreamException.
          int keyByte = stream.ReadByte();
          if (keyByte != -1){
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
          } else
            throw new EndOfStreamException();
        } else
          break;
      }
      // Position beyond limit means the last skipped field extended past the declared length.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    /// <summary>
    /// Works like DeserializeLengthDelimited, but the caller supplies the body length instead of a
    /// prefix being read from the stream. A length of 0 returns the instance untouched.
    /// </summary>
    public static PBErrorSessionInvalid DeserializeLength (Stream stream, int length, PBErrorSessionInvalid instance) {
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position < limit) {
          int keyByte = stream.ReadByte();
          if (keyByte != -1){
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0U)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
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
    /// Writes nothing, so SerializeLengthDelimited emits only a zero length prefix.
    /// </summary>
    public static void Serialize (Stream stream, PBErrorSessionInvalid instance) {
      MemoryStream ms = ProtocolParser.Stack.Pop();
      ProtocolParser.Stack.Push(ms);
    }

    public static byte[] SerializeToBytes (PBErrorSessionInvalid instance) {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited (Stream stream, PBErrorSessionInvalid instance) {
      var data = PBErrorSessionInvalid.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) data.Length);
      stream.Write(data, 0, data.Length);
    }

    public enum CommandNo { COMMAND_NO = 990201 }
    public override uint CmdNo { get { return (uint) CommandNo.COMMAND_NO; } }

    public override byte[] Serializer()
    {
      using (MemoryStream memStream = new MemoryStream()) {
        PBErrorSessionInvalid.Serialize(memStream, this);
        // ToArray still reads the buffer after Close, so the result is the written bytes, here
        // always none.
        memStream.Close();
        return memStream.ToArray();
      }
    }

    public override object Deserializer(byte[] i_Buffer)
    {
      // Decodes into this instance and returns it, discarding every field the buffer holds.
      return PBErrorSessionInvalid.Deserialize(i_Buffer, this);
    }

    public override string GetDesc()
    {
      // With no fields to show, the description is the NO_PARAM value.
      return NO_PARAM;
    }
  }
}
