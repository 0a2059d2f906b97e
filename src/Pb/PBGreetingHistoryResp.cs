/*
 * Defines the response message with command number 50501 and converts it to and from protocol
 * buffer bytes. The message holds a status in field 1 and a repeated list of GreetingHistory
 * entries in field 2, and each entry is a nested message with a date, player name, player level
 * and weapon id in fields 1 to 4. Serializer and Deserializer are the PBBase overrides, and they
 * forward to the static Serialize and Deserialize(byte[], instance). On reading, each list entry
 * is passed to GreetingHistory.DeserializeLengthDelimited, which reads its own length prefix and
 * stops at that limit. On writing, each entry is first encoded into a pooled scratch stream from
 * ProtocolParser.Stack so that its length can be written before its bytes.
 */
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;
using System;

namespace Pb{	
	[global::System.Serializable]
	public class PBGreetingHistoryResp : PBBase {
		public enum CommandNo{
			/// <summary>
			/// The value CmdNo returns.
			/// </summary>
			COMMAND_NO = 50501,
		}
	
		/// <summary>
		/// The decoder casts the raw field 1 number straight to this enum, so a number other than
		/// 0, 1 or 2 is kept as an unnamed value rather than rejected.
		/// </summary>
		public enum Status {
			SUCCESS = 0,
			DATA_NOT_FOUND = 1,
			FAILURE = 2,
		}
		
		public PBGreetingHistoryResp() {
		}
		
		public PBGreetingHistoryResp.Status status { get; set; }
		
		/// <summary>
		/// Stays null until a Deserialize overload fills it, and Serialize writes no entries while
		/// it is null.
		/// </summary>
		public List<PBGreetingHistoryResp.GreetingHistory> GreetingHistoryList { get; set; }

		public override uint CmdNo {
			get {
				return (uint)CommandNo.COMMAND_NO;
			}
		}
		/// <summary>
		/// Encodes through the static Serialize. MemoryStream.ToArray still returns the written
		/// bytes after Close, so closing first does not lose data.
		/// </summary>
		public override byte[] Serializer() {
			using (MemoryStream i_MS = new MemoryStream()) {
				Serialize(i_MS, this);
				i_MS.Close();
				return i_MS.ToArray();
			}
		}

		/// <summary>
		/// Fills this same instance from the buffer and returns it. Fields absent from the buffer
		/// keep their earlier values, and decoded entries are appended to any list already present.
		/// </summary>
		public override object Deserializer(byte[] i_Buffer) {
			return Deserialize(i_Buffer, this);
		}
		/// <summary>
		/// One entry of the history list, encoded as a nested message. Serialize writes every field
		/// each time, and only the name must be non-null.
		/// </summary>
		[global::System.Serializable]
		public class GreetingHistory {
			public GreetingHistory() {
			}
			
			/// <summary>
			/// Each static factory creates a fresh entry and passes it to the overload of the same
			/// name that takes an instance.
			/// </summary>
			public static GreetingHistory Deserialize(Stream stream) {
                GreetingHistory instance = new GreetingHistory();
                Deserialize(stream, instance);
                return instance;
            }
            public static GreetingHistory DeserializeLengthDelimited(Stream stream) {
                GreetingHistory instance = new GreetingHistory();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }
            public static GreetingHistory DeserializeLength(Stream stream, int length) {
                GreetingHistory instance = new GreetingHistory();
                DeserializeLength(stream, length, instance);
                return instance;
            }
            public static GreetingHistory Deserialize(byte[] buffer) {
                GreetingHistory instance = new GreetingHistory();
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }
            public static GreetingHistory Deserialize(byte[] buffer, GreetingHistory instance) {
                using (var ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Reads keys until the stream ends, so the whole rest of the stream is treated as one
            /// entry. Entries inside a larger message go through DeserializeLengthDelimited
            /// instead.
            /// </summary>
            public static GreetingHistory Deserialize(Stream stream, GreetingHistory instance) {
                while (true) {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;
                    // Single-byte keys are (field << 3) | wire type: 8 is field 1 varint, 18 is
                    // field 2 length-delimited, 24 is field 3 varint and 32 is field 4 varint.
                    switch (keyByte) {
                        case 8:
                            instance.GreetingDate = (long)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.GreetingPlayerName = ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            // Cutting the 64-bit varint to 32 bits turns the sign-extended form
                            // written for a negative int back into the same negative value.
                            instance.GreetingPlayerLevel = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.MasterWeaponId = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                            // Any other byte is decoded as a full key, including the first byte of
                            // a multi-byte key. Unknown fields are skipped, while field number 0
                            // is rejected as corrupt data.
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if ((int)field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }
            public static GreetingHistory DeserializeLengthDelimited(Stream stream, GreetingHistory instance) {
                // The varint length prefix is turned into an absolute end position. This relies on
                // the stream supporting Position, so non-seekable streams cannot be used here.
                long length = (long)(ulong)ProtocolParser.ReadUInt32(stream);
                long limit = stream.Position + length;
                while (true) {
                    // Landing exactly on the limit ends the entry. Going past it means the last
                    // field ran over the entry's boundary, and reaching end of stream before the
                    // limit means the entry was cut short.
                    if(stream.Position >= limit) {
                        if (stream.Position == limit)
                            break;
                        else
                            throw new ProtocolBufferException("Read past max limit");
                    }
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();
                    switch (keyByte) {
                        case 8:
                            instance.GreetingDate = (long)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.GreetingPlayerName = ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.GreetingPlayerLevel = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.MasterWeaponId = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if ((int)field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                return instance;
            }
            public static GreetingHistory DeserializeLength(Stream stream, int length, GreetingHistory instance) {
                // Works like the length-delimited form, except that the caller supplies the byte
                // count instead of the stream.
                long limit = stream.Position + length;
                while (true) {
                    if(stream.Position >= limit) {
                        if (stream.Position == limit)
                            break;
                        else
                            throw new ProtocolBufferException("Read past max limit");
                    }
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();
                    switch (keyByte) {
                        case 8:
                            instance.GreetingDate = (long)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.GreetingPlayerName = ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.GreetingPlayerLevel = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.MasterWeaponId = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if ((int)field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                return instance;
            }
            /// <summary>
            /// Writes all four fields in order and does not leave out default values. For example,
            /// date 1, name "A", level 2 and weapon 3 give the nine bytes 8 1 18 1 65 24 2 32 3.
            /// The scratch stream popped from ProtocolParser.Stack is pushed back before returning.
            /// </summary>
            public static void Serialize(Stream stream, GreetingHistory instance) {
                var msField = ProtocolParser.Stack.Pop();
                stream.WriteByte(8);
                // A negative date becomes a large unsigned number and takes ten varint bytes.
                ProtocolParser.WriteUInt64(stream, (ulong)instance.GreetingDate);
                // This check runs after field 1 has been written, so a null name leaves a partial
                // entry in the stream when the exception is thrown.
                if (instance.GreetingPlayerName == null)
                    throw new ArgumentNullException("GreetingPlayerName", "Required by proto specification.");
                stream.WriteByte(18);
                // The name is written as a length-prefixed run of UTF-8 bytes.
                ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.GreetingPlayerName));
                stream.WriteByte(24);
                ProtocolParser.WriteUInt64(stream, (ulong)instance.GreetingPlayerLevel);
                stream.WriteByte(32);
                ProtocolParser.WriteUInt64(stream, (ulong)instance.MasterWeaponId);
                ProtocolParser.Stack.Push(msField);
            }
            public static byte[] SerializeToBytes(GreetingHistory instance) {
                using (var ms = new MemoryStream()) {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
            /// <summary>
            /// Writes a varint byte count and then the body, the layout DeserializeLengthDelimited
            /// reads back.
            /// </summary>
            public static void SerializeLengthDelimited(Stream stream, GreetingHistory instance) {
                byte[] data = SerializeToBytes(instance);
                ProtocolParser.WriteUInt32(stream, (uint)data.Length);
                stream.Write(data, 0, data.Length);
            }
			public long GreetingDate { get; set; }
			
			public string GreetingPlayerName { get; set; }
			
			public int GreetingPlayerLevel { get; set; }
			
			public int MasterWeaponId { get; set; }
		}
		
		
		
		/// <summary>
		/// Each static factory creates a fresh response and defers to the overload that takes an
		/// instance.
		/// </summary>
		public static PBGreetingHistoryResp Deserialize(Stream stream) {
      PBGreetingHistoryResp instance = new PBGreetingHistoryResp();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBGreetingHistoryResp DeserializeLengthDelimited(Stream stream) {
      PBGreetingHistoryResp instance = new PBGreetingHistoryResp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBGreetingHistoryResp DeserializeLength(Stream stream, int length) {
      PBGreetingHistoryResp instance = new PBGreetingHistoryResp();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBGreetingHistoryResp Deserialize(byte[] buffer) {
        PBGreetingHistoryResp instance = new PBGreetingHistoryResp();
        using (var ms = new MemoryStream(buffer))
            Deserialize(ms, instance);
        return instance;
    }

    public static PBGreetingHistoryResp Deserialize(byte[] buffer, PBGreetingHistoryResp instance) {
        using (var ms = new MemoryStream(buffer))
            Deserialize(ms, instance);
        return instance;
    }

    /// <summary>
    /// Creates the list if needed so field 2 entries can be appended. An existing list is kept, so
    /// repeated calls on the same instance accumulate entries.
    /// </summary>
    public static PBGreetingHistoryResp Deserialize(Stream stream, PBGreetingHistoryResp instance) {
      if(instance.GreetingHistoryList == null)
        instance.GreetingHistoryList = new List<PBGreetingHistoryResp.GreetingHistory>();
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte) {
          case 8:
            instance.status = (PBGreetingHistoryResp.Status) ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            // Each field 2 value is one entry with its own length prefix, and the nested reader
            // consumes both the prefix and the body.
            instance.GreetingHistoryList.Add(PBGreetingHistoryResp.GreetingHistory.DeserializeLengthDelimited(stream));
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    /// <summary>
    /// The outer length prefix bounds this loop, and each inner entry is bounded again by its own
    /// prefix.
    /// </summary>
    public static PBGreetingHistoryResp DeserializeLengthDelimited(Stream stream, PBGreetingHistoryResp instance) {
      if(instance.GreetingHistoryList == null)
        instance.GreetingHistoryList = new List<PBGreetingHistoryResp.GreetingHistory>();
      long length = ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.status = (PBGreetingHistoryResp.Status) ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.GreetingHistoryList.Add(PBGreetingHistoryResp.GreetingHistory.DeserializeLengthDelimited(stream));
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }

    /// <summary>
    /// The caller supplies the byte count, and the loop must end exactly at the starting position
    /// plus length.
    /// </summary>
    public static PBGreetingHistoryResp DeserializeLength(Stream stream, int length, PBGreetingHistoryResp instance) {
      if(instance.GreetingHistoryList == null)
        instance.GreetingHistoryList = new List<PBGreetingHistoryResp.GreetingHistory>();
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.status = (PBGreetingHistoryResp.Status) ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.GreetingHistoryList.Add(PBGreetingHistoryResp.GreetingHistory.DeserializeLengthDelimited(stream));
            continue;
          default:
            Key key = ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    /// <summary>
    /// Status is always written as field 1, even when it is SUCCESS (0). The entries follow in list
    /// order.
    /// </summary>
    public static void Serialize(Stream stream, PBGreetingHistoryResp instance) {
      var msField = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong) instance.status);
      if (instance.GreetingHistoryList != null)
      {
        foreach (PBGreetingHistoryResp.GreetingHistory i in instance.GreetingHistoryList)
        {
          stream.WriteByte(18);
          // Clearing the shared scratch stream before each entry keeps bytes from the previous
          // entry out of this one.
          msField.SetLength(0);
          PBGreetingHistoryResp.GreetingHistory.Serialize(msField, i);
          var length = (uint)msField.Length;
          ProtocolParser.WriteUInt32(stream, length);
          // GetBuffer returns the whole internal array, which can be longer than the data, so only
          // length bytes are copied. A nine-byte entry comes out as 18, 9 and then those nine
          // bytes.
          stream.Write(msField.GetBuffer(), 0, (int) length);
        }
      }
      // The scratch stream goes back onto the pool so that later Serialize calls can reuse it.
      ProtocolParser.Stack.Push(msField);
    }
    public static byte[] SerializeToBytes(PBGreetingHistoryResp instance) {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Writes the whole message as a varint byte count followed by the body, for readers using
    /// DeserializeLengthDelimited.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBGreetingHistoryResp instance) {
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint) data.Length);
      stream.Write(data, 0, data.Length);
    }

  }
	

}
