/*
 * Reads and writes a protocol buffer message with two varint fields, using the SilentOrbit
 * ProtocolParser helpers: field 1 carries ClanId as an int and field 2 carries reply as a Reply
 * value. The convenience overloads create an instance or wrap a byte array, then reach one of two
 * parse loops. One loop is bounded by the end of the stream; the other is bounded by a byte limit,
 * which DeserializeLengthDelimited reads from a varint prefix. Serialize always writes both
 * fields, field 1 then field 2, and the Serializer and Deserializer overrides apply these static
 * methods to the current object.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Pb
{
    [global::System.Serializable]
    public class PBReplyClanInvite : PBBase
    {
    
        public PBReplyClanInvite() {}
        /// <summary>
        /// Parses up to the end of the stream, so the stream must contain only this message.
        /// </summary>
        public static PBReplyClanInvite Deserialize(Stream stream)
        {
            PBReplyClanInvite instance = new PBReplyClanInvite();
            PBReplyClanInvite.Deserialize(stream, instance);
            return instance;
        }
        
        public static PBReplyClanInvite DeserializeLengthDelimited(Stream stream)
        {
            PBReplyClanInvite instance = new PBReplyClanInvite();
            PBReplyClanInvite.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static PBReplyClanInvite DeserializeLength(Stream stream, int length)
        {
            PBReplyClanInvite instance = new PBReplyClanInvite();
            PBReplyClanInvite.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        public static PBReplyClanInvite Deserialize(byte[] buffer)
        {
            PBReplyClanInvite instance = new PBReplyClanInvite();
            using (var ms = new MemoryStream(buffer))
                PBReplyClanInvite.Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Reuses the caller's instance: a buffer that carries only field 2 updates reply and
        /// leaves ClanId as it was.
        /// </summary>
        public static PBReplyClanInvite Deserialize(byte[] buffer, PBReplyClanInvite instance)
        {
            using (var ms = new MemoryStream(buffer))
                PBReplyClanInvite.Deserialize(ms, instance);
            return instance;
        }
        
        public static PBReplyClanInvite Deserialize(Stream stream, PBReplyClanInvite instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                
                    // Key byte 8 is field 1, varint. Casting the ulong to int keeps the low 32
                    // bits: the ten-byte varint written for ClanId -1 decodes to
                    // 0xFFFFFFFFFFFFFFFF, and the cast gives back -1.
                    case 8:
                        
                        instance.ClanId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        
                        continue;
                    // Key byte 16 is field 2, varint, i.e. (2 << 3) | 0. Fields may arrive in any
                    // order, and a repeated field keeps its last value.
                    case 16:
                        
                        instance.reply = (Reply)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        
                        continue;
                    default:
                        
                        // Keys not matched above, including the multi-byte keys of field numbers
                        // 16 and up, are decoded fully by ReadKey. Field 0 cannot occur in valid
                        // data; any other unknown field is skipped by SkipKey.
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
            
        public static PBReplyClanInvite DeserializeLengthDelimited(Stream stream, PBReplyClanInvite instance)
        {
            long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            return PBReplyClanInvite.DeserializeLength(stream, (int)length, instance);
        }
        
        public static PBReplyClanInvite DeserializeLength(Stream stream, int length, PBReplyClanInvite instance)
        {
            // Position plus length gives the absolute end offset: Position 5 and length 4 give
            // limit 9, and the loop ends cleanly only when reading lands exactly on 9.
            long limit = stream.Position + length;
            while (true)
            {
                if(stream.Position >= limit)
                    if(stream.Position == limit)
                        break;
                    else
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                
                int keyByte = stream.ReadByte();
                // Reaching end of stream before the limit means the length prefix overstated the
                // data, so it is treated as an error rather than as a normal end.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                
                    case 8:
                        
                        instance.ClanId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        
                        continue;
                    case 16:
                        
                        instance.reply = (Reply)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        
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
            
        
        public static void Serialize(Stream stream, PBReplyClanInvite instance)
        {
            var stack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Both fields are written unconditionally and in field order; ClanId 300 with reply
            // REJECT encodes as 08 AC 02 10 01.
            stream.WriteByte(8);
            // Casting a negative int to ulong sign-extends it, so a negative ClanId takes ten
            // varint bytes on the wire.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ClanId);
            
            stream.WriteByte(16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.reply);
            
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stack);
        }
        
        public static byte[] SerializeToBytes(PBReplyClanInvite instance)
        {
            using (var ms = new MemoryStream())
            {
                PBReplyClanInvite.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// The prefix is the body length as a varint, so the five-byte body 08 AC 02 10 01 gets the
        /// prefix 05.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PBReplyClanInvite instance)
        {
            byte[] buffer = PBReplyClanInvite.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
        
        
        /// <summary>
        /// Zero until it is set or read; no range check is applied when writing or reading it.
        /// </summary>
        public int ClanId {get;set;}
        
        
        /// <summary>
        /// Defaults to APPLY, value 0, until it is set or read; wire numbers that Reply does not
        /// list are stored unchanged by the enum cast.
        /// </summary>
        public Reply reply {get;set;}
        
        public enum Reply 
        {
            APPLY = 0,
            REJECT = 1,
        }
        public enum CommandNo 
        {
            COMMAND_NO = 50210,
        }
        
        public override uint CmdNo {
            get {
                return (uint)CommandNo.COMMAND_NO;
            }
        }
        
        /// <summary>
        /// Builds the bytes in a MemoryStream; ToArray remains valid after Close, so the copy is
        /// taken after closing.
        /// </summary>
        public override byte[] Serializer()
        {
            byte[] results;
            using (var ms = new System.IO.MemoryStream())
            {
                PBReplyClanInvite.Serialize(ms, this);
                ms.Close();
                results = ms.ToArray();
            }
            return results;
        }
        public override object Deserializer(byte[] i_Buffer)
        {
            // Parses into this object and returns it, so the result of Deserializer is the
            // receiver itself.
            return PBReplyClanInvite.Deserialize(i_Buffer, this);
        }
    }
}
