/*
 * Defines two message types with the SilentOrbit ProtocolParser varint helpers.
 * PBWeaponRepairReceipt carries a list of weapon ids under command 40510.
 * PBWeaponRepairReceiptResp, under command 40511, holds an overall status plus a list of nested
 * RepairReceipt entries, each a per-weapon status and id. All types follow one pattern: the static
 * Serialize writes fields in tag order, and three decode loops stop at end of stream, at a length
 * prefix they read, or at a caller-given length. The outer type writes each RepairReceipt as a
 * length-prefixed field 2 through a MemoryStream taken from ProtocolParser.Stack and pushed back
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using UnityEngine;
namespace Pb {
  /// <summary>
  /// The message has a single repeated varint field 1. Each id in WeaponIds is written as its own
  /// key and value pair, not as one packed block.
  /// </summary>
  [global::System.Serializable]
  public class PBWeaponRepairReceipt : PBBase {
    public PBWeaponRepairReceipt()
    {
    }

    /// <summary>
    /// Stays null until it is set or a decode path creates it. Serialize writes nothing for a null
    /// or empty list.
    /// </summary>
    private List<long> _WeaponIds;
    public List<long> WeaponIds
    {
      get { return _WeaponIds; }
      set { _WeaponIds = value; }
    }

    public enum CommandNo
    {
	    COMMAND_NO = 40510,
    }

    public override uint CmdNo
    {
	    get
	    {
		    return (uint)CommandNo.COMMAND_NO;
	    }
    }
		
    public override byte[] Serializer()
    {
        using (var memStream = new MemoryStream())
        { 
            PBWeaponRepairReceipt.Serialize(memStream, this);
            memStream.Close();
            return memStream.ToArray();
        }
    }
		
    /// <summary>
    /// Decodes into this object, so calling it twice on the same instance appends the second
    /// buffer's ids to those already in WeaponIds.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
        return PBWeaponRepairReceipt.Deserialize(i_Buffer, this);
    }
		
    /// <summary>
    /// Builds one line per id, each preceded by a newline, and always ends with a newline. Ids 3
    /// and 7 give a newline, 'WeapBlgID: 3', a newline, 'WeapBlgID: 7', and a final newline.
    /// </summary>
    public override string GetDesc()
    {
      var builder = new StringBuilder();
      if (WeaponIds.HasContents())
      {
	      foreach (var weaponBlgID in WeaponIds)
	      {
		      builder.Append("\n");
		      builder.Append("WeapBlgID: " + weaponBlgID);
	      }
      }
      return builder.Append("\n").ToString();
    }

    public static PBWeaponRepairReceipt Deserialize(Stream stream)
    {
      PBWeaponRepairReceipt instance = new PBWeaponRepairReceipt();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBWeaponRepairReceipt DeserializeLengthDelimited(Stream stream)
    {
      PBWeaponRepairReceipt instance = new PBWeaponRepairReceipt();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBWeaponRepairReceipt DeserializeLength(Stream stream, int length)
    {
      PBWeaponRepairReceipt instance = new PBWeaponRepairReceipt();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBWeaponRepairReceipt Deserialize(byte[] buffer)
    {
        PBWeaponRepairReceipt instance = new PBWeaponRepairReceipt();
        using (var stream = new MemoryStream(buffer))
        {
            Deserialize(stream, instance);
        }
        return instance;
    }

    public static PBWeaponRepairReceipt Deserialize(byte[] buffer, PBWeaponRepairReceipt instance)
    {
        using (var ms = new MemoryStream(buffer))
        {
            Deserialize(ms, instance);
        }
        return instance;
    }
    
    public static PBWeaponRepairReceipt Deserialize(Stream stream, PBWeaponRepairReceipt instance)
    {
      // The list is created only when it is missing. An existing list is kept and added to, so a
      // reused instance gathers ids from every decode.
      if(instance.WeaponIds == null)
        instance.WeaponIds = new List<long>();
      // Reads to end of stream. Each key byte 8 adds one id in wire order, and duplicates are
      // kept.
      while(true)
      {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
        {
          break;
        }
        switch(keyByte)
        {
          default:
            // Keys other than 8 land here and are skipped. This includes field 1 sent packed with
            // wire type 2 (key byte 10), so ids sent that way are dropped.
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field_id = key.Field;
            if(field_id == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          case 8:
            instance.WeaponIds.Add((long)ProtocolParser.ReadUInt64(stream));
          continue;
        }
      }
      return instance;
    }
    
    public static PBWeaponRepairReceipt DeserializeLengthDelimited(Stream stream, PBWeaponRepairReceipt instance)
    {
      if(instance.WeaponIds == null)
        instance.WeaponIds = new List<long>();
      // The list is created before the prefix is read, so an empty body still leaves an empty list
      // rather than null.
      long length = ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) throw new EndOfStreamException();
        
        switch(keyByte)
        {
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field_id = key.Field;
            if(field_id == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          case 8:
            instance.WeaponIds.Add((long)ProtocolParser.ReadUInt64(stream));
          continue;
        }
      }
      // Rejects a last field whose bytes ran past the prefix length.
      if (stream.Position != limit) throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static PBWeaponRepairReceipt DeserializeLength(Stream stream, int length, PBWeaponRepairReceipt instance)
    {
      if(instance.WeaponIds == null)
        instance.WeaponIds = new List<long>();
      // The caller's length takes the place of a prefix here, and the bound is again an absolute
      // stream position.
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) throw new EndOfStreamException();
        
        switch(keyByte)
        {
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field_id = key.Field;
            if(field_id == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          case 8:
            instance.WeaponIds.Add((long)ProtocolParser.ReadUInt64(stream));
          continue;
        }
      }
      if (stream.Position != limit) throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static void Serialize(Stream stream, PBWeaponRepairReceipt instance)
    {
      var memStream = ProtocolParser.Stack.Pop();
      if (instance.WeaponIds != null)
      { 
        // For each id in list order, writes key 8 and then its varint. Ids 3 and 7 give the hex
        // bytes 08 03 08 07, and an empty list gives zero bytes.
        foreach (var i in instance.WeaponIds)
        {
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)i);
        }
      }
      ProtocolParser.Stack.Push(memStream);
    }
    
    public static byte[] SerializeToBytes(PBWeaponRepairReceipt instance)
    {
        using (var stream = new MemoryStream())
        {
            Serialize(stream, instance);
            return stream.ToArray();
        }
    }
    
    /// <summary>
    /// The prefix is the byte count of the encoded body, which is built first so that its length is
    /// known.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBWeaponRepairReceipt instance)
    {
          var data = SerializeToBytes(instance);
          ProtocolParser.WriteUInt32(stream, (uint)data.Length);
          stream.Write(data, 0, data.Length);
    }
  }

  /// <summary>
  /// Field 1 is an overall status varint. Repeated field 2 holds each RepairReceipt as a nested
  /// length-prefixed message: key byte 18 is field 2 with wire type 2.
  /// </summary>
  [global::System.Serializable]
  public class PBWeaponRepairReceiptResp : PBBase
  {
    public PBWeaponRepairReceiptResp()
    {
    }

    /// <summary>
    /// A per-weapon entry with field 1 as status (key 8) and field 2 as WeaponId (key 16), both
    /// varints. Its Status enum is separate from the outer one, so inside this class an unqualified
    /// Status means RepairReceipt.Status.
    /// </summary>
    [global::System.Serializable]
    public class RepairReceipt
    {
	    public RepairReceipt()
	    {
	    }

	    /// <summary>
	    /// The members start at 1, so a new RepairReceipt has status 0, which matches no member.
	    /// </summary>
	    public enum Status
	    {
		    SUCCESS				                        = 1,
		    ERROR_WEAPON_IS_NOT_FOUND			          = 2,
		    ERROR_WEAPON_IS_REPAIR_NOW			        = 3,
		    ERROR_WEAPON_IS_NOT_START_REPAIR	      = 4,
		    FAILURE				                        = 5,
	    }

	    private Status _Status;
	    public Status status
	    {
		    get { return _Status; }
		    set { _Status = value; }
	    }

	    private long _WeaponId;
	    public long WeaponId
	    {
		    get { return _WeaponId; }
		    set { _WeaponId = value; }
	    }

	    public static RepairReceipt Deserialize(Stream stream)
	    {
		    var instance = new RepairReceipt();
		    Deserialize(stream, instance);
		    return instance;
	    }

	    public static RepairReceipt DeserializeLengthDelimited(Stream stream)
	    {
		    var instance = new RepairReceipt();
		    DeserializeLengthDelimited(stream, instance);
		    return instance;
	    }

	    public static RepairReceipt DeserializeLength(Stream stream, int length)
	    {
		    var instance = new RepairReceipt();
		    DeserializeLength(stream, length, instance);
		    return instance;
	    }

	    public static RepairReceipt Deserialize(byte[] buffer)
	    {
       var instance = new RepairReceipt();
      using (var stream = new MemoryStream(buffer))
      {
          Deserialize(stream, instance);
      }
      return instance;
	    }

	    public static RepairReceipt Deserialize(byte[] buffer, RepairReceipt instance)
	    {
	      using (var ms = new MemoryStream(buffer))
	      {
		      Deserialize(ms, instance);
	      }
	      return instance;
	    }

	    /// <summary>
	    /// The last value of each field wins. A status number with no named member is still stored
	    /// in the enum as that number.
	    /// </summary>
	    public static RepairReceipt Deserialize(Stream stream, RepairReceipt instance)
	    {
		    while(true)
		    {
			    int keyByte = stream.ReadByte();
			    if(keyByte == -1)
			    {
				    break;
			    }
			    switch(keyByte)
			    {
				    default:
					    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    uint field_id = key.Field;
					    if(field_id == 0)
						    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					    ProtocolParser.SkipKey(stream, key);
					    continue;
				    case 8:
					    instance.status = (Status)ProtocolParser.ReadUInt64(stream);
					    continue;
				    case 16:
					    instance.WeaponId = (long)ProtocolParser.ReadUInt64(stream);
					    continue;
			    }
		    }
		    return instance;
	    }

	    /// <summary>
	    /// The outer decoders call this for each key byte 18. It reads the prefix that the outer
	    /// Serialize wrote, stops exactly at the end of the entry, and hands the stream back
	    /// positioned on the next outer key.
	    /// </summary>
	    public static RepairReceipt DeserializeLengthDelimited(Stream stream, RepairReceipt instance)
	    {
		    long length = ProtocolParser.ReadUInt32(stream);
		    long limit = stream.Position + length;
		    while(stream.Position < limit)
		    {
			    int keyByte = stream.ReadByte();
			    if (keyByte == -1) throw new EndOfStreamException();

			    switch(keyByte)
			    {
				    default:
					    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    uint field_id = key.Field;
					    if(field_id == 0)
						    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					    ProtocolParser.SkipKey(stream, key);
					    continue;
				    case 8:
					    instance.status = (Status)ProtocolParser.ReadUInt64(stream);
					    continue;
				    case 16:
					    instance.WeaponId = (long)ProtocolParser.ReadUInt64(stream);
					    continue;
			    }
		    }
		    if (stream.Position != limit) throw new ProtocolBufferException("Read past max limit");
		    return instance;
	    }

	    public static RepairReceipt DeserializeLength(Stream stream, int length, RepairReceipt instance)
	    {
		    long limit = stream.Position + length;
		    while(stream.Position < limit)
		    {
			    int keyByte = stream.ReadByte();
			    if (keyByte == -1) throw new EndOfStreamException();

			    switch(keyByte)
			    {
				    default:
					    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    uint field_id = key.Field;
					    if(field_id == 0)
						    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					    ProtocolParser.SkipKey(stream, key);
					    continue;
				    case 8:
					    instance.status = (Status)ProtocolParser.ReadUInt64(stream);
					    continue;
				    case 16:
					    instance.WeaponId = (long)ProtocolParser.ReadUInt64(stream);
					    continue;
			    }
		    }
		    if (stream.Position != limit) throw new ProtocolBufferException("Read past max limit");
		    return instance;
	    }

	    /// <summary>
	    /// Writes both fields every time, status first. Status 1 with WeaponId 9 gives the hex
	    /// bytes 08 01 10 09.
	    /// </summary>
	    public static void Serialize(Stream stream, RepairReceipt instance)
	    {
		    var memStream = ProtocolParser.Stack.Pop();
		    stream.WriteByte(8);
		    ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
		    stream.WriteByte(16);
		    ProtocolParser.WriteUInt64(stream, (ulong)instance.WeaponId);
		    ProtocolParser.Stack.Push(memStream);
	    }

	    public static byte[] SerializeToBytes(RepairReceipt instance)
	    {
		    using (var stream = new MemoryStream())
		    {
			    Serialize(stream, instance);
			    return stream.ToArray();
		    }
	    }

	    /// <summary>
	    /// The length prefix covers both fields of this entry only.
	    /// </summary>
	    public static void SerializeLengthDelimited(Stream stream, RepairReceipt instance)
	    {
		    var data = SerializeToBytes(instance);
		    ProtocolParser.WriteUInt32(stream, (uint)data.Length);
		    stream.Write(data, 0, data.Length);
	    }
    }

    /// <summary>
    /// CmdNo reports this value, 40511, as uint through the PBBase override.
    /// </summary>
    public enum CommandNo
    {
	    COMMAND_NO = 40511,
    }

    /// <summary>
    /// Only two named values exist here; the other codes are defined only in RepairReceipt.Status.
    /// </summary>
    public enum Status
    {
	    SUCCESS       = 1,
	    FAILURE       = 5,
    }

    private Status _Status;
    public Status status
    {
	    get { return _Status; }
	    set { _Status = value; }
    }

    /// <summary>
    /// Stays null until it is set or a decode path creates it. Serialize skips a null list and
    /// writes only field 1.
    /// </summary>
    private List<RepairReceipt> _RepaireReceipts;
    public List<RepairReceipt> RepaireReceipts
    {
	    get { return _RepaireReceipts; }
	    set { _RepaireReceipts = value; }
    }

    public override uint CmdNo
    {
        get
        {
            return (uint)CommandNo.COMMAND_NO;
        }
    }

    public override byte[] Serializer()
    {
      using (var memStream = new MemoryStream())
      { 
          PBWeaponRepairReceiptResp.Serialize(memStream, this);
          memStream.Close();
          return memStream.ToArray();
      }
    }

    /// <summary>
    /// Decodes into this object, so a second call appends more receipts to RepaireReceipts.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return PBWeaponRepairReceiptResp.Deserialize(i_Buffer, this);
    }

    /// <summary>
    /// Reports only the overall status; the receipts are not part of the text.
    /// </summary>
    public override string GetDesc()
    {
      return  new StringBuilder()
        .Append("Status: " + status)
        .Append("\n")
        .ToString();
    }

    public static PBWeaponRepairReceiptResp Deserialize(Stream stream)
    {
      PBWeaponRepairReceiptResp instance = new PBWeaponRepairReceiptResp();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBWeaponRepairReceiptResp DeserializeLengthDelimited(Stream stream)
    {
      PBWeaponRepairReceiptResp instance = new PBWeaponRepairReceiptResp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBWeaponRepairReceiptResp DeserializeLength(Stream stream, int length)
    {
      PBWeaponRepairReceiptResp instance = new PBWeaponRepairReceiptResp();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBWeaponRepairReceiptResp Deserialize(byte[] buffer)
    {
        PBWeaponRepairReceiptResp instance = new PBWeaponRepairReceiptResp();
        using (var stream = new MemoryStream(buffer))
        {
            Deserialize(stream, instance);
        }
        return instance;
    }

    public static PBWeaponRepairReceiptResp Deserialize(byte[] buffer, PBWeaponRepairReceiptResp instance)
    {
        using (var ms = new MemoryStream(buffer))
        {
            Deserialize(ms, instance);
        }
        return instance;
    }

    public static PBWeaponRepairReceiptResp Deserialize(Stream stream, PBWeaponRepairReceiptResp instance)
    {
      // An existing list is reused, so decoding twice into the same instance appends the receipts
      // again.
      if(instance.RepaireReceipts == null)
        instance.RepaireReceipts = new List<RepairReceipt>();
      while(true)
      {
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
        {
          break;
        }
        switch(keyByte)
        {
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field_id = key.Field;
            if(field_id == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          case 8:
            instance.status = (Status)ProtocolParser.ReadUInt64(stream);
          continue;
          case 18:
            // The nested decoder reads its own length prefix, so the outer loop never sees the
            // inner keys 8 and 16. Those keys would otherwise be taken as this message's status
            // and as an unknown field.
            instance.RepaireReceipts.Add(RepairReceipt.DeserializeLengthDelimited(stream));
          continue;
        }
      }
      return instance;
    }

    public static PBWeaponRepairReceiptResp DeserializeLengthDelimited(Stream stream, PBWeaponRepairReceiptResp instance)
    {
      if(instance.RepaireReceipts == null)
        instance.RepaireReceipts = new List<RepairReceipt>();
      long length = ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) throw new EndOfStreamException();

        switch(keyByte)
        {
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field_id = key.Field;
            if(field_id == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          case 8:
            instance.status = (Status)ProtocolParser.ReadUInt64(stream);
          continue;
          case 18:
            instance.RepaireReceipts.Add(RepairReceipt.DeserializeLengthDelimited(stream));
          continue;
        }
      }
      // Also catches a nested entry whose declared length carried the read past the outer limit.
      if (stream.Position != limit) throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static PBWeaponRepairReceiptResp DeserializeLength(Stream stream, int length, PBWeaponRepairReceiptResp instance)
    {
      if(instance.RepaireReceipts == null)
        instance.RepaireReceipts = new List<RepairReceipt>();
      long limit = stream.Position + length;
      while(stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) throw new EndOfStreamException();

        switch(keyByte)
        {
          default:
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field_id = key.Field;
            if(field_id == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          case 8:
            instance.status = (Status)ProtocolParser.ReadUInt64(stream);
          continue;
          case 18:
            instance.RepaireReceipts.Add(RepairReceipt.DeserializeLengthDelimited(stream));
          continue;
        }
      }
      if (stream.Position != limit) throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    public static void Serialize(Stream stream, PBWeaponRepairReceiptResp instance)
    {
      // One pooled stream is reused for every receipt and returned to ProtocolParser.Stack once
      // the loop ends.
      var memStream = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      // Status is always written, so even a message with no receipts is at least key 08 plus one
      // varint byte.
      ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
      if (instance.RepaireReceipts != null)
      {
        foreach (var receipt in instance.RepaireReceipts)
        {
            stream.WriteByte(18);
            // Clears the previous receipt's bytes. Without this step, each entry would also carry
            // every earlier entry.
            memStream.SetLength(0);
            RepairReceipt.Serialize(memStream, receipt);
            uint receiptLength = (uint)memStream.Length;
            ProtocolParser.WriteUInt32(stream, receiptLength);
            // GetBuffer exposes the stream's underlying array, which can be longer than the data,
            // so only receiptLength bytes are copied. Status 1 with WeaponId 9 writes the hex
            // bytes 12 04 08 01 10 09.
            stream.Write(memStream.GetBuffer(), 0, (int)receiptLength);
        }
      }
      ProtocolParser.Stack.Push(memStream);
    }

    public static byte[] SerializeToBytes(PBWeaponRepairReceiptResp instance)
    {
        using (var stream = new MemoryStream())
        {
            Serialize(stream, instance);
            return stream.ToArray();
        }
    }

    /// <summary>
    /// The prefix is the byte count of the whole encoded body, nested receipts included.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBWeaponRepairReceiptResp instance)
    {
          var data = SerializeToBytes(instance);
          ProtocolParser.WriteUInt32(stream, (uint)data.Length);
          stream.Write(data, 0, data.Length);
    }
  }
}
