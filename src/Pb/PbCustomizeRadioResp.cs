/*
 * Carries the result of a radio-customize request as a protocol buffer message: a Status code in
 * field 1 and three radio ids in fields 2 to 4, each a varint. The static readers decode into an
 * instance by switching on the first key byte, storing known fields and skipping the rest. They
 * stop at end of stream, at the end given by a varint length prefix, or at a length the caller
 * gives. Serialize writes all four fields. The PBBase overrides Serializer and Deserializer call
 * these static methods, and Deserializer fills the object in place.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Pb
{
    [global::System.Serializable]
    public class PBCustomizeRadioResp : PBBase
    {
        public enum CommandNo
        {
            /// <summary>
            /// One more than the request's command number; CmdNo returns it as a uint.
            /// </summary>
            COMMAND_NO = 90201,
        }

        /// <summary>
        /// Decoded values are cast without a check, so a number outside 0 to 4 is kept as an
        /// unnamed Status.
        /// </summary>
        public enum Status
        {
            SUCCESS = 0,
            ERROR_RADIO_NOT_FOUND = 1,
            ERROR_CAN_NOT_EQUIPED = 2,
            ERROR_CHARACTER_NOT_FOUND = 3,
            FAILURE = 4,
        }

        public PBCustomizeRadioResp() { }
        /// <summary>
        /// Starts at SUCCESS (0), so a reply without field 1 decodes as success; the radio ids also
        /// default to 0.
        /// </summary>
        public Status status { get; set; }
        public int Radio1Id { get; set; }
        public int Radio2Id { get; set; }
        public int Radio3Id { get; set; }

        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

        public override byte[] Serializer()
        {
            using (var o_memStream = new System.IO.MemoryStream())
            {
                PBCustomizeRadioResp.Serialize(o_memStream, this);
                // ToArray still returns the written bytes after Close on a MemoryStream, so
                // closing first does not lose the data.
                o_memStream.Close();
                return o_memStream.ToArray();
            }
        }
        public override object Deserializer(byte[] i_Buffer)
        {
            return PBCustomizeRadioResp.Deserialize(i_Buffer, this);
        }

        public override string GetDesc()
        {
            // Describes only the status; the three radio ids do not appear in this text.
            return "Status: " + this.status;
        }

        public static PBCustomizeRadioResp Deserialize(System.IO.Stream stream)
        {
            PBCustomizeRadioResp instance = new PBCustomizeRadioResp();
            Deserialize(stream, instance);
            return instance;
        }

        public static PBCustomizeRadioResp DeserializeLengthDelimited(System.IO.Stream stream)
        {
            PBCustomizeRadioResp instance = new PBCustomizeRadioResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBCustomizeRadioResp DeserializeLength(System.IO.Stream stream, int length)
        {
            PBCustomizeRadioResp instance = new PBCustomizeRadioResp();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBCustomizeRadioResp Deserialize(byte[] buffer)
        {
            PBCustomizeRadioResp instance = new PBCustomizeRadioResp();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills the given instance, so fields missing from the buffer keep their earlier values.
        /// </summary>
        public static PBCustomizeRadioResp Deserialize(byte[] buffer, PBCustomizeRadioResp instance)
        {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Returns at end of stream, so a zero-length buffer gives an instance with every field at
        /// its default.
        /// </summary>
        public static PBCustomizeRadioResp Deserialize(System.IO.Stream stream, PBCustomizeRadioResp instance)
        {
            while (true)
            {
                int i = stream.ReadByte();
                switch (i)
                {
                    case -1:
                        return instance;
                    case 8:
                        // The varint is cast first to int, which keeps its low 32 bits, and then
                        // to Status; for example, a wire value of 3 becomes
                        // ERROR_CHARACTER_NOT_FOUND.
                        instance.status = (PBCustomizeRadioResp.Status)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        // Later keys for the same field overwrite earlier ones, so the last
                        // occurrence wins.
                        instance.Radio1Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.Radio2Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.Radio3Id = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Keys other than the four single-byte ones go to ReadKey, which may read more
                    // key bytes. Field 0 is rejected, and the value of any other field is skipped
                    // according to its wire type.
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

        public static PBCustomizeRadioResp DeserializeLengthDelimited(System.IO.Stream stream, PBCustomizeRadioResp instance)
        {
            // The limit is the absolute offset where the frame ends. For example, a prefix byte 06
            // read at position 10 leaves the position at 11, so the limit is 17.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
            while (stream.Position < limit)
            {
                int i = stream.ReadByte();
                switch (i)
                {
                    case -1:
                        // A stream that ends before the limit means the frame was cut short, which
                        // is reported as an error instead of returning a partial result.
                        throw new EndOfStreamException();
                    case 8:
                        instance.status = (PBCustomizeRadioResp.Status)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
            // A field that crosses the limit leaves the position past it; this is reported instead
            // of returning.
            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");

            return instance;
        }

        public static PBCustomizeRadioResp DeserializeLength(System.IO.Stream stream, int length, PBCustomizeRadioResp instance)
        {
            // A length of 0 skips the loop and returns the instance untouched. A negative length
            // also skips the loop but then fails the final position check.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int i = stream.ReadByte();
                switch (i)
                {
                    case -1:
                        throw new System.IO.EndOfStreamException();
                    case 8:
                        instance.status = (PBCustomizeRadioResp.Status)(int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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

        public static void Serialize(System.IO.Stream stream, PBCustomizeRadioResp instance)
        {
            MemoryStream ms = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            // Status goes through int to ulong. Every named value is between 0 and 4 and encodes
            // as one byte, so FAILURE writes 08 04.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.status);
            // The radio ids are written even when they are 0, so a SUCCESS reply with no ids is
            // the eight bytes 08 00 10 00 18 00 20 00.
            stream.WriteByte(16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Radio1Id);
            stream.WriteByte(24);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Radio2Id);
            stream.WriteByte(32);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Radio3Id);
            ProtocolParser.Stack.Push(ms);
        }

        public static byte[] SerializeToBytes(PBCustomizeRadioResp instance)
        {
            using (var ms = new MemoryStream())
            {
                PBCustomizeRadioResp.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        public static void SerializeLengthDelimited(System.IO.Stream stream, PBCustomizeRadioResp instance)
        {
            // The body is serialized first so its length can be written as a varint prefix in
            // front of it.
            byte[] data = PBCustomizeRadioResp.SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
