/*
 * Encodes and decodes a ranking response in the protocol buffers wire format using SilentOrbit
 * ProtocolParser: a status, repeated Clan entries each holding repeated Member entries, repeated
 * BannerData entries and two strings. Decoding enters through Deserializer or the static
 * Deserialize overloads, which loop over field keys and pass each nested entry to that class's
 * DeserializeLengthDelimited, so Clan decoding drives Member decoding. Serialize writes fields in
 * field-number order and frames each nested entry by writing it into a pooled MemoryStream, then
 * copying out its length and bytes. That pool, ProtocolParser.Stack, is shared: each Serialize
 * pops a buffer first and pushes it back last.
 */
#pragma warning disable 0169, 0612
namespace Pb
{

    /// <summary>
    /// Top-level message: field 1 is status, field 2 the repeated Clans, field 3 the repeated
    /// Banner entries, and fields 4 and 5 are StartYMDHMS and EndYMDHMS. CmdNo, Serializer and
    /// Deserializer override members of PBBase so that code working through PBBase can encode and
    /// decode this message.
    /// </summary>
    [global::System.Serializable]
    public class PBClanRankingRecResp : PBBase
    {
        /// <summary>
        /// Leaves every property at its default, so Clans and Banner stay null until a Deserialize
        /// overload or the caller assigns them, and status is SUCCESS, the enum's zero value.
        /// </summary>
        public PBClanRankingRecResp() {}

        /// <summary>
        /// Treats everything from the current position to the end of the stream as one message,
        /// because the called overload stops only when ReadByte returns -1.
        /// </summary>
        public static PBClanRankingRecResp Deserialize(global::System.IO.Stream stream)
        {
            var instance = new PBClanRankingRecResp();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Use this when the message is preceded by a varint byte count, as
        /// SerializeLengthDelimited writes it; only that many bytes are read, so further data in
        /// the stream stays unread.
        /// </summary>
        public static PBClanRankingRecResp DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            var instance = new PBClanRankingRecResp();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// For a message with no length prefix whose size the caller already knows; length counts
        /// bytes from the current stream position.
        /// </summary>
        public static PBClanRankingRecResp DeserializeLength(global::System.IO.Stream stream, int length)
        {
            var instance = new PBClanRankingRecResp();
            DeserializeLength(stream, length, instance);
            return instance;
        }
        /// <summary>
        /// The whole array is read as one message; a null buffer fails in the MemoryStream
        /// constructor before any decoding begins.
        /// </summary>
        public static PBClanRankingRecResp Deserialize(byte[] buffer)
        {
            var instance = new PBClanRankingRecResp();
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Decodes into an existing object instead of a fresh one, so lists that are already
        /// present keep their entries and decoded items are appended after them.
        /// </summary>
        public static PBClanRankingRecResp Deserialize(byte[] buffer, PBClanRankingRecResp instance)
        {
            using (var ms = new global::System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Core decoder for an unbounded stream: reads one key byte at a time, dispatches on it and
        /// keeps going until the stream ends, so a message followed by other data would absorb that
        /// data too.
        /// </summary>
        public static PBClanRankingRecResp Deserialize(global::System.IO.Stream stream, PBClanRankingRecResp instance)
        {
            // Lists are created only when null; an instance reused across calls therefore
            // accumulates Clans and Banner entries rather than being cleared.
            if(instance.Clans == null)
                instance.Clans = new global::System.Collections.Generic.List<PBClanRankingRecResp.Clan>();
            if(instance.Banner == null)
                instance.Banner = new global::System.Collections.Generic.List<PBClanRankingRecResp.BannerData>();
            // The only normal exit is end of stream at a key boundary; running out of data in the
            // middle of a value is left to the ProtocolParser read calls.
            while (true)
            {
                // Each case value is a whole one-byte key, field number shifted left by three plus
                // the wire type. All cases are below 128, so a first byte with the high bit set,
                // which starts a longer key, always reaches the default branch.
                var keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    // 8 is field 1 with wire type 0, a varint: (1 << 3) | 0.
                    case 8:
                        // The varint is cast straight to the enum, so a number other than 0 or 1
                        // is stored as an unnamed Status value rather than rejected; if field 1
                        // appears twice the later value wins.
                        instance.status = (Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // 18 is field 2, wire type 2. Each occurrence is one complete Clan with its
                    // own length prefix, and each is appended, so list order follows stream order.
                    case 18:
                        instance.Clans.Add(PBClanRankingRecResp.Clan.DeserializeLengthDelimited(stream));
                        continue;
                    // 26 is field 3, wire type 2; each occurrence adds one BannerData entry.
                    case 26:
                        instance.Banner.Add(PBClanRankingRecResp.BannerData.DeserializeLengthDelimited(stream));
                        continue;
                    // 34 is field 4, wire type 2, read as a length-prefixed UTF-8 string; a
                    // repeated occurrence overwrites the earlier value.
                    case 34:
                        instance.StartYMDHMS = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    // 42 is field 5, wire type 2, decoded the same way as field 4.
                    case 42:
                        instance.EndYMDHMS = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    // Reached for unknown field numbers, keys longer than one byte, and known
                    // fields sent with an unexpected wire type, such as byte 10 for field 1.
                    // ReadKey continues the varint key from the byte already consumed.
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // A zero field number cannot be a valid key, so the stream is treated as
                        // misaligned or corrupt and decoding stops with an exception.
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        // SkipKey consumes the value according to its wire type, so fields this
                        // class does not know are passed over and the fields after them still
                        // decode.
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            // Returns the same object that was passed in, which lets the wrapper overloads return
            // it directly.
            return instance;
        }

        /// <summary>
        /// Bounded decoder: the same dispatch as the unbounded one, but it stops at a byte limit
        /// taken from the varint prefix. Nested messages must be read this way, since their end is
        /// not the end of the stream.
        /// </summary>
        public static PBClanRankingRecResp DeserializeLengthDelimited(global::System.IO.Stream stream, PBClanRankingRecResp instance)
        {
            if(instance.Clans == null)
                instance.Clans = new global::System.Collections.Generic.List<PBClanRankingRecResp.Clan>();
            if(instance.Banner == null)
                instance.Banner = new global::System.Collections.Generic.List<PBClanRankingRecResp.BannerData>();
            // Example: with the stream at position 10 and prefix bytes 0xAC 0x02, ReadUInt32
            // returns 300 and leaves the position at 12, so the limit becomes 312. The position is
            // added only after the prefix has been read.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Checked before every key, so decoding ends exactly at the declared length and
                // never reads into the bytes that follow it.
                if (stream.Position >= limit)
                {
                    // Landing exactly on the limit is the normal end; being past it means the last
                    // value ran over the declared length, so the message is rejected.
                    if (stream.Position == limit)
                        break;
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                var keyByte = stream.ReadByte();
                // Unlike the unbounded decoder, reaching end of stream here is an error, because
                // the prefix promised more bytes than the stream holds.
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.status = (Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.Clans.Add(PBClanRankingRecResp.Clan.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.Banner.Add(PBClanRankingRecResp.BannerData.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.StartYMDHMS = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 42:
                        instance.EndYMDHMS = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }

        /// <summary>
        /// Same as the length-delimited decoder, except the byte count comes from the caller and no
        /// prefix is read from the stream.
        /// </summary>
        public static PBClanRankingRecResp DeserializeLength(global::System.IO.Stream stream, int length, PBClanRankingRecResp instance)
        {
            if(instance.Clans == null)
                instance.Clans = new global::System.Collections.Generic.List<PBClanRankingRecResp.Clan>();
            if(instance.Banner == null)
                instance.Banner = new global::System.Collections.Generic.List<PBClanRankingRecResp.BannerData>();
            // The stream must report Position, which limits these bounded overloads to seekable
            // streams such as MemoryStream. A length of 0 ends at once and leaves only the empty
            // lists created above.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                var keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (keyByte)
                {
                    case 8:
                        instance.status = (Status) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 18:
                        instance.Clans.Add(PBClanRankingRecResp.Clan.DeserializeLengthDelimited(stream));
                        continue;
                    case 26:
                        instance.Banner.Add(PBClanRankingRecResp.BannerData.DeserializeLengthDelimited(stream));
                        continue;
                    case 34:
                        instance.StartYMDHMS = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    case 42:
                        instance.EndYMDHMS = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }

        /// <summary>
        /// Writes fields in number order: status always, then one framed entry per Clan and per
        /// Banner item, then the two strings only when they are not null. No length prefix is
        /// written for this message itself.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, PBClanRankingRecResp instance)
        {
            // A scratch buffer is taken from the pool for the whole call so each nested entry can
            // be measured before its length prefix is written; it goes back to the pool at the end
            // of the method.
            var msBuffer = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop ();
            // Written even when it holds SUCCESS, so a default status still appears on the wire as
            // the two bytes 8 and 0.
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.status);
            // A null list and an empty list both produce no bytes; after decoding, either comes
            // back as an empty list, because the decoders create one.
            if (instance.Clans != null)
            {
                foreach (var element in instance.Clans)
                {
                    // Key 18 for field 2, wire type 2, matching the decoder's case for Clans.
                    stream.WriteByte(18);
                            // Clears the previous element's bytes so the buffer holds only the
                            // current Clan.
                            msBuffer.SetLength(0);
                        PBClanRankingRecResp.Clan.Serialize(msBuffer, element);
                        // The size is known only after serialising into the buffer, which is why
                        // the body is staged there instead of written straight to the output.
                        uint field_size = (uint)msBuffer.Length;
                        // A varint prefix, so a 300-byte Clan is preceded by 0xAC 0x02, the
                        // inverse of the example in the bounded decoder.
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, field_size);
                        // GetBuffer returns the internal array, which can be longer than the data
                        // written, so exactly field_size bytes are copied out.
                        stream.Write(msBuffer.GetBuffer(), 0, (int)field_size);
                }
            }
            if (instance.Banner != null)
            {
                foreach (var element in instance.Banner)
                {
                    // Key 26 for field 3, framed the same way as each Clan above and reusing the
                    // same scratch buffer.
                    stream.WriteByte(26);
                            msBuffer.SetLength(0);
                        PBClanRankingRecResp.BannerData.Serialize(msBuffer, element);
                        uint field_size = (uint)msBuffer.Length;
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, field_size);
                        stream.Write(msBuffer.GetBuffer(), 0, (int)field_size);
                }
            }
            // A null string omits the field entirely; an empty string is still written, as key 34
            // followed by a zero length.
            if (instance.StartYMDHMS != null)
            {
                stream.WriteByte(34);
                // WriteBytes writes the byte count as a varint and then the UTF-8 bytes, which is
                // the layout ReadString expects.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.StartYMDHMS));
            }
            if (instance.EndYMDHMS != null)
            {
                stream.WriteByte(42);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.EndYMDHMS));
            }

            // Returns the buffer to the shared pool so later Serialize calls can reuse it.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msBuffer);
        }

        /// <summary>
        /// Serialises into a fresh MemoryStream and returns a copy of exactly the bytes written,
        /// without a length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(PBClanRankingRecResp instance)
        {
            using (var ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }


        /// <summary>
        /// Encodes the body first, so its size is known, then writes the size as a varint followed
        /// by the body, the layout DeserializeLengthDelimited reads back.
        /// </summary>
        public static void SerializeLengthDelimited(global::System.IO.Stream stream, PBClanRankingRecResp instance)
        {
            var data = SerializeToBytes(instance);

            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);

            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Holds the single command number that CmdNo reports for this message type.
        /// </summary>
        public enum CommandNo
        {
            COMMAND_NO = 51902,
        }


        /// <summary>
        /// Wire values of field 1. Decoding casts any number to this enum, so values other than 0
        /// and 1 can still appear in status.
        /// </summary>
        public enum Status
        {
            SUCCESS = 0,
            FAILURE = 1,
        }

        #region Implementation of IPBSerializer

        /// <summary>
        /// CMD No
        /// </summary>
        public override uint CmdNo
        {
            // The enum value is cast to uint, so CmdNo always returns COMMAND_NO's number for
            // every instance.
            get { return (uint) CommandNo.COMMAND_NO; }
        }

        /// <summary>
        /// 直列化処理
        /// </summary>
        /// <returns>直列化されたデータ</returns>
        public override byte[] Serializer()
        {
            // Writes this instance into a new MemoryStream through the static Serialize, with no
            // length prefix.
            using (var ms = new global::System.IO.MemoryStream())
            {
                PBClanRankingRecResp.Serialize(ms, this);
                // MemoryStream.ToArray still returns the contents after Close, so closing first
                // does not lose the data.
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 逆直列化
        /// </summary>
        /// <param name="i_Buffer">直列化されたデータ</param>
        public override object Deserializer(byte[] i_Buffer)
        {
            // Decodes into this instance rather than a new object, so repeated calls on one object
            // append to Clans and Banner, overwrite the scalars present in the data and leave the
            // rest as before.
            return PBClanRankingRecResp.Deserialize(i_Buffer, this);
        }
        #endregion

        /// <summary>
        /// Field 1; a new instance holds SUCCESS, the zero value, until decoded or set.
        /// </summary>
        public PBClanRankingRecResp.Status status{ get; set; }
        /// <summary>
        /// Field 2; null until decoding or the caller creates it. Serialize writes one framed Clan
        /// per element.
        /// </summary>
        public System.Collections.Generic.List<PBClanRankingRecResp.Clan> Clans{ get; set; }
        /// <summary>
        /// Field 3; treated the same way as Clans, one framed BannerData per element.
        /// </summary>
        public System.Collections.Generic.List<PBClanRankingRecResp.BannerData> Banner{ get; set; }
        /// <summary>
        /// Field 4; null means the field is left out when encoding, and it stays null after
        /// decoding if the data lacks it.
        /// </summary>
        public string StartYMDHMS{ get; set; }
        /// <summary>
        /// Field 5; same null handling as StartYMDHMS.
        /// </summary>
        public string EndYMDHMS{ get; set; }
        /// <summary>
        /// One ranked clan: fields 1 and 2 are Name and Motto, 3 to 5 the three enums, 6 the
        /// repeated Members, 7 ClanPoint, and 8 and 9 the two emblem path strings.
        /// </summary>
        [global::System.Serializable]
        public class Clan
        {
            
        /// <summary>
        /// Members run from 1 to 47 with no zero member. The Clan decoders preset HOKKAIDO (1)
        /// before reading, so decoded data without field 3 gives 1, while a Clan built with new and
        /// never decoded holds 0.
        /// </summary>
        public enum Place
            {
                
                HOKKAIDO = 1,
                
                AOMORI = 2,
                
                IWATE = 3,
                
                MIYAGI = 4,
                
                AKITA = 5,
                
                YAMAGATA = 6,
                
                FUKUSHIMA = 7,
                
                IBARAKI = 8,
                
                TOCHIGI = 9,
                
                GUMMA = 10,
                
                SAITAMA = 11,
                
                CHIBA = 12,
                
                TOKYO = 13,
                
                KANAGAWA = 14,
                
                NIIGATA = 15,
                
                TOYAMA = 16,
                
                ISHIKAWA = 17,
                
                FUKUI = 18,
                
                YAMANASHI = 19,
                
                NAGANO = 20,
                
                GIFU = 21,
                
                SHIZUOKA = 22,
                
                AICHI = 23,
                
                MIE = 24,
                
                SHIGA = 25,
                
                KYOTO = 26,
                
                OSAKA = 27,
                
                HYOGO = 28,
                
                NARA = 29,
                
                WAKAYAMA = 30,
                
                TOTTORI = 31,
                
                SHIMANE = 32,
                
                OKAYAMA = 33,
                
                HIROSHIMA = 34,
                
                YAMAGUCHI = 35,
                
                TOKUSHIMA = 36,
                
                KAGAWA = 37,
                
                EHIME = 38,
                
                KOCHI = 39,
                
                FUKUOKA = 40,
                
                SAGA = 41,
                
                NAGASAKI = 42,
                
                KUMAMOTO = 43,
                
                OITA = 44,
                
                MIYAZAKI = 45,
                
                KAGOSHIMA = 46,
                
                OKINAWA = 47,
            }
        
        /// <summary>
        /// Wire values of field 4; FREE is the zero value and the default the Clan decoders preset
        /// before reading.
        /// </summary>
        public enum Requirement
            {
                
                FREE = 0,
                
                INVITE_ONLY = 1,
                
                NO_JOIN = 2,
            }
        
        /// <summary>
        /// Wire values of field 5; NOTHING is the zero value and the preset default. As with the
        /// other enums, an out-of-range number is stored without a check.
        /// </summary>
        public enum Frequency
            {
                
                NOTHING = 0,
                
                ONE_TIME_IN_A_WEEK = 1,
                
                TWO_TIME_IN_A_WEEK = 2,
                
                OFTEN = 3,
                
                ALWAYS = 4,
                
                UNKNOWN = 5,
            }
        
            /// <summary>
            /// One clan member: field 1 PlayerId, 2 Name, 3 Level, 4 position, 5 BattlePoint and 6
            /// LastCharacterId. Serialize writes all six fields on every call.
            /// </summary>
            [global::System.Serializable]
            public class Member
            {
                    
            /// <summary>
            /// Wire values of Member field 4; LEADER is the zero value and therefore the default of
            /// a new Member.
            /// </summary>
            public enum Position
                {
                    
                    LEADER = 0,
                    
                    SUB_LEADER = 1,
                    
                    NORMAL = 2,
                }
            
                /// <summary>
                /// All numeric properties start at zero and Name at null; Name must be set before
                /// Serialize, which throws without it.
                /// </summary>
                public Member() {}

                /// <summary>
                /// Reads Member fields until the stream ends, so the stream must contain one Member
                /// and nothing after it.
                /// </summary>
                public static Member Deserialize(global::System.IO.Stream stream)
                {
                    var instance = new Member();
                    Deserialize(stream, instance);
                    return instance;
                }

                /// <summary>
                /// The form the Clan decoders call for each field-6 entry: a varint length, then
                /// the Member body.
                /// </summary>
                public static Member DeserializeLengthDelimited(global::System.IO.Stream stream)
                {
                    var instance = new Member();
                    DeserializeLengthDelimited(stream, instance);
                    return instance;
                }

                public static Member DeserializeLength(global::System.IO.Stream stream, int length)
                {
                    var instance = new Member();
                    DeserializeLength(stream, length, instance);
                    return instance;
                }
                public static Member Deserialize(byte[] buffer)
                {
                    var instance = new Member();
                    using (var ms = new global::System.IO.MemoryStream(buffer))
                        Deserialize(ms, instance);
                    return instance;
                }

                public static Member Deserialize(byte[] buffer, Member instance)
                {
                    using (var ms = new global::System.IO.MemoryStream(buffer))
                        Deserialize(ms, instance);
                    return instance;
                }

                /// <summary>
                /// Unlike the Clan decoders, nothing is reset before reading, so when reusing an
                /// instance any field absent from the data keeps its earlier value.
                /// </summary>
                public static Member Deserialize(global::System.IO.Stream stream, Member instance)
                {
                    while (true)
                    {
                        var keyByte = stream.ReadByte();
                        if (keyByte == -1)
                            break;
                        switch (keyByte)
                        {
                            case 8:
                                // ReadUInt64 returns a ulong and the cast reinterprets its bits,
                                // so a negative PlayerId written as a ten-byte varint decodes back
                                // to the same negative number.
                                instance.PlayerId = (System.Int64) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 18:
                                instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                continue;
                            case 24:
                                // The cast keeps only the low 32 bits: a varint value of
                                // 4294967297 becomes 1, and the ten-byte form of -1 becomes -1
                                // again.
                                instance.Level = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 32:
                                // Cast to Position without a range check, like the other enums in
                                // this file.
                                instance.position = (Position) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 40:
                                // Same 32-bit cast as Level; field 5 has key 40, (5 << 3) | 0.
                                instance.BattlePoint = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 48:
                                // Key 48 is field 6, varint; the same 32-bit cast applies.
                                instance.LastCharacterId = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            default:
                                // Also reached for key 10 (field 1 sent as length-delimited) and
                                // other wire-type mismatches; the value is skipped rather than
                                // decoded.
                                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                                uint field = key.Field;
                                if (field == 0)
                                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                    }

                    return instance;
                }

                /// <summary>
                /// Bounded by the varint prefix read below, so a Member ends exactly where its Clan
                /// said it would and the Clan decoder resumes at the next key.
                /// </summary>
                public static Member DeserializeLengthDelimited(global::System.IO.Stream stream, Member instance)
                {
                    // The prefix counts bytes after itself; adding the position once it has been
                    // read makes the limit an absolute stream position.
                    long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                    limit += stream.Position;
                    while (true)
                    {
                        if (stream.Position >= limit)
                        {
                            if (stream.Position == limit)
                                break;
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                        }
                        var keyByte = stream.ReadByte();
                        // A stream that ends before the limit means the prefix promised more bytes
                        // than exist, so this is an error and not a normal end.
                        if (keyByte == -1)
                            throw new global::System.IO.EndOfStreamException();
                        switch (keyByte)
                        {
                            case 8:
                                instance.PlayerId = (System.Int64) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 18:
                                instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                continue;
                            case 24:
                                instance.Level = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 32:
                                instance.position = (Position) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 40:
                                instance.BattlePoint = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 48:
                                instance.LastCharacterId = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            default:
                                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                                uint field = key.Field;
                                if (field == 0)
                                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                    }

                    return instance;
                }

                /// <summary>
                /// Caller-supplied byte count with no prefix; the stream must support Position, as
                /// in the other bounded decoders.
                /// </summary>
                public static Member DeserializeLength(global::System.IO.Stream stream, int length, Member instance)
                {
                    long limit = stream.Position + length;
                    while (true)
                    {
                        if (stream.Position >= limit)
                        {
                            if (stream.Position == limit)
                                break;
                            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                        }
                        var keyByte = stream.ReadByte();
                        if (keyByte == -1)
                            throw new global::System.IO.EndOfStreamException();
                        switch (keyByte)
                        {
                            case 8:
                                instance.PlayerId = (System.Int64) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 18:
                                instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                continue;
                            case 24:
                                instance.Level = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 32:
                                instance.position = (Position) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 40:
                                instance.BattlePoint = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            case 48:
                                instance.LastCharacterId = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                continue;
                            default:
                                var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                                uint field = key.Field;
                                if (field == 0)
                                    throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                    }

                    return instance;
                }

                /// <summary>
                /// Every field is written, including zeros, in field order 1 to 6. The output
                /// carries no length prefix; callers that need framing, such as Clan.Serialize, add
                /// it.
                /// </summary>
                public static void Serialize(global::System.IO.Stream stream, Member instance)
                {
                    var msBuffer = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop ();
                    stream.WriteByte(8);
                    // A negative PlayerId becomes a large ulong and therefore the longest,
                    // ten-byte varint.
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.PlayerId);
                
                    // Name is the one required field; the check runs after field 1 has been
                    // written, so a failing call leaves those bytes on the stream.
                    if (instance.Name == null)
                        throw new global::System.ArgumentNullException("Name", "Required by proto specification.");
                    stream.WriteByte(18);
                    // Length-prefixed UTF-8, the layout ReadString reads back in the decoders.
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));

                    stream.WriteByte(24);
                    // Casting a negative Int32 to ulong sign-extends it, so Level = -1 becomes
                    // 0xFFFFFFFFFFFFFFFF and takes ten varint bytes; the decoder's 32-bit cast
                    // turns it back into -1.
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.Level);
                    stream.WriteByte(32);
                    // The enum is written as its number, so an unnamed value read earlier is
                    // written back unchanged.
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.position);
                    stream.WriteByte(40);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.BattlePoint);
                    stream.WriteByte(48);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.LastCharacterId);

                    global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msBuffer);
                }

                /// <summary>
                /// Fresh stream per call, returning a copy of the Member bytes without a length
                /// prefix.
                /// </summary>
                public static byte[] SerializeToBytes(Member instance)
                {
                    using (var ms = new global::System.IO.MemoryStream())
                    {
                        Serialize(ms, instance);
                        return ms.ToArray();
                    }
                }


                /// <summary>
                /// Writes the varint length and then the body, the layout
                /// Member.DeserializeLengthDelimited expects.
                /// </summary>
                public static void SerializeLengthDelimited(global::System.IO.Stream stream, Member instance)
                {
                    var data = SerializeToBytes(instance);

                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);

                    stream.Write(data, 0, data.Length);
                }

            
                /// <summary>
                /// Field 1; the full Int64 range round-trips through the ulong cast on both sides.
                /// </summary>
                public System.Int64 PlayerId{ get; set; }
                /// <summary>
                /// Field 2; must be non-null when serialising.
                /// </summary>
                public string Name{ get; set; }
                public System.Int32 Level{ get; set; }
                /// <summary>
                /// Field 4; LEADER by default because it is the enum's zero value.
                /// </summary>
                public Position position{ get; set; }
            
                /// <summary>
                /// Field 5; negative values take ten bytes on the wire, as with Level.
                /// </summary>
                public System.Int32 BattlePoint{ get; set; }
                /// <summary>
                /// Field 6, encoded like the other Int32 fields.
                /// </summary>
                public System.Int32 LastCharacterId{ get; set; }
                
            }


            /// <summary>
            /// place, requirement and frequency start at zero and Members at null; the decoders set
            /// the enums to their presets and create the list if needed.
            /// </summary>
            public Clan() {}

            /// <summary>
            /// Unbounded read of one Clan to end of stream; nested Members are still read with
            /// their own length prefixes.
            /// </summary>
            public static Clan Deserialize(global::System.IO.Stream stream)
            {
                var instance = new Clan();
                Deserialize(stream, instance);
                return instance;
            }

            public static Clan DeserializeLengthDelimited(global::System.IO.Stream stream)
            {
                var instance = new Clan();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            public static Clan DeserializeLength(global::System.IO.Stream stream, int length)
            {
                var instance = new Clan();
                DeserializeLength(stream, length, instance);
                return instance;
            }
            public static Clan Deserialize(byte[] buffer)
            {
                var instance = new Clan();
                using (var ms = new global::System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            public static Clan Deserialize(byte[] buffer, Clan instance)
            {
                using (var ms = new global::System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Each Clan decoder first resets the three enum fields, so values left from an earlier
            /// decode into the same instance do not survive; Name, Motto, ClanPoint and the emblem
            /// paths are not reset.
            /// </summary>
            public static Clan Deserialize(global::System.IO.Stream stream, Clan instance)
            {
                // HOKKAIDO is 1, so a Clan whose data lacks field 3 decodes with place 1 even
                // though the enum's default is 0.
                instance.place = Clan.Place.HOKKAIDO;
                instance.requirement = Clan.Requirement.FREE;
                instance.frequency = Clan.Frequency.NOTHING;
                // Created only if null, so decoding into a reused Clan appends Members to those
                // already present.
                if (instance.Members == null)
                    instance.Members = new global::System.Collections.Generic.List<PBClanRankingRecResp.Clan.Member>();
                while (true)
                {
                    var keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;
                    switch (keyByte)
                    {
                        // 10 is field 1 with wire type 2: (1 << 3) | 2. In Member the same field
                        // number uses key 8 because its field 1 is a varint.
                        case 10:
                            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 18:
                            instance.Motto = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            // Enum fields 3 to 5 use keys 24, 32 and 40, each a varint cast to its
                            // enum without a range check.
                            instance.place = (Place) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.requirement = (Requirement) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.frequency = (Frequency) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        // 50 is field 6 with wire type 2, one framed Member per occurrence,
                        // appended in stream order.
                        case 50:
                            instance.Members.Add(PBClanRankingRecResp.Clan.Member.DeserializeLengthDelimited(stream));
                            continue;
                        // 56 is field 7, varint, truncated to 32 bits by the cast.
                        case 56:
                            instance.ClanPoint = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        // 66 is field 8, wire type 2, a UTF-8 string; 74 below is field 9 in the
                        // same form.
                        case 66:
                            instance.BgEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 74:
                            instance.MainEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            // Any other key, including byte 8 for field 1 sent as a varint, goes
                            // through ReadKey and SkipKey instead of being decoded.
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                return instance;
            }

            /// <summary>
            /// The form PBClanRankingRecResp's decoders call for each field-2 entry; it resets the
            /// enums and bounds reading by the varint prefix.
            /// </summary>
            public static Clan DeserializeLengthDelimited(global::System.IO.Stream stream, Clan instance)
            {
                instance.place = Clan.Place.HOKKAIDO;
                instance.requirement = Clan.Requirement.FREE;
                instance.frequency = Clan.Frequency.NOTHING;
                if (instance.Members == null)
                    instance.Members = new global::System.Collections.Generic.List<PBClanRankingRecResp.Clan.Member>();
                // Example: a prefix of 40 read at position 100 leaves the stream at 101, giving a
                // limit of 141.
                long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                limit += stream.Position;
                while (true)
                {
                    // A Member read inside this loop consumes its own prefixed length, so on
                    // return the position is either at the next key or exactly on the limit.
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                    }
                    var keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();
                    switch (keyByte)
                    {
                        case 10:
                            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 18:
                            instance.Motto = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.place = (Place) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.requirement = (Requirement) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.frequency = (Frequency) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 50:
                            instance.Members.Add(PBClanRankingRecResp.Clan.Member.DeserializeLengthDelimited(stream));
                            continue;
                        case 56:
                            instance.ClanPoint = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 66:
                            instance.BgEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 74:
                            instance.MainEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                return instance;
            }

            /// <summary>
            /// Caller-supplied length with the same enum reset and Members handling as the other
            /// two decoders.
            /// </summary>
            public static Clan DeserializeLength(global::System.IO.Stream stream, int length, Clan instance)
            {
                instance.place = Clan.Place.HOKKAIDO;
                instance.requirement = Clan.Requirement.FREE;
                instance.frequency = Clan.Frequency.NOTHING;
                if (instance.Members == null)
                    instance.Members = new global::System.Collections.Generic.List<PBClanRankingRecResp.Clan.Member>();
                // The limit is fixed before reading begins; every nested Member must end at or
                // before it.
                long limit = stream.Position + length;
                while (true)
                {
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                    }
                    var keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();
                    switch (keyByte)
                    {
                        case 10:
                            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 18:
                            instance.Motto = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 24:
                            instance.place = (Place) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 32:
                            instance.requirement = (Requirement) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 40:
                            instance.frequency = (Frequency) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 50:
                            instance.Members.Add(PBClanRankingRecResp.Clan.Member.DeserializeLengthDelimited(stream));
                            continue;
                        case 56:
                            instance.ClanPoint = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 66:
                            instance.BgEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        case 74:
                            instance.MainEmblemPath = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                return instance;
            }

            /// <summary>
            /// Name, Motto and the two emblem paths are optional here and omitted when null, unlike
            /// Member.Name. The three enums and ClanPoint are always written, even when zero.
            /// </summary>
            public static void Serialize(global::System.IO.Stream stream, Clan instance)
            {
                // This buffer stages each Member so its length can precede it; it is held until
                // the method ends and then pushed back.
                var msBuffer = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop ();
                if (instance.Name != null)
                {
                    stream.WriteByte(10);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
                }
                if (instance.Motto != null)
                {
                    stream.WriteByte(18);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Motto));
                }

                stream.WriteByte(24);
                // Always written, so a Clan built with new and never decoded sends place 0, a
                // number with no Place member.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.place);

                stream.WriteByte(32);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.requirement);

                stream.WriteByte(40);
                // frequency, like place and requirement, goes out as its numeric value even when
                // it is NOT written by the caller and holds the zero default.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.frequency);
                // A null or empty Members list writes nothing, and decoding then yields an empty
                // list.
                if (instance.Members != null)
                {
                    foreach (var element in instance.Members)
                    {
                        stream.WriteByte(50);
                                // Cleared per Member so the measured length covers only the
                                // current entry.
                                msBuffer.SetLength(0);
                            PBClanRankingRecResp.Clan.Member.Serialize(msBuffer, element);
                            // Taken after Member.Serialize has finished, which is the only point
                            // where the body's size is known.
                            uint field_size = (uint)msBuffer.Length;
                            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, field_size);
                            // Copies only field_size bytes, because GetBuffer's array may be
                            // larger than the data written.
                            stream.Write(msBuffer.GetBuffer(), 0, (int)field_size);
                    }
                }
                // Key 56 for field 7, written even when ClanPoint is zero; a negative value takes
                // ten varint bytes.
                stream.WriteByte(56);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.ClanPoint);
                // Emblem paths follow ClanPoint as fields 8 and 9; null omits each, while an empty
                // string is written with a zero length.
                if (instance.BgEmblemPath != null)
                {
                    stream.WriteByte(66);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.BgEmblemPath));
                }
                if (instance.MainEmblemPath != null)
                {
                    stream.WriteByte(74);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.MainEmblemPath));
                }

                global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msBuffer);
            }

            /// <summary>
            /// Fresh stream per call, returning a copy of the Clan bytes without a length prefix.
            /// </summary>
            public static byte[] SerializeToBytes(Clan instance)
            {
                using (var ms = new global::System.IO.MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }


            /// <summary>
            /// Body first, then varint length and body, the layout Clan.DeserializeLengthDelimited
            /// reads.
            /// </summary>
            public static void SerializeLengthDelimited(global::System.IO.Stream stream, Clan instance)
            {
                var data = SerializeToBytes(instance);

                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);

                stream.Write(data, 0, data.Length);
            }

        
            /// <summary>
            /// Field 1; optional when encoding, so it is null after decoding if absent.
            /// </summary>
            public string Name{ get; set; }
            public string Motto{ get; set; }
            /// <summary>
            /// Field 3; preset to HOKKAIDO by the decoders and 0 on a fresh instance.
            /// </summary>
            public Place place{ get; set; }
        
            public Requirement requirement{ get; set; }
        
            public Frequency frequency{ get; set; }
        
            /// <summary>
            /// Field 6; one framed Member per element when encoding.
            /// </summary>
            public System.Collections.Generic.List<PBClanRankingRecResp.Clan.Member> Members{ get; set; }
            /// <summary>
            /// Field 7; decoded through a 32-bit cast of the varint.
            /// </summary>
            public System.Int32 ClanPoint{ get; set; }
            /// <summary>
            /// Field 8, a path string; null omits the field when encoding.
            /// </summary>
            public string BgEmblemPath{ get; set; }
            public string MainEmblemPath{ get; set; }
            
        }


        /// <summary>
        /// One banner entry with two fields: RankingId as field 1, a varint, and ImagePass as field
        /// 2, a length-prefixed string. It is framed inside the parent message the same way as
        /// Clan.
        /// </summary>
        [global::System.Serializable]
        public class BannerData
        {
            /// <summary>
            /// RankingId starts at 0 and ImagePass at null.
            /// </summary>
            public BannerData() {}

            public static BannerData Deserialize(global::System.IO.Stream stream)
            {
                var instance = new BannerData();
                Deserialize(stream, instance);
                return instance;
            }

            public static BannerData DeserializeLengthDelimited(global::System.IO.Stream stream)
            {
                var instance = new BannerData();
                DeserializeLengthDelimited(stream, instance);
                return instance;
            }

            public static BannerData DeserializeLength(global::System.IO.Stream stream, int length)
            {
                var instance = new BannerData();
                DeserializeLength(stream, length, instance);
                return instance;
            }
            public static BannerData Deserialize(byte[] buffer)
            {
                var instance = new BannerData();
                using (var ms = new global::System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            public static BannerData Deserialize(byte[] buffer, BannerData instance)
            {
                using (var ms = new global::System.IO.MemoryStream(buffer))
                    Deserialize(ms, instance);
                return instance;
            }

            /// <summary>
            /// Reads BannerData fields until the stream ends; neither property is reset first, so a
            /// reused instance keeps values the data does not overwrite.
            /// </summary>
            public static BannerData Deserialize(global::System.IO.Stream stream, BannerData instance)
            {
                while (true)
                {
                    var keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        break;
                    switch (keyByte)
                    {
                        // 8 is field 1 with wire type 0; the cast keeps only the low 32 bits of
                        // the varint.
                        case 8:
                            instance.RankingId = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        // 18 is field 2 with wire type 2, read as UTF-8; a later occurrence
                        // replaces an earlier one.
                        case 18:
                            instance.ImagePass = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            // Other fields and wire-type mismatches are skipped by wire type, so
                            // extra data around the two known fields does not stop decoding.
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                return instance;
            }

            /// <summary>
            /// The form the parent decoders call for each field-3 entry; the varint prefix bounds
            /// the read.
            /// </summary>
            public static BannerData DeserializeLengthDelimited(global::System.IO.Stream stream, BannerData instance)
            {
                // Adding the position after the prefix makes the limit absolute: prefix 5 read at
                // position 20 leaves the stream at 21 and sets the limit to 26.
                long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                limit += stream.Position;
                while (true)
                {
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                    }
                    var keyByte = stream.ReadByte();
                    // End of stream before the limit is an error here, since the prefix promised
                    // more bytes.
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();
                    switch (keyByte)
                    {
                        case 8:
                            instance.RankingId = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.ImagePass = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                return instance;
            }

            /// <summary>
            /// Caller-supplied length with no prefix; the stream must support Position.
            /// </summary>
            public static BannerData DeserializeLength(global::System.IO.Stream stream, int length, BannerData instance)
            {
                long limit = stream.Position + length;
                while (true)
                {
                    if (stream.Position >= limit)
                    {
                        if (stream.Position == limit)
                            break;
                        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                    }
                    var keyByte = stream.ReadByte();
                    if (keyByte == -1)
                        throw new global::System.IO.EndOfStreamException();
                    switch (keyByte)
                    {
                        case 8:
                            instance.RankingId = (System.Int32) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                            continue;
                        case 18:
                            instance.ImagePass = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                            continue;
                        default:
                            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            uint field = key.Field;
                            if (field == 0)
                                throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                    }
                }

                return instance;
            }

            /// <summary>
            /// RankingId is always written, even when zero, while ImagePass is written only when
            /// not null; no length prefix is added here.
            /// </summary>
            public static void Serialize(global::System.IO.Stream stream, BannerData instance)
            {
                var msBuffer = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop ();
                stream.WriteByte(8);
                // A negative RankingId is sign-extended by the ulong cast and takes ten varint
                // bytes; the decoder's 32-bit cast restores the value.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.RankingId);
                // A null ImagePass is left out, so decoding gives null back; an empty string comes
                // back as an empty string.
                if (instance.ImagePass != null)
                {
                    stream.WriteByte(18);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.ImagePass));
                }

                global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msBuffer);
            }

            /// <summary>
            /// Fresh stream per call, returning a copy of the bytes written.
            /// </summary>
            public static byte[] SerializeToBytes(BannerData instance)
            {
                using (var ms = new global::System.IO.MemoryStream())
                {
                    Serialize(ms, instance);
                    return ms.ToArray();
                }
            }


            /// <summary>
            /// Writes the varint size and then the body, the layout
            /// BannerData.DeserializeLengthDelimited expects.
            /// </summary>
            public static void SerializeLengthDelimited(global::System.IO.Stream stream, BannerData instance)
            {
                var data = SerializeToBytes(instance);

                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);

                stream.Write(data, 0, data.Length);
            }

        
            /// <summary>
            /// Field 1, written on every Serialize call.
            /// </summary>
            public System.Int32 RankingId{ get; set; }
            /// <summary>
            /// Field 2; null omits the field when encoding.
            /// </summary>
            public string ImagePass{ get; set; }
            
        }

    }

}
