/*
 * Reads and writes a protocol buffer message that carries an overall status and a list of reward
 * items, each item holding its own status, item id, item type and count. Every decode entry point
 * ends in one of three loops on the outer class: to end of stream, to a length prefix, or to a
 * caller-given length. List entries are decoded through the inner class's length-prefixed reader.
 * Encoding writes the status first and then each item as a length-prefixed block, built in a
 * scratch stream that is borrowed from ProtocolParser.Stack and pushed back afterwards. The PBBase
 * overrides expose the fixed command number and pass byte arrays through the same static routines.
 */
#pragma warning disable CS1591, CS0612, NV1002
namespace Pb
{

    [global::System.Serializable]
    public class PBMissionWeeklyRewardResp : PBBase
    {

        /// <summary>
        /// 协议id （固定）
        /// </summary>

        public enum CommandNo
        {

            /// <summary>
            /// CmdNo returns this value cast to uint.
            /// </summary>
            COMMAND_NO = 151001,
        }


        /// <summary>
        /// Wire field 1 of the outer message; decoding casts the raw number with no range check, so
        /// values other than 0 and 1 survive as unnamed enum values.
        /// </summary>
        public enum Status
        {

            SUCCESS = 0,

            FAILURE = 1,
        }

        private PBMissionWeeklyRewardResp.Status _status = default(PBMissionWeeklyRewardResp.Status);

        /// <summary>
        /// Stays null until a deserializer runs or a caller sets it; Serialize accepts null and
        /// then writes no items.
        /// </summary>
        private global::System.Collections.Generic.List<Pb.PBMissionWeeklyRewardResp.RewardItem> _RewardsList;



        /// <summary>
        /// Reads until the stream ends, so the stream must hold this message and nothing after it.
        /// </summary>
        public static PBMissionWeeklyRewardResp Deserialize(global::System.IO.Stream stream)
        {

            var instance = new PBMissionWeeklyRewardResp();
            Deserialize(stream, instance);
            return instance;

        }

        /// <summary>
        /// Expects a varint byte count in front of the message body.
        /// </summary>
        public static PBMissionWeeklyRewardResp DeserializeLengthDelimited(global::System.IO.Stream stream)
        {

            var instance = new PBMissionWeeklyRewardResp();
            PBMissionWeeklyRewardResp.DeserializeLengthDelimited(stream, instance);
            return instance;

        }

        /// <summary>
        /// The caller supplies the body length, so no prefix is read.
        /// </summary>
        public static PBMissionWeeklyRewardResp DeserializeLength(global::System.IO.Stream stream, int length)
        {

            var instance = new PBMissionWeeklyRewardResp();
            PBMissionWeeklyRewardResp.DeserializeLength(stream, length, instance);
            return instance;

        }

        /// <summary>
        /// The whole array is treated as one message with no length prefix.
        /// </summary>
        public static PBMissionWeeklyRewardResp Deserialize(byte[] buffer)
        {

            var instance = new PBMissionWeeklyRewardResp();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                PBMissionWeeklyRewardResp.Deserialize(ms, instance);
            return instance;

        }

        /// <summary>
        /// Fills an existing instance; entries already in its RewardsList are kept and decoded
        /// items are appended after them.
        /// </summary>
        public static PBMissionWeeklyRewardResp Deserialize(byte[] buffer, PBMissionWeeklyRewardResp instance)
        {

            using (var ms = new global::System.IO.MemoryStream(buffer))
                PBMissionWeeklyRewardResp.Deserialize(ms, instance);
            return instance;

        }

        /// <summary>
        /// Each pass reads one key byte; ReadByte returning -1 between fields is the only normal
        /// way out, so the body runs to the end of the stream.
        /// </summary>
        public static PBMissionWeeklyRewardResp Deserialize(global::System.IO.Stream stream, PBMissionWeeklyRewardResp instance)
        {

            // Makes sure case 18 has a list to add to; an existing list is reused, not replaced.
            if (instance.RewardsList == null)
                instance.RewardsList = new global::System.Collections.Generic.List<Pb.PBMissionWeeklyRewardResp.RewardItem>();
            while (true)
            {

                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {

                    // Key byte 8 is field 1 with wire type 0 (varint): (1 << 3) | 0 = 8.
                    case 8:
                        {

                            // If field 1 appears more than once, each read overwrites the last, so
                            // the final occurrence wins.
                            instance.status = (PBMissionWeeklyRewardResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        }
                    // Key byte 18 is field 2 with wire type 2 (length-delimited): (2 << 3) | 2 =
                    // 18; each occurrence appends one item, so items keep their wire order.
                    case 18:
                        {

                            instance.RewardsList.Add(PBMissionWeeklyRewardResp.RewardItem.DeserializeLengthDelimited(stream));
                            continue;
                        }
                    default:
                        {


                            // Any other first byte is treated as the start of a varint key;
                            // ReadKey reads the remaining key bytes, so multi-byte keys for field
                            // numbers 16 and above decode correctly, and SkipKey uses the key's
                            // wire type to step over the value.
                            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            // Protocol buffers never use field number 0, so a key that decodes to
                            // 0 means the reader is out of step with the data.
                            if (field == 0)
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;

                        }
                }

            }
            return instance;

        }

        /// <summary>
        /// The limit is the prefix value plus the position just after the prefix; for example,
        /// prefix byte 0x05 read at position 0 leaves Position at 1, so the limit is 6. The stream
        /// must therefore report Position.
        /// </summary>
        public static PBMissionWeeklyRewardResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBMissionWeeklyRewardResp instance)
        {

            if (instance.RewardsList == null)
                instance.RewardsList = new global::System.Collections.Generic.List<Pb.PBMissionWeeklyRewardResp.RewardItem>();
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {

                // Checked before every key: landing exactly on the limit ends the message, while
                // landing past it means a field's value crossed the boundary, which throws.
                if (stream.Position >= limit)
                {

                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                // Unlike the unbounded reader, running out of data before the limit is an error
                // here.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {

                    case 8:
                        {

                            instance.status = (PBMissionWeeklyRewardResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        }
                    case 18:
                        {

                            instance.RewardsList.Add(PBMissionWeeklyRewardResp.RewardItem.DeserializeLengthDelimited(stream));
                            continue;
                        }
                    default:
                        {


                            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;

                        }
                }

            }
            return instance;

        }

        public static PBMissionWeeklyRewardResp DeserializeLength(global::System.IO.Stream stream, int length, PBMissionWeeklyRewardResp instance)
        {

            if (instance.RewardsList == null)
                instance.RewardsList = new global::System.Collections.Generic.List<Pb.PBMissionWeeklyRewardResp.RewardItem>();
            // Same bounded loop, with the length taken from the caller; for example, Position 20
            // and length 8 give a limit of 28.
            long limit = stream.Position + length;
            while (true)
            {

                if (stream.Position >= limit)
                {

                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {

                    case 8:
                        {

                            instance.status = (PBMissionWeeklyRewardResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        }
                    case 18:
                        {

                            instance.RewardsList.Add(PBMissionWeeklyRewardResp.RewardItem.DeserializeLengthDelimited(stream));
                            continue;
                        }
                    default:
                        {


                            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;

                        }
                }

            }
            return instance;

        }

        /// <summary>
        /// Status is written even when it is SUCCESS (0), so the smallest encoding is the two bytes
        /// 08 00 with an empty or null list.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBMissionWeeklyRewardResp instance)
        {

            // Borrowed scratch stream; the Push at the end of the block hands it back for later
            // callers.
            var _ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            {

                stream.WriteByte(8);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
                if (instance.RewardsList != null)
                    foreach (var i in instance.RewardsList)
                    {

                        stream.WriteByte(18);
                        // Clearing the scratch stream before each item means its length covers
                        // only the current item; without this, each prefix would also count the
                        // bytes of earlier items.
                        _ms.SetLength(0);
                        PBMissionWeeklyRewardResp.RewardItem.Serialize(_ms, i);
                        // For example, an item whose four fields are all zero encodes to 8 bytes
                        // (four key bytes and four single-byte zero varints), so the output gets
                        // 12, then 08, then those 8 bytes.
                        uint _i3rew_size = (uint)_ms.Length;
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, _i3rew_size);
                        // GetBuffer returns the stream's internal array, which may be longer than
                        // the data written, so the count is bounded by the measured size.
                        stream.Write(_ms.GetBuffer(), 0, (int)_i3rew_size);
                    }
                SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(_ms);
            }

        }

        /// <summary>
        /// Returns a fresh array holding exactly the bytes Serialize wrote.
        /// </summary>
        public static byte[] SerializeToBytes(PBMissionWeeklyRewardResp instance)
        {

            using (var ms = new global::System.IO.MemoryStream())
            {

                Serialize(ms, instance);
                return ms.ToArray();
            }

        }

        /// <summary>
        /// The body is encoded to an array first because the length prefix must come before it, and
        /// its size is known only after encoding.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBMissionWeeklyRewardResp instance)
        {

            byte[] _pz;
            _pz = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)_pz.Length);
            stream.Write(_pz, 0, _pz.Length);

        }

        /// <summary>
        /// One reward entry made of four varint fields, numbered 1 to 4 in the order status, item
        /// id, item type, count.
        /// </summary>
        [global::System.Serializable]
        public class RewardItem
        {

            /// <summary>
            /// Per-item result code; like the outer status, it is cast from the wire with no range
            /// check.
            /// </summary>
            public enum Status
            {
                SUCCESS = 0,
                ERROR_REWARD_RECEIVED = 1,
                ERROR_MISSION_NOT_ACHIEVED = 2,
                SUCCESS_IS_RECEIVE_BOX = 3,
                FAILURE = 4,
            }

            private PBMissionWeeklyRewardResp.RewardItem.Status _status = default(PBMissionWeeklyRewardResp.RewardItem.Status);
            private int _ItemId = default(int);
            private int _ItemType = default(int);
            private int _Num = default(int);


            /// <summary>
            /// Reads to the end of the stream. The outer message uses the length-delimited reader
            /// for its entries instead.
            /// </summary>
            public static PBMissionWeeklyRewardResp.RewardItem Deserialize(global::System.IO.Stream stream)
            {

                var instance = new PBMissionWeeklyRewardResp.RewardItem();
                Deserialize(stream, instance);
                return instance;

            }

            /// <summary>
            /// Expects a varint byte count, which is the form the outer Serialize writes for each
            /// entry.
            /// </summary>
            public static PBMissionWeeklyRewardResp.RewardItem DeserializeLengthDelimited(global::System.IO.Stream stream)
            {

                var instance = new PBMissionWeeklyRewardResp.RewardItem();
                PBMissionWeeklyRewardResp.RewardItem.DeserializeLengthDelimited(stream, instance);
                return instance;

            }

            public static PBMissionWeeklyRewardResp.RewardItem DeserializeLength(global::System.IO.Stream stream, int length)
            {

                var instance = new PBMissionWeeklyRewardResp.RewardItem();
                PBMissionWeeklyRewardResp.RewardItem.DeserializeLength(stream, length, instance);
                return instance;

            }

            public static PBMissionWeeklyRewardResp.RewardItem Deserialize(byte[] buffer)
            {

                var instance = new PBMissionWeeklyRewardResp.RewardItem();
                using (var ms = new global::System.IO.MemoryStream(buffer))
                    PBMissionWeeklyRewardResp.RewardItem.Deserialize(ms, instance);
                return instance;

            }

            public static PBMissionWeeklyRewardResp.RewardItem Deserialize(byte[] buffer, PBMissionWeeklyRewardResp.RewardItem instance)
            {

                using (var ms = new global::System.IO.MemoryStream(buffer))
                    PBMissionWeeklyRewardResp.RewardItem.Deserialize(ms, instance);
                return instance;

            }

            /// <summary>
            /// Key bytes 8, 16, 24 and 32 are fields 1 to 4 with wire type 0 (field &lt;&lt; 3);
            /// unknown keys are skipped as in the outer reader.
            /// </summary>
            public static PBMissionWeeklyRewardResp.RewardItem Deserialize(global::System.IO.Stream stream, PBMissionWeeklyRewardResp.RewardItem instance)
            {

                while (true)
                {

                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;
                    switch (keyByte)
                    {

                        case 8:
                            {

                                instance.status = (PBMissionWeeklyRewardResp.RewardItem.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 16:
                            {

                                // Casting the 64-bit varint to int keeps the low 32 bits, so
                                // negative values written by Serialize round-trip: -1 goes out as
                                // the ten-byte varint of 0xFFFFFFFFFFFFFFFF and comes back as -1.
                                instance.ItemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 24:
                            {

                                instance.ItemType = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 32:
                            {

                                instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        default:
                            {


                                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                                uint field = key.Field;
                                if (field == 0)
                                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;

                            }
                    }

                }
                return instance;

            }

            /// <summary>
            /// The outer decoders call this once per field-2 entry; the limit keeps this loop from
            /// reading into the outer message's next field.
            /// </summary>
            public static PBMissionWeeklyRewardResp.RewardItem DeserializeLengthDelimited(global::System.IO.Stream stream, PBMissionWeeklyRewardResp.RewardItem instance)
            {

                // The prefix is read as an unsigned 32-bit varint and widened to long before the
                // position is added.
                long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                limit += stream.Position;
                while (true)
                {

                    if (stream.Position >= limit)
                    {

                        if (stream.Position == limit)
                            break;
                        else
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                    }

                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();
                    switch (keyByte)
                    {

                        case 8:
                            {

                                instance.status = (PBMissionWeeklyRewardResp.RewardItem.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 16:
                            {

                                instance.ItemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 24:
                            {

                                instance.ItemType = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 32:
                            {

                                instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        default:
                            {


                                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                                uint field = key.Field;
                                if (field == 0)
                                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;

                            }
                    }

                }
                return instance;

            }

            /// <summary>
            /// Bounded by a caller-supplied length instead of a prefix; reaching the limit exactly
            /// ends the item, and overshooting it throws.
            /// </summary>
            public static PBMissionWeeklyRewardResp.RewardItem DeserializeLength(global::System.IO.Stream stream, int length, PBMissionWeeklyRewardResp.RewardItem instance)
            {

                long limit = stream.Position + length;
                while (true)
                {

                    if (stream.Position >= limit)
                    {

                        if (stream.Position == limit)
                            break;
                        else
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                    }

                    int keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();
                    switch (keyByte)
                    {

                        case 8:
                            {

                                instance.status = (PBMissionWeeklyRewardResp.RewardItem.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 16:
                            {

                                instance.ItemId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 24:
                            {

                                instance.ItemType = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        case 32:
                            {

                                instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            }
                        default:
                            {


                                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                                uint field = key.Field;
                                if (field == 0)
                                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;

                            }
                    }

                }
                return instance;

            }

            /// <summary>
            /// All four fields are always written, zeros included, in field order 1 to 4, so every
            /// item has at least 8 bytes.
            /// </summary>
            public static void Serialize(global::System.IO.Stream stream, PBMissionWeeklyRewardResp.RewardItem instance)
            {

                var _ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
                {

                    stream.WriteByte(8);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
                    stream.WriteByte(16);
                    // The int is sign-extended to ulong, so a negative id takes ten varint bytes;
                    // the same holds for ItemType and Num below.
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemId);
                    stream.WriteByte(24);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemType);
                    stream.WriteByte(32);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(_ms);
                }

            }

            /// <summary>
            /// Fresh array containing only this item's fields, without a length prefix.
            /// </summary>
            public static byte[] SerializeToBytes(PBMissionWeeklyRewardResp.RewardItem instance)
            {

                using (var ms = new global::System.IO.MemoryStream())
                {

                    Serialize(ms, instance);
                    return ms.ToArray();
                }

            }

            /// <summary>
            /// Writes the body length as a varint and then the body, matching what
            /// DeserializeLengthDelimited expects.
            /// </summary>
            public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBMissionWeeklyRewardResp.RewardItem instance)
            {

                byte[] _pz;
                _pz = SerializeToBytes(instance);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)_pz.Length);
                stream.Write(_pz, 0, _pz.Length);

            }

            /// <summary>
            /// Wire field 1 of the item.
            /// </summary>
            public PBMissionWeeklyRewardResp.RewardItem.Status status
            {
                get { return this._status; }
                set { this._status = value; }
            }

            /// <summary>
            /// Wire field 2 of the item.
            /// </summary>
            public int ItemId
            {
                get { return this._ItemId; }
                set { this._ItemId = value; }
            }

            /// <summary>
            /// Wire field 3 of the item.
            /// </summary>
            public int ItemType
            {
                get { return this._ItemType; }
                set { this._ItemType = value; }
            }

            /// <summary>
            /// Wire field 4 of the item.
            /// </summary>
            public int Num
            {
                get { return this._Num; }
                set { this._Num = value; }
            }
        }

        /// <summary>
        /// Wire field 1 of the outer message; it is written even at its default.
        /// </summary>
        public PBMissionWeeklyRewardResp.Status status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        /// <summary>
        /// Callers may replace or null this list; the deserializers create one only when it is
        /// null.
        /// </summary>
        public global::System.Collections.Generic.List<Pb.PBMissionWeeklyRewardResp.RewardItem> RewardsList
        {
            get { return this._RewardsList; }
            set { this._RewardsList = value; }
        }


        /// <summary>
        /// Returns the fixed protocol number from CommandNo.
        /// </summary>
        public override uint CmdNo
        {
            get
            {
                return (uint)CommandNo.COMMAND_NO;
            }
        }

        /// <summary>
        /// MemoryStream.ToArray still works after Close, so the bytes written by Serialize are
        /// returned intact.
        /// </summary>
        public override byte[] Serializer()
        {

            using (var ms = new global::System.IO.MemoryStream())
            {

                Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }

        }

        public override object Deserializer(byte[] i_Buffer)
        {

            // Decodes into this object and returns it. Because the list is reused, calling this
            // twice on the same object appends the second buffer's items after the first buffer's
            // items.
            return Deserialize(i_Buffer, this);

        }

    }

}

#pragma warning restore CS1591, CS0612, NV1002
