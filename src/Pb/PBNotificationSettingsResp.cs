/*
 * Converts the reply to a notification-settings message between a Status value, four integer
 * settings and protocol buffer bytes, and reports it as command 170101. Its readers have the same
 * structure as the request's: public Deserialize overloads lead into three loops that share one
 * key switch and stop at the end of the stream, at a varint length prefix, or after a length the
 * caller gives. The status takes field 1, which moves the four settings to fields 2 through 5. As
 * a result the request and reply encodings are not interchangeable, even though their property
 * names match. Serialize always writes all five fields, and Serializer and Deserializer are the
 * PBBase entry points.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBNotificationSettingsResp : PBBase {
    
    public enum Status {
      /// <summary>
      /// 0 is also the value a new instance holds, so a reply without a status field reads as
      /// SUCCESS.
      /// </summary>
      SUCCESS = 0,
      FAILURE = 1,
    }
  
    public enum CommandNo {
      /// <summary>
      /// CmdNo reads this member through a cast, so this is the one place the number is set.
      /// </summary>
      COMMAND_NO = 170101,
    }

    public PBNotificationSettingsResp() {
    }
    
    /// <summary>
    /// Parses up to the end of the stream, so nothing may follow the message.
    /// </summary>
    public static PBNotificationSettingsResp Deserialize(global::System.IO.Stream stream) {
      PBNotificationSettingsResp instance = new PBNotificationSettingsResp();
      PBNotificationSettingsResp.Deserialize(stream, instance);
      return instance;
    }

    public static PBNotificationSettingsResp DeserializeLengthDelimited(global::System.IO.Stream stream) {
      PBNotificationSettingsResp instance = new PBNotificationSettingsResp();
      PBNotificationSettingsResp.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBNotificationSettingsResp DeserializeLength(global::System.IO.Stream stream, int length) {
      PBNotificationSettingsResp instance = new PBNotificationSettingsResp();
      PBNotificationSettingsResp.DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// Parses the whole buffer into a new instance; an empty buffer yields status SUCCESS and all
    /// settings 0.
    /// </summary>
    public static PBNotificationSettingsResp Deserialize(byte[] buffer) {
      PBNotificationSettingsResp instance = new PBNotificationSettingsResp();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        PBNotificationSettingsResp.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Merges into the given instance; fields missing from the buffer keep their existing values.
    /// </summary>
    public static PBNotificationSettingsResp Deserialize(byte[] buffer, PBNotificationSettingsResp instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        PBNotificationSettingsResp.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Used to merge from a buffer into an existing message instance
    /// </summary>
    public static PBNotificationSettingsResp Deserialize(global::System.IO.Stream stream, PBNotificationSettingsResp instance) {
      // Exits only when ReadByte reports the end of the stream with -1.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Keys are the field number times 8 with wire type 0: 8 is status (field 1), and 16 to 40
        // are the settings as fields 2 to 5. In the request type, key 8 is the battle setting, so
        // these cases cannot be copied across.
        switch (keyByte)
        {
          case 8:
            // The value is narrowed through int before the enum cast; numbers outside the declared
            // members, such as 7, are stored as they are because C# enum casts do not check the
            // range.
            instance.status = (PBNotificationSettingsResp.Status) (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            // Only the low 32 bits of the varint are kept, so a sign-extended negative value reads
            // back as the same int.
            instance.BattleNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.ClanNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.EventNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.InfoNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Any other key byte, including the first byte of a multi-byte key, is decoded here
            // into a field number and a wire type.
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            global::System.UInt32 fieldId = key.Field;
            // Field 0 cannot occur in valid protobuf data and indicates misaligned input.
            if (fieldId == 0) 
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              // Runs for every unknown field with a non-zero id and skips its payload by wire
              // type, leaving the stream at the next key.
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
        }
      }

		  return instance;
    }

    public static PBNotificationSettingsResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBNotificationSettingsResp instance) {
      // The varint byte count becomes an absolute end position; for example, prefix 10 read at
      // position 0 ends at 11.
      long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while (stream.Position < length) 
      {
        int keyByte = stream.ReadByte();
        // Running out of bytes before the end position is an error in the bounded readers.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.status = (PBNotificationSettingsResp.Status) (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.BattleNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.ClanNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.EventNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.InfoNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            global::System.UInt32 fieldId = key.Field;
            if (fieldId == 0) 
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
        }
      }
      
      // Triggers when the last field's value extends beyond the declared length.
      if (stream.Position != length) 
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static PBNotificationSettingsResp DeserializeLength(global::System.IO.Stream stream, int length, PBNotificationSettingsResp instance) {
      // length counts bytes from the current position; 0 returns the instance untouched.
      long limit = stream.Position + length;
      while (stream.Position < limit) 
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.status = (PBNotificationSettingsResp.Status) (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.BattleNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.ClanNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.EventNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 40:
            instance.InfoNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            global::System.UInt32 fieldId = key.Field;
            if (fieldId == 0) 
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
        }
      }
      
	    if (stream.Position != limit) 
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
	    return instance;
    }

    public static void Serialize(global::System.IO.Stream stream, PBNotificationSettingsResp instance) {
				var msInner = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      // The enum converts through its int value: SUCCESS writes 08 00 and FAILURE writes 08 01.
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (global::System.UInt64) instance.status);
      // Settings are written even when zero, and each field takes at least a key byte and a value
      // byte, so the body is never shorter than ten bytes.
      stream.WriteByte(16);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (global::System.UInt64) instance.BattleNotification);
      stream.WriteByte(24);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (global::System.UInt64) instance.ClanNotification);
      stream.WriteByte(32);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (global::System.UInt64) instance.EventNotification);
      stream.WriteByte(40);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (global::System.UInt64) instance.InfoNotification);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msInner);
    }

    /// <summary>
    /// Returns the body only, without a length prefix.
    /// </summary>
    public static byte[] SerializeToBytes(PBNotificationSettingsResp instance) {
      using (var stream = new global::System.IO.MemoryStream()) {
        PBNotificationSettingsResp.Serialize(stream, instance);
        return stream.ToArray();
				}
      }

    /// <summary>
    /// The body size must be known first, so the message is serialized to an array and its byte
    /// count is written as a varint before the bytes.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBNotificationSettingsResp instance) {
        byte[] data = PBNotificationSettingsResp.SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) data.Length);
        stream.Write(data, 0, data.Length);
      }

    /// <summary>ステータス<br/>
		///Default: SUCCESS = 0
		///</summary>
    public PBNotificationSettingsResp.Status status {
      get; set;
    }
    /// <summary>バトル通知0=on,1=off<br/>
		///Default: 0
		///</summary>
    public int BattleNotification {
      get; set;
    }
    /// <summary>クラン通知0=on,1=off<br/>
		///Default: 0
		///</summary>
    public int ClanNotification {
      get; set;
    }
    /// <summary>イベント通知0=on,1=off<br/>
		///Default: 0
		///</summary>
    public int EventNotification {
      get; set;
    }
    /// <summary>お知らせ通知0=on,1=off<br/>
		///Default: 0
		///</summary>
    public int InfoNotification {
      get; set;
    }

    public override uint CmdNo { 
			get { 
				// Reads CommandNo, so changing the enum changes the command number reported to
				// PBBase.
				return (uint)CommandNo.COMMAND_NO;
			}
			}

		public override byte[] Serializer ()
		{
			using (var ms = new global::System.IO.MemoryStream()) {
				PBNotificationSettingsResp.Serialize (ms, this);
        // Closing a MemoryStream does not clear it, and ToArray afterwards still returns the
        // written bytes.
        ms.Close();
				return ms.ToArray ();
				}
			}

		public override object Deserializer (byte[] i_Buffer)
		{
				// Overwrites only the fields present in i_Buffer and returns this instance.
				return PBNotificationSettingsResp.Deserialize (i_Buffer, this);
				}
	}
			
}
