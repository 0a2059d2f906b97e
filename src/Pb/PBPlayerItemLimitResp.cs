/*
 * Carries three integer counts, WeaponNum, CostumeNum and MapNum, as protocol buffer varint fields
 * 1, 2 and 3, under command number 60201. Serialize writes all three fields every time, even when
 * a count is zero. The readers match key bytes 8, 16 and 24 directly and send any other key to
 * generic key parsing, where it is skipped. A field missing from the input leaves the instance's
 * current value, and a repeated field overwrites earlier occurrences, so the last one wins.
 * GetDesc prints the three counts on one line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
    [global::System.Serializable]
    public class PBPlayerItemLimitResp : PBBase
    {
        public PBPlayerItemLimitResp()
        {
        }

        public enum CommandNo
        {
            COMMAND_NO = 60201,
        }

        public static PBPlayerItemLimitResp Deserialize(System.IO.Stream stream){PBPlayerItemLimitResp instance = new PBPlayerItemLimitResp();Deserialize(stream, instance);return instance;}
        
        public static PBPlayerItemLimitResp DeserializeLengthDelimited(System.IO.Stream stream){PBPlayerItemLimitResp instance = new PBPlayerItemLimitResp();DeserializeLengthDelimited(stream, instance);return instance;}
        
        public static PBPlayerItemLimitResp DeserializeLength(System.IO.Stream stream, int length){PBPlayerItemLimitResp instance = new PBPlayerItemLimitResp();DeserializeLength(stream, length, instance);return instance;}
        
        public static PBPlayerItemLimitResp Deserialize(byte[] buffer){PBPlayerItemLimitResp instance = new PBPlayerItemLimitResp();using (var ms = new System.IO.MemoryStream(buffer))Deserialize(ms, instance);return instance;}
        
        public static PBPlayerItemLimitResp Deserialize(byte[] buffer, PBPlayerItemLimitResp instance){using (var ms = new System.IO.MemoryStream(buffer))Deserialize(ms, instance);return instance;}
        
        /// <summary>
        /// Reading stops at end of stream. Fields are assigned, not added, so decoding into a used
        /// instance keeps any value the input leaves out.
        /// </summary>
        public static PBPlayerItemLimitResp Deserialize(System.IO.Stream stream, PBPlayerItemLimitResp instance){
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Key bytes 8, 16 and 24 are fields 1, 2 and 3 with varint wire type (field << 3).
                // Each varint is read as 64 bits and cast to int, which keeps the low 32 bits.
                if (keyByte == 8) {
                    instance.WeaponNum = (int)ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                if (keyByte == 16) {
                    instance.CostumeNum = (int)ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                if (keyByte == 24) {
                    instance.MapNum = (int)ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            
            
            
            
            return instance;
            
        }
    
        /// <summary>
        /// Reads a varint length prefix, turns it into an absolute end position and decodes fields
        /// up to that end, so the stream must support Position.
        /// </summary>
        public static PBPlayerItemLimitResp DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerItemLimitResp instance){
            long length = ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)            {
                int keyByte = stream.ReadByte();
                if (keyByte < 0)
                    throw new System.IO.EndOfStreamException();
                if (keyByte == 8) {
                    instance.WeaponNum = (int)ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                if (keyByte == 16) {
                    instance.CostumeNum = (int)ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                if (keyByte == 24) {
                    instance.MapNum = (int)ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            // Rejects input whose last value ends beyond the prefixed length.
            if(stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            
            
            
            return instance;
        }
    
        /// <summary>
        /// Works like DeserializeLengthDelimited, but the length is passed in instead of read from
        /// the stream.
        /// </summary>
        public static PBPlayerItemLimitResp DeserializeLength(System.IO.Stream stream, int length, PBPlayerItemLimitResp instance){
            long limit = stream.Position + length;
            while (stream.Position < limit)            {
                int keyByte = stream.ReadByte();
                if (keyByte < 0)
                    throw new System.IO.EndOfStreamException();
                if (keyByte == 8) {
                    instance.WeaponNum = (int)ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                if (keyByte == 16) {
                    instance.CostumeNum = (int)ProtocolParser.ReadUInt64(stream);
                    continue;
                }
                if (keyByte == 24) {
                    instance.MapNum = (int)ProtocolParser.ReadUInt64(stream);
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
        /// Fields are written in order 1, 2, 3 with no default-value check. Example: WeaponNum 3,
        /// CostumeNum 0 and MapNum 300 give the bytes 08 03 10 00 18 AC 02, because 300 needs two
        /// varint bytes. A negative count is sign-extended by the ulong cast and takes ten bytes.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, PBPlayerItemLimitResp instance)
        {
            var msTag0 = ProtocolParser.Stack.Pop();
            
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.WeaponNum);
            
            stream.WriteByte(16);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.CostumeNum);
            
            stream.WriteByte(24);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.MapNum);
            ProtocolParser.Stack.Push(msTag0);
        }
        
        
        public static byte[] SerializeToBytes(PBPlayerItemLimitResp instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// The length prefix counts only the message bytes, so the seven-byte example above gets
        /// the prefix 7.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerItemLimitResp instance)
        {
            var data = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
        
        // 每种类目的已经使用量
        public int WeaponNum { get; set; }
        public int CostumeNum { get; set; }
        public int MapNum { get; set; }
        /// <summary>
        /// 60201 is one more than the command number of PBPlayerItemLimit.
        /// </summary>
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
        /// Decodes into this instance, so any count the buffer leaves out keeps its current value.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return Deserialize(i_Buffer, this);
        }

        /// <summary>
        /// Example: counts 3, 0 and 300 print as "WeaponNum: 3 CostumeNum: 0 MapNum: 300" followed
        /// by a newline.
        /// </summary>
        public override string GetDesc()
        {
            StringBuilder tb_Builder = new StringBuilder();
            tb_Builder.Append("WeaponNum: " + WeaponNum)
                .Append(" CostumeNum: " + CostumeNum)
                .Append(" MapNum: " + MapNum)
                .Append("\n");
            return tb_Builder.ToString();
        }
    }

}
