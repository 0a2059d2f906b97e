/*
 * Encodes and decodes one health-change event as a protocol-buffer message with three fields: the
 * instigator's network ID and the health attribute as varints (fields 1 and 2), and the amount as
 * a 32-bit float (field 3). Set copies an SAddHealthInfo into the properties and turns its
 * instigator object into a network ID; Get rebuilds the struct by looking that ID up again. The
 * static Deserialize variants differ only in where reading stops: at end of stream, after a varint
 * length prefix, or after a byte count the caller gives. All of them skip unknown fields and leave
 * absent fields as they were.
 */
using pb = global::SilentOrbit.ProtocolBuffers;
using global::System;
using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.IO;
using global::System.Text;
using UnityEngine;

namespace Pb {
  [global::System.Serializable]
  public class CPBAddHealthInfo  : PBBase  {
    /// <summary>
    /// A fresh instance starts from Clear's defaults, so fields missing from an incoming message
    /// decode as -1, 0 and 0.
    /// </summary>
    public CPBAddHealthInfo() 
    {
      Clear();
    }

    public CPBAddHealthInfo(ref SAddHealthInfo i_Info)
    {
      Set(ref i_Info);
    }

    static public CPBAddHealthInfo Deserialize(Stream stream)
    {
      var instance = new CPBAddHealthInfo();
      Deserialize(stream, instance);
      return instance;
    }

    static public CPBAddHealthInfo DeserializeLengthDelimited(Stream stream)
    {
      var instance = new CPBAddHealthInfo();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    static public CPBAddHealthInfo DeserializeLength(Stream stream, int length)
    {
      var instance = new CPBAddHealthInfo();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    static public CPBAddHealthInfo Deserialize(byte[] buffer)
    {
      var instance = new CPBAddHealthInfo();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Fills the given instance rather than a new one, so any field not present in the buffer keeps
    /// its earlier value.
    /// </summary>
    static public CPBAddHealthInfo Deserialize(byte[] buffer, CPBAddHealthInfo instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    static public CPBAddHealthInfo Deserialize(Stream stream, CPBAddHealthInfo instance)
    {
      BinaryReader br = new BinaryReader(stream);
      while(true)
      {
        // The first byte is matched against the one-byte keys this message knows before falling
        // back to a full varint key read; a clean end of stream (-1) ends the message.
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          break;
        switch (keyByte) {

          default: {
            var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
            var field = key.Field;
            // Field number 0 is never valid in protobuf, so it signals a corrupt or misaligned
            // stream.
            if(field == 0)
              throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb.ProtocolParser.SkipKey(stream, key);
            continue;
          }
          // Key 8 is field 1 with varint wire type. Casting the 64-bit value to int keeps the low
          // 32 bits, so -1, written as ten bytes of sign-extended varint, comes back as -1.
          case 8: {
            instance.instigatorNetworkId = (int)pb.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 16: {
            instance.addHealthAttr = (int)pb.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          // Key 29 is field 3 (29 >> 3) with wire type 5, a fixed 32-bit value, which BinaryReader
          // reads as a little-endian float.
          case 29: {
            instance.addHealth = br.ReadSingle();
            
            continue;
          }

        }
      }
      

      return instance;
    }

    static public CPBAddHealthInfo DeserializeLengthDelimited(Stream stream, CPBAddHealthInfo instance)
    {
      BinaryReader br = new BinaryReader(stream);
      // The varint prefix gives the message length. Adding the current position turns it into an
      // absolute end offset, so the stream must support Position.
      long limit = pb.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while(true)
      {
        // Landing exactly on the limit ends the message; being past it means the last field ran
        // across the boundary.
        if(stream.Position >= limit)
          if(stream.Position == limit)
            break;
          else
            throw new pb.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        // Unlike the unbounded variant, reaching end of stream before the limit is an error,
        // because the prefix promised more bytes.
        if(keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {

          default: {
            var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
            var field = key.Field;
            if(field == 0)
              throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb.ProtocolParser.SkipKey(stream, key);
            continue;
          }
          case 8: {
            instance.instigatorNetworkId = (int)pb.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 16: {
            instance.addHealthAttr = (int)pb.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 29: {
            instance.addHealth = br.ReadSingle();
            
            continue;
          }

        }
      }
      

      return instance;
    }

    static public CPBAddHealthInfo DeserializeLength(Stream stream, int length, CPBAddHealthInfo instance)
    {
      BinaryReader br = new BinaryReader(stream);
      // Same bounded loop as DeserializeLengthDelimited, but the caller supplies the byte count
      // instead of reading a prefix from the stream.
      long limit = stream.Position + length;
      while(true)
      {
        if(stream.Position >= limit)
          if(stream.Position == limit)
            break;
          else
            throw new pb.ProtocolBufferException("Read past max limit");
        int keyByte = stream.ReadByte();
        if(keyByte == -1)
          throw new EndOfStreamException();
        switch (keyByte) {

          default: {
            var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
            var field = key.Field;
            if(field == 0)
              throw new pb.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb.ProtocolParser.SkipKey(stream, key);
            continue;
          }
          case 8: {
            instance.instigatorNetworkId = (int)pb.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 16: {
            instance.addHealthAttr = (int)pb.ProtocolParser.ReadUInt64(stream);
            
            continue;
          }
          case 29: {
            instance.addHealth = br.ReadSingle();
            
            continue;
          }

        }
      }
      

      return instance;
    }

    /// <summary>
    /// All three fields are always written in order 1, 2, 3, even when they hold their defaults.
    /// </summary>
    static public void Serialize(Stream stream, CPBAddHealthInfo instance)
    {
      BinaryWriter bw = new BinaryWriter(stream);
      MemoryStream msField = pb.ProtocolParser.Stack.Pop();

      // int32 instigatorNetworkId = 1 [default = -1];
      stream.WriteByte(8);
      // Casting an int to ulong sign-extends, so negative values such as the default -1 take the
      // full ten varint bytes.
      pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.instigatorNetworkId);
      // int32 addHealthAttr = 2 [default = 0];
      stream.WriteByte(16);
      pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.addHealthAttr);
      
      stream.WriteByte(29);
      // BinaryWriter writes the float as four little-endian bytes, matching the ReadSingle calls
      // in the readers.
      bw.Write(instance.addHealth);
      pb.ProtocolParser.Stack.Push(msField);
    }

    static public byte[] SerializeToBytes(CPBAddHealthInfo instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    static public void SerializeLengthDelimited(Stream stream, CPBAddHealthInfo instance)
    {
      // The body is serialized into a buffer first because its length must be written as a varint
      // ahead of it.
      var bytes = global::Pb.CPBAddHealthInfo.SerializeToBytes(instance);
      pb.ProtocolParser.WriteUInt32(stream, (uint) bytes.Length);
      stream.Write(bytes, 0, bytes.Length);
    }

    public int instigatorNetworkId{ get; set; }

    public int addHealthAttr{ get; set; }

    public float addHealth{ get; set; }

    public override byte[] Serializer()
    {
      using (var ms = new MemoryStream()) 
      {    
        Serialize(ms, this);
        // MemoryStream.ToArray still returns the contents after Close.
        ms.Close();
        return ms.ToArray();
      } 
    }

    public override object Deserializer( byte[] i_Buffer )
    {
      // Decodes into this instance, so absent fields keep their current values.
      return Deserialize( i_Buffer, this );
    }

    public void Clear() 
    {
      // -1 is the same value Set uses for a missing instigator.
      instigatorNetworkId = -1;
      addHealthAttr = 0;
      addHealth = 0f;
    }

    public void Set( ref SAddHealthInfo i_Info )
    {
      // A null instigator is encoded as -1. Otherwise the object's network ID is sent so the
      // receiver can look it up.
      instigatorNetworkId = i_Info.instigator == null ? -1 : i_Info.instigator.GetNetworkID();

      addHealthAttr = (int)i_Info.eAddHealthAttr;
      addHealth = i_Info.addHealth;
    }

    public void Get( out SAddHealthInfo o_Info )
    {
      // The ID is resolved back to a local object through CNetworkManager. The pawn is then taken
      // from that object's APawn component, or left null when no object is returned.
      o_Info.instigator = CNetworkManager.FindGameObject( instigatorNetworkId );
      
      o_Info.instigatorPawn = o_Info.instigator == null ? null : o_Info.instigator.GetComponent<APawn>();
      o_Info.eAddHealthAttr = (EAddHealthAttr)addHealthAttr;
      o_Info.addHealth = addHealth;
    }


  }
}
