/*
 * Encodes and decodes a message whose only content is a list of integers, using the protocol
 * buffer wire format through the SilentOrbit ProtocolParser helpers. Each list entry travels as
 * its own field 1 varint (key byte 8), so the list is sent as unpacked repeated values. The
 * readers all share one loop: read a key byte, take field 1 directly, reject field 0 and skip
 * anything else. They differ only in where they stop: at end of stream, at a length prefix read
 * from the stream, or at a length the caller gives. The PBBase overrides wrap the static methods
 * so the rest of the program can use the message: Serializer, Deserializer, CmdNo (60000) and
 * GetDesc.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
    [global::System.Serializable]
    public class PBPlayerItem : PBBase
    {
        public enum CommandNo
        {
            COMMAND_NO = 60000,
        }

        public PBPlayerItem()
        {
        }

        /// <summary>
        /// Stores the caller's list reference itself, so later changes to i_ItemTypeList show up in
        /// ItemTypes and in what Serialize writes.
        /// </summary>
        public PBPlayerItem(List<int> i_ItemTypeList)
        {
            ItemTypes = i_ItemTypeList;
        }
        
        public static PBPlayerItem Deserialize(System.IO.Stream stream){PBPlayerItem instance = new PBPlayerItem();Deserialize(stream, instance);return instance;}
        
        public static PBPlayerItem DeserializeLengthDelimited(System.IO.Stream stream){PBPlayerItem instance = new PBPlayerItem();DeserializeLengthDelimited(stream, instance);return instance;}
        
        public static PBPlayerItem DeserializeLength(System.IO.Stream stream, int length){PBPlayerItem instance = new PBPlayerItem();DeserializeLength(stream, length, instance);return instance;}
        
        public static PBPlayerItem Deserialize(byte[] buffer){PBPlayerItem instance = new PBPlayerItem();using (var ms = new System.IO.MemoryStream(buffer))Deserialize(ms, instance);return instance;}
        
        public static PBPlayerItem Deserialize(byte[] buffer, PBPlayerItem instance){using (var ms = new System.IO.MemoryStream(buffer))Deserialize(ms, instance);return instance;}
        
        /// <summary>
        /// Reads fields until the stream ends and appends to any list already on the instance
        /// rather than replacing it, so decoding the same bytes twice into one instance doubles
        /// every entry.
        /// </summary>
        public static PBPlayerItem Deserialize(System.IO.Stream stream, PBPlayerItem instance){
            if(instance.ItemTypes == null)
                instance.ItemTypes = new List<int>();
            while (true)
            {
                // End of stream is checked only here, between fields.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Key byte 8 is field 1 with varint wire type (1 << 3 | 0). The varint is read as
                // 64 bits and cast to int, which keeps the low 32 bits. A packed field 1 (key byte
                // 10) does not match here and is skipped below.
                if (keyByte == 8) {
                    instance.ItemTypes.Add((int)ProtocolParser.ReadUInt64(stream));
                    continue;
                }
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                // Field number 0 is invalid in the wire format, so it is treated as corrupt input
                // rather than skipped.
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            
            
            
            
            return instance;
            
        }
    
        /// <summary>
        /// Reads a varint length prefix, then fields until Position reaches the end it marks, so
        /// the stream must support Position. Example: a prefix of 4 read from offset 0 leaves
        /// Position at 1, so the loop stops at 5.
        /// </summary>
        public static PBPlayerItem DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerItem instance){
            if(instance.ItemTypes == null)
                instance.ItemTypes = new List<int>();
            long length = ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)            {
                int keyByte = stream.ReadByte();
                if (keyByte < 0)
                    throw new System.IO.EndOfStreamException();
                if (keyByte == 8) {
                    instance.ItemTypes.Add((int)ProtocolParser.ReadUInt64(stream));
                    continue;
                }
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            // A value that runs past the end leaves Position beyond the computed end, and the
            // message is rejected instead of accepted.
            if(stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            
            
            
            return instance;
        }
    
        /// <summary>
        /// Uses the same loop as DeserializeLengthDelimited, but the caller supplies the byte count
        /// instead of a prefix read from the stream.
        /// </summary>
        public static PBPlayerItem DeserializeLength(System.IO.Stream stream, int length, PBPlayerItem instance){
            if(instance.ItemTypes == null)
                instance.ItemTypes = new List<int>();
            long limit = stream.Position + length;
            while (stream.Position < limit)            {
                int keyByte = stream.ReadByte();
                if (keyByte < 0)
                    throw new System.IO.EndOfStreamException();
                if (keyByte == 8) {
                    instance.ItemTypes.Add((int)ProtocolParser.ReadUInt64(stream));
                    continue;
                }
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
        /// Writes key byte 8 and one varint for each entry, in list order, and writes nothing for a
        /// null list. A negative int is sign-extended by the ulong cast and so takes ten varint
        /// bytes. Pop and Push are paired, so the shared stack ends with the count it started with.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, PBPlayerItem instance)
        {
            var msTag0 = ProtocolParser.Stack.Pop();
            if (instance.ItemTypes != null) {
                foreach (var i in instance.ItemTypes) {
                    stream.WriteByte(8);
                    ProtocolParser.WriteUInt64(stream, (ulong)i);
                }
            }
            ProtocolParser.Stack.Push(msTag0);
        }
        
        
        public static byte[] SerializeToBytes(PBPlayerItem instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// Puts the length of the encoded bytes in front of them as a varint, which is the form
        /// DeserializeLengthDelimited reads.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerItem instance)
        {
            var data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
        
        public List<int> ItemTypes { get; set; }

        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

        /// <summary>
        /// ToArray on a MemoryStream still returns its contents after Close.
        /// </summary>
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
        /// Decodes into this instance, so new entries are appended to the current ItemTypes list.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return Deserialize(i_Buffer, this);
        }

        /// <summary>
        /// When IsNullOrEmpty reports true, this returns NO_PARAM from the base class. Example:
        /// ItemTypes [3, 7] yields "ItemIDs: 3,7" followed by a newline.
        /// </summary>
        public override string GetDesc()
        {
            if (ItemTypes.IsNullOrEmpty())
            {
                return NO_PARAM;
            }

            StringBuilder tb_Builder = new StringBuilder();
            List<string> itemIDs = ItemTypes.ConvertAll(delegate (int i)
            {
                return i.ToString();
            });
            tb_Builder.Append("ItemIDs: " + string.Join(",", itemIDs.ToArray())).Append("\n");
            return tb_Builder.ToString();
        }
    }

}
