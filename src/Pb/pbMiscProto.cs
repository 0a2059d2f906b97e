/*
 * Two message classes translate between in-memory fields and the SilentOrbit protocol-buffer wire
 * format, and expose that translation through the PBBase members CmdNo, Serializer and
 * Deserializer. On the read side, every Deserialize overload funnels each tag byte into ReadField,
 * which fills the fields it recognises. Any other key is passed to SkipUnknown, which discards it.
 * ReadUntil confines reading to a byte limit for the length-bounded overloads, while
 * Deserialize(stream, instance) reads until end of stream. On the write side, Serialize emits each
 * tag byte followed by its value, and the byte-array and length-prefixed helpers wrap that same
 * call.
 */
#region Designer generated code

using sys = global::System;
using SilentOrbit.ProtocolBuffers;

namespace Pb {

  #region Messages
  [global::System.Serializable]
  public class PBGlobalTopicList : PBBase {

    /// <summary>
    /// The single member is the command number that CmdNo reports, cast to uint.
    /// </summary>
    public enum CommandNo : int {
    COMMAND_NO = 52001
    }
  
    public PBGlobalTopicList() {}

    public static PBGlobalTopicList Deserialize(System.IO.Stream stream)
    {
        var instance = new PBGlobalTopicList();
        Deserialize(stream, instance);
        return instance;
    }

    public static PBGlobalTopicList DeserializeLengthDelimited(System.IO.Stream stream)
    {
        var instance = new PBGlobalTopicList();
        DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    public static PBGlobalTopicList DeserializeLength(System.IO.Stream stream, int length)
    {
        var instance = new PBGlobalTopicList();
        DeserializeLength(stream, length, instance);
        return instance;
    }

    /// <summary>
    /// Wraps the buffer in a MemoryStream and reads it to its end, so the whole array must hold
    /// exactly one message.
    /// </summary>
    public static PBGlobalTopicList Deserialize(byte[] buffer)
    {
        var instance = new PBGlobalTopicList();
        using (var ms = new System.IO.MemoryStream(buffer))
        {
            Deserialize(ms, instance);
        }
        return instance;
    }

    /// <summary>
    /// Fields absent from the buffer keep whatever values the passed instance already held, so
    /// reusing an instance merges rather than resets.
    /// </summary>
    public static PBGlobalTopicList Deserialize(byte[] buffer, PBGlobalTopicList instance)
    {
        using (var ms = new System.IO.MemoryStream(buffer))
        {
            Deserialize(ms, instance);
        }
        return instance;
    }

    /// <summary>
    /// Each tag is the protobuf key (field &lt;&lt; 3 | wire type) that fits in one byte. Field 1
    /// as a string is 10, field 2 as a string is 18, and field 3 as a varint is 24. Returns false
    /// for any other byte so the caller can skip it.
    /// </summary>
    private static bool ReadField(System.IO.Stream stream, int tag, PBGlobalTopicList instance)
    {
        switch (tag)
        {
            case 10:
                instance.TopicName = ProtocolParser.ReadString(stream);
                return true;
            case 18:
                instance.SearchKeyword = ProtocolParser.ReadString(stream);
                return true;
            case 24:
                // The varint is truncated to 32 bits, which restores negative numbers written by
                // Serialize. For example, -1 goes out as ulong 0xFFFFFFFFFFFFFFFF and comes back
                // as -1.
                instance.ShownTopicNumbers = (int)ProtocolParser.ReadUInt64(stream);
                return true;
        }
        return false;
    }

    /// <summary>
    /// The tag byte already consumed is handed to ReadKey, which reads any further key bytes from
    /// the stream. A key with field number 0 can only come from a misaligned or corrupt stream, so
    /// it throws instead of skipping.
    /// </summary>
    private static void SkipUnknown(System.IO.Stream stream, int tag)
    {
        Key key = ProtocolParser.ReadKey((byte)tag, stream);
        if (key.Field == 0u)
        {
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        ProtocolParser.SkipKey(stream, key);
    }

    /// <summary>
    /// Stops only when Position lands exactly on the limit. A field that ran past it throws, and
    /// end of stream before the limit throws EndOfStreamException. The stream must support reading
    /// Position.
    /// </summary>
    private static PBGlobalTopicList ReadUntil(System.IO.Stream stream, long limit, PBGlobalTopicList instance)
    {
        while (true)
        {
            if (stream.Position >= limit)
            {
                if (stream.Position == limit)
                    break;
                throw new ProtocolBufferException("Read past max limit");
            }
            int tag = stream.ReadByte();
            if (tag == -1)
                throw new System.IO.EndOfStreamException();
            if (ReadField(stream, tag, instance))
                continue;
            SkipUnknown(stream, tag);
        }
        return instance;
    }

    /// <summary>
    /// Unlike ReadUntil, end of stream is the normal stop here, so this overload consumes
    /// everything left in the stream and cannot separate back-to-back messages.
    /// </summary>
    public static PBGlobalTopicList Deserialize(System.IO.Stream stream, PBGlobalTopicList instance)
    {
        while (true)
        {
            int tag = stream.ReadByte();
            if (tag == -1)
                break;
            if (ReadField(stream, tag, instance))
                continue;
            SkipUnknown(stream, tag);
        }
        return instance;
    }

    /// <summary>
    /// The limit is measured from just after the varint length prefix. A prefix of 5 read at
    /// position 0 leaves Position at 1, giving a limit of 6.
    /// </summary>
    public static PBGlobalTopicList DeserializeLengthDelimited(System.IO.Stream stream, PBGlobalTopicList instance)
    {
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadUntil(stream, limit, instance);
    }

    public static PBGlobalTopicList DeserializeLength(System.IO.Stream stream, int length, PBGlobalTopicList instance)
    {
        long limit = stream.Position + length;
        return ReadUntil(stream, limit, instance);
    }

    public static void Serialize(System.IO.Stream stream, PBGlobalTopicList instance)
    {
        System.IO.MemoryStream pooled = ProtocolParser.Stack.Pop();
        // A null string is left out entirely, and reading it back leaves the property unchanged.
        if (instance.TopicName != null)
        {
            stream.WriteByte(10);
            ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.TopicName));
        }
        if (instance.SearchKeyword != null)
        {
            stream.WriteByte(18);
            ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.SearchKeyword));
        }
        // ShownTopicNumbers is written even when it is 0, so every output carries field 3.
        stream.WriteByte(24);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.ShownTopicNumbers);
        ProtocolParser.Stack.Push(pooled);
    }

    public static byte[] SerializeToBytes(PBGlobalTopicList instance)
    {
        using (var ms = new System.IO.MemoryStream())
        {
            Serialize(ms, instance);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Serializes into a temporary array first, because the length prefix must be known before the
    /// body is written.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBGlobalTopicList instance)
    {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
    }
    
  /// <summary>
  /// A null value here means the field is omitted from the wire.
  /// </summary>
  private string _topicName;
    public string TopicName {
      get { return _topicName; }
      set { _topicName = value; }
    }
  private string _searchKeyword;
    public string SearchKeyword {
      get { return _searchKeyword; }
      set { _searchKeyword = value; }
    }
  private int _shownTopicNumbers;
    public int ShownTopicNumbers {
      get { return _shownTopicNumbers; }
      set { _shownTopicNumbers = value; }
    }

    public override uint CmdNo {get => (uint)CommandNo.COMMAND_NO; }

    /// <summary>
    /// MemoryStream.ToArray still returns the contents after Close, so closing first does not lose
    /// data.
    /// </summary>
    public override byte[] Serializer()
    {
        using (var ms = new System.IO.MemoryStream())
        {
            Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Reads into this object rather than a new one and returns it, so fields missing from i_Buffer
    /// keep their current values.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
        return Deserialize(i_Buffer, this);
    }

    public override string GetDesc()
    {
        return NO_PARAM;
    }

}//endofclass PBGlobalTopicList

  [global::System.Serializable]
  public class PBGreetingHistory : PBBase {

    /// <summary>
    /// The command number reported through CmdNo for this message.
    /// </summary>
    public enum CommandNo : int {
    COMMAND_NO = 50500
    }
  
    public PBGreetingHistory() {}

    public static PBGreetingHistory Deserialize(System.IO.Stream stream)
    {
        var instance = new PBGreetingHistory();
        Deserialize(stream, instance);
        return instance;
    }

    public static PBGreetingHistory DeserializeLengthDelimited(System.IO.Stream stream)
    {
        var instance = new PBGreetingHistory();
        DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    public static PBGreetingHistory DeserializeLength(System.IO.Stream stream, int length)
    {
        var instance = new PBGreetingHistory();
        DeserializeLength(stream, length, instance);
        return instance;
    }

    public static PBGreetingHistory Deserialize(byte[] buffer)
    {
        var instance = new PBGreetingHistory();
        using (var ms = new System.IO.MemoryStream(buffer))
        {
            Deserialize(ms, instance);
        }
        return instance;
    }

    public static PBGreetingHistory Deserialize(byte[] buffer, PBGreetingHistory instance)
    {
        using (var ms = new System.IO.MemoryStream(buffer))
        {
            Deserialize(ms, instance);
        }
        return instance;
    }

    /// <summary>
    /// Tag 8 is field 1 with varint wire type, so it is the only byte recognised. Every other key
    /// goes through SkipUnknown.
    /// </summary>
    private static bool ReadField(System.IO.Stream stream, int tag, PBGreetingHistory instance)
    {
        if (tag == 8)
        {
            // As with the topic count, truncating the 64-bit varint to int recovers negative Flag
            // values written as ulong.
            instance.Flag = (int)ProtocolParser.ReadUInt64(stream);
            return true;
        }
        return false;
    }

    private static void SkipUnknown(System.IO.Stream stream, int tag)
    {
        Key key = ProtocolParser.ReadKey((byte)tag, stream);
        if (key.Field == 0u)
        {
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        }
        ProtocolParser.SkipKey(stream, key);
    }

    /// <summary>
    /// Same limit rules as the other class: it must stop exactly on the limit, throws past it, and
    /// throws at end of stream before it.
    /// </summary>
    private static PBGreetingHistory ReadUntil(System.IO.Stream stream, long limit, PBGreetingHistory instance)
    {
        while (true)
        {
            if (stream.Position >= limit)
            {
                if (stream.Position == limit)
                    break;
                throw new ProtocolBufferException("Read past max limit");
            }
            int tag = stream.ReadByte();
            if (tag == -1)
                throw new System.IO.EndOfStreamException();
            if (ReadField(stream, tag, instance))
                continue;
            SkipUnknown(stream, tag);
        }
        return instance;
    }

    /// <summary>
    /// Reads until ReadByte returns -1, so any trailing bytes after the message are treated as more
    /// fields.
    /// </summary>
    public static PBGreetingHistory Deserialize(System.IO.Stream stream, PBGreetingHistory instance)
    {
        while (true)
        {
            int tag = stream.ReadByte();
            if (tag == -1)
                break;
            if (ReadField(stream, tag, instance))
                continue;
            SkipUnknown(stream, tag);
        }
        return instance;
    }

    public static PBGreetingHistory DeserializeLengthDelimited(System.IO.Stream stream, PBGreetingHistory instance)
    {
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadUntil(stream, limit, instance);
    }

    public static PBGreetingHistory DeserializeLength(System.IO.Stream stream, int length, PBGreetingHistory instance)
    {
        long limit = stream.Position + length;
        return ReadUntil(stream, limit, instance);
    }

    /// <summary>
    /// Flag is always written. A value of 0 produces the two bytes 08 00, and a negative value
    /// takes ten varint bytes.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, PBGreetingHistory instance)
    {
        System.IO.MemoryStream pooled = ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Flag);
        ProtocolParser.Stack.Push(pooled);
    }

    public static byte[] SerializeToBytes(PBGreetingHistory instance)
    {
        using (var ms = new System.IO.MemoryStream())
        {
            Serialize(ms, instance);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Writes the body length as a varint, then the body. DeserializeLengthDelimited reads this
    /// framing back.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBGreetingHistory instance)
    {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
    }
    
  private int _flag;
    public int Flag {
      get { return _flag; }
      set { _flag = value; }
    }

    public override uint CmdNo {get => (uint)CommandNo.COMMAND_NO; }

    public override byte[] Serializer()
    {
        using (var ms = new System.IO.MemoryStream())
        {
            Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Fills this instance in place and returns it. An empty buffer leaves Flag unchanged.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
        return Deserialize(i_Buffer, this);
    }

}//endofclass PBGreetingHistory
  
  #endregion
  
}
#endregion Designer generated code
