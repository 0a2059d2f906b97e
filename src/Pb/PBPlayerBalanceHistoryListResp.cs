/*
 * Reads and writes a protocol-buffers response made of a status and five repeated lists of nested
 * Gold, Medal and FreeGold records, using the SilentOrbit ProtocolParser helpers for varints,
 * keys, strings and skipping. Every reader overload ends in one of three loops per type: read to
 * the end of the stream, read up to a varint length prefix, or read up to a length the caller
 * gives. Each loop matches the one-byte key against the known fields and hands any other key to
 * the skipper. Writers emit fields in field-number order, serializing each nested record into a
 * pooled MemoryStream first so its length can be written ahead of its bytes. The PBBase overrides
 * wrap these calls for byte arrays, report a fixed command number and build a readable text dump.
 */
#pragma warning disable 1591, 0612, 3021
namespace Pb {

    [global::System.Serializable]
    public  class PBPlayerBalanceHistoryListResp : PBBase {

        public  PBPlayerBalanceHistoryListResp() {}

        #region Deserialize
        /// <summary>
        /// Reads until ReadByte returns -1, so the message must run to the end of the stream. When
        /// more data follows it in the same stream, use DeserializeLengthDelimited or
        /// DeserializeLength instead.
        /// </summary>
        public static PBPlayerBalanceHistoryListResp Deserialize(global::System.IO.Stream stream) {
            PBPlayerBalanceHistoryListResp instance = new PBPlayerBalanceHistoryListResp();
            Deserialize(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Expects a varint byte count before the message body, the same framing that
        /// SerializeLengthDelimited writes. Reading stops exactly at the end of that body, so later
        /// data in the stream is left untouched.
        /// </summary>
        public static PBPlayerBalanceHistoryListResp DeserializeLengthDelimited(global::System.IO.Stream stream) {
            PBPlayerBalanceHistoryListResp instance = new PBPlayerBalanceHistoryListResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The caller supplies the byte count, for example from an outer frame, and no prefix is
        /// read. The stream must report Position, because the limit is measured from it.
        /// </summary>
        public static PBPlayerBalanceHistoryListResp DeserializeLength(global::System.IO.Stream stream, int length) {
            PBPlayerBalanceHistoryListResp instance = new PBPlayerBalanceHistoryListResp();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// Wraps the whole array in a MemoryStream, so every byte of the buffer is treated as part
        /// of one message with no length prefix.
        /// </summary>
        public static PBPlayerBalanceHistoryListResp Deserialize(byte[] buffer) {
            PBPlayerBalanceHistoryListResp instance = new PBPlayerBalanceHistoryListResp();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills the caller's instance rather than a new one. Lists that are already set are kept,
        /// and decoded entries are appended after what they already hold.
        /// </summary>
        public static PBPlayerBalanceHistoryListResp Deserialize(byte[] buffer, PBPlayerBalanceHistoryListResp instance) {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// The lists are created here only when they are null, so the Add calls in the loop always
        /// have a target. On a reused instance the old entries stay, and a second read of the same
        /// bytes doubles every list.
        /// </summary>
        public static PBPlayerBalanceHistoryListResp Deserialize(global::System.IO.Stream stream, PBPlayerBalanceHistoryListResp instance) {
            if(instance.UseGolds == null)
                instance.UseGolds = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Gold>();

            if(instance.GetGolds == null)
                instance.GetGolds = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Gold>();

            if(instance.UseMedals == null)
                instance.UseMedals = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Medal>();

            if(instance.GetMedals == null)
                instance.GetMedals = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Medal>();

            if(instance.FreeGolds == null)
                instance.FreeGolds = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.FreeGold>();


            // One pass per field. An absent field simply never appears, so status keeps its
            // previous value (0 on a new object) and the lists stay empty.
            while (true)
            {
                int keyByte = stream.ReadByte();
                // -1 means the stream is exhausted. Here that is the normal way to finish, because
                // this overload has no length to check against.
                if (keyByte == -1)
                    break;

                // A key byte is field number times 8 plus wire type. 8 is field 1 as a varint, and
                // 18, 26, 34, 42 and 50 are fields 2 to 6 as length-delimited data (for example
                // 2*8+2=18). A key for these fields fits in one byte, which is why a plain byte
                // switch is enough.
                switch (keyByte)
                {
                    case 8:
                        // The varint is cast straight to the enum without a range check, so a
                        // value such as 7 is stored as (Status)7 rather than rejected.
                        instance.status = (PBPlayerBalanceHistoryListResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        // Each occurrence of key 18 adds one Gold, so the list keeps the order of
                        // the wire. The nested reader consumes its own length prefix and stops at
                        // the end of that entry.
                        instance.UseGolds.Add(PBPlayerBalanceHistoryListResp.Gold.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.GetGolds.Add(PBPlayerBalanceHistoryListResp.Gold.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.UseMedals.Add(PBPlayerBalanceHistoryListResp.Medal.DeserializeLengthDelimited(stream));
                        continue;
                    case 42:
                        instance.GetMedals.Add(PBPlayerBalanceHistoryListResp.Medal.DeserializeLengthDelimited(stream));
                        continue;
                    case 50:
                        instance.FreeGolds.Add(PBPlayerBalanceHistoryListResp.FreeGold.DeserializeLengthDelimited(stream));
                        continue;
                    
                    default:
                        // Any other key may be longer than one byte. ReadKey takes the byte
                        // already read together with the stream and returns the field number and
                        // wire type, which the skip below needs.
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // Field numbers start at 1, so a zero field means the reader is out of
                        // step with the data and parsing cannot continue meaningfully.
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                        // Unknown fields are consumed according to their wire type and discarded.
                        // Newer senders can add fields without breaking this reader, but those
                        // values are lost if the object is written back out.
                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }

        public static PBPlayerBalanceHistoryListResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBPlayerBalanceHistoryListResp instance) {
            if(instance.UseGolds == null)
                instance.UseGolds = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Gold>();

            if(instance.GetGolds == null)
                instance.GetGolds = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Gold>();

            if(instance.UseMedals == null)
                instance.UseMedals = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Medal>();

            if(instance.GetMedals == null)
                instance.GetMedals = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Medal>();

            if(instance.FreeGolds == null)
                instance.FreeGolds = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.FreeGold>();

            // The prefix is a byte count relative to the position after the prefix. Example: the
            // reader is at position 10 and the prefix is the single byte 0x05, so Position becomes
            // 11 and limit becomes 16, which covers bytes 11 to 15.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Reaching the limit exactly ends the message. Overshooting it, for instance when
                // a nested entry claims more bytes than remain in this one, raises an error
                // instead of silently reading into the next message.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;

                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                // Here the end of the stream is an error, because the prefix promised more bytes
                // than the stream had.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.status = (PBPlayerBalanceHistoryListResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.UseGolds.Add(PBPlayerBalanceHistoryListResp.Gold.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.GetGolds.Add(PBPlayerBalanceHistoryListResp.Gold.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.UseMedals.Add(PBPlayerBalanceHistoryListResp.Medal.DeserializeLengthDelimited(stream));
                        continue;
                    case 42:
                        instance.GetMedals.Add(PBPlayerBalanceHistoryListResp.Medal.DeserializeLengthDelimited(stream));
                        continue;
                    case 50:
                        instance.FreeGolds.Add(PBPlayerBalanceHistoryListResp.FreeGold.DeserializeLengthDelimited(stream));
                        continue;
                    
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }

        public static PBPlayerBalanceHistoryListResp DeserializeLength(global::System.IO.Stream stream, int length, PBPlayerBalanceHistoryListResp instance) {
            if(instance.UseGolds == null)
                instance.UseGolds = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Gold>();

            if(instance.GetGolds == null)
                instance.GetGolds = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Gold>();

            if(instance.UseMedals == null)
                instance.UseMedals = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Medal>();

            if(instance.GetMedals == null)
                instance.GetMedals = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Medal>();

            if(instance.FreeGolds == null)
                instance.FreeGolds = new global::System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.FreeGold>();

            // With length 0 the loop exits at once, leaving status unchanged and the lists created
            // but empty. A negative length behaves the same way, since Position is already at or
            // past the limit.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;

                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.status = (PBPlayerBalanceHistoryListResp.Status)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.UseGolds.Add(PBPlayerBalanceHistoryListResp.Gold.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.GetGolds.Add(PBPlayerBalanceHistoryListResp.Gold.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.UseMedals.Add(PBPlayerBalanceHistoryListResp.Medal.DeserializeLengthDelimited(stream));
                        continue;
                    case 42:
                        instance.GetMedals.Add(PBPlayerBalanceHistoryListResp.Medal.DeserializeLengthDelimited(stream));
                        continue;
                    case 50:
                        instance.FreeGolds.Add(PBPlayerBalanceHistoryListResp.FreeGold.DeserializeLengthDelimited(stream));
                        continue;
                    
                    default:
                        global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                        global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }


        #endregion


        /// <summary>
        /// The only value here is the one CmdNo returns. It is kept as an enum member so the number
        /// lives in one place.
        /// </summary>
        public enum CommandNo
        {
            COMMAND_NO = 100701,
        }

        #region Serialize

        /// <summary>
        /// Writes fields 1 to 6 in order with no length prefix for the message itself. Each nested
        /// entry is written as its key, then a varint byte count, then its body, so the reader
        /// above can tell where one entry ends.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBPlayerBalanceHistoryListResp instance) {
            // A reusable MemoryStream is borrowed from the parser's shared Stack and handed back
            // at the end. This lets one buffer serve every nested entry instead of allocating a
            // stream per item.
            var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            // Status is written every time, even when it is 0 and not one of the named values. Its
            // field is therefore always present on the wire.
            stream.WriteByte(8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
            // A null list and an empty list produce the same output, which is nothing for that
            // field. Both come back as an empty list after a read.
            if (instance.UseGolds != null)
            {
                foreach (PBPlayerBalanceHistoryListResp.Gold i in instance.UseGolds)
                {
                    stream.WriteByte(18);
                    // The shared buffer still holds the previous entry's bytes. Truncating it to
                    // zero makes sure its Length counts only the entry about to be written.
                    msField.SetLength(0);
                    PBPlayerBalanceHistoryListResp.Gold.Serialize(msField, i);
                    // The length has to be known before the body can be written, which is why each
                    // entry is first serialized into the side buffer and not straight to the
                    // output stream.
                    uint msLength = (uint)msField.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLength);
                    // GetBuffer returns the whole backing array, which can be larger than the data
                    // written. Only the first msLength bytes are copied for that reason.
                    stream.Write(msField.GetBuffer(), 0, (int)msLength);
                }
            }
            if (instance.GetGolds != null)
            {
                foreach (PBPlayerBalanceHistoryListResp.Gold i in instance.GetGolds)
                {
                    stream.WriteByte(26);
                    msField.SetLength(0);
                    PBPlayerBalanceHistoryListResp.Gold.Serialize(msField, i);
                    uint msLength = (uint)msField.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLength);
                    stream.Write(msField.GetBuffer(), 0, (int)msLength);
                }
            }
            if (instance.UseMedals != null)
            {
                foreach (PBPlayerBalanceHistoryListResp.Medal i in instance.UseMedals)
                {
                    stream.WriteByte(34);
                    msField.SetLength(0);
                    PBPlayerBalanceHistoryListResp.Medal.Serialize(msField, i);
                    uint msLength = (uint)msField.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLength);
                    stream.Write(msField.GetBuffer(), 0, (int)msLength);
                }
            }
            if (instance.GetMedals != null)
            {
                foreach (PBPlayerBalanceHistoryListResp.Medal i in instance.GetMedals)
                {
                    stream.WriteByte(42);
                    msField.SetLength(0);
                    PBPlayerBalanceHistoryListResp.Medal.Serialize(msField, i);
                    uint msLength = (uint)msField.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLength);
                    stream.Write(msField.GetBuffer(), 0, (int)msLength);
                }
            }
            if (instance.FreeGolds != null)
            {
                foreach (PBPlayerBalanceHistoryListResp.FreeGold i in instance.FreeGolds)
                {
                    stream.WriteByte(50);
                    msField.SetLength(0);
                    PBPlayerBalanceHistoryListResp.FreeGold.Serialize(msField, i);
                    uint msLength = (uint)msField.Length;
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, msLength);
                    stream.Write(msField.GetBuffer(), 0, (int)msLength);
                }
            }
            // Returns the borrowed buffer so later Serialize calls can reuse it.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }
        
        /// <summary>
        /// ToArray copies only the bytes actually written, so the result is exactly one unprefixed
        /// message.
        /// </summary>
        public static byte[] SerializeToBytes(PBPlayerBalanceHistoryListResp instance) {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// Produces the framing that DeserializeLengthDelimited expects. Example: a 30-byte body
        /// gets the single prefix byte 0x1E in front of it, 31 bytes in all.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBPlayerBalanceHistoryListResp instance) {
            byte[] buffer = SerializeToBytes(instance);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        
        #endregion

        /// <summary>
        /// Reports the fixed number from CommandNo to PBBase. It does not depend on the instance's
        /// data.
        /// </summary>
        public override uint CmdNo { get { return (uint)CommandNo.COMMAND_NO; } }

        /// <summary>
        /// 0 is not a named value, yet a new instance or a message without field 1 leaves status at
        /// 0.
        /// </summary>
        public enum Status
        {
            SUCCESS = 1,
            FAILURE = 2,
        }
        [global::System.Serializable]
        public  class Gold {

            public Gold() {}
        #region Deserialize
            public static Gold Deserialize(global::System.IO.Stream stream) {
                Gold instance = new Gold();
                Deserialize(stream, instance);
                return instance;
            }
            
            public static Gold DeserializeLengthDelimited(global::System.IO.Stream stream) {
                Gold instance = new Gold();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            public static Gold DeserializeLength(global::System.IO.Stream stream, int length) {
                Gold instance = new Gold();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            public static Gold Deserialize(byte[] buffer) {
                Gold instance = new Gold();
                using (var ms = new global::System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            public static Gold Deserialize(byte[] buffer, Gold instance) {
                using (var ms = new global::System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Unlike the outer type there are no lists to prepare. A field missing from the data
            /// keeps whatever the instance already held, which is null or 0 for a new Gold.
            /// </summary>
            public static Gold Deserialize(global::System.IO.Stream stream, Gold instance) {

                while (true)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;

                    switch (keyByte)
                    {
                        // Keys for this record are 8 (field 1, varint), 18 (field 2,
                        // length-delimited), 24 (field 3, varint), 32 (field 4, varint) and 42
                        // (field 5, length-delimited).
                        case 8:
                            instance.RecordDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            // The 64-bit varint is truncated to its low 32 bits. This restores a
                            // negative Price that Serialize wrote as sign-extended: -1 goes out as
                            // 0xFFFFFFFFFFFFFFFF and comes back as -1.
                            instance.Price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.GoldItem = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 42:
                            instance.Description = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        
                        default:
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }

            /// <summary>
            /// Used by the outer reader for every UseGolds and GetGolds entry. The prefix bounds
            /// this entry, so the outer loop resumes right after it.
            /// </summary>
            public static Gold DeserializeLengthDelimited(global::System.IO.Stream stream, Gold instance) {
                long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                limit += stream.Position;
                while (true)
                {
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;

                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                    }

                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();

                    switch (keyByte)
                    {
                        case 8:
                            instance.RecordDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.Price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.GoldItem = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 42:
                            instance.Description = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        
                        default:
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }

            /// <summary>
            /// Same field handling as the two readers above, bounded by a caller-given byte count
            /// instead of a prefix. A length of 0 returns the instance unchanged.
            /// </summary>
            public static Gold DeserializeLength(global::System.IO.Stream stream, int length, Gold instance) {
                long limit = stream.Position + length;
                while (true)
                {
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;

                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                    }

                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();

                    switch (keyByte)
                    {
                        case 8:
                            instance.RecordDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.Price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.GoldItem = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 42:
                            instance.Description = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        
                        default:
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }


        #endregion

        #region Serialize

            /// <summary>
            /// Writes fields 1 to 4 every time and field 5 only when it is set. A record with a
            /// null Description is therefore one key and its payload shorter than one with an empty
            /// string.
            /// </summary>
            public static void Serialize(global::System.IO.Stream stream, Gold instance) {
                var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
                stream.WriteByte(8);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RecordDate);
                // Name must be set before writing. A null Name stops serialization with this
                // exception, and that exception also aborts any outer Serialize that is writing
                // this entry.
                if (instance.Name == null)
                    throw new global::System.ArgumentNullException("Name", "Required by proto specification.");
                stream.WriteByte(18);
                // The string is encoded as UTF-8 and written with a length prefix, which matches
                // wire type 2 in key 18. The prefix counts bytes, not characters, so a name with
                // multi-byte characters takes more bytes than its Length.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
                stream.WriteByte(24);
                // Casting an int to ulong sign-extends it, so any negative Price becomes a large
                // 64-bit value and takes ten varint bytes. Zero and small positive values take
                // one.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Price);
                stream.WriteByte(32);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.GoldItem);
                // Description is optional on the wire. When it is absent from the data, a new
                // instance reads it back as null.
                if (instance.Description != null)
                {
                    stream.WriteByte(42);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Description));
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
            }
        
            /// <summary>
            /// Returns one unprefixed Gold body, the same bytes the outer Serialize places after
            /// each entry's length.
            /// </summary>
            public static byte[] SerializeToBytes(Gold instance) {
                using (var ms = new global::System.IO.MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
        
            /// <summary>
            /// Length-prefixed form, readable by Gold.DeserializeLengthDelimited.
            /// </summary>
            public static void SerializeLengthDelimited(global::System.IO.Stream stream, Gold instance) {
                byte[] buffer = SerializeToBytes(instance);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
                stream.Write(buffer, 0, buffer.Length);
            }
        
        #endregion

            /// <summary>
            /// Written through a ulong cast and read back through a long cast, so every long value,
            /// negatives included, comes back unchanged.
            /// </summary>
            public long RecordDate { get; set; }

            public string Name { get; set; }

            public int Price { get; set; }

            /// <summary>
            /// Field 4, written every time. 0 is sent explicitly rather than left out.
            /// </summary>
            public int GoldItem { get; set; }

            public string Description { get; set; }

        }
        [global::System.Serializable]
        public  class Medal {

            public Medal() {}
        #region Deserialize
            public static Medal Deserialize(global::System.IO.Stream stream) {
                Medal instance = new Medal();
                Deserialize(stream, instance);
                return instance;
            }
            
            public static Medal DeserializeLengthDelimited(global::System.IO.Stream stream) {
                Medal instance = new Medal();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            public static Medal DeserializeLength(global::System.IO.Stream stream, int length) {
                Medal instance = new Medal();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            public static Medal Deserialize(byte[] buffer) {
                Medal instance = new Medal();
                using (var ms = new global::System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            public static Medal Deserialize(byte[] buffer, Medal instance) {
                using (var ms = new global::System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Reads to the end of the stream. Fields that are missing keep the instance's current
            /// values.
            /// </summary>
            public static Medal Deserialize(global::System.IO.Stream stream, Medal instance) {

                while (true)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;

                    switch (keyByte)
                    {
                        case 8:
                            instance.RecordDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.Price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            // Field 4 holds the medal's item value, with the same 32-bit
                            // truncation as Price.
                            instance.MedalItem = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 42:
                            instance.Description = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        
                        default:
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }

            /// <summary>
            /// Bounded by its own varint prefix. Going past the limit is an error, and stopping
            /// exactly on it ends this entry.
            /// </summary>
            public static Medal DeserializeLengthDelimited(global::System.IO.Stream stream, Medal instance) {
                long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                limit += stream.Position;
                while (true)
                {
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;

                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                    }

                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();

                    switch (keyByte)
                    {
                        case 8:
                            instance.RecordDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.Price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.MedalItem = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 42:
                            instance.Description = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        
                        default:
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }

            /// <summary>
            /// Bounded by a byte count from the caller, measured from the current Position.
            /// </summary>
            public static Medal DeserializeLength(global::System.IO.Stream stream, int length, Medal instance) {
                long limit = stream.Position + length;
                while (true)
                {
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;

                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                    }

                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();

                    switch (keyByte)
                    {
                        case 8:
                            instance.RecordDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.Price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.MedalItem = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 42:
                            instance.Description = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        
                        default:
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }


        #endregion

        #region Serialize

            /// <summary>
            /// Name is required and Description optional, exactly as in Gold.Serialize. Field 4
            /// comes from MedalItem.
            /// </summary>
            public static void Serialize(global::System.IO.Stream stream, Medal instance) {
                var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
                stream.WriteByte(8);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.RecordDate);
                // A null Name aborts serialization here, before any bytes for fields 2 to 5 are
                // written.
                if (instance.Name == null)
                    throw new global::System.ArgumentNullException("Name", "Required by proto specification.");
                stream.WriteByte(18);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
                stream.WriteByte(24);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Price);
                stream.WriteByte(32);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.MedalItem);
                if (instance.Description != null)
                {
                    stream.WriteByte(42);
                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Description));
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
            }
        
            /// <summary>
            /// Returns an unprefixed Medal body.
            /// </summary>
            public static byte[] SerializeToBytes(Medal instance) {
                using (var ms = new global::System.IO.MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
        
            /// <summary>
            /// Length-prefixed form for Medal.DeserializeLengthDelimited.
            /// </summary>
            public static void SerializeLengthDelimited(global::System.IO.Stream stream, Medal instance) {
                byte[] buffer = SerializeToBytes(instance);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
                stream.Write(buffer, 0, buffer.Length);
            }
        
        #endregion

            public long RecordDate { get; set; }

            public string Name { get; set; }

            public int Price { get; set; }

            public int MedalItem { get; set; }

            public string Description { get; set; }

        }
        [global::System.Serializable]
        public  class FreeGold {

            public FreeGold() {}
        #region Deserialize
            public static FreeGold Deserialize(global::System.IO.Stream stream) {
                FreeGold instance = new FreeGold();
                Deserialize(stream, instance);
                return instance;
            }
            
            public static FreeGold DeserializeLengthDelimited(global::System.IO.Stream stream) {
                FreeGold instance = new FreeGold();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            public static FreeGold DeserializeLength(global::System.IO.Stream stream, int length) {
                FreeGold instance = new FreeGold();
                DeserializeLength(stream, length, instance);
                return instance;
            }

            public static FreeGold Deserialize(byte[] buffer) {
                FreeGold instance = new FreeGold();
                using (var ms = new global::System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            public static FreeGold Deserialize(byte[] buffer, FreeGold instance) {
                using (var ms = new global::System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Reads until the stream ends. Any key other than 8 or 16 is skipped.
            /// </summary>
            public static FreeGold Deserialize(global::System.IO.Stream stream, FreeGold instance) {

                while (true)
                {
                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;

                    switch (keyByte)
                    {
                        // Key 8 is field 1 as a varint and key 16 is field 2 as a varint (2*8+0).
                        case 8:
                            instance.LimitDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            // Truncated to 32 bits, so negative values written by Serialize
                            // round-trip.
                            instance.Price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        
                        default:
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }

            /// <summary>
            /// Used for each FreeGolds entry of the outer message. The prefix keeps this loop
            /// inside the entry.
            /// </summary>
            public static FreeGold DeserializeLengthDelimited(global::System.IO.Stream stream, FreeGold instance) {
                long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                limit += stream.Position;
                while (true)
                {
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;

                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                    }

                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();

                    switch (keyByte)
                    {
                        case 8:
                            instance.LimitDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.Price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        
                        default:
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }

            /// <summary>
            /// Caller-bounded variant. It reads exactly length bytes or throws.
            /// </summary>
            public static FreeGold DeserializeLength(global::System.IO.Stream stream, int length, FreeGold instance) {
                long limit = stream.Position + length;
                while (true)
                {
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;

                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                    }

                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();

                    switch (keyByte)
                    {
                        case 8:
                            instance.LimitDate = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 16:
                            instance.Price = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        
                        default:
                            global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }
                return instance;
            }


        #endregion

        #region Serialize

            /// <summary>
            /// Both fields are always written. A FreeGold with LimitDate 0 and Price 0 still
            /// serializes to the four bytes 08 00 10 00.
            /// </summary>
            public static void Serialize(global::System.IO.Stream stream, FreeGold instance) {
                var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
                stream.WriteByte(8);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LimitDate);
                stream.WriteByte(16);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Price);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
            }
        
            /// <summary>
            /// Returns the unprefixed FreeGold body.
            /// </summary>
            public static byte[] SerializeToBytes(FreeGold instance) {
                using (var ms = new global::System.IO.MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }
        
            /// <summary>
            /// Length-prefixed form. With the four-byte body above, the output is 04 08 00 10 00.
            /// </summary>
            public static void SerializeLengthDelimited(global::System.IO.Stream stream, FreeGold instance) {
                byte[] buffer = SerializeToBytes(instance);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
                stream.Write(buffer, 0, buffer.Length);
            }
        
        #endregion

            /// <summary>
            /// Written as a sign-extended varint and read back by a long cast, so the value
            /// round-trips unchanged.
            /// </summary>
            public long LimitDate { get; set; }

            public int Price { get; set; }

        }

            /// <summary>
            /// Field 1 of the outer message.
            /// </summary>
            public PBPlayerBalanceHistoryListResp.Status status { get; set; }
            /// <summary>
            /// Field 2, key 18. It is null on a new instance until a Deserialize call or the caller
            /// sets it.
            /// </summary>
            public System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Gold> UseGolds { get; set; }
            /// <summary>
            /// Field 3, key 26, using the same record type as UseGolds.
            /// </summary>
            public System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Gold> GetGolds { get; set; }
            /// <summary>
            /// Field 4, key 34.
            /// </summary>
            public System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Medal> UseMedals { get; set; }
            /// <summary>
            /// Field 5, key 42.
            /// </summary>
            public System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.Medal> GetMedals { get; set; }
            /// <summary>
            /// Field 6, key 50.
            /// </summary>
            public System.Collections.Generic.List<PBPlayerBalanceHistoryListResp.FreeGold> FreeGolds { get; set; }

        /// <summary>
        /// PBBase hook that turns this instance into one unprefixed message.
        /// </summary>
        public override byte[] Serializer() {
            using (var ms = new global::System.IO.MemoryStream()) {
                PBPlayerBalanceHistoryListResp.Serialize(ms, this);
                // MemoryStream.ToArray still returns the written bytes after Close, so closing
                // first does not lose the data.
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decodes into this very object, so its lists keep any entries they already had. The
        /// returned object is this instance.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer) {
            PBPlayerBalanceHistoryListResp response = PBPlayerBalanceHistoryListResp.Deserialize(i_Buffer, this);
            return response;
        }

        /// <summary>
        /// Builds a multi-line text dump in the order status, UseGolds, UseMedals, GetGolds,
        /// GetMedals. FreeGolds and each entry's Description are not part of it. The four lists it
        /// walks must be non-null, which any Deserialize overload guarantees.
        /// </summary>
        public override string GetDesc() {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // The enum prints its name for 1 and 2 and the bare number for any other value, such
            // as 0.
            sb.Append("Status: " + this.status + "\n");
            sb.Append("UseGolds:[\n");
            foreach (var UseGold in UseGolds)
            {
                // A null Name prints as nothing, because string concatenation treats null as
                // empty.
                sb.Append("{" + "RecordDate:" + UseGold.RecordDate + ",Name:" + UseGold.Name + ",Price:" + UseGold.Price + ",gold_item:" + UseGold.GoldItem + "}\n");
            }
            sb.Append("],\n");
            sb.Append("UseMedals:[\n");
            foreach (var UseMedal in UseMedals)
            {
                // Medal entries show MedalItem under the label medal_item.
                sb.Append("{" + "RecordDate:" + UseMedal.RecordDate + ",Name:" + UseMedal.Name + ",Price:" + UseMedal.Price + ",medal_item:" + UseMedal.MedalItem + "}\n");
            }
            sb.Append("],\n");
            sb.Append("GetGolds:[\n");
            foreach (var GetGold in GetGolds)
            {
                // Same entry format as UseGolds.
                sb.Append("{" + "RecordDate:" + GetGold.RecordDate + ",Name:" + GetGold.Name + ",Price:" + GetGold.Price + ",gold_item:" + GetGold.GoldItem + "}\n");
            }
            sb.Append("],\n");
            sb.Append("GetMedals:[\n");
            foreach (var GetMedal in GetMedals)
            {
                // Same entry format as UseMedals. The final closing bracket below ends the dump
                // without listing FreeGolds.
                sb.Append("{" + "RecordDate:" + GetMedal.RecordDate + ",Name:" + GetMedal.Name + ",Price:" + GetMedal.Price + ",medal_item:" + GetMedal.MedalItem + "}\n");
            }
            sb.Append("],\n");

            return sb.ToString();
        }
    }
}
