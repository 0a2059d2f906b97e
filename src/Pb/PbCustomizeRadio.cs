/*
 * Encodes a request that pairs a character id with three radio ids as a protocol buffer message
 * with four fields: CharacterId, Radio1Id, Radio2Id and Radio3Id in fields 1 to 4, each a varint.
 * The PBBase overrides call the static Serialize and Deserialize. The public static readers differ
 * only in where they stop: at end of stream, at the end given by a varint length prefix read from
 * the stream, or at a length the caller gives. Each reader switches on the first key byte, sets
 * the known fields and skips the rest. SerializeLengthDelimited writes the framing that
 * DeserializeLengthDelimited expects.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Pb
{
    [global::System.Serializable]
    public class PBCustomizeRadio : PBBase
    {
        public enum CommandNo
        {
            /// <summary>
            /// CmdNo returns this as a uint; the response type in this set uses the next number,
            /// 90201.
            /// </summary>
            COMMAND_NO = 90200,
        }

        public PBCustomizeRadio() { }
        /// <summary>
        /// All four ids default to 0. Serialize writes them even then, so a zero id is sent on the
        /// wire rather than left out.
        /// </summary>
        public int CharacterId { get; set; }
        public int Radio1Id { get; set; }
        public int Radio2Id { get; set; }
        public int Radio3Id { get; set; }

        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

        public override byte[] Serializer()
        {
            using (var o_memStream = new System.IO.MemoryStream())
            {
                PBCustomizeRadio.Serialize(o_memStream, this);
                o_memStream.Close();
                // ToArray still returns the written bytes after Close on a MemoryStream, so
                // closing first does not lose the data.
                return o_memStream.ToArray();
            }
        }
        public override object Deserializer(byte[] i_Buffer)
        {
            // Decodes into this object itself, so any field missing from the buffer keeps the
            // value it had before.
            return PBCustomizeRadio.Deserialize(i_Buffer, this);
        }

        public override string GetDesc()
        {
            // Lists every field and ends with a newline, for example "CharacterId: 5 Radio1Id:1
            // Radio2Id:0 Radio3Id:2" followed by a line break.
            return new StringBuilder()
                .Append("CharacterId: " + this.CharacterId)
                .Append(" Radio1Id:" + this.Radio1Id)
                .Append(" Radio2Id:" + this.Radio2Id)
                .Append(" Radio3Id:" + this.Radio3Id)
                .Append("\n").ToString();
        }

        public static PBCustomizeRadio Deserialize(System.IO.Stream stream)
        {
            PBCustomizeRadio instance = new PBCustomizeRadio();
            Deserialize(stream, instance);
            return instance;
        }

        public static PBCustomizeRadio DeserializeLengthDelimited(System.IO.Stream stream)
        {
            PBCustomizeRadio instance = new PBCustomizeRadio();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBCustomizeRadio DeserializeLength(System.IO.Stream stream, int length)
        {
            PBCustomizeRadio instance = new PBCustomizeRadio();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBCustomizeRadio Deserialize(byte[] buffer)
        {
            PBCustomizeRadio instance = new PBCustomizeRadio();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills the given instance rather than a new one; fields not present in the buffer keep
        /// their earlier values.
        /// </summary>
        public static PBCustomizeRadio Deserialize(byte[] buffer, PBCustomizeRadio instance)
        {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Stops only when ReadByte returns -1, so any bytes that follow this message in the stream
        /// are read as more fields.
        /// </summary>
        public static PBCustomizeRadio Deserialize(System.IO.Stream stream, PBCustomizeRadio instance)
        {
            while (true)
            {
                int i = stream.ReadByte();
                switch (i)
                {
                    case -1:
                        return instance;
                    // These are single-byte keys: field n with varint wire type is n << 3, so 8,
                    // 16, 24 and 32 select fields 1 to 4.
                    case 8:
                        // The varint is read as 64 bits and cast to int, which keeps the low 32
                        // bits. A negative id written in its sign-extended form, for example -1 as
                        // 0xFFFFFFFFFFFFFFFF, therefore comes back as -1.
                        instance.CharacterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Radio1Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.Radio2Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.Radio3Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Any other byte starts a longer or unknown key. ReadKey completes it and
                    // SkipKey passes over its value according to its wire type, so unknown fields
                    // do not stop this reader.
                    default:
                        Key key = ProtocolParser.ReadKey((byte)i, stream);
                        uint fieldID = key.Field;
                        if (fieldID == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
        }

        public static PBCustomizeRadio DeserializeLengthDelimited(System.IO.Stream stream, PBCustomizeRadio instance)
        {
            // The length prefix plus the position after it gives the absolute end offset; the
            // stream must support Position.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
            while (stream.Position < limit)
            {
                int i = stream.ReadByte();
                switch (i)
                {
                    case -1:
                        // Inside a framed message, running out of bytes before the limit means the
                        // frame was cut short, so this throws instead of returning.
                        throw new EndOfStreamException();
                    case 8:
                        instance.CharacterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Radio1Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.Radio2Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.Radio3Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)i, stream);
                        uint fieldID = key.Field;
                        if (fieldID == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            // This check catches a last field whose value ran past the limit into the bytes that
            // follow.
            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");

            return instance;
        }

        public static PBCustomizeRadio DeserializeLength(System.IO.Stream stream, int length, PBCustomizeRadio instance)
        {
            // Same bounded loop as the length-prefixed reader, but the caller supplies the length
            // and no prefix is read from the stream.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int i = stream.ReadByte();
                switch (i)
                {
                    case -1:
                        throw new System.IO.EndOfStreamException();
                    case 8:
                        instance.CharacterId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Radio1Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.Radio2Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.Radio3Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)i, stream);
                        uint fieldID = key.Field;
                        if (fieldID == 0)
                            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");

            return instance;
        }

        public static void Serialize(System.IO.Stream stream, PBCustomizeRadio instance)
        {
            MemoryStream ms = ProtocolParser.Stack.Pop();
            // Writes the fields in order 1 to 4 with their one-byte keys; with all ids at 0 the
            // output is the eight bytes 08 00 10 00 18 00 20 00.
            stream.WriteByte(8);
            // Casting an int to ulong sign-extends it, so a negative id takes the full ten varint
            // bytes.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);
            stream.WriteByte(16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Radio1Id);
            stream.WriteByte(24);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Radio2Id);
            stream.WriteByte(32);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Radio3Id);
            ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(PBCustomizeRadio instance)
        {
            using (var ms = new MemoryStream())
            {
                PBCustomizeRadio.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(System.IO.Stream stream, PBCustomizeRadio instance)
        {
            // The body bytes are produced first so their count can be written as a varint prefix
            // in front of them.
            byte[] data = PBCustomizeRadio.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
