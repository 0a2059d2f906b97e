/*
 * Reads and writes a mission-list response in the protocol buffer wire format, using the
 * SilentOrbit ProtocolParser for varints, keys, strings and skipping. The outer message holds five
 * status values, five lists of nested Mission records and two time values, and each field is
 * matched by its single key byte, which packs the field number and wire type. Every outer
 * Deserialize variant first makes sure the five lists exist, then feeds each key byte to
 * ReadKnownField and hands anything it does not recognize to SkipUnknownField. Serialize writes
 * fields in field-number order and frames each nested Mission with a length prefix, which it
 * measures in a pooled MemoryStream. The PBBase overrides at the end wrap these entry points and
 * report the command number.
 */
namespace Pb {
  using System.Collections.Generic;
  using System.IO;
  using SilentOrbit.ProtocolBuffers;

  [global::System.Serializable]
  public class PBMissionResp : PBBase
  {
    /// <summary>
    /// 150701 is the value CmdNo reports for this message; Serialize never writes it into the
    /// message bytes.
    /// </summary>
    public enum CommandNo : int
    {
            COMMAND_NO = 150701
    }
    
    /// <summary>
    /// All five per-category status fields use this enum. Decoding casts the raw varint straight to
    /// it, so a number outside the four listed members is kept as that number rather than rejected.
    /// </summary>
    public enum Status : int
    {
            SUCCESS = 0,
            ERROR_CLAN_NO_JOINED = 1,
            FAILURE = 2,
            SUCCESS_INVALID_CLAN_ARRIVAL_DATE = 3
    }

    public PBMissionResp() {
    }

    /// <summary>
    /// Reads until the stream ends, so it suits a buffer holding exactly one message. For a message
    /// embedded among other data, use the length-bounded variants.
    /// </summary>
    public static PBMissionResp Deserialize(Stream stream)
    {
        PBMissionResp result = new PBMissionResp();
        Deserialize(stream, result);
        return result;
    }

    /// <summary>
    /// Expects a varint byte count before the body, in the form SerializeLengthDelimited writes.
    /// </summary>
    public static PBMissionResp DeserializeLengthDelimited(Stream stream)
    {
        PBMissionResp result = new PBMissionResp();
        DeserializeLengthDelimited(stream, result);
        return result;
    }

    /// <summary>
    /// length counts bytes from the current stream position, and the fields must end exactly there.
    /// </summary>
    public static PBMissionResp DeserializeLength(Stream stream, int length)
    {
        PBMissionResp result = new PBMissionResp();
        DeserializeLength(stream, length, result);
        return result;
    }

    public static PBMissionResp Deserialize(byte[] buffer)
    {
        PBMissionResp result = new PBMissionResp();
        using (MemoryStream input = new MemoryStream(buffer))
        {
            Deserialize(input, result);
        }
        return result;
    }

    /// <summary>
    /// Merges into an existing instance. Scalar fields are overwritten, but decoded missions are
    /// appended to whatever the lists already hold.
    /// </summary>
    public static PBMissionResp Deserialize(byte[] buffer, PBMissionResp instance)
    {
        using (MemoryStream input = new MemoryStream(buffer))
        {
            Deserialize(input, instance);
        }
        return instance;
    }

    /// <summary>
    /// Reaching the end of the stream where a key is expected is the normal stop. An empty stream
    /// yields an instance whose lists exist and whose scalar fields keep their prior values.
    /// </summary>
    public static PBMissionResp Deserialize(Stream stream, PBMissionResp instance)
    {
        EnsureLists(instance);
        while (true)
        {
            int keyByte = stream.ReadByte();
            if (keyByte == -1)
                break;
            if (!ReadKnownField(stream, keyByte, instance))
                SkipUnknownField(stream, keyByte);
        }
        return instance;
    }

    public static PBMissionResp DeserializeLengthDelimited(Stream stream, PBMissionResp instance)
    {
        EnsureLists(instance);
        // The prefix gives the byte count of the body, and adding the position after reading it
        // gives the absolute end. Example: the stream is at 3 after reading a prefix of 40, so the
        // limit is 43.
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        ReadUntil(stream, limit, instance);
        return instance;
    }

    public static PBMissionResp DeserializeLength(Stream stream, int length, PBMissionResp instance)
    {
        EnsureLists(instance);
        long limit = stream.Position + length;
        ReadUntil(stream, limit, instance);
        return instance;
    }

    /// <summary>
    /// This must run before decoding because ReadKnownField adds to the lists without checking for
    /// null. Lists that already exist are kept as they are, not cleared.
    /// </summary>
    private static void EnsureLists(PBMissionResp instance)
    {
        if (instance.Daily == null)
            instance.Daily = new List<PBMissionResp.Mission>();
        if (instance.Clan == null)
            instance.Clan = new List<PBMissionResp.Mission>();
        if (instance.Special == null)
            instance.Special = new List<PBMissionResp.Mission>();
        if (instance.Character == null)
            instance.Character = new List<PBMissionResp.Mission>();
        if (instance.Weekly == null)
            instance.Weekly = new List<PBMissionResp.Mission>();
    }

    /// <summary>
    /// The loop stops only when the position lands exactly on limit. If a field runs past the
    /// declared length, the loop throws. If the bytes run out before the limit is reached, it
    /// throws EndOfStreamException.
    /// </summary>
    private static void ReadUntil(Stream stream, long limit, PBMissionResp instance)
    {
        while (true)
        {
            if (stream.Position >= limit)
            {
                if (stream.Position == limit)
                    break;
                throw new ProtocolBufferException("Read past max limit");
            }
            int keyByte = stream.ReadByte();
            if (keyByte == -1)
                throw new EndOfStreamException();
            if (!ReadKnownField(stream, keyByte, instance))
                SkipUnknownField(stream, keyByte);
        }
    }

    /// <summary>
    /// Each case value is a whole key byte, worked out as field number times 8 plus wire type. For
    /// example, 8 is field 1 as a varint, 18 is field 2 length-delimited, and 98 is field 12
    /// length-delimited. Only fields 1 to 15 fit in one key byte, so a higher field number would
    /// need multi-byte key handling. Any other byte returns false so the caller can skip it.
    /// </summary>
    private static bool ReadKnownField(Stream stream, int keyByte, PBMissionResp instance)
    {
        switch (keyByte)
        {
            case 8:
                // Enum values arrive as varints, and the unchecked cast through int keeps only
                // their low 32 bits.
                instance.DailyStatus = (Status)(int)ProtocolParser.ReadUInt64(stream);
                return true;
            case 18:
                // Each occurrence of key 18 carries one length-prefixed Mission and adds one
                // entry, so repeated keys build the list in wire order.
                instance.Daily.Add(PBMissionResp.Mission.DeserializeLengthDelimited(stream));
                return true;
            case 24:
                instance.ClanStatus = (Status)(int)ProtocolParser.ReadUInt64(stream);
                return true;
            case 34:
                instance.Clan.Add(PBMissionResp.Mission.DeserializeLengthDelimited(stream));
                return true;
            case 40:
                instance.SpecialStatus = (Status)(int)ProtocolParser.ReadUInt64(stream);
                return true;
            case 50:
                instance.Special.Add(PBMissionResp.Mission.DeserializeLengthDelimited(stream));
                return true;
            case 56:
                // A signed time travels as the unsigned varint of its two's complement bits.
                // Serialize writes it as (ulong), and this (long) cast turns a negative value back
                // into itself.
                instance.MissionReleaseTime = (long)ProtocolParser.ReadUInt64(stream);
                return true;
            case 64:
                instance.ClanJoinTime = (long)ProtocolParser.ReadUInt64(stream);
                return true;
            case 72:
                instance.CharacterStatus = (Status)(int)ProtocolParser.ReadUInt64(stream);
                return true;
            case 82:
                instance.Character.Add(PBMissionResp.Mission.DeserializeLengthDelimited(stream));
                return true;
            case 88:
                instance.WeeklyStatus = (Status)(int)ProtocolParser.ReadUInt64(stream);
                return true;
            case 98:
                instance.Weekly.Add(PBMissionResp.Mission.DeserializeLengthDelimited(stream));
                return true;
            default:
                return false;
        }
    }

    private static void SkipUnknownField(Stream stream, int keyByte)
    {
        // ReadKey gets the byte that was already consumed and reads any further key bytes from the
        // stream, so a multi-byte key for a high field number is rebuilt before skipping. Field
        // number 0 cannot appear in valid data and means the read is out of step with the data.
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0u)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
    }

    /// <summary>
    /// Writes every scalar field even when it is zero, always in ascending field order. The pooled
    /// buffer is borrowed for the whole call and pushed back at the end, so each nested Mission can
    /// be measured before its length prefix is written.
    /// </summary>
    public static void Serialize(Stream stream, PBMissionResp instance)
    {
        MemoryStream buffer = ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.DailyStatus);
        WriteMissions(stream, buffer, 18, instance.Daily);
        stream.WriteByte(24);
        ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.ClanStatus);
        WriteMissions(stream, buffer, 34, instance.Clan);
        stream.WriteByte(40);
        ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.SpecialStatus);
        WriteMissions(stream, buffer, 50, instance.Special);
        stream.WriteByte(56);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.MissionReleaseTime);
        stream.WriteByte(64);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanJoinTime);
        stream.WriteByte(72);
        ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.CharacterStatus);
        WriteMissions(stream, buffer, 82, instance.Character);
        stream.WriteByte(88);
        ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.WeeklyStatus);
        WriteMissions(stream, buffer, 98, instance.Weekly);
        ProtocolParser.Stack.Push(buffer);
    }

    /// <summary>
    /// A null list writes nothing, and so does an empty list, so both decode to an empty list.
    /// </summary>
    private static void WriteMissions(Stream stream, MemoryStream buffer, byte key, List<PBMissionResp.Mission> missions)
    {
        if (missions == null)
            return;
        foreach (PBMissionResp.Mission mission in missions)
        {
            stream.WriteByte(key);
            // Each Mission must start from an empty buffer, otherwise the bytes of earlier
            // missions would count toward the next length.
            buffer.SetLength(0L);
            PBMissionResp.Mission.Serialize(buffer, mission);
            uint length = (uint)buffer.Length;
            ProtocolParser.WriteUInt32(stream, length);
            // GetBuffer returns the whole backing array, which can be longer than the data, so
            // only length bytes are copied. Example: a Mission that serializes to 25 bytes under
            // key 18 emits 18, then the varint 25, then those 25 bytes.
            stream.Write(buffer.GetBuffer(), 0, (int)length);
        }
    }

    public static byte[] SerializeToBytes(PBMissionResp instance)
    {
        using (MemoryStream output = new MemoryStream())
        {
            Serialize(output, instance);
            return output.ToArray();
        }
    }

    /// <summary>
    /// The message is serialized into a temporary array first because the length prefix comes
    /// before the body, and the body's size is only known once it is written.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBMissionResp instance)
    {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
    }

    [global::System.Serializable]
    public class Mission
    {
      /// <summary>
      /// Decoded the same way as Status, so a number outside these three members is kept as its raw
      /// value.
      /// </summary>
      public enum MissionAchieved : int
      {
        NOT_ACHIEVED = 0,
        ACHIEVED = 1,
        ACHIEVE_CONFIRMED = 2
      }

      public Mission() {
      }

      public static PBMissionResp.Mission Deserialize(Stream stream)
      {
          PBMissionResp.Mission result = new PBMissionResp.Mission();
          Deserialize(stream, result);
          return result;
      }

      public static PBMissionResp.Mission DeserializeLengthDelimited(Stream stream)
      {
          PBMissionResp.Mission result = new PBMissionResp.Mission();
          DeserializeLengthDelimited(stream, result);
          return result;
      }

      public static PBMissionResp.Mission DeserializeLength(Stream stream, int length)
      {
          PBMissionResp.Mission result = new PBMissionResp.Mission();
          DeserializeLength(stream, length, result);
          return result;
      }

      public static PBMissionResp.Mission Deserialize(byte[] buffer)
      {
          PBMissionResp.Mission result = new PBMissionResp.Mission();
          using (MemoryStream input = new MemoryStream(buffer))
          {
              Deserialize(input, result);
          }
          return result;
      }

      public static PBMissionResp.Mission Deserialize(byte[] buffer, PBMissionResp.Mission instance)
      {
          using (MemoryStream input = new MemoryStream(buffer))
          {
              Deserialize(input, instance);
          }
          return instance;
      }

      /// <summary>
      /// Uses the same loop as the outer Deserialize, but with no list setup because Mission has no
      /// repeated fields.
      /// </summary>
      public static PBMissionResp.Mission Deserialize(Stream stream, PBMissionResp.Mission instance)
      {
          while (true)
          {
              int keyByte = stream.ReadByte();
              if (keyByte == -1)
                  break;
              if (!ReadKnownField(stream, keyByte, instance))
                  SkipUnknownField(stream, keyByte);
          }
          return instance;
      }

      /// <summary>
      /// The outer message reads each nested Mission through this form. Bounding the reads to the
      /// prefixed length lets the outer loop resume at its next key.
      /// </summary>
      public static PBMissionResp.Mission DeserializeLengthDelimited(Stream stream, PBMissionResp.Mission instance)
      {
          long limit = ProtocolParser.ReadUInt32(stream);
          limit += stream.Position;
          ReadUntil(stream, limit, instance);
          return instance;
      }

      public static PBMissionResp.Mission DeserializeLength(Stream stream, int length, PBMissionResp.Mission instance)
      {
          long limit = stream.Position + length;
          ReadUntil(stream, limit, instance);
          return instance;
      }

      private static void ReadUntil(Stream stream, long limit, PBMissionResp.Mission instance)
      {
          while (true)
          {
              if (stream.Position >= limit)
              {
                  if (stream.Position == limit)
                      break;
                  throw new ProtocolBufferException("Read past max limit");
              }
              int keyByte = stream.ReadByte();
              if (keyByte == -1)
                  throw new EndOfStreamException();
              if (!ReadKnownField(stream, keyByte, instance))
                  SkipUnknownField(stream, keyByte);
          }
      }

      /// <summary>
      /// Keys 8 through 72 map to fields 1 to 9. Keys 34 and 42 are length-delimited strings, and
      /// the rest are varints.
      /// </summary>
      private static bool ReadKnownField(Stream stream, int keyByte, PBMissionResp.Mission instance)
      {
          switch (keyByte)
          {
              case 8:
                  instance.MissionId = (int)ProtocolParser.ReadUInt64(stream);
                  return true;
              case 16:
                  instance.MissionCount = (int)ProtocolParser.ReadUInt64(stream);
                  return true;
              case 24:
                  instance.mission_achieved = (MissionAchieved)(int)ProtocolParser.ReadUInt64(stream);
                  return true;
              case 34:
                  instance.MissionName = ProtocolParser.ReadString(stream);
                  return true;
              case 42:
                  instance.Description = ProtocolParser.ReadString(stream);
                  return true;
              case 48:
                  instance.MissionMaxCount = (int)ProtocolParser.ReadUInt64(stream);
                  return true;
              case 56:
                  instance.RewardItemId = (int)ProtocolParser.ReadUInt64(stream);
                  return true;
              case 64:
                  instance.RewardItemType = (int)ProtocolParser.ReadUInt64(stream);
                  return true;
              case 72:
                  instance.RewardCount = (int)ProtocolParser.ReadUInt64(stream);
                  return true;
              default:
                  return false;
          }
      }

      private static void SkipUnknownField(Stream stream, int keyByte)
      {
          Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0u)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
      }

      /// <summary>
      /// MissionName and Description must be non-null. The check throws before their key is
      /// written, but fields 1 to 3 are already in the stream by then, so the output keeps the
      /// bytes written before the throw.
      /// </summary>
      public static void Serialize(Stream stream, PBMissionResp.Mission instance)
      {
          MemoryStream buffer = ProtocolParser.Stack.Pop();
          stream.WriteByte(8);
          // Casting an int to ulong sign-extends, so a negative value is written as a ten-byte
          // varint, and the (int) cast on read gives back the original number.
          ProtocolParser.WriteUInt64(stream, (ulong)instance.MissionId);
          stream.WriteByte(16);
          ProtocolParser.WriteUInt64(stream, (ulong)instance.MissionCount);
          stream.WriteByte(24);
          ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.mission_achieved);
          if (instance.MissionName == null)
              throw new global::System.ArgumentNullException("MissionName", "Required by proto specification.");
          stream.WriteByte(34);
          // Strings are encoded as UTF-8 and written with a length prefix, and ReadString undoes
          // this on decode.
          ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.MissionName));
          if (instance.Description == null)
              throw new global::System.ArgumentNullException("Description", "Required by proto specification.");
          stream.WriteByte(42);
          ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Description));
          stream.WriteByte(48);
          ProtocolParser.WriteUInt64(stream, (ulong)instance.MissionMaxCount);
          stream.WriteByte(56);
          ProtocolParser.WriteUInt64(stream, (ulong)instance.RewardItemId);
          stream.WriteByte(64);
          ProtocolParser.WriteUInt64(stream, (ulong)instance.RewardItemType);
          stream.WriteByte(72);
          ProtocolParser.WriteUInt64(stream, (ulong)instance.RewardCount);
          ProtocolParser.Stack.Push(buffer);
      }

      public static byte[] SerializeToBytes(PBMissionResp.Mission instance)
      {
          using (MemoryStream output = new MemoryStream())
          {
              Serialize(output, instance);
              return output.ToArray();
          }
      }

      public static void SerializeLengthDelimited(Stream stream, PBMissionResp.Mission instance)
      {
          byte[] data = SerializeToBytes(instance);
          ProtocolParser.WriteUInt32(stream, (uint)data.Length);
          stream.Write(data, 0, data.Length);
      }

      public int MissionId { get; set; }

      public int MissionCount { get; set; }

      public PBMissionResp.Mission.MissionAchieved mission_achieved { get; set; }

      public string MissionName { get; set; }

      public string Description { get; set; }

      public int MissionMaxCount { get; set; }

      public int RewardItemId { get; set; }

      public int RewardItemType { get; set; }

      public int RewardCount { get; set; }

    }
  
    public Status DailyStatus { get; set; }
      
    /// <summary>
    /// Filled from key 18. On a newly constructed instance this list stays null until a Deserialize
    /// call runs EnsureLists. Serialize treats null as no entries.
    /// </summary>
    public global::System.Collections.Generic.List<PBMissionResp.Mission> Daily { get; set; }

    public Status ClanStatus { get; set; }
      
    public global::System.Collections.Generic.List<PBMissionResp.Mission> Clan { get; set; }

    public Status SpecialStatus { get; set; }
      
    public global::System.Collections.Generic.List<PBMissionResp.Mission> Special { get; set; }

    public long MissionReleaseTime { get; set; }

    public long ClanJoinTime { get; set; }

    public Status CharacterStatus { get; set; }
      
    public global::System.Collections.Generic.List<PBMissionResp.Mission> Character { get; set; }

    public Status WeeklyStatus { get; set; }
      
    public global::System.Collections.Generic.List<PBMissionResp.Mission> Weekly { get; set; }

    /// <summary>
    /// Gives PBBase the command number, which is the same for every instance.
    /// </summary>
    public override uint CmdNo {get { return (uint) CommandNo.COMMAND_NO; }}
    /// <summary>
    /// ToArray still returns the written bytes after a MemoryStream is closed, so the Close call
    /// does not lose data.
    /// </summary>
    public override byte[] Serializer()
    {
        using(var sm = new System.IO.MemoryStream())
        {
            Serialize(sm, this);
            sm.Close();
            return sm.ToArray();
        }
    }
   
    /// <summary>
    /// Decodes into this instance rather than a new one, so missions already in the lists stay and
    /// new ones are appended. The return value is this same object.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
        return Deserialize(i_Buffer, this);
    } 
    }
}
