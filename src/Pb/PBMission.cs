/*
 * Defines a message with no fields of its own: reading consumes and discards every field it meets,
 * and writing produces zero bytes. As in the other Pb messages, the static factory overloads
 * create an instance and pass it to a reader. The PBBase overrides route to the static Serialize
 * and Deserialize methods and report the class's command number.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;
namespace Pb
{
    /// <summary>
    /// The encoded body is always empty, so Serializer returns an empty array.
    /// </summary>
    [Serializable]
    public class PBMission : PBBase
    {
        public enum CommandNo
        {
            COMMAND_NO = 150700,
        }

        public static PBMission Deserialize(Stream stream)
        {
            PBMission instance = new PBMission();
            Deserialize(stream, instance);
            return instance;
        }

        public static PBMission DeserializeLengthDelimited(Stream stream)
        {
            PBMission instance = new PBMission();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBMission DeserializeLength(Stream stream, int length)
        {
            PBMission instance = new PBMission();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBMission Deserialize(byte[] buffer)
        {
            PBMission instance = new PBMission();
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PBMission Deserialize(byte[] buffer, PBMission instance)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Every key, including single-byte ones, is decoded and skipped because no field is known;
        /// field 0 still marks the data as corrupt.
        /// </summary>
        public static PBMission Deserialize(Stream stream, PBMission instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static PBMission DeserializeLengthDelimited(Stream stream, PBMission instance)
        {
            // An encoded instance here is just the prefix 0x00, which makes limit equal the
            // current position, so the loop exits at once.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    if (key.Field == 0)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
                else
                {
                    if (stream.Position != limit)
                        throw new ProtocolBufferException("Read past max limit");
                    else
                        break;
                }
            }
            return instance;
        }

        public static PBMission DeserializeLength(Stream stream, int length, PBMission instance)
        {
            // A length of 0 returns immediately; a positive length is consumed by skipping fields
            // until the limit is reached exactly.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    if (key.Field == 0)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
                else
                {
                    if (stream.Position != limit)
                        throw new ProtocolBufferException("Read past max limit");
                    else
                        break;
                }
            }
            return instance;
        }

        /// <summary>
        /// No field is written, so the stream is left unchanged.
        /// </summary>
        public static void Serialize(Stream stream, PBMission instance)
        {
            MemoryStream ms = ProtocolParser.Stack.Pop();
            ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(PBMission instance)
        {
            using (var ms = new MemoryStream())
            { 
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, PBMission instance)
        {
            // The buffer is empty, so this emits only the varint 0 as a single 0x00 byte.
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        #region Implementation of PBBase
        /// <summary>
        /// Reports this class's CommandNo constant to PBBase callers.
        /// </summary>
        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }
        public override byte[] Serializer()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Serialize(ms, this); 
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns the receiver itself, since there is nothing to fill in.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer) { return Deserialize(i_Buffer, this); }
        #endregion
    }
}
