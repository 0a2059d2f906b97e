/*
 * Encodes and decodes a protocol buffers message that holds one weapon id, sent under command
 * number 40210. Serializer sends the instance through the static Serialize into a MemoryStream.
 * Deserializer and the static Deserialize overloads parse bytes back into an instance. The three
 * read loops differ only in where they stop: at the end of the stream, at a varint length prefix,
 * or at a length the caller passes in. Unknown fields are skipped, and a key with field id 0
 * throws.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

//============================================================
// 分解武器
namespace Pb 
{
    [Serializable]
    public class PBWeaponDecompose : PBBase
{
        public enum CommandNo
        {
            /// <summary>
            /// CmdNo returns this value cast to uint so the message can be matched to its command.
            /// </summary>
            COMMAND_NO = 40210
        }

        public PBWeaponDecompose()
        {
        }

        //武器id
        public long WeaponId { get; set; }

        public override uint CmdNo
        {
            get { return (uint)CommandNo.COMMAND_NO; }
        }

        //============================================================
        // 序列化protobuf
        public override byte[] Serializer()
        {
            byte[] _result;

            using (var ms = new MemoryStream())
            {
                Serialize(ms, this);
                ms.Close();
                // MemoryStream.ToArray still returns the written bytes after Close, so this order
                // is fine.
                _result = ms.ToArray();
            }
            return _result;
        }

        //============================================================
        // 反序列化protobuf
        public override object Deserializer(byte[] i_Buffer)
        {
            // Fills this same instance in place and returns it, so fields that are absent from the
            // buffer keep their current values.
            return Deserialize(i_Buffer, this);
        }

        //============================================================
        // debug
        public override string GetDesc()
        {
            var sb = new System.Text.StringBuilder();
            // Outputs a single "WeaponID: <value>" line for debug display.
            sb.Append("WeaponID: " + WeaponId).Append("\n");
            return sb.ToString();
        }

        /// <summary>
        /// The factory overloads below create a fresh instance, so WeaponId is 0 unless the input
        /// contains field 1.
        /// </summary>
        public static PBWeaponDecompose Deserialize(Stream stream)
        {
            var _this = new PBWeaponDecompose();
            Deserialize(stream, _this);
            return _this;
        }

        public static PBWeaponDecompose DeserializeLengthDelimited(Stream stream)
        {
            var _this = new PBWeaponDecompose();
            DeserializeLengthDelimited(stream, _this);
            return _this;
        }

        public static PBWeaponDecompose DeserializeLength(Stream stream, int length)
        {
            var _this = new PBWeaponDecompose();
            DeserializeLength(stream, length, _this);
            return _this;
        }

        public static PBWeaponDecompose Deserialize(byte[] buffer)
        {
            var _this = new PBWeaponDecompose();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, _this);
            return _this;
        }

        /// <summary>
        /// Overwrites only the fields found in the buffer, so the caller's instance may keep stale
        /// values.
        /// </summary>
        public static PBWeaponDecompose Deserialize(byte[] buffer, PBWeaponDecompose instance)
        {
            using (var ms = new MemoryStream(buffer))
            {
                Deserialize(ms, instance);
                return instance;
            }
        }

        public static PBWeaponDecompose Deserialize(Stream stream, PBWeaponDecompose instance)
        {
            // Reads tags until ReadByte returns -1, so an empty buffer is valid and leaves the
            // instance unchanged.
            while (true)
            {
                var t = stream.ReadByte();
                if (t == -1)
                {
                    break;
                }
                switch (t)
                {
                    // 8 is the key byte (1 << 3 | 0), meaning field 1 as a varint. If field 1
                    // appears more than once, the last value wins. The cast back to long lets
                    // negative ids round-trip: -1 is written as ulong.MaxValue, a 10-byte varint,
                    // and is read back as -1.
                    case 8:
                        instance.WeaponId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                // Any other tag is decoded as a full, possibly multi-byte key, and SkipKey then
                // consumes its payload according to its wire type.
                var key = ProtocolParser.ReadKey((byte)t, stream);
                var field = key.Field;
                if (field == 0)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static PBWeaponDecompose DeserializeLengthDelimited(Stream stream, PBWeaponDecompose instance)
        {
            // The prefix is turned into an absolute end position, so the stream must support
            // Position. For example, a prefix of 2 read when Position is 5 makes the loop stop at
            // 7.
            long length = ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (true)
            {
                // Landing exactly on the limit ends the message. Going past it means a field ran
                // beyond the declared length.
                if (stream.Position >= length)
                {
                    if (stream.Position == length)
                        break;
                    else
                        throw new ProtocolBufferException("Read past max limit");
                }
                int t = stream.ReadByte();
                // In a bounded read, hitting end of stream before the limit is an error, unlike in
                // the unbounded Deserialize.
                if (t == -1)
                    throw new EndOfStreamException();
                switch (t)
                {
                    case 8:
                        instance.WeaponId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                var key = ProtocolParser.ReadKey((byte)t, stream);
                var field = key.Field;
                if (field == 0)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static PBWeaponDecompose DeserializeLength(Stream stream, int length, PBWeaponDecompose instance)
        {
            // The limit is measured from the current position, and no prefix is read here.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new ProtocolBufferException("Read past max limit");
                }
                var t = stream.ReadByte();
                if (t == -1)
                    throw new EndOfStreamException();
                switch (t)
                {
                    case 8:
                        instance.WeaponId = (long)ProtocolParser.ReadUInt64(stream);
                        continue;
                }
                var key = ProtocolParser.ReadKey((byte)t, stream);
                var field = key.Field;
                if (field == 0)
                {
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                }
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static void Serialize(Stream stream, PBWeaponDecompose instance)
        {
            var ms = ProtocolParser.Stack.Pop();
            // The tag and value are always written, even when WeaponId is 0, so the encoding is
            // never empty.
            stream.WriteByte(0x08);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.WeaponId);
            ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(PBWeaponDecompose instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, PBWeaponDecompose instance)
        {
            var data = SerializeToBytes(instance);
            // The length is written as a varint uint32 before the body, which matches what
            // DeserializeLengthDelimited expects to read.
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
