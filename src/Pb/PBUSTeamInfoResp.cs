/*
 * Reads and writes a response message holding a status and a list of treasure drop records in the
 * protocol buffer wire format, using the SilentOrbit ProtocolParser helpers. The static
 * Deserialize overloads lead into one of two loops: one reads until the stream ends, and ReadUntil
 * stops at a byte limit. Nested records are decoded the same way through their own
 * length-delimited reader. Serialize writes the status, then serializes each record into a scratch
 * MemoryStream borrowed from ProtocolParser.Stack, so that the record's length can be written
 * before its bytes. The PBBase overrides wrap these methods for callers that work with byte arrays
 * and a command number.
 */
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
  [global::System.Serializable]
  public class PBUSTeamInfoResp : PBBase
  {
    public PBUSTeamInfoResp() {}

    /// <summary>
    /// Reads fields until the stream ends, so the stream must hold this message and nothing after
    /// it.
    /// </summary>
    public static PBUSTeamInfoResp Deserialize(System.IO.Stream stream)
    {
      PBUSTeamInfoResp result = new PBUSTeamInfoResp();
      Deserialize(stream, result);
      return result;
    }

    /// <summary>
    /// Expects a varint byte-count prefix before the message, as SerializeLengthDelimited writes
    /// it.
    /// </summary>
    public static PBUSTeamInfoResp DeserializeLengthDelimited(System.IO.Stream stream)
    {
      PBUSTeamInfoResp result = new PBUSTeamInfoResp();
      DeserializeLengthDelimited(stream, result);
      return result;
    }

    /// <summary>
    /// Reads exactly length bytes from the current position, with the caller supplying the size
    /// instead of a prefix.
    /// </summary>
    public static PBUSTeamInfoResp DeserializeLength(System.IO.Stream stream, int length)
    {
      PBUSTeamInfoResp result = new PBUSTeamInfoResp();
      DeserializeLength(stream, length, result);
      return result;
    }

    public static PBUSTeamInfoResp Deserialize(byte[] buffer)
    {
      PBUSTeamInfoResp result = new PBUSTeamInfoResp();
      using (var ms = new System.IO.MemoryStream(buffer))
      {
        Deserialize(ms, result);
      }
      return result;
    }

    /// <summary>
    /// Fills the given instance rather than a new one, so fields missing from buffer keep their old
    /// values and decoded records are appended to the existing list.
    /// </summary>
    public static PBUSTeamInfoResp Deserialize(byte[] buffer, PBUSTeamInfoResp instance)
    {
      using (var ms = new System.IO.MemoryStream(buffer))
      {
        Deserialize(ms, instance);
      }
      return instance;
    }

    public static PBUSTeamInfoResp Deserialize(System.IO.Stream stream, PBUSTeamInfoResp instance)
    {
      // The list is created only when null; an existing list is kept and appended to.
      if (instance.TreasureDropResults == null)
        instance.TreasureDropResults = new global::System.Collections.Generic.List<PBUSTeamInfoResp.TreasureDropResult>();

      int keyByte;
      while ((keyByte = stream.ReadByte()) != -1)
      {
        // Each key byte is (field number << 3) | wire type: 8 is field 1 as a varint, and 18 is
        // field 2 (2 << 3 | 2) as a length-delimited nested record. Any other value goes to
        // ReadKey, which can read the rest of a multi-byte key.
        switch (keyByte)
        {
          case 8:
            // The varint is read as 64 bits and narrowed to int before the enum cast, and a value
            // that is not a Status member is kept as its number.
            instance.status = (PBUSTeamInfoResp.Status)(int)ProtocolParser.ReadUInt64(stream);
            break;
          case 18:
            instance.TreasureDropResults.Add(PBUSTeamInfoResp.TreasureDropResult.DeserializeLengthDelimited(stream));
            break;
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            // Field 0 never appears in valid data, so it signals a misaligned or corrupt stream;
            // other unknown fields are skipped according to their wire type.
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            break;
        }
      }
      return instance;
    }

    public static PBUSTeamInfoResp DeserializeLengthDelimited(System.IO.Stream stream, PBUSTeamInfoResp instance)
    {
      // limit is the absolute stream position where this message ends: a one-byte prefix 0x05 read
      // at position 10 leaves Position at 11, giving limit 16. This needs a stream that supports
      // Position.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static PBUSTeamInfoResp DeserializeLength(System.IO.Stream stream, int length, PBUSTeamInfoResp instance)
    {
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    private static PBUSTeamInfoResp ReadUntil(System.IO.Stream stream, long limit, PBUSTeamInfoResp instance)
    {
      if (instance.TreasureDropResults == null)
        instance.TreasureDropResults = new global::System.Collections.Generic.List<PBUSTeamInfoResp.TreasureDropResult>();

      // Hitting the end of the stream before reaching limit means the data was truncated.
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();

        switch (keyByte)
        {
          case 8:
            instance.status = (PBUSTeamInfoResp.Status)(int)ProtocolParser.ReadUInt64(stream);
            break;
          case 18:
            instance.TreasureDropResults.Add(PBUSTeamInfoResp.TreasureDropResult.DeserializeLengthDelimited(stream));
            break;
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            break;
        }
      }

      // A field whose bytes cross limit leaves Position beyond it, and that overrun is reported
      // here instead of continuing into whatever follows.
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static void Serialize(System.IO.Stream stream, PBUSTeamInfoResp instance)
    {
      // Borrowed scratch buffer, returned to the shared stack at the end.
      System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();

      // Status is written on every call, even when it is 0, which is not a Status member.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.status);

      if (instance.TreasureDropResults != null)
      {
        foreach (PBUSTeamInfoResp.TreasureDropResult item in instance.TreasureDropResults)
        {
          stream.WriteByte(18);
          // The same scratch stream serves each record, so it is emptied before reuse.
          scratch.SetLength(0);
          PBUSTeamInfoResp.TreasureDropResult.Serialize(scratch, item);
          // Serializing into scratch first is what provides the length prefix that a nested record
          // needs ahead of its bytes.
          uint size = (uint)scratch.Length;
          ProtocolParser.WriteUInt32(stream, size);
          // GetBuffer returns the whole internal array, which can be larger than the content, so
          // only size bytes are written.
          stream.Write(scratch.GetBuffer(), 0, (int)size);
        }
      }

      ProtocolParser.Stack.Push(scratch);
    }

    public static byte[] SerializeToBytes(PBUSTeamInfoResp instance)
    {
      using (var ms = new System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Serializes to a separate array first so that the varint length can precede the bytes; the
    /// result is what DeserializeLengthDelimited reads.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBUSTeamInfoResp instance)
    {
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

    public PBUSTeamInfoResp.Status status { get; set; }

    public global::System.Collections.Generic.List<PBUSTeamInfoResp.TreasureDropResult> TreasureDropResults { get; set; }

public override uint CmdNo
    {
      get{ return (uint)CommandNo.COMMAND_NO; }
    }

    /// <summary>
    /// ToArray still returns the content after Close, so closing before copying loses nothing.
    /// </summary>
    public override byte[] Serializer()
    {
      using (var m = new System.IO.MemoryStream())
      {
        Serialize(m, this);
        m.Close();
        return m.ToArray();
      }
    }

    public override object Deserializer(byte[] i_Buffer)
    {
      // Decodes into this object, so repeated calls append to TreasureDropResults rather than
      // replacing it.
      return Deserialize(i_Buffer, this); 
    }

    public override string GetDesc()
    {
        System.Text.StringBuilder l_TextBuilder = new System.Text.StringBuilder();
        // Enum formatting prints the member name, or the number when the value is not a member.
        l_TextBuilder.Append("Status: " + status + "\n");

        if(TreasureDropResults.HasContents())
        {    
            foreach(PBUSTeamInfoResp.TreasureDropResult l_TreasureDropResult in TreasureDropResults)
            {
                // Only Id and Name are shown, and entries follow one another with no separator or
                // line break.
                l_TextBuilder.Append(" ID: " + l_TreasureDropResult.Id + " Name : " + l_TreasureDropResult.Name);
            }
        }
        return l_TextBuilder.ToString();
    }

    /// <summary>
    /// One treasure drop record with seven fields, encoded and decoded the same way as the outer
    /// message; both of its reading loops hand each key byte to ReadField.
    /// </summary>
    [global::System.Serializable]
    public class TreasureDropResult
    {
      public TreasureDropResult() {}

      public static PBUSTeamInfoResp.TreasureDropResult Deserialize(System.IO.Stream stream)
      {
        PBUSTeamInfoResp.TreasureDropResult result = new PBUSTeamInfoResp.TreasureDropResult();
        Deserialize(stream, result);
        return result;
      }

      public static PBUSTeamInfoResp.TreasureDropResult DeserializeLengthDelimited(System.IO.Stream stream)
      {
        PBUSTeamInfoResp.TreasureDropResult result = new PBUSTeamInfoResp.TreasureDropResult();
        DeserializeLengthDelimited(stream, result);
        return result;
      }

      public static PBUSTeamInfoResp.TreasureDropResult DeserializeLength(System.IO.Stream stream, int length)
      {
        PBUSTeamInfoResp.TreasureDropResult result = new PBUSTeamInfoResp.TreasureDropResult();
        DeserializeLength(stream, length, result);
        return result;
      }

      public static PBUSTeamInfoResp.TreasureDropResult Deserialize(byte[] buffer)
      {
        PBUSTeamInfoResp.TreasureDropResult result = new PBUSTeamInfoResp.TreasureDropResult();
        using (var ms = new System.IO.MemoryStream(buffer))
        {
          Deserialize(ms, result);
        }
        return result;
      }

      public static PBUSTeamInfoResp.TreasureDropResult Deserialize(byte[] buffer, PBUSTeamInfoResp.TreasureDropResult instance)
      {
        using (var ms = new System.IO.MemoryStream(buffer))
        {
          Deserialize(ms, instance);
        }
        return instance;
      }

      public static PBUSTeamInfoResp.TreasureDropResult Deserialize(System.IO.Stream stream, PBUSTeamInfoResp.TreasureDropResult instance)
      {
        if (instance.OpenKeyList == null)
          instance.OpenKeyList = new global::System.Collections.Generic.List<int>();

        int keyByte;
        while ((keyByte = stream.ReadByte()) != -1)
        {
          ReadField(stream, keyByte, instance);
        }
        return instance;
      }

      public static PBUSTeamInfoResp.TreasureDropResult DeserializeLengthDelimited(System.IO.Stream stream, PBUSTeamInfoResp.TreasureDropResult instance)
      {
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadUntil(stream, limit, instance);
      }

      public static PBUSTeamInfoResp.TreasureDropResult DeserializeLength(System.IO.Stream stream, int length, PBUSTeamInfoResp.TreasureDropResult instance)
      {
        long limit = stream.Position + length;
        return ReadUntil(stream, limit, instance);
      }

      private static PBUSTeamInfoResp.TreasureDropResult ReadUntil(System.IO.Stream stream, long limit, PBUSTeamInfoResp.TreasureDropResult instance)
      {
        if (instance.OpenKeyList == null)
          instance.OpenKeyList = new global::System.Collections.Generic.List<int>();

        while (stream.Position < limit)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          ReadField(stream, keyByte, instance);
        }

        if (stream.Position != limit)
          throw new ProtocolBufferException("Read past max limit");
        return instance;
      }

      /// <summary>
      /// Key bytes: 8 for PlayerId and 16 for Id (fields 1 and 2, varint); 26 for Name and 34 for
      /// IconPath (3 &lt;&lt; 3 | 2 and 4 &lt;&lt; 3 | 2, length-delimited); 40, 48 and 56 for
      /// IsOverflow, OpenCost and OpenKeyList (fields 5 to 7, varint).
      /// </summary>
      private static void ReadField(System.IO.Stream stream, int keyByte, PBUSTeamInfoResp.TreasureDropResult instance)
      {
        switch (keyByte)
        {
          case 8:
            instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
            break;
          case 16:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            break;
          case 26:
            instance.Name = ProtocolParser.ReadString(stream);
            break;
          case 34:
            instance.IconPath = ProtocolParser.ReadString(stream);
            break;
          case 40:
            instance.IsOverflow = ProtocolParser.ReadBool(stream);
            break;
          case 48:
            // The 64-bit varint is truncated to int, so a value written from a negative int comes
            // back unchanged.
            instance.OpenCost = (int)ProtocolParser.ReadUInt64(stream);
            break;
          case 56:
            // Each element arrives under its own key 56 as one varint and is appended in order.
            instance.OpenKeyList.Add((int)ProtocolParser.ReadUInt64(stream));
            break;
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            break;
        }
      }

      public static void Serialize(System.IO.Stream stream, PBUSTeamInfoResp.TreasureDropResult instance)
      {
        System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();

        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
        stream.WriteByte(16);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);

        // PlayerId and Id are already on the stream when this throws, so the destination is left
        // holding a partial record.
        if (instance.Name == null)
          throw new System.ArgumentNullException("Name", "Required by proto specification.");
        stream.WriteByte(26);
        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Name));

        if (instance.IconPath == null)
          throw new System.ArgumentNullException("IconPath", "Required by proto specification.");
        stream.WriteByte(34);
        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.IconPath));

        stream.WriteByte(40);
        ProtocolParser.WriteBool(stream, instance.IsOverflow);
        stream.WriteByte(48);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.OpenCost);

        // A null list and an empty list both write nothing, so both decode as an empty list.
        if (instance.OpenKeyList != null)
        {
          foreach (int openKey in instance.OpenKeyList)
          {
            stream.WriteByte(56);
            ProtocolParser.WriteUInt64(stream, (ulong)openKey);
          }
        }

        ProtocolParser.Stack.Push(scratch);
      }

      public static byte[] SerializeToBytes(PBUSTeamInfoResp.TreasureDropResult instance)
      {
        using (var ms = new System.IO.MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }

      public static void SerializeLengthDelimited(System.IO.Stream stream, PBUSTeamInfoResp.TreasureDropResult instance)
      {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }

        public long PlayerId { get; set; }

        public long Id { get; set; }

        public string Name { get; set; }

        public string IconPath { get; set; }

        public bool IsOverflow { get; set; }

        public int OpenCost { get; set; }

      /// <summary>
      /// The readers create this list when it is null, so a decoded record never has it null.
      /// </summary>
      public global::System.Collections.Generic.List<int> OpenKeyList { get; set; }
    }

    public enum Status
    {        
      SUCCESS=1,
      
      FAILED=99,
    }
  
    public enum CommandNo
    {        
      COMMAND_NO=600421,
    }
  }
}
