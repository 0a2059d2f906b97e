/*
 * Encodes and decodes a protocol buffer message that holds one status code, reported under command
 * number 100021 through the CmdNo override. Serializer and Deserializer are the instance entry
 * points, and they go through the static Serialize and Deserialize(Stream, instance) pair. The
 * other static overloads wrap a byte array, a length prefix or a caller-given length around the
 * same field loop. Field 1 is the only field read, and any other field is skipped, so unknown
 * fields do not stop decoding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
    [Serializable]
    public class PBSetIntroductionResp : PBBase
    {
        public enum CommandNo
        {
            COMMAND_NO = 100021
        }

        public enum Status
        {
            SUCCESS = 0,
            ERROR_NG_WORD_MATCH = 1,
            ERROR_LENGE_OVER = 2,
            FAILURE = 3
        }
            
        /// <summary>
        /// Decoded from field 1 by casting the raw varint, so a value with no named member, such as
        /// 7, is stored as (Status)7 without any check.
        /// </summary>
        public PBSetIntroductionResp.Status status { get; set; }

        public PBSetIntroductionResp()
        {
        }

        public override uint CmdNo
        {
            get
            {
                return (uint)CommandNo.COMMAND_NO;
            }
        }

        /// <summary>
        /// Returns the encoded message without a length prefix; MemoryStream.ToArray still returns
        /// the written bytes after Close, so calling Close first loses no data.
        /// </summary>
        public override byte[] Serializer()
        {
            byte[] bytes;
            using (MemoryStream ms = new MemoryStream())
            {
                PBSetIntroductionResp.Serialize(ms, this);
                ms.Close();
                bytes = ms.ToArray();
            }
            return bytes;
        }

        /// <summary>
        /// Fills this same object in place instead of creating a new one, and returns it as object.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return PBSetIntroductionResp.Deserialize(i_Buffer, this);
        }

        public static PBSetIntroductionResp Deserialize(Stream stream)
        {
            PBSetIntroductionResp instance = new PBSetIntroductionResp();
            PBSetIntroductionResp.Deserialize(stream, instance);
            return instance;
        }

        public static PBSetIntroductionResp DeserializeLengthDelimited(Stream stream)
        {
            PBSetIntroductionResp instance = new PBSetIntroductionResp();
            PBSetIntroductionResp.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBSetIntroductionResp DeserializeLength(Stream stream, int length)
        {
            PBSetIntroductionResp instance = new PBSetIntroductionResp();
            PBSetIntroductionResp.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBSetIntroductionResp Deserialize(byte[] buffer)
        {
            PBSetIntroductionResp instance = new PBSetIntroductionResp();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                PBSetIntroductionResp.Deserialize(ms, instance);
            }
            return instance;
        }

        public static PBSetIntroductionResp Deserialize(byte[] buffer, PBSetIntroductionResp instance)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                PBSetIntroductionResp.Deserialize(ms, instance);
            }
            return instance;
        }

        /// <summary>
        /// Reads fields until the stream ends; the loop exits only when ReadByte returns -1, so the
        /// whole rest of the stream is treated as one message.
        /// </summary>
        public static PBSetIntroductionResp Deserialize(Stream stream, PBSetIntroductionResp instance)
        {
            bool isLastField = false;
            while (!isLastField)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    return instance;
                }
                // Key byte 8 is field 1 with varint wire type (1 << 3 | 0); when field 1 repeats,
                // the last value wins.
                if (keyByte == 8)
                {
                    instance.status = (PBSetIntroductionResp.Status)ProtocolParser.ReadUInt64(stream);
                }
                else
                {
                    // Any other key is decoded in full, possibly over several bytes, and its value
                    // is skipped; field number 0 is not valid in the format and aborts decoding.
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

        public static PBSetIntroductionResp DeserializeLengthDelimited(Stream stream, PBSetIntroductionResp instance)
        {
            // The message is preceded by a varint byte count, and limit becomes the absolute
            // position where the message ends: a prefix of 2 read from position 0 leaves Position
            // at 1, so limit is 3. The stream must support Position.
            long limit = (long)((ulong)ProtocolParser.ReadUInt32(stream));
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    // Inside a bounded message, running out of bytes before limit means truncated
                    // input, whereas the unbounded overload simply returns.
                    throw new EndOfStreamException();
                }
                if (keyByte == 8)
                {
                    instance.status = (PBSetIntroductionResp.Status)ProtocolParser.ReadUInt64(stream);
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
            // A field whose value runs across limit leaves Position beyond it, and that is
            // reported instead of being accepted as part of this message.
            if (stream.Position != limit)
            {
                throw new ProtocolBufferException("Read past max limit");
            }
            return instance;
        }

        public static PBSetIntroductionResp DeserializeLength(Stream stream, int length, PBSetIntroductionResp instance)
        {
            // Same bounded loop as DeserializeLengthDelimited, but the byte count comes from the
            // caller instead of from a prefix in the stream.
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
                    instance.status = (PBSetIntroductionResp.Status)ProtocolParser.ReadUInt64(stream);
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
        /// Always writes field 1, even for SUCCESS, so SUCCESS encodes as the two bytes 08 00 and
        /// FAILURE as 08 03. The stream taken from ProtocolParser.Stack is pushed back before
        /// returning.
        /// </summary>
        public static void Serialize(Stream stream, PBSetIntroductionResp instance)
        {
            MemoryStream msField = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)((long)instance.status));
            ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(PBSetIntroductionResp instance)
        {
            byte[] result;
            using (MemoryStream ms = new MemoryStream())
            {
                PBSetIntroductionResp.Serialize(ms, instance);
                result = ms.ToArray();
            }
            return result;
        }

        /// <summary>
        /// Writes the byte count as a varint and then the message, which is the layout
        /// DeserializeLengthDelimited reads; FAILURE gives 02 08 03.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PBSetIntroductionResp instance)
        {
            byte[] buffer = PBSetIntroductionResp.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Gives a one-line text form using the enum member name, e.g. "Status: FAILURE" followed
        /// by a newline.
        /// </summary>
        public override string GetDesc()
        {
            return "Status: " + this.status + "\n";
        }
    }
}
