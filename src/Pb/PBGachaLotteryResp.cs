/*
 * Maps a gacha draw response to and from the protocol buffer wire format using SilentOrbit's
 * ProtocolParser: a varint status (field 1) plus any number of GachaResult messages (field 2),
 * each holding five varint fields. Reading dispatches on the first byte of each key and skips
 * unknown fields. Writing has two forms. The outer message runs each result through a pooled
 * scratch MemoryStream taken from ProtocolParser.Stack, then emits its length prefix and bytes.
 * The PBBase overrides (CmdNo, Serializer, Deserializer, GetDesc) wrap these static helpers for
 * callers that hold the message as a PBBase.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;
namespace Pb {
  #region Messages
  /// <summary>
  /// ガチャ抽選結果レスポンス
  /// </summary>
  [global::System.Serializable]
  public class PBGachaLotteryResp : PBBase {

    /// <summary>
    /// Defaults to 0, which is none of the named Status values, so a payload without field 1 leaves
    /// status at 0.
    /// </summary>
    private PBGachaLotteryResp.Status _status = default(PBGachaLotteryResp.Status);
    public PBGachaLotteryResp.Status status {
      get { return _status; }
      set { _status = value; }
    }

    /// <summary>
    /// Stays null until a Deserialize overload creates it or a caller assigns it; Serialize skips
    /// the loop when it is null.
    /// </summary>
    private scg::List<PBGachaLotteryResp.GachaResult> _GachaResults;
    public scg::List<PBGachaLotteryResp.GachaResult> GachaResults {
      get { return _GachaResults; }
      set { _GachaResults = value; }
    }

    /// <summary>抽選結果</summary>
    [global::System.Serializable]
    public class GachaResult {

      /// <summary>
      /// Field numbers on the wire are Rarity 1, ItemType 2, ItemId 3, Num 4 and IsNew 5, all sent
      /// as varints.
      /// </summary>
      private int _Rarity = default(int);
      public int Rarity {
        get { return _Rarity; }
        set { _Rarity = value; }
      }

      /// <summary>アイテムタイプ</summary>
      private int _ItemType = default(int);
      public int ItemType {
        get { return _ItemType; }
        set { _ItemType = value; }
      }

      /// <summary>アイテムID</summary>
      private int _ItemId = default(int);
      public int ItemId {
        get { return _ItemId; }
        set { _ItemId = value; }
      }

      /// <summary>アイテム数</summary>
      private int _Num = default(int);
      public int Num {
        get { return _Num; }
        set { _Num = value; }
      }

      /// <summary>新規か？</summary>
      private bool _IsNew = default(bool);
      public bool IsNew {
        get { return _IsNew; }
        set { _IsNew = value; }
      }

      /// <summary>
      /// Reads until the stream ends, so it only suits a stream holding exactly one GachaResult.
      /// Results nested in the outer message go through DeserializeLengthDelimited instead.
      /// </summary>
      public static PBGachaLotteryResp.GachaResult Deserialize(global::System.IO.Stream stream)
      {
          PBGachaLotteryResp.GachaResult instance = new PBGachaLotteryResp.GachaResult();
          PBGachaLotteryResp.GachaResult.Deserialize(stream, instance);
          return instance;
      }

      public static PBGachaLotteryResp.GachaResult DeserializeLengthDelimited(global::System.IO.Stream stream)
      {
          PBGachaLotteryResp.GachaResult instance = new PBGachaLotteryResp.GachaResult();
          PBGachaLotteryResp.GachaResult.DeserializeLengthDelimited(stream, instance);
          return instance;
      }

      public static PBGachaLotteryResp.GachaResult DeserializeLength(global::System.IO.Stream stream, int length)
      {
          PBGachaLotteryResp.GachaResult instance = new PBGachaLotteryResp.GachaResult();
          PBGachaLotteryResp.GachaResult.DeserializeLength(stream, length, instance);
          return instance;
      }

      /// <summary>
      /// Wraps the buffer in a MemoryStream, so the whole array is taken as one GachaResult.
      /// </summary>
      public static PBGachaLotteryResp.GachaResult Deserialize(byte[] buffer)
      {
          PBGachaLotteryResp.GachaResult instance = new PBGachaLotteryResp.GachaResult();
          using (var ms = new global::System.IO.MemoryStream(buffer))
              PBGachaLotteryResp.GachaResult.Deserialize(ms, instance);
          return instance;
      }

      public static PBGachaLotteryResp.GachaResult Deserialize(byte[] buffer, PBGachaLotteryResp.GachaResult instance)
      {
          using (var ms = new global::System.IO.MemoryStream(buffer))
              PBGachaLotteryResp.GachaResult.Deserialize(ms, instance);
          return instance;
      }

      /// <summary>
      /// Each key byte is (field number &lt;&lt; 3) | wire type, so 8, 16, 24, 32 and 40 are fields
      /// 1 to 5 with wire type 0 (varint); for example 40 = 5 &lt;&lt; 3 | 0. A -1 from ReadByte is
      /// the normal end of the message. A repeated field simply overwrites the earlier value.
      /// </summary>
      public static PBGachaLotteryResp.GachaResult Deserialize(global::System.IO.Stream stream, PBGachaLotteryResp.GachaResult instance)
      {
          while (true)
          {
              int keyByte = stream.ReadByte();
              if (keyByte == -1)
                  break;
              switch (keyByte)
              {
                  case 8:
                      // ReadUInt64 returns the full varint, and the int cast keeps only its low 32
                      // bits.
                      instance.Rarity = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 16:
                      instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 24:
                      instance.ItemId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 32:
                      instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                  case 40:
                      instance.IsNew = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                      continue;
                  default:
                      // Keys that are not single bytes for fields 1 to 5 land here. ReadKey
                      // finishes decoding the key from this first byte, and SkipKey then skips the
                      // value according to its wire type, so unknown fields are tolerated. Field
                      // number 0 is not valid in protocol buffers and is rejected.
                      global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                      uint field = key.Field;
                      if (field == 0U)
                          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                      continue;
              }
          }
          return instance;
      }

      /// <summary>
      /// Reads a varint byte count first and parses only that many bytes after it. Stream.Position
      /// is read, so the stream must support it. Example: a prefix of 10 read with the position
      /// then at 3 bounds parsing to positions 3 to 13.
      /// </summary>
      public static PBGachaLotteryResp.GachaResult DeserializeLengthDelimited(global::System.IO.Stream stream, PBGachaLotteryResp.GachaResult instance)
      {
          long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
          long position = stream.Position;
          while (true)
          {
              if (stream.Position < position + length)
              {
                  int keyByte = stream.ReadByte();
                  // Inside a length-bounded message, running out of bytes means the promised bytes
                  // are missing, so this is an error rather than a normal end.
                  if (keyByte == -1)
                      throw new global::System.IO.EndOfStreamException();
                  switch (keyByte)
                  {
                      case 8:
                          instance.Rarity = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      case 16:
                          instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      case 24:
                          instance.ItemId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      case 32:
                          instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      case 40:
                          instance.IsNew = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                          continue;
                      default:
                          global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                          uint field = key.Field;
                          if (field == 0U)
                              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                          global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                          continue;
                  }
              }
              else
                  break;
          }
          // A field whose value runs past the bound leaves Position beyond position + length; that
          // case throws instead of returning a partially read result.
          if (stream.Position == position + length)
              return instance;
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      }

      /// <summary>
      /// Works like DeserializeLengthDelimited, except the caller supplies the byte count and no
      /// prefix is read from the stream.
      /// </summary>
      public static PBGachaLotteryResp.GachaResult DeserializeLength(global::System.IO.Stream stream, int length, PBGachaLotteryResp.GachaResult instance)
      {
          long position = stream.Position;
          while (true)
          {
              if (stream.Position < position + length)
              {
                  int keyByte = stream.ReadByte();
                  if (keyByte == -1)
                      throw new global::System.IO.EndOfStreamException();
                  switch (keyByte)
                  {
                      case 8:
                          instance.Rarity = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      case 16:
                          instance.ItemType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      case 24:
                          instance.ItemId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      case 32:
                          instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                      case 40:
                          instance.IsNew = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                          continue;
                      default:
                          global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                          uint field = key.Field;
                          if (field == 0U)
                              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                          global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                          continue;
                  }
              }
              else
                  break;
          }
          if (stream.Position == position + length)
              return instance;
          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      }

      /// <summary>
      /// Writes all five fields on every call, including zeros and false, each as its one-byte key
      /// followed by a varint. Example: Rarity 3 becomes the bytes 08 03.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, PBGachaLotteryResp.GachaResult instance)
      {
          var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
          stream.WriteByte(8);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Rarity);
          stream.WriteByte(16);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemType);
          stream.WriteByte(24);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
          stream.WriteByte(32);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
          stream.WriteByte(40);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsNew);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
      }

      public static byte[] SerializeToBytes(PBGachaLotteryResp.GachaResult instance)
      {
          using (var ms = new global::System.IO.MemoryStream())
          {
              PBGachaLotteryResp.GachaResult.Serialize(ms, instance);
              return ms.ToArray();
          }
      }

      /// <summary>
      /// Serializes to a temporary array so the varint length can be written first. Example: a
      /// 10-byte result is written as 0A followed by the 10 bytes.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBGachaLotteryResp.GachaResult instance)
      {
          byte[] Data = SerializeToBytes(instance);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)Data.Length);
          stream.Write(Data, 0, Data.Length);
      }

    }
    /// <summary>
    /// The value CmdNo returns.
    /// </summary>
    public enum CommandNo
    {
      /// <summary>
      /// CmdNo returns this value as a uint.
      /// </summary>
      COMMAND_NO = 130111,
    }
      
    /// <summary>処理結果</summary>
    public enum Status {
      /// <summary>
      /// A payload without a status field leaves 0, which has no name here.
      /// </summary>
      SUCCESS = 1,
      ERROR_GACHA_MACHINE_NOT_FOUND = 2,
      ERROR_NOT_ENOUGH_PRICE = 3,
      ERROR_GACHA_MACHINE_SETTING = 4,
      FAILURE = 5,
    }

    public static PBGachaLotteryResp Deserialize(global::System.IO.Stream stream)
    {
        PBGachaLotteryResp instance = new PBGachaLotteryResp();
        PBGachaLotteryResp.Deserialize(stream, instance);
        return instance;
    }

    public static PBGachaLotteryResp DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
        PBGachaLotteryResp instance = new PBGachaLotteryResp();
        PBGachaLotteryResp.DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    public static PBGachaLotteryResp DeserializeLength(global::System.IO.Stream stream, int length)
    {
        PBGachaLotteryResp instance = new PBGachaLotteryResp();
        PBGachaLotteryResp.DeserializeLength(stream, length, instance);
        return instance;
    }

    public static PBGachaLotteryResp Deserialize(byte[] buffer)
    {
        PBGachaLotteryResp instance = new PBGachaLotteryResp();
        using (var ms = new global::System.IO.MemoryStream(buffer))
            PBGachaLotteryResp.Deserialize(ms, instance);
        return instance;
    }

    public static PBGachaLotteryResp Deserialize(byte[] buffer, PBGachaLotteryResp instance)
    {
        using (var ms = new global::System.IO.MemoryStream(buffer))
            PBGachaLotteryResp.Deserialize(ms, instance);
        return instance;
    }

    /// <summary>
    /// Creates GachaResults only when it is null and otherwise appends to it. Deserializing into an
    /// instance that already holds results therefore keeps the old results and adds the new ones
    /// after them.
    /// </summary>
    public static PBGachaLotteryResp Deserialize(global::System.IO.Stream stream, PBGachaLotteryResp instance)
    {
        if (instance.GachaResults == null)
            instance.GachaResults = new scg::List<PBGachaLotteryResp.GachaResult>();
        while (true)
        {
            int keyByte = stream.ReadByte();
            if (keyByte == -1)
                break;
            switch (keyByte)
            {
                case 8:
                    // The varint is cast straight to Status without a range check, so a value such
                    // as 9 is kept as an unnamed enum value.
                    instance.status = (PBGachaLotteryResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                    continue;
                case 18:
                    // Key 18 is field 2 with wire type 2 (length-delimited): 2 << 3 | 2. Each
                    // nested result reads its own length prefix, and the parse advances past
                    // exactly those bytes.
                    instance.GachaResults.Add(PBGachaLotteryResp.GachaResult.DeserializeLengthDelimited(stream));
                    continue;
                default:
                    global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0U)
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                    continue;
            }
        }
        return instance;
    }

    /// <summary>
    /// This version reads a varint byte count first and stops parsing at that bound, so it can read
    /// one message out of a longer stream.
    /// </summary>
    public static PBGachaLotteryResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBGachaLotteryResp instance)
    {
        if (instance.GachaResults == null)
            instance.GachaResults = new scg::List<PBGachaLotteryResp.GachaResult>();
        long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        long position = stream.Position;
        while (true)
        {
            if (stream.Position < position + length)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.status = (PBGachaLotteryResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.GachaResults.Add(PBGachaLotteryResp.GachaResult.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0U)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            else
                break;
        }
        // Equality is required: if a nested result or skipped value ran past the bound, this
        // throws.
        if (stream.Position == position + length)
            return instance;
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }

    /// <summary>
    /// The caller passes the byte count, and no prefix is read from the stream.
    /// </summary>
    public static PBGachaLotteryResp DeserializeLength(global::System.IO.Stream stream, int length, PBGachaLotteryResp instance)
    {
        if (instance.GachaResults == null)
            instance.GachaResults = new scg::List<PBGachaLotteryResp.GachaResult>();
        long position = stream.Position;
        while (true)
        {
            if (stream.Position < position + length)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.status = (PBGachaLotteryResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.GachaResults.Add(PBGachaLotteryResp.GachaResult.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0U)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            else
                break;
        }
        if (stream.Position == position + length)
            return instance;
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    }

    /// <summary>
    /// The popped MemoryStream is a shared scratch buffer. It is pushed back at the end, so each
    /// call borrows it only for its own duration.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, PBGachaLotteryResp instance)
    {
        var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        // The status is always written, even when it is 0.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
        if (instance.GachaResults != null)
            foreach (PBGachaLotteryResp.GachaResult gachaResult in instance.GachaResults)
            {
                stream.WriteByte(18);
                // Clears the scratch stream so each result's length covers only its own bytes.
                ms.SetLength(0);
                PBGachaLotteryResp.GachaResult.Serialize(ms, gachaResult);
                uint Length = (uint)ms.Length;
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Length);
                // GetBuffer can return an array longer than the data written, so the count passed
                // is the measured Length, not the array size.
                stream.Write(ms.GetBuffer(), 0, (int)Length);
            }
        // Returns the scratch stream to ProtocolParser.Stack for later serializations.
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
    }
    
    public static byte[] SerializeToBytes(PBGachaLotteryResp instance)
    {
        using (var ms = new global::System.IO.MemoryStream())
        {
            PBGachaLotteryResp.Serialize(ms, instance);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Produces the same bytes as SerializeToBytes, preceded by their count as a varint.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBGachaLotteryResp instance)
    {
        byte[] Data = SerializeToBytes(instance);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)Data.Length);
        stream.Write(Data, 0, Data.Length);
    }

    #region implements

    /// <summary>PBGachaLotteryResp CommandNo</summary>
    public override uint CmdNo {
      // Callers reach the message number through this PBBase override without naming the nested
      // enum.
      get {
        return (uint)CommandNo.COMMAND_NO;
      }
    }

    /// <summary>
    /// 序列化
    /// </summary>
    /// <returns>序列化</returns>
        public override byte[] Serializer()
    {
        // MemoryStream.ToArray still returns the written bytes after Close, so closing before the
        // copy does not lose the data.
        using (var ms = new global::System.IO.MemoryStream())
        {
            PBGachaLotteryResp.Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
        }
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="i_Buffer">数据</param>
    /// <returns>反序列化</returns>
    public override object  Deserializer(byte[] i_Buffer)
    {
        // Parses into this same object rather than a new one, so results already held by it are
        // kept and the new ones are appended.
        return Deserialize(i_Buffer, this);
    }
    /// <summary>
    /// 获取描述
    /// </summary>
    /// <returns>描述</returns>
    public override string GetDesc()
    {
        // Builds a readable dump that starts with the status name.
        System.Text.StringBuilder sb = new System.Text.StringBuilder ();
          sb.Append ("Status: " + status);
          // When the list has entries, each result gets its own line with rarity, item type, item
          // id and count. IsNew is not printed.
          if (GachaResults.HasContents ()) {
            sb.Append ("\n");
            foreach (var result in GachaResults) {
              sb.Append ("Rarity: " + result.Rarity)
                .Append (" ItemType: " + result.ItemType)
                .Append (" ItemID: " + result.ItemId)
                .Append (" Num: " + result.Num).Append ("\n");
            }
          }
          return sb.ToString ();
    }
    #endregion
  }
  
  #endregion
  
}

#pragma warning restore 1591, 0612, 3021
#endregion
