/*
 * Two hand-written Protocol Buffers message classes: CPBVoteMap holds a list of integers, and
 * CPBWeaponInstData holds one set of weapon values. Both encode and decode with SilentOrbit's
 * ProtocolParser, writing single-byte field keys followed by a varint or a little-endian four-byte
 * float. Each class has three reading modes: to end of stream, after a varint length prefix, or up
 * to a length the caller supplies. The convenience overloads create a fresh instance, or wrap a
 * byte array in a MemoryStream, and then hand off to those loops. SerializeToBytes,
 * SerializeLengthDelimited and the PBBase overrides Serializer and Deserializer are all built on
 * the single Serialize method of each class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Pb {

    #region CPBVoteMap
    /// <summary>
    /// 投票回数
    /// </summary>
    [Serializable]
    public class CPBVoteMap : PBBase {
            /// <summary>
            /// Null after the parameterless constructor; the deserializers create the list only
            /// when it is null, so decoding into an instance that already holds votes appends to
            /// them rather than replacing them.
            /// </summary>
            public List<int> VoteMap { get; set; }

        public CPBVoteMap() {

        }

        /// <summary>
        /// Copies the array's elements into a new list, so later changes to the array are not seen;
        /// a null array makes AddRange throw.
        /// </summary>
        public CPBVoteMap(int[] i_aVote) {
            VoteMap = new List<int>();
            VoteMap.AddRange(i_aVote);
        }

        /// <summary>
        /// Reads until the stream reports its end, so the stream must contain this message and
        /// nothing after it.
        /// </summary>
        public static CPBVoteMap Deserialize(Stream stream) {
            CPBVoteMap instance = new CPBVoteMap();
            Deserialize(stream, instance);
            return instance;
        }

        public static CPBVoteMap DeserializeLengthDelimited(Stream stream) {
            CPBVoteMap instance = new CPBVoteMap();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static CPBVoteMap DeserializeLength(Stream stream, int length) {
            CPBVoteMap instance = new CPBVoteMap();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        /// <summary>
        /// The MemoryStream is disposed once decoding finishes; the returned instance does not
        /// depend on it.
        /// </summary>
        public static CPBVoteMap Deserialize(byte[] buffer) {
            CPBVoteMap instance = new CPBVoteMap();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills the caller's instance, appending decoded votes to any list it already has.
        /// </summary>
        public static CPBVoteMap Deserialize(byte[] buffer, CPBVoteMap instance) {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Each key byte 8 (field 1, varint wire type) adds one element. For example, bytes 08 03
        /// 08 AC 02 give the list [3, 300], because AC 02 is the varint for 300. Any other key is
        /// decoded in full and its value skipped. With an empty stream the loop ends at once,
        /// leaving an empty list rather than null.
        /// </summary>
        public static CPBVoteMap Deserialize(Stream stream, CPBVoteMap instance) {
            if (instance.VoteMap == null)
                instance.VoteMap = new List<int>();
            while (true) {
                // Here -1 is the normal end of the message; the two length-bounded readers below
                // treat it as truncation instead.
                int keyByte = stream.ReadByte();
                if (keyByte == -1) {
                    break;
                }

                switch (keyByte) {
                    case 8:
                        // The cast keeps the low 32 bits, so a negative vote written as a ten-byte
                        // varint comes back as the same negative int.
                        instance.VoteMap.Add((int)ProtocolParser.ReadUInt64(stream));
                        continue;
                    default: {
                            // ReadKey starts from the byte already consumed and reads any further
                            // key bytes, so field numbers above 15 and non-varint wire types are
                            // handled here too.
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            // Skipping by wire type keeps the stream aligned, so fields after an
                            // unknown one are still read correctly.
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }
            }
            return instance;
        }

        public static CPBVoteMap DeserializeLengthDelimited(Stream stream, CPBVoteMap instance) {
            if (instance.VoteMap == null)
                instance.VoteMap = new List<int>();
            // The varint prefix gives the body size; for example, a prefix of 4 read when the
            // stream ends at Position 10 sets limit to 14. Position must be supported by the
            // stream.
            long length = ProtocolParser.ReadUInt32(stream);
            long limit = stream.Position + length;
            // The loop stops once Position reaches the limit, so any bytes after this message are
            // left for the caller.
            while (stream.Position < limit) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte) {
                    case 8:
                        instance.VoteMap.Add((int)ProtocolParser.ReadUInt64(stream));
                        continue;
                    default: {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }

            }

            // A field whose value ran past the limit leaves Position beyond it, and the message is
            // rejected instead of being silently accepted.
            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        public static CPBVoteMap DeserializeLength(Stream stream, int length, CPBVoteMap instance) {
            if (instance.VoteMap == null)
                instance.VoteMap = new List<int>();
            // Same loop as the length-prefixed reader, except that the caller supplies the length,
            // so no prefix is read from the stream.
            long limit = stream.Position + length;
            while (stream.Position < limit) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte) {
                    case 8:
                        instance.VoteMap.Add((int)ProtocolParser.ReadUInt64(stream));
                        continue;
                    default: {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }

            }

            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Writes one key byte 8 and one varint per element, unpacked, in list order. A null list
        /// writes nothing, and that reads back as an empty list, not null. Negative values are cast
        /// to ulong, so -1 takes ten varint bytes.
        /// </summary>
        public static void Serialize(Stream stream, CPBVoteMap instance) {
            var memStream = ProtocolParser.Stack.Pop();
            if (instance.VoteMap != null)
                foreach (var i in instance.VoteMap) {
                    stream.WriteByte(8);
                    ProtocolParser.WriteUInt64(stream, (ulong)i);
                }
            ProtocolParser.Stack.Push(memStream);
        }

        public static byte[] SerializeToBytes(CPBVoteMap instance) {
            using (var ms = new System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The body is built first so its size is known before anything is written. For a VoteMap
        /// of [3], the body 08 03 is two bytes, so the stream receives 02 08 03.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, CPBVoteMap instance) {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// ToArray on a MemoryStream still returns its contents after Close, so closing first does
        /// not lose the data.
        /// </summary>
        public override byte[] Serializer() {
            using (var ms = new MemoryStream()) {
                Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decodes into this object and returns it, so repeated calls keep appending to VoteMap.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer) {
            return Deserialize(i_Buffer, this);
        }
    }

    #endregion


    #region CPBWeaponInstData
    /// <summary>
    /// One weapon's values as a message: the integers go as varints under keys 8, 16, 24, 80 and
    /// 88, and the floats as four-byte fixed32 values under keys 37, 45, 61, 69, 77 and 101. Key 48
    /// carries no value.
    /// </summary>
    [Serializable]
    public class CPBWeaponInstData : PBBase {
            public Int32 ownerNetworkId { get; set; }
            public Int32 weaponId { get; set; }
            public Int32 weaponLevel { get; set; }
            public float deterioration { get; set; }
            public float reinforceFireInterval { get; set; }
            public float reinforceMuzzleBlur { get; set; }
            public float reinforceDamageToHuman { get; set; }
            public float reinforceDamageToMaterial { get; set; }
            public float reinforceDamageAreaMaxRange { get; set; }
            public Int32 reinforceMaxMagazineAmmoCount { get; set; }
            public Int32 reinforceMaxSpareAmmoCount { get; set; }
            public float reinforceMaxBalisticAngle { get; set; }

        /// <summary>
        /// Starts from the Clear defaults (ownerNetworkId -1, everything else zero), so fields
        /// absent from a decoded stream keep those values.
        /// </summary>
        public CPBWeaponInstData() {
            Clear();
        }

        /// <summary>
        /// A null source gives the same defaults as the parameterless constructor, because CopyFrom
        /// falls back to Clear.
        /// </summary>
        public CPBWeaponInstData(CPBWeaponInstData i_Data) {
            CopyFrom(i_Data);
        }

        public static CPBWeaponInstData Deserialize(Stream stream) {
            CPBWeaponInstData instance = new CPBWeaponInstData();
            Deserialize(stream, instance);
            return instance;
        }

        public static CPBWeaponInstData DeserializeLengthDelimited(Stream stream) {
            CPBWeaponInstData instance = new CPBWeaponInstData();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static CPBWeaponInstData DeserializeLength(Stream stream, int length) {
            CPBWeaponInstData instance = new CPBWeaponInstData();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        public static CPBWeaponInstData Deserialize(byte[] buffer) {
            CPBWeaponInstData instance = new CPBWeaponInstData();
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static CPBWeaponInstData Deserialize(byte[] buffer, CPBWeaponInstData instance) {
            using (var ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Dispatches on the first key byte. Varint fields go through ProtocolParser, and fixed32
        /// fields go through BinaryReader.ReadSingle, which reads four little-endian bytes from the
        /// same stream. Keys may arrive in any order, and a repeated key overwrites the earlier
        /// value. Fields that never appear keep whatever the instance already held.
        /// </summary>
        public static CPBWeaponInstData Deserialize(Stream stream, CPBWeaponInstData instance) {
            // Left undisposed, because disposing a BinaryReader also closes the stream it wraps,
            // which belongs to the caller.
            BinaryReader br = new BinaryReader(stream);
            while (true) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1) {
                    break;
                }
                switch (keyByte) {
                    case 45:
                        instance.reinforceFireInterval = br.ReadSingle();
                        continue;
                    // Nothing follows this key, matching Serialize, which writes only the key byte
                    // 48.
                    case 48:
                        continue;
                    case 77:
                        instance.reinforceDamageAreaMaxRange = br.ReadSingle();
                        continue;
                    case 80:
                        instance.reinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 8:
                        // For an ownerNetworkId of -1, Serialize writes ten varint bytes; casting
                        // the ulong back to int keeps the low 32 bits and yields -1 again.
                        instance.ownerNetworkId = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.weaponId = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.weaponLevel = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 37:
                        instance.deterioration = br.ReadSingle();
                        continue;
                    case 61:
                        instance.reinforceDamageToHuman = br.ReadSingle();
                        continue;
                    case 69:
                        instance.reinforceDamageToMaterial = br.ReadSingle();
                        continue;
                    case 88:
                        instance.reinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 101:
                        instance.reinforceMaxBalisticAngle = br.ReadSingle();
                        continue;
                    // Unlisted keys, including multi-byte keys for field numbers above 15, are
                    // decoded and their values skipped.
                    default: {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }

            }
            return instance;
        }

        /// <summary>
        /// Same field mapping as the unbounded reader, but it stops at the prefix-derived limit and
        /// throws if the stream ends early or a value overruns the limit.
        /// </summary>
        public static CPBWeaponInstData DeserializeLengthDelimited(Stream stream, CPBWeaponInstData instance) {
            BinaryReader br = new BinaryReader(stream);
            long length = ProtocolParser.ReadUInt32(stream);
            long limit = stream.Position + length;
            while (stream.Position < limit) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte) {
                    case 45:
                        instance.reinforceFireInterval = br.ReadSingle();
                        continue;
                    case 48:
                        continue;
                    case 77:
                        instance.reinforceDamageAreaMaxRange = br.ReadSingle();
                        continue;
                    case 80:
                        instance.reinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 8:
                        instance.ownerNetworkId = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.weaponId = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.weaponLevel = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 37:
                        instance.deterioration = br.ReadSingle();
                        continue;
                    case 61:
                        instance.reinforceDamageToHuman = br.ReadSingle();
                        continue;
                    case 69:
                        instance.reinforceDamageToMaterial = br.ReadSingle();
                        continue;
                    case 88:
                        instance.reinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 101:
                        instance.reinforceMaxBalisticAngle = br.ReadSingle();
                        continue;
                    default: {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }

            }

            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Bounded by a caller-given length instead of a prefix; the limit check at the end works
        /// the same way.
        /// </summary>
        public static CPBWeaponInstData DeserializeLength(Stream stream, int length, CPBWeaponInstData instance) {
            BinaryReader br = new BinaryReader(stream);
            long limit = stream.Position + length;
            while (stream.Position < limit) {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte) {
                    case 45:
                        instance.reinforceFireInterval = br.ReadSingle();
                        continue;
                    case 48:
                        continue;
                    case 77:
                        instance.reinforceDamageAreaMaxRange = br.ReadSingle();
                        continue;
                    case 80:
                        instance.reinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 8:
                        instance.ownerNetworkId = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.weaponId = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.weaponLevel = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 37:
                        instance.deterioration = br.ReadSingle();
                        continue;
                    case 61:
                        instance.reinforceDamageToHuman = br.ReadSingle();
                        continue;
                    case 69:
                        instance.reinforceDamageToMaterial = br.ReadSingle();
                        continue;
                    case 88:
                        instance.reinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 101:
                        instance.reinforceMaxBalisticAngle = br.ReadSingle();
                        continue;
                    default: {
                            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }

            }

            if (stream.Position != limit)
                throw new ProtocolBufferException("Read past max limit");
            return instance;
        }

        /// <summary>
        /// Writes every key on every call in field-number order, with no skipping of default
        /// values. A freshly cleared instance encodes to 50 bytes: 11 for ownerNetworkId -1 (key
        /// plus ten varint bytes), 2 each for the four zero-valued varints, 5 each for the six
        /// floats, and 1 for the bare key 48.
        /// </summary>
        public static void Serialize(Stream stream, CPBWeaponInstData instance) {
            // Not disposed, because disposing a BinaryWriter closes the caller's stream as well.
            BinaryWriter bw = new BinaryWriter(stream);
            var memStream = ProtocolParser.Stack.Pop();
            //write field #1, type Int32
            stream.WriteByte(8);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.ownerNetworkId);
            //write field #2, type Int32
            stream.WriteByte(16);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponId);
            //write field #3, type Int32
            stream.WriteByte(24);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponLevel);
            //write field #4, type float
            stream.WriteByte(37);
            bw.Write(instance.deterioration);
            //write field #5, type float
            stream.WriteByte(45);
            bw.Write(instance.reinforceFireInterval);
            //write field #6, type float
            stream.WriteByte(48);
            //write field #7, type float
            stream.WriteByte(61);
            bw.Write(instance.reinforceDamageToHuman);
            //write field #8, type float
            stream.WriteByte(69);
            bw.Write(instance.reinforceDamageToMaterial);
            //write field #9, type float
            stream.WriteByte(77);
            bw.Write(instance.reinforceDamageAreaMaxRange);
            //write field #10, type Int32
            stream.WriteByte(80);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.reinforceMaxMagazineAmmoCount);
            //write field #11, type Int32
            stream.WriteByte(88);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.reinforceMaxSpareAmmoCount);
            //write field #12, type float
            stream.WriteByte(101);
            bw.Write(instance.reinforceMaxBalisticAngle);
            ProtocolParser.Stack.Push(memStream);
        }

        /// <summary>
        /// For the cleared instance described above, this returns the 50-byte array.
        /// </summary>
        public static byte[] SerializeToBytes(CPBWeaponInstData instance) {
            using (var ms = new System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// For a cleared instance, this writes the length 50 as a single varint byte (0x32)
        /// followed by the 50-byte body.
        /// </summary>
        public static void SerializeLengthDelimited(Stream stream, CPBWeaponInstData instance) {
            byte[] buffer = SerializeToBytes(instance);
            ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

        public override byte[] Serializer() {
            using (var ms = new MemoryStream()) {
                Serialize(ms, this);
                ms.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Decodes into this object, so values missing from the buffer keep their current values
        /// instead of resetting.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer) {
            return Deserialize(i_Buffer, this);
        }

        /// <summary>
        /// Sets the defaults used by the parameterless constructor and by CopyFrom(null).
        /// ownerNetworkId is -1 rather than 0, which makes it the only default that takes a
        /// ten-byte varint when serialized.
        /// </summary>
        public void Clear() {
            ownerNetworkId = -1;
            weaponId = 0;
            weaponLevel = 0;
            deterioration = 0.0f;
            reinforceFireInterval = 0.0f;
            reinforceMuzzleBlur = 0.0f;
            reinforceDamageToHuman = 0.0f;
            reinforceDamageToMaterial = 0.0f;
            reinforceDamageAreaMaxRange = 0.0f;
            reinforceMaxSpareAmmoCount = 0;
            reinforceMaxMagazineAmmoCount = 0;
            reinforceMaxBalisticAngle = 0.0f;
        }

        /// <summary>
        /// Copies field by field, so the two objects share no state afterwards; a null source
        /// resets this object to the Clear defaults instead of throwing.
        /// </summary>
        public void CopyFrom(CPBWeaponInstData i_Data) {
            if (null == i_Data) {
                Clear();
            }
            else {
                ownerNetworkId = i_Data.ownerNetworkId;
                weaponId = i_Data.weaponId;
                weaponLevel = i_Data.weaponLevel;
                deterioration = i_Data.deterioration;
                reinforceFireInterval = i_Data.reinforceFireInterval;
                reinforceMuzzleBlur = i_Data.reinforceMuzzleBlur;
                reinforceDamageToHuman = i_Data.reinforceDamageToHuman;
                reinforceDamageToMaterial = i_Data.reinforceDamageToMaterial;
                reinforceDamageAreaMaxRange = i_Data.reinforceDamageAreaMaxRange;
                reinforceMaxSpareAmmoCount = i_Data.reinforceMaxSpareAmmoCount;
                reinforceMaxMagazineAmmoCount = i_Data.reinforceMaxMagazineAmmoCount;
                reinforceMaxBalisticAngle = i_Data.reinforceMaxBalisticAngle;
            }
        }
    }
    #endregion
}
