/*
 * Reads and writes a room-information response in the protocol buffer wire format through the
 * SilentOrbit ProtocolParser helpers, and turns it into readable text. PBRoomInfoResp holds a
 * status code and a repeated list of RoomStatus records, and each RoomStatus holds address, room,
 * team and leader fields plus a repeated list of BattleReward items. All three types offer the
 * same entry points: Deserialize reads to the end of the stream, DeserializeLengthDelimited first
 * reads a varint byte count, DeserializeLength takes the byte count from the caller, and Serialize
 * writes fields in field-number order with child messages as length-prefixed blobs. Deserializing
 * into an existing instance merges: scalars present in the input overwrite old values and list
 * entries are appended.
 */
namespace Pb {
  /// <summary>
  /// Top-level message; its CmdNo, Serializer and Deserializer members override Pb.PBBase so it can
  /// be handled through that base type.
  /// </summary>
  [global::System.Serializable]
  public class PBRoomInfoResp : Pb.PBBase
    {
    
      /// <summary>
      /// Leaves RoomStatuses null; the list is created only by a Deserialize call or by a caller
      /// assigning it.
      /// </summary>
      public PBRoomInfoResp() {}
      /// <summary>
      /// Reads until ReadByte reports end of stream, so the stream must hold exactly this one
      /// message; any trailing bytes would be parsed as further fields.
      /// </summary>
      public static Pb.PBRoomInfoResp Deserialize(global::System.IO.Stream stream)
      {
          var instance = new Pb.PBRoomInfoResp();
          Deserialize(stream, instance);
          return instance;
      }
      /// <summary>
      /// Expects a varint byte count before the message, as SerializeLengthDelimited writes it, and
      /// stops at that count so the stream may carry more data afterwards.
      /// </summary>
      public static Pb.PBRoomInfoResp DeserializeLengthDelimited(global::System.IO.Stream stream)
      {
          var instance = new Pb.PBRoomInfoResp();
          DeserializeLengthDelimited(stream, instance);
          return instance;
      }
      /// <summary>
      /// Reads exactly length bytes from the current position, with no prefix, for callers that
      /// already know the size from an outer frame.
      /// </summary>
      public static Pb.PBRoomInfoResp DeserializeLength(global::System.IO.Stream stream, int length)
      {
          var instance = new Pb.PBRoomInfoResp();
          DeserializeLength(stream, length, instance);
          return instance;
      }
      /// <summary>
      /// The whole array is treated as one message; a null buffer makes the MemoryStream
      /// constructor throw ArgumentNullException.
      /// </summary>
      public static Pb.PBRoomInfoResp Deserialize(byte[] buffer)
      {
          var instance = new Pb.PBRoomInfoResp();
          using(var ms = new global::System.IO.MemoryStream(buffer))
              Deserialize(ms, instance);
          return instance;
      }

      /// <summary>
      /// Fills the caller's object rather than a new one; Deserializer relies on this to load data
      /// into this instance.
      /// </summary>
      public static Pb.PBRoomInfoResp Deserialize(byte[] buffer, Pb.PBRoomInfoResp instance)
      {
          using(var ms = new global::System.IO.MemoryStream(buffer))
              Deserialize(ms, instance);
          return instance;
      }

      /// <summary>
      /// Reads one key byte per field until end of stream and dispatches on it.
      /// </summary>
      public static Pb.PBRoomInfoResp Deserialize(global::System.IO.Stream stream, Pb.PBRoomInfoResp instance)
      {
      // Creating the list here lets field 2 be added without a null check; an existing list is
      // kept, so entries from earlier calls stay in it.
      if(instance.RoomStatuses == null)
        instance.RoomStatuses = new global::System.Collections.Generic.List<Pb.PBRoomInfoResp.RoomStatus>();
    
      while(true)
      {
        // ReadByte returns -1 only at end of stream, which is the loop's only normal exit.
        var b = stream.ReadByte();
        if (b == -1)
          break;
    
        // A key byte below 128 is field number times 8 plus wire type, so 8 is field 1 as a varint
        // and 18 is field 2 length-delimited (2 × 8 + 2).
        switch (b)
        {
            case 8:
                // The varint is cast to Status with no range check, so an unlisted number such as
                // 5 is stored as an unnamed Status value.
                instance.status = (Pb.PBRoomInfoResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
            case 18:
                  // Each occurrence of field 2 adds one RoomStatus; the child reads its own length
                  // prefix and stops at that boundary.
                  instance.RoomStatuses.Add(Pb.PBRoomInfoResp.RoomStatus.DeserializeLengthDelimited(stream));
                continue;
          default:
              // Any other first byte goes to ReadKey, which finishes decoding a key that may span
              // several bytes; unknown fields are then skipped by wire type so extra fields in the
              // input do not stop the read.
              var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
              var field = key.Field;
              // Field number 0 cannot occur in valid protocol buffer input, so it is treated as a
              // sign the reader is out of step with the data.
              if (field == 0)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
        }
      }
    
      return instance;
      }
      /// <summary>
      /// Same field table as Deserialize, bounded by a varint length prefix instead of end of
      /// stream.
      /// </summary>
      public static Pb.PBRoomInfoResp DeserializeLengthDelimited(global::System.IO.Stream stream, Pb.PBRoomInfoResp instance)
      {
          if(instance.RoomStatuses == null)
              instance.RoomStatuses = new global::System.Collections.Generic.List<Pb.PBRoomInfoResp.RoomStatus>();
          // The prefix counts bytes after itself: a prefix of 10 read so that Position becomes 101
          // gives limit 111, and fields are read while Position is below 111.
          long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
          limit += stream.Position;
          // Needs a stream whose Position can be read, since the bound is checked against it after
          // every field.
          while(stream.Position < limit)
          {
              var b = stream.ReadByte();
              // Running out of data inside the declared length is an error here, unlike the
              // whole-stream Deserialize where end of stream ends the message.
              if(b == -1)
                  throw new global::System.IO.EndOfStreamException();
              switch (b)
              {
                  case 8:
                      instance.status = (Pb.PBRoomInfoResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 18:
                        instance.RoomStatuses.Add(Pb.PBRoomInfoResp.RoomStatus.DeserializeLengthDelimited(stream));
                      continue;
                default:
                    var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
                    var field = key.Field;
                    if (field == 0)
                      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                    continue;
              }
          }
          // A field that starts before the limit but ends after it, for example ending at 113 with
          // limit 111, leaves Position past the limit and raises this exception.
          if(stream.Position != limit)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          return instance;
      }
      /// <summary>
      /// Like DeserializeLengthDelimited but the bound is Position plus the given length and no
      /// prefix is read; with length 0 no field is read and only the list is ensured.
      /// </summary>
      public static Pb.PBRoomInfoResp DeserializeLength(global::System.IO.Stream stream, int length, Pb.PBRoomInfoResp instance)
      {
          if(instance.RoomStatuses == null)
              instance.RoomStatuses = new global::System.Collections.Generic.List<Pb.PBRoomInfoResp.RoomStatus>();
          long limit = stream.Position + length;
          while(stream.Position < limit)
          {
              var b = stream.ReadByte();
              if(b == -1)
                  throw new global::System.IO.EndOfStreamException();
              switch (b)
              {
                  case 8:
                      instance.status = (Pb.PBRoomInfoResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 18:
                        instance.RoomStatuses.Add(Pb.PBRoomInfoResp.RoomStatus.DeserializeLengthDelimited(stream));
                      continue;
                default:
                    var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
                    var field = key.Field;
                    if (field == 0)
                      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                    continue;
              }
          }
          if(stream.Position != limit)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          return instance;
      }
          
      /// <summary>
      /// Writes field 1 even when status has never been set, then each RoomStatus as its own field
      /// 2 entry.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, Pb.PBRoomInfoResp instance)
      {
          // Borrows a scratch MemoryStream for measuring children; RoomStatus.Serialize pops its
          // own, so nested levels never write into the same scratch buffer.
          var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

          stream.WriteByte(8);
              // A never-assigned status writes 0, the enum default, which matches neither FOUND
              // nor NOT_FOUND.
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
          
      // A null list and an empty list both produce no field 2 bytes, and both read back as an
      // empty list.
      if(instance.RoomStatuses != null)
      {
          foreach (var i in instance.RoomStatuses)
          {
              stream.WriteByte(18);
              // Clearing the scratch stream per element means each child's length covers only that
              // child.
              ms.SetLength(0);
                  Pb.PBRoomInfoResp.RoomStatus.Serialize(ms, i);
              // The length prefix must precede the child bytes, so the child is serialized into
              // scratch first and measured there.
              var msLen = (uint)ms.Length;
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen);
              // GetBuffer returns the backing array, which can be longer than Length after an
              // earlier, bigger element; for a 12-byte child after a 40-byte one, only the first
              // 12 bytes are copied.
              stream.Write(ms.GetBuffer(), 0, (int)msLen);
          }
      }
          // Returns the scratch stream so later Serialize calls can reuse it.
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
      }
    
      /// <summary>
      /// ToArray copies exactly the bytes written, without the spare capacity of the MemoryStream
      /// buffer.
      /// </summary>
      public static byte[] SerializeToBytes(Pb.PBRoomInfoResp instance)
      {
          using (var ms = new global::System.IO.MemoryStream())
          {
              Serialize(ms, instance);
              return ms.ToArray();
          }
      }

      /// <summary>
      /// Writes a varint byte count and then the message; a 300-byte message gets the prefix bytes
      /// 0xAC 0x02 before its body. DeserializeLengthDelimited reads this form back.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, Pb.PBRoomInfoResp instance)
      {
          var data = SerializeToBytes(instance);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
          stream.Write(data, 0, data.Length);
      }
        
      /// <summary>
      /// Starts at 0, which is not one of the named Status values.
      /// </summary>
      private Pb.PBRoomInfoResp.Status _status = default(Pb.PBRoomInfoResp.Status);
      public Pb.PBRoomInfoResp.Status status
      {
          get { return _status; }
          set { _status = value; }
      }
      /// <summary>
      /// Null until deserialization or a caller assigns it; Serialize and GetDesc both accept a
      /// null list.
      /// </summary>
      private global::System.Collections.Generic.List<Pb.PBRoomInfoResp.RoomStatus> _RoomStatuses;
      public global::System.Collections.Generic.List<Pb.PBRoomInfoResp.RoomStatus> RoomStatuses
      {
          get { return _RoomStatuses; }
          set { _RoomStatuses = value; }
      }

      /// <summary>
      /// Every instance reports the same fixed CommandNo.COMMAND_NO value, converted to uint.
      /// </summary>
      public override uint CmdNo
      {
          get { return (uint)CommandNo.COMMAND_NO; }
      }

      /// <summary>
      /// Close on a MemoryStream keeps its buffer, so ToArray after Close still returns the
      /// serialized bytes.
      /// </summary>
      public override byte[] Serializer()
      {
          using (var ms = new global::System.IO.MemoryStream())
          {
              Serialize(ms, this);
              ms.Close();
              return ms.ToArray();
          }
      }

      /// <summary>
      /// Loads the buffer into this object and returns it; because lists are appended, calling it
      /// twice on one object with the same buffer doubles the RoomStatuses entries, and status
      /// changes only if field 1 is present.
      /// </summary>
      public override object Deserializer(byte[] i_Buffer)
      {
          return Deserialize(i_Buffer, this);
      }

      /// <summary>
      /// Produces a status line followed by each RoomStatus description; since each of those ends
      /// in a newline and one more is appended, a non-empty list makes the text end in two
      /// newlines.
      /// </summary>
      public override string GetDesc() {
          System.Text.StringBuilder sb = new System.Text.StringBuilder();
          // Enum formatting prints the member name for named values and the number otherwise, so
          // an unset status shows as "Status: 0".
          sb.Append("Status: " + this.status);
          sb.Append("\n");
          // Entries are listed only when CObjectExtension.IsValid accepts the list and it has at
          // least one element.
          if (CObjectExtension.IsValid(this.RoomStatuses) && this.RoomStatuses.Count > 0)
          {
              foreach (var roomStatus in this.RoomStatuses)
              {
                  sb.Append(roomStatus.GetDesc());
              }
              sb.Append("\n");
          }
          return sb.ToString();
      }

  /// <summary>
  /// One room record carried in field 2 of the response; it derives from Pb.PBStrBase and uses that
  /// type's GetHex when building its text.
  /// </summary>
  [global::System.Serializable]
  public class RoomStatus : Pb.PBStrBase
    {
    
      /// <summary>
      /// Leaves all strings and the Rewards list null, and all numbers at 0.
      /// </summary>
      public RoomStatus() {}
      /// <summary>
      /// Reads to end of stream, so the stream must contain only this record.
      /// </summary>
      public static Pb.PBRoomInfoResp.RoomStatus Deserialize(global::System.IO.Stream stream)
      {
          var instance = new Pb.PBRoomInfoResp.RoomStatus();
          Deserialize(stream, instance);
          return instance;
      }
      /// <summary>
      /// PBRoomInfoResp uses this overload for each field 2 entry, so the record's own prefix
      /// bounds the read.
      /// </summary>
      public static Pb.PBRoomInfoResp.RoomStatus DeserializeLengthDelimited(global::System.IO.Stream stream)
      {
          var instance = new Pb.PBRoomInfoResp.RoomStatus();
          DeserializeLengthDelimited(stream, instance);
          return instance;
      }
      public static Pb.PBRoomInfoResp.RoomStatus DeserializeLength(global::System.IO.Stream stream, int length)
      {
          var instance = new Pb.PBRoomInfoResp.RoomStatus();
          DeserializeLength(stream, length, instance);
          return instance;
      }
      /// <summary>
      /// The whole array is parsed as one record.
      /// </summary>
      public static Pb.PBRoomInfoResp.RoomStatus Deserialize(byte[] buffer)
      {
          var instance = new Pb.PBRoomInfoResp.RoomStatus();
          using(var ms = new global::System.IO.MemoryStream(buffer))
              Deserialize(ms, instance);
          return instance;
      }

      public static Pb.PBRoomInfoResp.RoomStatus Deserialize(byte[] buffer, Pb.PBRoomInfoResp.RoomStatus instance)
      {
          using(var ms = new global::System.IO.MemoryStream(buffer))
              Deserialize(ms, instance);
          return instance;
      }

      /// <summary>
      /// Fields 1 to 15 are matched by their single key byte; fields 16 to 21 need two key bytes
      /// and are decoded in the default branch.
      /// </summary>
      public static Pb.PBRoomInfoResp.RoomStatus Deserialize(global::System.IO.Stream stream, Pb.PBRoomInfoResp.RoomStatus instance)
      {
      // Reads field 11's four raw bytes as a little-endian float from the same stream; the reader
      // is left undisposed, and disposing a BinaryReader closes its stream by default.
      var br = new global::System.IO.BinaryReader(stream);
      // Ensures field 12 entries can be added; an existing list keeps its earlier entries.
      if(instance.Rewards == null)
        instance.Rewards = new global::System.Collections.Generic.List<Pb.PBRoomInfoResp.RoomStatus.BattleReward>();
    
      while(true)
      {
        var b = stream.ReadByte();
        if (b == -1)
          break;
    
        // Examples of the key arithmetic: 34 is 4 × 8 + 2, a length-delimited field 4, and 93 is
        // 11 × 8 + 5, a four-byte fixed field 11.
        switch (b)
        {
            case 10:
                // ReadString reads a varint byte count followed by that many UTF-8 bytes.
                instance.IpAddr = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                continue;
            case 16:
                // The varint is read as 64 bits and truncated to int, so a negative Port written
                // as a 10-byte varint comes back unchanged.
                instance.Port = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
            case 24:
                // A varint of 2^63 or more becomes a negative long after this cast.
                instance.RoomId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
            case 34:
                instance.RoomNumberTeam0 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                continue;
            case 42:
                instance.RoomNumberTeam1 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                continue;
            case 50:
                instance.RoomName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                continue;
            case 56:
                instance.GameRulesId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
            case 64:
                instance.InviteMember = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                continue;
            case 72:
                instance.OpenedAt = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
            case 80:
                instance.StoryId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
            case 93:
                // Wire type 5 is fixed-width, so these four bytes are read raw rather than as a
                // varint.
                instance.ClearTime = br.ReadSingle();
                continue;
            case 98:
                  // Each field 12 occurrence adds one BattleReward bounded by its own length
                  // prefix.
                  instance.Rewards.Add(Pb.PBRoomInfoResp.RoomStatus.BattleReward.DeserializeLengthDelimited(stream));
                continue;
            case 104:
                instance.PlayerCountTeam0 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
            case 112:
                instance.PlayerCountTeam1 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
            case 122:
                instance.LeaderName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                continue;
          // Keys for fields 16 and up are at least 128, so their first byte has the continuation
          // bit set and lands here; bytes 0x80 0x01 decode to key 128, which is field 16 with wire
          // type 0.
          default:
              var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
              var field = key.Field;
              // The wire type is checked before reading, so a known field number arriving in an
              // unexpected encoding is not read with the wrong decoder.
              switch (field) {
              default:
              // Field numbers this record does not know are skipped by wire type.
              if (field == 0)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
              case 16:
                if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                {
              instance.LeaderLevel = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
                }
                  break;
              case 17:
                if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                {
              instance.LeaderDescription = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
                }
                  break;
              case 18:
                if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                {
              instance.RatingTeam0 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
                }
                  break;
              case 19:
                if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                {
              instance.RatingTeam1 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
                }
                  break;
              case 20:
                if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                {
              // The varint becomes an InStatus value without a range check, so numbers above 4 are
              // kept as unnamed values.
              instance.InStatus = (Pb.PBRoomInfoResp.InStatus)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
                }
                  break;
              case 21:
                if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                {
              // Stored as a raw long; GetDesc reads it as DateTime ticks.
              instance.CreatedAt = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
                }
                  break;
              }
          continue;
        }
      }
    
      return instance;
      }
      /// <summary>
      /// Same field table as the whole-stream reader, bounded by the varint length prefix read
      /// first.
      /// </summary>
      public static Pb.PBRoomInfoResp.RoomStatus DeserializeLengthDelimited(global::System.IO.Stream stream, Pb.PBRoomInfoResp.RoomStatus instance)
      {
          var br = new global::System.IO.BinaryReader(stream);
          if(instance.Rewards == null)
              instance.Rewards = new global::System.Collections.Generic.List<Pb.PBRoomInfoResp.RoomStatus.BattleReward>();
          // Example: prefix 25 read so that Position becomes 40 gives limit 65.
          long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
          limit += stream.Position;
          while(stream.Position < limit)
          {
              var b = stream.ReadByte();
              // Running out of data before the limit is an error in this bounded read.
              if(b == -1)
                  throw new global::System.IO.EndOfStreamException();
              switch (b)
              {
                  case 10:
                      instance.IpAddr = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                      continue;
                  case 16:
                      instance.Port = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 24:
                      instance.RoomId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 34:
                      instance.RoomNumberTeam0 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                      continue;
                  case 42:
                      instance.RoomNumberTeam1 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                      continue;
                  case 50:
                      instance.RoomName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                      continue;
                  case 56:
                      instance.GameRulesId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 64:
                      instance.InviteMember = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                      continue;
                  case 72:
                      instance.OpenedAt = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 80:
                      instance.StoryId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 93:
                      instance.ClearTime = br.ReadSingle();
                      continue;
                  case 98:
                        instance.Rewards.Add(Pb.PBRoomInfoResp.RoomStatus.BattleReward.DeserializeLengthDelimited(stream));
                      continue;
                  case 104:
                      instance.PlayerCountTeam0 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 112:
                      instance.PlayerCountTeam1 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 122:
                      instance.LeaderName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                      continue;
                default:
                    var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
                    var field = key.Field;
                    switch (field) {
                    default:
                    if (field == 0)
                      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                      continue;
                    case 16:
                        if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                    instance.LeaderLevel = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                        }
                        break;
                    case 17:
                        if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                        {
                    instance.LeaderDescription = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                    continue;
                        }
                        break;
                    case 18:
                        if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                    instance.RatingTeam0 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                        }
                        break;
                    case 19:
                        if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                    instance.RatingTeam1 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                        }
                        break;
                    case 20:
                        if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                    instance.InStatus = (Pb.PBRoomInfoResp.InStatus)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                        }
                        break;
                    case 21:
                        if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                    instance.CreatedAt = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                        }
                        break;
                    }
                  continue;
              }
          }
          // Equality confirms the last field ended exactly on the boundary; overrunning it throws.
          if(stream.Position != limit)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          return instance;
      }
      /// <summary>
      /// Bounded by Position plus the given length with no prefix read; length 0 reads nothing and
      /// returns the record with only Rewards ensured.
      /// </summary>
      public static Pb.PBRoomInfoResp.RoomStatus DeserializeLength(global::System.IO.Stream stream, int length, Pb.PBRoomInfoResp.RoomStatus instance)
      {
          var br = new global::System.IO.BinaryReader(stream);
          if(instance.Rewards == null)
              instance.Rewards = new global::System.Collections.Generic.List<Pb.PBRoomInfoResp.RoomStatus.BattleReward>();
          long limit = stream.Position + length;
          while(stream.Position < limit)
          {
              var b = stream.ReadByte();
              if(b == -1)
                  throw new global::System.IO.EndOfStreamException();
              switch (b)
              {
                  case 10:
                      instance.IpAddr = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                      continue;
                  case 16:
                      instance.Port = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 24:
                      instance.RoomId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 34:
                      instance.RoomNumberTeam0 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                      continue;
                  case 42:
                      instance.RoomNumberTeam1 = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                      continue;
                  case 50:
                      instance.RoomName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                      continue;
                  case 56:
                      instance.GameRulesId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 64:
                      instance.InviteMember = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                      continue;
                  case 72:
                      instance.OpenedAt = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 80:
                      instance.StoryId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 93:
                      instance.ClearTime = br.ReadSingle();
                      continue;
                  case 98:
                        instance.Rewards.Add(Pb.PBRoomInfoResp.RoomStatus.BattleReward.DeserializeLengthDelimited(stream));
                      continue;
                  case 104:
                      instance.PlayerCountTeam0 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 112:
                      instance.PlayerCountTeam1 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 122:
                      instance.LeaderName = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                      continue;
                default:
                    var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
                    var field = key.Field;
                    switch (field) {
                    default:
                    if (field == 0)
                      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                      continue;
                    case 16:
                        if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                    instance.LeaderLevel = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                        }
                        break;
                    case 17:
                        if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.LengthDelimited)
                        {
                    instance.LeaderDescription = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                    continue;
                        }
                        break;
                    case 18:
                        if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                    instance.RatingTeam0 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                        }
                        break;
                    case 19:
                        if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                    instance.RatingTeam1 = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                        }
                        break;
                    case 20:
                        if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                    instance.InStatus = (Pb.PBRoomInfoResp.InStatus)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                        }
                        break;
                    case 21:
                        if(key.WireType == global::SilentOrbit.ProtocolBuffers.Wire.Varint)
                        {
                    instance.CreatedAt = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                        }
                        break;
                    }
                  continue;
              }
          }
          if(stream.Position != limit)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          return instance;
      }
          
      /// <summary>
      /// Writes all fields in field-number order; four strings are required and two are optional,
      /// and every numeric field is written even when 0.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, Pb.PBRoomInfoResp.RoomStatus instance)
      {
          // Writes field 11 as four little-endian bytes; left undisposed because disposing a
          // BinaryWriter closes its stream by default.
          var bw = new global::System.IO.BinaryWriter(stream);
          // Scratch buffer for measuring each BattleReward before its length prefix is written.
          var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

          // This check runs before anything is written, so a null IpAddr leaves the stream
          // untouched.
          if(instance.IpAddr == null)
              throw new global::System.ArgumentNullException("IpAddr", "Required by proto specification.");
          stream.WriteByte(10);
              // WriteBytes writes a varint byte count then the UTF-8 bytes, matching ReadString on
              // the reading side.
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.IpAddr));
          stream.WriteByte(16);
              // Negative ints widen through the cast: -1 becomes 18446744073709551615, a 10-byte
              // varint that the reader truncates back to -1.
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Port);
          stream.WriteByte(24);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RoomId);
          // Required fields are checked in field order, so fields 1 to 3 are already in the stream
          // when this check throws.
          if(instance.RoomNumberTeam0 == null)
              throw new global::System.ArgumentNullException("RoomNumberTeam0", "Required by proto specification.");
          stream.WriteByte(34);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.RoomNumberTeam0));
          if(instance.RoomNumberTeam1 == null)
              throw new global::System.ArgumentNullException("RoomNumberTeam1", "Required by proto specification.");
          stream.WriteByte(42);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.RoomNumberTeam1));
          // Optional: a null RoomName writes nothing and reads back as null, while an empty string
          // writes a zero-length field and reads back as "".
          if(instance.RoomName != null)
          {
          stream.WriteByte(50);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.RoomName));
          }
          stream.WriteByte(56);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.GameRulesId);
          stream.WriteByte(64);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.InviteMember);
          stream.WriteByte(72);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.OpenedAt);
          stream.WriteByte(80);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.StoryId);
          // Key 93 is field 11 with wire type 5, followed by exactly four bytes.
          stream.WriteByte(93);
              bw.Write(instance.ClearTime);
      // A null or empty Rewards list writes no field 12 bytes.
      if(instance.Rewards != null)
      {
          foreach (var i in instance.Rewards)
          {
              // Key 98 is 12 × 8 + 2, a length-delimited field 12.
              stream.WriteByte(98);
              ms.SetLength(0);
                  Pb.PBRoomInfoResp.RoomStatus.BattleReward.Serialize(ms, i);
              var msLen = (uint)ms.Length;
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLen);
              stream.Write(ms.GetBuffer(), 0, (int)msLen);
          }
      }
          // Keys 104 and 112 are fields 13 and 14 as varints.
          stream.WriteByte(104);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerCountTeam0);
          stream.WriteByte(112);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerCountTeam1);
          // Required; fields 1 to 14 are already written when this check throws.
          if(instance.LeaderName == null)
              throw new global::System.ArgumentNullException("LeaderName", "Required by proto specification.");
          stream.WriteByte(122);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.LeaderName));
          // Field 16 as a varint has key 128, which as a varint is the two bytes 0x80 0x01.
          stream.WriteByte(128);
          stream.WriteByte(1);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LeaderLevel);
          // Optional; key 138 is 17 × 8 + 2, written as 0x8A 0x01.
          if(instance.LeaderDescription != null)
          {
          stream.WriteByte(138);
          stream.WriteByte(1);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.LeaderDescription));
          }
          // Keys 144, 152, 160 and 168 are fields 18 to 21 with wire type 0, each followed by a
          // 0x01 byte.
          stream.WriteByte(144);
          stream.WriteByte(1);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RatingTeam0);
          stream.WriteByte(152);
          stream.WriteByte(1);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RatingTeam1);
          stream.WriteByte(160);
          stream.WriteByte(1);
              // InStatus is written as its underlying number; the default INIT writes 0.
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.InStatus);
          stream.WriteByte(168);
          stream.WriteByte(1);
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CreatedAt);
          // Returns the scratch buffer for later Serialize calls.
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
      }
    
      /// <summary>
      /// Serializes into a fresh MemoryStream and copies out exactly the written bytes.
      /// </summary>
      public static byte[] SerializeToBytes(Pb.PBRoomInfoResp.RoomStatus instance)
      {
          using (var ms = new global::System.IO.MemoryStream())
          {
              Serialize(ms, instance);
              return ms.ToArray();
          }
      }

      /// <summary>
      /// Prefixes the record with its varint byte count, the form DeserializeLengthDelimited reads.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, Pb.PBRoomInfoResp.RoomStatus instance)
      {
          var data = SerializeToBytes(instance);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
          stream.Write(data, 0, data.Length);
      }
        
      /// <summary>
      /// Field 1; Serialize throws ArgumentNullException if this is null.
      /// </summary>
      private string _IpAddr;
      public string IpAddr
      {
          get { return _IpAddr; }
          set { _IpAddr = value; }
      }
      /// <summary>
      /// Field 2, a varint.
      /// </summary>
      private int _Port = default(int);
      public int Port
      {
          get { return _Port; }
          set { _Port = value; }
      }
      /// <summary>
      /// Field 3, a varint written through a cast to ulong.
      /// </summary>
      private long _RoomId = default(long);
      public long RoomId
      {
          get { return _RoomId; }
          set { _RoomId = value; }
      }
      /// <summary>
      /// Field 4; required by Serialize.
      /// </summary>
      private string _RoomNumberTeam0;
      public string RoomNumberTeam0
      {
          get { return _RoomNumberTeam0; }
          set { _RoomNumberTeam0 = value; }
      }
      /// <summary>
      /// Field 5; required by Serialize.
      /// </summary>
      private string _RoomNumberTeam1;
      public string RoomNumberTeam1
      {
          get { return _RoomNumberTeam1; }
          set { _RoomNumberTeam1 = value; }
      }
      /// <summary>
      /// Field 6; optional, omitted from output when null.
      /// </summary>
      private string _RoomName;
      public string RoomName
      {
          get { return _RoomName; }
          set { _RoomName = value; }
      }
      /// <summary>
      /// Field 7; GetDesc prints it together with PBStrBase.GetHex of the same value.
      /// </summary>
      private int _GameRulesId = default(int);
      public int GameRulesId
      {
          get { return _GameRulesId; }
          set { _GameRulesId = value; }
      }
      private bool _InviteMember = default(bool);
      public bool InviteMember
      {
          get { return _InviteMember; }
          set { _InviteMember = value; }
      }
      /// <summary>
      /// Field 9; GetDesc treats it as UTC ticks.
      /// </summary>
      private long _OpenedAt = default(long);
      public long OpenedAt
      {
          get { return _OpenedAt; }
          set { _OpenedAt = value; }
      }
      private int _StoryId = default(int);
      public int StoryId
      {
          get { return _StoryId; }
          set { _StoryId = value; }
      }
      /// <summary>
      /// Field 11, the only fixed-width field, stored as a four-byte float.
      /// </summary>
      private float _ClearTime = default(float);
      public float ClearTime
      {
          get { return _ClearTime; }
          set { _ClearTime = value; }
      }
      /// <summary>
      /// Field 12; null until deserialization or assignment, and entries accumulate across
      /// deserializations into one object.
      /// </summary>
      private global::System.Collections.Generic.List<Pb.PBRoomInfoResp.RoomStatus.BattleReward> _Rewards;
      public global::System.Collections.Generic.List<Pb.PBRoomInfoResp.RoomStatus.BattleReward> Rewards
      {
          get { return _Rewards; }
          set { _Rewards = value; }
      }
      private int _PlayerCountTeam0 = default(int);
      public int PlayerCountTeam0
      {
          get { return _PlayerCountTeam0; }
          set { _PlayerCountTeam0 = value; }
      }
      private int _PlayerCountTeam1 = default(int);
      public int PlayerCountTeam1
      {
          get { return _PlayerCountTeam1; }
          set { _PlayerCountTeam1 = value; }
      }
      /// <summary>
      /// Field 15; required by Serialize.
      /// </summary>
      private string _LeaderName;
      public string LeaderName
      {
          get { return _LeaderName; }
          set { _LeaderName = value; }
      }
      /// <summary>
      /// Field 16, the first field that needs a two-byte key.
      /// </summary>
      private int _LeaderLevel = default(int);
      public int LeaderLevel
      {
          get { return _LeaderLevel; }
          set { _LeaderLevel = value; }
      }
      /// <summary>
      /// Field 17; optional, omitted from output when null.
      /// </summary>
      private string _LeaderDescription;
      public string LeaderDescription
      {
          get { return _LeaderDescription; }
          set { _LeaderDescription = value; }
      }
      private int _RatingTeam0 = default(int);
      public int RatingTeam0
      {
          get { return _RatingTeam0; }
          set { _RatingTeam0 = value; }
      }
      private int _RatingTeam1 = default(int);
      public int RatingTeam1
      {
          get { return _RatingTeam1; }
          set { _RatingTeam1 = value; }
      }
      /// <summary>
      /// Field 20; its default is INIT because INIT has the value 0.
      /// </summary>
      private Pb.PBRoomInfoResp.InStatus _InStatus = default(Pb.PBRoomInfoResp.InStatus);
      public Pb.PBRoomInfoResp.InStatus InStatus
      {
          get { return _InStatus; }
          set { _InStatus = value; }
      }
      /// <summary>
      /// Field 21; GetDesc treats it as UTC ticks.
      /// </summary>
      private long _CreatedAt = default(long);
      public long CreatedAt
      {
          get { return _CreatedAt; }
          set { _CreatedAt = value; }
      }

      /// <summary>
      /// Builds one line with the fields in a fixed order; ClearTime and Rewards are not included.
      /// </summary>
      public override string GetDesc() {
          // Null strings print as empty text; CreatedAt and OpenedAt are read as UTC ticks and
          // shown in local time, so 0 shows the first day of year 1, and a negative or too large
          // value makes the DateTime constructor throw ArgumentOutOfRangeException out of GetDesc.
          System.Text.StringBuilder sb = new System.Text.StringBuilder()
              .Append("IP: " + this.IpAddr)
              .Append(" Port: " +this.Port)
              .Append(" Status: " + this.InStatus)
              .Append(" ID: " + this.RoomId)
              .Append(" RNoT0: " + this.RoomNumberTeam0)
              .Append(" RNoT1: " + this.RoomNumberTeam1)
              .Append(" RName: " + this.RoomName)
              .Append(" GameID: " + this.GameRulesId + Pb.PBStrBase.GetHex(GameRulesId))
              .Append(" Inv: " + this.InviteMember)
              .Append(" Create: " + new System.DateTime(this.CreatedAt, System.DateTimeKind.Utc).ToLocalTime())
              .Append(" Open: " + new System.DateTime(this.OpenedAt, System.DateTimeKind.Utc).ToLocalTime())
              .Append(" StoryID: " + this.StoryId + Pb.PBStrBase.GetHex(StoryId))
              .Append(" PNumT0: " + this.PlayerCountTeam0)
              .Append(" PNumT1: " + this.PlayerCountTeam1)
              .Append(" RateT0: " + this.RatingTeam0)
              .Append(" RateT1: " + this.RatingTeam1)
              .Append(" LName: " + this.LeaderName)
              .Append(" LLevel: " + this.LeaderLevel)
              .Append(" LDesc: " + this.LeaderDescription)
              .Append("\n");
          return sb.ToString();
      }

    /// <summary>
    /// Reward entry with two varint integers; it has no base class and no text form.
    /// </summary>
    [global::System.Serializable]
    public class BattleReward
      {
      
        /// <summary>
        /// Both fields start at 0.
        /// </summary>
        public BattleReward() {}
        /// <summary>
        /// Reads to end of stream, so the stream must contain only this entry.
        /// </summary>
        public static Pb.PBRoomInfoResp.RoomStatus.BattleReward Deserialize(global::System.IO.Stream stream)
        {
            var instance = new Pb.PBRoomInfoResp.RoomStatus.BattleReward();
            Deserialize(stream, instance);
            return instance;
        }
        /// <summary>
        /// RoomStatus uses this overload for each field 12 entry.
        /// </summary>
        public static Pb.PBRoomInfoResp.RoomStatus.BattleReward DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new Pb.PBRoomInfoResp.RoomStatus.BattleReward();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        public static Pb.PBRoomInfoResp.RoomStatus.BattleReward DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new Pb.PBRoomInfoResp.RoomStatus.BattleReward();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        public static Pb.PBRoomInfoResp.RoomStatus.BattleReward Deserialize(byte[] buffer)
        {
            var instance = new Pb.PBRoomInfoResp.RoomStatus.BattleReward();
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static Pb.PBRoomInfoResp.RoomStatus.BattleReward Deserialize(byte[] buffer, Pb.PBRoomInfoResp.RoomStatus.BattleReward instance)
        {
            using(var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// No list needs preparing, so the loop starts at once.
        /// </summary>
        public static Pb.PBRoomInfoResp.RoomStatus.BattleReward Deserialize(global::System.IO.Stream stream, Pb.PBRoomInfoResp.RoomStatus.BattleReward instance)
        {
        
        while(true)
        {
          var b = stream.ReadByte();
          if (b == -1)
            break;
      
          switch (b)
          {
              // Key 8 is field 1 (ItemType) and key 16 is field 2 (ItemId), both varints.
              case 8:
                  instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  continue;
              case 16:
                  instance.ItemId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                  continue;
            default:
                // Other keys are decoded in full and skipped by wire type, except field 0, which
                // throws.
                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
                var field = key.Field;
                if (field == 0)
                  throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
          }
        }
      
        return instance;
        }
        /// <summary>
        /// Bounded by the varint length prefix read first.
        /// </summary>
        public static Pb.PBRoomInfoResp.RoomStatus.BattleReward DeserializeLengthDelimited(global::System.IO.Stream stream, Pb.PBRoomInfoResp.RoomStatus.BattleReward instance)
        {
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                var b = stream.ReadByte();
                // Running out of data before the limit is an error in this bounded read.
                if(b == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (b)
                {
                    case 8:
                        instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.ItemId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                  default:
                      var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
                      var field = key.Field;
                      if (field == 0)
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                      continue;
                }
            }
            // Equality confirms the last field ended exactly on the boundary.
            if(stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }
        /// <summary>
        /// Bounded by Position plus the given length, with no prefix read.
        /// </summary>
        public static Pb.PBRoomInfoResp.RoomStatus.BattleReward DeserializeLength(global::System.IO.Stream stream, int length, Pb.PBRoomInfoResp.RoomStatus.BattleReward instance)
        {
            long limit = stream.Position + length;
            while(stream.Position < limit)
            {
                var b = stream.ReadByte();
                if(b == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (b)
                {
                    case 8:
                        instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.ItemId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                  default:
                      var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
                      var field = key.Field;
                      if (field == 0)
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                      continue;
                }
            }
            if(stream.Position != limit)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }
            
        /// <summary>
        /// Both fields are always written, so ItemType 3 and ItemId 7 give the four bytes 08 03 10
        /// 07.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, Pb.PBRoomInfoResp.RoomStatus.BattleReward instance)
        {
            var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

            stream.WriteByte(8);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemType);
            stream.WriteByte(16);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
        }
      
        /// <summary>
        /// Copies out exactly the written bytes.
        /// </summary>
        public static byte[] SerializeToBytes(Pb.PBRoomInfoResp.RoomStatus.BattleReward instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Prefixes the entry with its varint byte count; a 4-byte entry is written as 04 followed
        /// by its 4 bytes.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, Pb.PBRoomInfoResp.RoomStatus.BattleReward instance)
        {
            var data = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
          
        /// <summary>
        /// Field 1, a varint.
        /// </summary>
        private int _ItemType = default(int);
        public int ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }
        /// <summary>
        /// Field 2, a varint.
        /// </summary>
        private int _ItemId = default(int);
        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }
      }
      
    }


    /// <summary>
    /// The value CmdNo returns.
    /// </summary>
    public enum CommandNo
        {
              COMMAND_NO = 20201
        }

    /// <summary>
    /// Values of RoomStatus.InStatus, written as field 20; an unset record holds INIT.
    /// </summary>
    public enum InStatus
        {
              INIT = 0,
              CLOSE = 1,
              OPEN = 2,
              INGAME = 3,
              EXIT = 4
        }
  
    /// <summary>
    /// Values of the response's status field; there is no zero member, so an unset status prints as
    /// 0.
    /// </summary>
    public enum Status
        {
              FOUND = 1,
              NOT_FOUND = 2
        }
  }
}
