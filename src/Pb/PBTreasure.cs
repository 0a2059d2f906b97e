/*
 * Encodes and decodes three treasure-box messages in protocol buffer wire format with the
 * SilentOrbit ProtocolParser helpers: an empty list request, a list response holding a status and
 * repeated nested TreasureBox records, and an open request carrying one Id. Each message reports
 * its command number through CmdNo. Each type has the same family of readers. Deserialize reads to
 * end of stream, DeserializeLengthDelimited first reads a varint byte count, and DeserializeLength
 * takes the count from the caller; the byte-array and no-instance overloads wrap these. Writers
 * emit fixed single-byte keys followed by values, and nested boxes go through a pooled
 * MemoryStream from ProtocolParser.Stack so each can be length-prefixed.
 */
#pragma warning disable 1591, 0612, 3021, 8981


#region Designer generated code

namespace Pb
{

    #region Messages
    /// <summary>
    /// Request message with no fields of its own; only its command number tells it apart, so it
    /// encodes to zero bytes.
    /// </summary>
    [global::System.Serializable]
    public class PBTreasureList : PBBase
    {
        /// <summary>
        /// Command number for the list request; the response type below carries 160001.
        /// </summary>
        public enum CommandNo
        {
            COMMAND_NO = 160000
        }


        /// <summary>
        /// Exposes the enum value as a uint for the PBBase contract.
        /// </summary>
        public override uint CmdNo
        {
            get { return (uint) CommandNo.COMMAND_NO; }
        }


        /// <summary>
        /// Reads until the stream reports end, so the stream must contain this message and nothing
        /// after it.
        /// </summary>
        public static PBTreasureList Deserialize(global::System.IO.Stream stream)
        {
            PBTreasureList instance = new PBTreasureList();
            Deserialize(stream, instance);
            return instance;
        }


        /// <summary>
        /// Expects a varint byte-count prefix in front of the message body.
        /// </summary>
        public static PBTreasureList DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            PBTreasureList instance = new PBTreasureList();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }


        /// <summary>
        /// length is the body size already known to the caller; no prefix is read here.
        /// </summary>
        public static PBTreasureList DeserializeLength(global::System.IO.Stream stream, int length)
        {
            PBTreasureList instance = new PBTreasureList();
            DeserializeLength(stream, length, instance);
            return instance;
        }


        /// <summary>
        /// The whole array is treated as one message, read to its end.
        /// </summary>
        public static PBTreasureList Deserialize(byte[] buffer)
        {
            PBTreasureList instance = new PBTreasureList();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }


        /// <summary>
        /// Fills the supplied instance instead of a new one; Deserializer uses this overload with
        /// this.
        /// </summary>
        public static PBTreasureList Deserialize(byte[] buffer, PBTreasureList instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }


        /// <summary>
        /// With no known fields, every key is decoded and its value skipped, so any well-formed
        /// input returns the instance unchanged.
        /// </summary>
        public static PBTreasureList Deserialize(global::System.IO.Stream stream, PBTreasureList instance)
        {
            while (true)
            {
                // ReadByte returning -1 between fields is the normal end of the message.
                var b0 = stream.ReadByte();
                if (b0 == -1) break;

                // ReadKey combines this first byte with any further varint bytes into a field
                // number and a wire type.
                var key = global::SilentOrbit.ProtocolBuffers
                    .ProtocolParser.ReadKey((byte) b0, stream);
                var field = key.Field;
                // Field number 0 is never valid in protocol buffers, so it means the reader is
                // misaligned or the data is corrupt.
                if (field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException(
                        "Invalid field id: 0, something went wrong in the stream");

                // SkipKey moves past the value according to its wire type, leaving the stream on
                // the next key.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }

            return instance;
        }


        /// <summary>
        /// Needs a seekable stream, since the body end is computed from Position.
        /// </summary>
        public static PBTreasureList DeserializeLengthDelimited(global::System.IO.Stream stream, PBTreasureList instance)
        {
            // The prefix is the body size; adding Position after the prefix gives the absolute end
            // offset. A prefix byte 4 read at offset 10 leaves Position at 11, so the body ends at
            // 15.
            var length = (long) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
                var b = stream.ReadByte();
                // Inside the declared length, end of stream means truncated input, so it throws
                // instead of returning.
                if (b == -1)
                    throw new global::System.IO.EndOfStreamException();

                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) b, stream);
                var field = key.Field;
                if (field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException(
                        "Invalid field id: 0, something went wrong in the stream");

                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }

            // A skipped value that runs past the declared end leaves Position beyond it; this
            // check rejects that overrun.
            if (stream.Position != length)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }


        /// <summary>
        /// Same bounds logic as the prefixed reader, but the end is Position plus the caller's
        /// length and no prefix is consumed.
        /// </summary>
        public static PBTreasureList DeserializeLength(global::System.IO.Stream stream, int length, PBTreasureList instance)
        {
            var innerLength = stream.Position + length;
            while (stream.Position < innerLength)
            {
                var b = stream.ReadByte();
                if (b == -1)
                    throw new global::System.IO.EndOfStreamException();

                var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) b, stream);
                var field = key.Field;
                if (field == 0)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException(
                        "Invalid field id: 0, something went wrong in the stream");

                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }

            if (stream.Position != innerLength)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }


        /// <summary>
        /// Writes nothing, since the message has no fields; the pooled buffer is popped and pushed
        /// straight back, leaving the shared stack as it was.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBTreasureList instance)
        {
            var streamMemStack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack;
            var streamMem = streamMemStack.Pop();
            streamMemStack.Push(streamMem);
        }
        

        /// <summary>
        /// Returns an empty array for this message, because Serialize writes no bytes.
        /// </summary>
        public static byte[] SerializeToBytes(PBTreasureList instance)
        {
            using var ms = new global::System.IO.MemoryStream();
            Serialize(ms, instance);
            return ms.ToArray();
        }


        /// <summary>
        /// Writes a varint length and then the bytes; for this empty message the output is the
        /// single byte 0.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBTreasureList instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }


        /// <summary>
        /// MemoryStream.ToArray still returns the contents after Close, so the order of these two
        /// calls is harmless.
        /// </summary>
        public override byte[] Serializer()
        {
            using var ms = new global::System.IO.MemoryStream();
            Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
        }


        /// <summary>
        /// Decodes into this object and returns it, so the caller gets the same reference back.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return Deserialize(i_Buffer, this);
        }
    }


    /// <summary>
    /// Response to the list request: a status code as field 1 and zero or more boxes, each nested
    /// as a length-delimited field 2.
    /// </summary>
    [global::System.Serializable]
    public class PBTreasureListResp : PBBase
    {
        public enum CommandNo
        {
            COMMAND_NO = 160001
        }

        /// <summary>
        /// Values read from the wire are cast straight to this enum, so a number other than 1 or 2
        /// is kept as an undefined Status value.
        /// </summary>
        public enum Status
        {
            SUCCESS = 1,
            FAILURE = 2
        }

        /// <summary>
        /// Exposes 160001 as a uint for the PBBase contract.
        /// </summary>
        public override uint CmdNo
        {
            get { return (uint) CommandNo.COMMAND_NO; }
        }

        /// <summary>
        /// Nested record for one box, encoded as fields 1 to 8. It has no command number and is
        /// read and written through its own static methods.
        /// </summary>
        [global::System.Serializable]
        public class TreasureBox
        {
            /// <summary>
            /// Written as field 4, varint; as with Status, numbers outside 0 to 2 pass through the
            /// cast unchanged.
            /// </summary>
            public enum BoxStatus
            {
                CLOSE = 0,
                OPENING = 1,
                OPENED = 2
            }

            /// <summary>
            /// Field 1, varint. A negative value is sign-extended to 64 bits when written, so -1
            /// takes ten varint bytes, and the (int) cast on read turns it back into -1.
            /// </summary>
            public int Id { get; set; }

            /// <summary>
            /// Field 2, UTF-8 string; Serialize throws ArgumentNullException when it is null.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Field 3, UTF-8 string; Serialize throws ArgumentNullException when it is null.
            /// </summary>
            public string IconPath { get; set; }

            public BoxStatus Status { get; set; }

            /// <summary>
            /// Field 5, varint.
            /// </summary>
            public int OpenCost { get; set; }

            /// <summary>
            /// Field 6, repeated; every element is written with its own key byte 48, so the list is
            /// not packed.
            /// </summary>
            public global::System.Collections.Generic.List<int> OpenKeyList { get; set; }
            /// <summary>
            /// Field 7, varint, truncated to int on read.
            /// </summary>
            public int OpenTime { get; set; }
            /// <summary>
            /// Field 8, varint, written and read as the full 64-bit value.
            /// </summary>
            public long OpenBeginDate { get; set; }

            /// <summary>
            /// Reads to end of stream; a box inside a larger message needs the length-delimited
            /// form instead.
            /// </summary>
            public static TreasureBox Deserialize(global::System.IO.Stream stream)
            {
                TreasureBox instance = new TreasureBox();
                Deserialize(stream, instance);
                return instance;
            }


            /// <summary>
            /// Reads a varint length prefix, then the box body; the response readers call this once
            /// per field-2 entry.
            /// </summary>
            public static TreasureBox DeserializeLengthDelimited(global::System.IO.Stream stream)
            {
                TreasureBox instance = new TreasureBox();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }


            /// <summary>
            /// length is the body size supplied by the caller; no prefix is read.
            /// </summary>
            public static TreasureBox DeserializeLength(global::System.IO.Stream stream, int length)
            {
                TreasureBox instance = new TreasureBox();
                DeserializeLength(stream, length, instance);
                return instance;
            }


            /// <summary>
            /// The whole array is taken as one box body.
            /// </summary>
            public static TreasureBox Deserialize(byte[] buffer)
            {
                TreasureBox instance = new TreasureBox();
                using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }


            /// <summary>
            /// Fills the supplied instance; fields present in the buffer overwrite what it holds.
            /// </summary>
            public static TreasureBox Deserialize(byte[] buffer, TreasureBox instance)
            {
                using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }


            /// <summary>
            /// Each key is matched as a single byte, which works because key = field &lt;&lt; 3 |
            /// wire type stays below 128 for fields 1 to 8: field 2 length-delimited is
            /// 2&lt;&lt;3|2 = 18, field 8 varint is 8&lt;&lt;3|0 = 64. Anything else goes to the
            /// default branch.
            /// </summary>
            public static TreasureBox Deserialize(global::System.IO.Stream stream, TreasureBox instance)
            {
                // The list is created only when null, so decoding into a reused instance appends
                // to the keys it already holds.
                instance.OpenKeyList ??= new global::System.Collections.Generic.List<int>();
                while (true)
                {
                    int b0 = stream.ReadByte();
                    switch (b0)
                    {
                        // End of stream between fields ends the box.
                        case -1:
                            return instance;
                        // The varint is read as 64 bits and truncated to int.
                        case 8:
                            instance.Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 26:
                            instance.IconPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 32:
                            instance.Status =
                                (BoxStatus) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.OpenCost = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            // Each key 48 appends one element. A packed field 6 would arrive as
                            // key 50 and be skipped by the default branch.
                            instance.OpenKeyList.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                            continue;
                        case 56:
                            instance.OpenTime = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.OpenBeginDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        // Multi-byte keys, other wire types for known fields and unknown fields
                        // all land here and are skipped.
                        default:
                        {
                            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser
                                .ReadKey((byte) b0,
                                    stream);
                            var field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException(
                                    "Invalid field id: 0, something went wrong in the stream");

                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                }
            }


            /// <summary>
            /// Same field table as the stream reader, bounded by the varint prefix; Position must
            /// be available, so the stream has to be seekable.
            /// </summary>
            public static TreasureBox DeserializeLengthDelimited(global::System.IO.Stream stream,
                TreasureBox instance)
            {
                instance.OpenKeyList ??= new global::System.Collections.Generic.List<int>();
                // The absolute end offset is Position after the prefix plus the prefix value.
                long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                length += stream.Position;
                while (stream.Position < length)
                {
                    var b = stream.ReadByte();
                    // Truncation inside the declared length throws instead of returning a partial
                    // box.
                    if (b == -1)
                        throw new global::System.IO.EndOfStreamException();

                    switch (b)
                    {
                        case 8:
                            instance.Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 26:
                            instance.IconPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 32:
                            instance.Status =
                                (BoxStatus) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.OpenCost = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.OpenKeyList.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                            continue;
                        case 56:
                            instance.OpenTime = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.OpenBeginDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                        {
                            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) b,
                                stream);
                            var field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException(
                                    "Invalid field id: 0, something went wrong in the stream");

                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                }

                // Position past the end means the last value overran the declared length.
                if (stream.Position != length)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                return instance;
            }


            /// <summary>
            /// The caller supplies the body length; nothing is read as a prefix.
            /// </summary>
            public static TreasureBox DeserializeLength(global::System.IO.Stream stream, int length,
                TreasureBox instance)
            {
                instance.OpenKeyList ??= new global::System.Collections.Generic.List<int>();
                // End offset is the current Position plus the given length.
                var innerLength = stream.Position + length;
                while (stream.Position < innerLength)
                {
                    var b = stream.ReadByte();
                    if (b == -1)
                        throw new global::System.IO.EndOfStreamException();

                    switch (b)
                    {
                        case 8:
                            instance.Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 26:
                            instance.IconPath = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 32:
                            instance.Status =
                                (BoxStatus) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.OpenCost = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.OpenKeyList.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                            continue;
                        case 56:
                            instance.OpenTime = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 64:
                            instance.OpenBeginDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                        {
                            var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) b,
                                stream);
                            var field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException(
                                    "Invalid field id: 0, something went wrong in the stream");

                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                    }
                }

                // Rejects a last value that ran beyond the given length.
                if (stream.Position != innerLength)
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                return instance;
            }


            /// <summary>
            /// Writes every field in field-number order, zero values included. Id 3, Name "a",
            /// IconPath "b", Status OPENED, OpenCost 0, no keys, OpenTime 0 and OpenBeginDate 0
            /// give 08 03 12 01 61 1A 01 62 20 02 28 00 38 00 40 00.
            /// </summary>
            public static void Serialize(global::System.IO.Stream stream, TreasureBox instance)
            {
                // A pooled buffer is popped here and pushed back at the end; the writes below go
                // straight to stream.
                var streamMemStack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack;
                var streamMem = streamMemStack.Pop();
                stream.WriteByte(8);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Id);
                // Name and IconPath are treated as required: a null value throws
                // ArgumentNullException.
                if (instance.Name == null)
                    throw new global::System.ArgumentNullException("Name", "Required by proto specification.");
                // Key 18, then WriteBytes, which puts the varint length of the UTF-8 bytes before
                // them.
                stream.WriteByte(18);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream,
                    global::System.Text.Encoding.UTF8.GetBytes(instance.Name));

                if (instance.IconPath == null)
                    throw new global::System.ArgumentNullException("IconPath", "Required by proto specification.");
                stream.WriteByte(26);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream,
                    global::System.Text.Encoding.UTF8.GetBytes(instance.IconPath));

                // Key 32 is field 4, varint; the enum's numeric value is written.
                stream.WriteByte(32);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Status);
                stream.WriteByte(40);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.OpenCost);
                // A null list is handled like an empty one: no field-6 entries are written.
                if (instance.OpenKeyList != null)
                {
                    foreach (var i in instance.OpenKeyList)
                    {
                        stream.WriteByte(48);
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i);
                    }
                }
                // Key 56 is field 7 and key 64 is field 8, both varint.
                stream.WriteByte(56);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.OpenTime);
                stream.WriteByte(64);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.OpenBeginDate);
                streamMemStack.Push(streamMem);
            }


            /// <summary>
            /// Serializes into a fresh MemoryStream and copies out exactly the bytes written.
            /// </summary>
            public static byte[] SerializeToBytes(TreasureBox instance)
            {
                using var ms = new global::System.IO.MemoryStream();
                Serialize(ms, instance);
                return ms.ToArray();
            }


            /// <summary>
            /// Frames a box on its own with a varint length; the response's Serialize frames its
            /// boxes through the pooled buffer instead.
            /// </summary>
            public static void SerializeLengthDelimited(global::System.IO.Stream stream, TreasureBox instance)
            {
                byte[] buffer = SerializeToBytes(instance);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
                stream.Write(buffer, 0, buffer.Length);
            }
        }


        /// <summary>
        /// Field 1, varint; the lowercase name sits beside the nested Status enum type.
        /// </summary>
        public Status status { get; set; }

        /// <summary>
        /// Field 2, repeated; each box is a separate length-delimited entry.
        /// </summary>
        public global::System.Collections.Generic.List<TreasureBox> TreasureBoxes { get; set; }

        /// <summary>
        /// Reads to end of stream into a new response.
        /// </summary>
        public static PBTreasureListResp Deserialize(global::System.IO.Stream stream)
        {
            PBTreasureListResp instance = new PBTreasureListResp();
            Deserialize(stream, instance);
            return instance;
        }


        /// <summary>
        /// Reads a varint length prefix and then the response body.
        /// </summary>
        public static PBTreasureListResp DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            PBTreasureListResp instance = new PBTreasureListResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }


        /// <summary>
        /// length is the body size supplied by the caller.
        /// </summary>
        public static PBTreasureListResp DeserializeLength(global::System.IO.Stream stream, int length)
        {
            PBTreasureListResp instance = new PBTreasureListResp();
            DeserializeLength(stream, length, instance);
            return instance;
        }


        /// <summary>
        /// The whole array is taken as one response.
        /// </summary>
        public static PBTreasureListResp Deserialize(byte[] buffer)
        {
            PBTreasureListResp instance = new PBTreasureListResp();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }


        /// <summary>
        /// Fills the supplied instance; boxes are appended to any it already holds.
        /// </summary>
        public static PBTreasureListResp Deserialize(byte[] buffer, PBTreasureListResp instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }


        /// <summary>
        /// Reads to end of stream. Each box is parsed by TreasureBox.DeserializeLengthDelimited,
        /// which reads the box's own length prefix and stops at its end, so this loop resumes on
        /// the next key.
        /// </summary>
        public static PBTreasureListResp Deserialize(global::System.IO.Stream stream, PBTreasureListResp instance)
        {
            // Created only when null; decoding into a reused response, as Deserializer does with
            // this, appends boxes to those already present.
            instance.TreasureBoxes ??= new global::System.Collections.Generic.List<TreasureBox>();
            while (true)
            {
                int b0 = stream.ReadByte();
                switch (b0)
                {
                    case -1:
                        return instance;
                    case 8:
                        // Key 8 is field 1, varint, cast to Status without a range check.
                        instance.status = (Status) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        // Key 18 is field 2 with wire type 2; the nested reader consumes the box's
                        // varint length and body.
                        instance.TreasureBoxes.Add(TreasureBox.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                    {
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser
                            .ReadKey((byte) b0,
                                stream);
                        var field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException(
                                "Invalid field id: 0, something went wrong in the stream");

                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }
                }
            }
        }


        /// <summary>
        /// Bounded by the outer varint prefix; each nested box is also bounded by its own prefix,
        /// and the final Position check catches a box that ran past the outer end.
        /// </summary>
        public static PBTreasureListResp DeserializeLengthDelimited(global::System.IO.Stream stream,
            PBTreasureListResp instance)
        {
            instance.TreasureBoxes ??= new global::System.Collections.Generic.List<TreasureBox>();
            // Absolute end offset is Position after the prefix plus the prefix value.
            long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
                var b = stream.ReadByte();
                // Truncation inside the declared length throws instead of returning a partial
                // response.
                if (b == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (b)
                {
                    case 8:
                        instance.status = (Status) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.TreasureBoxes.Add(TreasureBox.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                    {
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) b,
                            stream);
                        var field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException(
                                "Invalid field id: 0, something went wrong in the stream");

                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }
                }
            }

            // A box or skipped value that crossed the declared end leaves Position beyond it and
            // is rejected here.
            if (stream.Position != length)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }


        /// <summary>
        /// Same as the prefixed reader, except that the caller supplies the length and no prefix is
        /// read.
        /// </summary>
        public static PBTreasureListResp DeserializeLength(global::System.IO.Stream stream, int length,
            PBTreasureListResp instance)
        {
            instance.TreasureBoxes ??= new global::System.Collections.Generic.List<TreasureBox>();
            var innerLength = stream.Position + length;
            while (stream.Position < innerLength)
            {
                var b = stream.ReadByte();
                if (b == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (b)
                {
                    case 8:
                        instance.status = (Status) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.TreasureBoxes.Add(TreasureBox.DeserializeLengthDelimited(stream));
                        continue;
                    default:
                    {
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) b,
                            stream);
                        var field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException(
                                "Invalid field id: 0, something went wrong in the stream");

                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }
                }
            }

            // Rejects a value that ran beyond the caller's length.
            if (stream.Position != innerLength)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }


        /// <summary>
        /// Writes status, then each box as key 18, varint length, body. A 16-byte box body becomes
        /// 12 10 followed by those 16 bytes.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBTreasureListResp instance)
        {
            var streamMemStack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack;
            // The popped buffer stays off the stack while boxes are written, while
            // TreasureBox.Serialize pops its own.
            var streamMem = streamMemStack.Pop();
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.status);
            if (instance.TreasureBoxes != null)
            {
                foreach (var treasureBox in instance.TreasureBoxes)
                {
                    stream.WriteByte(18);
                    // The same buffer is reused for every box, so it is truncated first; without
                    // this the previous box's bytes would be counted and copied again.
                    streamMem.SetLength(0);
                    TreasureBox.Serialize(streamMem, treasureBox);
                    // The body is measured before its length is written, which is why it is staged
                    // in a buffer and not written straight to stream.
                    uint length = (uint) streamMem.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
                    // GetBuffer exposes the underlying array, which can be longer than the data,
                    // so only length bytes are copied.
                    stream.Write(streamMem.GetBuffer(), 0, (int)length);
                }
            }

            // Returns the buffer to the shared stack for later calls.
            streamMemStack.Push(streamMem);
        }


        public static byte[] SerializeToBytes(PBTreasureListResp instance)
        {
            using var ms = new global::System.IO.MemoryStream();
            Serialize(ms, instance);
            return ms.ToArray();
        }


        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBTreasureListResp instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }


        /// <summary>
        /// Serializes this response; MemoryStream.ToArray still returns the data after Close.
        /// </summary>
        public override byte[] Serializer()
        {
            using var ms = new global::System.IO.MemoryStream();
            Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
        }


        /// <summary>
        /// Fills this instance; existing TreasureBoxes entries are kept and new ones appended.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return Deserialize(i_Buffer, this);
        }

        /// <summary>
        /// The description includes only the status, for example "Status: SUCCESS"; the boxes are
        /// left out.
        /// </summary>
        public override string GetDesc()
        {
            return "Status: " + status;
        }
    }


    /// <summary>
    /// Request carrying one box Id as field 1, varint.
    /// </summary>
    [global::System.Serializable]
    public class PBTreasureOpen : PBBase
    {
        /// <summary>
        /// Command number for the open request.
        /// </summary>
        public enum CommandNo
        {
            COMMAND_NO = 160100
        }


        /// <summary>
        /// Exposes 160100 as a uint for the PBBase contract.
        /// </summary>
        public override uint CmdNo
        {
            get { return (uint) CommandNo.COMMAND_NO; }
        }


        //Required 
        public int Id { get; set; }


        /// <summary>
        /// Reads to end of stream into a new request.
        /// </summary>
        public static PBTreasureOpen Deserialize(global::System.IO.Stream stream)
        {
            PBTreasureOpen instance = new PBTreasureOpen();
            Deserialize(stream, instance);
            return instance;
        }


        /// <summary>
        /// Reads a varint length prefix and then the request body.
        /// </summary>
        public static PBTreasureOpen DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            PBTreasureOpen instance = new PBTreasureOpen();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }


        /// <summary>
        /// length is the body size supplied by the caller.
        /// </summary>
        public static PBTreasureOpen DeserializeLength(global::System.IO.Stream stream, int length)
        {
            PBTreasureOpen instance = new PBTreasureOpen();
            DeserializeLength(stream, length, instance);
            return instance;
        }


        /// <summary>
        /// The whole array is taken as one request.
        /// </summary>
        public static PBTreasureOpen Deserialize(byte[] buffer)
        {
            PBTreasureOpen instance = new PBTreasureOpen();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }


        /// <summary>
        /// Fills the supplied instance; a field-1 value in the buffer overwrites its Id.
        /// </summary>
        public static PBTreasureOpen Deserialize(byte[] buffer, PBTreasureOpen instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }


        /// <summary>
        /// Only key 8 is recognised; every other key is decoded and skipped. If field 1 appears
        /// more than once, the last value wins.
        /// </summary>
        public static PBTreasureOpen Deserialize(global::System.IO.Stream stream, PBTreasureOpen instance)
        {
            while (true)
            {
                int b0 = stream.ReadByte();
                switch (b0)
                {
                    case -1:
                        return instance;
                    case 8:
                        instance.Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                    {
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser
                            .ReadKey((byte) b0,
                                stream);
                        var field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException(
                                "Invalid field id: 0, something went wrong in the stream");

                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }
                }
            }
        }


        public static PBTreasureOpen DeserializeLengthDelimited(global::System.IO.Stream stream,
            PBTreasureOpen instance)
        {
            // End offset is Position after the prefix plus the prefix value.
            long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length)
            {
                var b = stream.ReadByte();
                // Truncation inside the declared length throws.
                if (b == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (b)
                {
                    case 8:
                        instance.Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                    {
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) b,
                            stream);
                        var field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException(
                                "Invalid field id: 0, something went wrong in the stream");

                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }
                }
            }

            // Rejects a skipped value that ran past the declared end.
            if (stream.Position != length)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }


        public static PBTreasureOpen DeserializeLength(global::System.IO.Stream stream, int length,
            PBTreasureOpen instance)
        {
            // End offset is the current Position plus the caller's length.
            var innerLength = stream.Position + length;
            while (stream.Position < innerLength)
            {
                var b = stream.ReadByte();
                if (b == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (b)
                {
                    case 8:
                        instance.Id = (int) global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                    {
                        var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) b,
                            stream);
                        var field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException(
                                "Invalid field id: 0, something went wrong in the stream");

                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }
                }
            }

            // Rejects a value that ran beyond the caller's length.
            if (stream.Position != innerLength)
                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }


        /// <summary>
        /// Always writes key 8 and the Id, even when Id is 0, so the output is never empty: Id 5
        /// gives 08 05 and Id 300 gives 08 AC 02.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBTreasureOpen instance)
        {
            var streamMemStack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack;
            var streamMem = streamMemStack.Pop();
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Id);
            streamMemStack.Push(streamMem);
        }


        /// <summary>
        /// Copies out exactly the bytes Serialize wrote.
        /// </summary>
        public static byte[] SerializeToBytes(PBTreasureOpen instance)
        {
            using var ms = new global::System.IO.MemoryStream();
            Serialize(ms, instance);
            return ms.ToArray();
        }


        /// <summary>
        /// For Id 5 this writes 02 08 05: the prefix 2 counts the key byte and the value byte.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBTreasureOpen instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }


        /// <summary>
        /// Serializes this request; MemoryStream.ToArray still returns the data after Close.
        /// </summary>
        public override byte[] Serializer()
        {
            using var ms = new global::System.IO.MemoryStream();
            Serialize(ms, this);
            ms.Close();
            return ms.ToArray();
        }


        /// <summary>
        /// Fills this instance and returns it as the same reference.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return Deserialize(i_Buffer, this);
        }
    }

    #endregion


    #endregion
}

#pragma warning restore 1591, 0612, 3021, 8981
