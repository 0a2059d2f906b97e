/*
 * Reads and writes a weapon-reinforce response as protocol buffer bytes. The message holds a
 * status code and an optional target weapon, and the weapon in turn holds a required block of
 * reinforce parameters. In all three classes the public Deserialize overloads go through either an
 * end-of-stream loop or ReadUntil. Both hand each key byte to ReadField, which passes keys it does
 * not know to the outer class's SkipUnknownField. Nested messages are read with
 * DeserializeLengthDelimited and written through a pooled MemoryStream, so that their length can
 * go in front of their bytes. The PBBase overrides tie the message to its command number and
 * supply byte conversion and a readable summary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Pb;
using SilentOrbit.ProtocolBuffers;

namespace Pb
{
  /// <summary>
  /// 武器进阶返回
  /// 服务器返回40111
  /// </summary>
  [global::System.Serializable]
  public class PBWeaponReinforceResp : PBBase
  {

    /// <summary>
    /// CmdNo casts this single value to uint, so changing it changes the command number the message
    /// reports.
    /// </summary>
    public enum CommandNo
    {
      COMMAND_NO = 40111
    }

    /// <summary>
    /// Read from field 1 as a varint and cast straight to this enum. An integer with no named
    /// member is still stored as it is, because C# enum casts are not checked.
    /// </summary>
    public enum Status
    {
            
      SUCCESS = 0,
            
      FAILED = 1,
            
      BROKEN = 2,
            
      ERROR_MATERIAL_FAILED = 3,

      ERROR_WEAPON_NOT_FOUND = 4,
      
      ERROR_MATERIAL_NUM_OVER = 5,
      
      ERROR_DONT_HAVE_ENOUGH_MEDAL = 6,
      
      ERROR_WEAPON_IS_REPAIR_NOW = 7,
      
      ERROR_MATERIAL_TYPE = 8
    }

    /// <summary>
    /// Carries the target weapon's state. Serialize writes its seven fields every time and refuses
    /// to run without a WeaponReinforceParam.
    /// </summary>
    [global::System.Serializable]
    public class Weapon
    {

      public static PBWeaponReinforceResp.Weapon Deserialize(Stream stream)
      {
        var instance = new PBWeaponReinforceResp.Weapon();
        Deserialize(stream, instance);
        return instance;
      }

      public static PBWeaponReinforceResp.Weapon DeserializeLengthDelimited(Stream stream)
      {
        var instance = new PBWeaponReinforceResp.Weapon();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static PBWeaponReinforceResp.Weapon DeserializeLength(Stream stream, int length)
      {
        var instance = new PBWeaponReinforceResp.Weapon();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static PBWeaponReinforceResp.Weapon Deserialize(byte[] buffer)
      {
        var instance = new PBWeaponReinforceResp.Weapon();
        using (var _stream = new MemoryStream(buffer))
        {
          Deserialize(_stream, instance);
        }
        return instance;
      }

      public static PBWeaponReinforceResp.Weapon Deserialize(byte[] buffer, PBWeaponReinforceResp.Weapon instance)
      {
        using (var _stream = new MemoryStream(buffer))
        {
          Deserialize(_stream, instance);
        }
        return instance;
      }

      /// <summary>
      /// Reads keys until the stream is exhausted, so the stream must hold this message and nothing
      /// after it. An empty stream leaves the instance unchanged. Fields missing from the input
      /// keep whatever values the instance already had.
      /// </summary>
      public static PBWeaponReinforceResp.Weapon Deserialize(Stream stream, PBWeaponReinforceResp.Weapon instance)
      {
        var reader = new BinaryReader(stream);
        while (true)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          ReadField(stream, reader, keyByte, instance);
        }
        return instance;
      }

      public static PBWeaponReinforceResp.Weapon DeserializeLengthDelimited(Stream stream, PBWeaponReinforceResp.Weapon instance)
      {
        // The length prefix counts only the bytes after itself, so the limit is taken from the
        // position after the prefix is read. For example, a prefix of 20 read from offset 5 leaves
        // the position at 6, which gives a limit of 26.
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadUntil(stream, limit, instance);
      }

      public static PBWeaponReinforceResp.Weapon DeserializeLength(Stream stream, int length, PBWeaponReinforceResp.Weapon instance)
      {
        // Unlike the length-delimited form, the caller supplies the byte count here and no prefix
        // is read from the stream.
        long limit = stream.Position + length;
        return ReadUntil(stream, limit, instance);
      }

      /// <summary>
      /// Stops at the limit rather than at end of stream, which lets a nested message be read out
      /// of a larger buffer. Running out of bytes before the limit is reached throws
      /// EndOfStreamException.
      /// </summary>
      private static PBWeaponReinforceResp.Weapon ReadUntil(Stream stream, long limit, PBWeaponReinforceResp.Weapon instance)
      {
        var reader = new BinaryReader(stream);
        while (stream.Position < limit)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new EndOfStreamException();
          ReadField(stream, reader, keyByte, instance);
        }
        // A field whose value runs past the limit leaves the position beyond it. That is reported
        // as an error instead of being accepted silently.
        if (stream.Position != limit)
          throw new ProtocolBufferException("Read past max limit");
        return instance;
      }

      /// <summary>
      /// Each key byte is the field number shifted left by three, with the wire type in the low
      /// bits. For example, 8 is field 1 varint, 29 is field 3 fixed32 (3*8+5), and 58 is field 7
      /// length-delimited (7*8+2). Because every field number here is below 16, one byte holds each
      /// key.
      /// </summary>
      private static void ReadField(Stream stream, BinaryReader reader, int keyByte, PBWeaponReinforceResp.Weapon instance)
      {
        switch (keyByte)
        {
          case 8:
            instance.WeaponId = (long)ProtocolParser.ReadUInt64(stream);
            return;
          case 16:
            instance.Level = (int)ProtocolParser.ReadUInt64(stream);
            return;
          // Wire type 5 is four little-endian bytes, which is the same layout
          // BinaryReader.ReadSingle reads. The shared reader moves the stream position forward by
          // exactly those bytes.
          case 29:
            instance.Fatigue = reader.ReadSingle();
            return;
          case 32:
            instance.RepairBeginDate = (long)ProtocolParser.ReadUInt64(stream);
            return;
          case 40:
            instance.RepairEndDate = (long)ProtocolParser.ReadUInt64(stream);
            return;
          case 48:
            instance.WeaponStatus = (int)ProtocolParser.ReadUInt64(stream);
            return;
          // If a parameter block already exists, the new bytes are merged into it field by field
          // instead of replacing it, which keeps protocol buffer merge behaviour.
          case 58:
            if (instance.WeaponReinforceParam == null)
              instance.WeaponReinforceParam = PBWeaponReinforceResp.WeaponReinforceParam.DeserializeLengthDelimited(stream);
            else
              PBWeaponReinforceResp.WeaponReinforceParam.DeserializeLengthDelimited(stream, instance.WeaponReinforceParam);
            return;
        }
        // Reached for any key outside the switch. Unknown fields are stepped over, so newer
        // senders with extra fields can still be read.
        SkipUnknownField(stream, keyByte);
      }

      /// <summary>
      /// All scalar fields are written even when they are zero. Negative ints and longs are
      /// sign-extended to ulong, so a Level of -1 takes ten varint bytes and reads back as -1 after
      /// the cast to int.
      /// </summary>
      public static void Serialize(Stream stream, PBWeaponReinforceResp.Weapon instance)
      {
        var writer = new BinaryWriter(stream);
        // The nested message has to be written to a scratch stream first, because its length
        // prefix must be written before its bytes.
        MemoryStream buffer = ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.WeaponId);
        stream.WriteByte(16);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
        stream.WriteByte(29);
        writer.Write(instance.Fatigue);
        stream.WriteByte(32);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.RepairBeginDate);
        stream.WriteByte(40);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.RepairEndDate);
        stream.WriteByte(48);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.WeaponStatus);
        // The parameter block is required on the wire. A null value throws here instead of writing
        // a message without field 7.
        if (instance.WeaponReinforceParam == null)
          throw new ArgumentNullException("WeaponReinforceParam", "Required by proto specification.");
        stream.WriteByte(58);
        // The pooled stream may still hold bytes from an earlier use, so it is cut to zero before
        // the nested message is written into it.
        buffer.SetLength(0);
        PBWeaponReinforceResp.WeaponReinforceParam.Serialize(buffer, instance.WeaponReinforceParam);
        uint length = (uint)buffer.Length;
        ProtocolParser.WriteUInt32(stream, length);
        // GetBuffer returns the whole backing array, which can be larger than the data, so only
        // the first length bytes are copied.
        stream.Write(buffer.GetBuffer(), 0, (int)length);
        ProtocolParser.Stack.Push(buffer);
      }

      public static byte[] SerializeToBytes(PBWeaponReinforceResp.Weapon instance)
      {
        using (var _stream = new MemoryStream())
        {
          Serialize(_stream, instance);
          return _stream.ToArray();
        }
      }

      /// <summary>
      /// The message is serialized into an array first so that its exact size is known for the
      /// varint prefix.
      /// </summary>
      public static void SerializeLengthDelimited(Stream stream, PBWeaponReinforceResp.Weapon instance)
      {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }

      public long WeaponId { get; set; }
      
      public int Level { get; set; }
      
      public float Fatigue { get; set; }
      
      public long RepairBeginDate { get; set; }
      
      public long RepairEndDate { get; set; }
      
      public int WeaponStatus { get; set; }
    
      public PBWeaponReinforceResp.WeaponReinforceParam WeaponReinforceParam { get; set; }
      
    }

    /// <summary>
    /// Holds the weapon's reinforced firing values. Eight are floats sent as fixed32 and two are
    /// counts sent as varints, and every field is written each time.
    /// </summary>
    [global::System.Serializable]
    public class WeaponReinforceParam
    {

      public static PBWeaponReinforceResp.WeaponReinforceParam Deserialize(Stream stream)
      {
        var instance = new PBWeaponReinforceResp.WeaponReinforceParam();
        Deserialize(stream, instance);
        return instance;
      }

      public static PBWeaponReinforceResp.WeaponReinforceParam DeserializeLengthDelimited(Stream stream)
      {
        var instance = new PBWeaponReinforceResp.WeaponReinforceParam();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static PBWeaponReinforceResp.WeaponReinforceParam DeserializeLength(Stream stream, int length)
      {
        var instance = new PBWeaponReinforceResp.WeaponReinforceParam();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static PBWeaponReinforceResp.WeaponReinforceParam Deserialize(byte[] buffer)
      {
        var instance = new PBWeaponReinforceResp.WeaponReinforceParam();
        using (var _stream = new MemoryStream(buffer))
        {
          Deserialize(_stream, instance);
        }
        return instance;
      }

      public static PBWeaponReinforceResp.WeaponReinforceParam Deserialize(byte[] buffer, PBWeaponReinforceResp.WeaponReinforceParam instance)
      {
        using (var _stream = new MemoryStream(buffer))
        {
          Deserialize(_stream, instance);
        }
        return instance;
      }

      /// <summary>
      /// The same end-of-stream loop as Weapon's. It is only suitable when the stream holds nothing
      /// but this message.
      /// </summary>
      public static PBWeaponReinforceResp.WeaponReinforceParam Deserialize(Stream stream, PBWeaponReinforceResp.WeaponReinforceParam instance)
      {
        var reader = new BinaryReader(stream);
        while (true)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            break;
          ReadField(stream, reader, keyByte, instance);
        }
        return instance;
      }

      public static PBWeaponReinforceResp.WeaponReinforceParam DeserializeLengthDelimited(Stream stream, PBWeaponReinforceResp.WeaponReinforceParam instance)
      {
        // Weapon's field 7 enters here. The prefix bounds the read so the parameter block cannot
        // consume the Weapon fields that follow it.
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadUntil(stream, limit, instance);
      }

      public static PBWeaponReinforceResp.WeaponReinforceParam DeserializeLength(Stream stream, int length, PBWeaponReinforceResp.WeaponReinforceParam instance)
      {
        long limit = stream.Position + length;
        return ReadUntil(stream, limit, instance);
      }

      private static PBWeaponReinforceResp.WeaponReinforceParam ReadUntil(Stream stream, long limit, PBWeaponReinforceResp.WeaponReinforceParam instance)
      {
        var reader = new BinaryReader(stream);
        while (stream.Position < limit)
        {
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
            throw new EndOfStreamException();
          ReadField(stream, reader, keyByte, instance);
        }
        if (stream.Position != limit)
          throw new ProtocolBufferException("Read past max limit");
        return instance;
      }

      /// <summary>
      /// Float fields use wire type 5. For example, 13 is field 1 (1*8+5) and 85 is field 10
      /// (10*8+5). The two count fields, 48 and 56, are varints.
      /// </summary>
      private static void ReadField(Stream stream, BinaryReader reader, int keyByte, PBWeaponReinforceResp.WeaponReinforceParam instance)
      {
        switch (keyByte)
        {
          case 13:
            instance.FireInterval = reader.ReadSingle();
            return;
          case 21:
            instance.MuzzleBlur = reader.ReadSingle();
            return;
          case 29:
            instance.DamageToHuman = reader.ReadSingle();
            return;
          case 37:
            instance.DamageToMaterial = reader.ReadSingle();
            return;
          case 45:
            instance.DamageAreaMaxRange = reader.ReadSingle();
            return;
          // The varint is read as 64 bits and truncated to int, which matches the sign extension
          // Serialize applies when it writes negative counts.
          case 48:
            instance.MaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            return;
          case 56:
            instance.MaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            return;
          case 69:
            instance.MaxBalisticAngle = reader.ReadSingle();
            return;
          case 77:
            instance.MinBalisticAngle = reader.ReadSingle();
            return;
          case 85:
            instance.MaxRange = reader.ReadSingle();
            return;
        }
        SkipUnknownField(stream, keyByte);
      }

      /// <summary>
      /// Fields are written in field-number order with fixed key bytes. No scratch buffer is needed
      /// because nothing here is nested.
      /// </summary>
      public static void Serialize(Stream stream, PBWeaponReinforceResp.WeaponReinforceParam instance)
      {
        var writer = new BinaryWriter(stream);
        stream.WriteByte(13);
        writer.Write(instance.FireInterval);
        stream.WriteByte(21);
        writer.Write(instance.MuzzleBlur);
        stream.WriteByte(29);
        writer.Write(instance.DamageToHuman);
        stream.WriteByte(37);
        writer.Write(instance.DamageToMaterial);
        stream.WriteByte(45);
        writer.Write(instance.DamageAreaMaxRange);
        stream.WriteByte(48);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.MaxMagazineAmmoCount);
        stream.WriteByte(56);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.MaxSpareAmmoCount);
        stream.WriteByte(69);
        writer.Write(instance.MaxBalisticAngle);
        stream.WriteByte(77);
        writer.Write(instance.MinBalisticAngle);
        stream.WriteByte(85);
        writer.Write(instance.MaxRange);
      }

      public static byte[] SerializeToBytes(PBWeaponReinforceResp.WeaponReinforceParam instance)
      {
        using (var _stream = new MemoryStream())
        {
          Serialize(_stream, instance);
          return _stream.ToArray();
        }
      }

      public static void SerializeLengthDelimited(Stream stream, PBWeaponReinforceResp.WeaponReinforceParam instance)
      {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }

      public float FireInterval { get; set; }
      public float MuzzleBlur { get; set; }
      public float DamageToHuman { get; set; }
      public float DamageToMaterial { get; set; }
      public float DamageAreaMaxRange { get; set; }
      public int MaxMagazineAmmoCount { get; set; }
      public int MaxSpareAmmoCount { get; set; }
      public float MaxBalisticAngle { get; set; }
      public float MinBalisticAngle { get; set; }
      public float MaxRange { get; set; }
    }

    /// <summary>
    /// Field 1 on the wire. When the input has no field 1, the default value is 0, which is
    /// SUCCESS.
    /// </summary>
    public PBWeaponReinforceResp.Status status { get; set; }
    
    /// <summary>
    /// Field 2. It is optional: Serialize leaves it out when null, and ReadField creates it only
    /// when the key appears.
    /// </summary>
    public PBWeaponReinforceResp.Weapon TargetWeapon { get; set; }

    public static PBWeaponReinforceResp Deserialize(Stream stream)
    {
      var instance = new PBWeaponReinforceResp();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBWeaponReinforceResp DeserializeLengthDelimited(Stream stream)
    {
      var instance = new PBWeaponReinforceResp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBWeaponReinforceResp DeserializeLength(Stream stream, int length)
    {
      var instance = new PBWeaponReinforceResp();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static PBWeaponReinforceResp Deserialize(byte[] buffer)
    {
      var instance = new PBWeaponReinforceResp();
      using (var _stream = new MemoryStream(buffer))
      {
        Deserialize(_stream, instance);
      }
      return instance;
    }

    public static PBWeaponReinforceResp Deserialize(byte[] buffer, PBWeaponReinforceResp instance)
    {
      using (var _stream = new MemoryStream(buffer))
      {
        Deserialize(_stream, instance);
      }
      return instance;
    }

    /// <summary>
    /// No BinaryReader is made here because the outer message has no fixed32 fields.
    /// </summary>
    public static PBWeaponReinforceResp Deserialize(Stream stream, PBWeaponReinforceResp instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        ReadField(stream, keyByte, instance);
      }
      return instance;
    }

    public static PBWeaponReinforceResp DeserializeLengthDelimited(Stream stream, PBWeaponReinforceResp instance)
    {
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static PBWeaponReinforceResp DeserializeLength(Stream stream, int length, PBWeaponReinforceResp instance)
    {
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    /// <summary>
    /// The same limit check as in the nested classes, applied to the outer message.
    /// </summary>
    private static PBWeaponReinforceResp ReadUntil(Stream stream, long limit, PBWeaponReinforceResp instance)
    {
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new EndOfStreamException();
        ReadField(stream, keyByte, instance);
      }
      if (stream.Position != limit)
        throw new ProtocolBufferException("Read past max limit");
      return instance;
    }

    /// <summary>
    /// 8 is field 1 varint and 18 is field 2 length-delimited (2*8+2).
    /// </summary>
    private static void ReadField(Stream stream, int keyByte, PBWeaponReinforceResp instance)
    {
      switch (keyByte)
      {
        case 8:
          // Truncated to int first and then cast to the enum. This mirrors the (ulong)(int)
          // conversion in Serialize.
          instance.status = (PBWeaponReinforceResp.Status)(int)ProtocolParser.ReadUInt64(stream);
          return;
        // Reuses an existing TargetWeapon, so a second field 2, or a reused instance, merges into
        // it instead of replacing it.
        case 18:
          if (instance.TargetWeapon == null)
            instance.TargetWeapon = PBWeaponReinforceResp.Weapon.DeserializeLengthDelimited(stream);
          else
            PBWeaponReinforceResp.Weapon.DeserializeLengthDelimited(stream, instance.TargetWeapon);
          return;
      }
      SkipUnknownField(stream, keyByte);
    }

    /// <summary>
    /// Private to the outer class, but the nested Weapon and WeaponReinforceParam classes call it
    /// as well, since C# nested types can reach the enclosing type's private members.
    /// </summary>
    private static void SkipUnknownField(Stream stream, int keyByte)
    {
      // The already-consumed first byte is passed in, so ReadKey can rebuild the full key,
      // including any continuation bytes for larger field numbers.
      Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
      if (key.Field == 0)
        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      // Advances the stream past the value according to the key's wire type, leaving it at the
      // next key.
      ProtocolParser.SkipKey(stream, key);
    }

    /// <summary>
    /// The scratch stream is taken from the pool whether or not a weapon is present.
    /// </summary>
    public static void Serialize(Stream stream, PBWeaponReinforceResp instance)
    {
      MemoryStream buffer = ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.status);
      // TargetWeapon is only written when it is set. Any failure inside Weapon.Serialize, such as
      // a missing parameter block, passes up through this call.
      if (instance.TargetWeapon != null)
      {
        stream.WriteByte(18);
        buffer.SetLength(0);
        PBWeaponReinforceResp.Weapon.Serialize(buffer, instance.TargetWeapon);
        uint length = (uint)buffer.Length;
        ProtocolParser.WriteUInt32(stream, length);
        stream.Write(buffer.GetBuffer(), 0, (int)length);
      }
      // Returns the scratch stream to the pool so later nested writes can reuse it.
      ProtocolParser.Stack.Push(buffer);
    }

    public static byte[] SerializeToBytes(PBWeaponReinforceResp instance)
    {
      using (var _stream = new MemoryStream())
      {
        Serialize(_stream, instance);
        return _stream.ToArray();
      }
    }

    public static void SerializeLengthDelimited(Stream stream, PBWeaponReinforceResp instance)
    {
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

    #region implements from PBBase
    public override uint CmdNo
    {
      get
      {
        return (uint)CommandNo.COMMAND_NO;
      }
    }

    /// <summary>
    /// MemoryStream.ToArray still returns the contents after Close, so closing before copying does
    /// not lose the data.
    /// </summary>
    public override byte[] Serializer()
    {
      using (var _stream = new System.IO.MemoryStream())
      {
        PBWeaponReinforceResp.Serialize(_stream, this);
        _stream.Close();
        return _stream.ToArray();
      }
    }

    /// <summary>
    /// Fills this existing instance instead of creating a new one. Fields absent from i_Buffer keep
    /// their previous values, and the same object is returned.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return PBWeaponReinforceResp.Deserialize(i_Buffer, this);
    }

    /// <summary>
    /// Builds a single-line summary ending in a newline. The weapon and parameter sections are
    /// added only when their IsValid checks pass.
    /// </summary>
    public override string GetDesc()
    {
      StringBuilder lstrDesc = new StringBuilder();
      lstrDesc.Append("Status: " + status);
      // The nested status is appended as its raw int, while the outer status prints its enum name,
      // or the number when no member matches.
      if (TargetWeapon.IsValid())
      {
        lstrDesc.Append(" WeapID: " + TargetWeapon.WeaponId);
        lstrDesc.Append(" LV: " + TargetWeapon.Level);
        lstrDesc.Append(" Fatigue: " + TargetWeapon.Fatigue);
        lstrDesc.Append(" RepairBegin: " + PBStrBase.GetDateTime(TargetWeapon.RepairBeginDate));
        lstrDesc.Append(" RepairEnd: " + PBStrBase.GetDateTime(TargetWeapon.RepairEndDate));
        lstrDesc.Append(" Status: " + TargetWeapon.WeaponStatus);
        // This section prints eight of the ten parameter fields. MinBalisticAngle and MaxRange are
        // not included.
        if (TargetWeapon.WeaponReinforceParam.IsValid())
        {
          lstrDesc.Append(" FireInterval: " + TargetWeapon.WeaponReinforceParam.FireInterval);
          lstrDesc.Append(" MuzzleBlur: " + TargetWeapon.WeaponReinforceParam.MuzzleBlur);
          lstrDesc.Append(" DamageToHuman: " + TargetWeapon.WeaponReinforceParam.DamageToHuman);
          lstrDesc.Append(" DamageToMaterial: " + TargetWeapon.WeaponReinforceParam.DamageToMaterial);
          lstrDesc.Append(" DamageAreaMaxRange: " + TargetWeapon.WeaponReinforceParam.DamageAreaMaxRange);
          lstrDesc.Append(" MaxMagazineAmmoCount: " + TargetWeapon.WeaponReinforceParam.MaxMagazineAmmoCount);
          lstrDesc.Append(" MaxSpareAmmoCount: " + TargetWeapon.WeaponReinforceParam.MaxSpareAmmoCount);
          lstrDesc.Append(" MaxBalisticAngle: " + TargetWeapon.WeaponReinforceParam.MaxBalisticAngle);
        }
      }
      return lstrDesc.Append("\n").ToString();
    }
    #endregion
  }
  
}
