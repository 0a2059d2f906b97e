/*
 * Reads and writes two messages in the protocol-buffer wire format using the SilentOrbit
 * ProtocolParser helpers. The first is a response with a status, a repeated list of nested item
 * records and a total count; the second is a clan-apply reply with a status and a player id. Each
 * class reads from a whole stream, a varint length prefix or a caller-given length, and every
 * reader merges into an instance. Writers emit fields in field-number order. The overrides of
 * Serializer, Deserializer and CmdNo link each message to a byte array and a fixed command code.
 */
namespace Pb
{
    /// <summary>
    /// Item-history response: field 1 is status, field 2 repeats ReceiveHistoryItem, field 3 is
    /// TotalItemNum. The Serializable attribute concerns .NET serialization and plays no part in
    /// the protobuf encoding below.
    /// </summary>
    [System.Serializable]
    public class PBReceiveItemHistoryListResp : PBBase
    {
        /// <summary>
        /// Leaves every property at its default, so ReceiveHistoryItemList stays null until a
        /// reader creates it or a caller assigns one; Serialize treats null as an empty list.
        /// </summary>
        public PBReceiveItemHistoryListResp()
        {
        }
        /// <summary>
        /// Reads until the stream reports end of data, so the stream must hold exactly this one
        /// message; when more data follows, use DeserializeLengthDelimited.
        /// </summary>
        public static PBReceiveItemHistoryListResp Deserialize(System.IO.Stream stream)
        {
            var instance = new PBReceiveItemHistoryListResp();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count ahead of the body, which is the layout
        /// SerializeLengthDelimited writes.
        /// </summary>
        public static PBReceiveItemHistoryListResp DeserializeLengthDelimited(System.IO.Stream stream)
        {
            var instance = new PBReceiveItemHistoryListResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Same as the prefixed reader, but the byte count comes from the caller and nothing is
        /// read ahead of the body.
        /// </summary>
        public static PBReceiveItemHistoryListResp DeserializeLength(System.IO.Stream stream, int length)
        {
            var instance = new PBReceiveItemHistoryListResp();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// The whole buffer is treated as one message, because the MemoryStream ends where the
        /// buffer ends.
        /// </summary>
        public static PBReceiveItemHistoryListResp Deserialize(byte[] buffer)
        {
            var instance = new PBReceiveItemHistoryListResp();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Merges into an existing object: scalar fields present in the buffer overwrite, list
        /// entries are appended to what is already there, and fields absent from the buffer keep
        /// their old values.
        /// </summary>
        public static PBReceiveItemHistoryListResp Deserialize(byte[] buffer, PBReceiveItemHistoryListResp instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PBReceiveItemHistoryListResp Deserialize(System.IO.Stream stream, PBReceiveItemHistoryListResp instance)
        {
            // The list is created only when null, so an instance that already holds items keeps
            // them and decoded items are added after them.
            if (instance.ReceiveHistoryItemList == null)
                instance.ReceiveHistoryItemList = new System.Collections.Generic.List<PBReceiveItemHistoryListResp.ReceiveHistoryItem>();
            while (true)
            {
                // ReadByte gives -1 at end of stream; in this unbounded reader that is the normal
                // way to stop, and it is checked only between fields.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                // A key byte is the field number shifted left by three, OR'd with the wire type,
                // so matching whole bytes covers fields 1 to 15: 8 is field 1 varint, 18 is (2 <<
                // 3) | 2 for field 2 length-delimited, 24 is field 3 varint.
                switch (keyByte)
                {
                    case 8:
                        // The explicit enum cast accepts any number, so a wire value such as 7
                        // yields an unnamed Status with no error.
                        instance.status = (PBReceiveItemHistoryListResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        // Each occurrence of field 2 is one item; the item reader consumes its own
                        // length prefix and stops at that item's end instead of reading to end of
                        // stream.
                        instance.ReceiveHistoryItemList.Add(PBReceiveItemHistoryListResp.ReceiveHistoryItem.DeserializeLengthDelimited(stream));
                        continue;
                    case 24:
                        // The int cast keeps the low 32 bits. A count of -1 is written as the
                        // sign-extended ulong 18446744073709551615 in ten varint bytes and casts
                        // back to -1 here.
                        instance.TotalItemNum = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        // Reached for unknown field numbers, for fields above 15 whose key needs
                        // more than one byte, and for a known field that arrives with another wire
                        // type; ReadKey finishes decoding the key from the byte already consumed.
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					    // Field number 0 is never valid in protobuf, so it means the reader has
					    // lost its place in the data.
					    if (key.Field == 0)
						    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					    // SkipKey discards the value according to its wire type so the next key
					    // lines up; skipped data is dropped and is not written out again by
					    // Serialize.
					    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }

        public static PBReceiveItemHistoryListResp DeserializeLengthDelimited(System.IO.Stream stream, PBReceiveItemHistoryListResp instance)
        {
            if (instance.ReceiveHistoryItemList == null)
                instance.ReceiveHistoryItemList = new System.Collections.Generic.List<PBReceiveItemHistoryListResp.ReceiveHistoryItem>();
            // The prefix is read first and the position added afterwards, so the limit is measured
            // from the first body byte: with prefix byte 5 at position 0, Position becomes 1 and
            // the limit is 6.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            // Relies on Stream.Position, so the stream must support it, as MemoryStream does.
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Inside a declared length, running out of data means the message was cut short,
                // hence an exception rather than the break the unbounded reader uses.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.status = (PBReceiveItemHistoryListResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.ReceiveHistoryItemList.Add(PBReceiveItemHistoryListResp.ReceiveHistoryItem.DeserializeLengthDelimited(stream));
                        continue;
                    case 24:
                        instance.TotalItemNum = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            // The loop ends once Position reaches or passes the limit; a field whose value ran
            // past the declared end leaves Position beyond it, and this check rejects that.
            if (stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static PBReceiveItemHistoryListResp DeserializeLength(System.IO.Stream stream, int length, PBReceiveItemHistoryListResp instance)
        {
            if (instance.ReceiveHistoryItemList == null)
                instance.ReceiveHistoryItemList = new System.Collections.Generic.List<PBReceiveItemHistoryListResp.ReceiveHistoryItem>();
            // Same bounded loop as the prefixed reader; only the source of the byte count differs.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.status = (PBReceiveItemHistoryListResp.Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.ReceiveHistoryItemList.Add(PBReceiveItemHistoryListResp.ReceiveHistoryItem.DeserializeLengthDelimited(stream));
                        continue;
                    case 24:
                        instance.TotalItemNum = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            if (stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Writes fields 1, 2 and 3 in that order, without a length prefix of its own.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, PBReceiveItemHistoryListResp instance)
        {
            // Borrows a scratch MemoryStream from the shared ProtocolParser.Stack for encoding
            // nested items; the final line hands it back.
            var msTemp = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Status is written even for SUCCESS (0), so the output always begins with key 8.
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            // A null list writes nothing for field 2, and a reader then produces an empty list, so
            // null and empty are indistinguishable after a round trip.
            if (instance.ReceiveHistoryItemList != null)
            {
                foreach (var ReceiveHistoryItemListItem in instance.ReceiveHistoryItemList)
                {
                    stream.WriteByte(18);
                    // Clears the previous item's bytes so the measured size covers only the
                    // current item.
                    msTemp.SetLength(0);
                    PBReceiveItemHistoryListResp.ReceiveHistoryItem.Serialize(msTemp, ReceiveHistoryItemListItem);
                    // The size must be known before the body because the prefix precedes it: 20
                    // bytes gives the single prefix byte 20, while 300 bytes gives the two varint
                    // bytes 0xAC 0x02.
                    uint ReceiveHistoryItemListSize = (uint)msTemp.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ReceiveHistoryItemListSize);
                    // GetBuffer returns the stream's backing array, which can be longer than the
                    // data, so the count bounds the copy to the item's bytes.
                    stream.Write(msTemp.GetBuffer(), 0, (int)ReceiveHistoryItemListSize);
                }
            }
            // TotalItemNum is always written; a negative value takes ten varint bytes because of
            // sign extension.
            stream.WriteByte(24);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.TotalItemNum);
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTemp);
        }

        /// <summary>
        /// Uses a fresh stream; ToArray copies exactly the written bytes.
        /// </summary>
        public static byte[] SerializeToBytes(PBReceiveItemHistoryListResp instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Encodes the whole body first because its length must precede it; the result is what
        /// DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, PBReceiveItemHistoryListResp instance)
        {
            var data = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Field 1, encoded as a varint.
        /// </summary>
        public PBReceiveItemHistoryListResp.Status status { get; set; }

        /// <summary>
        /// Field 2, repeated; each entry is sent as its own length-prefixed block.
        /// </summary>
        public System.Collections.Generic.List<PBReceiveItemHistoryListResp.ReceiveHistoryItem> ReceiveHistoryItemList { get; set; }

        /// <summary>
        /// Field 3, encoded as a varint.
        /// </summary>
        public int TotalItemNum { get; set; }

        /// <summary>
        /// One entry of the history list with six fields and no repeated field, so its readers have
        /// no list to prepare.
        /// </summary>
        [System.Serializable]
        public class ReceiveHistoryItem
        {
            public ReceiveHistoryItem()
            {
            }
            public static PBReceiveItemHistoryListResp.ReceiveHistoryItem Deserialize(System.IO.Stream stream)
            {
                var instance = new PBReceiveItemHistoryListResp.ReceiveHistoryItem();
                Deserialize(stream, instance);
                return instance;
            }

            public static PBReceiveItemHistoryListResp.ReceiveHistoryItem DeserializeLengthDelimited(System.IO.Stream stream)
            {
                var instance = new PBReceiveItemHistoryListResp.ReceiveHistoryItem();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            public static PBReceiveItemHistoryListResp.ReceiveHistoryItem DeserializeLength(System.IO.Stream stream, int length)
            {
                var instance = new PBReceiveItemHistoryListResp.ReceiveHistoryItem();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            public static PBReceiveItemHistoryListResp.ReceiveHistoryItem Deserialize(byte[] buffer)
            {
                var instance = new PBReceiveItemHistoryListResp.ReceiveHistoryItem();
                using (var ms = new System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            public static PBReceiveItemHistoryListResp.ReceiveHistoryItem Deserialize(byte[] buffer, PBReceiveItemHistoryListResp.ReceiveHistoryItem instance)
            {
                using (var ms = new System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            public static PBReceiveItemHistoryListResp.ReceiveHistoryItem Deserialize(System.IO.Stream stream, PBReceiveItemHistoryListResp.ReceiveHistoryItem instance)
            {
                while (true)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;

                    // Keys here: 10 is field 1 string, 16 field 2 varint, 24 field 3 varint, 34
                    // field 4 string, 40 field 5 varint, 48 field 6 varint.
                    switch (keyByte)
                    {
                        case 10:
                            // ReadString reads a varint byte count followed by that many bytes
                            // decoded as UTF-8.
                            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 16:
                            instance.ItemType = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.Num = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 34:
                            instance.Description = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 40:
                            // The long cast reinterprets the 64 bits, so a wire value above
                            // long.MaxValue becomes negative.
                            instance.ReceiveDate = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.MasterId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					        if (key.Field == 0)
						        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }

            public static PBReceiveItemHistoryListResp.ReceiveHistoryItem DeserializeLengthDelimited(System.IO.Stream stream, PBReceiveItemHistoryListResp.ReceiveHistoryItem instance)
            {
                // This is the overload the outer response calls for each field-2 entry, so its
                // limit keeps the item from consuming the outer message's later fields.
                long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                limit += stream.Position;
                while (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new System.IO.EndOfStreamException();

                    switch (keyByte)
                    {
                        case 10:
                            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 16:
                            instance.ItemType = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.Num = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 34:
                            instance.Description = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 40:
                            instance.ReceiveDate = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.MasterId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					        if (key.Field == 0)
						        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                // Catches an item field that ran past the item's declared length, which would
                // otherwise leave the outer reader misaligned.
                if (stream.Position != limit)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                return instance;
            }

            public static PBReceiveItemHistoryListResp.ReceiveHistoryItem DeserializeLength(System.IO.Stream stream, int length, PBReceiveItemHistoryListResp.ReceiveHistoryItem instance)
            {
                // Bounded by a caller-given length with no prefix, otherwise identical to the
                // prefixed reader.
                long limit = stream.Position + length;
                while (stream.Position < limit)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new System.IO.EndOfStreamException();

                    switch (keyByte)
                    {
                        case 10:
                            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 16:
                            instance.ItemType = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 24:
                            instance.Num = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 34:
                            instance.Description = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 40:
                            instance.ReceiveDate = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 48:
                            instance.MasterId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					        if (key.Field == 0)
						        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                if (stream.Position != limit)
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                return instance;
            }

            public static void Serialize(System.IO.Stream stream, PBReceiveItemHistoryListResp.ReceiveHistoryItem instance)
            {
                var msTemp = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
                // Name is required; a null value throws before any byte of this item is written.
                if (instance.Name == null)
                    throw new System.ArgumentNullException("Name", "Required by proto specification.");
                stream.WriteByte(10);
                // WriteBytes writes a varint byte count and then the bytes, so the length counts
                // UTF-8 bytes, not characters.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
                stream.WriteByte(16);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemType);
                stream.WriteByte(24);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
                // Description is checked only here, after fields 1 to 3 are already on the stream,
                // so this exception leaves those bytes written.
                if (instance.Description == null)
                    throw new System.ArgumentNullException("Description", "Required by proto specification.");
                stream.WriteByte(34);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Description));
                stream.WriteByte(40);
                // A negative ReceiveDate becomes a large ulong and takes ten varint bytes.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ReceiveDate);
                stream.WriteByte(48);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MasterId);
                SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTemp);
            }

            /// <summary>
            /// Fresh stream per call; ToArray returns only the written bytes.
            /// </summary>
            public static byte[] SerializeToBytes(PBReceiveItemHistoryListResp.ReceiveHistoryItem instance)
            {
                using (var ms = new System.IO.MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }

            /// <summary>
            /// Builds the body first to learn its length, then writes prefix and body, matching
            /// DeserializeLengthDelimited.
            /// </summary>
            public static void SerializeLengthDelimited(System.IO.Stream stream, PBReceiveItemHistoryListResp.ReceiveHistoryItem instance)
            {
                var data = SerializeToBytes(instance);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
                stream.Write(data, 0, data.Length);
            }

            public string Name { get; set; }

            public int ItemType { get; set; }

            public int Num { get; set; }

            public string Description { get; set; }

            /// <summary>
            /// GetDesc reads this value as DateTime ticks in UTC.
            /// </summary>
            public long ReceiveDate { get; set; }

            public int MasterId { get; set; }
        }


        /// <summary>
        /// Its single member is the value returned by CmdNo.
        /// </summary>
        public enum CommandNo : int
        {
            COMMAND_NO = 70101
        }

        /// <summary>
        /// Names for the values read into status; a wire value outside 0 to 2 still casts without
        /// error.
        /// </summary>
        public enum Status : int
        {
            SUCCESS = 0,
            ITEM_NOT_FOUND = 1,
            FAILURE = 2
        }

        /// <summary>
        /// Converts the CommandNo member to uint.
        /// </summary>
        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

        /// <summary>
        /// Writes this object into a fresh stream; calling ToArray after Close still works because
        /// MemoryStream keeps its data once closed.
        /// </summary>
        public override byte[] Serializer ()
        {
            using (var temp = new System.IO.MemoryStream())
            {
                Serialize(temp, this);
                temp.Close();

                return temp.ToArray();
            }
        }

        /// <summary>
        /// Merges the buffer into this object and returns it, so calling it twice on one object
        /// appends the list items twice.
        /// </summary>
        public override object Deserializer (byte[] i_Buffer)
        {
            return Deserialize(i_Buffer, this);
        }

        /// <summary>
        /// Builds one header with status and total, then one line per item when the list has
        /// entries.
        /// </summary>
        public override string GetDesc()
        {
            var sb = new System.Text.StringBuilder();
            // Concatenating the enum gives its member name, or the plain number for an unnamed
            // value.
            sb.Append("Status: " + status);
            sb.Append(" TotalItemNum: " + TotalItemNum);

            // Item lines appear only when the list passes IsValid and holds at least one entry.
            if (ReceiveHistoryItemList.IsValid() && ReceiveHistoryItemList.Count > 0)
            {
                sb.Append("\n");

                foreach (var receiveItem in ReceiveHistoryItemList)
                {
                    // ReceiveDate is taken as 100-nanosecond ticks since 0001-01-01 in UTC; a
                    // negative value or one beyond DateTime.MaxValue makes this constructor throw
                    // ArgumentOutOfRangeException.
                    System.DateTime dateTime = new System.DateTime(receiveItem.ReceiveDate, System.DateTimeKind.Utc);
                    // A ReceiveDate of 0 equals DateTime.MinValue and prints "n/a"; any other
                    // value is converted to the machine's local zone and formatted with the
                    // current culture.
                    string receiveDateStr = dateTime != System.DateTime.MinValue ? dateTime.ToLocalTime().ToString() : "n/a";

                    // The GetHex result is appended straight after the decimal MasterId, with no
                    // separator between them.
                    sb.Append("Name: " + receiveItem.Name)
                        .Append(" Desc: " + receiveItem.Description)
                        .Append(" Type: " + receiveItem.ItemType)
                        .Append(" ItemID: " + receiveItem.MasterId + PBStrBase.GetHex(receiveItem.MasterId))
                        .Append(" Num: " + receiveItem.Num)
                        .Append(" RecvDate: " + receiveDateStr)
                        .Append("\n");
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Clan-apply reply with two varint fields, apply_status as field 1 and JoinPlayerId as field
    /// 2, and no nested messages.
    /// </summary>
    [System.Serializable]
    public class PBReplyClanApply : PBBase
    {
        /// <summary>
        /// Defaults give apply_status APPROVAL (0) and JoinPlayerId 0, and Serialize writes them as
        /// they are.
        /// </summary>
        public PBReplyClanApply()
        {
        }
        /// <summary>
        /// Reads to end of stream, so the stream must contain only this message.
        /// </summary>
        public static PBReplyClanApply Deserialize(System.IO.Stream stream)
        {
            var instance = new PBReplyClanApply();
            Deserialize(stream, instance);
            return instance;
        }

        public static PBReplyClanApply DeserializeLengthDelimited(System.IO.Stream stream)
        {
            var instance = new PBReplyClanApply();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static PBReplyClanApply DeserializeLength(System.IO.Stream stream, int length)
        {
            var instance = new PBReplyClanApply();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static PBReplyClanApply Deserialize(byte[] buffer)
        {
            var instance = new PBReplyClanApply();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Merges into the given object: fields present in the buffer overwrite, absent ones keep
        /// their old values.
        /// </summary>
        public static PBReplyClanApply Deserialize(byte[] buffer, PBReplyClanApply instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static PBReplyClanApply Deserialize(System.IO.Stream stream, PBReplyClanApply instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                // Key 8 is field 1 varint and 16 is field 2 varint; anything else is decoded in
                // full and skipped.
                switch (keyByte)
                {
                    case 8:
                        // The enum cast does not check the value, so numbers other than 0 and 1
                        // give unnamed ApplyStatus values.
                        instance.apply_status = (PBReplyClanApply.ApplyStatus) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        // Reinterprets the 64 bits as long, so a negative id survives its ten-byte
                        // sign-extended encoding.
                        instance.JoinPlayerId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }

        public static PBReplyClanApply DeserializeLengthDelimited(System.IO.Stream stream, PBReplyClanApply instance)
        {
            // The limit counts from the first byte after the varint prefix.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // End of data before the limit means a truncated message.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.apply_status = (PBReplyClanApply.ApplyStatus) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.JoinPlayerId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            // Rejects a field that ran past the declared length.
            if (stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static PBReplyClanApply DeserializeLength(System.IO.Stream stream, int length, PBReplyClanApply instance)
        {
            // The caller supplies the byte count; no prefix is read.
            long limit = stream.Position + length;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.apply_status = (PBReplyClanApply.ApplyStatus) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.JoinPlayerId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            if (stream.Position != limit)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Always writes both fields, in field order.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, PBReplyClanApply instance)
        {
            var msTemp = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.apply_status);
            stream.WriteByte(16);
            // A negative JoinPlayerId is written as ten varint bytes.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.JoinPlayerId);
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTemp);
        }

        /// <summary>
        /// Fresh stream per call; ToArray copies only written bytes.
        /// </summary>
        public static byte[] SerializeToBytes(PBReplyClanApply instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Prefix and body, readable by DeserializeLengthDelimited.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, PBReplyClanApply instance)
        {
            var data = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Field 1, encoded as a varint.
        /// </summary>
        public PBReplyClanApply.ApplyStatus apply_status { get; set; }

        /// <summary>
        /// Field 2, encoded as a varint.
        /// </summary>
        public long JoinPlayerId { get; set; }


        /// <summary>
        /// Names for the two wire values of field 1.
        /// </summary>
        public enum ApplyStatus : int
        {
            APPROVAL = 0,
            REJECT = 1
        }

        public enum CommandNo : int
        {
            COMMAND_NO = 50710
        }

        /// <summary>
        /// Converts the single CommandNo member to uint.
        /// </summary>
        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

        /// <summary>
        /// ToArray still returns the data after Close because MemoryStream keeps its buffer.
        /// </summary>
        public override byte[] Serializer ()
        {
            using (var temp = new System.IO.MemoryStream())
            {
                Serialize(temp, this);
                temp.Close();

                return temp.ToArray();
            }
        }

        /// <summary>
        /// Merges into this object and returns it; fields missing from the buffer keep their
        /// earlier values.
        /// </summary>
        public override object Deserializer (byte[] i_Buffer)
        {
            return Deserialize(i_Buffer, this);
        }
    }
}
