/*
 * Converts a clan search response between objects and protocol buffer wire bytes using the
 * SilentOrbit ProtocolParser helpers. The outer message holds a varint status as field 1 and any
 * number of nested Clan records as length-delimited field 2. Each Clan holds twelve fields:
 * strings, ints and enum codes. Every reader matches one-byte keys directly, skips fields it does
 * not know, and stops either at end of stream or at a byte limit derived from a length. Writers
 * emit fields in field-number order, borrowing a scratch MemoryStream from ProtocolParser.Stack
 * and pushing it back afterwards.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;
#region Messages
#region Messages
namespace Pb {

  /// <summary>クラン検索応答</summary>
  [global::System.Serializable]
  public class PBClanSearchResp : PBBase {
      /// <summary>
      /// Leaves ClanList null; the readers create the list before adding to it, and the writer
      /// treats null as having no clans.
      /// </summary>
      public PBClanSearchResp() {}

      /// <summary>
      /// Delegates to the unbounded reader, so it consumes the stream to its end; any bytes after
      /// the message are parsed as further fields.
      /// </summary>
      public static PBClanSearchResp Deserialize(global::System.IO.Stream stream)
      {
          var instance = new PBClanSearchResp();
          Deserialize(stream, instance);
          return instance;
      }

      /// <summary>
      /// Expects a varint length prefix before the body and reads only that many bytes, leaving the
      /// stream positioned just after the message.
      /// </summary>
      public static PBClanSearchResp DeserializeLengthDelimited(global::System.IO.Stream stream)
      {
          var instance = new PBClanSearchResp();
          DeserializeLengthDelimited(stream, instance);
          return instance;
      }

      /// <summary>
      /// The caller supplies the body length instead of a prefix in the stream.
      /// </summary>
      public static PBClanSearchResp DeserializeLength(global::System.IO.Stream stream, int length)
      {
          var instance = new PBClanSearchResp();
          DeserializeLength(stream, length, instance);
          return instance;
      }

      /// <summary>
      /// The whole array is treated as one message body, with no length prefix.
      /// </summary>
      public static PBClanSearchResp Deserialize(byte[] buffer)
      {
          var instance = new PBClanSearchResp();
          using (var ms = new global::System.IO.MemoryStream(buffer))
              Deserialize(ms, instance);
          return instance;
      }

      /// <summary>
      /// Fills the given instance. Existing ClanList entries are kept and new ones are appended.
      /// Scalar fields change only when the buffer contains them.
      /// </summary>
      public static PBClanSearchResp Deserialize(byte[] buffer, PBClanSearchResp instance)
      {
          using (var ms = new global::System.IO.MemoryStream(buffer))
              Deserialize(ms, instance);
          return instance;
      }

      public static PBClanSearchResp Deserialize(global::System.IO.Stream stream, PBClanSearchResp instance)
      {
          // The list must exist before a field 2 entry is added; an instance passed in with a list
          // keeps it.
          if(instance.ClanList == null)
              instance.ClanList = new global::System.Collections.Generic.List<PBClanSearchResp.Clan>();
          while (true)
          {
              // ReadByte returns -1 at end of stream, which is the only normal way out of this
              // variant.
              int keyByte = stream.ReadByte();
              if (keyByte == -1)
                  break;

              // A key byte is the field number shifted left three bits, OR'd with the wire type.
              // For fields below 16 it fits in one byte. So 8 is field 1 as a varint, and 18 is
              // field 2 length-delimited (2 << 3 | 2).
              switch (keyByte)
              {
                  // Any other byte, including the first byte of a multi-byte key, goes to ReadKey
                  // to finish decoding. SkipKey then discards the value according to its wire
                  // type, so unrecognised fields are ignored.
                  default:
                      var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                      // Field number 0 is never valid, so reading stops here instead of misreading
                      // the rest of the data.
                      if (key.Field == 0)
                          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                      continue;
                  // The varint is narrowed to int and cast to Status; numbers outside the enum are
                  // kept as unnamed values. A repeated field 1 overwrites the earlier one.
                  case 8: instance.status = (PBClanSearchResp.Status)(int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                  case 18:
                    
                    // Each field 2 occurrence is a complete Clan with its own length prefix.
                    // Entries are appended in wire order, so three occurrences give three entries.
                    instance.ClanList.Add(global::Pb.PBClanSearchResp.Clan.DeserializeLengthDelimited(stream));
                    continue;
              }
          }
          
      return instance;
      }
      
      public static PBClanSearchResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBClanSearchResp instance)
      {
          if(instance.ClanList == null)
              instance.ClanList = new global::System.Collections.Generic.List<PBClanSearchResp.Clan>();
          // The prefix is read first, then the current position is added. Example: at position 10
          // a one-byte prefix of 20 moves to 11, so the limit is 31.
          long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
          limit += stream.Position;
          while (true)
          {
              // Landing exactly on the limit is a clean end. Being past it means a field's value
              // ran over the declared length.
              if(stream.Position >= limit)
              {
                  if(stream.Position == limit)
                      break;
                  else
                      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
              }
              int keyByte = stream.ReadByte();
              // Unlike the unbounded reader, reaching end of stream before the limit means the
              // data is cut short.
              if (keyByte == -1)
                  throw new global::System.IO.EndOfStreamException();

              switch (keyByte)
              {
                  default:
                      var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                      if (key.Field == 0)
                          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                      continue;
                  case 8: instance.status = (PBClanSearchResp.Status)(int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                  case 18:
                    
                    instance.ClanList.Add(global::Pb.PBClanSearchResp.Clan.DeserializeLengthDelimited(stream));
                    continue;
              }
          }
          
      return instance;
      }
      
      public static PBClanSearchResp DeserializeLength(global::System.IO.Stream stream, int length, PBClanSearchResp instance)
      {
          if(instance.ClanList == null)
              instance.ClanList = new global::System.Collections.Generic.List<PBClanSearchResp.Clan>();
          // No prefix is read here. Example: at position 0 with length 40, reading stops at 40.
          // The stream must report Position.
          long limit = stream.Position + length;
          while (true)
          {
              if(stream.Position >= limit)
              {
                  if(stream.Position == limit)
                      break;
                  else
                      throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
              }
              int keyByte = stream.ReadByte();
              if (keyByte == -1)
                  throw new global::System.IO.EndOfStreamException();

              switch (keyByte)
              {
                  default:
                      var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                      if (key.Field == 0)
                          throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                      global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                      continue;
                  case 8: instance.status = (PBClanSearchResp.Status)(int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                  case 18:
                    
                    instance.ClanList.Add(global::Pb.PBClanSearchResp.Clan.DeserializeLengthDelimited(stream));
                    continue;
              }
          }
          
      return instance;
      }
      
      public static void Serialize(global::System.IO.Stream stream, PBClanSearchResp instance)
      {
          // One scratch stream is borrowed for the whole call and reused for every clan.
          var msField_ClanList = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
          // Status is always written, even when it is 0 (SUCCESS): the key 8, then a varint.
          stream.WriteByte(8);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
          // A null list writes no field 2 entries, and so does an empty one; both read back as an
          // empty list.
          if (instance.ClanList != null)
          {
              foreach (var i in instance.ClanList)
              {
                  stream.WriteByte(18);
                  // Truncating clears the previous clan's bytes, so the size counts only the
                  // current record.
                  msField_ClanList.SetLength(0);
                  global::Pb.PBClanSearchResp.Clan.Serialize(msField_ClanList, i);
                  // The prefix comes before the body, so the clan is written to the scratch stream
                  // first to learn its byte count.
                  uint SizeOf = (uint) msField_ClanList.Length;
                  global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, SizeOf);
                  // GetBuffer returns the backing array, which can be longer than the data, so
                  // only SizeOf bytes are copied.
                  stream.Write(msField_ClanList.GetBuffer(), 0, (int)SizeOf);
              }
          }
          // Returns the scratch stream for later calls. Clan.Serialize pops its own stream, so the
          // two do not share one.
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_ClanList);
      }
    

      /// <summary>
      /// ToArray copies only the bytes written, not the whole backing buffer.
      /// </summary>
      public static byte[] SerializeToBytes(PBClanSearchResp instance)
      {
          using (var ms = new global::System.IO.MemoryStream())
          {
              Serialize(ms, instance);
              return ms.ToArray();
          }
      }
    
      /// <summary>
      /// The whole body is built in memory first so its length can be written ahead of it as the
      /// varint prefix DeserializeLengthDelimited reads.
      /// </summary>
      public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBClanSearchResp instance)
      {
          byte[] data = SerializeToBytes(instance);
          global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
          stream.Write(data, 0, data.Length);
      }
      
    /// <summary>結果ステータス</summary>
    public PBClanSearchResp.Status status { get; set; }

    /// <summary>
    /// Null after construction and filled by the readers. Order matches the order of field 2
    /// entries on the wire.
    /// </summary>
    public System.Collections.Generic.List<PBClanSearchResp.Clan> ClanList { get; set; }

    /// <summary>
    /// Reports 51101, the single CommandNo value, through the PBBase override.
    /// </summary>
    public override uint CmdNo
    {
        get
        {
            return (uint)CommandNo.COMMAND_NO;
        }
    }

    /// <summary>
    /// Produces the same bytes as SerializeToBytes. MemoryStream.ToArray still works after Close.
    /// </summary>
    public override byte[] Serializer()
    {
        using (var ms = new global::System.IO.MemoryStream())
        {
            PBClanSearchResp.Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
        }
    }

    public override object Deserializer(byte[] i_Buffer)
    {
      // Fills this object and returns it. Calling it twice on the same object appends the clans
      // again to the existing ClanList.
      return PBClanSearchResp.Deserialize(i_Buffer, this);
    }

    /// <summary>
    /// One clan entry in a search result, nested as field 2 of the outer message.
    /// </summary>
    [global::System.Serializable]
    public class Clan {
        public Clan() {}

          public static PBClanSearchResp.Clan Deserialize(global::System.IO.Stream stream)
        {
            var instance = new PBClanSearchResp.Clan();
            Deserialize(stream, instance);
            return instance;
        }

        public static PBClanSearchResp.Clan DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new PBClanSearchResp.Clan();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBClanSearchResp.Clan DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new PBClanSearchResp.Clan();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBClanSearchResp.Clan Deserialize(byte[] buffer)
        {
            var instance = new PBClanSearchResp.Clan();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PBClanSearchResp.Clan Deserialize(byte[] buffer, PBClanSearchResp.Clan instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads until end of stream. Used on a shared stream it would swallow the following data,
        /// which is why the outer reader calls DeserializeLengthDelimited.
        /// </summary>
        public static PBClanSearchResp.Clan Deserialize(global::System.IO.Stream stream, PBClanSearchResp.Clan instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                // Keys 10 and 18 are string fields 1 and 2. Keys 24 through 80 are varint fields 3
                // to 10 (field × 8). Keys 90 and 98 are string fields 11 and 12; for example 90 is
                // 11 << 3 | 2.
                switch (keyByte)
                {
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    // A field absent from the data keeps its previous value, so strings on a fresh
                    // Clan stay null.
                    case 10: instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream); continue;
                    case 18: instance.Motto = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream); continue;
                    // The varint is cut to its low 32 bits. A negative int written as a
                    // sign-extended ulong therefore comes back unchanged.
                    case 24: instance.MemberNum = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 32: instance.MemberMaxNum = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    // Enum codes are read as varints and cast without a range check, so unknown
                    // codes are kept as numbers.
                    case 40: instance.place = (PBClanSearchResp.Clan.Place)(int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 48: instance.frequency = (PBClanSearchResp.Clan.Frequency)(int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 56: instance.requirement = (PBClanSearchResp.Clan.Requirement)(int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 64: instance.ApplyFlg = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 72: instance.ClanId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 80: instance.ClanPoint = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 90: instance.BgEmblemPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream); continue;
                    case 98: instance.MainEmblemPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream); continue;
                }
            }
            
        return instance;
        }
        
        public static PBClanSearchResp.Clan DeserializeLengthDelimited(global::System.IO.Stream stream, PBClanSearchResp.Clan instance)
        {
            // Same limit arithmetic as the outer reader: prefix value plus the position after the
            // prefix.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if(stream.Position >= limit)
                {
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    case 10: instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream); continue;
                    case 18: instance.Motto = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream); continue;
                    case 24: instance.MemberNum = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 32: instance.MemberMaxNum = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 40: instance.place = (PBClanSearchResp.Clan.Place)(int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 48: instance.frequency = (PBClanSearchResp.Clan.Frequency)(int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 56: instance.requirement = (PBClanSearchResp.Clan.Requirement)(int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 64: instance.ApplyFlg = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 72: instance.ClanId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 80: instance.ClanPoint = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 90: instance.BgEmblemPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream); continue;
                    case 98: instance.MainEmblemPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream); continue;
                }
            }
            
        return instance;
        }
        
        public static PBClanSearchResp.Clan DeserializeLength(global::System.IO.Stream stream, int length, PBClanSearchResp.Clan instance)
        {
            // The caller-supplied length is added to the current position; no prefix is consumed.
            long limit = stream.Position + length;
            while (true)
            {
                if(stream.Position >= limit)
                {
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    default:
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    case 10: instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream); continue;
                    case 18: instance.Motto = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream); continue;
                    case 24: instance.MemberNum = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 32: instance.MemberMaxNum = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 40: instance.place = (PBClanSearchResp.Clan.Place)(int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 48: instance.frequency = (PBClanSearchResp.Clan.Frequency)(int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 56: instance.requirement = (PBClanSearchResp.Clan.Requirement)(int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 64: instance.ApplyFlg = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 72: instance.ClanId = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 80: instance.ClanPoint = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream); continue;
                    case 90: instance.BgEmblemPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream); continue;
                    case 98: instance.MainEmblemPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream); continue;
                }
            }
            
        return instance;
        }
        
        public static void Serialize(global::System.IO.Stream stream, PBClanSearchResp.Clan instance)
        {
            var msField_Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Name is checked before anything is written, so a null Name leaves the stream
            // untouched.
            if (instance.Name == null)
                throw new global::System.ArgumentNullException("Name", "Required by proto specification.");
            stream.WriteByte(10);
            // The string is encoded as UTF-8 and written by WriteBytes with its byte-length
            // prefix.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
            // This check runs after Name's bytes are written, so a null Motto leaves a partial
            // record in the stream.
            if (instance.Motto == null)
                throw new global::System.ArgumentNullException("Motto", "Required by proto specification.");
            stream.WriteByte(18);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Motto));
            stream.WriteByte(24);
            // Ints are widened to ulong. A negative value such as -1 becomes 0xFFFFFFFFFFFFFFFF, a
            // ten-byte varint, and the reader's int cast restores it.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MemberNum);
            stream.WriteByte(32);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MemberMaxNum);
            stream.WriteByte(40);
            // The enum's numeric value is written. A new Clan has place 0, which has no Place
            // member but is still written as 0.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.place);
            stream.WriteByte(48);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.frequency);
            stream.WriteByte(56);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.requirement);
            stream.WriteByte(64);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ApplyFlg);
            stream.WriteByte(72);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanId);
            stream.WriteByte(80);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanPoint);
            // Like Name and Motto, both emblem paths must be non-null, and these checks follow
            // many earlier writes.
            if (instance.BgEmblemPath == null)
                throw new global::System.ArgumentNullException("BgEmblemPath", "Required by proto specification.");
            stream.WriteByte(90);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.BgEmblemPath));
            if (instance.MainEmblemPath == null)
                throw new global::System.ArgumentNullException("MainEmblemPath", "Required by proto specification.");
            stream.WriteByte(98);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.MainEmblemPath));
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_Name);
        }
        
        /// <summary>
        /// ToArray returns only the written bytes of a single unprefixed Clan body.
        /// </summary>
        public static byte[] SerializeToBytes(PBClanSearchResp.Clan instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// The body is built first so its length can precede it, matching what
        /// Clan.DeserializeLengthDelimited expects.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBClanSearchResp.Clan instance)
        {
            byte[] data = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    
      /// <summary>クラン名</summary>
      public string Name { get; set; }
    
      /// <summary>モットー</summary>
      public string Motto { get; set; }
    
      /// <summary>メンバー数</summary>
      public int MemberNum { get; set; }
    
      /// <summary>最大メンバー数</summary>
      public int MemberMaxNum { get; set; }
    
      /// <summary>地域コード</summary>
      public PBClanSearchResp.Clan.Place place { get; set; }
    
      /// <summary>活動頻度コード</summary>
      public PBClanSearchResp.Clan.Frequency frequency { get; set; }
    
      /// <summary>加入条件コード</summary>
      public PBClanSearchResp.Clan.Requirement requirement { get; set; }
    
      /// <summary>申請中フラグ</summary>
      public int ApplyFlg { get; set; }
    
      /// <summary>クランID</summary>
      public int ClanId { get; set; }
    
      /// <summary>クランポイント</summary>
      public int ClanPoint { get; set; }

      /// <summary>クラン背景エンブレムパス名</summary>
      public string BgEmblemPath { get; set; }

      /// <summary>クランメインエンブレムパス名</summary>
      public string MainEmblemPath { get; set; }
      
        /// <summary>
        /// Written as a varint at field 6; the codes run from 0 to 5.
        /// </summary>
        public enum Frequency
        {
          NOTHING = 0,
          ONE_TIME_IN_A_WEEK = 1,
          TWO_TIME_IN_A_WEEK = 2,
          OFTEN = 3,
          ALWAYS = 4,
          UNKNOWN = 5
        }
          
        /// <summary>
        /// Written as a varint at field 5. Codes start at 1, so the default 0 matches no member.
        /// </summary>
        public enum Place
        {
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
          OKINAWA = 47
        }
          
        /// <summary>
        /// Written as a varint at field 7; the codes run from 0 to 2.
        /// </summary>
        public enum Requirement
        {
          FREE = 0,
          INVITE_ONLY = 1,
          NO_JOIN = 2
        }
          
    }
  
    /// <summary>
    /// CmdNo returns this single value.
    /// </summary>
    public enum CommandNo
    {
      COMMAND_NO = 51101
    }
  
    /// <summary>
    /// Written at field 1 of the outer message. The default 0 is SUCCESS, so an unset status is
    /// sent as SUCCESS.
    /// </summary>
    public enum Status
    {
      SUCCESS = 0,
      SUCCESS_DATA_NOT_FOUND = 1,
      SUCCESS_TOO_MANY_SEARCH_RESULTS = 2,
      ERROR_INVALID_SEARCH_VALUE = 3,
      ERROR_HAVE_JOINED = 4,
      FAILURE = 5
    }
  
  }
  
}

#endregion


#endregion

#endregion Designer generated code
