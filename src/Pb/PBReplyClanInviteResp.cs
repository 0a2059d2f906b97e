/*
 * Encodes and decodes a protocol buffer message whose only field, field 1, is a varint holding a
 * Status value, using the SilentOrbit ProtocolParser helpers. Deserialize reads keys until the
 * stream ends. DeserializeLength reads them up to a byte limit, and DeserializeLengthDelimited
 * takes that limit from a varint prefix; the remaining overloads only supply a new instance or
 * wrap a byte array. Serialize writes the field every time, SerializeToBytes and
 * SerializeLengthDelimited wrap it, and the Serializer and Deserializer overrides apply them to
 * the current object.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Pb
{
    [global::System.Serializable]
    public class PBReplyClanInviteResp : PBBase
    {
    
        public PBReplyClanInviteResp() {}
        /// <summary>
        /// Returns a new instance parsed to the end of the stream; an empty stream yields status
        /// SUCCESS, the enum's zero value.
        /// </summary>
        public static PBReplyClanInviteResp Deserialize(Stream stream)
        {
            PBReplyClanInviteResp instance = new PBReplyClanInviteResp();
            PBReplyClanInviteResp.Deserialize(stream, instance);
            return instance;
        }
        
        public static PBReplyClanInviteResp DeserializeLengthDelimited(Stream stream)
        {
            PBReplyClanInviteResp instance = new PBReplyClanInviteResp();
            PBReplyClanInviteResp.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Reads at most length bytes from the current position and stops there, leaving any
        /// following data in the stream for the next reader.
        /// </summary>
        public static PBReplyClanInviteResp DeserializeLength(Stream stream, int length)
        {
            PBReplyClanInviteResp instance = new PBReplyClanInviteResp();
            PBReplyClanInviteResp.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        /// <summary>
        /// An empty array yields a default instance rather than an error, because the loop ends at
        /// the first read.
        /// </summary>
        public static PBReplyClanInviteResp Deserialize(byte[] buffer)
        {
            PBReplyClanInviteResp instance = new PBReplyClanInviteResp();
            using (var ms = new MemoryStream(buffer))
                PBReplyClanInviteResp.Deserialize(ms, instance);
            return instance;
        }
        
        public static PBReplyClanInviteResp Deserialize(byte[] buffer, PBReplyClanInviteResp instance)
        {
            using (var ms = new MemoryStream(buffer))
                PBReplyClanInviteResp.Deserialize(ms, instance);
            return instance;
        }
        
        public static PBReplyClanInviteResp Deserialize(Stream stream, PBReplyClanInviteResp instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                
                    // Byte 8 is the whole one-byte key for field 1, varint. The value is cast
                    // straight to Status, so 7 becomes ERROR_EXCEED_APPLICATIONS_NUMBER, while 12
                    // is kept as an unnamed value.
                    case 8:
                        
                        instance.status = (Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        
                        continue;
                    default:
                        
                        // First bytes other than 8 take the generic path: ReadKey finishes
                        // decoding the key, a field number of 0 is rejected as corrupt input, and
                        // SkipKey advances past the payload according to its wire type.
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
            
        public static PBReplyClanInviteResp DeserializeLengthDelimited(Stream stream, PBReplyClanInviteResp instance)
        {
            // The prefix is read as a 32-bit varint and narrowed to int before it becomes the byte
            // limit.
            long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            return PBReplyClanInviteResp.DeserializeLength(stream, (int)length, instance);
        }
        
        public static PBReplyClanInviteResp DeserializeLength(Stream stream, int length, PBReplyClanInviteResp instance)
        {
            long limit = stream.Position + length;
            while (true)
            {
                // Reaching exactly the limit ends parsing; being past it means the last value ran
                // over the message boundary, which is reported as an error.
                if(stream.Position >= limit)
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                
                int keyByte = stream.ReadByte();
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
            
        
        public static void Serialize(Stream stream, PBReplyClanInviteResp instance)
        {
            var stack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // SUCCESS still produces 08 00 because the field is always emitted; ERROR_HAVE_JOINED
            // produces 08 03.
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);
        }
        
        public static byte[] SerializeToBytes(PBReplyClanInviteResp instance)
        {
            using (var ms = new MemoryStream())
            {
                PBReplyClanInviteResp.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// The output is the varint length followed by the body, e.g. 02 08 03, which is the form
        /// DeserializeLengthDelimited expects.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PBReplyClanInviteResp instance)
        {
            byte[] buffer = PBReplyClanInviteResp.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
        
        
        /// <summary>
        /// Starts as SUCCESS (0), and a parse that never meets field 1 leaves it there.
        /// </summary>
        public Status status {get;set;}
        
        public enum Status 
        {
            SUCCESS = 0,
            ERROR_CLAN_NOT_FOUND = 1,
            ERROR_CLAN_MEMBER_OVER = 2,
            ERROR_HAVE_JOINED = 3,
            ERROR_DIFFERENT_CLAN = 4,
            ERROR_EXCEED_REPLY_TIME_LIMIT = 5,
            ERROR_CLAN_APPLY_ALREADY = 6,
            ERROR_EXCEED_APPLICATIONS_NUMBER = 7,
        }
        public enum CommandNo 
        {
            COMMAND_NO = 50211,
        }
        
        /// <summary>
        /// Returns 50211 from CommandNo for this message type.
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
                PBReplyClanInviteResp.Serialize(ms, this);
                ms.Close();
                results = ms.ToArray();
            }
            return results;
        }
        public override object Deserializer(byte[] i_Buffer)
        {
            // Overwrites the fields of this instance from the buffer and returns this same object.
            return PBReplyClanInviteResp.Deserialize(i_Buffer, this);
        }
    }
}
