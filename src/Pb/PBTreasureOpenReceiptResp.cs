/*
 * Encodes and decodes a protocol-buffers message that holds a Status enum as field 1 and a
 * repeated list of ReceiveItem entries as field 2; each entry is itself a message of three integer
 * varints. The outer class plugs into PBBase through CmdNo, Serializer, Deserializer and GetDesc.
 * The static Serialize writes status, then each item with a length prefix, using a stream from
 * ProtocolParser.Stack as scratch space for item bodies. Each class reads through three loops,
 * stopping at the end of the stream, after a varint length prefix, or after a given length. The
 * outer loops read items through ReceiveItem.DeserializeLengthDelimited, so each item is bounded
 * by its own prefix.
 */
namespace Pb {
  [global::System.Serializable]
  public class PBTreasureOpenReceiptResp : PBBase{
    public enum CommandNo {
      COMMAND_NO = 160201,
    }
    
    /// <summary>
    /// Values start at 1, so a message with no field 1 leaves status at the default 0, which
    /// matches no named member.
    /// </summary>
    public enum Status {
      SUCCESS = 1,
      ERROR_BOX_IS_NOT_FOUND = 2,
      ERROR_BOX_IS_NOT_FINISH_OPEN = 3,
      FAILURE = 4,
    }
    
    public PBTreasureOpenReceiptResp() {}
    
    public global::Pb.PBTreasureOpenReceiptResp.Status status { get; set; }
    
    /// <summary>
    /// Null until a Deserialize loop creates it or a caller assigns it. Serialize writes no items
    /// while it is null.
    /// </summary>
    public global::System.Collections.Generic.List<global::Pb.PBTreasureOpenReceiptResp.ReceiveItem> ReceiveItems { get; set; }
    
    public override uint CmdNo {
      get {
        return (uint)CommandNo.COMMAND_NO;
      }
    }
    public override byte[] Serializer() {
      using (var ms = new global::System.IO.MemoryStream()) {
        global::Pb.PBTreasureOpenReceiptResp.Serialize(ms, this);
        ms.Close();
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Fills this object in place. The loops append to ReceiveItems, so reusing an object that
    /// already holds items keeps the old items ahead of the new ones.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) {
      return global::Pb.PBTreasureOpenReceiptResp.Deserialize(i_Buffer, this);
    }
    /// <summary>
    /// Only status goes into the text, as the member name (e.g. "Status: SUCCESS") or as the bare
    /// number when unnamed ("Status: 0"). The receive items are not described.
    /// </summary>
    public override string GetDesc() {
      string _desc = "Status: " + status + "";
      return _desc;
    }
    public static PBTreasureOpenReceiptResp Deserialize(global::System.IO.Stream stream) {
      global::Pb.PBTreasureOpenReceiptResp instance = new global::Pb.PBTreasureOpenReceiptResp();
      global::Pb.PBTreasureOpenReceiptResp.Deserialize(stream, instance);
      return instance;
    }
    public static PBTreasureOpenReceiptResp DeserializeLengthDelimited(global::System.IO.Stream stream) {
      global::Pb.PBTreasureOpenReceiptResp instance = new global::Pb.PBTreasureOpenReceiptResp();
      global::Pb.PBTreasureOpenReceiptResp.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static PBTreasureOpenReceiptResp DeserializeLength(global::System.IO.Stream stream, int length) {
      global::Pb.PBTreasureOpenReceiptResp instance = new global::Pb.PBTreasureOpenReceiptResp();
      global::Pb.PBTreasureOpenReceiptResp.DeserializeLength(stream, length, instance);
      return instance;
    }
    public static PBTreasureOpenReceiptResp Deserialize(byte[] buffer) {
      global::Pb.PBTreasureOpenReceiptResp instance = new global::Pb.PBTreasureOpenReceiptResp();
      using (var ms = new global::System.IO.MemoryStream(buffer))
      global::Pb.PBTreasureOpenReceiptResp.Deserialize(ms, instance);
      return instance;
    }
    public static PBTreasureOpenReceiptResp Deserialize(byte[] buffer, PBTreasureOpenReceiptResp instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
      global::Pb.PBTreasureOpenReceiptResp.Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// The list is created only when null, and items are appended, never replaced. A second field 1
    /// overwrites status, so the last value wins. Reading stops when ReadByte returns -1, at the
    /// end of the stream.
    /// </summary>
    public static PBTreasureOpenReceiptResp Deserialize(global::System.IO.Stream stream, global::Pb.PBTreasureOpenReceiptResp instance) {
      if(instance.ReceiveItems == null)
        instance.ReceiveItems = new global::System.Collections.Generic.List<global::Pb.PBTreasureOpenReceiptResp.ReceiveItem>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 8:
            // The varint is cast straight to the enum with no range check, so an unknown number
            // such as 9 is kept as (Status)9.
            instance.status = (global::Pb.PBTreasureOpenReceiptResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          // Key 18 is field 2 with wire type 2 (2 << 3 | 2), a length-prefixed body. The item
          // reader consumes the prefix and exactly that many bytes, leaving the stream at the next
          // outer key.
          case 18:
            instance.ReceiveItems.Add(global::Pb.PBTreasureOpenReceiptResp.ReceiveItem.DeserializeLengthDelimited(stream));
            continue;
          default:
            // Any other key is decoded in full from this first byte and its value skipped. Field
            // number 0 is not valid protobuf, so it is rejected first.
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static PBTreasureOpenReceiptResp DeserializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBTreasureOpenReceiptResp instance) {
      if(instance.ReceiveItems == null)
        instance.ReceiveItems = new global::System.Collections.Generic.List<global::Pb.PBTreasureOpenReceiptResp.ReceiveItem>();
      // The limit is the position after the prefix plus the prefix value. For example, prefix 08
      // read at position 10 gives Position 11 and limit 19.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Ending exactly on limit finishes the message; overshooting it means a field or nested
        // item crossed the boundary, so it throws.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Inside a bounded message, reaching the end of the stream before limit is an error rather
        // than a normal stop.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.status = (global::Pb.PBTreasureOpenReceiptResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.ReceiveItems.Add(global::Pb.PBTreasureOpenReceiptResp.ReceiveItem.DeserializeLengthDelimited(stream));
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    public static PBTreasureOpenReceiptResp DeserializeLength(global::System.IO.Stream stream, int length, global::Pb.PBTreasureOpenReceiptResp instance) {
      if(instance.ReceiveItems == null)
        instance.ReceiveItems = new global::System.Collections.Generic.List<global::Pb.PBTreasureOpenReceiptResp.ReceiveItem>();
      // Same as the length-delimited loop, but the caller gives the byte count and no prefix is
      // read.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.status = (global::Pb.PBTreasureOpenReceiptResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.ReceiveItems.Add(global::Pb.PBTreasureOpenReceiptResp.ReceiveItem.DeserializeLengthDelimited(stream));
            continue;
          default:
            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    /// <summary>
    /// Writes status unconditionally, then for each item the key byte 18, a varint length and the
    /// item body. The outer call pops msField first, and the nested ReceiveItem.Serialize pops its
    /// own stream from the stack, so the two calls use different buffers.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, global::Pb.PBTreasureOpenReceiptResp instance) {
      var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
      if(instance.ReceiveItems != null) {
        foreach(var nestedItem in instance.ReceiveItems) {
          stream.WriteByte(18);
          // Each item must start from an empty scratch stream. Without SetLength(0), the second
          // item would be appended after the first, and its length would count both.
          msField.SetLength(0);
          global::Pb.PBTreasureOpenReceiptResp.ReceiveItem.Serialize(msField, nestedItem);
          // Example: RewardType 1, RewardId 5, Num 2 serialize as 08 01 10 05 18 02, so msFieldLen
          // is 6 and this item's output is 12 06 08 01 10 05 18 02 (hex).
          uint msFieldLen = (uint)msField.Length;
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msFieldLen);
          // GetBuffer returns the underlying array, which can be longer than the data written, so
          // only the first msFieldLen bytes are copied.
          stream.Write(msField.GetBuffer(), 0, (int)msFieldLen);
        }
      }
      // Returns the scratch stream to the shared stack so later Serialize calls can take it.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    public static byte[] SerializeToBytes(global::Pb.PBTreasureOpenReceiptResp instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        global::Pb.PBTreasureOpenReceiptResp.Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// Builds the body in its own array first, because the varint length prefix must precede it. A
    /// body of 2 bytes gets prefix 02.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBTreasureOpenReceiptResp instance) {
      byte[] buffer = global::Pb.PBTreasureOpenReceiptResp.SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    /// <summary>
    /// One received entry made of three integer varint fields numbered 1 to 3, with the same three
    /// reading loops as the outer message.
    /// </summary>
    [global::System.Serializable]
    public class ReceiveItem {
      public ReceiveItem() {}
      
      public int RewardType { get; set; }
      
      public int RewardId { get; set; }
      
      public int Num { get; set; }
      
      public static PBTreasureOpenReceiptResp.ReceiveItem Deserialize(global::System.IO.Stream stream) {
        global::Pb.PBTreasureOpenReceiptResp.ReceiveItem instance = new global::Pb.PBTreasureOpenReceiptResp.ReceiveItem();
        global::Pb.PBTreasureOpenReceiptResp.ReceiveItem.Deserialize(stream, instance);
        return instance;
      }
      public static PBTreasureOpenReceiptResp.ReceiveItem DeserializeLengthDelimited(global::System.IO.Stream stream) {
        global::Pb.PBTreasureOpenReceiptResp.ReceiveItem instance = new global::Pb.PBTreasureOpenReceiptResp.ReceiveItem();
        global::Pb.PBTreasureOpenReceiptResp.ReceiveItem.DeserializeLengthDelimited(stream, instance);
        return instance;
      }
      public static PBTreasureOpenReceiptResp.ReceiveItem DeserializeLength(global::System.IO.Stream stream, int length) {
        global::Pb.PBTreasureOpenReceiptResp.ReceiveItem instance = new global::Pb.PBTreasureOpenReceiptResp.ReceiveItem();
        global::Pb.PBTreasureOpenReceiptResp.ReceiveItem.DeserializeLength(stream, length, instance);
        return instance;
      }
      public static PBTreasureOpenReceiptResp.ReceiveItem Deserialize(byte[] buffer) {
        global::Pb.PBTreasureOpenReceiptResp.ReceiveItem instance = new global::Pb.PBTreasureOpenReceiptResp.ReceiveItem();
        using (var ms = new global::System.IO.MemoryStream(buffer))
        global::Pb.PBTreasureOpenReceiptResp.ReceiveItem.Deserialize(ms, instance);
        return instance;
      }
      public static PBTreasureOpenReceiptResp.ReceiveItem Deserialize(byte[] buffer, PBTreasureOpenReceiptResp.ReceiveItem instance) {
        using (var ms = new global::System.IO.MemoryStream(buffer))
        global::Pb.PBTreasureOpenReceiptResp.ReceiveItem.Deserialize(ms, instance);
        return instance;
      }
      /// <summary>
      /// Keys 8, 16 and 24 are fields 1, 2 and 3, each with varint wire type. Reading stops only at
      /// the end of the stream, so this overload needs a stream holding nothing but the item. A
      /// repeated field keeps its last value.
      /// </summary>
      public static PBTreasureOpenReceiptResp.ReceiveItem Deserialize(global::System.IO.Stream stream, global::Pb.PBTreasureOpenReceiptResp.ReceiveItem instance) {
        while (true)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          switch (keyByte)
          {
            case 8:
              // The 64-bit varint is truncated to int; a negative value written as a sign-extended
              // ten-byte varint comes back unchanged.
              instance.RewardType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.RewardId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            default:
              // Any other key is read in full and its value skipped. Field 0 is invalid, so it
              // throws.
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
              if (key.Field == 0)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
        return instance;
      }
      /// <summary>
      /// The outer message calls this for each key-18 entry. The prefix bounds the item, so the
      /// outer message's following bytes are left unread.
      /// </summary>
      public static PBTreasureOpenReceiptResp.ReceiveItem DeserializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBTreasureOpenReceiptResp.ReceiveItem instance) {
        long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true)
        {
          // Stopping exactly at limit ends the item; passing it means the prefix and the fields
          // disagree, so it throws.
          if (stream.Position >= limit)
          {
            if (stream.Position == limit)
              break;
            else
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          // Reaching the end of the stream before limit means the item was cut short.
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte)
          {
            case 8:
              instance.RewardType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.RewardId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            default:
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
              if (key.Field == 0)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
        return instance;
      }
      public static PBTreasureOpenReceiptResp.ReceiveItem DeserializeLength(global::System.IO.Stream stream, int length, global::Pb.PBTreasureOpenReceiptResp.ReceiveItem instance) {
        // The caller supplies the byte count, and no prefix is read.
        long limit = stream.Position + length;
        while (true)
        {
          if (stream.Position >= limit)
          {
            if (stream.Position == limit)
              break;
            else
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new global::System.IO.EndOfStreamException();
          switch (keyByte)
          {
            case 8:
              instance.RewardType = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.RewardId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.Num = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            default:
              global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
              if (key.Field == 0)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
        return instance;
      }
      /// <summary>
      /// All three fields are written even when zero, so an all-zero item still takes six bytes: 08
      /// 00 10 00 18 00. The stream popped from the shared stack is pushed back before returning,
      /// which keeps the stack balanced.
      /// </summary>
      public static void Serialize(global::System.IO.Stream stream, global::Pb.PBTreasureOpenReceiptResp.ReceiveItem instance) {
        var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RewardType);
        stream.WriteByte(16);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RewardId);
        stream.WriteByte(24);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
      }
      public static byte[] SerializeToBytes(global::Pb.PBTreasureOpenReceiptResp.ReceiveItem instance) {
        using (var ms = new global::System.IO.MemoryStream())
        {
          global::Pb.PBTreasureOpenReceiptResp.ReceiveItem.Serialize(ms, instance);
          return ms.ToArray();
        }
      }
      /// <summary>
      /// Serializes to an array first so its length can be written as the varint prefix ahead of
      /// the body.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, global::Pb.PBTreasureOpenReceiptResp.ReceiveItem instance) {
        byte[] buffer = global::Pb.PBTreasureOpenReceiptResp.ReceiveItem.SerializeToBytes(instance);
        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }
    }
    
  }
  
}
