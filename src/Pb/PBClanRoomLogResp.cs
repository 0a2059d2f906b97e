/*
 * Reads and writes a clan room log response in protocol buffers wire format using the SilentOrbit
 * ProtocolParser helpers: a status varint as field 1 and a repeated nested RoomLog message as
 * field 2. Every Deserialize variant ends in ReadField, which matches single-byte keys directly
 * and skips anything else. The nested RoomLog class repeats the same read and write pattern for
 * its five fields. Serialize writes each RoomLog into a scratch stream from ProtocolParser.Stack
 * first, so that its byte length can be written before it. Through the PBBase overrides,
 * Serializer and Deserializer wrap these static methods and CmdNo reports the command number.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBClanRoomLogResp : PBBase {
    public PBClanRoomLogResp() {}

    /// <summary>
    /// Parses until the stream reports its end, so the stream must hold exactly one message and
    /// nothing after it.
    /// </summary>
    public static PBClanRoomLogResp Deserialize(global::System.IO.Stream stream) {
      return Deserialize(stream, new PBClanRoomLogResp());
    }
    public static PBClanRoomLogResp DeserializeLengthDelimited(global::System.IO.Stream stream) {
      return DeserializeLengthDelimited(stream, new PBClanRoomLogResp());
    }
    /// <summary>
    /// The length counts bytes from the current position, and ReadUntil requires reading to stop
    /// exactly at that boundary.
    /// </summary>
    public static PBClanRoomLogResp DeserializeLength(global::System.IO.Stream stream, int length) {
      return DeserializeLength(stream, length, new PBClanRoomLogResp());
    }
    public static PBClanRoomLogResp Deserialize(byte[] buffer) {
      return Deserialize(buffer, new PBClanRoomLogResp());
    }
    /// <summary>
    /// Fills the given instance rather than a new one, which lets Deserializer decode into this
    /// object and return it.
    /// </summary>
    public static PBClanRoomLogResp Deserialize(byte[] buffer, PBClanRoomLogResp instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer)) {
        Deserialize(ms, instance);
      }
      return instance;
    }
    public static PBClanRoomLogResp Deserialize(global::System.IO.Stream stream, PBClanRoomLogResp instance) {
      // The list is created only when absent, so an instance that already has logs keeps them and
      // new entries are appended; status likewise keeps its old value if the input has no field 1.
      if (instance.RoomLogs == null)
        instance.RoomLogs = new global::System.Collections.Generic.List<PBClanRoomLogResp.RoomLog>();
      int keyByte;
      while ((keyByte = stream.ReadByte()) != -1) {
        ReadField(stream, keyByte, instance);
      }
      return instance;
    }
    public static PBClanRoomLogResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBClanRoomLogResp instance) {
      if (instance.RoomLogs == null)
        instance.RoomLogs = new global::System.Collections.Generic.List<PBClanRoomLogResp.RoomLog>();
      // The length prefix is a varint, and adding the position after it gives the absolute end: a
      // prefix of 5 that leaves Position at 1 gives a limit of 6.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      ReadUntil(stream, limit, instance);
      return instance;
    }
    public static PBClanRoomLogResp DeserializeLength(global::System.IO.Stream stream, int length, PBClanRoomLogResp instance) {
      if (instance.RoomLogs == null)
        instance.RoomLogs = new global::System.Collections.Generic.List<PBClanRoomLogResp.RoomLog>();
      ReadUntil(stream, stream.Position + length, instance);
      return instance;
    }
    private static void ReadUntil(global::System.IO.Stream stream, long limit, PBClanRoomLogResp instance) {
      // A stream that ends before the limit throws EndOfStreamException. A field whose body runs
      // past the limit leaves Position beyond it and triggers the exception below.
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        ReadField(stream, keyByte, instance);
      }
      if (stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }
    private static void ReadField(global::System.IO.Stream stream, int keyByte, PBClanRoomLogResp instance) {
      // Each case is a one-byte key equal to field number times 8 plus wire type: 8 is field 1 as
      // a varint, and 18 is field 2 length-delimited.
      switch (keyByte) {
        case 8:
          // The varint is narrowed to int and cast without checking it against the Status members,
          // so an unlisted number is kept as it is.
          instance.status = (PBClanRoomLogResp.Status)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          return;
        case 18:
          // Each key 18 adds one RoomLog, so the repeated field arrives as several occurrences of
          // this key, appended in stream order.
          instance.RoomLogs.Add(PBClanRoomLogResp.RoomLog.DeserializeLengthDelimited(stream));
          return;
      }
      // Keys not matched above, including ones spanning more than one byte, are decoded in full
      // and their values skipped, so unknown fields are ignored.
      var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
    }
    public static void Serialize(global::System.IO.Stream stream, PBClanRoomLogResp instance) {
      global::System.IO.MemoryStream buffer = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Status is always written, even when it holds 0.
      stream.WriteByte(8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.status);
      if (instance.RoomLogs != null) {
        foreach (PBClanRoomLogResp.RoomLog log in instance.RoomLogs) {
          stream.WriteByte(18);
          // Clearing the scratch stream for each log stops one log's bytes from being counted or
          // copied along with the next.
          buffer.SetLength(0L);
          PBClanRoomLogResp.RoomLog.Serialize(buffer, log);
          uint length = (uint)buffer.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          // GetBuffer exposes the scratch stream's backing array, which can be longer than its
          // content, so only the first length bytes are copied.
          stream.Write(buffer.GetBuffer(), 0, (int)length);
        }
      }
      // Pushes the scratch stream back onto the ProtocolParser.Stack it was popped from.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(buffer);
    }
    public static byte[] SerializeToBytes(PBClanRoomLogResp instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBClanRoomLogResp instance) {
      // The body is built in full first because its byte length has to be written as a varint
      // before it.
      byte[] data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

    private PBClanRoomLogResp.Status _status;
    private global::System.Collections.Generic.List<PBClanRoomLogResp.RoomLog> _RoomLogs;
    public PBClanRoomLogResp.Status status {
      get { return _status; }
      set { _status = value; }
    }
    public global::System.Collections.Generic.List<PBClanRoomLogResp.RoomLog> RoomLogs {
      get { return _RoomLogs; }
      set { _RoomLogs = value; }
    }

    /// <summary>
    /// Reports 51401, taken from the nested CommandNo enum.
    /// </summary>
    public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }
    public override byte[] Serializer() {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, this);
        // ToArray still returns the content after Close, because a MemoryStream keeps its buffer
        // when closed.
        ms.Close(); return ms.ToArray();
      }
    }
    /// <summary>
    /// Decodes into this object and returns it, appending to any RoomLogs list it already holds.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) { return Deserialize(i_Buffer, this); }
    public override string GetDesc() {
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      // The status prints as its enum member name, or as the bare number when it matches no
      // member.
      sb.Append("Status: " + this.status);
      // Log lines are added only when the list passes IsValid and is not empty. Each log becomes
      // one line ending in a newline, so SUCCESS with one log yields Status: SUCCESS, a newline,
      // and then one Player line.
      if (this.RoomLogs.IsValid() && this.RoomLogs.Count > 0)
      {
        sb.Append("\n");
        foreach (RoomLog log in RoomLogs) {
          sb.Append("Player: " + log.PlayerName)
            .Append(" RoomID: " + log.RoomId)
            .Append(" RoomName: " + log.RoomName)
            .Append(" TeamID: " + log.TeamId)
            .Append(" Comment: " + log.Introduction)
            .Append("\n");
        }
      }
      return sb.ToString();
    }

    /// <summary>
    /// One room log entry: player name (field 1, required when writing), room id (2), room name
    /// (3), team id (4) and introduction text (5).
    /// </summary>
    [global::System.Serializable]
    public class RoomLog {

      public static PBClanRoomLogResp.RoomLog Deserialize(global::System.IO.Stream stream) {
        return Deserialize(stream, new PBClanRoomLogResp.RoomLog());
      }
      public static PBClanRoomLogResp.RoomLog DeserializeLengthDelimited(global::System.IO.Stream stream) {
        return DeserializeLengthDelimited(stream, new PBClanRoomLogResp.RoomLog());
      }
      public static PBClanRoomLogResp.RoomLog DeserializeLength(global::System.IO.Stream stream, int length) {
        return DeserializeLength(stream, length, new PBClanRoomLogResp.RoomLog());
      }
      public static PBClanRoomLogResp.RoomLog Deserialize(byte[] buffer) {
        return Deserialize(buffer, new PBClanRoomLogResp.RoomLog());
      }
      public static PBClanRoomLogResp.RoomLog Deserialize(byte[] buffer, PBClanRoomLogResp.RoomLog instance) {
        using (var ms = new global::System.IO.MemoryStream(buffer)) {
          Deserialize(ms, instance);
        }
        return instance;
      }
      public static PBClanRoomLogResp.RoomLog Deserialize(global::System.IO.Stream stream, PBClanRoomLogResp.RoomLog instance) {
        // Fields absent from the input keep whatever value the instance already had, which is null
        // or 0 for a new one.
        int keyByte;
        while ((keyByte = stream.ReadByte()) != -1) {
          ReadField(stream, keyByte, instance);
        }
        return instance;
      }
      public static PBClanRoomLogResp.RoomLog DeserializeLengthDelimited(global::System.IO.Stream stream, PBClanRoomLogResp.RoomLog instance) {
        long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        ReadUntil(stream, limit, instance);
        return instance;
      }
      public static PBClanRoomLogResp.RoomLog DeserializeLength(global::System.IO.Stream stream, int length, PBClanRoomLogResp.RoomLog instance) {
        ReadUntil(stream, stream.Position + length, instance);
        return instance;
      }
      private static void ReadUntil(global::System.IO.Stream stream, long limit, PBClanRoomLogResp.RoomLog instance) {
        while (stream.Position < limit) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          ReadField(stream, keyByte, instance);
        }
        if (stream.Position != limit)
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      }
      private static void ReadField(global::System.IO.Stream stream, int keyByte, PBClanRoomLogResp.RoomLog instance) {
        // Keys 10, 26 and 42 carry the length-delimited strings of fields 1, 3 and 5; keys 16 and
        // 32 carry the varints of fields 2 and 4.
        switch (keyByte) {
          case 10:
            instance.PlayerName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            return;
          case 16:
            instance.RoomId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            return;
          case 26:
            instance.RoomName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            return;
          case 32:
            // Truncating to int restores negative team ids: -1 is written as the 64-bit value with
            // all bits set, and reading that back through int gives -1 again.
            instance.TeamId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            return;
          case 42:
            instance.Introduction = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            return;
        }
        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      public static void Serialize(global::System.IO.Stream stream, PBClanRoomLogResp.RoomLog instance) {
        global::System.IO.MemoryStream buffer = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
        // PlayerName is checked before anything is written, so a null name throws without leaving
        // a partial message in the stream.
        if (instance.PlayerName == null)
          throw new global::System.ArgumentNullException("PlayerName", "Required by proto specification.");
        stream.WriteByte(10);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.PlayerName));
        stream.WriteByte(16);
        // The id is reinterpreted as unsigned, so a negative id becomes a ten-byte varint that the
        // long cast in ReadField turns back into the same value.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RoomId);
        // RoomName and Introduction are optional and left out entirely when null, while the two
        // numeric fields are always written.
        if (instance.RoomName != null) {
          stream.WriteByte(26);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.RoomName));
        }
        stream.WriteByte(32);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TeamId);
        if (instance.Introduction != null) {
          stream.WriteByte(42);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Introduction));
        }
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(buffer);
      }
      public static byte[] SerializeToBytes(PBClanRoomLogResp.RoomLog instance) {
        using (var ms = new global::System.IO.MemoryStream()) {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBClanRoomLogResp.RoomLog instance) {
        byte[] data = SerializeToBytes(instance);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
    
      private string _PlayerName;
      private long _RoomId = default(long);
      private string _RoomName = default(string);
      private int _TeamId = default(int);
      private string _Introduction = default(string);
      public string PlayerName {
        get { return _PlayerName; }
        set { _PlayerName = value; }
      }
      public long RoomId {
        get { return _RoomId; }
        set { _RoomId = value; }
      }
      public string RoomName {
        get { return _RoomName; }
        set { _RoomName = value; }
      }
      public int TeamId {
        get { return _TeamId; }
        set { _TeamId = value; }
      }
      public string Introduction {
        get { return _Introduction; }
        set { _Introduction = value; }
      }
    }

    public enum Status {
      SUCCESS = 1,
      ERROR_NO_CLAN_JOINED = 2,
      FAILURE = 3
    }
    public enum CommandNo {
      COMMAND_NO = 51401
    }
  }
}
