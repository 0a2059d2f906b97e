/*
 * Holds one entry of a sell request (a type, an item id and a count) and converts it to and from
 * protocol buffer varint fields 1, 2 and 3. PBSellItem writes each entry with Serialize into a
 * scratch stream and reads it back with DeserializeLengthDelimited. The length prefix written
 * there is therefore what bounds the read here. All decoders share one switch on the raw key byte
 * and differ only in whether they stop at the end of the stream, at a length prefix, or at a given
 * length.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Pb
{
    public partial class PBSellItem
    {
        [Serializable]
        public class SellItem
        {
            public SellItem()
            {
            }
            public static SellItem Deserialize(Stream stream)
            {
                SellItem instance = new SellItem();
                Deserialize(stream, instance);
                return instance;
            }
            public static SellItem DeserializeLengthDelimited(Stream stream)
            {
                SellItem instance = new SellItem();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }
            public static SellItem DeserializeLength(Stream stream, int length)
            {
                SellItem instance = new SellItem();
                DeserializeLength(stream, length, instance);
                return instance;
            }
            public static SellItem Deserialize(byte[] buffer)
            {
                SellItem instance = new SellItem();
                using(MemoryStream ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }
            public static SellItem Deserialize(byte[] buffer, SellItem instance)
            {
                using(MemoryStream ms = new MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }
            /// <summary>
            /// Reads keys until ReadByte returns -1. A field that never appears keeps the value the
            /// instance already had, which is 0 on a fresh one. A field that appears twice ends
            /// with its last value.
            /// </summary>
            public static SellItem Deserialize(Stream stream, SellItem instance)
            {
                while(true)
                {
                    int keyByte = stream.ReadByte();
                    if(keyByte == -1)
                        break;
                    // Key bytes 8, 16 and 24 are fields 1, 2 and 3 with wire type 0, computed as
                    // (field << 3) | 0. A single byte holds the whole key for fields 1 to 15, so
                    // matching the raw byte is enough before any key parsing.
                    switch(keyByte)
                    {
                        case 8:
                            // The varint is read as 64 bits and the cast keeps the low 32. This
                            // matches Serialize: -1 is written as ulong 0xFFFFFFFFFFFFFFFF in 10
                            // varint bytes, and the cast here turns it back into -1.
                            instance.SellType = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.SellItemId = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.Num = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                            // Any other key is parsed in full. Field 0 cannot occur in valid data,
                            // and other fields are skipped so decoding carries on at the next key.
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if(field == 0U)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }
            public static SellItem DeserializeLengthDelimited(Stream stream, SellItem instance)
            {
                // This is the reader that PBSellItem calls for each nested entry. The prefix
                // counts the bytes after it: a prefix of 7 whose reading leaves Position at 20
                // gives a limit of 27. The loop has to stop on 27 exactly, or it throws.
                long length = ProtocolParser.ReadUInt32(stream);
                long limit = length + stream.Position;
                while(true)
                {
                    if(stream.Position >= limit)
                    {
                        if(stream.Position != limit)
                            throw new ProtocolBufferException("Read past max limit");
                        break;
                    }
                    int keyByte = stream.ReadByte();
                    if(keyByte == -1)
                        throw new EndOfStreamException();
                    switch(keyByte)
                    {
                        case 8:
                            instance.SellType = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.SellItemId = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.Num = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if(field == 0U)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }
            public static SellItem DeserializeLength(Stream stream, int length, SellItem instance)
            {
                // Bounded like the reader above, but with a caller-supplied length and no prefix.
                // A length of 0 leaves the instance unchanged.
                long limit = stream.Position + length;
                while(true)
                {
                    if(stream.Position >= limit)
                    {
                        if(stream.Position != limit)
                            throw new ProtocolBufferException("Read past max limit");
                        break;
                    }
                    int keyByte = stream.ReadByte();
                    if(keyByte == -1)
                        throw new EndOfStreamException();
                    switch(keyByte)
                    {
                        case 8:
                            instance.SellType = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.SellItemId = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.Num = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if(field == 0U)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }
            public static void Serialize(Stream stream, SellItem instance)
            {
				MemoryStream msField = ProtocolParser.Stack.Pop();
                // All three fields are written every time, zeros included. Example: type 2, id
                // 1001 and count 3 give 08 02 10 E9 07 18 03, since 1001 is 0x3E9 and its varint
                // is E9 07.
                stream.WriteByte(8);
                ProtocolParser.WriteUInt64(stream, (ulong)instance.SellType);
                stream.WriteByte(16);
                ProtocolParser.WriteUInt64(stream, (ulong)instance.SellItemId);
                stream.WriteByte(24);
                ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
                ProtocolParser.Stack.Push(msField);
            }
            public static byte[] SerializeToBytes(SellItem instance)
            {
                using(MemoryStream ms = new MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
            public static void SerializeLengthDelimited(Stream stream, SellItem instance)
            {
                // The entry is serialized to an array first so its byte count can be written
                // before it. The example entry above becomes 07 followed by its 7 bytes.
                byte[] byteArray = SerializeToBytes(instance);
                ProtocolParser.WriteUInt32(stream, (uint)byteArray.Length);
                stream.Write(byteArray, 0, byteArray.Length);
            }
            public int SellType { get; set; }
            public int SellItemId { get; set; }
            public int Num { get; set; }
        }
    }

}
