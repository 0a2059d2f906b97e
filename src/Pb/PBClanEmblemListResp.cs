/*
 * Defines the reply message that carries a status and a list of clan emblems, plus its nested
 * emblem message. Both convert to and from the protocol buffers wire format through the
 * SilentOrbit ProtocolParser helpers. Every read goes through one of three loops per type:
 * Deserialize reads until the stream ends, DeserializeLengthDelimited first reads a varint length
 * prefix, and DeserializeLength takes the length from the caller. The other overloads only create
 * an instance or wrap a byte array in a MemoryStream. The outer loops pass each field-2 block to
 * ClanEmblem.DeserializeLengthDelimited, and Serialize writes each emblem into a pooled scratch
 * stream to learn its length before copying it out.
 */
using System;
using System.Collections.Generic;

namespace Pb {
  [Serializable]
  public class PBClanEmblemListResp : PBBase {
    /// <summary>
    /// Single-member enum holding the command number; CmdNo casts it to uint.
    /// </summary>
    public enum CommandNo: int {
      /// <summary>
      /// The value CmdNo returns.
      /// </summary>
      COMMAND_NO = 51502,
    }
    
    #region Properties
    /// <summary>
    /// Field 1, decoded with an unchecked cast, so any varint value is stored, including values
    /// other than SUCCESS and FAILURE. An instance whose status was never set holds 0, and
    /// Serialize still writes that 0.
    /// </summary>
    public Pb.PBClanEmblemListResp.Status status { get; set; }
    /// <summary>
    /// Field 2, repeated. Every decode path creates the list when it is null and then appends to
    /// it, so decoding into an instance that already holds emblems adds to them rather than
    /// replacing them. A null list serializes as no field-2 entries at all.
    /// </summary>
    public List<Pb.PBClanEmblemListResp.ClanEmblem> ClanEmblems { get; set; }
    #endregion
    
    #region Implementation of PBBase
    public override uint CmdNo {
      get {
        return (uint)CommandNo.COMMAND_NO;
      }
    }
    
    /// <summary>
    /// Serializes this instance into a fresh MemoryStream; MemoryStream allows ToArray after Close,
    /// and it returns only the written bytes.
    /// </summary>
    public override byte[] Serializer() {
      using (var memStream = new System.IO.MemoryStream()) {
        PBClanEmblemListResp.Serialize(memStream, this);
        memStream.Close();
        return memStream.ToArray();
      }
    }
    
    /// <summary>
    /// Decodes into this same instance rather than a new one and returns it, so emblems already in
    /// ClanEmblems are kept and the decoded ones are appended.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) {
      return Deserialize(i_Buffer, this);
    }
    
    #endregion
    
    public PBClanEmblemListResp () {}
    /// <summary>
    /// These convenience overloads each create a fresh instance, or wrap a byte array in a
    /// MemoryStream, and forward to the matching instance-taking reader.
    /// </summary>
    public static PBClanEmblemListResp Deserialize(System.IO.Stream stream) {
      var instance = new PBClanEmblemListResp();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static PBClanEmblemListResp DeserializeLengthDelimited(System.IO.Stream stream) {
      PBClanEmblemListResp instance = new PBClanEmblemListResp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static PBClanEmblemListResp DeserializeLength(System.IO.Stream stream, int length) {
      PBClanEmblemListResp instance = new PBClanEmblemListResp();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PBClanEmblemListResp Deserialize(byte[] buffer) {
      PBClanEmblemListResp instance = new PBClanEmblemListResp();
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static PBClanEmblemListResp Deserialize(byte[] buffer, PBClanEmblemListResp instance) {
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Reads keys until ReadByte returns -1, so the end of the stream is the only clean stop and
    /// the message must be the last data in the stream. Each key byte is matched whole, following
    /// the protocol buffers rule key = field number * 8 + wire type: 8 is field 1 as a varint
    /// (1*8+0), and 18 is field 2 as a length-delimited block (2*8+2). A repeated field 1
    /// overwrites status, so the last one wins.
    /// </summary>
    public static PBClanEmblemListResp Deserialize(System.IO.Stream stream, PBClanEmblemListResp instance) {
      if(instance.ClanEmblems == null)
      {
        instance.ClanEmblems = new List<Pb.PBClanEmblemListResp.ClanEmblem>();
      }
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte) {
          case 8:
            instance.status = (Pb.PBClanEmblemListResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            // The nested reader consumes the emblem's own length prefix and stops at its end, so
            // this loop resumes exactly at the next key.
            instance.ClanEmblems.Add(Pb.PBClanEmblemListResp.ClanEmblem.DeserializeLengthDelimited(stream));
            continue;
          default:
            // Any other first byte is a key for a field this type does not handle, or a key whose
            // varint spans several bytes. ReadKey completes it from the byte already read and the
            // stream, and SkipKey discards the value according to its wire type, so unknown fields
            // are passed over.
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            // Field number 0 is not a legal protocol buffers field, so a key decoding to it means
            // the reader is out of step with the data.
            if (field == 0) {
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }
    
    /// <summary>
    /// Handles fields the same way as the stream-end reader, but is bounded: it reads a varint byte
    /// count first, and the loop must land exactly on the position after the prefix plus that
    /// count. Example: a prefix of 20 whose read ends at position 5 gives a limit of 25. The loop
    /// exits at 25, throws if a field ends at 26 or later, and throws EndOfStreamException if the
    /// stream ends before 25. The stream's Position must be readable.
    /// </summary>
    public static PBClanEmblemListResp DeserializeLengthDelimited(System.IO.Stream stream, PBClanEmblemListResp instance) {
      if(instance.ClanEmblems == null)
      {
        instance.ClanEmblems = new List<Pb.PBClanEmblemListResp.ClanEmblem>();
      }
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      // The limit is taken after the prefix has been consumed, so the count covers only the
      // message body.
      limit += stream.Position;
      while (true) {
        // A field whose value crosses the limit is only caught here, after it has been read in
        // full.
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.status = (Pb.PBClanEmblemListResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.ClanEmblems.Add(Pb.PBClanEmblemListResp.ClanEmblem.DeserializeLengthDelimited(stream));
            continue;
          default:
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0) {
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }
    
    /// <summary>
    /// Like DeserializeLengthDelimited, but the caller supplies the byte count and no prefix is
    /// read. A length of 0 returns at once, with ClanEmblems set to an empty list if it was null.
    /// </summary>
    public static PBClanEmblemListResp DeserializeLength(System.IO.Stream stream, int length, PBClanEmblemListResp instance) {
      if(instance.ClanEmblems == null)
      {
        instance.ClanEmblems = new List<Pb.PBClanEmblemListResp.ClanEmblem>();
      }
      long limit = stream.Position + length;
      while (true) {
        if (stream.Position >= limit)
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte) {
          case 8:
            instance.status = (Pb.PBClanEmblemListResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 18:
            instance.ClanEmblems.Add(Pb.PBClanEmblemListResp.ClanEmblem.DeserializeLengthDelimited(stream));
            continue;
          default:
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
            uint field = key.Field;
            if (field == 0) {
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            }
            
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      return instance;
    }
    
    
    /// <summary>
    /// Writes field 1 unconditionally, then one field-2 entry per emblem. Each emblem is first
    /// serialized into a scratch MemoryStream taken from the parser's shared stack, so its byte
    /// length can be written as the varint prefix ahead of the bytes. The scratch stream goes back
    /// on the stack at the end.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, PBClanEmblemListResp instance) {
      var binWriter = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      // Casting the enum to ulong writes its numeric value as a varint; 1 and 2 each take one
      // byte.
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.status);
      if(instance.ClanEmblems != null) {
        foreach (var element in instance.ClanEmblems) {
          stream.WriteByte(18);
          // Empties the reused scratch stream so each emblem starts from zero length; without it,
          // the previous emblem's bytes would be counted and copied again.
          binWriter.SetLength(0);
          Pb.PBClanEmblemListResp.ClanEmblem.Serialize(binWriter, element);
          uint length = (uint) binWriter.Length;
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
          // GetBuffer returns the whole backing array, which can be longer than the data, so only
          // the first length bytes are copied. Example: an emblem of 14 bytes is written as 18,
          // then 14, then those 14 bytes.
          stream.Write(binWriter.GetBuffer(), 0, (int) length);
          
        }
      }
      
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(binWriter);
    }
    
    /// <summary>
    /// Returns a new array holding exactly the bytes Serialize wrote, with no length prefix.
    /// </summary>
    public static byte[] SerializeToBytes(PBClanEmblemListResp instance) {
      using (var memStream = new System.IO.MemoryStream()) {
        PBClanEmblemListResp.Serialize(memStream, instance);
        return memStream.ToArray();
      }
    }
    
    /// <summary>
    /// Buffers the whole message first, because the varint length prefix must come before the body;
    /// DeserializeLengthDelimited reads this output back.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBClanEmblemListResp instance) {
      byte[] buffer = PBClanEmblemListResp.SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    
    public enum Status
    {
      SUCCESS = 1,
      FAILURE = 2,
    }
    
    /// <summary>
    /// Nested message for one emblem. It is encoded as its own fields 1 to 5 and carried inside the
    /// outer message as a field-2 block.
    /// </summary>
    [Serializable]
    public class ClanEmblem {
      #region Properties
      /// <summary>
      /// Field 1. Writing sign-extends it to ulong, so a negative id such as -1 becomes
      /// 0xFFFFFFFFFFFFFFFF and takes ten varint bytes; the (int) cast on read truncates it back to
      /// -1.
      /// </summary>
      public int EmblemId { get; set; }
      /// <summary>
      /// Field 2. An unset value is 0, which is NONE, and it is still written; decoding casts
      /// without checking, so numbers outside 0 to 3 are kept as they are.
      /// </summary>
      public Pb.PBClanEmblemListResp.ClanEmblem.PossessionType possession_type { get; set; }
      /// <summary>
      /// Field 3; the default 0 is MAIN.
      /// </summary>
      public Pb.PBClanEmblemListResp.ClanEmblem.EmblemType Type { get; set; }
      /// <summary>
      /// Field 4, the one field Serialize requires: a null value makes it throw
      /// ArgumentNullException. It is written as UTF-8 bytes behind a length prefix.
      /// </summary>
      public string IconPath { get; set; }
      public int ShopId { get; set; }
      
      public enum PossessionType
      {
        NONE = 0,
        MINE = 1,
        CLAN = 2,
        CLANMINE = 3,
      }
      
      
      public enum EmblemType
      {
        MAIN = 0,
        BACK = 1,
        BOTH = 2,
      }
      
      #endregion
      
      public ClanEmblem () {}
      public static PBClanEmblemListResp.ClanEmblem Deserialize(System.IO.Stream stream) {
        var instance = new PBClanEmblemListResp.ClanEmblem();
        Deserialize(stream, instance);
        return instance;
      }
      
      public static PBClanEmblemListResp.ClanEmblem DeserializeLengthDelimited(System.IO.Stream stream) {
        PBClanEmblemListResp.ClanEmblem instance = new PBClanEmblemListResp.ClanEmblem();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }
      
      public static PBClanEmblemListResp.ClanEmblem DeserializeLength(System.IO.Stream stream, int length) {
        PBClanEmblemListResp.ClanEmblem instance = new PBClanEmblemListResp.ClanEmblem();
        DeserializeLength(stream, length, instance);
        return instance;
      }
      
      public static PBClanEmblemListResp.ClanEmblem Deserialize(byte[] buffer) {
        PBClanEmblemListResp.ClanEmblem instance = new PBClanEmblemListResp.ClanEmblem();
        using (var ms = new System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
      public static PBClanEmblemListResp.ClanEmblem Deserialize(byte[] buffer, PBClanEmblemListResp.ClanEmblem instance) {
        using (var ms = new System.IO.MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
      /// <summary>
      /// Handles key bytes 8, 16, 24 and 40 as varint fields 1, 2, 3 and 5, and 34 as field 4, a
      /// length-delimited string (4*8+2). It reads until the stream ends, so it only suits a stream
      /// that holds exactly one emblem; inside the outer message, emblems are read through
      /// DeserializeLengthDelimited instead.
      /// </summary>
      public static PBClanEmblemListResp.ClanEmblem Deserialize(System.IO.Stream stream, PBClanEmblemListResp.ClanEmblem instance) {
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          switch (keyByte) {
            case 8:
              instance.EmblemId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.possession_type = (Pb.PBClanEmblemListResp.ClanEmblem.PossessionType) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.Type = (Pb.PBClanEmblemListResp.ClanEmblem.EmblemType) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 34:
              // ReadString reads a varint byte count and then the text. If field 4 is absent,
              // IconPath stays null, and a later Serialize of this emblem throws.
              instance.IconPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 40:
              instance.ShopId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            default:
              var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
              uint field = key.Field;
              if (field == 0) {
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              }
              
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
        
        return instance;
      }
      
      /// <summary>
      /// Bounded reader used for each emblem inside the outer message. The prefix it reads is the
      /// one the outer Serialize wrote, and stopping exactly at the limit leaves the stream on the
      /// outer loop's next key.
      /// </summary>
      public static PBClanEmblemListResp.ClanEmblem DeserializeLengthDelimited(System.IO.Stream stream, PBClanEmblemListResp.ClanEmblem instance) {
    
        long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true) {
          if (stream.Position >= limit)
            if (stream.Position == limit)
              break;
            else
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.EmblemId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.possession_type = (Pb.PBClanEmblemListResp.ClanEmblem.PossessionType) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.Type = (Pb.PBClanEmblemListResp.ClanEmblem.EmblemType) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 34:
              instance.IconPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 40:
              instance.ShopId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            default:
              var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
              uint field = key.Field;
              if (field == 0) {
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              }
              
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
        
        return instance;
      }
      
      /// <summary>
      /// Takes the byte count from the caller instead of a prefix, with the same exact-limit rule.
      /// </summary>
      public static PBClanEmblemListResp.ClanEmblem DeserializeLength(System.IO.Stream stream, int length, PBClanEmblemListResp.ClanEmblem instance) {
    
        long limit = stream.Position + length;
        while (true) {
          if (stream.Position >= limit)
            if (stream.Position == limit)
              break;
            else
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          switch (keyByte) {
            case 8:
              instance.EmblemId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 16:
              instance.possession_type = (Pb.PBClanEmblemListResp.ClanEmblem.PossessionType) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 24:
              instance.Type = (Pb.PBClanEmblemListResp.ClanEmblem.EmblemType) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            case 34:
              instance.IconPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
              continue;
            case 40:
              instance.ShopId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
              continue;
            default:
              var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
              uint field = key.Field;
              if (field == 0) {
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
              }
              
              SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
              continue;
          }
        }
        
        return instance;
      }
      
      
      /// <summary>
      /// Writes all five fields in order 1 to 5, zero values included, so even a default emblem
      /// produces output. IconPath is checked just before its key is written.
      /// </summary>
      public static void Serialize(System.IO.Stream stream, PBClanEmblemListResp.ClanEmblem instance) {
        var binWriter = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.EmblemId);
        stream.WriteByte(16);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.possession_type);
        stream.WriteByte(24);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Type);
        if (instance.IconPath == null)
          throw new System.ArgumentNullException("IconPath", "Required by proto specification.");
        stream.WriteByte(34);
        // WriteBytes writes the UTF-8 byte count as a varint and then the bytes; a 6-character
        // ASCII path gives 34, then 6, then six bytes.
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.IconPath));
        stream.WriteByte(40);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.ShopId);
        SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(binWriter);
      }
      
      public static byte[] SerializeToBytes(PBClanEmblemListResp.ClanEmblem instance) {
        using (var memStream = new System.IO.MemoryStream()) {
          PBClanEmblemListResp.ClanEmblem.Serialize(memStream, instance);
          return memStream.ToArray();
        }
      }
      
      /// <summary>
      /// Buffers the emblem first so its byte count can be written as the varint prefix ahead of
      /// it.
      /// </summary>
      public static void SerializeLengthDelimited(System.IO.Stream stream, PBClanEmblemListResp.ClanEmblem instance) {
        byte[] buffer = PBClanEmblemListResp.ClanEmblem.SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
        stream.Write(buffer, 0, buffer.Length);
      }
    }
    
  }
}
