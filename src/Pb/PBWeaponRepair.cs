/*
 * Holds one 64-bit WeaponId and converts it to and from protobuf wire bytes with the SilentOrbit
 * ProtocolParser varint helpers, and reports 40310 through CmdNo. Serializer and Deserializer are
 * the PBBase overrides: they route to the static Serialize and to the Deserialize overload that
 * fills an existing instance. Every read path ends in one of three loops, which differ only in
 * where they stop: at end of stream, at a varint length prefix read first, or at a length the
 * caller gives. Only key byte 8 (field 1, wire type varint) is kept, and every other key is
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using UnityEngine;
namespace Pb {
  [global::System.Serializable]
  public class PBWeaponRepair : PBBase {
    public PBWeaponRepair()
    {
    }

    /// <summary>
    /// Sets WeaponId from i_BlgID so the message can be built in one step.
    /// </summary>
    public PBWeaponRepair(long i_BlgID)
    {
      WeaponId = i_BlgID;
    }

    private long _WeaponId;
    public long WeaponId
    {
      get { return _WeaponId; }
      set { _WeaponId = value; }
    }

    public enum CommandNo
    {
	    COMMAND_NO=40310,
    }

    public override uint CmdNo
    {
	    get
	    {
		    return (uint)CommandNo.COMMAND_NO;
	    }
    }
		
    /// <summary>
    /// Writes into a fresh MemoryStream, and ToArray still returns its contents after Close. The
    /// result is the whole encoded message: WeaponId 5 gives the hex bytes 08 05.
    /// </summary>
    public override byte[] Serializer()
    {
        using (var memStream = new MemoryStream())
        { 
            PBWeaponRepair.Serialize(memStream, this);
            memStream.Close();
            return memStream.ToArray();
        }
    }
		
    public override object Deserializer(byte[] i_Buffer)
    {
        // Fills this object in place rather than making a new one, and returns it.
        return PBWeaponRepair.Deserialize(i_Buffer, this);
    }
		
    public override string GetDesc()
    {
      return  new StringBuilder()
	      .Append("WeapBlgID: " + WeaponId)
	      .ToString();
    }

    public static PBWeaponRepair Deserialize(Stream stream)
    {
      PBWeaponRepair instance = new PBWeaponRepair();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBWeaponRepair DeserializeLengthDelimited(Stream stream)
    {
      PBWeaponRepair instance = new PBWeaponRepair();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBWeaponRepair DeserializeLength(Stream stream, int length)
    {
      PBWeaponRepair instance = new PBWeaponRepair();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBWeaponRepair Deserialize(byte[] buffer)
    {
        PBWeaponRepair instance = new PBWeaponRepair();
        using (var stream = new MemoryStream(buffer))
        {
            Deserialize(stream, instance);
        }
        return instance;
    }

    public static PBWeaponRepair Deserialize(byte[] buffer, PBWeaponRepair instance)
    {
        using (var ms = new MemoryStream(buffer))
        {
            Deserialize(ms, instance);
        }
        return instance;
    }
    
    public static PBWeaponRepair Deserialize(Stream stream, PBWeaponRepair instance)
    {
      // Reads keys until ReadByte returns -1, so all the rest of the stream is taken as one
      // message. A repeated field 1 overwrites WeaponId, so the last value wins.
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
            // Any key other than 8 is decoded fully so that SkipKey can jump over its payload by
            // wire type. Field 0 is not a legal protobuf field number and is treated as a corrupt
            // stream.
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field_id = key.Field;
            if(field_id == 0)
              throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            ProtocolParser.SkipKey(stream, key);
            continue;
          case 8:
            // The varint is read unsigned and cast back. A negative WeaponId, which is written as
            // a ten-byte varint, therefore returns as the same long.
            instance.WeaponId = (long)ProtocolParser.ReadUInt64(stream);
          continue;
        }
      }
      return instance;
    }
    
    public static PBWeaponRepair DeserializeLengthDelimited(Stream stream, PBWeaponRepair instance)
    {
      // The varint length prefix comes first, and the limit is an absolute position, so the stream
      // must report Position.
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
            instance.WeaponId = (long)ProtocolParser.ReadUInt64(stream);
          continue;
        }
      }
      // A field whose bytes run over the limit leaves Position past it, and this rejects that
      // case.
      if (stream.Position != limit) throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static PBWeaponRepair DeserializeLength(Stream stream, int length, PBWeaponRepair instance)
    {
      // Works like the length-delimited loop, except that the caller supplies the length instead
      // of a prefix being read.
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
            instance.WeaponId = (long)ProtocolParser.ReadUInt64(stream);
          continue;
        }
      }
      if (stream.Position != limit) throw new ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    public static void Serialize(Stream stream, PBWeaponRepair instance)
    {
      var memStream = ProtocolParser.Stack.Pop();
      // Field 1 is always written, even when WeaponId is 0, so the smallest message is the two hex
      // bytes 08 00.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.WeaponId);
      ProtocolParser.Stack.Push(memStream);
    }
    
    public static byte[] SerializeToBytes(PBWeaponRepair instance)
    {
        using (var stream = new MemoryStream())
        {
            Serialize(stream, instance);
            return stream.ToArray();
        }
    }
    
    /// <summary>
    /// Encodes to a separate array first because the length prefix must be known before the body is
    /// written.
    /// </summary>
    public static void SerializeLengthDelimited(Stream stream, PBWeaponRepair instance)
    {
          var data = SerializeToBytes(instance);
          ProtocolParser.WriteUInt32(stream, (uint)data.Length);
          stream.Write(data, 0, data.Length);
    }
  }
}
