/*
 * Converts a notification-settings message between four integer properties and protocol buffer
 * bytes, and reports it to the PBBase layer as command 170100. The public Deserialize overloads
 * lead into three parsing loops that share one key switch. They differ only in where they stop: at
 * the end of the stream, at the end given by a varint length prefix, or after a length the caller
 * passes. Serialize writes all four fields unconditionally, and SerializeToBytes,
 * SerializeLengthDelimited and Serializer build on it. Deserializer merges bytes into the current
 * object rather than creating a new one.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBNotificationSettings : PBBase {
    
    public enum CommandNo {
      /// <summary>
      /// CmdNo returns this same number as a literal rather than reading this member, so the two
      /// must be kept equal by hand.
      /// </summary>
      COMMAND_NO = 170100,
    }

    public PBNotificationSettings() {
    }
    
    /// <summary>
    /// Reads until the stream ends, so the stream must hold only this message; use the
    /// length-delimited reader when messages follow one another.
    /// </summary>
    public static PBNotificationSettings Deserialize(global::System.IO.Stream stream) {
      PBNotificationSettings instance = new PBNotificationSettings();
      PBNotificationSettings.Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte-count prefix before the fields, in the form SerializeLengthDelimited
    /// writes.
    /// </summary>
    public static PBNotificationSettings DeserializeLengthDelimited(global::System.IO.Stream stream) {
      PBNotificationSettings instance = new PBNotificationSettings();
      PBNotificationSettings.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// length is the number of body bytes from the current position; no prefix is read.
    /// </summary>
    public static PBNotificationSettings DeserializeLength(global::System.IO.Stream stream, int length) {
      PBNotificationSettings instance = new PBNotificationSettings();
      PBNotificationSettings.DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBNotificationSettings Deserialize(byte[] buffer) {
      PBNotificationSettings instance = new PBNotificationSettings();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        PBNotificationSettings.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Merges into the given instance: properties absent from the buffer keep their current values,
    /// and the same instance is returned.
    /// </summary>
    public static PBNotificationSettings Deserialize(byte[] buffer, PBNotificationSettings instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        PBNotificationSettings.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Used to merge from a buffer into an existing message instance
    /// </summary>
    public static PBNotificationSettings Deserialize(global::System.IO.Stream stream, PBNotificationSettings instance) {
      // The loop ends only when ReadByte returns -1, which here is the normal exit rather than an
      // error.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        // Each case is a one-byte key, the field number shifted left three bits plus wire type 0
        // (varint): 8 is field 1, 16 is field 2, 24 is field 3 and 32 is field 4. A field that
        // appears twice ends up with its later value.
        switch (keyByte)
        {
          case 8:
            // The varint is read as 64 bits and narrowed to Int32 by keeping the low 32 bits in
            // the default unchecked context, so -1 written as a ten-byte sign-extended varint
            // reads back as -1.
            instance.BattleNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ClanNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.EventNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.InfoNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          default:
            // Key bytes not matched above come here; ReadKey decodes the full key, which may
            // continue into further bytes, into a field number and a wire type.
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            global::System.UInt32 fieldId = key.Field;
            // Field number 0 cannot appear in protobuf data, so it means the stream is misaligned
            // or corrupt.
            if (fieldId == 0) 
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              // Runs for every unknown field with a non-zero id and skips its value by wire type,
              // leaving the stream at the next key.
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
        }
      }

		  return instance;
    }

    public static PBNotificationSettings DeserializeLengthDelimited(global::System.IO.Stream stream, PBNotificationSettings instance) {
      // The prefix is the body's byte count; adding the position turns it into an absolute end
      // offset, which requires a stream that supports Position. For example, prefix 4 read at
      // position 0 leaves Position at 1, giving an end of 5.
      long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while (stream.Position < length) 
      {
        int keyByte = stream.ReadByte();
        // Unlike the unbounded reader, running out of bytes before the end offset is an error
        // here.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.BattleNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ClanNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.EventNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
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
      
      // A field whose value runs past the end offset leaves Position beyond it, and that input is
      // rejected.
      if (stream.Position != length) 
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static PBNotificationSettings DeserializeLength(global::System.IO.Stream stream, int length, PBNotificationSettings instance) {
      // The limit is absolute; a length of 0 reads nothing and returns the instance unchanged.
      long limit = stream.Position + length;
      while (stream.Position < limit) 
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.BattleNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.ClanNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.EventNotification = (global::System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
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
      
	    // Rejects input whose last field extends beyond the caller-given length.
	    if (stream.Position != limit) 
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
	    return instance;
    }

    public static void Serialize(global::System.IO.Stream stream, PBNotificationSettings instance) {
				var msInner = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Zero values are still written, so an all-zero object becomes the eight bytes 08 00 10 00
      // 18 00 20 00.
      stream.WriteByte(8);
      // Casting a negative int to UInt64 sign-extends it, producing a ten-byte varint that the
      // readers narrow back.
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (global::System.UInt64) instance.BattleNotification);
      stream.WriteByte(16);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (global::System.UInt64) instance.ClanNotification);
      stream.WriteByte(24);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (global::System.UInt64) instance.EventNotification);
      stream.WriteByte(32);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (global::System.UInt64) instance.InfoNotification);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msInner);
    }

    /// <summary>
    /// Returns only the message body, with no length prefix.
    /// </summary>
    public static byte[] SerializeToBytes(PBNotificationSettings instance) {
      using (var stream = new global::System.IO.MemoryStream()) {
        PBNotificationSettings.Serialize(stream, instance);
        return stream.ToArray();
				}
      }

    /// <summary>
    /// Serializes to an array first because the byte count must be written before the body; an
    /// all-zero message gives the prefix byte 08 followed by its eight bytes.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBNotificationSettings instance) {
        byte[] data = PBNotificationSettings.SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) data.Length);
        stream.Write(data, 0, data.Length);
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
				return 170100;
			}
			}

		public override byte[] Serializer ()
		{
			using (var ms = new global::System.IO.MemoryStream()) {
				PBNotificationSettings.Serialize (ms, this);
        // MemoryStream.ToArray still returns the written bytes after Close, so closing first loses
        // nothing.
        ms.Close();
				return ms.ToArray ();
				}
			}

		public override object Deserializer (byte[] i_Buffer)
		{
				// Merges the buffer into this object and returns this same instance.
				return PBNotificationSettings.Deserialize (i_Buffer, this);
				}
	}
			
}
