/*
 * Reads and writes protocol buffer encoding for two message classes: a received-item list response
 * (command 70001) and a history list message with no fields (command 70100). Both use the
 * SilentOrbit ProtocolParser helpers. Each class has Deserialize overloads that lead into three
 * loops: read to the end of the stream, read a varint length prefix and stop at that limit, or
 * stop after a length the caller gives. Serialize methods write one-byte tags and values in
 * field-number order. The PBBase overrides expose a command number and byte-array entry points.
 * The list response nests ReceiveItem records, reading each with
 * ReceiveItem.DeserializeLengthDelimited and writing each through a scratch MemoryStream borrowed
 * from ProtocolParser.Stack.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace Pb {

  #region Messages

  //
  // プレゼント受取リストレスポンス
  //
  [System.Serializable]
  public class PBReceiveItemBoxListResp : PBBase {

    #region 静的メソッド, 関数

    /// <summary>
    /// Creates a fresh instance and fills it by reading the stream to its end; the two-argument
    /// overload does the field matching.
    /// </summary>
    public static PBReceiveItemBoxListResp Deserialize(System.IO.Stream stream)
    {
      PBReceiveItemBoxListResp instance = new PBReceiveItemBoxListResp();
      PBReceiveItemBoxListResp.Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Expects a varint byte count before the message body; the stream must report Position, since
    /// the end limit is computed from it.
    /// </summary>
    public static PBReceiveItemBoxListResp DeserializeLengthDelimited(System.IO.Stream stream)
    {
      PBReceiveItemBoxListResp instance = new PBReceiveItemBoxListResp();
      PBReceiveItemBoxListResp.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// Reads exactly length bytes from the current position; the caller supplies the size instead
    /// of a prefix in the stream.
    /// </summary>
    public static PBReceiveItemBoxListResp DeserializeLength(System.IO.Stream stream, int length)
    {
      PBReceiveItemBoxListResp instance = new PBReceiveItemBoxListResp();
      PBReceiveItemBoxListResp.DeserializeLength(stream, length, instance);
      return instance;
    }
    
    /// <summary>
    /// Wraps buffer in a MemoryStream so the whole array is one message, ending when the bytes run
    /// out.
    /// </summary>
    public static PBReceiveItemBoxListResp Deserialize(byte[] buffer)
    {
      PBReceiveItemBoxListResp instance = new PBReceiveItemBoxListResp();
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        PBReceiveItemBoxListResp.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Fills the given instance rather than a new one: scalar fields are overwritten, but items are
    /// appended to an existing ReceiveItemList, so a reused instance keeps its earlier items in
    /// front of the new ones.
    /// </summary>
    public static PBReceiveItemBoxListResp Deserialize(byte[] buffer, PBReceiveItemBoxListResp instance)
    {
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        PBReceiveItemBoxListResp.Deserialize(ms, instance);
      return instance;
    }

    public static PBReceiveItemBoxListResp Deserialize(System.IO.Stream stream, PBReceiveItemBoxListResp instance)
    {
      // A null list is replaced with an empty one, so after any read ReceiveItemList is non-null
      // even when the data carries no field 2.
      if(instance.ReceiveItemList == null)
        instance.ReceiveItemList = new System.Collections.Generic.List<PBReceiveItemBoxListResp.ReceiveItem>();
      while (true)
      {
        // Each key byte is a protobuf tag, the field number shifted left by three plus the wire
        // type: 8 is field 1 varint, 18 is field 2 length-delimited, 24 is field 3 varint.
        // ReadByte returning -1 means the stream ended, which here is the normal end of the
        // message.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 8:
            {
              // The varint is read as ulong, narrowed to int, then cast to Status; SUCCESS,
              // ITEM_NOT_FOUND and FAILURE are 0, 1 and 2, and any other number is kept as an
              // undefined Status value rather than rejected.
              instance.status = (PBReceiveItemBoxListResp.Status)(int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
          case 18:
            {
              // Each field-2 occurrence is one nested item with its own length prefix, so repeated
              // tags accumulate in the order they appear.
              instance.ReceiveItemList.Add(PBReceiveItemBoxListResp.ReceiveItem.DeserializeLengthDelimited(stream));
              continue;
            }
          case 24:
            {
              // Narrowing from ulong reverses the sign extension done by Serialize: -1 travels as
              // 18446744073709551615 and, in the default unchecked context, comes back as -1.
              instance.TotalItemNum = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
          default:
            {
              // Tags not matched above go through ReadKey, which can read further varint bytes of
              // the key. This covers known fields sent with another wire type and field numbers
              // too large for one byte. SkipKey then discards the value according to its wire
              // type, so later fields still line up.
              SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
              uint field = key.Field;
              // Field number 0 is not valid in protobuf, so it signals a misaligned or corrupt
              // stream.
              if(field == 0)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
            }
        }
      }
      return instance;
    }

    public static PBReceiveItemBoxListResp DeserializeLengthDelimited(System.IO.Stream stream, PBReceiveItemBoxListResp instance)
    {
      if(instance.ReceiveItemList == null)
        instance.ReceiveItemList = new System.Collections.Generic.List<PBReceiveItemBoxListResp.ReceiveItem>();
      // Worked example: a prefix of 5, read when Position is then 10, gives limit 15, and the loop
      // stops once exactly five body bytes are consumed. The sum is held in a long so large
      // positions do not overflow.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Landing exactly on the limit ends the message. Going past it means a value ran over the
        // declared size, and that is reported instead of reading on into whatever follows.
        if(stream.Position >= limit){
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Unlike the unbounded overload, running out of data before the limit is an error, because
        // the prefix promised more bytes.
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            {
              instance.status = (PBReceiveItemBoxListResp.Status)(int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
          case 18:
            {
              instance.ReceiveItemList.Add(PBReceiveItemBoxListResp.ReceiveItem.DeserializeLengthDelimited(stream));
              continue;
            }
          case 24:
            {
              instance.TotalItemNum = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
          default:
            {
              SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
              uint field = key.Field;
              if(field == 0)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
            }
        }
      }
      return instance;
    }

    public static PBReceiveItemBoxListResp DeserializeLength(System.IO.Stream stream, int length, PBReceiveItemBoxListResp instance)
    {
      if(instance.ReceiveItemList == null)
        instance.ReceiveItemList = new System.Collections.Generic.List<PBReceiveItemBoxListResp.ReceiveItem>();
      // Same bounded loop as the length-prefixed overload, but the byte count comes from the
      // caller rather than from the stream.
      long limit = stream.Position + length;
      while (true)
      {
        if(stream.Position >= limit){
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            {
              instance.status = (PBReceiveItemBoxListResp.Status)(int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
          case 18:
            {
              instance.ReceiveItemList.Add(PBReceiveItemBoxListResp.ReceiveItem.DeserializeLengthDelimited(stream));
              continue;
            }
          case 24:
            {
              instance.TotalItemNum = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            }
          default:
            {
              SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
              uint field = key.Field;
              if(field == 0)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
            }
        }
      }
      return instance;
    }


    /// <summary>
    /// Writes fields in number order. status and TotalItemNum are always written, even at 0, while
    /// a null ReceiveItemList writes no field-2 entries and reads back as an empty list.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, PBReceiveItemBoxListResp instance)
    {
      // The scratch MemoryStream is taken from the pool in ProtocolParser.Stack and pushed back at
      // the end, so each nested item can be measured before its length prefix is written.
      System.IO.MemoryStream msReceiveItemList = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      // Enum and int values are cast to ulong, so a negative value is sign extended and written as
      // a ten-byte varint.
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.status);
      if (instance.ReceiveItemList != null)
      {
        foreach (PBReceiveItemBoxListResp.ReceiveItem i in instance.ReceiveItemList)
        {
          stream.WriteByte(18);
          // Resetting the length reuses the same buffer for every item; without it each item's
          // body would carry the bytes of the items before it.
          msReceiveItemList.SetLength(0);
          PBReceiveItemBoxListResp.ReceiveItem.Serialize(msReceiveItemList, i);
          // GetBuffer returns the underlying array, which can be longer than the data, so only
          // Length bytes are copied after the length prefix.
          System.Byte[] buffer_ReceiveItemList = msReceiveItemList.GetBuffer();
          uint len_ReceiveItemList = (uint) msReceiveItemList.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, len_ReceiveItemList);
          stream.Write(buffer_ReceiveItemList, 0, (int) len_ReceiveItemList);
        }
      }
      stream.WriteByte(24);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.TotalItemNum);
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msReceiveItemList);
    }

    /// <summary>
    /// ToArray returns a copy of just the written bytes, without unused buffer capacity.
    /// </summary>
    public static byte[] SerializeToBytes(PBReceiveItemBoxListResp instance)
    {
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
      {
        PBReceiveItemBoxListResp.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Serializes to a byte array first because the varint length prefix must be known before the
    /// body is written; the result is the form DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBReceiveItemBoxListResp instance)
    {
      byte [] buffer = PBReceiveItemBoxListResp.SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion

    #region プロパティ
    //field id=1, Required
    public PBReceiveItemBoxListResp.Status status { get; set; }

    //field id=2
    public System.Collections.Generic.List<PBReceiveItemBoxListResp.ReceiveItem> ReceiveItemList { get; set; }

    //field id=3
    public int TotalItemNum { get; set; }

    #endregion

    #region interface - PBBase

    /// <summary>
    /// Reports 70001, the value of CommandNo.COMMAND_NO, as an unsigned number.
    /// </summary>
    public override uint CmdNo
    {
      get { return (uint) CommandNo.COMMAND_NO; }
    }

    /// <summary>
    /// MemoryStream.ToArray still works after Close, so the bytes can be returned after the stream
    /// is closed.
    /// </summary>
    public override byte[] Serializer()
    {
      using(System.IO.MemoryStream stream = new System.IO.MemoryStream())
      {
        Serialize(stream, this);
        stream.Close();
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Reads into this object through the byte-array overload and returns this. Calling it again on
    /// the same object therefore appends more items to ReceiveItemList.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return PBReceiveItemBoxListResp.Deserialize(i_Buffer, this);
    }

    /// <summary>
    /// Builds a line with status and total, then one line per item after a newline.
    /// </summary>
    public override string GetDesc()
    {
      System.Text.StringBuilder resultBuilder = new System.Text.StringBuilder();

      resultBuilder.Append("Status: " + this.status);
      resultBuilder.Append(" TotalItemNum: " + this.TotalItemNum);

      if (this.ReceiveItemList.HasContents())
      {
        resultBuilder.Append("\n");
        foreach (PBReceiveItemBoxListResp.ReceiveItem it in this.ReceiveItemList)
        {
          // DistributionDate is treated as DateTime ticks in UTC: 0 gives DateTime.MinValue and
          // prints n/a. The DateTime constructor throws for values outside its tick range,
          // negatives included.
          System.DateTime createdAtUTC = new System.DateTime(it.DistributionDate, System.DateTimeKind.Utc);
          string createdAtStr = createdAtUTC == System.DateTime.MinValue ? "n/a" : createdAtUTC.ToLocalTime().ToString();
          
          // A negative ExpireDate is shown as this fixed label. A value of 0 or more is converted
          // as UTC ticks and printed in local time, so 0 prints the minimum date rather than the
          // label.
          string expireDateStr = "無期限";
          if (it.ExpireDate >= 0)
          {
            System.DateTime expireDate = new System.DateTime(it.ExpireDate, System.DateTimeKind.Utc);
            expireDateStr = expireDate.ToLocalTime().ToString();
          }

          resultBuilder.Append("ID: " + it.Id)
                                 .Append(" Name: " + it.Name)
                                 .Append(" Desc: " + it.Description)
                                 .Append(" ItemID: " + it.MasterId + PBStrBase.GetHex(it.MasterId))
                                 .Append(" Type: " + it.ItemType)
                                 .Append(" Num: " + it.Num)
                                 .Append(" DistDate: " + createdAtStr)
                                 .Append(" ExpDate: " + expireDateStr)
                                 .Append("\n");
        }
      }

      return resultBuilder.ToString();
    }

    #endregion

    #region 列挙型

    //
    // ステータス
    //
    public enum Status
    {
      // 成功
      SUCCESS,

      //エラー：アイテムが存在しない
      ITEM_NOT_FOUND,

      // その他の失敗
      FAILURE
    }


    //
    // コマンドNo
    //
    public enum CommandNo
    {
      COMMAND_NO = 70001 // コマンドの識別番号
    }

    #endregion

    #region メンバークラス

    /// <summary>
    /// One entry in the list: seven fields that Serialize always writes, plus MasterId as field 8,
    /// all using the same one-byte tag layout as the outer message.
    /// </summary>
    [System.Serializable]
    public class ReceiveItem
    {

      #region 静的メソッド, 関数
      public static ReceiveItem Deserialize(System.IO.Stream stream)
      {
        ReceiveItem instance = new ReceiveItem();
        ReceiveItem.Deserialize(stream, instance);
        return instance;
      }
  
      /// <summary>
      /// Reads the nested form written by the outer Serialize: a varint length, then the item body.
      /// </summary>
      public static ReceiveItem DeserializeLengthDelimited(System.IO.Stream stream)
      {
        ReceiveItem instance = new ReceiveItem();
        ReceiveItem.DeserializeLengthDelimited(stream, instance);
        return instance;
      }
  
      public static ReceiveItem DeserializeLength(System.IO.Stream stream, int length)
      {
        ReceiveItem instance = new ReceiveItem();
        ReceiveItem.DeserializeLength(stream, length, instance);
        return instance;
      }
      
      public static ReceiveItem Deserialize(byte[] buffer)
      {
        ReceiveItem instance = new ReceiveItem();
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
          ReceiveItem.Deserialize(ms, instance);
        return instance;
      }
  
      public static ReceiveItem Deserialize(byte[] buffer, ReceiveItem instance)
      {
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
          ReceiveItem.Deserialize(ms, instance);
        return instance;
      }
  
      /// <summary>
      /// Reads tags until the stream ends. Fields absent from the data keep their current values,
      /// so required fields are not checked on read, and a missing Name or Description stays null
      /// on a new instance.
      /// </summary>
      public static ReceiveItem Deserialize(System.IO.Stream stream, ReceiveItem instance)
      {
        while (true)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          switch (keyByte)
          {
            // Tags 8 through 64 cover fields 1 through 8; 18 and 42 are the two length-delimited
            // UTF-8 strings, and the rest are varints.
            case 8:
              {
                instance.Id = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 18:
              {
                instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                continue;
              }
            case 24:
              {
                instance.ItemType = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 32:
              {
                instance.Num = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 42:
              {
                instance.Description = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                continue;
              }
            case 48:
              {
                instance.DistributionDate = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 56:
              {
                // A negative ExpireDate, written as a ten-byte varint, reads back unchanged
                // through the long cast. The negative value that GetDesc tests therefore survives
                // the round trip.
                instance.ExpireDate = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 64:
              {
                instance.MasterId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            default:
              {
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                uint field = key.Field;
                if(field == 0)
                  throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
              }
          }
        }
        return instance;
      }
  
      public static ReceiveItem DeserializeLengthDelimited(System.IO.Stream stream, ReceiveItem instance)
      {
        // Nested items arrive here from the outer message's field 2; the limit keeps this loop
        // from consuming the outer message's following fields.
        long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true)
        {
          if(stream.Position >= limit){
            if (stream.Position == limit)
              break;
            else
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          switch (keyByte)
          {
            case 8:
              {
                instance.Id = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 18:
              {
                instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                continue;
              }
            case 24:
              {
                instance.ItemType = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 32:
              {
                instance.Num = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 42:
              {
                instance.Description = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                continue;
              }
            case 48:
              {
                instance.DistributionDate = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 56:
              {
                instance.ExpireDate = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 64:
              {
                instance.MasterId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            default:
              {
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                uint field = key.Field;
                if(field == 0)
                  throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
              }
          }
        }
        return instance;
      }
  
      /// <summary>
      /// Same field handling, bounded by a caller-given byte count instead of a prefix.
      /// </summary>
      public static ReceiveItem DeserializeLength(System.IO.Stream stream, int length, ReceiveItem instance)
      {
        long limit = stream.Position + length;
        while (true)
        {
          if(stream.Position >= limit){
            if (stream.Position == limit)
              break;
            else
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          switch (keyByte)
          {
            case 8:
              {
                instance.Id = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 18:
              {
                instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                continue;
              }
            case 24:
              {
                instance.ItemType = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 32:
              {
                instance.Num = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 42:
              {
                instance.Description = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                continue;
              }
            case 48:
              {
                instance.DistributionDate = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 56:
              {
                instance.ExpireDate = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            case 64:
              {
                instance.MasterId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                continue;
              }
            default:
              {
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                uint field = key.Field;
                if(field == 0)
                  throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
              }
          }
        }
        return instance;
      }

      /// <summary>
      /// Writes all eight fields in tag order. Name and Description are checked for null only when
      /// reached, so by the time either throws, the earlier fields are already in stream.
      /// </summary>
      public static void Serialize(System.IO.Stream stream, ReceiveItem instance)
      {
        System.IO.MemoryStream msName = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Id);
        if (instance.Name == null)
          throw new System.ArgumentNullException("Name", "Required by proto specification.");
        stream.WriteByte(18);
        // WriteBytes writes a varint length and then the UTF-8 bytes, which is the form ReadString
        // reads back.
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
        stream.WriteByte(24);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.ItemType);
        stream.WriteByte(32);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Num);
        if (instance.Description == null)
          throw new System.ArgumentNullException("Description", "Required by proto specification.");
        stream.WriteByte(42);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Description));
        stream.WriteByte(48);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.DistributionDate);
        stream.WriteByte(56);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.ExpireDate);
        stream.WriteByte(64);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.MasterId);
        SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msName);
      }
      
      public static byte[] SerializeToBytes(ReceiveItem instance)
      {
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
        {
          ReceiveItem.Serialize(ms, instance);
          return ms.ToArray();
        }
      }
  
      /// <summary>
      /// Produces the same length-prefixed form that the outer Serialize builds inline with its
      /// scratch stream.
      /// </summary>
      public static void SerializeLengthDelimited(System.IO.Stream stream, ReceiveItem instance)
      {
        byte [] buffer = ReceiveItem.SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }
      #endregion
      #region members

      //field id=1, Required
      public long Id { get; set; }

      //field id=2, Required
      public string Name { get; set; }

      //field id=3, Required
      public int ItemType { get; set; }

      //field id=4, Required
      public int Num { get; set; }

      //field id=5, Required
      public string Description { get; set; }

      //field id=6, Required
      public long DistributionDate { get; set; }

      //field id=7, Required
      public long ExpireDate { get; set; }

      //field id=8
      public int MasterId { get; set; }

      #endregion
    }
    #endregion
  }

  /// <summary>
  /// Message with no fields that carries command 70100. Reading accepts any well-formed field
  /// layout and discards it, and writing produces no bytes.
  /// </summary>
  [System.Serializable]
  public class PBReceiveItemHistoryList : PBBase {

    #region 静的メソッド, 関数

    public static PBReceiveItemHistoryList Deserialize(System.IO.Stream stream)
    {
      PBReceiveItemHistoryList instance = new PBReceiveItemHistoryList();
      PBReceiveItemHistoryList.Deserialize(stream, instance);
      return instance;
    }

    public static PBReceiveItemHistoryList DeserializeLengthDelimited(System.IO.Stream stream)
    {
      PBReceiveItemHistoryList instance = new PBReceiveItemHistoryList();
      PBReceiveItemHistoryList.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBReceiveItemHistoryList DeserializeLength(System.IO.Stream stream, int length)
    {
      PBReceiveItemHistoryList instance = new PBReceiveItemHistoryList();
      PBReceiveItemHistoryList.DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PBReceiveItemHistoryList Deserialize(byte[] buffer)
    {
      PBReceiveItemHistoryList instance = new PBReceiveItemHistoryList();
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        PBReceiveItemHistoryList.Deserialize(ms, instance);
      return instance;
    }

    public static PBReceiveItemHistoryList Deserialize(byte[] buffer, PBReceiveItemHistoryList instance)
    {
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        PBReceiveItemHistoryList.Deserialize(ms, instance);
      return instance;
    }

    public static PBReceiveItemHistoryList Deserialize(System.IO.Stream stream, PBReceiveItemHistoryList instance)
    {
      // With no known fields, every tag goes through ReadKey and SkipKey, so the content is
      // checked only as far as tag structure and field number 0.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
        uint field = key.Field;
        if(field == 0)
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBReceiveItemHistoryList DeserializeLengthDelimited(System.IO.Stream stream, PBReceiveItemHistoryList instance)
    {
      // Same prefix-plus-position limit as the list response; a body of length 0 ends the loop at
      // once.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if(stream.Position >= limit){
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
        uint field = key.Field;
        if(field == 0)
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static PBReceiveItemHistoryList DeserializeLength(System.IO.Stream stream, int length, PBReceiveItemHistoryList instance)
    {
      long limit = stream.Position + length;
      while (true)
      {
        if(stream.Position >= limit){
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
        uint field = key.Field;
        if(field == 0)
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }


    /// <summary>
    /// Writes nothing to stream, so SerializeToBytes yields an empty array and
    /// SerializeLengthDelimited writes a single 0 length byte.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, PBReceiveItemHistoryList instance)
    {
      System.IO.MemoryStream msStatus = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msStatus);
    }

    public static byte[] SerializeToBytes(PBReceiveItemHistoryList instance)
    {
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
      {
        PBReceiveItemHistoryList.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(System.IO.Stream stream, PBReceiveItemHistoryList instance)
    {
      byte [] buffer = PBReceiveItemHistoryList.SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    #endregion


    #region interface - PBBase

    /// <summary>
    /// Reports 70100, the value of this class's CommandNo.COMMAND_NO.
    /// </summary>
    public override uint CmdNo
    {
      get { return (uint) CommandNo.COMMAND_NO; }
    }

    public override byte[] Serializer()
    {
      using(System.IO.MemoryStream stream = new System.IO.MemoryStream())
      {
        Serialize(stream, this);
        stream.Close();
        return stream.ToArray();
      }
    }

    /// <summary>
    /// Reading into this object leaves it unchanged, since it has no fields; the buffer is only
    /// walked, and this is returned.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return PBReceiveItemHistoryList.Deserialize(i_Buffer, this);
    }
    #endregion

    #region 列挙型

    //
    // コマンドNo
    //
    public enum CommandNo
    {
      COMMAND_NO = 70100 // コマンドの識別番号
    }

    #endregion
  }

  #endregion

}

#endregion Designer generated code
