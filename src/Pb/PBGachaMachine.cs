/*
 * Defines a message with no fields whose whole wire form is empty. Every field on input is
 * skipped, and nothing is written on output. The static overloads follow the same reading pattern
 * as the other messages: read to end of stream, read a varint length prefix, or read a
 * caller-given length. The PBBase overrides expose its fixed command number and route Serializer
 * and Deserializer through those static methods.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace Pb {
  #region Messages
  /// <summary>
  /// ガチャ情報
  /// </summary>
  [global::System.Serializable]
  public class PBGachaMachine : PBBase {
    
    public static PBGachaMachine Deserialize(global::System.IO.Stream stream)
    {
        PBGachaMachine instance = new PBGachaMachine();
        PBGachaMachine.Deserialize(stream, instance);
        return instance;
    }

    public static PBGachaMachine DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
        PBGachaMachine instance = new PBGachaMachine();
        PBGachaMachine.DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    public static PBGachaMachine DeserializeLength(global::System.IO.Stream stream, int length)
    {
        PBGachaMachine instance = new PBGachaMachine();
        PBGachaMachine.DeserializeLength(stream, length, instance);
        return instance;
    }

    public static PBGachaMachine Deserialize(byte[] buffer)
    {
        PBGachaMachine instance = new PBGachaMachine();
        using (var ms = new global::System.IO.MemoryStream(buffer))
            PBGachaMachine.Deserialize(ms, instance);
        return instance;
    }

    public static PBGachaMachine Deserialize(byte[] buffer, PBGachaMachine instance)
    {
        using (var ms = new global::System.IO.MemoryStream(buffer))
            PBGachaMachine.Deserialize(ms, instance);
        return instance;
    }

    /// <summary>
    /// Every key read here is decoded and skipped, so the returned instance is unchanged whatever
    /// the input holds. An empty stream returns at once.
    /// </summary>
    public static PBGachaMachine Deserialize(global::System.IO.Stream stream, PBGachaMachine instance)
    {
        while (true)
        {
            int keyByte = stream.ReadByte();
            if (keyByte == -1)
                break;
            // ReadKey finishes decoding the key from its first byte. SkipKey then moves past the
            // value by wire type, so the stream stays aligned for the next key.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0U)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
        return instance;
    }

    /// <summary>
    /// Parses within the varint-prefixed byte count, skipping each field. If a skipped value ends
    /// beyond the bound, the Position check below throws.
    /// </summary>
    public static PBGachaMachine DeserializeLengthDelimited(global::System.IO.Stream stream, PBGachaMachine instance)
    {
        long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        long position = stream.Position;
        while (true)
        {
            if (stream.Position < position + length)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field == 0U)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            else
                break;
        }
        if (stream.Position == position + length)
            return instance;
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }

    /// <summary>
    /// The caller passes the byte count, and no prefix is read. A length of 0 returns immediately.
    /// </summary>
    public static PBGachaMachine DeserializeLength(global::System.IO.Stream stream, int length, PBGachaMachine instance)
    {
        long position = stream.Position;
        while (true)
        {
            if (stream.Position < position + length)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field == 0U)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            else
                break;
        }
        if (stream.Position == position + length)
            return instance;
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }

    /// <summary>
    /// No bytes are written, so the serialized form of this message is empty.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, PBGachaMachine instance)
    {
        var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
    }

    public static byte[] SerializeToBytes(PBGachaMachine instance)
    {
        using (var ms = new global::System.IO.MemoryStream())
        {
            PBGachaMachine.Serialize(ms, instance);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Because the body is empty, this writes only a length prefix of 0, the single byte 00.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBGachaMachine instance)
    {
        byte[] Data = SerializeToBytes(instance);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)Data.Length);
        stream.Write(Data, 0, Data.Length);
    }
    public enum CommandNo
    {
      /// <summary>
      /// CmdNo returns this value as a uint.
      /// </summary>
      COMMAND_NO = 130000,
    }
        #region implements

    /// <summary>PBGachaMachine CommandNo</summary>
    public override uint CmdNo {
      get {
        return (uint)CommandNo.COMMAND_NO;
      }
    }

    /// <summary>
    /// 序列化
    /// </summary>
    /// <returns>序列化</returns>
        public override byte[] Serializer()
    {
        // Returns an empty array, since Serialize writes nothing.
        using (var ms = new global::System.IO.MemoryStream())
        {
            PBGachaMachine.Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
        }
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="i_Buffer">数据</param>
    /// <returns>反序列化</returns>
    public override object  Deserializer(byte[] i_Buffer)
    {
        // Returns this same instance, because skipping fields leaves no state to fill in.
        return Deserialize(i_Buffer, this);
    }
    /// <summary>
    /// 获取描述
    /// </summary>
    /// <returns>描述</returns>
    public override string GetDesc()
    {
        // The message has no fields to describe, so it returns the NO_PARAM value from PBBase.
        return NO_PARAM;
    }
    #endregion
  }
  
  #endregion
  
}

#pragma warning restore 1591, 0612, 3021
#endregion
