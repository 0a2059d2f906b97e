/*
 * Builds and parses a clan search request in protocol buffers wire format through the SilentOrbit
 * ProtocolParser. The request holds an optional keyword string and three enum filters for
 * frequency, place and member count. Each Deserialize variant first resets the three enums to
 * fixed defaults, then passes single-byte keys to ReadField, which decodes known fields and skips
 * the rest. Serialize always emits the three enums but writes the keyword only when set, and the
 * PBBase overrides wrap these methods with command number 51100.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBClanSearch : PBBase {

    public static PBClanSearch Deserialize(global::System.IO.Stream stream) {
      return Deserialize(stream, new PBClanSearch());
    }
    public static PBClanSearch DeserializeLengthDelimited(global::System.IO.Stream stream) {
      return DeserializeLengthDelimited(stream, new PBClanSearch());
    }
    /// <summary>
    /// The length counts bytes from the current position, and reading must end exactly there.
    /// </summary>
    public static PBClanSearch DeserializeLength(global::System.IO.Stream stream, int length) {
      return DeserializeLength(stream, length, new PBClanSearch());
    }
    public static PBClanSearch Deserialize(byte[] buffer) {
      return Deserialize(buffer, new PBClanSearch());
    }
    public static PBClanSearch Deserialize(byte[] buffer, PBClanSearch instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer)) {
        Deserialize(ms, instance);
      }
      return instance;
    }
    public static PBClanSearch Deserialize(global::System.IO.Stream stream, PBClanSearch instance) {
      // Resetting before every read gives absent enum fields a known value instead of a leftover
      // one. Keyword is not reset, so it keeps its previous value when field 1 is missing.
      ResetDefaults(instance);
      int keyByte;
      while ((keyByte = stream.ReadByte()) != -1) {
        ReadField(stream, keyByte, instance);
      }
      return instance;
    }
    public static PBClanSearch DeserializeLengthDelimited(global::System.IO.Stream stream, PBClanSearch instance) {
      ResetDefaults(instance);
      // The varint length prefix plus the position after it gives the absolute end passed to
      // ReadUntil.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      ReadUntil(stream, limit, instance);
      return instance;
    }
    public static PBClanSearch DeserializeLength(global::System.IO.Stream stream, int length, PBClanSearch instance) {
      ResetDefaults(instance);
      ReadUntil(stream, stream.Position + length, instance);
      return instance;
    }
    private static void ResetDefaults(PBClanSearch instance) {
      instance.frequency = PBClanSearch.Frequency.NOTHING;
      // A new instance holds 0 for place, which is not a Place member, so the reset gives it
      // HOKKAIDO (1) instead.
      instance.place = PBClanSearch.Place.HOKKAIDO;
      instance.member_num = PBClanSearch.MemberNum.LESS_THEN_5;
    }
    private static void ReadUntil(global::System.IO.Stream stream, long limit, PBClanSearch instance) {
      // Throws EndOfStreamException if the stream ends before the limit, and
      // ProtocolBufferException if a field overshoots it.
      while (stream.Position < limit) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        ReadField(stream, keyByte, instance);
      }
      if (stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }
    private static void ReadField(global::System.IO.Stream stream, int keyByte, PBClanSearch instance) {
      // Key 10 is field 1 as a length-delimited string; keys 16, 24 and 32 are fields 2 to 4 as
      // varints.
      switch (keyByte) {
        case 10:
          instance.Keyword = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          return;
        case 16:
          instance.frequency = (PBClanSearch.Frequency)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          return;
        case 24:
          // Enum numbers are cast without range checks, so a number outside Place is kept
          // unchanged.
          instance.place = (PBClanSearch.Place)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          return;
        case 32:
          instance.member_num = (PBClanSearch.MemberNum)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          return;
      }
      // Any other key, including multi-byte ones, is read fully and its value skipped. Field
      // number 0 is rejected because no valid field uses it.
      var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
    }
    public static void Serialize(global::System.IO.Stream stream, PBClanSearch instance) {
      global::System.IO.MemoryStream buffer = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // A null keyword is omitted; an empty one is still written as key 10 followed by a zero
      // length.
      if (instance.Keyword != null) {
        stream.WriteByte(10);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Keyword));
      }
      stream.WriteByte(16);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.frequency);
      // Every listed enum value fits in one varint byte, so TOKYO is written as byte 24 followed
      // by byte 13.
      stream.WriteByte(24);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.place);
      stream.WriteByte(32);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.member_num);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(buffer);
    }
    public static byte[] SerializeToBytes(PBClanSearch instance) {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBClanSearch instance) {
      // Built to an array first so that its length can be written as a varint ahead of the bytes.
      byte[] data = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

    private string _Keyword;
    private PBClanSearch.Frequency _frequency;
    private PBClanSearch.Place _place;
    private PBClanSearch.MemberNum _member_num;
    public string Keyword {
      get { return _Keyword; }
      set { _Keyword = value; }
    }

    public PBClanSearch.Frequency frequency {
      get { return _frequency; }
      set { _frequency = value; }
    }

    public PBClanSearch.Place place {
      get { return _place; }
      set { _place = value; }
    }

    public PBClanSearch.MemberNum member_num {
      get { return _member_num; }
      set { _member_num = value; }
    }

    public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }
    public override byte[] Serializer() {
      using (var ms = new global::System.IO.MemoryStream()) {
        Serialize(ms, this);
        // ToArray works after Close because a MemoryStream keeps its buffer when closed.
        ms.Close(); return ms.ToArray();
      }
    }
    /// <summary>
    /// Decodes into this object, resetting the enums first, and returns it.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) { return Deserialize(i_Buffer, this); }

    public enum Frequency {
      NOTHING = 0,
      ONE_TIME_IN_A_WEEK = 1,
      TWO_TIME_IN_A_WEEK = 2,
      OFTEN = 3,
      ALWAYS = 4,
      UNKNOWN = 5,
      NO_FREQUENCY = 99
    }
    
    public enum Place {
      HOKKAIDO = 1,
      AOMORI = 2,
      IWATE = 3,
      MIYAGI = 4,
      AKITA = 5,
      YAMAGATA = 6,
      FUKUSHIMA = 7,
      IBARAKI = 8,
      TOCHIGI = 9,
      GUMMA = 10,
      SAITAMA = 11,
      CHIBA = 12,
      TOKYO = 13,
      KANAGAWA = 14,
      NIIGATA = 15,
      TOYAMA = 16,
      ISHIKAWA = 17,
      FUKUI = 18,
      YAMANASHI = 19,
      NAGANO = 20,
      GIFU = 21,
      SHIZUOKA = 22,
      AICHI = 23,
      MIE = 24,
      SHIGA = 25,
      KYOTO = 26,
      OSAKA = 27,
      HYOGO = 28,
      NARA = 29,
      WAKAYAMA = 30,
      TOTTORI = 31,
      SHIMANE = 32,
      OKAYAMA = 33,
      HIROSHIMA = 34,
      YAMAGUCHI = 35,
      TOKUSHIMA = 36,
      KAGAWA = 37,
      EHIME = 38,
      KOCHI = 39,
      FUKUOKA = 40,
      SAGA = 41,
      NAGASAKI = 42,
      KUMAMOTO = 43,
      OITA = 44,
      MIYAZAKI = 45,
      KAGOSHIMA = 46,
      OKINAWA = 47,
      NO_PLACE = 99
    }
    
    public enum MemberNum {
      /// <summary>
      /// LESS_THEN_5 is 0, the default for an int-backed enum, so a fresh instance and
      /// ResetDefaults both give this value.
      /// </summary>
      LESS_THEN_5 = 0,
      LESS_THEN_10 = 1,
      LESS_THEN_15 = 2,
      LESS_THEN_20 = 3,
      NO_LIMIT = 4,
      NO_MEMBER_NUM = 99
    }

    public enum CommandNo {
      COMMAND_NO = 51100
    }
  }
}
