/*
 * Converts a response holding a status, a list of character records and a map id to and from the
 * protobuf wire format, using the SilentOrbit ProtocolParser helpers for varints and keys. Every
 * entry point for reading funnels into one of three loops, which differ only in how they find the
 * end of the message. The nested Character type follows the same pattern and is read and written
 * through its own length-delimited methods. Writing goes through Serialize, which borrows a
 * MemoryStream from the shared ProtocolParser.Stack pool to measure each nested record before
 * writing it.
 */
namespace Pb {
  /// <summary>
  /// Response message with fields 1 (status, varint), 2 (repeated Character, length-delimited) and
  /// 3 (MapId, varint); the base class supplies the CmdNo, Serializer, Deserializer and GetDesc
  /// hooks overridden at the bottom.
  /// </summary>
  [global::System.Serializable]
  public class PBCharacterInfoResp : PBBase {
    
    public PBCharacterInfoResp() {}

    /// <summary>
    /// Reads a fresh instance from the current position until the stream reports its end, so the
    /// stream must hold exactly one message and nothing after it.
    /// </summary>
    public static PBCharacterInfoResp Deserialize(global::System.IO.Stream stream) {
      PBCharacterInfoResp instance = new PBCharacterInfoResp();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Reads a fresh instance that is preceded by a varint byte count, so several messages can
    /// follow one another in one stream.
    /// </summary>
    public static PBCharacterInfoResp DeserializeLengthDelimited(global::System.IO.Stream stream) {
      PBCharacterInfoResp instance = new PBCharacterInfoResp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// Reads a fresh instance whose byte count the caller already knows, with no prefix in the
    /// stream.
    /// </summary>
    public static PBCharacterInfoResp DeserializeLength(global::System.IO.Stream stream, int length) {
      PBCharacterInfoResp instance = new PBCharacterInfoResp();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// Wraps the whole buffer in a MemoryStream, so the buffer must contain one unprefixed message
    /// and nothing else.
    /// </summary>
    public static PBCharacterInfoResp Deserialize (byte[] buffer)
    {
      var instance = new PBCharacterInfoResp ();
      using (var ms = new global::System.IO.MemoryStream (buffer))
        Deserialize (ms, instance);
      return instance;
    }

    /// <summary>
    /// Fills the given instance instead of a new one; decoded characters are appended to any
    /// already in its list.
    /// </summary>
    public static PBCharacterInfoResp Deserialize (byte[] buffer, PBCharacterInfoResp instance)
    {
      using (var ms = new global::System.IO.MemoryStream (buffer))
        Deserialize (ms, instance);
      return instance;
    }

    /// <summary>
    /// Core reader for an unbounded stream: it loops over keys until ReadByte returns -1, so a
    /// message cut off between fields ends quietly, while one cut off inside a value fails in the
    /// parser.
    /// </summary>
    public static PBCharacterInfoResp Deserialize(global::System.IO.Stream stream, PBCharacterInfoResp instance) {
      // The list is created only when missing, so adding field 2 entries cannot hit null, and
      // existing entries are kept rather than cleared.
      if (instance.CharacterInfo == null) {
        instance.CharacterInfo = new System.Collections.Generic.List<PBCharacterInfoResp.Character>();
      }
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }

        // Keys below 128 fit in one byte and are matched directly: key = field number shifted left
        // 3, ORed with the wire type, so 8 is field 1 varint, 18 is field 2 length-delimited
        // (2<<3|2) and 24 is field 3 varint.
        switch (keyByte) {
          case 8:
          {
            // The varint is narrowed to int and then to the enum without a range check, so a value
            // such as 7 is stored as an undefined Status rather than rejected.
            instance.status = (PBCharacterInfoResp.Status) (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }

          case 18:
          {
            // Each occurrence of field 2 appends one record, so a repeated field arrives as many
            // keys with 18 in a row; the nested reader consumes its own length prefix.
            instance.CharacterInfo.Add(PBCharacterInfoResp.Character.DeserializeLengthDelimited(stream));
            continue;
          }

          case 24:
          {
            // Narrowing keeps only the low 32 bits, so a negative int written as a ten-byte
            // sign-extended varint comes back as the same negative value.
            instance.MapId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }

          default:
          {
            // Any other byte starts a key this switch does not list, possibly one with more varint
            // bytes; ReadKey finishes decoding it using the byte already read.
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            // Field number 0 is never valid in protobuf, so finding it means the reader is out of
            // step with the data.
            if (key.Field == 0) {
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }

            // Unknown fields are stepped over according to their wire type, so newer senders can
            // add fields without breaking this reader; after break the loop reads the next key.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            break;
          }
        }
      }

      return instance;
    }

    /// <summary>
    /// Bounded reader: the message is preceded by its byte count, and reading stops once that many
    /// bytes are consumed, leaving the stream at the next message.
    /// </summary>
    public static PBCharacterInfoResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBCharacterInfoResp instance) {
      if (instance.CharacterInfo == null) {
        instance.CharacterInfo = new System.Collections.Generic.List<PBCharacterInfoResp.Character>();
      }
      // Reads the varint length prefix; the limit below is an absolute stream position, so the
      // stream must support Position.
      long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      // The loop checks the bound only between fields, so a value that runs over the limit is
      // caught only by the check after the loop.
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        // Unlike the unbounded reader, running out of data before the limit is an error, because
        // the prefix promised more bytes.
        if (keyByte == -1) {
          throw new global::System.IO.EndOfStreamException();
        }

        switch (keyByte) {
          case 8:
          {
            instance.status = (PBCharacterInfoResp.Status) (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }

          case 18:
          {
            instance.CharacterInfo.Add(PBCharacterInfoResp.Character.DeserializeLengthDelimited(stream));
            continue;
          }

          case 24:
          {
            instance.MapId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }

          default:
          {
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            if (key.Field == 0) {
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }

            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            break;
          }
        }
      }

      // Catches a field that straddled the bound: with a prefix of 5 and a last varint ending 6
      // bytes in, the loop exits at position start+6, which is not equal to start+5.
      if (stream.Position != limit) {
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      }

      return instance;
    }

    /// <summary>
    /// Same bounded loop as the length-delimited reader, but the caller supplies the byte count, so
    /// no prefix is read from the stream.
    /// </summary>
    public static PBCharacterInfoResp DeserializeLength(global::System.IO.Stream stream, int length, PBCharacterInfoResp instance) {
      if (instance.CharacterInfo == null) {
        instance.CharacterInfo = new System.Collections.Generic.List<PBCharacterInfoResp.Character>();
      }
      // The limit is taken from the current position, so the stream must already sit at the first
      // key of the message.
      long limit = stream.Position + length;
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          throw new global::System.IO.EndOfStreamException();
        }

        switch (keyByte) {
          case 8:
          {
            instance.status = (PBCharacterInfoResp.Status) (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }

          case 18:
          {
            instance.CharacterInfo.Add(PBCharacterInfoResp.Character.DeserializeLengthDelimited(stream));
            continue;
          }

          case 24:
          {
            instance.MapId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          }

          default:
          {
            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            if (key.Field == 0) {
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }

            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            break;
          }
        }
      }

      // Same overrun check as in the length-delimited reader, relative to the given length.
      if (stream.Position != limit) {
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      }

      return instance;
    }

    /// <summary>
    /// Writes fields in number order: status, then one length-prefixed record per character, then
    /// MapId; no length prefix is written for the message itself.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, PBCharacterInfoResp instance) {
      // A scratch MemoryStream is borrowed from the shared pool to measure each nested record
      // before its length is written; it is returned at the end.
      global::System.IO.MemoryStream msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Status is written even when it is SUCCESS (0), so the output always carries field 1.
      stream.WriteByte(8);
      // The enum is cast through int, so the value written is its underlying number from the
      // Status declaration.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) (int) instance.status);
      if (instance.CharacterInfo != null) {
        // A null list writes no field 2 at all, and an empty list has the same effect; each
        // element gets its own key.
        foreach (var eachCharacter in instance.CharacterInfo) {
          stream.WriteByte(18);
          // Clearing the scratch stream before each record keeps earlier records' bytes from being
          // counted or copied again.
          msField.SetLength(0);
          PBCharacterInfoResp.Character.Serialize(msField, eachCharacter);
          // The record must be fully written before its length is known, which is why it goes to
          // the scratch stream first and not straight to the output.
          uint fieldLength = (uint) msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, fieldLength);
          // GetBuffer returns the underlying array, which can be longer than the data, so exactly
          // fieldLength bytes are copied.
          stream.Write(msField.GetBuffer(), 0, (int) fieldLength);
        }
      }
      // MapId is always written, even when it is 0.
      stream.WriteByte(24);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.MapId);
      // Pushes the scratch stream back so later calls can reuse it.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }

    /// <summary>
    /// Serializes into a new MemoryStream and returns a copy of exactly the written bytes, without
    /// a length prefix.
    /// </summary>
    public static byte[] SerializeToBytes(PBCharacterInfoResp instance) {
      using (var memoryStream = new global::System.IO.MemoryStream()) {
        Serialize(memoryStream, instance);
        return memoryStream.ToArray();
      }
    }

    /// <summary>
    /// Writes the varint byte count and then the bytes, the format the length-delimited readers
    /// expect.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBCharacterInfoResp instance) {
      byte[] protobuf = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) protobuf.Length);
      stream.Write(protobuf, 0, protobuf.Length);
    }
    
    /// <summary>
    /// These numbers are what travel on the wire in field 1; changing them changes how existing
    /// data is read.
    /// </summary>
    public enum Status {
      SUCCESS = 0,
      CHARACTER_NOT_FOUND = 1,
      FAILURE = 2
    }
    
    /// <summary>
    /// Backing field for status; the property adds no logic.
    /// </summary>
    private PBCharacterInfoResp.Status _status;
    public Status status {
      get {
        return _status;
      }
      
      set {
        _status = value;
      }
    }
    /// <summary>
    /// Null after construction until a reader creates it; Serialize tolerates null by writing no
    /// records.
    /// </summary>
    public System.Collections.Generic.List<PBCharacterInfoResp.Character> CharacterInfo { get; set; }
    
    /// <summary>
    /// One character record, carried as field 2 of the response; its sixteen fields are all varints
    /// numbered 1 to 16 in declaration order.
    /// </summary>
    [global::System.Serializable]
    public class Character {
      public Character() {}
      
      public int CharacterId { get; set; }
      public int Exp { get; set; }
      public int Level { get; set; }
      /// <summary>
      /// The weapon slot ids and the two date fields are 64-bit, so their values keep all 64 bits
      /// through the varint round trip.
      /// </summary>
      public long WeaponSlot1Id { get; set; }
      public long WeaponSlot2Id { get; set; }
      public long WeaponSlot3Id { get; set; }
      public long WeaponSlot4Id { get; set; }
      public int HeadCostumeId { get; set; }
      public int FaceCostumeId { get; set; }
      public int UpperCostumeId { get; set; }
      public int LowerCostumeId { get; set; }
      public int Radio1Id { get; set; }
      public int Radio2Id { get; set; }
      public int Radio3Id { get; set; }
      public long ReinforceStartDate { get; set; }
      public long ReinforceEndDate { get; set; }
      /// <summary>
      /// Unbounded read of a record to end of stream; the response itself always uses the
      /// length-delimited form instead.
      /// </summary>
      public static PBCharacterInfoResp.Character Deserialize(global::System.IO.Stream stream) {
        PBCharacterInfoResp.Character instance = new PBCharacterInfoResp.Character();
        Deserialize(stream, instance);
        return instance;
      }
      
      public static PBCharacterInfoResp.Character DeserializeLengthDelimited(global::System.IO.Stream stream) {
        PBCharacterInfoResp.Character instance = new PBCharacterInfoResp.Character();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      /// <summary>
      /// Bounded read of a record whose byte count the caller knows and which has no prefix.
      /// </summary>
      public static PBCharacterInfoResp.Character DeserializeLength(global::System.IO.Stream stream, int length) {
        PBCharacterInfoResp.Character instance = new PBCharacterInfoResp.Character();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      /// <summary>
      /// Reads one unprefixed record from the whole buffer.
      /// </summary>
      public static PBCharacterInfoResp.Character Deserialize (byte[] buffer)
      {
        var instance = new PBCharacterInfoResp.Character ();
        using (var ms = new global::System.IO.MemoryStream (buffer))
          Deserialize (ms, instance);
        return instance;
      }
      
      /// <summary>
      /// Fills an existing record; fields missing from the buffer keep their previous values.
      /// </summary>
      public static PBCharacterInfoResp.Character Deserialize (byte[] buffer, PBCharacterInfoResp.Character instance)
      {
        using (var ms = new global::System.IO.MemoryStream (buffer))
          Deserialize (ms, instance);
        return instance;
      }
      
      /// <summary>
      /// Core unbounded reader for a record; it has no list to prepare, and fields absent from the
      /// data keep whatever the instance already held.
      /// </summary>
      public static PBCharacterInfoResp.Character Deserialize(global::System.IO.Stream stream, PBCharacterInfoResp.Character instance) {
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1) {
            break;
          }

          // Fields 1 to 15 have one-byte keys, the multiples of 8 from 8 to 120, so each is
          // matched directly as a varint.
          switch (keyByte) {
            case 8:
            {
              // Narrowed to 32 bits like every int field of the record, matching the sign-extended
              // writes in Serialize.
              instance.CharacterId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 16:
            {
              instance.Exp = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 24:
            {
              instance.Level = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 32:
            {
              // Reinterprets the 64 bits as signed, so a negative id written as ulong comes back
              // unchanged.
              instance.WeaponSlot1Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 40:
            {
              instance.WeaponSlot2Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 48:
            {
              instance.WeaponSlot3Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 56:
            {
              instance.WeaponSlot4Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 64:
            {
              instance.HeadCostumeId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 72:
            {
              instance.FaceCostumeId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 80:
            {
              instance.UpperCostumeId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 88:
            {
              instance.LowerCostumeId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 96:
            {
              instance.Radio1Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 104:
            {
              instance.Radio2Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 112:
            {
              instance.Radio3Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 120:
            {
              // Field 15 is the last one with a one-byte key; field 16 needs two bytes and is
              // handled in the default branch.
              instance.ReinforceStartDate = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            default:
            {
              // ReadKey combines the byte already read with the following ones; for field 16
              // varint the bytes 128 and 1 decode to 128, which is field 16, wire type 0.
              var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
              switch (key.Field) {
                case 0:
                  throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                // Field 16 is taken only when it is a varint; this is the one field recognised
                // after full key decoding.
                case 16:
                  {
                    if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                      break;
                    }

                    instance.ReinforceEndDate = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    // Inside the inner switch, continue goes straight to the next iteration of the
                    // while loop, past both switch statements.
                    continue;
                  }
                default:
                  // Any other field number is stepped over by wire type.
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                  break;
              }

              // Leaves the outer switch after the inner one finishes, so the while loop goes on to
              // read the next key.
              break;
            }
          }
        }

        return instance;
      }

      /// <summary>
      /// Reader used for records inside the response: a varint byte count precedes the record, and
      /// reading stops exactly at that bound.
      /// </summary>
      public static PBCharacterInfoResp.Character DeserializeLengthDelimited(global::System.IO.Stream stream, PBCharacterInfoResp.Character instance) {
        long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        // Absolute end position of the record; the stream must support Position.
        long limit = stream.Position + length;
        while (stream.Position < limit) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1) {
            // Hitting end of stream before the promised length is an error here.
            throw new global::System.IO.EndOfStreamException();
          }

          switch (keyByte) {
            case 8:
            {
              instance.CharacterId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 16:
            {
              instance.Exp = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 24:
            {
              instance.Level = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 32:
            {
              instance.WeaponSlot1Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 40:
            {
              instance.WeaponSlot2Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 48:
            {
              instance.WeaponSlot3Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 56:
            {
              instance.WeaponSlot4Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 64:
            {
              instance.HeadCostumeId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 72:
            {
              instance.FaceCostumeId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 80:
            {
              instance.UpperCostumeId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 88:
            {
              instance.LowerCostumeId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 96:
            {
              instance.Radio1Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 104:
            {
              instance.Radio2Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 112:
            {
              instance.Radio3Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 120:
            {
              instance.ReinforceStartDate = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            default:
            {
              var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
              switch (key.Field) {
                case 0:
                  throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                case 16:
                  {
                    if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                      break;
                    }

                    instance.ReinforceEndDate = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                  }
                default:
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                  break;
              }

              break;
            }
          }
        }

        // A value that crosses the end of the record leaves the position past the limit and raises
        // this error instead of silently reading into the next record.
        if (stream.Position != limit) {
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }

        return instance;
      }

      /// <summary>
      /// Bounded reader for a record whose byte count comes from the caller, read from the current
      /// position.
      /// </summary>
      public static PBCharacterInfoResp.Character DeserializeLength(global::System.IO.Stream stream, int length, PBCharacterInfoResp.Character instance) {
        // The limit is relative to where the stream is now, so no prefix may sit in front of the
        // record.
        long limit = stream.Position + length;
        while (stream.Position < limit) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1) {
            throw new global::System.IO.EndOfStreamException();
          }

          switch (keyByte) {
            case 8:
            {
              instance.CharacterId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 16:
            {
              instance.Exp = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 24:
            {
              instance.Level = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 32:
            {
              instance.WeaponSlot1Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 40:
            {
              instance.WeaponSlot2Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 48:
            {
              instance.WeaponSlot3Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 56:
            {
              instance.WeaponSlot4Id = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 64:
            {
              instance.HeadCostumeId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 72:
            {
              instance.FaceCostumeId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 80:
            {
              instance.UpperCostumeId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 88:
            {
              instance.LowerCostumeId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 96:
            {
              instance.Radio1Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 104:
            {
              instance.Radio2Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 112:
            {
              instance.Radio3Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            case 120:
            {
              instance.ReinforceStartDate = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }

            default:
            {
              var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
              switch (key.Field) {
                case 0:
                  throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                case 16:
                  {
                    if (key.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint) {
                      break;
                    }

                    instance.ReinforceEndDate = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                  }
                default:
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                  break;
              }

              break;
            }
          }
        }

        // Same overrun check as the length-delimited record reader.
        if (stream.Position != limit) {
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }

        return instance;
      }
      
      /// <summary>
      /// Writes all sixteen fields in field-number order, with zeros included, so every record has
      /// the same set of keys on the wire.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, PBCharacterInfoResp.Character instance) {
        global::System.IO.MemoryStream msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        // Ints are widened with sign extension, so -1 becomes 0xFFFFFFFFFFFFFFFF and takes ten
        // varint bytes, which the (int) cast in the readers turns back into -1.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.CharacterId);
        stream.WriteByte(16);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Exp);
        stream.WriteByte(24);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Level);
        stream.WriteByte(32);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.WeaponSlot1Id);
        stream.WriteByte(40);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.WeaponSlot2Id);
        stream.WriteByte(48);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.WeaponSlot3Id);
        stream.WriteByte(56);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.WeaponSlot4Id);
        stream.WriteByte(64);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.HeadCostumeId);
        stream.WriteByte(72);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.FaceCostumeId);
        stream.WriteByte(80);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.UpperCostumeId);
        stream.WriteByte(88);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.LowerCostumeId);
        stream.WriteByte(96);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Radio1Id);
        stream.WriteByte(104);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Radio2Id);
        stream.WriteByte(112);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Radio3Id);
        stream.WriteByte(120);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.ReinforceStartDate);
        // Field 16's key is 16<<3 = 128, which needs two varint bytes: 128 (low seven bits 0,
        // continuation bit set) followed by 1.
        stream.WriteByte(128);
        stream.WriteByte(1);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.ReinforceEndDate);
        // Returns the pooled stream taken at the start of the method.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
      }
      /// <summary>
      /// Serializes one record into a new stream and returns its exact bytes without a prefix.
      /// </summary>
      public static byte[] SerializeToBytes(PBCharacterInfoResp.Character instance) {
        using (var memoryStream = new global::System.IO.MemoryStream()) {
          Serialize(memoryStream, instance);
          return memoryStream.ToArray();
        }
      }
      
      /// <summary>
      /// Writes the byte count and then the bytes; the response's Serialize writes its records
      /// through its own scratch stream rather than through this method.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBCharacterInfoResp.Character instance) {
        byte[] protobuf = SerializeToBytes(instance);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) protobuf.Length);
        stream.Write(protobuf, 0, protobuf.Length);
      }
    }
    
    /// <summary>
    /// Field 3 of the response; carried as a varint and narrowed to int when read.
    /// </summary>
    public int MapId { get; set; }
    /// <summary>
    /// Holds the command number that the CmdNo override returns.
    /// </summary>
    public enum CommandNo {
      COMMAND_NO = 90301
    }
    
    /// <summary>
    /// Reports COMMAND_NO as an unsigned number through the base class hook.
    /// </summary>
    public override uint CmdNo {
      get {
        return (uint)CommandNo.COMMAND_NO;
      } 
    }
    
    
    /// <summary>
    /// ToArray still returns the written bytes after Close, so closing first does not lose the
    /// data.
    /// </summary>
    public override byte[] Serializer() {
      using (var memoryStream = new global::System.IO.MemoryStream()) {
        Serialize(memoryStream, this);
        memoryStream.Close();
        return memoryStream.ToArray();
      }
    }
    
    /// <summary>
    /// Decodes into this object rather than a new one, so calling it twice appends the second
    /// buffer's characters to those already in the list.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) {
      return Deserialize(i_Buffer, this);
    }
    /// <summary>
    /// Builds a human-readable text with the status name, the map id and, when there are records,
    /// one line per character.
    /// </summary>
    public override string GetDesc() {
      var resultStr = new global::System.Text.StringBuilder();
      // Concatenating the enum prints its member name, or the bare number for a value outside the
      // declaration.
      resultStr.Append("Status: " + status);
      resultStr.Append(" MapID: " + MapId);
      // The per-character lines are added only when HasContents reports that the list has entries.
      if (CharacterInfo.HasContents()) {
        resultStr.Append("\n");
        foreach (var eachInfo in CharacterInfo) {
          // Each line shows the character id next to its ECharacter cast, the experience, level
          // and slots, the costume and radio ids passed through PBStrBase.GetHex, and both dates
          // through PBStrBase.GetDateTime.
          resultStr.Append("CharaID: " + eachInfo.CharacterId + "(" + (ECharacter)eachInfo.CharacterId + ")").
                    Append(" Exp: " + eachInfo.Exp).
                    Append(" Level: " + eachInfo.Level).
                    Append(" Slot1: " + eachInfo.WeaponSlot1Id).
                    Append(" Slot2: " + eachInfo.WeaponSlot2Id).
                    Append(" Slot3: " + eachInfo.WeaponSlot3Id).
                    Append(" Slot4: " + eachInfo.WeaponSlot4Id).
                    Append(" Head: " + eachInfo.HeadCostumeId + PBStrBase.GetHex(eachInfo.HeadCostumeId)).
                    Append(" Upper: " + eachInfo.UpperCostumeId + PBStrBase.GetHex(eachInfo.UpperCostumeId)).
                    Append(" Lower: " + eachInfo.LowerCostumeId + PBStrBase.GetHex(eachInfo.LowerCostumeId)).
                    Append(" Radio1: " + eachInfo.Radio1Id + PBStrBase.GetHex(eachInfo.Radio1Id)).
                    Append(" Radio2: " + eachInfo.Radio2Id + PBStrBase.GetHex(eachInfo.Radio2Id)).
                    Append(" Radio3: " + eachInfo.Radio3Id + PBStrBase.GetHex(eachInfo.Radio3Id)).
                    Append(" ReinStart: " + PBStrBase.GetDateTime(eachInfo.ReinforceStartDate)).
                    Append(" ReinEnd: " + PBStrBase.GetDateTime(eachInfo.ReinforceEndDate)).
                    Append("\n");
         }
       }
       // Returns the whole text; with no records it is a single line holding the status and the
       // map id.
       return resultStr.ToString();
    }
  }
}
