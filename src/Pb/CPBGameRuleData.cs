/*
 * Holds a flat record of integer and float game rule values and converts it to and from the
 * protocol buffer wire format by hand, using SilentOrbit's ProtocolParser. Data comes in from an
 * IGameRuleData through Set, or from bytes through one of the Deserialize overloads. It goes out
 * into a CGameRuleData through Get, or as bytes through Serialize and its wrappers. Integers
 * travel as varints and floats as four-byte fixed32 values. Fields 1 to 15 have one-byte keys
 * matched directly, while fields 16 to 26 have two-byte keys decoded through
 * ProtocolParser.ReadKey.
 */
namespace Pb
{
    using System;
    using SilentOrbit.ProtocolBuffers;


    /// <summary>
    /// Derives from PBBase; the Serializer and Deserializer overrides further down route to the
    /// static methods in the serializer region.
    /// </summary>
    [Serializable]
    public class CPBGameRuleData : PBBase
    {
        /// <summary>
        /// Starts with every property zeroed, so any field missing from a later Deserialize into
        /// this instance reads as zero.
        /// </summary>
        public CPBGameRuleData() { Clear(); }
        /// <summary>
        /// A null argument leaves the instance zeroed, through the Clear branch in Set.
        /// </summary>
        public CPBGameRuleData(IGameRuleData i_Data) { Set(i_Data); }

        #region Serializer/Deserializer
        /// <summary>
        /// Each of these overloads creates a fresh instance and forwards to the instance-taking
        /// method of the same name.
        /// </summary>
        public static CPBGameRuleData Deserialize(System.IO.Stream stream) { return Deserialize(stream, new CPBGameRuleData()); }
        public static CPBGameRuleData DeserializeLengthDelimited(System.IO.Stream stream) { return DeserializeLengthDelimited(stream, new CPBGameRuleData()); }
        public static CPBGameRuleData DeserializeLength(System.IO.Stream stream, int length) { return DeserializeLength(stream, length, new CPBGameRuleData()); }
        /// <summary>
        /// The byte-array overloads wrap the buffer in a MemoryStream that is disposed after
        /// decoding, and treat the whole buffer as one message with no length prefix.
        /// </summary>
        public static CPBGameRuleData Deserialize(byte[] buffer) { using (var ms = new System.IO.MemoryStream(buffer)) return Deserialize(ms, new CPBGameRuleData()); }
        public static CPBGameRuleData Deserialize(byte[] buffer, CPBGameRuleData instance) { using (var ms = new System.IO.MemoryStream(buffer)) return Deserialize(ms, instance); }

        /// <summary>
        /// Reads keys until the stream runs out, so the message must be the last thing in the
        /// stream. Unlike the two overloads below, it has no length bound, and it fills the given
        /// instance without clearing it first.
        /// </summary>
        public static CPBGameRuleData Deserialize(System.IO.Stream stream, CPBGameRuleData instance)
        {
            // The BinaryReader is used only for ReadSingle, which takes four little-endian bytes,
            // the fixed32 layout. It is never disposed, so the caller's stream stays open. Varints
            // are read by ProtocolParser directly from the same stream.
            var reader = new System.IO.BinaryReader(stream);
            while (true)
            {
                // A key for fields 1 to 15 fits in one byte as the field number shifted left three
                // bits plus the wire type. For example, 8 is field 1 with wire type 0 (varint),
                // and 37 is field 4 with wire type 5 (fixed32).
                int t = stream.ReadByte();
                switch (t)
                {
                    // This break leaves only the switch; the break after the switch then ends the
                    // loop, so running out of bytes is a normal finish here.
                    case -1:
                        break;
                    // Varints are read as 64 bits and cast to int, which keeps the low 32 bits. An
                    // int of -1, written by Serialize as the sign-extended 0xFFFFFFFFFFFFFFFF,
                    // therefore comes back as -1.
                    case 8: { instance.gameMode = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 16: { instance.multiPlayMode = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 24: { instance.maxScore = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 37: { instance.timeLimit = reader.ReadSingle(); continue; }
                    case 40: { instance.scoreDownHuman = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 48: { instance.scoreKillHuman = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 56: { instance.scoreDownBot = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 64: { instance.scoreKillBot = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 72: { instance.scoreKillFieldObject = (int)ProtocolParser.ReadUInt64(stream); continue; }

                    case 85: { instance.hqMaxHealth = reader.ReadSingle(); continue; }
                    case 88: { instance.scoreDamageHQ = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 96: { instance.enableFriendlyFire = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 109: { instance.downDuration = reader.ReadSingle(); continue; }

                    case 117: { instance.respawnWaitTime0 = reader.ReadSingle(); continue; }
                    case 125: { instance.respawnWaitTime1 = reader.ReadSingle(); continue; }
                    // Any other first byte starts a multi-byte key or an unexpected wire type.
                    // ReadKey completes the varint key from this byte so that its field and wire
                    // type can be checked.
                    default: { Key key = ProtocolParser.ReadKey((byte)t, stream);
                        switch (key.Field)
                        {
                            default:
                                // Field number 0 is never valid in protocol buffers, so seeing it
                                // means the stream is corrupt or misaligned.
                                if (key.Field == 0)
                                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                                // Unknown fields, and fields 1 to 15 that arrive with an
                                // unexpected wire type, are skipped according to their wire type
                                // so that later fields still decode.
                                ProtocolParser.SkipKey(stream, key);
                                continue;
                            // Fields 16 and up need two key bytes. For example, (16<<3)|5 = 133 is
                            // sent as the varint bytes 133 and 1.
                            case 16: if (key.WireType == Wire.Fixed32) { instance.respawnWaitTime2 = reader.ReadSingle(); continue; } continue;
                            case 17: if (key.WireType == Wire.Fixed32) { instance.respawnWaitTime3More = reader.ReadSingle(); continue; } continue;
                            case 18: if (key.WireType == Wire.Fixed32) { instance.respawnInvincibleTime = reader.ReadSingle(); continue; } continue;
                            case 19: if (key.WireType == Wire.Fixed32) { instance.batterySwitchingTime = reader.ReadSingle(); continue; } continue;
                            case 20: if (key.WireType == Wire.Fixed32) { instance.batteryConquestTime = reader.ReadSingle(); continue; } continue;
                            case 21: if (key.WireType == Wire.Fixed32) { instance.supplyBoxSupplyInterval = reader.ReadSingle(); continue; } continue;
                            case 22: if (key.WireType == Wire.Fixed32) { instance.supplyBoxSupplyRatio = reader.ReadSingle(); continue; } continue;
                            // Fields 23 to 26 are varints and are decoded like the one-byte
                            // integer fields above.
                            case 23: if (key.WireType == Wire.Varint) { instance.maxPlayerCountTeam0 = (int)ProtocolParser.ReadUInt64(stream); continue; } continue;
                            case 24: if (key.WireType == Wire.Varint) { instance.maxPlayerCountTeam1 = (int)ProtocolParser.ReadUInt64(stream); continue; } continue;
                            case 25: if (key.WireType == Wire.Varint) { instance.botPlayerReserveCountTeam0 = (int)ProtocolParser.ReadUInt64(stream); continue; } continue;
                            case 26: if (key.WireType == Wire.Varint) { instance.botPlayerReserveCountTeam1 = (int)ProtocolParser.ReadUInt64(stream); continue; } continue;
                        }
                    }
                }

                // Only the -1 case reaches this break, since every other path continues the loop.
                break;
            }

            return instance;
        }

        /// <summary>
        /// Reads a varint length prefix, then decodes fields until exactly that many bytes have
        /// been used; the stream must support Position.
        /// </summary>
        public static CPBGameRuleData DeserializeLengthDelimited(System.IO.Stream stream, CPBGameRuleData instance)
        {
            var reader = new System.IO.BinaryReader(stream);

            // limit becomes an absolute stream position. For example, a prefix of 40 read when the
            // stream then sits at position 2 gives a limit of 42.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Landing exactly on the limit ends the message. Going past it means a value
                // crossed the boundary, so the data is rejected.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    throw new ProtocolBufferException("Read past max limit");
                }

                int t = stream.ReadByte();
                switch (t)
                {
                    // Unlike Deserialize, running out of bytes before the limit is an error here,
                    // because the prefix promised more.
                    case -1:
                        throw new System.IO.EndOfStreamException();
                    // Field decoding is the same in all three readers, so keep the three copies in
                    // step whenever a field or its number changes.
                    case 8: { instance.gameMode = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 16: { instance.multiPlayMode = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 24: { instance.maxScore = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 37: { instance.timeLimit = reader.ReadSingle(); continue; }
                    case 40: { instance.scoreDownHuman = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 48: { instance.scoreKillHuman = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 56: { instance.scoreDownBot = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 64: { instance.scoreKillBot = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 72: { instance.scoreKillFieldObject = (int)ProtocolParser.ReadUInt64(stream); continue; }

                    case 85: { instance.hqMaxHealth = reader.ReadSingle(); continue; }
                    case 88: { instance.scoreDamageHQ = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 96: { instance.enableFriendlyFire = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 109: { instance.downDuration = reader.ReadSingle(); continue; }

                    case 117: { instance.respawnWaitTime0 = reader.ReadSingle(); continue; }
                    case 125: { instance.respawnWaitTime1 = reader.ReadSingle(); continue; }
                    default: { Key key = ProtocolParser.ReadKey((byte)t, stream);
                        switch (key.Field)
                        {
                            default:
                                if (key.Field == 0)
                                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                                ProtocolParser.SkipKey(stream, key);
                                continue;
                            // Two-byte keys for fields 16 to 26 are handled the same way as in
                            // Deserialize.
                            case 16: if (key.WireType == Wire.Fixed32) { instance.respawnWaitTime2 = reader.ReadSingle(); continue; } continue;
                            case 17: if (key.WireType == Wire.Fixed32) { instance.respawnWaitTime3More = reader.ReadSingle(); continue; } continue;
                            case 18: if (key.WireType == Wire.Fixed32) { instance.respawnInvincibleTime = reader.ReadSingle(); continue; } continue;
                            case 19: if (key.WireType == Wire.Fixed32) { instance.batterySwitchingTime = reader.ReadSingle(); continue; } continue;
                            case 20: if (key.WireType == Wire.Fixed32) { instance.batteryConquestTime = reader.ReadSingle(); continue; } continue;
                            case 21: if (key.WireType == Wire.Fixed32) { instance.supplyBoxSupplyInterval = reader.ReadSingle(); continue; } continue;
                            case 22: if (key.WireType == Wire.Fixed32) { instance.supplyBoxSupplyRatio = reader.ReadSingle(); continue; } continue;
                            case 23: if (key.WireType == Wire.Varint) { instance.maxPlayerCountTeam0 = (int)ProtocolParser.ReadUInt64(stream); continue; } continue;
                            case 24: if (key.WireType == Wire.Varint) { instance.maxPlayerCountTeam1 = (int)ProtocolParser.ReadUInt64(stream); continue; } continue;
                            case 25: if (key.WireType == Wire.Varint) { instance.botPlayerReserveCountTeam0 = (int)ProtocolParser.ReadUInt64(stream); continue; } continue;
                            case 26: if (key.WireType == Wire.Varint) { instance.botPlayerReserveCountTeam1 = (int)ProtocolParser.ReadUInt64(stream); continue; } continue;
                        }
                    }
                }
            }

            // Only the break at an exact limit gets here; every other way out of the loop throws.
            return instance;
        }

        /// <summary>
        /// Runs the same bounded loop as DeserializeLengthDelimited, but the caller gives the byte
        /// count instead of it being read from the stream.
        /// </summary>
        public static CPBGameRuleData DeserializeLength(System.IO.Stream stream, int length, CPBGameRuleData instance)
        {
            var reader = new System.IO.BinaryReader(stream);

            // For example, position 10 and length 5 give a limit of 15, and the method returns
            // once Position reaches 15.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    throw new ProtocolBufferException("Read past max limit");
                }

                int t = stream.ReadByte();
                switch (t)
                {
                    // Running out of bytes before the limit is an error here as well.
                    case -1:
                        throw new System.IO.EndOfStreamException();
                    case 8: { instance.gameMode = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 16: { instance.multiPlayMode = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 24: { instance.maxScore = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 37: { instance.timeLimit = reader.ReadSingle(); continue; }
                    case 40: { instance.scoreDownHuman = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 48: { instance.scoreKillHuman = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 56: { instance.scoreDownBot = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 64: { instance.scoreKillBot = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 72: { instance.scoreKillFieldObject = (int)ProtocolParser.ReadUInt64(stream); continue; }

                    case 85: { instance.hqMaxHealth = reader.ReadSingle(); continue; }
                    case 88: { instance.scoreDamageHQ = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 96: { instance.enableFriendlyFire = (int)ProtocolParser.ReadUInt64(stream); continue; }
                    case 109: { instance.downDuration = reader.ReadSingle(); continue; }

                    case 117: { instance.respawnWaitTime0 = reader.ReadSingle(); continue; }
                    case 125: { instance.respawnWaitTime1 = reader.ReadSingle(); continue; }
                    default: { Key key = ProtocolParser.ReadKey((byte)t, stream);
                        switch (key.Field)
                        {
                            default:
                                if (key.Field == 0)
                                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

                                ProtocolParser.SkipKey(stream, key);
                                continue;
                            case 16: if (key.WireType == Wire.Fixed32) { instance.respawnWaitTime2 = reader.ReadSingle(); continue; } continue;
                            case 17: if (key.WireType == Wire.Fixed32) { instance.respawnWaitTime3More = reader.ReadSingle(); continue; } continue;
                            case 18: if (key.WireType == Wire.Fixed32) { instance.respawnInvincibleTime = reader.ReadSingle(); continue; } continue;
                            case 19: if (key.WireType == Wire.Fixed32) { instance.batterySwitchingTime = reader.ReadSingle(); continue; } continue;
                            case 20: if (key.WireType == Wire.Fixed32) { instance.batteryConquestTime = reader.ReadSingle(); continue; } continue;
                            case 21: if (key.WireType == Wire.Fixed32) { instance.supplyBoxSupplyInterval = reader.ReadSingle(); continue; } continue;
                            case 22: if (key.WireType == Wire.Fixed32) { instance.supplyBoxSupplyRatio = reader.ReadSingle(); continue; } continue;
                            case 23: if (key.WireType == Wire.Varint) { instance.maxPlayerCountTeam0 = (int)ProtocolParser.ReadUInt64(stream); continue; } continue;
                            case 24: if (key.WireType == Wire.Varint) { instance.maxPlayerCountTeam1 = (int)ProtocolParser.ReadUInt64(stream); continue; } continue;
                            case 25: if (key.WireType == Wire.Varint) { instance.botPlayerReserveCountTeam0 = (int)ProtocolParser.ReadUInt64(stream); continue; } continue;
                            case 26: if (key.WireType == Wire.Varint) { instance.botPlayerReserveCountTeam1 = (int)ProtocolParser.ReadUInt64(stream); continue; } continue;
                        }
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// Writes every wire field every time, zero values included, in ascending field order. The
        /// output has no length prefix, so SerializeLengthDelimited or the caller must frame it.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, CPBGameRuleData instance)
        {
            // reader is a BinaryWriter on the same stream; its Write(float) emits four
            // little-endian bytes, the fixed32 layout that ReadSingle in the readers expects.
            var reader = new System.IO.BinaryWriter(stream);
            var tmpStream = ProtocolParser.Stack.Pop();
            // Key 8 is field 1 as a varint, so a gameMode of 3 produces the bytes 8 and 3.
            stream.WriteByte(8);
            // Casting a negative int to ulong sign-extends it into a ten-byte varint, and the
            // readers' cast back to int restores it.
            ProtocolParser.WriteUInt64(stream, (ulong)instance.gameMode);
            stream.WriteByte(16);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.multiPlayMode);
            stream.WriteByte(24);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.maxScore);
            // Key 37 is field 4 with wire type 5, and the float follows as four raw bytes with no
            // length.
            stream.WriteByte(37);
            reader.Write(instance.timeLimit);
            stream.WriteByte(40);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.scoreDownHuman);
            stream.WriteByte(48);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.scoreKillHuman);
            stream.WriteByte(56);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.scoreDownBot);
            stream.WriteByte(64);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.scoreKillBot);
            stream.WriteByte(72);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.scoreKillFieldObject);
            stream.WriteByte(85);
            reader.Write(instance.hqMaxHealth);
            stream.WriteByte(88);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.scoreDamageHQ);
            stream.WriteByte(96);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.enableFriendlyFire);
            stream.WriteByte(109);
            reader.Write(instance.downDuration);
            stream.WriteByte(117);
            reader.Write(instance.respawnWaitTime0);
            stream.WriteByte(125);
            reader.Write(instance.respawnWaitTime1);
            // From field 16 on, keys exceed 127 and take two varint bytes. The pair 133, 1 encodes
            // (16<<3)|5 = 133, and each later float key raises the first byte by 8.
            stream.WriteByte(133); stream.WriteByte(1);
            reader.Write(instance.respawnWaitTime2);
            stream.WriteByte(141); stream.WriteByte(1);
            reader.Write(instance.respawnWaitTime3More);
            stream.WriteByte(149); stream.WriteByte(1);
            reader.Write(instance.respawnInvincibleTime);
            stream.WriteByte(157); stream.WriteByte(1);
            reader.Write(instance.batterySwitchingTime);
            stream.WriteByte(165); stream.WriteByte(1);
            reader.Write(instance.batteryConquestTime);
            stream.WriteByte(173); stream.WriteByte(1);
            reader.Write(instance.supplyBoxSupplyInterval);
            stream.WriteByte(181); stream.WriteByte(1);
            reader.Write(instance.supplyBoxSupplyRatio);
            // Fields 23 to 26 go back to wire type 0: the pair 184, 1 encodes (23<<3)|0 = 184,
            // followed by a varint value.
            stream.WriteByte(184); stream.WriteByte(1);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.maxPlayerCountTeam0);
            stream.WriteByte(192); stream.WriteByte(1);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.maxPlayerCountTeam1);
            stream.WriteByte(200); stream.WriteByte(1);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.botPlayerReserveCountTeam0);
            stream.WriteByte(208); stream.WriteByte(1);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.botPlayerReserveCountTeam1);
            ProtocolParser.Stack.Push(tmpStream);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and returns its contents, without a length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(CPBGameRuleData instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes the byte count as a varint and then the bytes, which is the framing
        /// DeserializeLengthDelimited reads back. The message is built in full first because its
        /// length has to come before it.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, CPBGameRuleData instance)
        {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }
        #endregion
        
        #region Data
        /// <summary>
        /// Wire field numbers follow the order Serialize uses: gameMode is 1, up to
        /// respawnWaitTime1 at 15, then respawnWaitTime2 at 16, up to botPlayerReserveCountTeam1 at
        /// 26. Renumbering means editing the key bytes in Serialize and the cases in all three
        /// readers.
        /// </summary>
        public int gameMode { get;  set; }
        public int multiPlayMode { get;  set; }
        public int maxScore { get;  set; }
        /// <summary>
        /// Float properties travel as fixed32 values and int properties as varints.
        /// </summary>
        public float timeLimit { get;  set; }
        public int scoreDownHuman { get;  set; }
        public int scoreKillHuman { get;  set; }
        public int scoreDieHuman { get; set; }
        public int scoreDownBot { get;  set; }
        public int scoreKillBot { get;  set; }
        public int scoreKillFieldObject { get;  set; }
        public float hqMaxHealth { get;  set; }
        public int scoreDamageHQ { get;  set; }
        /// <summary>
        /// Kept as an int; Set stores 1 or 0 from a bool so that it can travel as a varint.
        /// </summary>
        public int enableFriendlyFire { get;  set; }
        public float downDuration { get;  set; }
        public float respawnWaitTime0 { get;  set; }
        public float respawnWaitTime1 { get;  set; }
        public float respawnWaitTime2 { get;  set; }
        public float respawnWaitTime3More { get;  set; }
        public float respawnInvincibleTime { get;  set; }
        public float batterySwitchingTime { get;  set; }
        public float batteryConquestTime { get;  set; }
        public float supplyBoxSupplyInterval { get;  set; }
        public float supplyBoxSupplyRatio { get;  set; }
        public int maxPlayerCountTeam0 { get;  set; }
        public int maxPlayerCountTeam1 { get;  set; }
        public int botPlayerReserveCountTeam0 { get;  set; }
        public int botPlayerReserveCountTeam1 { get; set; }

        /// <summary>
        /// Returns the same bytes as SerializeToBytes; MemoryStream.ToArray still returns the data
        /// after Close.
        /// </summary>
        public override byte[] Serializer()
        {
            using(var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decodes into this instance and returns it. Properties that are absent from the buffer
        /// keep their current values instead of resetting.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return Deserialize(i_Buffer, this);
        }
        #endregion

        /// <summary>
        /// Zeroes every property, giving the state that the parameterless constructor and Set(null)
        /// produce.
        /// </summary>
        public void Clear()
        {
            gameMode = 0;
            multiPlayMode = 0;
            maxScore = 0;
            timeLimit = 0.0f;
            scoreDownHuman = 0;
            scoreKillHuman = 0;
            scoreDieHuman = 0;
            scoreDownBot = 0;
            scoreKillBot = 0;
            scoreKillFieldObject = 0;
            hqMaxHealth = 0.0f;
            scoreDamageHQ = 0;
            enableFriendlyFire = 0;
            downDuration = 0.0f;
            respawnWaitTime0 = 0.0f;
            respawnWaitTime1 = 0.0f;
            respawnWaitTime2 = 0.0f;
            respawnWaitTime3More = 0.0f;
            respawnInvincibleTime = 0.0f;
            batterySwitchingTime = 0.0f;
            batteryConquestTime = 0.0f;
            supplyBoxSupplyInterval = 0.0f;
            supplyBoxSupplyRatio = 0.0f;
            maxPlayerCountTeam0 = 0;
            maxPlayerCountTeam1 = 0;
            botPlayerReserveCountTeam0 = 0;
            botPlayerReserveCountTeam1 = 0;
        }

        /// <summary>
        /// A null source clears the instance instead of throwing.
        /// </summary>
        public void Set(IGameRuleData i_Data)
        {
            if (i_Data != null)
            {
                // GameMode and MultiPlayMode are cast to int for the wire, and Get casts them back
                // to EGameMode and EMultiPlayMode.
                gameMode = (int)i_Data.GameMode;
                multiPlayMode = (int)i_Data.MultiPlayMode;
                maxScore = i_Data.MaxScore;
                timeLimit = i_Data.TimeLimit;
                scoreDownHuman = i_Data.ScoreDownHuman;
                scoreKillHuman = i_Data.ScoreKillHuman;
                scoreDieHuman = i_Data.ScoreDieHuman;
                scoreDownBot = i_Data.ScoreDownBot;
                scoreKillBot = i_Data.ScoreKillBot;
                scoreKillFieldObject = i_Data.ScoreKillFieldObject;
                hqMaxHealth = i_Data.HQMaxHealth;
                scoreDamageHQ = i_Data.ScoreDamageHQ;
                // The bool flag becomes 1 or 0.
                enableFriendlyFire = i_Data.EnableFriendlyFire ? 1 : 0;
                downDuration = i_Data.DownDuration;
                respawnWaitTime0 = i_Data.RespawnWaitTime0;
                respawnWaitTime1 = i_Data.RespawnWaitTime1;
                respawnWaitTime2 = i_Data.RespawnWaitTime2;
                respawnWaitTime3More = i_Data.RespawnWaitTime3More;
                respawnInvincibleTime = i_Data.RespawnInvincibleTime;
                batterySwitchingTime = i_Data.BatterySwitchingTime;
                batteryConquestTime = i_Data.BatteryConquestTime;
                supplyBoxSupplyInterval = i_Data.SupplyBoxSupplyInterval;
                supplyBoxSupplyRatio = i_Data.SupplyBoxSupplyRatio;
                // The team-indexed getters are flattened into one property per team, for team
                // indexes 0 and 1 only.
                maxPlayerCountTeam0 = i_Data.GetMaxPlayerCount(0);
                maxPlayerCountTeam1 = i_Data.GetMaxPlayerCount(1);
                botPlayerReserveCountTeam0 = i_Data.GetBotPlayerReserveCount(0);
                botPlayerReserveCountTeam1 = i_Data.GetBotPlayerReserveCount(1);
            }
            else
            {
                Clear();
            }
        }

        /// <summary>
        /// Copies every property into an existing CGameRuleData, so o_Data must not be null. The
        /// enum casts do no range checks, so any int that arrived on the wire becomes an enum value
        /// as it is.
        /// </summary>
        public void Get(CGameRuleData o_Data)
        {
            o_Data.eGameMode = (EGameMode)gameMode;
            o_Data.eMultiPlayMode = (EMultiPlayMode)multiPlayMode;
            o_Data.maxScore = maxScore;
            o_Data.timeLimit = timeLimit;
            o_Data.scoreDownHuman = scoreDownHuman;
            o_Data.scoreKillHuman = scoreKillHuman;
            o_Data.scoreDieHuman = scoreDieHuman;
            o_Data.scoreDownBot = scoreDownBot;
            o_Data.scoreKillBot = scoreKillBot;
            o_Data.scoreKillFieldObject = scoreKillFieldObject;
            o_Data.hqMaxHealth = hqMaxHealth;
            o_Data.scoreDamageHQ = scoreDamageHQ;
            o_Data.enableFriendlyFire = enableFriendlyFire;
            o_Data.downDuration = downDuration;
            o_Data.respawnWaitTime0 = respawnWaitTime0;
            o_Data.respawnWaitTime1 = respawnWaitTime1;
            o_Data.respawnWaitTime2 = respawnWaitTime2;
            o_Data.respawnWaitTime3More = respawnWaitTime3More;
            o_Data.respawnInvincibleTime = respawnInvincibleTime;
            o_Data.batterySwitchingTime = batterySwitchingTime;
            o_Data.batteryConquestTime = batteryConquestTime;
            o_Data.supplyBoxSupplyInterval = supplyBoxSupplyInterval;
            o_Data.supplyBoxSupplyRatio = supplyBoxSupplyRatio;
            o_Data.maxPlayerCountTeam0 = maxPlayerCountTeam0;
            o_Data.maxPlayerCountTeam1 = maxPlayerCountTeam1;
            o_Data.botPlayerReserveCountTeam0 = botPlayerReserveCountTeam0;
            o_Data.botPlayerReserveCountTeam1 = botPlayerReserveCountTeam1;
        }
    }

}
