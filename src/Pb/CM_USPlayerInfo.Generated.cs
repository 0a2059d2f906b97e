/*
 * Reads and writes a player-info record and its five nested record types in the protocol buffers
 * wire format, using SilentOrbit's ProtocolParser for varints, keys and skipping. Each
 * instance-filling Deserialize overload ends in one of two loops, ReadToEnd or ReadToLimit, which
 * read a key byte and pass it to the type's own ReadField. Nested messages are read recursively
 * through their DeserializeLengthDelimited. Serialize writes fields in field-number order straight
 * to the output stream, staging each nested message in a scratch MemoryStream borrowed from
 * ProtocolParser.Stack so its length can be written before its bytes. The loop and skip helpers
 * are private statics of the outer class, and all nested classes share them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
  public partial class PBUSPlayerInfo
  {
    /// <summary>
    /// Reads fields until the stream ends, so the stream must hold exactly one message with nothing
    /// after it; a message with a length prefix needs DeserializeLengthDelimited instead.
    /// </summary>
    public static PBUSPlayerInfo Deserialize(Stream stream)
    {
      PBUSPlayerInfo instance = new PBUSPlayerInfo();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count in front of the message and stops at that count, so several
    /// messages can follow one another in one stream.
    /// </summary>
    public static PBUSPlayerInfo DeserializeLengthDelimited(Stream stream)
    {
      PBUSPlayerInfo instance = new PBUSPlayerInfo();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// For callers that already know the byte count: reading stops at the current Position plus
    /// length, so the stream has to report Position.
    /// </summary>
    public static PBUSPlayerInfo DeserializeLength(Stream stream, int length)
    {
      PBUSPlayerInfo instance = new PBUSPlayerInfo();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// The whole array becomes one MemoryStream, so every byte in it must belong to this message.
    /// </summary>
    public static PBUSPlayerInfo Deserialize(byte[] buffer)
    {
      return Deserialize(buffer, new PBUSPlayerInfo());
    }

    /// <summary>
    /// Fills the given instance rather than a fresh one. Fields missing from the buffer keep the
    /// values the instance already had, and list fields are appended to, not cleared.
    /// </summary>
    public static PBUSPlayerInfo Deserialize(byte[] buffer, PBUSPlayerInfo instance)
    {
      using (MemoryStream ms = new MemoryStream(buffer))
      {
        Deserialize(ms, instance);
      }
      return instance;
    }

    /// <summary>
    /// InitLists has to run first because ReadField calls Add on the three list properties without
    /// checking them for null.
    /// </summary>
    public static PBUSPlayerInfo Deserialize(Stream stream, PBUSPlayerInfo instance)
    {
      InitLists(instance);
      return ReadToEnd(stream, instance, ReadField);
    }

    public static PBUSPlayerInfo DeserializeLengthDelimited(Stream stream, PBUSPlayerInfo instance)
    {
      InitLists(instance);
      // The prefix is read before Position is taken, so the limit counts from the byte right after
      // it. Example: a one-byte prefix 0x05 read at position 0 leaves Position at 1, which gives a
      // limit of 6.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadToLimit(stream, limit, instance, ReadField);
    }

    public static PBUSPlayerInfo DeserializeLength(Stream stream, int length, PBUSPlayerInfo instance)
    {
      InitLists(instance);
      // No prefix is read here; length counts from wherever the stream currently is.
      long limit = stream.Position + length;
      return ReadToLimit(stream, limit, instance, ReadField);
    }

    /// <summary>
    /// Creates each list only when it is null, so lists that a reused instance already holds are
    /// kept, and new elements go after the old ones.
    /// </summary>
    static void InitLists(PBUSPlayerInfo instance)
    {
      if (instance.UseWeaponIds == null)
        instance.UseWeaponIds = new List<long>();
      if (instance.UseBoostItemIds == null)
        instance.UseBoostItemIds = new List<BoostItemInfo>();
      if (instance.RespawnInfoList == null)
        instance.RespawnInfoList = new List<RespawnInfo>();
    }

    /// <summary>
    /// Switches on the raw first key byte, which equals field number times 8 plus wire type. This
    /// works only because every field here is numbered 15 or lower and so has a one-byte key. Bytes
    /// 8, 16, 24, 48 and 72 are varint fields 1, 2, 3, 6 and 9. Bytes 34, 42, 58, 66 and 82 are
    /// length-delimited fields 4, 5, 7, 8 and 10. Any other byte, including the first byte of a
    /// longer key, goes to SkipUnknownField.
    /// </summary>
    static void ReadField(Stream stream, int keyByte, PBUSPlayerInfo instance)
    {
      switch (keyByte)
      {
        case 8:
          // Varints are read as 64-bit unsigned values and cast back, so a negative number written
          // through the ulong cast in Serialize returns unchanged. For example, -1 is sent as ten
          // 0xFF-style varint bytes and reads back as -1; the int fields below round-trip the same
          // way.
          instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
          return;
        case 16:
          instance.Exp = (int)ProtocolParser.ReadUInt64(stream);
          return;
        case 24:
          instance.Medal = (int)ProtocolParser.ReadUInt64(stream);
          return;
        case 34:
          // When field 4 occurs again, it is merged into the BattleResult already present instead
          // of replacing it; fields 5 and 8 follow the same pattern.
          if (instance.BattleResult == null)
            instance.BattleResult = BattleResultMessage.DeserializeLengthDelimited(stream);
          else
            BattleResultMessage.DeserializeLengthDelimited(stream, instance.BattleResult);
          return;
        case 42:
          if (instance.StoryHistory == null)
            instance.StoryHistory = StoryHistoryMessage.DeserializeLengthDelimited(stream);
          else
            StoryHistoryMessage.DeserializeLengthDelimited(stream, instance.StoryHistory);
          return;
        case 48:
          // Repeated fields arrive as one element per key, so each key byte 48 appends one id, and
          // list order is wire order.
          instance.UseWeaponIds.Add((long)ProtocolParser.ReadUInt64(stream));
          return;
        case 58:
          // Each element is its own length-prefixed BoostItemInfo and always becomes a new object,
          // unlike the merge used for the single message fields.
          instance.UseBoostItemIds.Add(BoostItemInfo.DeserializeLengthDelimited(stream));
          return;
        case 66:
          if (instance.GameStat == null)
            instance.GameStat = GameStats.DeserializeLengthDelimited(stream);
          else
            GameStats.DeserializeLengthDelimited(stream, instance.GameStat);
          return;
        case 72:
          // Field 9 comes after the GameStats message on the wire, but any order is accepted here
          // because each key is matched on its own.
          instance.GameRuleId = (int)ProtocolParser.ReadUInt64(stream);
          return;
        case 82:
          // Uses the same per-element pattern as field 7: each key byte 82 adds one new
          // RespawnInfo.
          instance.RespawnInfoList.Add(RespawnInfo.DeserializeLengthDelimited(stream));
          return;
      }
      // The payload of any byte not listed above is consumed, so the loop stays aligned on the
      // next key.
      SkipUnknownField(stream, keyByte);
    }

    /// <summary>
    /// Generic so that each nested class can pass its own ReadField delegate. The loop ends only
    /// when ReadByte returns -1, so an empty stream returns the instance untouched.
    /// </summary>
    static T ReadToEnd<T>(Stream stream, T instance, Action<Stream, int, T> readField)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        readField(stream, keyByte, instance);
      }
      return instance;
    }

    /// <summary>
    /// Used for every bounded read, including each nested message. It stops only when Position
    /// lands exactly on limit. Ending beyond it means a field ran past the message boundary.
    /// </summary>
    static T ReadToLimit<T>(Stream stream, long limit, T instance, Action<Stream, int, T> readField)
    {
      while (true)
      {
        // Checked before each key, so a length of 0 returns the instance with no field read.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          throw new ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // The stream ended before the announced length was used up.
        if (keyByte == -1)
          throw new EndOfStreamException();
        readField(stream, keyByte, instance);
      }
      return instance;
    }

    /// <summary>
    /// Re-reads the key with ProtocolParser.ReadKey, which takes the byte already consumed and
    /// reads any further key bytes. Because of that, keys for field numbers above 15 decode
    /// correctly, and their value is skipped according to its wire type.
    /// </summary>
    static void SkipUnknownField(Stream stream, int keyByte)
    {
      Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
      // A key byte from 0 to 7 decodes to field 0, which no message uses, so reading stops with an
      // exception rather than guessing how much to skip.
      if (key.Field == 0)
        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      ProtocolParser.SkipKey(stream, key);
    }

    /// <summary>
    /// Writes the byte count as a varint and then the bytes. GetBuffer returns the stream's backing
    /// array, which can be longer than its content, so only Length bytes are copied, and the
    /// buffer's Position does not matter.
    /// </summary>
    static void WriteBuffer(Stream stream, MemoryStream buffer)
    {
      uint length = (uint)buffer.Length;
      ProtocolParser.WriteUInt32(stream, length);
      stream.Write(buffer.GetBuffer(), 0, (int)length);
    }

    /// <summary>
    /// Writes fields 1 to 10 in field-number order. Scalars are always written, even when zero.
    /// BattleResult and GameStat must be non-null or ArgumentNullException is thrown. StoryHistory
    /// and the three lists are left out when null and write nothing when empty.
    /// </summary>
    public static void Serialize(Stream stream, PBUSPlayerInfo instance)
    {
      // msField is a scratch stream taken from the parser's shared stack and pushed back at the
      // end. Each nested message is written into it first so its length is known before its bytes
      // reach the output.
      MemoryStream msField = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Exp);
      stream.WriteByte(24);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.Medal);
      // The check sits between fields 3 and 4, so fields 1 to 3 are already in the output when it
      // throws.
      if (instance.BattleResult == null)
        throw new ArgumentNullException("BattleResult", "Required by proto specification.");
      stream.WriteByte(34);
      // SetLength(0) drops whatever an earlier nested message staged in this call. Without it, the
      // new message would be written after the old bytes, and both would go out under one length.
      msField.SetLength(0);
      BattleResultMessage.Serialize(msField, instance.BattleResult);
      // The length written here is what lets ReadToLimit on the reading side stop at the end of
      // the nested message.
      WriteBuffer(stream, msField);
      if (instance.StoryHistory != null)
      {
        stream.WriteByte(42);
        msField.SetLength(0);
        StoryHistoryMessage.Serialize(msField, instance.StoryHistory);
        WriteBuffer(stream, msField);
      }
      if (instance.UseWeaponIds != null)
      {
        // Each element gets its own key byte 48 followed by its varint, which matches how
        // ReadField appends one element per key.
        foreach (long weaponId in instance.UseWeaponIds)
        {
          stream.WriteByte(48);
          ProtocolParser.WriteUInt64(stream, (ulong)weaponId);
        }
      }
      if (instance.UseBoostItemIds != null)
      {
        // Each boost item is staged and length-prefixed separately, so a list of three produces
        // three field-7 entries.
        foreach (BoostItemInfo boostItem in instance.UseBoostItemIds)
        {
          stream.WriteByte(58);
          msField.SetLength(0);
          BoostItemInfo.Serialize(msField, boostItem);
          WriteBuffer(stream, msField);
        }
      }
      // Like BattleResult, GameStat is required, but it is checked only after fields 1 to 7 have
      // been written.
      if (instance.GameStat == null)
        throw new ArgumentNullException("GameStat", "Required by proto specification.");
      stream.WriteByte(66);
      msField.SetLength(0);
      GameStats.Serialize(msField, instance.GameStat);
      WriteBuffer(stream, msField);
      stream.WriteByte(72);
      // Field 9 is written after field 8 to keep field-number order.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.GameRuleId);
      if (instance.RespawnInfoList != null)
      {
        foreach (RespawnInfo respawn in instance.RespawnInfoList)
        {
          stream.WriteByte(82);
          msField.SetLength(0);
          RespawnInfo.Serialize(msField, respawn);
          WriteBuffer(stream, msField);
        }
      }
      // Pushed back only after the last nested message is written, so the same scratch stream
      // serves fields 4, 5, 7, 8 and 10 in turn.
      ProtocolParser.Stack.Push(msField);
    }

    /// <summary>
    /// Serializes into a fresh MemoryStream; ToArray copies only the written bytes, unlike the
    /// GetBuffer call in WriteBuffer.
    /// </summary>
    public static byte[] SerializeToBytes(PBUSPlayerInfo instance)
    {
      using (MemoryStream ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// The whole message is turned into an array first because its length must be written as a
    /// varint prefix before the bytes. DeserializeLengthDelimited reads back exactly this layout.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBUSPlayerInfo instance)
    {
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Fields 1 to 5 (result, CharacterId, IsScoreTop, StoryId, IsMaster) are varints; field 6,
    /// RoomName, is a length-prefixed string.
    /// </summary>
    [Serializable]
    public class BattleResultMessage
    {
      public Result result { get; set; }

      public int CharacterId { get; set; }

      public bool IsScoreTop { get; set; }

      public int StoryId { get; set; }

      public int IsMaster { get; set; }

      public string RoomName { get; set; }

      /// <summary>
      /// The numbers are the wire values. Reading casts any varint into Result without a range
      /// check, so an unlisted number is kept as an unnamed enum value.
      /// </summary>
      public enum Result
      {
        WIN = 0,
        LOSE = 1,
        DRAW = 2,
      }

      public static BattleResultMessage Deserialize(Stream stream)
      {
        BattleResultMessage instance = new BattleResultMessage();
        Deserialize(stream, instance);
        return instance;
      }

      public static BattleResultMessage DeserializeLengthDelimited(Stream stream)
      {
        BattleResultMessage instance = new BattleResultMessage();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static BattleResultMessage DeserializeLength(Stream stream, int length)
      {
        BattleResultMessage instance = new BattleResultMessage();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static BattleResultMessage Deserialize(byte[] buffer)
      {
        return Deserialize(buffer, new BattleResultMessage());
      }

      public static BattleResultMessage Deserialize(byte[] buffer, BattleResultMessage instance)
      {
        using (MemoryStream ms = new MemoryStream(buffer))
        {
          Deserialize(ms, instance);
        }
        return instance;
      }

      /// <summary>
      /// No list setup is needed here because this type has no list fields.
      /// </summary>
      public static BattleResultMessage Deserialize(Stream stream, BattleResultMessage instance)
      {
        return ReadToEnd(stream, instance, ReadField);
      }

      public static BattleResultMessage DeserializeLengthDelimited(Stream stream, BattleResultMessage instance)
      {
        // Read the same way as the outer type: varint length first, then the limit measured from
        // just after it.
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadToLimit(stream, limit, instance, ReadField);
      }

      public static BattleResultMessage DeserializeLength(Stream stream, int length, BattleResultMessage instance)
      {
        long limit = stream.Position + length;
        return ReadToLimit(stream, limit, instance, ReadField);
      }

      /// <summary>
      /// Key bytes 8, 16, 24, 32 and 40 are varint fields 1 to 5. Key byte 50 is field 6 with wire
      /// type 2 (6*8+2).
      /// </summary>
      static void ReadField(Stream stream, int keyByte, BattleResultMessage instance)
      {
        switch (keyByte)
        {
          case 8:
            instance.result = (Result)(int)ProtocolParser.ReadUInt64(stream);
            return;
          case 16:
            instance.CharacterId = (int)ProtocolParser.ReadUInt64(stream);
            return;
          case 24:
            // Field 3 is a varint bool, read with the parser's bool helper rather than cast from
            // ReadUInt64.
            instance.IsScoreTop = ProtocolParser.ReadBool(stream);
            return;
          case 32:
            instance.StoryId = (int)ProtocolParser.ReadUInt64(stream);
            return;
          case 40:
            instance.IsMaster = (int)ProtocolParser.ReadUInt64(stream);
            return;
          case 50:
            instance.RoomName = ProtocolParser.ReadString(stream);
            return;
        }
        SkipUnknownField(stream, keyByte);
      }

      /// <summary>
      /// Writes the six fields in order 1 to 6, with all five scalars always present.
      /// </summary>
      public static void Serialize(Stream stream, BattleResultMessage instance)
      {
        MemoryStream msField = ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        // The enum goes through int first, so it is written as the varint of its number; for
        // example, DRAW becomes 2.
        ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.result);
        stream.WriteByte(16);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);
        stream.WriteByte(24);
        ProtocolParser.WriteBool(stream, instance.IsScoreTop);
        stream.WriteByte(32);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.StoryId);
        stream.WriteByte(40);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.IsMaster);
        // RoomName is required and is the only field checked. An empty string is allowed and goes
        // out as a zero length.
        if (instance.RoomName == null)
          throw new ArgumentNullException("RoomName", "Required by proto specification.");
        stream.WriteByte(50);
        // Encodes to UTF-8 and writes a length prefix and the bytes, which ReadString in ReadField
        // decodes back.
        ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.RoomName));
        ProtocolParser.Stack.Push(msField);
      }

      public static byte[] SerializeToBytes(BattleResultMessage instance)
      {
        using (MemoryStream ms = new MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      public static void SerializeLengthDelimited(Stream stream, BattleResultMessage instance)
      {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
    }

    /// <summary>
    /// Field 1 StoryId is a varint, field 2 ClearTime is a 4-byte float, and field 3
    /// OpenCharacterId is a repeated varint with one key per element.
    /// </summary>
    [Serializable]
    public class StoryHistoryMessage
    {
      public int StoryId { get; set; }

      public float ClearTime { get; set; }

      public List<int> OpenCharacterId { get; set; }

      public static StoryHistoryMessage Deserialize(Stream stream)
      {
        StoryHistoryMessage instance = new StoryHistoryMessage();
        Deserialize(stream, instance);
        return instance;
      }

      public static StoryHistoryMessage DeserializeLengthDelimited(Stream stream)
      {
        StoryHistoryMessage instance = new StoryHistoryMessage();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static StoryHistoryMessage DeserializeLength(Stream stream, int length)
      {
        StoryHistoryMessage instance = new StoryHistoryMessage();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static StoryHistoryMessage Deserialize(byte[] buffer)
      {
        return Deserialize(buffer, new StoryHistoryMessage());
      }

      public static StoryHistoryMessage Deserialize(byte[] buffer, StoryHistoryMessage instance)
      {
        using (MemoryStream ms = new MemoryStream(buffer))
        {
          Deserialize(ms, instance);
        }
        return instance;
      }

      /// <summary>
      /// Creates OpenCharacterId before reading because ReadField adds to it; the other two
      /// instance-filling overloads do the same.
      /// </summary>
      public static StoryHistoryMessage Deserialize(Stream stream, StoryHistoryMessage instance)
      {
        if (instance.OpenCharacterId == null)
          instance.OpenCharacterId = new List<int>();
        return ReadToEnd(stream, instance, ReadField);
      }

      public static StoryHistoryMessage DeserializeLengthDelimited(Stream stream, StoryHistoryMessage instance)
      {
        if (instance.OpenCharacterId == null)
          instance.OpenCharacterId = new List<int>();
        // The list is prepared before the length prefix is read, so it exists even when the
        // message is empty.
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadToLimit(stream, limit, instance, ReadField);
      }

      public static StoryHistoryMessage DeserializeLength(Stream stream, int length, StoryHistoryMessage instance)
      {
        if (instance.OpenCharacterId == null)
          instance.OpenCharacterId = new List<int>();
        long limit = stream.Position + length;
        return ReadToLimit(stream, limit, instance, ReadField);
      }

      static void ReadField(Stream stream, int keyByte, StoryHistoryMessage instance)
      {
        switch (keyByte)
        {
          case 8:
            instance.StoryId = (int)ProtocolParser.ReadUInt64(stream);
            return;
          // Key byte 21 is field 2 with wire type 5, a fixed 32-bit value. BinaryReader reads four
          // little-endian bytes as a float, which matches the byte order protocol buffers uses for
          // fixed32.
          case 21:
            instance.ClearTime = new BinaryReader(stream).ReadSingle();
            return;
          case 24:
            // Each key byte 24 adds one character id, so the list keeps wire order.
            instance.OpenCharacterId.Add((int)ProtocolParser.ReadUInt64(stream));
            return;
        }
        SkipUnknownField(stream, keyByte);
      }

      /// <summary>
      /// Writes StoryId and ClearTime every time, then one key byte 24 per OpenCharacterId element;
      /// a null or empty list writes no field 3.
      /// </summary>
      public static void Serialize(Stream stream, StoryHistoryMessage instance)
      {
        // The BinaryWriter shares the output stream and is never disposed, because disposing it
        // would close that stream as well.
        BinaryWriter bw = new BinaryWriter(stream);
        MemoryStream msField = ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.StoryId);
        stream.WriteByte(21);
        // Four little-endian float bytes follow key byte 21 directly, which is what ReadSingle
        // expects on the reading side.
        bw.Write(instance.ClearTime);
        if (instance.OpenCharacterId != null)
        {
          foreach (int characterId in instance.OpenCharacterId)
          {
            stream.WriteByte(24);
            ProtocolParser.WriteUInt64(stream, (ulong)characterId);
          }
        }
        ProtocolParser.Stack.Push(msField);
      }

      public static byte[] SerializeToBytes(StoryHistoryMessage instance)
      {
        using (MemoryStream ms = new MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      public static void SerializeLengthDelimited(Stream stream, StoryHistoryMessage instance)
      {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
    }

    /// <summary>
    /// Holds 65 int counters on fields 1 to 65, all varints. The field numbers follow the order in
    /// which the properties are declared.
    /// </summary>
    [Serializable]
    public class GameStats
    {
      public int DeathCount { get; set; }
      public int PlayerKillCountWeaponUnknown { get; set; }
      public int PlayerKillCountWeaponAssaultRifle { get; set; }
      public int PlayerKillCountWeaponShotgun { get; set; }
      public int PlayerKillCountWeaponHandgun { get; set; }
      public int PlayerKillCountWeaponRocketLauncher { get; set; }
      public int PlayerKillCountWeaponHandGrenade { get; set; }
      public int PlayerKillCountWeaponGrenadeLauncher { get; set; }
      public int PlayerKillCountWeaponSniperRifle { get; set; }
      public int PlayerKillCountWeaponSubmachineGun { get; set; }
      public int PlayerKillCountWeaponEtc { get; set; }
      public int PlayerKillCountHeadShot { get; set; }
      public int PlayerKillCountMine { get; set; }
      public int PlayerKillCountStealth { get; set; }
      public int PlayerKillCountContinuous { get; set; }
      /// <summary>
      /// From PlayerDownCount (field 16) onward, keys no longer fit in one byte, which is why this
      /// type decodes full keys.
      /// </summary>
      public int PlayerDownCount { get; set; }
      public int PlayerRescueCount { get; set; }
      public int FieldObjectKillCountTypeUnknown { get; set; }
      public int FieldObjectKillCountTypeSupplyBox { get; set; }
      public int FieldObjectKillCountTypeRadar { get; set; }
      public int FieldObjectKillCountTypeLowCover { get; set; }
      public int FieldObjectKillCountTypeHighCover { get; set; }
      public int FieldObjectKillCountTypeHeight { get; set; }
      public int FieldObjectKillCountTypeJammer { get; set; }
      public int FieldObjectKillCountTypeDecoy { get; set; }
      public int FieldObjectKillCountTypeStandardTurret { get; set; }
      public int FieldObjectKillCountTypeLockonTurret { get; set; }
      public int FieldObjectKillCountTypeMortar { get; set; }
      public int FieldObjectKillCountTypeTrophy { get; set; }
      public int FieldObjectKillCountTypeTrap { get; set; }
      public int FieldObjectKillCountTypeSpawnPoint { get; set; }
      public int FieldObjectKillCountTypeHeadquarters { get; set; }
      public int FieldObjectKillCountTypeBattery { get; set; }
      public int FieldObjectRepairCountTypeUnknown { get; set; }
      public int FieldObjectRepairCountTypeSupplyBox { get; set; }
      public int FieldObjectRepairCountTypeRadar { get; set; }
      public int FieldObjectRepairCountTypeLowCover { get; set; }
      public int FieldObjectRepairCountTypeHighCover { get; set; }
      public int FieldObjectRepairCountTypeHeight { get; set; }
      public int FieldObjectRepairCountTypeJammer { get; set; }
      public int FieldObjectRepairCountTypeDecoy { get; set; }
      public int FieldObjectRepairCountTypeStandardTurret { get; set; }
      public int FieldObjectRepairCountTypeLockonTurret { get; set; }
      public int FieldObjectRepairCountTypeMortar { get; set; }
      public int FieldObjectRepairCountTypeTrophy { get; set; }
      public int FieldObjectRepairCountTypeTrap { get; set; }
      public int FieldObjectRepairCountTypeSpawnPoint { get; set; }
      public int FieldObjectRepairCountTypeHeadquarters { get; set; }
      public int FieldObjectRepairCountTypeBattery { get; set; }
      public int MineUseCount { get; set; }
      public int MedicKitUseCount { get; set; }
      public int RepairSystemUseCount { get; set; }
      public int HeadQuarterDamage { get; set; }
      public int ScoreTotal { get; set; }
      public int MatchWinCountOnlyWeaponUnknown { get; set; }
      public int MatchWinCountOnlyWeaponAssaultRifle { get; set; }
      public int MatchWinCountOnlyWeaponShotgun { get; set; }
      public int MatchWinCountOnlyWeaponHandgun { get; set; }
      public int MatchWinCountOnlyWeaponRocketLauncher { get; set; }
      public int MatchWinCountOnlyWeaponHandGrenade { get; set; }
      public int MatchWinCountOnlyWeaponGrenadeLauncher { get; set; }
      public int MatchWinCountOnlyWeaponSniperRifle { get; set; }
      public int MatchWinCountOnlyWeaponSubmachineGun { get; set; }
      public int MatchWinCountOnlyWeaponEtc { get; set; }
      public int StealthUseCount { get; set; }

      public static GameStats Deserialize(Stream stream)
      {
        GameStats instance = new GameStats();
        Deserialize(stream, instance);
        return instance;
      }

      public static GameStats DeserializeLengthDelimited(Stream stream)
      {
        GameStats instance = new GameStats();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static GameStats DeserializeLength(Stream stream, int length)
      {
        GameStats instance = new GameStats();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static GameStats Deserialize(byte[] buffer)
      {
        return Deserialize(buffer, new GameStats());
      }

      public static GameStats Deserialize(byte[] buffer, GameStats instance)
      {
        using (MemoryStream ms = new MemoryStream(buffer))
        {
          Deserialize(ms, instance);
        }
        return instance;
      }

      /// <summary>
      /// No lists to prepare, so this goes straight to the read loop.
      /// </summary>
      public static GameStats Deserialize(Stream stream, GameStats instance)
      {
        return ReadToEnd(stream, instance, ReadField);
      }

      public static GameStats DeserializeLengthDelimited(Stream stream, GameStats instance)
      {
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        // Bounded the same way as the other nested types; ReadToLimit stops at the end of the
        // prefixed length.
        return ReadToLimit(stream, limit, instance, ReadField);
      }

      public static GameStats DeserializeLength(Stream stream, int length, GameStats instance)
      {
        long limit = stream.Position + length;
        return ReadToLimit(stream, limit, instance, ReadField);
      }

      /// <summary>
      /// Decodes the whole key up front, unlike the other ReadField methods, because fields 16 to
      /// 65 need a two-byte key. For example, field 16 varint is 16*8 = 128, sent as bytes 0x80
      /// 0x01.
      /// </summary>
      static void ReadField(Stream stream, int keyByte, GameStats instance)
      {
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        // Field numbers above 65 have no property, and fields 1 to 15 arriving with a non-varint
        // wire type are not counters, so the payloads of both are skipped by wire type.
        if (key.Field > 65 || (key.Field < 16 && key.WireType != Wire.Varint))
        {
          ProtocolParser.SkipKey(stream, key);
          return;
        }
        if (key.WireType != Wire.Varint)
          return;
        // Each counter is a varint cast to int, so a negative count written by Serialize reads
        // back as the same negative number.
        int value = (int)ProtocolParser.ReadUInt64(stream);
        // A matching field overwrites the earlier value, so when a field number repeats, the last
        // occurrence wins.
        switch (key.Field)
        {
          case 1: instance.DeathCount = value; break;
          case 2: instance.PlayerKillCountWeaponUnknown = value; break;
          case 3: instance.PlayerKillCountWeaponAssaultRifle = value; break;
          case 4: instance.PlayerKillCountWeaponShotgun = value; break;
          case 5: instance.PlayerKillCountWeaponHandgun = value; break;
          case 6: instance.PlayerKillCountWeaponRocketLauncher = value; break;
          case 7: instance.PlayerKillCountWeaponHandGrenade = value; break;
          case 8: instance.PlayerKillCountWeaponGrenadeLauncher = value; break;
          case 9: instance.PlayerKillCountWeaponSniperRifle = value; break;
          case 10: instance.PlayerKillCountWeaponSubmachineGun = value; break;
          case 11: instance.PlayerKillCountWeaponEtc = value; break;
          case 12: instance.PlayerKillCountHeadShot = value; break;
          case 13: instance.PlayerKillCountMine = value; break;
          case 14: instance.PlayerKillCountStealth = value; break;
          case 15: instance.PlayerKillCountContinuous = value; break;
          case 16: instance.PlayerDownCount = value; break;
          case 17: instance.PlayerRescueCount = value; break;
          case 18: instance.FieldObjectKillCountTypeUnknown = value; break;
          case 19: instance.FieldObjectKillCountTypeSupplyBox = value; break;
          case 20: instance.FieldObjectKillCountTypeRadar = value; break;
          case 21: instance.FieldObjectKillCountTypeLowCover = value; break;
          case 22: instance.FieldObjectKillCountTypeHighCover = value; break;
          case 23: instance.FieldObjectKillCountTypeHeight = value; break;
          case 24: instance.FieldObjectKillCountTypeJammer = value; break;
          case 25: instance.FieldObjectKillCountTypeDecoy = value; break;
          case 26: instance.FieldObjectKillCountTypeStandardTurret = value; break;
          case 27: instance.FieldObjectKillCountTypeLockonTurret = value; break;
          case 28: instance.FieldObjectKillCountTypeMortar = value; break;
          case 29: instance.FieldObjectKillCountTypeTrophy = value; break;
          case 30: instance.FieldObjectKillCountTypeTrap = value; break;
          case 31: instance.FieldObjectKillCountTypeSpawnPoint = value; break;
          case 32: instance.FieldObjectKillCountTypeHeadquarters = value; break;
          case 33: instance.FieldObjectKillCountTypeBattery = value; break;
          case 34: instance.FieldObjectRepairCountTypeUnknown = value; break;
          case 35: instance.FieldObjectRepairCountTypeSupplyBox = value; break;
          case 36: instance.FieldObjectRepairCountTypeRadar = value; break;
          case 37: instance.FieldObjectRepairCountTypeLowCover = value; break;
          case 38: instance.FieldObjectRepairCountTypeHighCover = value; break;
          case 39: instance.FieldObjectRepairCountTypeHeight = value; break;
          case 40: instance.FieldObjectRepairCountTypeJammer = value; break;
          case 41: instance.FieldObjectRepairCountTypeDecoy = value; break;
          case 42: instance.FieldObjectRepairCountTypeStandardTurret = value; break;
          case 43: instance.FieldObjectRepairCountTypeLockonTurret = value; break;
          case 44: instance.FieldObjectRepairCountTypeMortar = value; break;
          case 45: instance.FieldObjectRepairCountTypeTrophy = value; break;
          case 46: instance.FieldObjectRepairCountTypeTrap = value; break;
          case 47: instance.FieldObjectRepairCountTypeSpawnPoint = value; break;
          case 48: instance.FieldObjectRepairCountTypeHeadquarters = value; break;
          case 49: instance.FieldObjectRepairCountTypeBattery = value; break;
          case 50: instance.MineUseCount = value; break;
          case 51: instance.MedicKitUseCount = value; break;
          case 52: instance.RepairSystemUseCount = value; break;
          case 53: instance.HeadQuarterDamage = value; break;
          case 54: instance.ScoreTotal = value; break;
          case 55: instance.MatchWinCountOnlyWeaponUnknown = value; break;
          case 56: instance.MatchWinCountOnlyWeaponAssaultRifle = value; break;
          case 57: instance.MatchWinCountOnlyWeaponShotgun = value; break;
          case 58: instance.MatchWinCountOnlyWeaponHandgun = value; break;
          case 59: instance.MatchWinCountOnlyWeaponRocketLauncher = value; break;
          case 60: instance.MatchWinCountOnlyWeaponHandGrenade = value; break;
          case 61: instance.MatchWinCountOnlyWeaponGrenadeLauncher = value; break;
          case 62: instance.MatchWinCountOnlyWeaponSniperRifle = value; break;
          case 63: instance.MatchWinCountOnlyWeaponSubmachineGun = value; break;
          case 64: instance.MatchWinCountOnlyWeaponEtc = value; break;
          case 65: instance.StealthUseCount = value; break;
        }
      }

      /// <summary>
      /// Builds the key as field &lt;&lt; 3 with wire type 0 (varint) and writes it as a varint.
      /// Field 15 gives the single byte 120; field 16 gives 128, written as 0x80 0x01.
      /// </summary>
      static void WriteVarintField(Stream stream, uint field, int value)
      {
        ProtocolParser.WriteUInt32(stream, field << 3);
        ProtocolParser.WriteUInt64(stream, (ulong)value);
      }

      /// <summary>
      /// Writes all 65 counters in field order on every call, zeros included. An all-zero record
      /// still costs 15*2 + 50*3 = 180 bytes: fields 1 to 15 take a one-byte key and fields 16 to
      /// 65 a two-byte key, plus one value byte each.
      /// </summary>
      public static void Serialize(Stream stream, GameStats instance)
      {
        MemoryStream msField = ProtocolParser.Stack.Pop();
        WriteVarintField(stream, 1, instance.DeathCount);
        WriteVarintField(stream, 2, instance.PlayerKillCountWeaponUnknown);
        WriteVarintField(stream, 3, instance.PlayerKillCountWeaponAssaultRifle);
        WriteVarintField(stream, 4, instance.PlayerKillCountWeaponShotgun);
        WriteVarintField(stream, 5, instance.PlayerKillCountWeaponHandgun);
        WriteVarintField(stream, 6, instance.PlayerKillCountWeaponRocketLauncher);
        WriteVarintField(stream, 7, instance.PlayerKillCountWeaponHandGrenade);
        WriteVarintField(stream, 8, instance.PlayerKillCountWeaponGrenadeLauncher);
        WriteVarintField(stream, 9, instance.PlayerKillCountWeaponSniperRifle);
        WriteVarintField(stream, 10, instance.PlayerKillCountWeaponSubmachineGun);
        WriteVarintField(stream, 11, instance.PlayerKillCountWeaponEtc);
        WriteVarintField(stream, 12, instance.PlayerKillCountHeadShot);
        WriteVarintField(stream, 13, instance.PlayerKillCountMine);
        WriteVarintField(stream, 14, instance.PlayerKillCountStealth);
        WriteVarintField(stream, 15, instance.PlayerKillCountContinuous);
        WriteVarintField(stream, 16, instance.PlayerDownCount);
        WriteVarintField(stream, 17, instance.PlayerRescueCount);
        WriteVarintField(stream, 18, instance.FieldObjectKillCountTypeUnknown);
        WriteVarintField(stream, 19, instance.FieldObjectKillCountTypeSupplyBox);
        WriteVarintField(stream, 20, instance.FieldObjectKillCountTypeRadar);
        WriteVarintField(stream, 21, instance.FieldObjectKillCountTypeLowCover);
        WriteVarintField(stream, 22, instance.FieldObjectKillCountTypeHighCover);
        WriteVarintField(stream, 23, instance.FieldObjectKillCountTypeHeight);
        WriteVarintField(stream, 24, instance.FieldObjectKillCountTypeJammer);
        WriteVarintField(stream, 25, instance.FieldObjectKillCountTypeDecoy);
        WriteVarintField(stream, 26, instance.FieldObjectKillCountTypeStandardTurret);
        WriteVarintField(stream, 27, instance.FieldObjectKillCountTypeLockonTurret);
        WriteVarintField(stream, 28, instance.FieldObjectKillCountTypeMortar);
        WriteVarintField(stream, 29, instance.FieldObjectKillCountTypeTrophy);
        WriteVarintField(stream, 30, instance.FieldObjectKillCountTypeTrap);
        WriteVarintField(stream, 31, instance.FieldObjectKillCountTypeSpawnPoint);
        WriteVarintField(stream, 32, instance.FieldObjectKillCountTypeHeadquarters);
        WriteVarintField(stream, 33, instance.FieldObjectKillCountTypeBattery);
        WriteVarintField(stream, 34, instance.FieldObjectRepairCountTypeUnknown);
        WriteVarintField(stream, 35, instance.FieldObjectRepairCountTypeSupplyBox);
        WriteVarintField(stream, 36, instance.FieldObjectRepairCountTypeRadar);
        WriteVarintField(stream, 37, instance.FieldObjectRepairCountTypeLowCover);
        WriteVarintField(stream, 38, instance.FieldObjectRepairCountTypeHighCover);
        WriteVarintField(stream, 39, instance.FieldObjectRepairCountTypeHeight);
        WriteVarintField(stream, 40, instance.FieldObjectRepairCountTypeJammer);
        WriteVarintField(stream, 41, instance.FieldObjectRepairCountTypeDecoy);
        WriteVarintField(stream, 42, instance.FieldObjectRepairCountTypeStandardTurret);
        WriteVarintField(stream, 43, instance.FieldObjectRepairCountTypeLockonTurret);
        WriteVarintField(stream, 44, instance.FieldObjectRepairCountTypeMortar);
        WriteVarintField(stream, 45, instance.FieldObjectRepairCountTypeTrophy);
        WriteVarintField(stream, 46, instance.FieldObjectRepairCountTypeTrap);
        WriteVarintField(stream, 47, instance.FieldObjectRepairCountTypeSpawnPoint);
        WriteVarintField(stream, 48, instance.FieldObjectRepairCountTypeHeadquarters);
        WriteVarintField(stream, 49, instance.FieldObjectRepairCountTypeBattery);
        WriteVarintField(stream, 50, instance.MineUseCount);
        WriteVarintField(stream, 51, instance.MedicKitUseCount);
        WriteVarintField(stream, 52, instance.RepairSystemUseCount);
        WriteVarintField(stream, 53, instance.HeadQuarterDamage);
        WriteVarintField(stream, 54, instance.ScoreTotal);
        WriteVarintField(stream, 55, instance.MatchWinCountOnlyWeaponUnknown);
        WriteVarintField(stream, 56, instance.MatchWinCountOnlyWeaponAssaultRifle);
        WriteVarintField(stream, 57, instance.MatchWinCountOnlyWeaponShotgun);
        WriteVarintField(stream, 58, instance.MatchWinCountOnlyWeaponHandgun);
        WriteVarintField(stream, 59, instance.MatchWinCountOnlyWeaponRocketLauncher);
        WriteVarintField(stream, 60, instance.MatchWinCountOnlyWeaponHandGrenade);
        WriteVarintField(stream, 61, instance.MatchWinCountOnlyWeaponGrenadeLauncher);
        WriteVarintField(stream, 62, instance.MatchWinCountOnlyWeaponSniperRifle);
        WriteVarintField(stream, 63, instance.MatchWinCountOnlyWeaponSubmachineGun);
        WriteVarintField(stream, 64, instance.MatchWinCountOnlyWeaponEtc);
        WriteVarintField(stream, 65, instance.StealthUseCount);
        ProtocolParser.Stack.Push(msField);
      }

      public static byte[] SerializeToBytes(GameStats instance)
      {
        using (MemoryStream ms = new MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      public static void SerializeLengthDelimited(Stream stream, GameStats instance)
      {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
    }

    /// <summary>
    /// Two varints: field 1 is Type and field 2 is ItemId.
    /// </summary>
    [Serializable]
    public class RespawnInfo
    {
      public RespawnType Type { get; set; }

      public int ItemId { get; set; }

      /// <summary>
      /// As with Result, the numbers are the wire values, and reading accepts any int without
      /// checking it against this list.
      /// </summary>
      public enum RespawnType
      {
        NONE = 0,
        GOLD = 1,
        TICKET = 2,
      }

      public static RespawnInfo Deserialize(Stream stream)
      {
        RespawnInfo instance = new RespawnInfo();
        Deserialize(stream, instance);
        return instance;
      }

      public static RespawnInfo DeserializeLengthDelimited(Stream stream)
      {
        RespawnInfo instance = new RespawnInfo();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static RespawnInfo DeserializeLength(Stream stream, int length)
      {
        RespawnInfo instance = new RespawnInfo();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static RespawnInfo Deserialize(byte[] buffer)
      {
        return Deserialize(buffer, new RespawnInfo());
      }

      public static RespawnInfo Deserialize(byte[] buffer, RespawnInfo instance)
      {
        using (MemoryStream ms = new MemoryStream(buffer))
        {
          Deserialize(ms, instance);
        }
        return instance;
      }

      public static RespawnInfo Deserialize(Stream stream, RespawnInfo instance)
      {
        return ReadToEnd(stream, instance, ReadField);
      }

      public static RespawnInfo DeserializeLengthDelimited(Stream stream, RespawnInfo instance)
      {
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadToLimit(stream, limit, instance, ReadField);
      }

      public static RespawnInfo DeserializeLength(Stream stream, int length, RespawnInfo instance)
      {
        long limit = stream.Position + length;
        return ReadToLimit(stream, limit, instance, ReadField);
      }

      static void ReadField(Stream stream, int keyByte, RespawnInfo instance)
      {
        switch (keyByte)
        {
          case 8:
            // An unlisted number is stored in Type as it is.
            instance.Type = (RespawnType)(int)ProtocolParser.ReadUInt64(stream);
            return;
          case 16:
            instance.ItemId = (int)ProtocolParser.ReadUInt64(stream);
            return;
        }
        SkipUnknownField(stream, keyByte);
      }

      public static void Serialize(Stream stream, RespawnInfo instance)
      {
        MemoryStream msField = ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        // Type goes through int, so TICKET, for example, is written as varint 2.
        ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.Type);
        stream.WriteByte(16);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
        ProtocolParser.Stack.Push(msField);
      }

      public static byte[] SerializeToBytes(RespawnInfo instance)
      {
        using (MemoryStream ms = new MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      public static void SerializeLengthDelimited(Stream stream, RespawnInfo instance)
      {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
    }

    /// <summary>
    /// Field 1 ItemId and field 2 Num, both varints; the outer type keeps a list of these on its
    /// field 7.
    /// </summary>
    [Serializable]
    public class BoostItemInfo
    {
      public int ItemId { get; set; }

      public int Num { get; set; }

      public static BoostItemInfo Deserialize(Stream stream)
      {
        BoostItemInfo instance = new BoostItemInfo();
        Deserialize(stream, instance);
        return instance;
      }

      public static BoostItemInfo DeserializeLengthDelimited(Stream stream)
      {
        BoostItemInfo instance = new BoostItemInfo();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static BoostItemInfo DeserializeLength(Stream stream, int length)
      {
        BoostItemInfo instance = new BoostItemInfo();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static BoostItemInfo Deserialize(byte[] buffer)
      {
        return Deserialize(buffer, new BoostItemInfo());
      }

      public static BoostItemInfo Deserialize(byte[] buffer, BoostItemInfo instance)
      {
        using (MemoryStream ms = new MemoryStream(buffer))
        {
          Deserialize(ms, instance);
        }
        return instance;
      }

      public static BoostItemInfo Deserialize(Stream stream, BoostItemInfo instance)
      {
        return ReadToEnd(stream, instance, ReadField);
      }

      public static BoostItemInfo DeserializeLengthDelimited(Stream stream, BoostItemInfo instance)
      {
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadToLimit(stream, limit, instance, ReadField);
      }

      public static BoostItemInfo DeserializeLength(Stream stream, int length, BoostItemInfo instance)
      {
        long limit = stream.Position + length;
        return ReadToLimit(stream, limit, instance, ReadField);
      }

      static void ReadField(Stream stream, int keyByte, BoostItemInfo instance)
      {
        switch (keyByte)
        {
          case 8:
            // Key byte 8 is field 1 and key byte 16 is field 2, both varints; all other keys are
            // skipped.
            instance.ItemId = (int)ProtocolParser.ReadUInt64(stream);
            return;
          case 16:
            instance.Num = (int)ProtocolParser.ReadUInt64(stream);
            return;
        }
        SkipUnknownField(stream, keyByte);
      }

      public static void Serialize(Stream stream, BoostItemInfo instance)
      {
        MemoryStream msField = ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
        stream.WriteByte(16);
        // Both fields are always written, so a default item still encodes as four bytes: two keys
        // and two zero values.
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
        ProtocolParser.Stack.Push(msField);
      }

      public static byte[] SerializeToBytes(BoostItemInfo instance)
      {
        using (MemoryStream ms = new MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      public static void SerializeLengthDelimited(Stream stream, BoostItemInfo instance)
      {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
    }
  }
}
