/*
 * Carries a reply with a status varint in field 1 and a repeated field 2. Each field-2 entry is a
 * nested ApplyLog message holding a player id, name, send date and level. Decoding reads the outer
 * message and hands each field-2 entry to ApplyLog.DeserializeLengthDelimited, which reads the
 * entry's own length prefix and stops at its end. Encoding goes the other way: each ApplyLog is
 * written into a pooled scratch MemoryStream so its byte length is known before its bytes. The
 * PBBase overrides wrap these statics for command 51301.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb {
  [global::System.Serializable]
  public class PBClanApplyLogResp : PBBase {
    public PBClanApplyLogResp() {}

    public static PBClanApplyLogResp Deserialize(Stream stream) {
      var result = new PBClanApplyLogResp();
      Deserialize(stream, result);
      return result;
    }

    public static PBClanApplyLogResp DeserializeLengthDelimited(Stream stream) {
      var result = new PBClanApplyLogResp();
      DeserializeLengthDelimited(stream, result);
      return result;
    }

    public static PBClanApplyLogResp DeserializeLength(Stream stream, int length) {
      var result = new PBClanApplyLogResp();
      DeserializeLength(stream, length, result);
      return result;
    }

    public static PBClanApplyLogResp Deserialize(byte[] buffer) {
      var result = new PBClanApplyLogResp();
      using (MemoryStream source = new MemoryStream(buffer)) {
        Deserialize(source, result);
      }
      return result;
    }

    public static PBClanApplyLogResp Deserialize(byte[] buffer, PBClanApplyLogResp instance) {
      using (MemoryStream source = new MemoryStream(buffer)) {
        Deserialize(source, instance);
      }
      return instance;
    }

    /// <summary>
    /// Creates the list only when it is null and then appends to it. Decoding into a reused
    /// instance therefore adds to any entries already there instead of replacing them.
    /// </summary>
    public static PBClanApplyLogResp Deserialize(Stream stream, PBClanApplyLogResp instance) {
      if (instance.ApplyLogs == null)
        instance.ApplyLogs = new global::System.Collections.Generic.List<ApplyLog>();
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte) {
          case 8:
            instance.status = (Status)(int)ProtocolParser.ReadUInt64(stream);
            continue;
          // Key 18 is field 2 with wire type 2 (length-delimited). Each occurrence adds one
          // ApplyLog, in stream order.
          case 18:
            // The nested reader consumes the entry's own varint length and stops at its end,
            // leaving the stream on the next outer key.
            instance.ApplyLogs.Add(ApplyLog.DeserializeLengthDelimited(stream));
            continue;
        }
        // Unknown outer fields, including any whose key needs more than one byte, are skipped
        // here.
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0u)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBClanApplyLogResp DeserializeLengthDelimited(Stream stream, PBClanApplyLogResp instance) {
      if (instance.ApplyLogs == null)
        instance.ApplyLogs = new global::System.Collections.Generic.List<ApplyLog>();
      // Absolute end of this message: the varint prefix plus the position just after it.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Running out of bytes before the limit means the declared length was larger than the
        // data.
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.status = (Status)(int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.ApplyLogs.Add(ApplyLog.DeserializeLengthDelimited(stream));
            continue;
        }
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0u)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBClanApplyLogResp DeserializeLength(Stream stream, int length, PBClanApplyLogResp instance) {
      if (instance.ApplyLogs == null)
        instance.ApplyLogs = new global::System.Collections.Generic.List<ApplyLog>();
      // The caller gives the length, so no prefix is read here.
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.status = (Status)(int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.ApplyLogs.Add(ApplyLog.DeserializeLengthDelimited(stream));
            continue;
        }
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0u)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static void Serialize(Stream stream, PBClanApplyLogResp instance) {
      // The scratch stream holds each nested ApplyLog so that its size can be written before its
      // bytes. It comes from ProtocolParser.Stack and goes back there after the loop.
      MemoryStream scratch = ProtocolParser.Stack.Pop();
      // Status is always written, even when it is the default SUCCESS, which is 0.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.status);
      // A null list writes no field-2 entries, the same bytes as an empty list. Decoding those
      // bytes gives an empty list, not null.
      if (instance.ApplyLogs != null) {
        foreach (ApplyLog log in instance.ApplyLogs) {
          stream.WriteByte(18);
          // Clears the previous entry's bytes; without this, each length would include all earlier
          // entries.
          scratch.SetLength(0L);
          ApplyLog.Serialize(scratch, log);
          uint size = (uint)scratch.Length;
          ProtocolParser.WriteUInt32(stream, size);
          // GetBuffer returns the backing array without copying, and only its first size bytes
          // belong to this entry. For example, PlayerId 1, PlayerName "ab", SendDate 0 and Level 3
          // encode to 08 01 12 02 61 62 18 00 20 03. The entry is then written as 12 0A followed
          // by those ten bytes.
          stream.Write(scratch.GetBuffer(), 0, (int)size);
        }
      }
      ProtocolParser.Stack.Push(scratch);
    }

    public static byte[] SerializeToBytes(PBClanApplyLogResp instance) {
      using (MemoryStream target = new MemoryStream()) {
        Serialize(target, instance);
        return target.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, PBClanApplyLogResp instance) {
      byte[] payload = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)payload.Length);
      stream.Write(payload, 0, payload.Length);
    }
    
    /// <summary>
    /// Starts at SUCCESS, so a fresh instance decoded without field 1 reports SUCCESS.
    /// </summary>
    private Pb.PBClanApplyLogResp.Status _status = Pb.PBClanApplyLogResp.Status.SUCCESS;
    public Pb.PBClanApplyLogResp.Status status {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// Stays null until a Deserialize call creates it; Serialize treats null as no entries.
    /// </summary>
    private global::System.Collections.Generic.List<Pb.PBClanApplyLogResp.ApplyLog> _ApplyLogs;
    public global::System.Collections.Generic.List<Pb.PBClanApplyLogResp.ApplyLog> ApplyLogs {
      get { return _ApplyLogs; }
      set { _ApplyLogs = value; }
    }
	
    public enum CommandNo {
		COMMAND_NO = 51301,
	}
	/// <summary>
	/// Here SUCCESS is 0, while PBCharacterReinforceResp.Status starts SUCCESS at 1, so the numbers
	/// are not shared across replies.
	/// </summary>
	public enum Status {
      SUCCESS = 0,
      SUCCESS_LOG_NOT_FOUND = 1,
      SUCCESS_TOO_MANY_LOG = 2,
      ERROR_UNAUTHORIZED_PLAYER = 3,
      FAILURE = 4,
    }
    
  /// <summary>
  /// One entry of the repeated field, with fields 1 to 4, decoded by the same three loop shapes as
  /// the outer message.
  /// </summary>
  [global::System.Serializable]
    public class ApplyLog {
      public ApplyLog() {}

      public static PBClanApplyLogResp.ApplyLog Deserialize(Stream stream) {
        var result = new PBClanApplyLogResp.ApplyLog();
        Deserialize(stream, result);
        return result;
      }

      public static PBClanApplyLogResp.ApplyLog DeserializeLengthDelimited(Stream stream) {
        var result = new PBClanApplyLogResp.ApplyLog();
        DeserializeLengthDelimited(stream, result);
        return result;
      }

      public static PBClanApplyLogResp.ApplyLog DeserializeLength(Stream stream, int length) {
        var result = new PBClanApplyLogResp.ApplyLog();
        DeserializeLength(stream, length, result);
        return result;
      }

      public static PBClanApplyLogResp.ApplyLog Deserialize(byte[] buffer) {
        var result = new PBClanApplyLogResp.ApplyLog();
        using (MemoryStream source = new MemoryStream(buffer)) {
          Deserialize(source, result);
        }
        return result;
      }

      public static PBClanApplyLogResp.ApplyLog Deserialize(byte[] buffer, PBClanApplyLogResp.ApplyLog instance) {
        using (MemoryStream source = new MemoryStream(buffer)) {
          Deserialize(source, instance);
        }
        return instance;
      }

      /// <summary>
      /// Keys 8, 24 and 32 are the varint fields 1, 3 and 4. Key 18 is field 2, a length-prefixed
      /// UTF-8 string read by ReadString.
      /// </summary>
      public static PBClanApplyLogResp.ApplyLog Deserialize(Stream stream, PBClanApplyLogResp.ApplyLog instance) {
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          switch (keyByte) {
            case 8:
              // The varint is read unsigned and cast back, so a negative id encoded as ten bytes
              // returns as the same long.
              instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
              continue;
            case 18:
              instance.PlayerName = ProtocolParser.ReadString(stream);
              continue;
            case 24:
              instance.SendDate = (long)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              instance.Level = (int)ProtocolParser.ReadUInt64(stream);
              continue;
          }
          Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0u)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      public static PBClanApplyLogResp.ApplyLog DeserializeLengthDelimited(Stream stream, PBClanApplyLogResp.ApplyLog instance) {
        // The outer decoders call this for each field-2 entry, and the prefix read here is the
        // size the outer Serialize wrote.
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
          switch (keyByte) {
            case 8:
              instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
              continue;
            case 18:
              instance.PlayerName = ProtocolParser.ReadString(stream);
              continue;
            case 24:
              instance.SendDate = (long)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              instance.Level = (int)ProtocolParser.ReadUInt64(stream);
              continue;
          }
          Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0u)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      public static PBClanApplyLogResp.ApplyLog DeserializeLength(Stream stream, int length, PBClanApplyLogResp.ApplyLog instance) {
        // Same stopping rule as above, with the caller giving the length instead of a prefix.
        long limit = stream.Position + length;
        while (true) {
          if (stream.Position >= limit) {
            if (stream.Position == limit)
              break;
            throw new ProtocolBufferException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
              continue;
            case 18:
              instance.PlayerName = ProtocolParser.ReadString(stream);
              continue;
            case 24:
              instance.SendDate = (long)ProtocolParser.ReadUInt64(stream);
              continue;
            case 32:
              instance.Level = (int)ProtocolParser.ReadUInt64(stream);
              continue;
          }
          Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0u)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }

      /// <summary>
      /// Writes fields in order 1 to 4. PlayerName is required: if it is null,
      /// ArgumentNullException is thrown after field 1 is already on the stream, so the stream is
      /// left holding part of an entry.
      /// </summary>
      public static void Serialize(Stream stream, PBClanApplyLogResp.ApplyLog instance) {
        MemoryStream scratch = ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
        if (instance.PlayerName == null)
          throw new global::System.ArgumentNullException("PlayerName", "Required by proto specification.");
        stream.WriteByte(18);
        // WriteBytes puts the UTF-8 byte count before the bytes, so the length counts bytes rather
        // than characters.
        ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.PlayerName));
        stream.WriteByte(24);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.SendDate);
        stream.WriteByte(32);
        // Level is sign-extended from int, so a negative level also takes ten varint bytes.
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
        ProtocolParser.Stack.Push(scratch);
      }

      public static byte[] SerializeToBytes(PBClanApplyLogResp.ApplyLog instance) {
        using (MemoryStream target = new MemoryStream()) {
          Serialize(target, instance);
          return target.ToArray();
        }
      }

      /// <summary>
      /// Produces the same bytes as the outer Serialize writes for one entry after key 18.
      /// </summary>
      public static void SerializeLengthDelimited(Stream stream, PBClanApplyLogResp.ApplyLog instance) {
        byte[] payload = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)payload.Length);
        stream.Write(payload, 0, payload.Length);
      }
      
      private long _PlayerId = default(long);
      public long PlayerId {
        get { return _PlayerId; }
        set { _PlayerId = value; }
      }
      /// <summary>
      /// Has no default, so a new ApplyLog has a null name and cannot be serialized until one is
      /// set.
      /// </summary>
      private string _PlayerName;
      public string PlayerName {
        get { return _PlayerName; }
        set { _PlayerName = value; }
      }
      private long _SendDate = default(long);
      public long SendDate {
        get { return _SendDate; }
        set { _SendDate = value; }
      }
      private int _Level = default(int);
      public int Level {
        get { return _Level; }
        set { _Level = value; }
      }
    }
	
	/// <summary>
	/// Same value as CommandNo.COMMAND_NO.
	/// </summary>
	public override uint CmdNo
		{
			get
			{
				return 51301;
			}
		}

  	 public override byte[] Serializer() {
  		using (System.IO.MemoryStream vStream = new System.IO.MemoryStream()) {				
  			Serialize(vStream, this);
                // ToArray still returns the written bytes after Close on a MemoryStream.
                vStream.Close();
  			return vStream.ToArray();
  		}
  	}

  	/// <summary>
  	/// Decodes into this instance, so any ApplyLogs entries it already holds remain and new ones
  	/// are appended.
  	/// </summary>
  	public override object Deserializer(byte[] i_Buffer) {
  		return Deserialize(i_Buffer, this);
  	}
}
}
