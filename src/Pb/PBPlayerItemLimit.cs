/*
 * Defines a protocol buffer message with no fields of its own, identified by command number 60200.
 * Serialize writes no bytes, so SerializeToBytes yields an empty array and
 * SerializeLengthDelimited writes only a zero length prefix. The readers still walk the wire
 * format, so any incoming fields are consumed and discarded. They stop at end of stream or at the
 * given length and reject field number 0. Serializer, Deserializer, CmdNo and GetDesc fit these
 * static methods to the PBBase contract.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
    [global::System.Serializable]
    public class PBPlayerItemLimit : PBBase
    {
        public enum CommandNo
        {
            COMMAND_NO = 60200,
        }

        public PBPlayerItemLimit()
        {
        }
        
        public static PBPlayerItemLimit Deserialize(System.IO.Stream stream){PBPlayerItemLimit instance = new PBPlayerItemLimit();Deserialize(stream, instance);return instance;}
        
        public static PBPlayerItemLimit DeserializeLengthDelimited(System.IO.Stream stream){PBPlayerItemLimit instance = new PBPlayerItemLimit();DeserializeLengthDelimited(stream, instance);return instance;}
        
        public static PBPlayerItemLimit DeserializeLength(System.IO.Stream stream, int length){PBPlayerItemLimit instance = new PBPlayerItemLimit();DeserializeLength(stream, length, instance);return instance;}
        
        public static PBPlayerItemLimit Deserialize(byte[] buffer){PBPlayerItemLimit instance = new PBPlayerItemLimit();using (var ms = new System.IO.MemoryStream(buffer))Deserialize(ms, instance);return instance;}
        
        public static PBPlayerItemLimit Deserialize(byte[] buffer, PBPlayerItemLimit instance){using (var ms = new System.IO.MemoryStream(buffer))Deserialize(ms, instance);return instance;}
        
        /// <summary>
        /// With no known fields, every key is skipped, so the instance comes back unchanged and an
        /// empty buffer decodes as a valid message.
        /// </summary>
        public static PBPlayerItemLimit Deserialize(System.IO.Stream stream, PBPlayerItemLimit instance){
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // ReadKey is given the first key byte, which has already been read, along with the
                // stream, so a key longer than one byte can be read from where that byte left off.
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            
            
            
            
            return instance;
            
        }
    
        /// <summary>
        /// The prefix value is added to the position after the prefix to get an absolute end. For a
        /// zero prefix the loop body never runs and the check below passes.
        /// </summary>
        public static PBPlayerItemLimit DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerItemLimit instance){
            long length = ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)            {
                int keyByte = stream.ReadByte();
                if (keyByte < 0)
                    throw new System.IO.EndOfStreamException();
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            // If a skipped value ran past the end, Position overshoots and the message is
            // rejected.
            if(stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            
            
            
            return instance;
        }
    
        /// <summary>
        /// The caller gives the byte count; a length of 0 reads nothing and returns at once.
        /// </summary>
        public static PBPlayerItemLimit DeserializeLength(System.IO.Stream stream, int length, PBPlayerItemLimit instance){
            long limit = stream.Position + length;
            while (stream.Position < limit)            {
                int keyByte = stream.ReadByte();
                if (keyByte < 0)
                    throw new System.IO.EndOfStreamException();
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            if(stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            
            
            
            return instance;
        }
        
        /// <summary>
        /// Nothing is written between the paired Pop and Push, so the output is empty.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, PBPlayerItemLimit instance)
        {
            var msTag0 = ProtocolParser.Stack.Pop();
            ProtocolParser.Stack.Push(msTag0);
        }
        
        
        public static byte[] SerializeToBytes(PBPlayerItemLimit instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// For this message the output is always the single byte 0, which is the length prefix of
        /// an empty body.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerItemLimit instance)
        {
            var data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

        public override byte[] Serializer()
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decoding only skips fields, so this returns the same instance without changes.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return Deserialize(i_Buffer, this);
        }

        /// <summary>
        /// Always returns NO_PARAM, since there is no field to describe.
        /// </summary>
        public override string GetDesc()
        {
            return NO_PARAM;
        }
    }

}
