/*
 * Encodes and decodes a clan edit request in the protocol buffer wire format. The request carries
 * a player id, an order, a repeated list of update markers, and the new motto, place, join
 * requirement, activity frequency, emblem and message. The PBBase overrides Serializer and
 * Deserializer route through the static Serialize and Deserialize(byte[], instance) methods, and
 * CmdNo tags the message with its command number. The three reader variants share one field switch
 * and differ only in where they stop: at end of stream, after a varint length prefix's worth of
 * bytes, or after a length the caller gives. The nested ClanEmblem is written into a pooled
 * MemoryStream taken from ProtocolParser.Stack, so its length can be written before its bytes.
 */
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;
using System.Text;
using System.Collections;

namespace Pb {
  /// <summary>
  /// Fields have no presence flags. PlayerId, orders, place, requirement and frequency are always
  /// written, even when zero. Motto, Message and Emblem are written only when non-null, and a null
  /// or empty update_status writes nothing.
  /// </summary>
  [Serializable]
  public class PBClanEditMode : PBBase {
    public PBClanEditMode () {}
    /// <summary>
    /// Field 1 (key byte 8). It is written as a varint of its two's-complement bits, so a negative
    /// id such as -1 takes ten bytes and reads back as -1 through the unchecked (long) cast.
    /// </summary>
    public long PlayerId { get; set; }
    /// <summary>
    /// Field 2 (key byte 16). A decoded number is cast to Orders without checking that it is one of
    /// the declared members.
    /// </summary>
    public PBClanEditMode.Orders orders { get; set; }
    /// <summary>
    /// Field 3 (key byte 24), written unpacked as one key byte and one varint per entry, in list
    /// order. A decode appends to an existing list rather than replacing it.
    /// </summary>
    public List<PBClanEditMode.UpdateStatus> update_status { get; set; }
    /// <summary>
    /// Field 4 (key byte 34), stored as UTF-8 after a varint length prefix. A decode whose bytes
    /// lack this field leaves the old value in place.
    /// </summary>
    public string Motto { get; set; }
    
    /// <summary>
    /// Field 5 (key byte 40). It is reset to HOKKAIDO at the start of every decode. A new instance
    /// holds 0, which is not a declared Place, and Serialize writes that 0 as is.
    /// </summary>
    public PBClanEditMode.Place place { get; set; }
    
    /// <summary>
    /// Field 6 (key byte 48). It is reset to FREE at the start of every decode.
    /// </summary>
    public PBClanEditMode.Requirement requirement { get; set; }
    
    /// <summary>
    /// Field 7 (key byte 56). It is reset to NOTHING at the start of every decode.
    /// </summary>
    public PBClanEditMode.Frequency frequency { get; set; }
    
    /// <summary>
    /// Field 8 (key byte 66), a nested length-prefixed message. When Emblem is already set, a
    /// decode merges into it instead of replacing it.
    /// </summary>
    public PBClanEditMode.ClanEmblem Emblem { get; set; }
    /// <summary>
    /// Field 9 (key byte 74). It is handled like Motto: UTF-8 with a length prefix, and left
    /// unchanged when absent from the input.
    /// </summary>
    public string Message { get; set; }
    /// <summary>
    /// Nested message with two varint fields, BgEmblemId (key 8) and MainEmblemId (key 16). Both
    /// are always written, so values 3 and 5 encode as the four bytes 8, 3, 16, 5.
    /// </summary>
    [Serializable]
    public class ClanEmblem {
      public ClanEmblem () {}
      public int BgEmblemId { get; set; }
      public int MainEmblemId { get; set; }
      public static ClanEmblem Deserialize(Stream stream)
      {
        var instance = new ClanEmblem();
        Deserialize(stream, instance);
        return instance;
      }
      
      /// <summary>
      /// Reads a varint byte count and then exactly that many bytes. This is the form used for key
      /// 66 inside PBClanEditMode.
      /// </summary>
      public static ClanEmblem DeserializeLengthDelimited(Stream stream)
      {
        ClanEmblem instance = new ClanEmblem();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }
      
      public static ClanEmblem DeserializeLength(Stream stream, int length)
      {
        ClanEmblem instance = new ClanEmblem();
        DeserializeLength(stream, length, instance);
        return instance;
      }
      
      public static ClanEmblem Deserialize(byte[] buffer)
      {
        var instance = new ClanEmblem();
        using (var ms = new MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
      
      public static ClanEmblem Deserialize(byte[] buffer, ClanEmblem instance)
      {
        using (var ms = new MemoryStream(buffer))
          Deserialize(ms, instance);
        return instance;
      }
      
      /// <summary>
      /// Reads until the stream reports its end, so the stream must hold nothing but this emblem.
      /// </summary>
      public static ClanEmblem Deserialize(Stream stream, ClanEmblem instance)
      {
        while (true)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          
          // Each field number here is below 16, so its key fits in one byte and the switch can
          // match the raw byte. Any other byte is parsed as a full key and skipped.
          switch (keyByte) {
            case 8: {
              // The (int) cast keeps only the low 32 bits of the varint.
              instance.BgEmblemId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
              }
            case 16: {
              instance.MainEmblemId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
              }
          }
          
          // Unknown fields are skipped according to their wire type. A field number of 0 is
          // invalid in the protocol buffer format and means the reader is out of step with the
          // bytes.
          var key = ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
        }
        return instance;
      }
      
      public static ClanEmblem DeserializeLengthDelimited(Stream stream, ClanEmblem instance)
      {
        // The limit is an absolute position: the prefix value plus the position just after the
        // prefix. The stream must therefore support Position.
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (stream.Position < limit)
        {
          int keyByte = stream.ReadByte();
          // Inside a bounded message, running out of bytes before the limit is an error rather
          // than a normal end.
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          
          switch (keyByte) {
            case 8: {
              instance.BgEmblemId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
              }
            case 16: {
              instance.MainEmblemId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
              }
          }
          
          var key = ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
        }
        // A value that ran past the limit leaves Position beyond it, and that case is rejected
        // here.
        if (stream.Position != limit)
          throw new ProtocolBufferException("Read past max limit");
        return instance;
      }
      
      public static ClanEmblem DeserializeLength(Stream stream, int length, ClanEmblem instance)
      {
        // Same as the length-delimited reader, except that the byte count comes from the caller
        // and no prefix is read.
        long limit = stream.Position + length;
        while (stream.Position < limit)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
          
          switch (keyByte) {
            case 8: {
              instance.BgEmblemId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
              }
            case 16: {
              instance.MainEmblemId = (int)ProtocolParser.ReadUInt64(stream);
              continue;
              }
          }
          
          var key = ProtocolParser.ReadKey((byte)keyByte, stream);
          if (key.Field == 0)
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          ProtocolParser.SkipKey(stream, key);
        }
        if (stream.Position != limit)
          throw new ProtocolBufferException("Read past max limit");
        return instance;
      }
      
      /// <summary>
      /// Writes both fields with no length prefix. A caller that embeds the emblem adds the prefix
      /// itself.
      /// </summary>
      public static void Serialize(Stream stream, ClanEmblem instance)
      {
        var ms = ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (UInt64)instance.BgEmblemId);
        stream.WriteByte(16);
        ProtocolParser.WriteUInt64(stream, (UInt64)instance.MainEmblemId);
        ProtocolParser.Stack.Push(ms);
      }
      
  
      /// <summary>
      /// Returns only the written bytes, because ToArray copies up to Length and not the buffer's
      /// capacity.
      /// </summary>
      public static byte[] SerializeToBytes(ClanEmblem instance)
      {
        using (var ms = new MemoryStream())
        {
          Serialize(ms, instance);
          return ms.ToArray();
        }
      }
  
      /// <summary>
      /// Serializes into a separate array first, because the varint length prefix must come before
      /// the data and the length is unknown until then.
      /// </summary>
      public static void SerializeLengthDelimited(Stream stream, ClanEmblem instance)
      {
        var data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
      
    }
    
    public enum Orders
    {
      ELECT_SUB_LEADER = 0,
      REMOVE_SUB_LEADER = 1,
      KICK = 2,
      UPDATE_CLAN_INFO = 3,
    }
    
    public enum UpdateStatus
    {
      MOTTO = 1,
      REQUIREMENT = 2,
      PLACE = 3,
      FREQUENCY = 4,
      EMBLEM = 5,
      MESSAGE = 6,
    }
    
    /// <summary>
    /// Members run from 1 to 47; 0 is not declared.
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
      OKINAWA = 47,
    }
    
    public enum Requirement
    {
      FREE = 0,
      INVITE_ONLY = 1,
      NO_JOIN = 2,
    }
    
    public enum Frequency
    {
      NOTHING = 0,
      ONE_TIME_IN_A_WEEK = 1,
      TWO_TIME_IN_A_WEEK = 2,
      OFTEN = 3,
      ALWAYS = 4,
      UNKNOWN = 5,
    }
    
    /// <summary>
    /// The number returned by CmdNo; the response class uses the next number up.
    /// </summary>
    public enum CommandNo {
      COMMAND_NO = 50820,
    }

    public override uint CmdNo {
      get { return (uint)CommandNo.COMMAND_NO; }
    }

    /// <summary>
    /// Calling Close before ToArray does no harm, since MemoryStream.ToArray still works on a
    /// closed stream.
    /// </summary>
    public override Byte[] Serializer () {
      using (var m = new MemoryStream()) {
        PBClanEditMode.Serialize(m, this);
        m.Close();
        return m.ToArray();
      }
    }

    /// <summary>
    /// Decodes into this same object and returns it. Fields absent from the buffer keep their
    /// earlier values, except that place, requirement and frequency are reset and update_status is
    /// appended to.
    /// </summary>
    public override System.Object Deserializer (Byte[] i_Buffer) {
      return Deserialize(i_Buffer, this);
    }
    
    /// <summary>
    /// Reads to the end of the stream, because a top-level message in this form has no length
    /// prefix.
    /// </summary>
    public static PBClanEditMode Deserialize(Stream stream)
    {
      var instance = new PBClanEditMode();
      PBClanEditMode.Deserialize(stream, instance);
      return instance;
    }
    
    public static PBClanEditMode DeserializeLengthDelimited(Stream stream)
    {
      PBClanEditMode instance = new PBClanEditMode();
      PBClanEditMode.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static PBClanEditMode DeserializeLength(Stream stream, int length)
    {
      PBClanEditMode instance = new PBClanEditMode();
      PBClanEditMode.DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PBClanEditMode Deserialize(byte[] buffer)
    {
      var instance = new PBClanEditMode();
      using (var ms = new MemoryStream(buffer))
        PBClanEditMode.Deserialize(ms, instance);
      return instance;
    }
    
    public static PBClanEditMode Deserialize(byte[] buffer, PBClanEditMode instance)
    {
      using (var ms = new MemoryStream(buffer))
        PBClanEditMode.Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Defaults are applied before reading, so a missing place, requirement or frequency ends up
    /// with its default instead of a stale value. PlayerId, orders, Motto, Message and Emblem are
    /// not reset.
    /// </summary>
    public static PBClanEditMode Deserialize(Stream stream, PBClanEditMode instance)
    {
      if(instance.update_status == null)
        instance.update_status = new List<PBClanEditMode.UpdateStatus>();
      instance.place = PBClanEditMode.Place.HOKKAIDO;
      instance.requirement = PBClanEditMode.Requirement.FREE;
      instance.frequency = PBClanEditMode.Frequency.NOTHING;
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        // A key byte is the field number times 8 plus the wire type, so 40 is field 5 as a varint
        // and 34 is field 4 as length-delimited. For example, the bytes 8, 7, 16, 3, 40, 13 set
        // PlayerId 7, orders UPDATE_CLAN_INFO and place TOKYO.
        switch (keyByte) {
          case 8: {
            instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 16: {
            instance.orders = (PBClanEditMode.Orders)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 24: {
            // Each key-24 entry adds one item, and duplicates are kept. The packed form of field 3
            // (key 26) does not match here and is skipped as an unknown field.
            instance.update_status.Add((PBClanEditMode.UpdateStatus)ProtocolParser.ReadUInt64(stream));
            continue;
            }
          case 34: {
            // ReadString reads a varint byte count and then that many UTF-8 bytes. A later
            // occurrence of the key replaces an earlier one.
            instance.Motto = ProtocolParser.ReadString(stream);
            continue;
            }
          case 40: {
            instance.place = (PBClanEditMode.Place)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 48: {
            instance.requirement = (PBClanEditMode.Requirement)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 56: {
            instance.frequency = (PBClanEditMode.Frequency)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 66: {
            // When Emblem already exists its fields are overwritten in place, so a field missing
            // from the nested bytes keeps its old value.
            if (instance.Emblem == null)
              instance.Emblem = PBClanEditMode.ClanEmblem.DeserializeLengthDelimited(stream);
            else
              PBClanEditMode.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
            continue;
            }
          case 74: {
            instance.Message = ProtocolParser.ReadString(stream);
            continue;
            }
        }
        
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }
    
    /// <summary>
    /// Same field handling as the stream reader, but bounded by a varint length prefix.
    /// </summary>
    public static PBClanEditMode DeserializeLengthDelimited(Stream stream, PBClanEditMode instance)
    {
      if(instance.update_status == null)
        instance.update_status = new List<PBClanEditMode.UpdateStatus>();
      instance.place = PBClanEditMode.Place.HOKKAIDO;
      instance.requirement = PBClanEditMode.Requirement.FREE;
      instance.frequency = PBClanEditMode.Frequency.NOTHING;
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        
        switch (keyByte) {
          case 8: {
            instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 16: {
            instance.orders = (PBClanEditMode.Orders)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 24: {
            instance.update_status.Add((PBClanEditMode.UpdateStatus)ProtocolParser.ReadUInt64(stream));
            continue;
            }
          case 34: {
            instance.Motto = ProtocolParser.ReadString(stream);
            continue;
            }
          case 40: {
            instance.place = (PBClanEditMode.Place)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 48: {
            instance.requirement = (PBClanEditMode.Requirement)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 56: {
            instance.frequency = (PBClanEditMode.Frequency)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 66: {
            if (instance.Emblem == null)
              instance.Emblem = PBClanEditMode.ClanEmblem.DeserializeLengthDelimited(stream);
            else
              PBClanEditMode.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
            continue;
            }
          case 74: {
            instance.Message = ProtocolParser.ReadString(stream);
            continue;
            }
        }
        
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    /// <summary>
    /// Same as the prefixed reader, but with the length supplied by the caller.
    /// </summary>
    public static PBClanEditMode DeserializeLength(Stream stream, int length, PBClanEditMode instance)
    {
      if(instance.update_status == null)
        instance.update_status = new List<PBClanEditMode.UpdateStatus>();
      instance.place = PBClanEditMode.Place.HOKKAIDO;
      instance.requirement = PBClanEditMode.Requirement.FREE;
      instance.frequency = PBClanEditMode.Frequency.NOTHING;
      long limit = stream.Position + length;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        
        switch (keyByte) {
          case 8: {
            instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 16: {
            instance.orders = (PBClanEditMode.Orders)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 24: {
            instance.update_status.Add((PBClanEditMode.UpdateStatus)ProtocolParser.ReadUInt64(stream));
            continue;
            }
          case 34: {
            instance.Motto = ProtocolParser.ReadString(stream);
            continue;
            }
          case 40: {
            instance.place = (PBClanEditMode.Place)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 48: {
            instance.requirement = (PBClanEditMode.Requirement)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 56: {
            instance.frequency = (PBClanEditMode.Frequency)ProtocolParser.ReadUInt64(stream);
            continue;
            }
          case 66: {
            if (instance.Emblem == null)
              instance.Emblem = PBClanEditMode.ClanEmblem.DeserializeLengthDelimited(stream);
            else
              PBClanEditMode.ClanEmblem.DeserializeLengthDelimited(stream, instance.Emblem);
            continue;
            }
          case 74: {
            instance.Message = ProtocolParser.ReadString(stream);
            continue;
            }
        }
        
        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0)
          throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
        ProtocolParser.SkipKey(stream, key);
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    /// <summary>
    /// Writes the fields in field-number order, each as a key byte followed by its value. The
    /// pooled stream ms is a scratch buffer for the nested emblem and goes back to
    /// ProtocolParser.Stack at the end.
    /// </summary>
    public static void Serialize(Stream stream, PBClanEditMode instance)
    {
      var ms = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (UInt64)instance.PlayerId);
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (UInt64)instance.orders);
        // A null or empty list writes nothing, and either decodes as an empty list.
        if (instance.update_status != null)
        {
          foreach (var __item1 in instance.update_status)
          {
            stream.WriteByte(24);
            ProtocolParser.WriteUInt64(stream, (UInt64)__item1);
          }
        }
      if (instance.Motto != null)
      {
        stream.WriteByte(34);
        // Written as the varint byte count of the UTF-8 encoding followed by the bytes. A two-byte
        // encoding, for instance, gives 34, 2 and then those two bytes.
        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Motto));
      }
      // Written even when the value is 0. For a place that was never set, that is the undeclared
      // value 0.
      stream.WriteByte(40);
      ProtocolParser.WriteUInt64(stream, (UInt64)instance.place);
      stream.WriteByte(48);
      ProtocolParser.WriteUInt64(stream, (UInt64)instance.requirement);
      stream.WriteByte(56);
      ProtocolParser.WriteUInt64(stream, (UInt64)instance.frequency);
      if (instance.Emblem != null)
      {
        stream.WriteByte(66);
        // Clears whatever an earlier use left in the scratch stream, so that its Length equals the
        // emblem size alone.
        ms.SetLength(0);
        PBClanEditMode.ClanEmblem.Serialize(ms, instance.Emblem);
        // For BgEmblemId 3 and MainEmblemId 5 the scratch stream holds 4 bytes, so the output is
        // 66, 4, 8, 3, 16, 5.
        uint __size2 = (uint)ms.Length;
        ProtocolParser.WriteUInt32(stream, __size2);
        // GetBuffer hands back the underlying array without copying. Only the first __size2 bytes
        // are written, because the array can be longer than the data.
        stream.Write(ms.GetBuffer(), 0, (int)__size2);
      }
      if (instance.Message != null)
      {
        stream.WriteByte(74);
        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Message));
      }
      // Returns the scratch stream to the pool for the next Serialize call.
      ProtocolParser.Stack.Push(ms);
    }
    

    /// <summary>
    /// Produces the unprefixed message bytes, the same output as Serializer.
    /// </summary>
    public static byte[] SerializeToBytes(PBClanEditMode instance)
    {
      using (var ms = new MemoryStream())
      {
        PBClanEditMode.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Writes the byte count as a varint before the message, which is the form
    /// DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBClanEditMode instance)
    {
      var data = PBClanEditMode.SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }
}
