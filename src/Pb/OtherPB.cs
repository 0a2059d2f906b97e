/*
 * Encodes and decodes three message types in the protobuf wire format, using SilentOrbit's
 * ProtocolParser for varints, keys and skipping: a ranking request, a ranking response with nested
 * ranking entries, and an item box list message with no fields. For every type, the static
 * Deserialize overloads come in three framings: read until end of stream, read a varint length
 * prefix, or read a byte count the caller gives. All of them fill an instance field by field and
 * skip any key they do not handle. Serialize writes fields in field-number order, and
 * SerializeToBytes and SerializeLengthDelimited build on it. The PBBase overrides tie each type to
 * a command number and to a byte-array round trip through Serializer and Deserializer. During
 * serialization, a scratch MemoryStream is taken from ProtocolParser.Stack and pushed back when
 * Serialize finishes.
 */
namespace Pb
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using global::System.Text;
    using global::SilentOrbit.ProtocolBuffers;
#pragma warning disable CS1591

    /// <summary>
    /// Request message with one field, the ranking list type, carried as field 1 with varint wire
    /// type; CmdNo reports 101130 for it.
    /// </summary>
    [global::System.Serializable]
    public class PBRankRanking : PBBase
    {
        public PBRankRanking()
        {
        }

        /// <summary>
        /// Reads fields until the stream ends, so everything left in the stream is treated as one
        /// message; use the length-delimited or explicit-length overloads when more data follows.
        /// </summary>
        public static PBRankRanking Deserialize(Stream stream)
        {
            var instance = new PBRankRanking();
            PBRankRanking.Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count ahead of the message body, the same framing that
        /// SerializeLengthDelimited writes.
        /// </summary>
        public static PBRankRanking DeserializeLengthDelimited(Stream stream)
        {
            var instance = new PBRankRanking();
            PBRankRanking.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The caller supplies the byte count instead of reading a prefix; the stream must report
        /// Position.
        /// </summary>
        public static PBRankRanking DeserializeLength(Stream stream, int length)
        {
            var instance = new PBRankRanking();
            PBRankRanking.DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// The whole array is read as one message, because the stream overload runs until the
        /// MemoryStream is exhausted.
        /// </summary>
        public static PBRankRanking Deserialize(byte[] buffer)
        {
            var instance = new PBRankRanking();
            using (var ms = new MemoryStream(buffer))
                PBRankRanking.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills the given instance rather than a new one, so any field missing from the buffer
        /// keeps the value the instance already had.
        /// </summary>
        public static PBRankRanking Deserialize(byte[] buffer, PBRankRanking instance)
        {
            using (var ms = new MemoryStream(buffer))
                PBRankRanking.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// The loop ends only when ReadByte returns -1; if a field appears more than once, the last
        /// value read wins, because each read overwrites the property.
        /// </summary>
        public static PBRankRanking Deserialize(Stream stream, PBRankRanking instance)
        {
            while (true)
            {
                var keyByte = stream.ReadByte();
                // Running out of bytes at a key boundary counts as the normal end of the message
                // here; the framed overloads treat the same condition as an error.
                if (keyByte == -1)
                    break;
                // Key byte 8 is field 1 with wire type 0, since (1 << 3) | 0 = 8. It is matched
                // directly, without a call to ReadKey.
                if (keyByte == 8)
                {
                    // The varint is narrowed to int and then cast to the enum, so 2 becomes
                    // TOP_TEN; a value such as 7, which has no named member, is stored as an
                    // unnamed enum value.
                    instance.ranking_list_type = (PBRankRanking.RankingListType)(int)ProtocolParser.ReadUInt64(stream);
                    continue;
                }

                // Any other key byte is parsed in full, and ReadKey reads more bytes when the
                // field number needs them. SkipKey then discards the value according to its wire
                // type, so unknown fields are passed over instead of rejected.
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                // Field number 0 is not valid in protobuf, so seeing it means the reader is out of
                // step with the data; throwing here stops it from skipping through arbitrary
                // bytes.
                if (key.Field == 0)
                    throw new ProtocolBufferException(
                        "Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }

            return instance;
        }

        public static PBRankRanking DeserializeLengthDelimited(Stream stream, PBRankRanking instance)
        {
            // The limit is an absolute stream position. Example: prefix byte 0x02 read from
            // position 0 leaves Position at 1, so the limit is 1 + 2 = 3.
            var length = (long)ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
                var keyByte = stream.ReadByte();
                // Hitting end of stream before the limit means the prefix promised more bytes than
                // the stream holds.
                if (keyByte == -1)
                    throw new EndOfStreamException();
                if (keyByte == 8)
                {
                    instance.ranking_list_type = (PBRankRanking.RankingListType)(int)ProtocolParser.ReadUInt64(stream);
                    continue;
                }

                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException(
                        "Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }

            // The loop exits once Position reaches or passes the limit. A value that ran across
            // the boundary leaves Position beyond it, for example 4 when the limit is 3, and that
            // raises this exception.
            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static PBRankRanking DeserializeLength(Stream stream, int length, PBRankRanking instance)
        {
            // With a length of 0 the loop never runs and the instance comes back unchanged.
            var limit = stream.Position + length;
            while (stream.Position < limit)
            {
                var keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                if (keyByte == 8)
                {
                    instance.ranking_list_type = (PBRankRanking.RankingListType)(int)ProtocolParser.ReadUInt64(stream);
                    continue;
                }

                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException(
                        "Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }

            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Field 1 is written unconditionally, so the output is never empty: TOP_TEN gives bytes 08
        /// 02, and UNKNOWN still gives 08 00.
        /// </summary>
        public static void Serialize(Stream stream, PBRankRanking instance)
        {
            var instanceBuffer = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.ranking_list_type);
            ProtocolParser.Stack.Push(instanceBuffer);
        }


        /// <summary>
        /// Returns a copy of the MemoryStream's contents as a new array.
        /// </summary>
        public static byte[] SerializeToBytes(PBRankRanking instance)
        {
            using (var ms = new MemoryStream())
            {
                PBRankRanking.Serialize(ms, instance);
                return ms.ToArray();
            }
        }


        /// <summary>
        /// The message is serialized into its own array first so its length is known before
        /// anything reaches the stream. Example: S_RANK gives data 08 03, and the stream receives
        /// 02 08 03.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PBRankRanking instance)
        {
            var data = PBRankRanking.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// These are the values carried in field 1. A newly constructed instance holds UNKNOWN (0)
        /// until it is set or read.
        /// </summary>
        public enum RankingListType
        {
            UNKNOWN = 0,
            SELF = 1,
            TOP_TEN = 2,
            S_RANK = 3
        }

        public PBRankRanking.RankingListType ranking_list_type { get; set; }


        #region Implements PBBase

        /// <summary>
        /// Holds the single command number, which CmdNo converts to uint.
        /// </summary>
        public enum CommandNo
        {
            COMMAND_NO = 101130,
        }

        public override uint CmdNo => (uint)CommandNo.COMMAND_NO;

        #endregion

        #region Implements PBBase

        /// <summary>
        /// MemoryStream.ToArray still returns the written bytes after Close, so closing before the
        /// copy does not lose the data.
        /// </summary>
        public override byte[] Serializer()
        {
            using (var ms = new MemoryStream())
            {
                PBRankRanking.Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decodes into this instance and returns it typed as object; fields missing from the
        /// buffer keep their previous values.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return PBRankRanking.Deserialize(i_Buffer, this);
        }

        #endregion
    }

    /// <summary>
    /// Response message: a status in field 1, repeated ranking entries in field 2 and an
    /// update-time string in field 3; CmdNo reports 101131.
    /// </summary>
    [global::System.Serializable]
    public class PBRankRankingResp : PBBase
    {
        /// <summary>
        /// The named values start at 1, so a newly constructed response holds status 0, which
        /// matches no member; that 0 is still serialized as 08 00.
        /// </summary>
        public enum Status
        {
            SUCCESS = 1,
            FAILURE = 2,
            NO_PLAYER_RANKING_DATA = 3,
            NO_RANK_RANKING_DATA = 4,
        }

        public PBRankRankingResp()
        {
        }

        public static PBRankRankingResp Deserialize(Stream stream)
        {
            var instance = new PBRankRankingResp();
            PBRankRankingResp.Deserialize(stream, instance);
            return instance;
        }

        public static PBRankRankingResp DeserializeLengthDelimited(Stream stream)
        {
            var instance = new PBRankRankingResp();
            PBRankRankingResp.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBRankRankingResp DeserializeLength(Stream stream, int length)
        {
            var instance = new PBRankRankingResp();
            PBRankRankingResp.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBRankRankingResp Deserialize(byte[] buffer)
        {
            var instance = new PBRankRankingResp();
            using (var ms = new MemoryStream(buffer))
                PBRankRankingResp.Deserialize(ms, instance);
            return instance;
        }

        public static PBRankRankingResp Deserialize(byte[] buffer, PBRankRankingResp instance)
        {
            using (var ms = new MemoryStream(buffer))
                PBRankRankingResp.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// The list is created only when null, so after any Deserialize call it is non-null even if
        /// no entries were read. When an existing list is reused, new entries are appended after
        /// the ones it already holds.
        /// </summary>
        public static PBRankRankingResp Deserialize(Stream stream, PBRankRankingResp instance)
        {
            if (instance.RankRankingDataList == null)
                instance.RankRankingDataList = new List<RankRankingData>();
            while (true)
            {
                var keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    case 8:
                        // Key 8 is field 1 as a varint; the ulong is cast straight to Status, and
                        // unnamed values are kept as they are.
                        instance.status = (PBRankRankingResp.Status)(ProtocolParser.ReadUInt64(stream));
                        continue;
                    // Key 18 is field 2 with wire type 2, since (2 << 3) | 2 = 18. Each occurrence
                    // is one list element, decoded by the nested length-delimited reader, which
                    // consumes its own varint prefix and checks its own limit.
                    case 18:
                        instance.RankRankingDataList.Add(RankRankingData.DeserializeLengthDelimited(stream));
                        continue;
                    // Key 26 is field 3 with wire type 2; ReadString reads a length-prefixed byte
                    // run and decodes it as UTF-8.
                    case 26:
                        instance.UpdateTime = ProtocolParser.ReadString(stream);
                        continue;
                    default:
                        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new ProtocolBufferException(
                                "Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }

        public static PBRankRankingResp DeserializeLengthDelimited(Stream stream, PBRankRankingResp instance)
        {
            if (instance.RankRankingDataList == null)
                instance.RankRankingDataList = new List<RankRankingData>();
            // Nested entries decoded inside this loop move Position forward too, so the outer
            // limit is checked against the position after each whole entry.
            long length = ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
                var keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.status = (PBRankRankingResp.Status)(ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 18:
                        instance.RankRankingDataList.Add(RankRankingData.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.UpdateTime = ProtocolParser.ReadString(stream);
                        continue;
                    default:
                        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new ProtocolBufferException(
                                "Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static PBRankRankingResp DeserializeLength(Stream stream, int length, PBRankRankingResp instance)
        {
            // The list is initialised here before the limit is computed, so even a zero-length
            // read leaves a non-null, empty list.
            if (instance.RankRankingDataList == null)
                instance.RankRankingDataList = new List<RankRankingData>();
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                var keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.status = (PBRankRankingResp.Status)(ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 18:
                        instance.RankRankingDataList.Add(RankRankingData.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.UpdateTime = ProtocolParser.ReadString(stream);
                        continue;
                    default:
                        var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        if (key.Field == 0)
                            throw new ProtocolBufferException(
                                "Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Writes fields 1, 2 and 3 in order. Status is written every time; entries and UpdateTime
        /// are written only when non-null, and a null list and an empty list both produce no field
        /// 2 at all.
        /// </summary>
        public static void Serialize(Stream stream, PBRankRankingResp instance)
        {
            // The scratch MemoryStream borrowed here holds one encoded entry at a time so its size
            // can be written before its bytes.
            var instanceBuffer = ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            if (instance.RankRankingDataList != null)
            {
                foreach (var element in instance.RankRankingDataList)
                {
                    stream.WriteByte(18);
                    // Truncating the scratch stream makes each size count only the current entry;
                    // without it, the second entry would carry the first entry's bytes along with
                    // its own.
                    instanceBuffer.SetLength(0);
                    RankRankingData.Serialize(instanceBuffer, element);
                    // Example: an entry that encodes to 12 bytes is written as key 18, varint 12,
                    // then those 12 bytes.
                    var size = (uint)instanceBuffer.Length;
                    ProtocolParser.WriteUInt32(stream, size);
                    // GetBuffer exposes the scratch stream's underlying array, which can be longer
                    // than its content, so only size bytes are copied from it.
                    stream.Write(instanceBuffer.GetBuffer(), 0, (int)size);
                }
            }

            if (instance.UpdateTime != null)
            {
                stream.WriteByte(26);
                // The string goes out as UTF-8 bytes with a varint length prefix, so an empty
                // string is written as 1A 00 and a null one writes nothing.
                ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.UpdateTime));
            }

            ProtocolParser.Stack.Push(instanceBuffer);
        }


        /// <summary>
        /// Returns the encoded response as a new array, without a length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(PBRankRankingResp instance)
        {
            using (var ms = new MemoryStream())
            {
                PBRankRankingResp.Serialize(ms, instance);
                return ms.ToArray();
            }
        }


        /// <summary>
        /// Writes a varint byte count ahead of the body, matching what DeserializeLengthDelimited
        /// expects.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, PBRankRankingResp instance)
        {
            var data = PBRankRankingResp.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// One ranking entry with six fields: a 64-bit id, a name string, a float in fixed 32-bit
        /// form, two int varints and a second string.
        /// </summary>
        [global::System.Serializable]
        public class RankRankingData
        {
            public RankRankingData()
            {
            }

            public static PBRankRankingResp.RankRankingData Deserialize(Stream stream)
            {
                var instance = new PBRankRankingResp.RankRankingData();
                PBRankRankingResp.RankRankingData.Deserialize(stream, instance);
                return instance;
            }

            public static PBRankRankingResp.RankRankingData DeserializeLengthDelimited(Stream stream)
            {
                var instance = new PBRankRankingResp.RankRankingData();
                PBRankRankingResp.RankRankingData.DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            public static PBRankRankingResp.RankRankingData DeserializeLength(Stream stream, int length)
            {
                var instance = new PBRankRankingResp.RankRankingData();
                PBRankRankingResp.RankRankingData.DeserializeLength(stream, length, instance);
                return instance;
            }

            public static PBRankRankingResp.RankRankingData Deserialize(byte[] buffer)
            {
                var instance = new PBRankRankingResp.RankRankingData();
                using (var ms = new MemoryStream(buffer))
                    PBRankRankingResp.RankRankingData.Deserialize(ms, instance);
                return instance;
            }

            public static PBRankRankingResp.RankRankingData Deserialize(byte[] buffer,
                PBRankRankingResp.RankRankingData instance)
            {
                using (var ms = new MemoryStream(buffer))
                    PBRankRankingResp.RankRankingData.Deserialize(ms, instance);
                return instance;
            }

            public static PBRankRankingResp.RankRankingData Deserialize(Stream stream,
                PBRankRankingResp.RankRankingData instance)
            {
                // This BinaryReader shares the stream and is used only for the fixed 32-bit float.
                // It is not disposed, which leaves the underlying stream open.
                var br = new BinaryReader(stream);
                while (true)
                {
                    var keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;
                    switch (keyByte)
                    {
                        case 8:
                            // Key 8 is field 1 as a varint; casting the ulong back to long
                            // restores negative ids that were written as their 64-bit
                            // two's-complement value.
                            instance.PlayerId = (long)(ProtocolParser.ReadUInt64(stream));
                            continue;
                        case 18:
                            instance.PlayerName = ProtocolParser.ReadString(stream);
                            continue;
                        // Key 29 is field 3 with wire type 5, since (3 << 3) | 5 = 29, which is a
                        // fixed four-byte value. ReadSingle reads those four bytes as a
                        // little-endian IEEE 754 float, the layout protobuf uses for float.
                        case 29:
                            instance.Rating = br.ReadSingle();
                            continue;
                        case 32:
                            // Key 32 is field 4 as a varint, narrowed to int. Example: -1, sent as
                            // the varint of 0xFFFFFFFFFFFFFFFF, becomes -1 again.
                            instance.RankRanking = (int)(ProtocolParser.ReadUInt64(stream));
                            continue;
                        case 40:
                            // Key 40 is field 5 as a varint, narrowed to int in the same way as
                            // field 4.
                            instance.PreRankRanking = (int)(ProtocolParser.ReadUInt64(stream));
                            continue;
                        case 50:
                            // Key 50 is field 6 with wire type 2, since (6 << 3) | 2 = 50, and it
                            // is read as a length-prefixed UTF-8 string.
                            instance.ClanName = ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException(
                                    "Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                return instance;
            }

            public static PBRankRankingResp.RankRankingData DeserializeLengthDelimited(Stream stream,
                PBRankRankingResp.RankRankingData instance)
            {
                var br = new BinaryReader(stream);
                // The prefix is read through the raw stream, not the BinaryReader, so Position
                // stays accurate for the limit check.
                long length = ProtocolParser.ReadUInt32(stream);
                length += stream.Position;
                while (stream.Position < length)
                {
                    var keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {
                        case 8:
                            instance.PlayerId = (long)(ProtocolParser.ReadUInt64(stream));
                            continue;
                        case 18:
                            instance.PlayerName = ProtocolParser.ReadString(stream);
                            continue;
                        case 29:
                            instance.Rating = br.ReadSingle();
                            continue;
                        case 32:
                            instance.RankRanking = (int)(ProtocolParser.ReadUInt64(stream));
                            continue;
                        case 40:
                            instance.PreRankRanking = (int)(ProtocolParser.ReadUInt64(stream));
                            continue;
                        case 50:
                            instance.ClanName = ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException(
                                    "Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                if (stream.Position != length)
                    throw new ProtocolBufferException("Read past max limit");
                return instance;
            }

            public static PBRankRankingResp.RankRankingData DeserializeLength(Stream stream, int length,
                PBRankRankingResp.RankRankingData instance)
            {
                var br = new BinaryReader(stream);
                // A zero length skips the loop and leaves every property of the instance
                // unchanged.
                long limit = stream.Position + length;
                while (stream.Position < limit)
                {
                    var keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new EndOfStreamException();
                    switch (keyByte)
                    {
                        case 8:
                            instance.PlayerId = (long)(ProtocolParser.ReadUInt64(stream));
                            continue;
                        case 18:
                            instance.PlayerName = ProtocolParser.ReadString(stream);
                            continue;
                        case 29:
                            instance.Rating = br.ReadSingle();
                            continue;
                        case 32:
                            instance.RankRanking = (int)(ProtocolParser.ReadUInt64(stream));
                            continue;
                        case 40:
                            instance.PreRankRanking = (int)(ProtocolParser.ReadUInt64(stream));
                            continue;
                        case 50:
                            instance.ClanName = ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException(
                                    "Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                if (stream.Position != limit)
                    throw new ProtocolBufferException("Read past max limit");
                return instance;
            }

            /// <summary>
            /// Writes the six fields in number order; the numeric fields are written even when
            /// zero, and the strings only when non-null. A zeroed entry with null strings encodes
            /// to 11 bytes: 08 00, 1D plus four zero bytes, 20 00, 28 00.
            /// </summary>
            public static void Serialize(Stream stream, PBRankRankingResp.RankRankingData instance)
            {
                // The BinaryWriter writes the float as four little-endian bytes straight after key
                // byte 29.
                var bw = new BinaryWriter(stream);
                var instanceBuffer = ProtocolParser.Stack.Pop();
                stream.WriteByte(8);
                // A negative id cast to ulong becomes a 10-byte varint; for example, -1 takes ten
                // bytes.
                ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
                if (instance.PlayerName != null)
                {
                    stream.WriteByte(18);
                    ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.PlayerName));
                }

                stream.WriteByte(29);
                bw.Write(instance.Rating);
                stream.WriteByte(32);
                // Casting an int to ulong sign-extends it, so a negative rank also takes ten
                // varint bytes, which the reader's int cast narrows back.
                ProtocolParser.WriteUInt64(stream, (ulong)instance.RankRanking);
                stream.WriteByte(40);
                ProtocolParser.WriteUInt64(stream, (ulong)instance.PreRankRanking);
                if (instance.ClanName != null)
                {
                    stream.WriteByte(50);
                    ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.ClanName));
                }

                ProtocolParser.Stack.Push(instanceBuffer);
            }


            /// <summary>
            /// Encodes a single entry without a length prefix.
            /// </summary>
            public static byte[] SerializeToBytes(PBRankRankingResp.RankRankingData instance)
            {
                using (var ms = new MemoryStream())
                {
                    PBRankRankingResp.RankRankingData.Serialize(ms, instance);
                    return ms.ToArray();
                }
            }


            /// <summary>
            /// Frames the entry with its varint byte count, the same layout the response reader
            /// consumes for each field 2 occurrence.
            /// </summary>
            public static void SerializeLengthDelimited(Stream stream, PBRankRankingResp.RankRankingData instance)
            {
                var data = PBRankRankingResp.RankRankingData.SerializeToBytes(instance);
                ProtocolParser.WriteUInt32(stream, (uint)data.Length);
                stream.Write(data, 0, data.Length);
            }

            /// <summary>
            /// Field 1, read and written as a varint.
            /// </summary>
            public long PlayerId { get; set; }
            public string PlayerName { get; set; }
            /// <summary>
            /// Field 3, carried as a fixed four-byte float rather than a varint.
            /// </summary>
            public float Rating { get; set; }
            /// <summary>
            /// Field 4, varint.
            /// </summary>
            public int RankRanking { get; set; }
            /// <summary>
            /// Field 5, varint.
            /// </summary>
            public int PreRankRanking { get; set; }
            /// <summary>
            /// Field 6; when null, the field is left out of the output.
            /// </summary>
            public string ClanName { get; set; }
        }

        /// <summary>
        /// Field 1; written on every Serialize call, including the unnamed default 0.
        /// </summary>
        public PBRankRankingResp.Status status { get; set; }
        /// <summary>
        /// Field 2; null on a new instance until any Deserialize overload replaces it with an empty
        /// list.
        /// </summary>
        public List<PBRankRankingResp.RankRankingData> RankRankingDataList { get; set; }

        /// <summary>
        /// Field 3; when null, the field is left out of the output.
        /// </summary>
        public string UpdateTime { get; set; }


        #region Implements PBBase

        public enum CommandNo
        {
            COMMAND_NO = 101131,
        }

        public override uint CmdNo => (uint)CommandNo.COMMAND_NO;

        #endregion

        #region Implements PBBase

        /// <summary>
        /// Same pattern as the request: the bytes are copied out after the stream is closed, which
        /// MemoryStream.ToArray allows.
        /// </summary>
        public override byte[] Serializer()
        {
            using (var ms = new MemoryStream())
            {
                PBRankRankingResp.Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Existing list entries on this instance stay in place, and decoded entries are appended
        /// after them.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return PBRankRankingResp.Deserialize(i_Buffer, this);
        }

        #endregion

        /// <summary>
        /// The enum's ToString gives the member name, as in "Status: SUCCESS", or the bare number
        /// for an unnamed value, as in "Status: 0" on a new instance.
        /// </summary>
        public override string GetDesc()
        {
            return "Status: " + status;
        }
    }

    /// <summary>
    /// Message with no fields: decoding skips every field it meets and encoding writes no bytes;
    /// CmdNo reports 70000.
    /// </summary>
    [global::System.Serializable]
    public class PBReceiveItemBoxList : PBBase
    {

        public PBReceiveItemBoxList()
        {
        }

        public static Pb.PBReceiveItemBoxList Deserialize(Stream stream)
        {
            var instance = new Pb.PBReceiveItemBoxList();
            Pb.PBReceiveItemBoxList.Deserialize(stream, instance);
            return instance;
        }

        public static Pb.PBReceiveItemBoxList DeserializeLengthDelimited(Stream stream)
        {
            var instance = new Pb.PBReceiveItemBoxList();
            Pb.PBReceiveItemBoxList.DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static Pb.PBReceiveItemBoxList DeserializeLength(Stream stream, int length)
        {
            var instance = new Pb.PBReceiveItemBoxList();
            Pb.PBReceiveItemBoxList.DeserializeLength(stream, length, instance);
            return instance;
        }

        public static Pb.PBReceiveItemBoxList Deserialize(byte[] buffer)
        {
            var instance = new Pb.PBReceiveItemBoxList();
            using (var ms = new MemoryStream(buffer))
                Pb.PBReceiveItemBoxList.Deserialize(ms, instance);
            return instance;
        }

        public static Pb.PBReceiveItemBoxList Deserialize(byte[] buffer, Pb.PBReceiveItemBoxList instance)
        {
            using (var ms = new MemoryStream(buffer))
                Pb.PBReceiveItemBoxList.Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Every key is passed to SkipKey, so the values are discarded, but field number 0 and
        /// framing that SkipKey cannot follow still raise exceptions.
        /// </summary>
        public static Pb.PBReceiveItemBoxList Deserialize(Stream stream, Pb.PBReceiveItemBoxList instance)
        {
            while (true)
            {
                var keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException(
                        "Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }

            return instance;
        }

        public static Pb.PBReceiveItemBoxList DeserializeLengthDelimited(Stream stream, Pb.PBReceiveItemBoxList instance)
        {
            // The byte count and limit are enforced even though nothing is kept, so the stream
            // ends up just past this message.
            long length = ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
                var keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException(
                        "Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }

            if (stream.Position != length)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static Pb.PBReceiveItemBoxList DeserializeLength(Stream stream, int length,
            Pb.PBReceiveItemBoxList instance)
        {
            // The limit makes the loop skip exactly the given number of bytes' worth of fields,
            // and no more.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                var keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                var key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new ProtocolBufferException(
                        "Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }

            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// No bytes reach the stream, so SerializeToBytes returns an empty array and
        /// SerializeLengthDelimited writes only the single length byte 00.
        /// </summary>
        public static void Serialize(Stream stream, Pb.PBReceiveItemBoxList instance)
        {
            var instanceBuffer = ProtocolParser.Stack.Pop();
            ProtocolParser.Stack.Push(instanceBuffer);
        }


        public static byte[] SerializeToBytes(Pb.PBReceiveItemBoxList instance)
        {
            using (var ms = new MemoryStream())
            {
                Pb.PBReceiveItemBoxList.Serialize(ms, instance);
                return ms.ToArray();
            }
        }


        public static void SerializeLengthDelimited(Stream stream, Pb.PBReceiveItemBoxList instance)
        {
            var data = Pb.PBReceiveItemBoxList.SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }


        #region Implements PBBase

        public enum CommandNo
        {
            COMMAND_NO = 70000,
        }

        public override uint CmdNo => (uint)CommandNo.COMMAND_NO;

        #endregion

        #region Implements PBBase

        /// <summary>
        /// Returns an empty array, because Serialize writes nothing for this type.
        /// </summary>
        public override byte[] Serializer()
        {
            using (var ms = new MemoryStream())
            {
                Pb.PBReceiveItemBoxList.Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns this same instance after reading through the buffer; no property is changed,
        /// since the type has none.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return Pb.PBReceiveItemBoxList.Deserialize(i_Buffer, this);
        }

        #endregion
    }
}
