/*
 * Serializes and parses a protocol buffer message with one varint field, field 1, carrying a
 * Result value, built on the SilentOrbit ProtocolParser helpers. Every creating or byte-array
 * overload leads to one of two loops: the end-of-stream loop in Deserialize, or the limit-bounded
 * loop in DeserializeLength. DeserializeLengthDelimited feeds that second loop with a varint
 * length prefix. Writing goes the other way: Serialize emits the field, SerializeToBytes captures
 * it in memory and SerializeLengthDelimited prefixes its length. The Serializer and Deserializer
 * overrides run these static methods on the current object.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Pb
{
    [global::System.Serializable]
    public class PBReviewResult : PBBase
    {
    
        public PBReviewResult() {}
        /// <summary>
        /// Reads until ReadByte returns -1, so the caller must pass a stream that holds just this
        /// message.
        /// </summary>
        public static PBReviewResult Deserialize(Stream stream)
        {
            PBReviewResult instance = new PBReviewResult();
            PBReviewResult.Deserialize(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Use this for messages framed with a length prefix, as written by
        /// SerializeLengthDelimited.
        /// </summary>
        public static PBReviewResult DeserializeLengthDelimited(Stream stream)
        {
            PBReviewResult instance = new PBReviewResult();
            PBReviewResult.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static PBReviewResult DeserializeLength(Stream stream, int length)
        {
            PBReviewResult instance = new PBReviewResult();
            PBReviewResult.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        /// <summary>
        /// Wraps the array in a MemoryStream, so the whole array is parsed as a single message.
        /// </summary>
        public static PBReviewResult Deserialize(byte[] buffer)
        {
            PBReviewResult instance = new PBReviewResult();
            using (var ms = new MemoryStream(buffer))
                PBReviewResult.Deserialize(ms, instance);
            return instance;
        }
        
        public static PBReviewResult Deserialize(byte[] buffer, PBReviewResult instance)
        {
            using (var ms = new MemoryStream(buffer))
                PBReviewResult.Deserialize(ms, instance);
            return instance;
        }
        
        public static PBReviewResult Deserialize(Stream stream, PBReviewResult instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                
                    // 8 = (field 1 << 3) | wire type 0. The varint is cast directly to Result:
                    // DISSATISFIED_NOACTION arrives as 08 04, and numbers outside 0 to 4 are kept
                    // as unnamed values.
                    case 8:
                        
                        instance.result = (Result)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        
                        continue;
                    default:
                        
                        // Unknown fields are skipped instead of rejected, so data with extra
                        // fields still parses; only a decoded field number of 0 aborts with an
                        // exception.
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint fieldId = key.Field;
                        if (fieldId == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
            
        public static PBReviewResult DeserializeLengthDelimited(Stream stream, PBReviewResult instance)
        {
            long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            return PBReviewResult.DeserializeLength(stream, (int)length, instance);
        }
        
        public static PBReviewResult DeserializeLength(Stream stream, int length, PBReviewResult instance)
        {
            // The limit is absolute: a two-byte body starting at Position 10 gives limit 12, which
            // is reached after reading 08 and one value byte.
            long limit = stream.Position + length;
            while (true)
            {
                if(stream.Position >= limit)
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                
                int keyByte = stream.ReadByte();
                // Data that ends before the limit is a truncated message, so this throws instead
                // of returning a partial result.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                
                    case 8:
                        
                        instance.result = (Result)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        
                        continue;
                    default:
                        
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint fieldId = key.Field;
                        if (fieldId == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
            
        
        public static void Serialize(Stream stream, PBReviewResult instance)
        {
            // The stack borrowed from ProtocolParser.Stack is pushed back at the end; keep the two
            // calls paired when adding fields.
            var stack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // result is written even at its zero value, SATISFIED_REVIEW, giving 08 00, so the
            // field is never omitted.
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.result);
            
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);
        }
        
        public static byte[] SerializeToBytes(PBReviewResult instance)
        {
            using (var ms = new MemoryStream())
            {
                PBReviewResult.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// For DISSATISFIED_REQUEST this writes 02 08 03: length 2, then the key and the value.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PBReviewResult instance)
        {
            byte[] buffer = PBReviewResult.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
        
        
        /// <summary>
        /// Defaults to SATISFIED_REVIEW, value 0, and is left unchanged by a parse that finds no
        /// field 1.
        /// </summary>
        public Result result {get;set;}
        
        public enum Result 
        {
            SATISFIED_REVIEW = 0,
            SATISFIED_AFTER = 1,
            SATISFIED_NOACTION = 2,
            DISSATISFIED_REQUEST = 3,
            DISSATISFIED_NOACTION = 4,
        }
        public enum CommandNo 
        {
            COMMAND_NO = 101110,
        }
        
        /// <summary>
        /// Returns the fixed command number 101110 declared in CommandNo.
        /// </summary>
        public override uint CmdNo {
            get {
                return (uint)CommandNo.COMMAND_NO;
            }
        }
        
        public override byte[] Serializer()
        {
            byte[] results;
            using (var ms = new System.IO.MemoryStream())
            {
                PBReviewResult.Serialize(ms, this);
                // Closing first is harmless, since MemoryStream.ToArray works on a closed stream.
                ms.Close();
                results = ms.ToArray();
            }
            return results;
        }
        public override object Deserializer(byte[] i_Buffer)
        {
            // Deserializes into this object instead of a new one and returns it.
            return PBReviewResult.Deserialize(i_Buffer, this);
        }
    }
}
