/*
 * Defines a message with no fields. Its serializer writes no bytes and its deserializers read and
 * discard every field they meet, so the class conveys only its type through CmdNo. The decoding
 * entry points follow the same three shapes as the other Pb messages: unbounded, length-prefixed
 * and caller-bounded input. Serializer and Deserializer adapt these to PBBase.
 */
using System.Collections.Generic;

namespace Pb {
  [System.Serializable]
  public class PBDispatch : PBBase {
    public enum CommandNo {
      COMMAND_NO = 1010
    }

    public PBDispatch() { }
    
    public static PBDispatch Deserialize(System.IO.Stream stream)
    {
      PBDispatch instance = new PBDispatch();
      PBDispatch.Deserialize(stream, instance);
      return instance;
    }
    
    public static PBDispatch DeserializeLengthDelimited(System.IO.Stream stream)
    {
      PBDispatch instance = new PBDispatch();
      PBDispatch.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static PBDispatch DeserializeLength(System.IO.Stream stream, int length)
    {
      PBDispatch instance = new PBDispatch();
      PBDispatch.DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static PBDispatch Deserialize(byte[] buffer)
    {
      PBDispatch instance = new PBDispatch();
      using(System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        PBDispatch.Deserialize(ms, instance);
      return instance;
    }
    
    public static PBDispatch Deserialize(byte[] buffer, PBDispatch instance)
    {
      using(System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        PBDispatch.Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// No field is recognised, so every key is decoded by ReadKey and its payload skipped. Reading
    /// stops at end of stream, and field number 0 raises an exception as a sign of misalignment.
    /// </summary>
    public static PBDispatch Deserialize(System.IO.Stream stream, PBDispatch instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
        break;
        {
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if(field == 0)
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
      }
      return instance;
    }
    
    /// <summary>
    /// Reads a varint length, then skips fields until the position reaches the start position plus
    /// that length. Running out of data before then throws, and ending past the limit throws
    /// afterwards.
    /// </summary>
    public static PBDispatch DeserializeLengthDelimited(System.IO.Stream stream, PBDispatch instance)
    {
      long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        {
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if(field == 0)
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
      }
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    /// <summary>
    /// Same as DeserializeLengthDelimited except that the length is passed in, so no prefix is
    /// read.
    /// </summary>
    public static PBDispatch DeserializeLength(System.IO.Stream stream, int length, PBDispatch instance)
    {
      long limit = stream.Position + length;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        {
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if(field == 0)
          throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          
          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
        }
      }
      if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    /// <summary>
    /// Nothing is written to the stream, so the encoded message is empty.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, PBDispatch instance)
    {
      System.IO.MemoryStream msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    /// <summary>
    /// With an empty body this writes only the varint 0, a single zero byte.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBDispatch instance)
    {
      byte[] data = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
    
    public static byte[] SerializeToBytes(PBDispatch instance)
    {
      using(System.IO.MemoryStream ms = new System.IO.MemoryStream())
        {
          PBDispatch.Serialize(ms, instance);
          return ms.ToArray();
        }
    }
    
    public override uint CmdNo {
      get {
        return (uint) CommandNo.COMMAND_NO;
      }
    }

    /// <summary>
    /// Returns an empty array because Serialize writes nothing; ToArray works even after Close.
    /// </summary>
    public override byte[] Serializer(){
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream ())
      {
        PBDispatch.Serialize(ms, this);
        ms.Close();
        return ms.ToArray();
      }
    }
    
    /// <summary>
    /// Skips whatever fields the buffer holds and returns this object with no state changed.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer){
      return Deserialize(i_Buffer, this);
    }
  }
}
