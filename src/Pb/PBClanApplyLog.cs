/*
 * Represents a message with no fields of its own, known only by command number 51300. Each
 * deserialize loop skips whatever fields arrive, checking only that every key is well formed. The
 * bounded variants also check that reading ends exactly at the limit. Serialize writes nothing, so
 * the encoded payload is empty and the Serializer override returns a zero-length array.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
  [global::System.Serializable]
  public class PBClanApplyLog : PBBase {
    public PBClanApplyLog() {}

    public static PBClanApplyLog Deserialize(Stream stream) {
      var result = new PBClanApplyLog();
      Deserialize(stream, result);
      return result;
    }

    public static PBClanApplyLog DeserializeLengthDelimited(Stream stream) {
      var result = new PBClanApplyLog();
      DeserializeLengthDelimited(stream, result);
      return result;
    }

    public static PBClanApplyLog DeserializeLength(Stream stream, int length) {
      var result = new PBClanApplyLog();
      DeserializeLength(stream, length, result);
      return result;
    }

    public static PBClanApplyLog Deserialize(byte[] buffer) {
      var result = new PBClanApplyLog();
      using (MemoryStream source = new MemoryStream(buffer)) {
        Deserialize(source, result);
      }
      return result;
    }

    public static PBClanApplyLog Deserialize(byte[] buffer, PBClanApplyLog instance) {
      using (MemoryStream source = new MemoryStream(buffer)) {
        Deserialize(source, instance);
      }
      return instance;
    }

    /// <summary>
    /// With no known fields, every key goes through ReadKey and SkipKey, and the instance is
    /// returned unchanged.
    /// </summary>
    public static PBClanApplyLog Deserialize(Stream stream, PBClanApplyLog instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0u)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBClanApplyLog DeserializeLengthDelimited(Stream stream, PBClanApplyLog instance) {
      // The limit is the varint length prefix plus the position after it. A zero prefix ends the
      // loop at once.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0u)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBClanApplyLog DeserializeLength(Stream stream, int length, PBClanApplyLog instance) {
      long limit = stream.Position + length;
      while (true) {
        // Reading must finish exactly on the limit; a skipped field that crosses it throws.
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0u)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    /// <summary>
    /// Nothing is written, so SerializeToBytes yields zero bytes. The scratch stream is popped and
    /// pushed straight back, leaving the shared stack as it was.
    /// </summary>
    public static void Serialize(Stream stream, PBClanApplyLog instance) {
      MemoryStream scratch = ProtocolParser.Stack.Pop();
      ProtocolParser.Stack.Push(scratch);
    }

    public static byte[] SerializeToBytes(PBClanApplyLog instance) {
      using (MemoryStream target = new MemoryStream()) {
        Serialize(target, instance);
        return target.ToArray();
      }
    }

    /// <summary>
    /// With an empty payload, this writes only the length prefix for 0, which is a single 0x00
    /// byte.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBClanApplyLog instance) {
      byte[] payload = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)payload.Length);
      stream.Write(payload, 0, payload.Length);
    }
        
    public enum CommandNo {
	  COMMAND_NO = 51300,
	  }
	public override uint CmdNo
		{
			get
			{
				return 51300;
			}
		}

  	 public override byte[] Serializer() {
  		using (System.IO.MemoryStream vStream = new System.IO.MemoryStream()) {				
  			Serialize(vStream, this);
                vStream.Close();
  			return vStream.ToArray();
  		}
  	}

  	/// <summary>
  	/// Returns this same instance, since decoding sets no fields.
  	/// </summary>
  	public override object Deserializer(byte[] i_Buffer) {
  		return Deserialize(i_Buffer, this);
  	}

  }
  
}
