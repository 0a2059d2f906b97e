/*
 * Encodes and decodes a message that carries one introduction text, and reports command number
 * 100020 through the PBBase overrides. The text is protocol buffer field 1, length-delimited with
 * key byte 10. The decoders read the text with ProtocolParser.ReadString and skip other valid
 * fields, stopping at the end of the stream, at a varint length prefix, or at a length the caller
 * gives. Serialize requires a non-null Introduction and writes its UTF-8 bytes after a length
 * prefix. The byte-array and PBBase wrappers feed into the same pair of methods.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Pb
{
    [Serializable]
    public class PBSetIntroduction : PBBase
    {
        public enum CommandNo
        {
            COMMAND_NO = 100020, //cmd: 100020

        }

        public PBSetIntroduction()
        {
        }

        /// <summary>
        /// Must be non-null when serializing. An empty string is allowed and encodes as 0A 00.
        /// </summary>
        public string Introduction { get; set; }

        public static PBSetIntroduction Deserialize(Stream stream)
        {
            PBSetIntroduction instance = new PBSetIntroduction();
            Deserialize(stream, instance);
            return instance;
        }

        public static PBSetIntroduction DeserializeLengthDelimited(Stream stream)
        {
            PBSetIntroduction instance = new PBSetIntroduction();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBSetIntroduction DeserializeLength(Stream stream, int length)
        {
            PBSetIntroduction instance = new PBSetIntroduction();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBSetIntroduction Deserialize(byte[] buffer)
        {
            PBSetIntroduction instance = new PBSetIntroduction();
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PBSetIntroduction Deserialize(byte[] buffer, PBSetIntroduction instance)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads until ReadByte returns -1. If field 1 appears twice, the later string overwrites
        /// the earlier one. If it never appears, Introduction keeps its previous value, which is
        /// null on a new instance.
        /// </summary>
        public static PBSetIntroduction Deserialize(Stream stream, PBSetIntroduction instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Key byte 10 is field 1 with wire type 2, (1 << 3) | 2, which marks a
                // length-prefixed string.
                if (keyByte == 10)
                {
                    instance.Introduction = ProtocolParser.ReadString(stream);
                }
                else
                {

                    // Other valid fields are skipped whole. Field 0 means the reader has lost its
                    // place in the stream.
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0U)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
            }
            return instance;
        }

        public static PBSetIntroduction DeserializeLengthDelimited(Stream stream, PBSetIntroduction instance)
        {
            long length = ProtocolParser.ReadUInt32(stream);
            // The limit is counted from the position after the prefix. For example, a prefix of 8
            // whose reading leaves Position at 1 gives a limit of 9, and the loop must stop
            // exactly there.
            long limit = length + stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position != limit)
                        throw new ProtocolBufferException("Read past max limit");
                    break;
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                if (keyByte == 10)
                {
                    instance.Introduction = ProtocolParser.ReadString(stream);
                }
                else
                {

                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0U)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
            }
            return instance;
        }

        public static PBSetIntroduction DeserializeLength(Stream stream, int length, PBSetIntroduction instance)
        {
            // The caller supplies the length and no prefix is read. A length of 0 returns at once.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position != limit)
                        throw new ProtocolBufferException("Read past max limit");
                    break;
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                if (keyByte == 10)
                {
                    instance.Introduction = ProtocolParser.ReadString(stream);
                }
                else
                {

                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    uint field = key.Field;
                    if (field == 0U)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
            }
            return instance;
        }

        public static void Serialize(Stream stream, PBSetIntroduction instance)
        {
            MemoryStream msField = ProtocolParser.Stack.Pop();
            // The null check comes before any byte is written, so a null Introduction leaves the
            // target stream untouched.
            if (instance.Introduction == null)
                throw new ArgumentNullException("Introduction", "Required by proto specification.");
            stream.WriteByte(10);
            // The prefix is the UTF-8 byte count, not the character count. "héllo" has 5
            // characters but 6 bytes, so it encodes as 0A 06 followed by those bytes.
            ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Introduction));
            ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(PBSetIntroduction instance)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, PBSetIntroduction instance)
        {
            // The message is built as an array first so its length can go in front as a varint.
            byte[] byteArray = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)byteArray.Length);
            stream.Write(byteArray, 0, byteArray.Length);
        }


        public override uint CmdNo
        {
            get { return (uint)CommandNo.COMMAND_NO; }
        }

        public override byte[] Serializer()
        {
            using (var m = new MemoryStream())
            {
                PBSetIntroduction.Serialize(m, this);
                // ToArray on a MemoryStream still returns its data after Close.
                m.Close();
                return m.ToArray();
            }
        }
        public override object Deserializer(byte[] i_Buffer)
        {
            // Decodes into this instance, so a missing field 1 keeps the earlier Introduction.
            return PBSetIntroduction.Deserialize(i_Buffer, this);
        }

        public override string GetDesc()
        {
            // A null Introduction concatenates as an empty string, giving "Comment: " followed by
            // a newline.
            return "Comment: " + Introduction + "\n";
        }
    }
}
