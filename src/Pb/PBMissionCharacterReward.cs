/*
 * Defines a message holding a repeated list of integers, MissionId, carried as field 1 with one
 * varint per element. Each reader first makes sure the list exists and then appends every value it
 * finds. Serialize walks the list in order and writes a key and a varint for each entry. The
 * static factory overloads and the PBBase overrides connect to these methods the same way as in
 * the other Pb messages.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;
namespace Pb
{
    /// <summary>
    /// Element order in MissionId is preserved through a write and a read, and duplicates are kept
    /// as separate entries.
    /// </summary>
    [Serializable]
    public class PBMissionCharacterReward : PBBase
    {
        public enum CommandNo
        {
            COMMAND_NO = 150900,
        }

        public static PBMissionCharacterReward Deserialize(Stream stream)
        {
            PBMissionCharacterReward instance = new PBMissionCharacterReward();
            Deserialize(stream, instance);
            return instance;
        }

        public static PBMissionCharacterReward DeserializeLengthDelimited(Stream stream)
        {
            PBMissionCharacterReward instance = new PBMissionCharacterReward();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBMissionCharacterReward DeserializeLength(Stream stream, int length)
        {
            PBMissionCharacterReward instance = new PBMissionCharacterReward();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBMissionCharacterReward Deserialize(byte[] buffer)
        {
            PBMissionCharacterReward instance = new PBMissionCharacterReward();
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PBMissionCharacterReward Deserialize(byte[] buffer, PBMissionCharacterReward instance)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// The list is created only when null. An existing list is kept and appended to, so
        /// decoding twice into the same instance, for example through Deserializer, holds the
        /// values of both buffers.
        /// </summary>
        public static PBMissionCharacterReward Deserialize(Stream stream, PBMissionCharacterReward instance)
        {
            if(instance.MissionId == null)
                instance.MissionId = new List<int>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // Only the unpacked form is read, with each element under its own key byte 8; a
                // packed block would carry key 10 and is skipped like an unknown field.
                if (keyByte != 8)
                {
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    if (key.Field == 0)
                        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                }
                else
                    instance.MissionId.Add((int)ProtocolParser.ReadUInt64(stream));
            }
            return instance;
        }

        public static PBMissionCharacterReward DeserializeLengthDelimited(Stream stream, PBMissionCharacterReward instance)
        {
            if(instance.MissionId == null)
                instance.MissionId = new List<int>();
            // Same append behaviour as the unbounded reader, limited to the prefixed body length.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    if (keyByte != 8)
                    {
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                    }
                    else
                        instance.MissionId.Add((int)ProtocolParser.ReadUInt64(stream));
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

        public static PBMissionCharacterReward DeserializeLength(Stream stream, int length, PBMissionCharacterReward instance)
        {
            if(instance.MissionId == null)
                instance.MissionId = new List<int>();
            // With a length of 0 the list is still created if null, and nothing is added.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    if (keyByte != 8)
                    {
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                    }
                    else
                        instance.MissionId.Add((int)ProtocolParser.ReadUInt64(stream));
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

        public static void Serialize(Stream stream, PBMissionCharacterReward instance)
        {
            MemoryStream msField = ProtocolParser.Stack.Pop();
            // A null or empty list writes no bytes at all, and reading that output back gives an
            // empty list, not null.
            if (instance.MissionId != null)
                foreach (int i in instance.MissionId)
                {
                    stream.WriteByte(8);
                    // Casting int to ulong sign-extends, so a negative id takes ten varint bytes:
                    // -1 goes out as 0xFFFFFFFFFFFFFFFF and the reader's (int) cast truncates it
                    // back to -1. A small id such as 5 is just 0x08 0x05.
                    ProtocolParser.WriteUInt64(stream, (ulong)i);
                }
            ProtocolParser.Stack.Push(msField);
        }

        public static byte[] SerializeToBytes(PBMissionCharacterReward instance)
        {
            using (var ms = new MemoryStream())
            { 
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(Stream stream, PBMissionCharacterReward instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        #region Properties
        /// <summary>
        /// Null until a reader runs or a caller assigns it; Serialize accepts null.
        /// </summary>
        public List<int> MissionId { get; set; }
        #endregion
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

        public override object Deserializer(byte[] i_Buffer) { return Deserialize(i_Buffer, this); }
        #endregion
    }
}
