/*
 * Defines a weapon-customization request (a character ID and four slot IDs) and its reply (a
 * status code and the four slot IDs), each with Protocol Buffers encoding built on the SilentOrbit
 * ProtocolParser helpers. Both classes override CmdNo, Serializer, Deserializer and GetDesc from
 * PBBase, and those overrides call the static Serialize and Deserialize methods. Every field goes
 * on the wire as a one-byte key followed by a varint, and the readers pick the target field from
 * that key byte. Three read modes share the same field switch: read to the end of the stream, read
 * up to a varint length prefix, or read up to a length the caller gives.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using System;
using System.Collections.Generic;
namespace Pb {
  #region Messages

  /// <summary>
  /// Request message: field 1 is CharacterId and fields 2 to 5 are Slot1Id to Slot4Id, all varints.
  /// </summary>
  [global::System.Serializable]
  public class PBCustomizeWeapon : PBBase {
    /// <summary>
    /// Command number 90100 identifies this request through CmdNo, and the reply uses 90101.
    /// </summary>
    public enum CommandNo {
      COMMAND_NO = 90100,
    }

    /// <summary>
    /// キャラID
    /// </summary>
    public int CharacterId { get; set; }

    /// <summary>
    /// The slot IDs are signed 64-bit values sent as their raw bit pattern cast to ulong, so a
    /// negative ID takes ten varint bytes and comes back unchanged through the cast to long.
    /// </summary>
    public long Slot1Id { get; set; }

    public long Slot2Id { get; set; }

    public long Slot3Id { get; set; }

    public long Slot4Id { get; set; }

    /// <summary>
    /// Returns the enum value as uint, which is 90100 for every instance.
    /// </summary>
    public override uint CmdNo {
        get {
            return (uint)CommandNo.COMMAND_NO;
        }
    }

    /// <summary>
    /// Encodes this instance into a new byte array through the static Serialize.
    /// </summary>
    public override byte[] Serializer() {
        using (var memStream = new System.IO.MemoryStream()) {
            Serialize(memStream, this);
            // MemoryStream.ToArray still returns the written bytes after Close, so closing the
            // stream first does not lose data.
            memStream.Close();
            return memStream.ToArray ();
        }
    }
    
    /// <summary>
    /// Decodes into this same instance rather than a new one and returns it boxed as object, so
    /// fields absent from the buffer keep the values they had before the call.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) {
        return Deserialize (i_Buffer, this);
    }

    /// <summary>
    /// Builds one line such as "CharaID: 5 Slot1: 100 Slot2: 0 Slot3: 0 Slot4: 0" followed by a
    /// newline.
    /// </summary>
    public override string GetDesc() {
        return new System.Text.StringBuilder()
        .Append($"CharaID: {CharacterId}")
        .Append($" Slot1: {Slot1Id}")
        .Append($" Slot2: {Slot2Id}")
        .Append($" Slot3: {Slot3Id}")
        .Append($" Slot4: {Slot4Id}")
        .Append("\n")
        .ToString();
    }

    #region Deserialize

    /// <summary>
    /// Decodes a fresh instance from the rest of the stream. Reading stops only at the end of the
    /// stream, so the stream must hold this one message and nothing after it.
    /// </summary>
    public static PBCustomizeWeapon Deserialize(System.IO.Stream stream)
    {
        PBCustomizeWeapon instance = new PBCustomizeWeapon();
        PBCustomizeWeapon.Deserialize(stream, instance);
        return instance;
    }

    /// <summary>
    /// Decodes a fresh instance whose bytes come after a varint length. Any data past that length
    /// is left unread for the caller.
    /// </summary>
    public static PBCustomizeWeapon DeserializeLengthDelimited(System.IO.Stream stream)
    {
        PBCustomizeWeapon instance = new PBCustomizeWeapon();
        PBCustomizeWeapon.DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    /// <summary>
    /// Decodes a fresh instance from exactly length bytes at the current position. The stream has
    /// no length prefix in this mode.
    /// </summary>
    public static PBCustomizeWeapon DeserializeLength(System.IO.Stream stream, int length)
    {
        PBCustomizeWeapon instance = new PBCustomizeWeapon();
        PBCustomizeWeapon.DeserializeLength(stream, length, instance);
        return instance;
    }

    /// <summary>
    /// Wraps the buffer in a MemoryStream and reads it to the end into a fresh instance.
    /// </summary>
    public static PBCustomizeWeapon Deserialize(byte[] buffer)
    {
        PBCustomizeWeapon instance = new PBCustomizeWeapon();
        using (var ms = new System.IO.MemoryStream(buffer))
            PBCustomizeWeapon.Deserialize(ms, instance);
        return instance;
    }

    /// <summary>
    /// Works like the overload above but fills the caller's instance, which is how Deserializer
    /// updates this.
    /// </summary>
    public static PBCustomizeWeapon Deserialize(byte[] buffer, PBCustomizeWeapon instance)
    {
        using (var ms = new System.IO.MemoryStream(buffer))
            PBCustomizeWeapon.Deserialize(ms, instance);
        return instance;
    }

    /// <summary>
    /// Reads key/value pairs until ReadByte reports the end of the stream. If a field appears
    /// twice, the last value wins, and a field that never appears is left untouched.
    /// </summary>
    public static PBCustomizeWeapon Deserialize(System.IO.Stream stream, PBCustomizeWeapon instance)
    {
        while (true)
        {
            // Every key this message knows fits in one byte, so the first byte alone selects the
            // case. A key longer than one byte always falls to the default branch.
            int keyByte = stream.ReadByte();
            if (keyByte == -1)
            break;
            switch (keyByte)
            {
                // 8 is field 1 with wire type 0 (varint), that is 1 << 3 | 0, and 16, 24, 32 and
                // 40 are fields 2 to 5 the same way.
                case 8:
                    {
                        // Field 1 is read as a 64-bit varint and truncated to its low 32 bits.
                        // This restores a negative ID that Serialize sign-extended: -1 is written
                        // as ten bytes of all ones and comes back as -1.
                        instance.CharacterId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 16:
                    {
                        instance.Slot1Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 24:
                    {
                        instance.Slot2Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 32:
                    {
                        instance.Slot3Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 40:
                    {
                        instance.Slot4Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                // Any other key byte, including a known field number with another wire type (10 is
                // field 1 as length-delimited), is decoded as a full key starting from this byte.
                default:
                    {
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // Field 0 is not a legal protobuf field number, so a zero here means the
                        // read position is out of step with the data.
                        if (field == 0)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        // SkipKey moves past the value according to its wire type, so fields this
                        // class does not know are passed over instead of failing the read.
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    }
            }
        }
        // Reached only after a clean end of stream between two fields.
        return instance;
    }

    /// <summary>
    /// Reads up to a limit set by a varint length prefix. The stream must report a readable
    /// Position.
    /// </summary>
    public static PBCustomizeWeapon DeserializeLengthDelimited(System.IO.Stream stream, PBCustomizeWeapon instance)
    {
        // ReadUInt32 consumes the prefix varint, so Position now points at the first key of the
        // body.
        long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
        // The limit is an absolute position: a prefix of 10 read from position 0 leaves Position
        // at 1, so decoding must end at exactly 11.
        limit += stream.Position;
        while (true)
        {
            // Landing exactly on the limit ends the message. Going past it means a value crossed
            // the boundary, and that raises an error instead of being accepted.
            if (stream.Position >= limit)
            {
                if (stream.Position == limit)
                    break;
                else
                    throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
            }
            int keyByte = stream.ReadByte();
            // Running out of data before the limit means the message was cut short. In the plain
            // Deserialize, by contrast, the end of the stream is the normal stop.
            if (keyByte == -1)
            throw new System.IO.EndOfStreamException();
            switch (keyByte)
            {
                case 8:
                    {
                        instance.CharacterId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 16:
                    {
                        instance.Slot1Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 24:
                    {
                        instance.Slot2Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 32:
                    {
                        instance.Slot3Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 40:
                    {
                        instance.Slot4Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    /// Uses the same bounded loop as DeserializeLengthDelimited, but the limit comes from the
    /// caller's length instead of a prefix. A length of 0 returns the instance unchanged, and a
    /// negative length throws "Read past max limit" at once.
    /// </summary>
    public static PBCustomizeWeapon DeserializeLength(System.IO.Stream stream, int length, PBCustomizeWeapon instance)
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
            throw new System.IO.EndOfStreamException();
            switch (keyByte)
            {
                case 8:
                    {
                        instance.CharacterId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 16:
                    {
                        instance.Slot1Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 24:
                    {
                        instance.Slot2Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 32:
                    {
                        instance.Slot3Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 40:
                    {
                        instance.Slot4Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    #endregion


    #region Serialize

    /// <summary>
    /// Writes all five fields in field order, zero values included, so the output is never empty.
    /// For example, CharacterId 5 and Slot1Id 100 with the other slots at 0 encode as 08 05 10 64
    /// 18 00 20 00 28 00, which is ten bytes.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, PBCustomizeWeapon instance)
    {
        global::System.IO.MemoryStream msTemp = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

        stream.WriteByte(8);
        // Casting a negative int to ulong sign-extends it to 64 bits, so such an ID takes the full
        // ten varint bytes.
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacterId);
        stream.WriteByte(16);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Slot1Id);
        stream.WriteByte(24);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Slot2Id);
        stream.WriteByte(32);
        // Values of 128 or more need more than one varint byte, for example 300 becomes AC 02.
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Slot3Id);
        stream.WriteByte(40);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Slot4Id);

            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTemp);
    }

    /// <summary>
    /// Returns the same bytes as the instance method Serializer, for callers that hold the object
    /// but use the static API.
    /// </summary>
    public static byte[] SerializeToBytes(PBCustomizeWeapon instance)
    {
        using (var ms = new System.IO.MemoryStream())
        {
            PBCustomizeWeapon.Serialize(ms, instance);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Serializes to a buffer first because the length prefix must be written before the body. The
    /// output is the layout DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBCustomizeWeapon instance)
    {
        byte[] data = PBCustomizeWeapon.SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint)(data.Length)));
        stream.Write(data, 0, data.Length);
    }
    #endregion

  }

  /// <summary>
  /// Reply message: field 1 is the status code and fields 2 to 5 are the four slot IDs, all
  /// varints, using the same key bytes as the request.
  /// </summary>
  [global::System.Serializable]
  public class PBCustomizeWeaponResp : PBBase {
    /// <summary>
    /// 90101 is one above the request's 90100.
    /// </summary>
    public enum CommandNo {
      COMMAND_NO = 90101,
    }

    /// <summary>
    /// Result codes carried in field 1. 0 is SUCCESS, which is also the value a fresh instance
    /// keeps when field 1 is absent from the data.
    /// </summary>
    public enum Status {
      SUCCESS                       =0,
      ERROR_WEAPON_NOT_FOUND        =1,
      ERROR_SLOT_IS_LOCKED          =2,
      ERROR_WEAPON_WEIGHT_OVER      =3,
      ERROR_WEAPON_IS_REPAIR_NOW    =4,
      FAILURE                       =5,
    }
    /// <summary>
    /// GetDesc prints the enum name here, or the bare number when the value is outside the listed
    /// codes.
    /// </summary>
    public PBCustomizeWeaponResp.Status status { get; set; }

    public long Slot1Id { get; set; }

    public long Slot2Id { get; set; }

    public long Slot3Id { get; set; }

    public long Slot4Id { get; set; }

    public override uint CmdNo {
        get {
            return (uint)CommandNo.COMMAND_NO;
        }
    }

    public override byte[] Serializer() {
        using (var memStream = new System.IO.MemoryStream()) {
            Serialize(memStream, this);
            memStream.Close();
            return memStream.ToArray ();
        }
    }
    
    /// <summary>
    /// Refills this reply in place and returns it, so slot values missing from the buffer stay as
    /// they were.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer) {
        return Deserialize (i_Buffer, this);
    }

    /// <summary>
    /// Produces a line such as "Status: SUCCESS Slot1: 100 Slot2: 0 Slot3: 0 Slot4: 0" plus a
    /// newline.
    /// </summary>
    public override string GetDesc() {
        return new System.Text.StringBuilder()
        .Append($"Status: {status}")
        .Append($" Slot1: {Slot1Id}")
        .Append($" Slot2: {Slot2Id}")
        .Append($" Slot3: {Slot3Id}")
        .Append($" Slot4: {Slot4Id}")
        .Append("\n")
        .ToString();
    }

    #region Deserialize

    /// <summary>
    /// Reads a fresh reply from the rest of the stream until the stream ends.
    /// </summary>
    public static PBCustomizeWeaponResp Deserialize(System.IO.Stream stream)
    {
        PBCustomizeWeaponResp instance = new PBCustomizeWeaponResp();
        PBCustomizeWeaponResp.Deserialize(stream, instance);
        return instance;
    }

    public static PBCustomizeWeaponResp DeserializeLengthDelimited(System.IO.Stream stream)
    {
        PBCustomizeWeaponResp instance = new PBCustomizeWeaponResp();
        PBCustomizeWeaponResp.DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    public static PBCustomizeWeaponResp DeserializeLength(System.IO.Stream stream, int length)
    {
        PBCustomizeWeaponResp instance = new PBCustomizeWeaponResp();
        PBCustomizeWeaponResp.DeserializeLength(stream, length, instance);
        return instance;
    }

    public static PBCustomizeWeaponResp Deserialize(byte[] buffer)
    {
        PBCustomizeWeaponResp instance = new PBCustomizeWeaponResp();
        using (var ms = new System.IO.MemoryStream(buffer))
            PBCustomizeWeaponResp.Deserialize(ms, instance);
        return instance;
    }

    public static PBCustomizeWeaponResp Deserialize(byte[] buffer, PBCustomizeWeaponResp instance)
    {
        using (var ms = new System.IO.MemoryStream(buffer))
            PBCustomizeWeaponResp.Deserialize(ms, instance);
        return instance;
    }

    /// <summary>
    /// Same loop as the request reader, except that field 1 goes to status.
    /// </summary>
    public static PBCustomizeWeaponResp Deserialize(System.IO.Stream stream, PBCustomizeWeaponResp instance)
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
                        // The varint is cast to Status without a range check, so a code such as 7
                        // is stored as an undefined enum value instead of being rejected.
                        instance.status = (PBCustomizeWeaponResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 16:
                    {
                        instance.Slot1Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 24:
                    {
                        instance.Slot2Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 32:
                    {
                        instance.Slot3Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 40:
                    {
                        instance.Slot4Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    /// Bounded by a varint length prefix, with the same exact-limit and early-end rules as the
    /// request version.
    /// </summary>
    public static PBCustomizeWeaponResp DeserializeLengthDelimited(System.IO.Stream stream, PBCustomizeWeaponResp instance)
    {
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
            throw new System.IO.EndOfStreamException();
            switch (keyByte)
            {
                case 8:
                    {
                        instance.status = (PBCustomizeWeaponResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 16:
                    {
                        instance.Slot1Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 24:
                    {
                        instance.Slot2Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 32:
                    {
                        instance.Slot3Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 40:
                    {
                        instance.Slot4Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    /// Bounded by the caller's length instead of a prefix. A length of 0 leaves the instance
    /// unchanged.
    /// </summary>
    public static PBCustomizeWeaponResp DeserializeLength(System.IO.Stream stream, int length, PBCustomizeWeaponResp instance)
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
            throw new System.IO.EndOfStreamException();
            switch (keyByte)
            {
                case 8:
                    {
                        instance.status = (PBCustomizeWeaponResp.Status)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 16:
                    {
                        instance.Slot1Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 24:
                    {
                        instance.Slot2Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 32:
                    {
                        instance.Slot3Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    }
                case 40:
                    {
                        instance.Slot4Id = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
    #endregion


    #region Serialize

    /// <summary>
    /// Always writes all five fields in field order, so even a SUCCESS reply starts with the bytes
    /// 08 00.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, PBCustomizeWeaponResp instance)
    {
        global::System.IO.MemoryStream msTemp = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

        stream.WriteByte(8);
        // Status codes 0 to 5 each fit in a single varint byte.
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.status);
        stream.WriteByte(16);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Slot1Id);
        stream.WriteByte(24);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Slot2Id);
        stream.WriteByte(32);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Slot3Id);
        stream.WriteByte(40);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Slot4Id);

            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msTemp);
    }

    /// <summary>
    /// Encodes one reply into a new array. It is used by SerializeLengthDelimited to learn the body
    /// length.
    /// </summary>
    public static byte[] SerializeToBytes(PBCustomizeWeaponResp instance)
    {
        using (var ms = new System.IO.MemoryStream())
        {
            PBCustomizeWeaponResp.Serialize(ms, instance);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Writes a varint byte count followed by the body, so the reply can be read back with
    /// DeserializeLengthDelimited.
    /// </summary>
    public static void SerializeLengthDelimited(System.IO.Stream stream, PBCustomizeWeaponResp instance)
    {
        byte[] data = PBCustomizeWeaponResp.SerializeToBytes(instance);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ((uint)(data.Length)));
        stream.Write(data, 0, data.Length);
    }
    #endregion

  }

  #endregion

}

#endregion Designer generated code
