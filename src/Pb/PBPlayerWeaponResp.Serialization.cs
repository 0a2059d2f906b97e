/*
 * Reads and writes the protobuf wire form of a weapon list response and its two nested messages.
 * Each key is a single byte that packs field number and wire type as (field << 3) | type. Each
 * type offers the same two kinds of read: whole-stream reads that stop at end of stream, and
 * length-bounded reads that stop at a computed position through ReadUntil and HasMoreBefore.
 * Nested messages are written into a MemoryStream popped from ProtocolParser.Stack, so their
 * length can be written as a prefix before their bytes are copied out. Unrecognised keys are
 * skipped rather than rejected.
 */
using SilentOrbit.ProtocolBuffers;

namespace Pb {

  public partial class PBPlayerWeaponResp
  {

    /// <summary>
    /// Creates a fresh instance and reads the stream to its end. For a message embedded in a larger
    /// stream, use DeserializeLengthDelimited or DeserializeLength, which stop at a limit.
    /// </summary>
    public static PBPlayerWeaponResp Deserialize(System.IO.Stream stream) {
      PBPlayerWeaponResp instance = new PBPlayerWeaponResp();
      Deserialize(stream, instance);
      return instance;
    }

    public static PBPlayerWeaponResp DeserializeLengthDelimited(System.IO.Stream stream) {
      PBPlayerWeaponResp instance = new PBPlayerWeaponResp();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static PBPlayerWeaponResp DeserializeLength(System.IO.Stream stream, int length) {
      PBPlayerWeaponResp instance = new PBPlayerWeaponResp();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// Wrapping the buffer in a MemoryStream makes the whole array one message with no length
    /// prefix.
    /// </summary>
    public static PBPlayerWeaponResp Deserialize(byte[] buffer) {
      PBPlayerWeaponResp instance = new PBPlayerWeaponResp();
      using (System.IO.MemoryStream stream = new System.IO.MemoryStream(buffer)) {
        Deserialize(stream, instance);
      }
      return instance;
    }

    /// <summary>
    /// Fills the caller's instance rather than a new one, so any weapons already in its list stay
    /// and the decoded ones are appended after them.
    /// </summary>
    public static PBPlayerWeaponResp Deserialize(byte[] buffer, PBPlayerWeaponResp instance) {
      using (System.IO.MemoryStream stream = new System.IO.MemoryStream(buffer)) {
        Deserialize(stream, instance);
      }
      return instance;
    }

    public static PBPlayerWeaponResp Deserialize(System.IO.Stream stream, PBPlayerWeaponResp instance) {
      // The list is created only when it is null, so every read path can Add to it without
      // checking.
      if (instance.Weapons == null) {
        instance.Weapons = new System.Collections.Generic.List<PBPlayerWeaponResp.Weapon>();
      }
      // With no length limit, reading ends only when ReadByte returns -1 where a key would start.
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        ReadField(stream, keyByte, instance);
      }
      return instance;
    }

    public static PBPlayerWeaponResp DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerWeaponResp instance) {
      if (instance.Weapons == null) {
        instance.Weapons = new System.Collections.Generic.List<PBPlayerWeaponResp.Weapon>();
      }
      // The varint prefix gives the message length in bytes, and adding the position after the
      // prefix turns it into an absolute end offset. For example, prefix 12 read at offset 3
      // leaves Position at 4, so limit is 16.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      return ReadUntil(stream, limit, instance);
    }

    public static PBPlayerWeaponResp DeserializeLength(System.IO.Stream stream, int length, PBPlayerWeaponResp instance) {
      if (instance.Weapons == null) {
        instance.Weapons = new System.Collections.Generic.List<PBPlayerWeaponResp.Weapon>();
      }
      // The caller supplies the length, which is not on the wire. Position is read here, so the
      // stream must support it.
      long limit = stream.Position + length;
      return ReadUntil(stream, limit, instance);
    }

    private static PBPlayerWeaponResp ReadUntil(System.IO.Stream stream, long limit, PBPlayerWeaponResp instance) {
      // Reads fields until Position reaches the limit exactly; HasMoreBefore throws if a field ran
      // past it.
      while (HasMoreBefore(stream, limit)) {
        ReadField(stream, ReadKeyByte(stream), instance);
      }
      return instance;
    }

    private static void ReadField(System.IO.Stream stream, int keyByte, PBPlayerWeaponResp instance) {
      // Key 10 is field 1 with wire type 2 (1 << 3 | 2), a length-delimited Weapon. Each
      // occurrence adds one element, in wire order.
      if (keyByte == 10) {
        instance.Weapons.Add(PBPlayerWeaponResp.Weapon.DeserializeLengthDelimited(stream));
        return;
      }
      // Any other key is decoded and its value skipped, so messages carrying extra fields still
      // parse. This includes a multi-byte key, whose first byte is passed on.
      SkipUnknownField(stream, keyByte);
    }

    public static void Serialize(System.IO.Stream stream, PBPlayerWeaponResp instance) {
      // A pooled scratch stream holds each Weapon's bytes so their length is known before they are
      // written. It is reset for each weapon and returned to the pool at the end.
      System.IO.MemoryStream message = ProtocolParser.Stack.Pop();
      // A null list writes nothing, which reads back as an empty list because deserialization
      // creates one.
      if (instance.Weapons != null) {
        foreach (PBPlayerWeaponResp.Weapon weapon in instance.Weapons) {
          stream.WriteByte(10);
          message.SetLength(0L);
          PBPlayerWeaponResp.Weapon.Serialize(message, weapon);
          // GetBuffer returns the backing array, which can be longer than the data, so only the
          // first length bytes are copied.
          uint length = (uint)message.Length;
          ProtocolParser.WriteUInt32(stream, length);
          stream.Write(message.GetBuffer(), 0, (int)length);
        }
      }
      ProtocolParser.Stack.Push(message);
    }

    /// <summary>
    /// Serialize writes no length prefix; the MemoryStream collects its bytes for ToArray.
    /// </summary>
    public static byte[] SerializeToBytes(PBPlayerWeaponResp instance) {
      using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
        Serialize(stream, instance);
        return stream.ToArray();
      }
    }

    public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerWeaponResp instance) {
      // Serializes into a separate array first, because the varint length prefix must come before
      // the bytes and their count isn't known until then.
      byte[] data = SerializeToBytes(instance);
      ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Returns true below the limit and false exactly at it. It throws when a field read moved past
    /// the limit, meaning a field's encoded size disagreed with the enclosing length.
    /// </summary>
    private static bool HasMoreBefore(System.IO.Stream stream, long limit) {
      if (stream.Position < limit) {
        return true;
      }
      if (stream.Position == limit) {
        return false;
      }
      throw new ProtocolBufferException("Read past max limit");
    }

    private static int ReadKeyByte(System.IO.Stream stream) {
      // Inside a length-bounded message, end of stream before the limit is an error, unlike the
      // unbounded Deserialize loop where -1 ends the message.
      int keyByte = stream.ReadByte();
      if (keyByte == -1) {
        throw new System.IO.EndOfStreamException();
      }
      return keyByte;
    }

    private static void SkipUnknownField(System.IO.Stream stream, int keyByte) {
      // ReadKey continues from the first byte already consumed and decodes the rest of a varint
      // key if there is one. SkipKey then moves past a value of that key's wire type.
      Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
      // Field number 0 is not valid in protobuf, so a zero field means the reader has lost its
      // place in the data.
      if (key.Field == 0u) {
        throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
      }
      ProtocolParser.SkipKey(stream, key);
    }

    public partial class WeaponReinforceParam {

      public static PBPlayerWeaponResp.WeaponReinforceParam Deserialize(System.IO.Stream stream) {
        PBPlayerWeaponResp.WeaponReinforceParam instance = new PBPlayerWeaponResp.WeaponReinforceParam();
        Deserialize(stream, instance);
        return instance;
      }

      public static PBPlayerWeaponResp.WeaponReinforceParam DeserializeLengthDelimited(System.IO.Stream stream) {
        PBPlayerWeaponResp.WeaponReinforceParam instance = new PBPlayerWeaponResp.WeaponReinforceParam();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static PBPlayerWeaponResp.WeaponReinforceParam DeserializeLength(System.IO.Stream stream, int length) {
        PBPlayerWeaponResp.WeaponReinforceParam instance = new PBPlayerWeaponResp.WeaponReinforceParam();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static PBPlayerWeaponResp.WeaponReinforceParam Deserialize(byte[] buffer) {
        PBPlayerWeaponResp.WeaponReinforceParam instance = new PBPlayerWeaponResp.WeaponReinforceParam();
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(buffer)) {
          Deserialize(stream, instance);
        }
        return instance;
      }

      public static PBPlayerWeaponResp.WeaponReinforceParam Deserialize(byte[] buffer, PBPlayerWeaponResp.WeaponReinforceParam instance) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(buffer)) {
          Deserialize(stream, instance);
        }
        return instance;
      }

      public static PBPlayerWeaponResp.WeaponReinforceParam Deserialize(System.IO.Stream stream, PBPlayerWeaponResp.WeaponReinforceParam instance) {
        // One BinaryReader serves every fixed32 float read, while keys and varints are read from
        // the stream directly; both advance the same stream position.
        System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1) {
            break;
          }
          ReadField(stream, reader, keyByte, instance);
        }
        return instance;
      }

      public static PBPlayerWeaponResp.WeaponReinforceParam DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerWeaponResp.WeaponReinforceParam instance) {
        System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadUntil(stream, reader, limit, instance);
      }

      public static PBPlayerWeaponResp.WeaponReinforceParam DeserializeLength(System.IO.Stream stream, int length, PBPlayerWeaponResp.WeaponReinforceParam instance) {
        System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
        long limit = stream.Position + length;
        return ReadUntil(stream, reader, limit, instance);
      }

      private static PBPlayerWeaponResp.WeaponReinforceParam ReadUntil(System.IO.Stream stream, System.IO.BinaryReader reader, long limit, PBPlayerWeaponResp.WeaponReinforceParam instance) {
        while (HasMoreBefore(stream, limit)) {
          ReadField(stream, reader, ReadKeyByte(stream), instance);
        }
        return instance;
      }

      private static void ReadField(System.IO.Stream stream, System.IO.BinaryReader reader, int keyByte, PBPlayerWeaponResp.WeaponReinforceParam instance) {
        // Keys ending in wire type 5 (13 = 1 << 3 | 5, 21 = 2 << 3 | 5, and so on) carry a 4-byte
        // little-endian float, which ReadSingle consumes. Keys 48 and 56 are fields 6 and 7 with
        // wire type 0 and are read as varints.
        switch (keyByte) {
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
          case 48:
            // The 64-bit varint is cut to its low 32 bits. So a negative int written as a 10-byte
            // varint, such as -1 sent as 0xFFFFFFFFFFFFFFFF, comes back as -1.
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

      public static void Serialize(System.IO.Stream stream, PBPlayerWeaponResp.WeaponReinforceParam instance) {
        // Every field is written on each call, zeros included, in field-number order from 1 to 10.
        // Each key byte goes to the stream, and its value follows through the writer or
        // ProtocolParser.
        System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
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
        // Casting int to ulong sign-extends, so a negative count takes 10 varint bytes.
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

      public static byte[] SerializeToBytes(PBPlayerWeaponResp.WeaponReinforceParam instance) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
          Serialize(stream, instance);
          return stream.ToArray();
        }
      }

      public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerWeaponResp.WeaponReinforceParam instance) {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
    }

    public partial class Weapon {

      public static PBPlayerWeaponResp.Weapon Deserialize(System.IO.Stream stream) {
        PBPlayerWeaponResp.Weapon instance = new PBPlayerWeaponResp.Weapon();
        Deserialize(stream, instance);
        return instance;
      }

      public static PBPlayerWeaponResp.Weapon DeserializeLengthDelimited(System.IO.Stream stream) {
        PBPlayerWeaponResp.Weapon instance = new PBPlayerWeaponResp.Weapon();
        DeserializeLengthDelimited(stream, instance);
        return instance;
      }

      public static PBPlayerWeaponResp.Weapon DeserializeLength(System.IO.Stream stream, int length) {
        PBPlayerWeaponResp.Weapon instance = new PBPlayerWeaponResp.Weapon();
        DeserializeLength(stream, length, instance);
        return instance;
      }

      public static PBPlayerWeaponResp.Weapon Deserialize(byte[] buffer) {
        PBPlayerWeaponResp.Weapon instance = new PBPlayerWeaponResp.Weapon();
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(buffer)) {
          Deserialize(stream, instance);
        }
        return instance;
      }

      public static PBPlayerWeaponResp.Weapon Deserialize(byte[] buffer, PBPlayerWeaponResp.Weapon instance) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(buffer)) {
          Deserialize(stream, instance);
        }
        return instance;
      }

      /// <summary>
      /// Nothing needs creating here, and fields absent from the data keep whatever the instance
      /// already held.
      /// </summary>
      public static PBPlayerWeaponResp.Weapon Deserialize(System.IO.Stream stream, PBPlayerWeaponResp.Weapon instance) {
        while (true) {
          int keyByte = stream.ReadByte();
          if (keyByte == -1) {
            break;
          }
          ReadField(stream, keyByte, instance);
        }
        return instance;
      }

      public static PBPlayerWeaponResp.Weapon DeserializeLengthDelimited(System.IO.Stream stream, PBPlayerWeaponResp.Weapon instance) {
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        return ReadUntil(stream, limit, instance);
      }

      public static PBPlayerWeaponResp.Weapon DeserializeLength(System.IO.Stream stream, int length, PBPlayerWeaponResp.Weapon instance) {
        long limit = stream.Position + length;
        return ReadUntil(stream, limit, instance);
      }

      private static PBPlayerWeaponResp.Weapon ReadUntil(System.IO.Stream stream, long limit, PBPlayerWeaponResp.Weapon instance) {
        while (HasMoreBefore(stream, limit)) {
          ReadField(stream, ReadKeyByte(stream), instance);
        }
        return instance;
      }

      private static void ReadField(System.IO.Stream stream, int keyByte, PBPlayerWeaponResp.Weapon instance) {
        // Keys 8 to 80 are fields 1 to 10 with wire type 0 (field << 3), each a varint cast down
        // to the property's type. Key 90 is field 11 with wire type 2, the nested reinforce
        // parameters.
        switch (keyByte) {
          case 8:
            instance.Id = (long)ProtocolParser.ReadUInt64(stream);
            return;
          case 16:
            instance.WeaponId = (int)ProtocolParser.ReadUInt64(stream);
            return;
          case 24:
            instance.Level = (int)ProtocolParser.ReadUInt64(stream);
            return;
          case 32:
            instance.Fatigue = (int)ProtocolParser.ReadUInt64(stream);
            return;
          case 40:
            instance.RepairBeginDate = (long)ProtocolParser.ReadUInt64(stream);
            return;
          case 48:
            instance.RepairEndDate = (long)ProtocolParser.ReadUInt64(stream);
            return;
          case 56:
            instance.WeaponStatus = (int)ProtocolParser.ReadUInt64(stream);
            return;
          case 64:
            // The enum cast does not check the value, so numbers with no named WeaponType member
            // are kept as they are.
            instance.WeaponType = (PBPlayerWeaponResp.WeaponType)(int)ProtocolParser.ReadUInt64(stream);
            return;
          case 72:
            instance.RepairSec = (int)ProtocolParser.ReadUInt64(stream);
            return;
          case 80:
            instance.RepairMedal = (int)ProtocolParser.ReadUInt64(stream);
            return;
          case 90:
            // A repeated field 11 merges into the existing object instead of replacing it,
            // overwriting only the fields it contains.
            if (instance.WeaponReinforceParam == null) {
              instance.WeaponReinforceParam = PBPlayerWeaponResp.WeaponReinforceParam.DeserializeLengthDelimited(stream);
            } else {
              PBPlayerWeaponResp.WeaponReinforceParam.DeserializeLengthDelimited(stream, instance.WeaponReinforceParam);
            }
            return;
        }
        SkipUnknownField(stream, keyByte);
      }

      public static void Serialize(System.IO.Stream stream, PBPlayerWeaponResp.Weapon instance) {
        // Pops a scratch stream separate from the one PBPlayerWeaponResp.Serialize is holding, so
        // writing this weapon's nested message doesn't overwrite the outer buffer.
        System.IO.MemoryStream message = ProtocolParser.Stack.Pop();
        stream.WriteByte(8);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
        stream.WriteByte(16);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.WeaponId);
        stream.WriteByte(24);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Level);
        stream.WriteByte(32);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.Fatigue);
        stream.WriteByte(40);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.RepairBeginDate);
        stream.WriteByte(48);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.RepairEndDate);
        stream.WriteByte(56);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.WeaponStatus);
        stream.WriteByte(64);
        ProtocolParser.WriteUInt64(stream, (ulong)(int)instance.WeaponType);
        stream.WriteByte(72);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.RepairSec);
        stream.WriteByte(80);
        ProtocolParser.WriteUInt64(stream, (ulong)instance.RepairMedal);
        // This check comes after fields 1 to 10 are written, so a null value throws after part of
        // the message has already reached the stream.
        if (instance.WeaponReinforceParam == null) {
          throw new System.ArgumentNullException("WeaponReinforceParam", "Required by proto specification.");
        }
        stream.WriteByte(90);
        message.SetLength(0L);
        PBPlayerWeaponResp.WeaponReinforceParam.Serialize(message, instance.WeaponReinforceParam);
        // The nested byte count is written as a varint prefix, followed by that many bytes from
        // the scratch buffer.
        uint length = (uint)message.Length;
        ProtocolParser.WriteUInt32(stream, length);
        stream.Write(message.GetBuffer(), 0, (int)length);
        ProtocolParser.Stack.Push(message);
      }

      public static byte[] SerializeToBytes(PBPlayerWeaponResp.Weapon instance) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
          Serialize(stream, instance);
          return stream.ToArray();
        }
      }

      /// <summary>
      /// Serializes to an array first so the length prefix can be written ahead of the bytes.
      /// </summary>
      public static void SerializeLengthDelimited(System.IO.Stream stream, PBPlayerWeaponResp.Weapon instance) {
        byte[] data = SerializeToBytes(instance);
        ProtocolParser.WriteUInt32(stream, (uint)data.Length);
        stream.Write(data, 0, data.Length);
      }
    }
  }
}
