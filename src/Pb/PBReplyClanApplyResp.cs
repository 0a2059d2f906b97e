/*
 * Reads and writes a protocol buffer message with one varint field, field 1, holding a Status
 * value, using the SilentOrbit ProtocolParser helpers. The overloads that take a byte array, or no
 * instance, only create an instance or wrap the input, then reach one of two parse loops.
 * Deserialize(Stream, instance) reads until the stream ends. DeserializeLength stops at a byte
 * limit, and DeserializeLengthDelimited first reads that limit from a varint prefix. Serialize
 * writes the field unconditionally; SerializeToBytes and SerializeLengthDelimited build on it, and
 * the Serializer and Deserializer overrides call these static methods on the current object.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Pb
{
    [global::System.Serializable]
    public class PBReplyClanApplyResp : PBBase
    {
    
        public PBReplyClanApplyResp() {}
        /// <summary>
        /// Creates a fresh instance and fills it until the stream ends, so any bytes after this
        /// message in the same stream would be parsed as part of it.
        /// </summary>
        public static PBReplyClanApplyResp Deserialize(Stream stream)
        {
            PBReplyClanApplyResp instance = new PBReplyClanApplyResp();
            PBReplyClanApplyResp.Deserialize(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Reads a varint length prefix and then exactly that many bytes; this is the form to use
        /// when several messages share one stream, paired with SerializeLengthDelimited.
        /// </summary>
        public static PBReplyClanApplyResp DeserializeLengthDelimited(Stream stream)
        {
            PBReplyClanApplyResp instance = new PBReplyClanApplyResp();
            PBReplyClanApplyResp.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static PBReplyClanApplyResp DeserializeLength(Stream stream, int length)
        {
            PBReplyClanApplyResp instance = new PBReplyClanApplyResp();
            PBReplyClanApplyResp.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        public static PBReplyClanApplyResp Deserialize(byte[] buffer)
        {
            PBReplyClanApplyResp instance = new PBReplyClanApplyResp();
            using (var ms = new MemoryStream(buffer))
                PBReplyClanApplyResp.Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Fills the given instance in place rather than a new one; fields not present in the
        /// buffer keep their current values.
        /// </summary>
        public static PBReplyClanApplyResp Deserialize(byte[] buffer, PBReplyClanApplyResp instance)
        {
            using (var ms = new MemoryStream(buffer))
                PBReplyClanApplyResp.Deserialize(ms, instance);
            return instance;
        }
        
        public static PBReplyClanApplyResp Deserialize(Stream stream, PBReplyClanApplyResp instance)
        {
            while (true)
            {
                // End of stream (-1) is the normal end of a message here, because this overload
                // has no length to check against.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                
                    // Key byte 8 is field 1 with wire type 0 (varint), i.e. (1 << 3) | 0. If field
                    // 1 appears twice, the later value overwrites the earlier one. The enum cast
                    // does no range check, so a wire value such as 9 is stored even though Status
                    // has no member for it.
                    case 8:
                        
                        instance.status = (Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        
                        continue;
                    default:
                        
                        // Any other first byte lands here, including field 1 with another wire
                        // type, such as byte 10 (field 1, length-delimited). ReadKey completes
                        // multi-byte keys and SkipKey discards the payload, so unknown fields are
                        // tolerated.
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
            
        public static PBReplyClanApplyResp DeserializeLengthDelimited(Stream stream, PBReplyClanApplyResp instance)
        {
            long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            return PBReplyClanApplyResp.DeserializeLength(stream, (int)length, instance);
        }
        
        public static PBReplyClanApplyResp DeserializeLength(Stream stream, int length, PBReplyClanApplyResp instance)
        {
            // The limit is an absolute stream position, so the stream must support Position.
            // Parsing stops exactly at the limit, and a value that crosses it raises "Read past
            // max limit".
            long limit = stream.Position + length;
            while (true)
            {
                if(stream.Position >= limit)
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                
                int keyByte = stream.ReadByte();
                // Unlike the unbounded overload, running out of bytes before the limit is an error
                // here, since the prefix promised more data.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                
                    case 8:
                        
                        instance.status = (Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        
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
            
        
        public static void Serialize(Stream stream, PBReplyClanApplyResp instance)
        {
            // The stack taken from ProtocolParser.Stack is pushed back at the end; keep these two
            // calls paired when the method changes.
            var stack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // The field is written even when status is SUCCESS (0), so a serialized message is
            // never empty: SUCCESS encodes as 08 00 and FAILURE as 08 03.
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);
        }
        
        public static byte[] SerializeToBytes(PBReplyClanApplyResp instance)
        {
            using (var ms = new MemoryStream())
            {
                PBReplyClanApplyResp.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// Writes the body length as a varint, then the body; for status FAILURE the output is 02
        /// 08 03, which DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PBReplyClanApplyResp instance)
        {
            byte[] buffer = PBReplyClanApplyResp.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
        
        
        /// <summary>
        /// Defaults to SUCCESS, value 0, until it is set or read from a message that carries field
        /// 1.
        /// </summary>
        public Status status {get;set;}
        
        public enum Status 
        {
            SUCCESS = 0,
            ERROR_CLAN_BELONG_ALREADY = 1,
            ERROR_CLAN_MEMBER_OVER = 2,
            FAILURE = 3,
        }
        public enum CommandNo 
        {
            COMMAND_NO = 50711,
        }
        
        /// <summary>
        /// Reports the fixed command number 50711 declared in CommandNo.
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
                PBReplyClanApplyResp.Serialize(ms, this);
                // MemoryStream.ToArray still returns the contents after Close, so closing before
                // copying is valid.
                ms.Close();
                results = ms.ToArray();
            }
            return results;
        }
        public override object Deserializer(byte[] i_Buffer)
        {
            // Fills this object in place and returns it, so the caller gets the same reference
            // back.
            return PBReplyClanApplyResp.Deserialize(i_Buffer, this);
        }
    }
}
