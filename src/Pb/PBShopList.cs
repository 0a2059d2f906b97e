/*
 * Encodes and decodes a protocol buffer message carrying a list of integer category types,
 * reported under command number 120100. The instance methods Serializer and Deserializer go
 * through the static Serialize and Deserialize(Stream, instance). The other static overloads wrap
 * a byte array, a length prefix or a caller-given length around the same field loop. Each list
 * element travels as its own field 1 entry. Every decode path creates the list when it is null and
 * then appends to it, so decoding into an instance that already holds entries adds to them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
    [Serializable]
    public class PBShopList : PBBase
    {
        public enum CommandNo
        {
            COMMAND_NO = 120100
        }

        /// <summary>
        /// Stays null on a new object until a decode call creates it; Serialize writes nothing for
        /// a null list, and GetDesc passes it to HasContents.
        /// </summary>
        public List<int> CategoryTypes { get; set; }

        public PBShopList()
        {
        }

        public override uint CmdNo
        {
            get
            {
                return (uint)CommandNo.COMMAND_NO;
            }
        }

        public override byte[] Serializer()
        {
            byte[] bytes;
            using (MemoryStream ms = new MemoryStream())
            {
                PBShopList.Serialize(ms, this);
                ms.Close();
                bytes = ms.ToArray();
            }
            return bytes;
        }

        /// <summary>
        /// Decodes into this object, so existing CategoryTypes entries are kept and new ones
        /// appended; a list holding 1 given the bytes 08 02 ends up as 1, 2.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return PBShopList.Deserialize(i_Buffer, this);
        }

        public static PBShopList Deserialize(Stream stream)
        {
            PBShopList instance = new PBShopList();
            PBShopList.Deserialize(stream, instance);
            return instance;
        }

        public static PBShopList DeserializeLengthDelimited(Stream stream)
        {
            PBShopList instance = new PBShopList();
            PBShopList.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBShopList DeserializeLength(Stream stream, int length)
        {
            PBShopList instance = new PBShopList();
            PBShopList.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBShopList Deserialize(byte[] buffer)
        {
            PBShopList instance = new PBShopList();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                PBShopList.Deserialize(ms, instance);
            }
            return instance;
        }

        public static PBShopList Deserialize(byte[] buffer, PBShopList instance)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                PBShopList.Deserialize(ms, instance);
            }
            return instance;
        }

        /// <summary>
        /// Reads until ReadByte returns -1, so the whole remaining stream is one message; an empty
        /// stream yields an empty list, not null.
        /// </summary>
        public static PBShopList Deserialize(Stream stream, PBShopList instance)
        {
            if (instance.CategoryTypes == null)
            {
                instance.CategoryTypes = new List<int>();
            }
            bool isLastField = false;
            while (!isLastField)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    return instance;
                }
                // Key byte 8 is field 1 as a varint, and each occurrence adds one element in
                // stream order. The 64-bit value is cut to int, so -1, written as a ten-byte
                // sign-extended varint, reads back as -1.
                if (keyByte == 8)
                {
                    instance.CategoryTypes.Add((int)ProtocolParser.ReadUInt64(stream));
                }
                else
                {
                    // Every other key is skipped, including field 1 sent in length-delimited
                    // packed form (key byte 10), so such elements are not added; field number 0
                    // aborts decoding.
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0u)
                    {
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    }
                    ProtocolParser.SkipKey(stream, key);
                }
            }
            return instance;
        }

        public static PBShopList DeserializeLengthDelimited(Stream stream, PBShopList instance)
        {
            if (instance.CategoryTypes == null)
            {
                instance.CategoryTypes = new List<int>();
            }
            // The varint prefix becomes the absolute end position: with a prefix of 4 read from
            // position 0, Position is 1 and limit is 5. The stream must support Position.
            long limit = (long)((ulong)ProtocolParser.ReadUInt32(stream));
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    // Bytes ran out before limit, so the framed message is truncated.
                    throw new EndOfStreamException();
                }
                if (keyByte == 8)
                {
                    instance.CategoryTypes.Add((int)ProtocolParser.ReadUInt64(stream));
                }
                else
                {
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0u)
                    {
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    }
                    ProtocolParser.SkipKey(stream, key);
                }
            }
            // An element whose varint runs past limit leaves Position beyond it and is reported
            // instead of being accepted.
            if (stream.Position != limit)
            {
                throw new ProtocolBufferException("Read past max limit");
            }
            return instance;
        }

        public static PBShopList DeserializeLength(Stream stream, int length, PBShopList instance)
        {
            if (instance.CategoryTypes == null)
            {
                instance.CategoryTypes = new List<int>();
            }
            // Same as the prefixed overload, except that the caller supplies the message's byte
            // count.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    throw new EndOfStreamException();
                }
                if (keyByte == 8)
                {
                    instance.CategoryTypes.Add((int)ProtocolParser.ReadUInt64(stream));
                }
                else
                {
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0u)
                    {
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    }
                    ProtocolParser.SkipKey(stream, key);
                }
            }
            if (stream.Position != limit)
            {
                throw new ProtocolBufferException("Read past max limit");
            }
            return instance;
        }

        /// <summary>
        /// Writes each element as key byte 8 plus its varint, unpacked, and a null or empty list
        /// writes no bytes. Negative values are sign-extended to 64 bits first, so -1 takes ten
        /// bytes, while 3 and 7 give 08 03 08 07. The stream taken from ProtocolParser.Stack is
        /// pushed back before returning.
        /// </summary>
        public static void Serialize(Stream stream, PBShopList instance)
        {
            MemoryStream msField = ProtocolParser.Stack.Pop();
            if (instance.CategoryTypes != null)
            {
                using (List<int>.Enumerator categoryTypeEnumerator = instance.CategoryTypes.GetEnumerator())
                {
                    while (categoryTypeEnumerator.MoveNext())
                    {
                        int categoryType = categoryTypeEnumerator.Current;
                        stream.WriteByte(8);
                        ProtocolParser.WriteUInt64(stream, (ulong)((long)categoryType));
                    }
                }
            }
            ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(PBShopList instance)
        {
            byte[] result;
            using (MemoryStream ms = new MemoryStream())
            {
                PBShopList.Serialize(ms, instance);
                result = ms.ToArray();
            }
            return result;
        }

        /// <summary>
        /// Prefixes the encoded bytes with their count as a varint; for 3 and 7 the output is 04 08
        /// 03 08 07, which DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PBShopList instance)
        {
            byte[] buffer = PBShopList.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Builds one line: a fixed message when HasContents reports no entries, otherwise the
        /// values joined by commas, e.g. "CategoryTypes: 3,7" followed by a newline.
        /// </summary>
        public override string GetDesc()
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (!this.CategoryTypes.HasContents<int>())
            {
                stringBuilder.Append("No CategoryTypes specified.");
            }
            else
            {
                List<string> categoryTypeTexts = this.CategoryTypes.ConvertAll<string>(delegate (int e)
                {
                    return e.ToString();
                });
                stringBuilder.Append("CategoryTypes: " + string.Join(",", categoryTypeTexts.ToArray()));
            }
            stringBuilder.Append("\n");
            return stringBuilder.ToString();
        }
    }
}
