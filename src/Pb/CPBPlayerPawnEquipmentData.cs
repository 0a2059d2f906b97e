/*
 * Encodes and decodes five numbered weapon slots (0 to 4) of integer, float and 64-bit values in
 * the Protocol Buffers wire format, using SilentOrbit's ProtocolParser. The three Deserialize
 * loops share one scheme. One-byte tags (fields 1 to 15) are matched on the raw byte, longer tags
 * are decoded by ReadKey and matched on field number, and unlisted fields go to SkipKey. The loops
 * differ only in where they stop: end of stream, a varint length prefix, or a caller-given length.
 * Serialize writes fixed tag bytes followed by varint integers or 4-byte little-endian floats, and
 * SerializeToBytes, SerializeLengthDelimited and Serializer wrap it. Overloads that take an
 * instance merge into it without clearing it.
 */
using SilentOrbit.ProtocolBuffers;

namespace Pb {

  /// <summary>
  /// Derives from PBBase, whose Serializer and Deserializer overrides below route to the static
  /// methods of this class. The Serializable attribute only marks the type for .NET runtime
  /// serialization and has no effect on the protobuf encoding.
  /// </summary>
  [global::System.Serializable]
    public class CPBPlayerPawnEquipmentData : PBBase {
    /// <summary>
    /// Clear runs here so a new instance starts with every numeric property at zero and
    /// carriedBoostItems as an empty list rather than null. The Deserialize overloads that create
    /// an instance rely on this, because they only overwrite fields present in the input.
    /// </summary>
    public CPBPlayerPawnEquipmentData() {
      Clear();
    }

    /// <summary>
    /// Copies through CopyFrom, so a null argument leaves the new instance in the cleared state.
    /// Numeric values are copied, but carriedBoostItems ends up as the same list object as the
    /// source's.
    /// </summary>
    public CPBPlayerPawnEquipmentData(CPBPlayerPawnEquipmentData i_Data) {
      CopyFrom(i_Data);
    }


    /// <summary>
    /// Creates a cleared instance and decodes into it until the stream reports end of data, so
    /// everything left in the stream is treated as one message. Use the length-based overloads when
    /// more data follows in the same stream.
    /// </summary>
    public static CPBPlayerPawnEquipmentData Deserialize(global::System.IO.Stream stream) {
      CPBPlayerPawnEquipmentData instance = new CPBPlayerPawnEquipmentData();
      CPBPlayerPawnEquipmentData.Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Reads a varint length prefix first and stops exactly at that boundary, leaving the stream
    /// just after this message. Pairs with SerializeLengthDelimited.
    /// </summary>
    public static CPBPlayerPawnEquipmentData DeserializeLengthDelimited(global::System.IO.Stream stream) {
      CPBPlayerPawnEquipmentData instance = new CPBPlayerPawnEquipmentData();
      CPBPlayerPawnEquipmentData.DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// Decodes exactly length bytes from the current position into a new instance, for callers that
    /// already know the message size. The stream must support Position.
    /// </summary>
    public static CPBPlayerPawnEquipmentData DeserializeLength(global::System.IO.Stream stream, int length) {
      CPBPlayerPawnEquipmentData instance = new CPBPlayerPawnEquipmentData();
      CPBPlayerPawnEquipmentData.DeserializeLength(stream, length, instance);
      return instance;
    }

    /// <summary>
    /// Wraps the buffer in a MemoryStream so the end of the array marks the end of the message. An
    /// empty array yields a freshly cleared instance, and a null array makes the MemoryStream
    /// constructor throw.
    /// </summary>
    public static CPBPlayerPawnEquipmentData Deserialize(byte[] buffer) {
      CPBPlayerPawnEquipmentData instance = new CPBPlayerPawnEquipmentData();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        CPBPlayerPawnEquipmentData.Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// Merges the buffer into the given instance and returns that same object. Properties whose
    /// fields are absent from the buffer keep their previous values, so call Clear first for a
    /// clean decode.
    /// </summary>
    public static CPBPlayerPawnEquipmentData Deserialize(byte[] buffer, CPBPlayerPawnEquipmentData instance) {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        return CPBPlayerPawnEquipmentData.Deserialize(ms, instance);
    }

    /// <summary>
    /// Reads tag after tag until ReadByte returns -1, writing each decoded value into instance. A
    /// field repeated in the input overwrites the earlier value, so the last occurrence wins.
    /// </summary>
    public static CPBPlayerPawnEquipmentData Deserialize(global::System.IO.Stream stream, CPBPlayerPawnEquipmentData instance) {
      // BinaryReader.ReadSingle consumes four little-endian bytes for each Fixed32 value,
      // interleaved with the tag and varint bytes read directly from the same stream.
      global::System.IO.BinaryReader br = new global::System.IO.BinaryReader(stream);
      // The loop exits only through the break on end of stream or through an exception. Each
      // handled case ends in continue to fetch the next tag.
      while (true)
      {
        // A -1 read where a tag should start ends the message normally. BinaryReader.ReadSingle
        // throws EndOfStreamException if fewer than four bytes remain for a float.
        int t = stream.ReadByte();
        if (t == -1)
          break;
        // Fast path for tags that fit in one byte. The byte is (field << 3) | wire type, so 8 is
        // field 1 varint, 29 is 3 << 3 | 5 (field 3, Fixed32) and 120 is field 15 varint. Two-byte
        // tags start with a byte of 128 or more, so they never match here.
        switch (t)
        {
          // Varint value. ReadUInt64 returns 64 bits and the int cast keeps the low 32 in an
          // unchecked context. A value written from -1 (ten varint bytes, 0xFFFFFFFFFFFFFFFF)
          // therefore reads back as -1, and 300 arrives as the bytes AC 02.
          case 8:
            instance.weaponSlot0_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          // 16 is 2 << 3 | 0, field 2 as a varint.
          case 16:
            instance.weaponSlot0_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          // Wire type 5: the tag announces a 4-byte value, read as an IEEE single in little-endian
          // order. For example, the bytes 00 00 80 3F give 1.0f.
          case 29:
            instance.weaponSlot0_Deterioration = br.ReadSingle();
            continue;
          // 53 is 6 << 3 | 5. Fields 4 and 5 have no case, so if they appear their tags fall
          // through to ReadKey, and the default branch of the field-number switch skips them.
          case 53:
            instance.weaponSlot0_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 56:
          
            continue;
          case 69:
            // 69 is 8 << 3 | 5. The same number 69 is also a case in the field-number switch
            // below, where it means field 69; the two switches test different values and do not
            // clash.
            instance.weaponSlot0_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 77:
            instance.weaponSlot0_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 85:
            instance.weaponSlot0_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          // 88 is 11 << 3 | 0, a varint count.
          case 88:
            instance.weaponSlot0_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 96:
            instance.weaponSlot0_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          // 109 is 13 << 3 | 5, a Fixed32 float.
          case 109:
            instance.weaponSlot0_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          // 112 and 120 are fields 14 and 15, the last ones whose tag fits in a single byte. Field
          // 16 and up need the ReadKey path.
          case 112:
            instance.weaponSlot1_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          // 120 is 15 << 3 | 0.
          case 120:
            instance.weaponSlot1_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
        }

        // Reached only when the byte was not a listed one-byte tag. ReadKey takes that first byte
        // and reads any continuation bytes to rebuild the full key; for the bytes 133, 1 it gets
        // (133 − 128) + 1 × 128 = 133, which is field 16 with wire type 5.
        Key key = ProtocolParser.ReadKey((byte)t, stream);
        // Field-number dispatch for every tag that did not match a raw byte above.
        switch (key.Field)
        {
          // Field number 0 is never valid in protobuf and shows up when the stream is out of step.
          // A stray 0x00 byte, for example, decodes to field 0, so decoding stops with an
          // exception instead of guessing.
          case 0:
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          // Here 16 is a field number decoded from the key, not a raw byte, so it is unrelated to
          // the raw-byte case 16 above, which is field 2.
          case 16:
            // The float is read only when the key declares Fixed32, matching the 4-byte form that
            // Serialize writes for this field.
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_Deterioration = br.ReadSingle();
            continue;
          // On the wire, field 17 uses the tag bytes 141, 1 (13 + 128 = 141 = 17 << 3 | 5).
          case 17:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 18:
            if (key.WireType != Wire.Varint)
              break;
            continue;
          case 19:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 20:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 21:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          // Field 22 is a varint count (tag bytes 176, 1). The wire-type check keeps ReadUInt64
          // from running on a key that declared a different encoding.
          case 22:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot1_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 23:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot1_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          // Slot 2 begins at field 25, written as the tag bytes 200, 1 (72 + 128 = 200, and 200 >>
          // 3 = 25 with wire type 0).
          case 25:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 27:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_Deterioration = br.ReadSingle();
            continue;
          case 28:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 29:
            if (key.WireType != Wire.Varint)
              break;
            continue;
          case 30:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 31:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 32:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 33:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 34:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 35:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          // Slot 3 begins at field 36 (tag bytes 160, 2: 32 + 256 = 288, and 288 >> 3 = 36).
          case 36:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 37:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 38:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_Deterioration = br.ReadSingle();
            continue;
          case 39:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 40:
            if (key.WireType != Wire.Varint)
              break;
            continue;
          case 41:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 42:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 43:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 44:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 45:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 46:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          // Slot 4 begins at field 47 (tag bytes 248, 2: 120 + 256 = 376, and 376 >> 3 = 47).
          case 47:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 49:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_Deterioration = br.ReadSingle();
            continue;
          case 50:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 51:
            if (key.WireType != Wire.Varint)
              break;
            continue;
          case 52:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          // This is field 53; the raw byte 53 in the first switch is field 6. Slot 4's float
          // fields use Fixed32 like the other slots.
          case 53:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 54:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 55:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 56:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 57:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          // Fields 66 to 70 hold one 64-bit value per slot, 66 for slot 0 up to 70 for slot 4. The
          // long cast keeps all 64 bits, so negative values written through the ulong cast come
          // back unchanged.
          case 66:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot0_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 67:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot1_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 68:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          // Field 69 is slot 3's 64-bit value. It is unrelated to the raw byte 69 in the first
          // switch, which is field 8.
          case 69:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 70:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          // Fields 71 to 75 hold one state value per slot, in the same slot order as fields 66 to
          // 70.
          case 71:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot0_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 72:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot1_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 73:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 74:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 75:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          // Field numbers with no case here, such as 4, 5 or 58 to 65, are handed to SkipKey with
          // their key, so the value is stepped over according to its wire type before the next
          // tag.
          default:
            ProtocolParser.SkipKey(stream, key);
            break;
        }
      }
      // Returns the same object that was passed in, now filled.
      return instance;
    }

    /// <summary>
    /// Bounded variant: the message ends at a limit computed from a varint length prefix rather
    /// than at end of stream, so one message can be read out of a stream that holds several. The
    /// stream must support Position.
    /// </summary>
    public static CPBPlayerPawnEquipmentData DeserializeLengthDelimited(global::System.IO.Stream stream, CPBPlayerPawnEquipmentData instance) {
      global::System.IO.BinaryReader br = new global::System.IO.BinaryReader(stream);
      // Reads the length prefix as a varint. For a 10-byte body written at position 100, the
      // prefix byte 0x0A moves the stream to 101, and limit becomes 111.
      long limit = ProtocolParser.ReadUInt32(stream);
      // Adding the position after the prefix, not before it, is what places the limit one byte
      // past the body's last byte.
      limit += stream.Position;
      while (true)
      {
        // The boundary check runs before each tag. Landing exactly on limit ends the message;
        // going past it means the last value ran over the declared length. For example, with limit
        // 111, a tag at 108 whose float runs to 113 causes a throw.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
        }
        // Each tag starts with one byte read directly from the stream.
        int t = stream.ReadByte();
        // Unlike the unbounded Deserialize, running out of data before limit means the message was
        // cut short, so it is an error rather than a normal end.
        if (t == -1)
          throw new global::System.IO.EndOfStreamException();
        // Same one-byte tag table as in Deserialize(stream, instance). The three Deserialize
        // bodies must list the same cases, or they will decode the same bytes differently.
        switch (t)
        {
          case 8:
            instance.weaponSlot0_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.weaponSlot0_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 29:
            instance.weaponSlot0_Deterioration = br.ReadSingle();
            continue;
          case 53:
            instance.weaponSlot0_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 56:
          
            continue;
          case 69:
            instance.weaponSlot0_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 77:
            instance.weaponSlot0_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 85:
            instance.weaponSlot0_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 88:
            instance.weaponSlot0_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 96:
            instance.weaponSlot0_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 109:
            instance.weaponSlot0_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          case 112:
            instance.weaponSlot1_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 120:
            instance.weaponSlot1_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
        }

        // Multi-byte tags are decoded and matched exactly as in the unbounded loop.
        Key key = ProtocolParser.ReadKey((byte)t, stream);
        switch (key.Field)
        {
          // Field 0 again marks a stream that is out of step.
          case 0:
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          case 16:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_Deterioration = br.ReadSingle();
            continue;
          case 17:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 18:
            if (key.WireType != Wire.Varint)
              break;
            continue;
          case 19:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 20:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 21:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 22:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot1_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 23:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot1_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          case 25:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 27:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_Deterioration = br.ReadSingle();
            continue;
          case 28:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 29:
            if (key.WireType != Wire.Varint)
              break;
            continue;
          case 30:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 31:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 32:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 33:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 34:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 35:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          case 36:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 37:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 38:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_Deterioration = br.ReadSingle();
            continue;
          case 39:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 40:
            if (key.WireType != Wire.Varint)
              break;
            continue;
          case 41:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 42:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 43:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 44:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 45:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 46:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          case 47:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 49:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_Deterioration = br.ReadSingle();
            continue;
          case 50:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 51:
            if (key.WireType != Wire.Varint)
              break;
            continue;
          case 52:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 53:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 54:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 55:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 56:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 57:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          case 66:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot0_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 67:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot1_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 68:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 69:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 70:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 71:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot0_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 72:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot1_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 73:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 74:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 75:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          // Unknown fields are skipped, and the limit check at the top of the loop then catches a
          // skipped value that runs past the end of the message.
          default:
            ProtocolParser.SkipKey(stream, key);
            break;
        }
      }
      // On return, the stream sits exactly at limit, ready for whatever follows the message.
      return instance;
    }

    /// <summary>
    /// Works like DeserializeLengthDelimited, but the caller supplies the body length, so no prefix
    /// is read. A length of 0 returns instance unchanged at once, and a negative length throws on
    /// the first check.
    /// </summary>
    public static CPBPlayerPawnEquipmentData DeserializeLength(global::System.IO.Stream stream, int length, CPBPlayerPawnEquipmentData instance) {
      global::System.IO.BinaryReader br = new global::System.IO.BinaryReader(stream);
      // For a 25-byte body at position 40, limit is 65. The loop stops when Position reaches 65
      // and throws if a value overruns it.
      long limit = stream.Position + length;
      while (true)
      {
        // Same overrun rule as in DeserializeLengthDelimited.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new ProtocolBufferException("Read past max limit");
        }
        // End of data before limit means fewer than length bytes were available.
        int t = stream.ReadByte();
        if (t == -1)
          throw new global::System.IO.EndOfStreamException();
        // One-byte tags, matching the other two Deserialize methods.
        switch (t)
        {
          case 8:
            instance.weaponSlot0_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.weaponSlot0_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 29:
            instance.weaponSlot0_Deterioration = br.ReadSingle();
            continue;
          case 53:
            instance.weaponSlot0_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 56:
          
            continue;
          case 69:
            instance.weaponSlot0_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 77:
            instance.weaponSlot0_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 85:
            instance.weaponSlot0_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 88:
            instance.weaponSlot0_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 96:
            instance.weaponSlot0_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 109:
            instance.weaponSlot0_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          case 112:
            instance.weaponSlot1_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 120:
            instance.weaponSlot1_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
        }

        // Two-byte tags, again the same table.
        Key key = ProtocolParser.ReadKey((byte)t, stream);
        switch (key.Field)
        {
          case 0:
            throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
          case 16:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_Deterioration = br.ReadSingle();
            continue;
          case 17:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 18:
            if (key.WireType != Wire.Varint)
              break;
            continue;
          case 19:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 20:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 21:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 22:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot1_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 23:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot1_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot1_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          case 25:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 26:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 27:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_Deterioration = br.ReadSingle();
            continue;
          case 28:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 29:
            if (key.WireType != Wire.Varint)
              break;
            continue;
          case 30:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 31:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 32:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 33:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 34:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 35:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot2_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          case 36:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 37:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 38:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_Deterioration = br.ReadSingle();
            continue;
          case 39:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 40:
            if (key.WireType != Wire.Varint)
              break;
            continue;
          case 41:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 42:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 43:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 44:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 45:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 46:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot3_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          case 47:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_Id = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 48:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_Lv = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 49:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_Deterioration = br.ReadSingle();
            continue;
          case 50:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceFireInterval = br.ReadSingle();
            continue;
          case 51:
            if (key.WireType != Wire.Varint)
              break;
            continue;
          case 52:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceDamageToHuman = br.ReadSingle();
            continue;
          case 53:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 54:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 55:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 56:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 57:
            if (key.WireType != Wire.Fixed32)
              break;
            instance.weaponSlot4_ReinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          case 66:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot0_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 67:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot1_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 68:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 69:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 70:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_BelongingId = (long)ProtocolParser.ReadUInt64(stream);
            continue;
          case 71:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot0_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 72:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot1_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 73:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot2_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 74:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot3_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          case 75:
            if (key.WireType != Wire.Varint)
              break;
            instance.weaponSlot4_State = (int)ProtocolParser.ReadUInt64(stream);
            continue;
          // Field numbers that are not listed are skipped, and the overrun check at the top of the
          // loop still guards the limit.
          default:
            ProtocolParser.SkipKey(stream, key);
            break;
        }
      }
      // Returns the instance it filled, with the stream left at limit.
      return instance;
    }
    
    /// <summary>
    /// Writes the slot fields one after another with no check for zero, so a cleared instance still
    /// produces tags and zero values for them. Each value follows its tag bytes immediately. The
    /// order between different fields does not matter to the Deserialize methods, which match each
    /// tag on its own.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, CPBPlayerPawnEquipmentData instance) {
      // Floats go through BinaryWriter, which emits four little-endian bytes into the same stream
      // right after the tag written by WriteByte.
      global::System.IO.BinaryWriter bw = new global::System.IO.BinaryWriter(stream);
      global::System.IO.MemoryStream msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Tag 8 is field 1 << 3 | wire type 0 (varint). The int is widened to ulong, so a negative
      // id is sign-extended and takes ten varint bytes.
      stream.WriteByte(8);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot0_Id);
      stream.WriteByte(16);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot0_Lv);
      // Tag 29 is 3 << 3 | 5 for a Fixed32 float, matching case 29 in the decoder's one-byte
      // switch.
      stream.WriteByte(29);
      bw.Write(instance.weaponSlot0_Deterioration);
      stream.WriteByte(53);
      bw.Write(instance.weaponSlot0_ReinforceFireInterval);
      stream.WriteByte(56);
      
      // 69 = 8 << 3 | 5, 77 = 9 << 3 | 5 and 85 = 10 << 3 | 5: three Fixed32 floats in a row.
      stream.WriteByte(69);
      bw.Write(instance.weaponSlot0_ReinforceDamageToHuman);
      stream.WriteByte(77);
      bw.Write(instance.weaponSlot0_ReinforceDamageToMaterial);
      stream.WriteByte(85);
      bw.Write(instance.weaponSlot0_ReinforceDamageAreaMaxRange);
      // Tags 88 and 96 are fields 11 and 12 as varints; 109 is field 13 as Fixed32.
      stream.WriteByte(88);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot0_ReinforceMaxMagazineAmmoCount);
      stream.WriteByte(96);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot0_ReinforceMaxSpareAmmoCount);
      stream.WriteByte(109);
      bw.Write(instance.weaponSlot0_ReinforceMaxBalisticAngle);
      // Fields above 15 need a two-byte varint tag. 144, 4 decodes to (144 − 128) + 4 × 128 = 528,
      // and 528 >> 3 = 66 with wire type 0, slot 0's 64-bit field. It is written here beside slot
      // 0's other fields rather than in field-number order.
      stream.WriteByte(144);
      stream.WriteByte(4);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot0_BelongingId);
      // 184, 4 decodes to 56 + 512 = 568 = 71 << 3 | 0, slot 0's state field.
      stream.WriteByte(184);
      stream.WriteByte(4);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot0_State);
      // Slot 1 starts with fields 14 and 15, the last one-byte tags (112 and 120).
      stream.WriteByte(112);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot1_Id);
      stream.WriteByte(120);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot1_Lv);
      // Field 16 is the first whose tag needs two bytes, since 16 << 3 = 128 no longer fits in
      // seven bits. 133, 1 is 5 + 128 = 133 = 16 << 3 | 5.
      stream.WriteByte(133);
      stream.WriteByte(1);
      bw.Write(instance.weaponSlot1_Deterioration);
      stream.WriteByte(141);
      stream.WriteByte(1);
      bw.Write(instance.weaponSlot1_ReinforceFireInterval);
      stream.WriteByte(144);
      stream.WriteByte(1);
      
      // 157, 1 = 29 + 128 = 157 = 19 << 3 | 5. The next two floats are fields 20 and 21, with
      // first bytes 165 and 173.
      stream.WriteByte(157);
      stream.WriteByte(1);
      bw.Write(instance.weaponSlot1_ReinforceDamageToHuman);
      stream.WriteByte(165);
      stream.WriteByte(1);
      bw.Write(instance.weaponSlot1_ReinforceDamageToMaterial);
      stream.WriteByte(173);
      stream.WriteByte(1);
      bw.Write(instance.weaponSlot1_ReinforceDamageAreaMaxRange);
      // 176, 1 = 48 + 128 = 176 = 22 << 3 | 0, a varint count. The 184, 1 below is field 23 in the
      // same way.
      stream.WriteByte(176);
      stream.WriteByte(1);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot1_ReinforceMaxMagazineAmmoCount);
      stream.WriteByte(184);
      stream.WriteByte(1);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot1_ReinforceMaxSpareAmmoCount);
      // 197, 1 = 69 + 128 = 197 = 24 << 3 | 5, a Fixed32 float.
      stream.WriteByte(197);
      stream.WriteByte(1);
      bw.Write(instance.weaponSlot1_ReinforceMaxBalisticAngle);
      // 152, 4 = 24 + 512 = 536 = 67 << 3, and 192, 4 below is 576 = 72 << 3. These are slot 1's
      // 64-bit and state fields.
      stream.WriteByte(152);
      stream.WriteByte(4);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot1_BelongingId);
      stream.WriteByte(192);
      stream.WriteByte(4);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot1_State);
      // Slot 2 spans fields 25 to 35 plus 68 and 73. 200, 1 = 72 + 128 = 200 = 25 << 3 | 0.
      stream.WriteByte(200);
      stream.WriteByte(1);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot2_Id);
      stream.WriteByte(208);
      stream.WriteByte(1);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot2_Lv);
      // 221, 1 = 93 + 128 = 221 = 27 << 3 | 5. The same first byte 221 appears again below with a
      // second byte of 2 for field 43 (93 + 256 = 349), so the second byte is what tells them
      // apart.
      stream.WriteByte(221);
      stream.WriteByte(1);
      bw.Write(instance.weaponSlot2_Deterioration);
      stream.WriteByte(229);
      stream.WriteByte(1);
      bw.Write(instance.weaponSlot2_ReinforceFireInterval);
      stream.WriteByte(232);
      stream.WriteByte(1);
      
      stream.WriteByte(245);
      stream.WriteByte(1);
      bw.Write(instance.weaponSlot2_ReinforceDamageToHuman);
      stream.WriteByte(253);
      stream.WriteByte(1);
      bw.Write(instance.weaponSlot2_ReinforceDamageToMaterial);
      // The second tag byte rises to 2 once the key passes 255: 133, 2 = 5 + 256 = 261 = 32 << 3 |
      // 5.
      stream.WriteByte(133);
      stream.WriteByte(2);
      bw.Write(instance.weaponSlot2_ReinforceDamageAreaMaxRange);
      stream.WriteByte(136);
      stream.WriteByte(2);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot2_ReinforceMaxMagazineAmmoCount);
      stream.WriteByte(144);
      stream.WriteByte(2);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot2_ReinforceMaxSpareAmmoCount);
      stream.WriteByte(157);
      stream.WriteByte(2);
      bw.Write(instance.weaponSlot2_ReinforceMaxBalisticAngle);
      // 160, 4 = 32 + 512 = 544 = 68 << 3, and 200, 4 below is 584 = 73 << 3.
      stream.WriteByte(160);
      stream.WriteByte(4);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot2_BelongingId);
      stream.WriteByte(200);
      stream.WriteByte(4);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot2_State);
      // Slot 3 spans fields 36 to 46 plus 69 and 74. 160, 2 = 32 + 256 = 288 = 36 << 3 | 0.
      stream.WriteByte(160);
      stream.WriteByte(2);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot3_Id);
      stream.WriteByte(168);
      stream.WriteByte(2);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot3_Lv);
      stream.WriteByte(181);
      stream.WriteByte(2);
      bw.Write(instance.weaponSlot3_Deterioration);
      stream.WriteByte(189);
      stream.WriteByte(2);
      bw.Write(instance.weaponSlot3_ReinforceFireInterval);
      stream.WriteByte(192);
      stream.WriteByte(2);
      
      // 205, 2 = 77 + 256 = 333 = 41 << 3 | 5.
      stream.WriteByte(205);
      stream.WriteByte(2);
      bw.Write(instance.weaponSlot3_ReinforceDamageToHuman);
      stream.WriteByte(213);
      stream.WriteByte(2);
      bw.Write(instance.weaponSlot3_ReinforceDamageToMaterial);
      stream.WriteByte(221);
      stream.WriteByte(2);
      bw.Write(instance.weaponSlot3_ReinforceDamageAreaMaxRange);
      stream.WriteByte(224);
      stream.WriteByte(2);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot3_ReinforceMaxMagazineAmmoCount);
      stream.WriteByte(232);
      stream.WriteByte(2);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot3_ReinforceMaxSpareAmmoCount);
      stream.WriteByte(245);
      stream.WriteByte(2);
      bw.Write(instance.weaponSlot3_ReinforceMaxBalisticAngle);
      // 168, 4 = 40 + 512 = 552 = 69 << 3, and 208, 4 below is 592 = 74 << 3.
      stream.WriteByte(168);
      stream.WriteByte(4);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot3_BelongingId);
      stream.WriteByte(208);
      stream.WriteByte(4);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot3_State);
      // Slot 4 starts at field 47: 248, 2 = 120 + 256 = 376 = 47 << 3 | 0.
      stream.WriteByte(248);
      stream.WriteByte(2);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot4_Id);
      // The first byte of 128, 3 carries only the continuation bit: 0 + 3 × 128 = 384 = 48 << 3 |
      // 0.
      stream.WriteByte(128);
      stream.WriteByte(3);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot4_Lv);
      stream.WriteByte(141);
      stream.WriteByte(3);
      bw.Write(instance.weaponSlot4_Deterioration);
      stream.WriteByte(149);
      stream.WriteByte(3);
      bw.Write(instance.weaponSlot4_ReinforceFireInterval);
      stream.WriteByte(152);
      stream.WriteByte(3);
      
      // 165, 3 = 37 + 384 = 421 = 52 << 3 | 5.
      stream.WriteByte(165);
      stream.WriteByte(3);
      bw.Write(instance.weaponSlot4_ReinforceDamageToHuman);
      stream.WriteByte(173);
      stream.WriteByte(3);
      bw.Write(instance.weaponSlot4_ReinforceDamageToMaterial);
      stream.WriteByte(181);
      stream.WriteByte(3);
      bw.Write(instance.weaponSlot4_ReinforceDamageAreaMaxRange);
      stream.WriteByte(184);
      stream.WriteByte(3);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot4_ReinforceMaxMagazineAmmoCount);
      stream.WriteByte(192);
      stream.WriteByte(3);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot4_ReinforceMaxSpareAmmoCount);
      // 205, 3 = 77 + 384 = 461 = 57 << 3 | 5, the last float.
      stream.WriteByte(205);
      stream.WriteByte(3);
      bw.Write(instance.weaponSlot4_ReinforceMaxBalisticAngle);
      // 176, 4 = 48 + 512 = 560 = 70 << 3, and 216, 4 below is 600 = 75 << 3. These are slot 4's
      // 64-bit and state fields, the highest field numbers written.
      stream.WriteByte(176);
      stream.WriteByte(4);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot4_BelongingId);
      stream.WriteByte(216);
      stream.WriteByte(4);
      ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponSlot4_State);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    /// <summary>
    /// Serializes into a fresh MemoryStream and returns a copy of just the bytes written. The
    /// result has no length prefix.
    /// </summary>
    public static byte[] SerializeToBytes(CPBPlayerPawnEquipmentData instance) {
      using (var ms = new global::System.IO.MemoryStream())
      {
        CPBPlayerPawnEquipmentData.Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, CPBPlayerPawnEquipmentData instance) {
      // The body is built in memory first because its length has to be known before the prefix is
      // written.
      byte[] buffer = CPBPlayerPawnEquipmentData.SerializeToBytes(instance);
      // Writes the length as a varint; a 150-byte body, for example, gets the prefix bytes 0x96
      // 0x01, which DeserializeLengthDelimited reads back with ReadUInt32.
      ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      // The body follows the prefix directly, with nothing between them.
      stream.Write(buffer, 0, buffer.Length);
    }

    /// <summary>
    /// Written under tag byte 8 as a varint and decoded by case 8 of the one-byte switch.
    /// </summary>
    public int weaponSlot0_Id { get; set; } // Field 1, Type Int32

    public int weaponSlot0_Lv { get; set; } // Field 2, Type Int32

    /// <summary>
    /// Written as tag byte 29 followed by four little-endian bytes.
    /// </summary>
    public float weaponSlot0_Deterioration { get; set; } // Field 3, Type Float

    public float weaponSlot0_ReinforceFireInterval { get; set; } // Field 6, Type Float

    public float weaponSlot0_ReinforceMuzzleBlur { get; set; } // Field 7, Type Float

    public float weaponSlot0_ReinforceDamageToHuman { get; set; } // Field 8, Type Float

    public float weaponSlot0_ReinforceDamageToMaterial { get; set; } // Field 9, Type Float

    public float weaponSlot0_ReinforceDamageAreaMaxRange { get; set; } // Field 10, Type Float

    /// <summary>
    /// Tag byte 88. The value is widened to ulong on write, so a negative count uses ten bytes.
    /// </summary>
    public int weaponSlot0_ReinforceMaxMagazineAmmoCount { get; set; } // Field 11, Type Int32

    public int weaponSlot0_ReinforceMaxSpareAmmoCount { get; set; } // Field 12, Type Int32

    public float weaponSlot0_ReinforceMaxBalisticAngle { get; set; } // Field 13, Type Float

    /// <summary>
    /// Tag bytes 144, 4. The ulong cast on write and the long cast on read keep all 64 bits, so any
    /// long value round-trips.
    /// </summary>
    public long weaponSlot0_BelongingId { get; set; } // Field 66, Type Int64

    /// <summary>
    /// Tag bytes 184, 4. Field 71 needs two bytes, so it is decoded through ReadKey.
    /// </summary>
    public int weaponSlot0_State { get; set; } // Field 71, Type Int32

    /// <summary>
    /// Tag byte 112, the second-to-last one-byte tag.
    /// </summary>
    public int weaponSlot1_Id { get; set; } // Field 14, Type Int32

    public int weaponSlot1_Lv { get; set; } // Field 15, Type Int32

    /// <summary>
    /// Tag bytes 133, 1. This is the first property whose tag needs two bytes, so it is decoded
    /// through ReadKey.
    /// </summary>
    public float weaponSlot1_Deterioration { get; set; } // Field 16, Type Float

    public float weaponSlot1_ReinforceFireInterval { get; set; } // Field 17, Type Float

    public float weaponSlot1_ReinforceMuzzleBlur { get; set; } // Field 18, Type Float

    public float weaponSlot1_ReinforceDamageToHuman { get; set; } // Field 19, Type Float

    public float weaponSlot1_ReinforceDamageToMaterial { get; set; } // Field 20, Type Float

    public float weaponSlot1_ReinforceDamageAreaMaxRange { get; set; } // Field 21, Type Float

    public int weaponSlot1_ReinforceMaxMagazineAmmoCount { get; set; } // Field 22, Type Int32

    public int weaponSlot1_ReinforceMaxSpareAmmoCount { get; set; } // Field 23, Type Int32

    public float weaponSlot1_ReinforceMaxBalisticAngle { get; set; } // Field 24, Type Float

    public long weaponSlot1_BelongingId { get; set; } // Field 67, Type Int64

    public int weaponSlot1_State { get; set; } // Field 72, Type Int32

    /// <summary>
    /// Tag bytes 200, 1.
    /// </summary>
    public int weaponSlot2_Id { get; set; } // Field 25, Type Int32

    public int weaponSlot2_Lv { get; set; } // Field 26, Type Int32

    public float weaponSlot2_Deterioration { get; set; } // Field 27, Type Float

    public float weaponSlot2_ReinforceFireInterval { get; set; } // Field 28, Type Float

    public float weaponSlot2_ReinforceMuzzleBlur { get; set; } // Field 29, Type Float

    public float weaponSlot2_ReinforceDamageToHuman { get; set; } // Field 30, Type Float

    public float weaponSlot2_ReinforceDamageToMaterial { get; set; } // Field 31, Type Float

    public float weaponSlot2_ReinforceDamageAreaMaxRange { get; set; } // Field 32, Type Float

    public int weaponSlot2_ReinforceMaxMagazineAmmoCount { get; set; } // Field 33, Type Int32

    public int weaponSlot2_ReinforceMaxSpareAmmoCount { get; set; } // Field 34, Type Int32

    public float weaponSlot2_ReinforceMaxBalisticAngle { get; set; } // Field 35, Type Float

    /// <summary>
    /// Tag bytes 160, 4.
    /// </summary>
    public long weaponSlot2_BelongingId { get; set; } // Field 68, Type Int64

    public int weaponSlot2_State { get; set; } // Field 73, Type Int32

    public int weaponSlot3_Id { get; set; } // Field 36, Type Int32

    public int weaponSlot3_Lv { get; set; } // Field 37, Type Int32

    public float weaponSlot3_Deterioration { get; set; } // Field 38, Type Float

    public float weaponSlot3_ReinforceFireInterval { get; set; } // Field 39, Type Float

    public float weaponSlot3_ReinforceMuzzleBlur { get; set; } // Field 40, Type Float

    public float weaponSlot3_ReinforceDamageToHuman { get; set; } // Field 41, Type Float

    public float weaponSlot3_ReinforceDamageToMaterial { get; set; } // Field 42, Type Float

    public float weaponSlot3_ReinforceDamageAreaMaxRange { get; set; } // Field 43, Type Float

    public int weaponSlot3_ReinforceMaxMagazineAmmoCount { get; set; } // Field 44, Type Int32

    public int weaponSlot3_ReinforceMaxSpareAmmoCount { get; set; } // Field 45, Type Int32

    public float weaponSlot3_ReinforceMaxBalisticAngle { get; set; } // Field 46, Type Float

    public long weaponSlot3_BelongingId { get; set; } // Field 69, Type Int64

    public int weaponSlot3_State { get; set; } // Field 74, Type Int32

    /// <summary>
    /// Tag bytes 248, 2.
    /// </summary>
    public int weaponSlot4_Id { get; set; } // Field 47, Type Int32

    public int weaponSlot4_Lv { get; set; } // Field 48, Type Int32

    public float weaponSlot4_Deterioration { get; set; } // Field 49, Type Float

    public float weaponSlot4_ReinforceFireInterval { get; set; } // Field 50, Type Float

    public float weaponSlot4_ReinforceMuzzleBlur { get; set; } // Field 51, Type Float

    public float weaponSlot4_ReinforceDamageToHuman { get; set; } // Field 52, Type Float

    public float weaponSlot4_ReinforceDamageToMaterial { get; set; } // Field 53, Type Float

    public float weaponSlot4_ReinforceDamageAreaMaxRange { get; set; } // Field 54, Type Float

    public int weaponSlot4_ReinforceMaxMagazineAmmoCount { get; set; } // Field 55, Type Int32

    public int weaponSlot4_ReinforceMaxSpareAmmoCount { get; set; } // Field 56, Type Int32

    public float weaponSlot4_ReinforceMaxBalisticAngle { get; set; } // Field 57, Type Float

    public long weaponSlot4_BelongingId { get; set; } // Field 70, Type Int64

    /// <summary>
    /// Tag bytes 216, 4, the highest field number in the message.
    /// </summary>
    public int weaponSlot4_State { get; set; } // Field 75, Type Int32

    /// <summary>
    /// Clear replaces it with a new empty list, and CopyFrom makes it refer to the source's list
    /// object.
    /// </summary>
    public global::System.Collections.Generic.List<int> carriedBoostItems { get; set; }
    
    /// <summary>
    /// Produces the same bytes as SerializeToBytes, with no length prefix.
    /// </summary>
    public override byte[] Serializer()
    {
        using(var ms = new global::System.IO.MemoryStream())
        {
            CPBPlayerPawnEquipmentData.Serialize(ms, this);
            // MemoryStream.ToArray still returns the contents after Close, so closing first does
            // not lose the data.
            ms.Close();
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Decodes i_Buffer into this instance and returns it. Fields missing from the buffer keep
    /// their current values, so clear a reused instance first if stale values must not survive.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
        return CPBPlayerPawnEquipmentData.Deserialize(i_Buffer, this);
    }

    /// <summary>
    /// Resets each numeric property to zero, the same values a new instance has before decoding.
    /// Serialize still writes these zeros, so a cleared instance does not encode to an empty
    /// buffer.
    /// </summary>
    public void Clear()
    {
            weaponSlot0_Id = 0;
  
            weaponSlot0_BelongingId = 0;
  
            weaponSlot0_State = 0;
  
            weaponSlot0_Lv = 0;
  
            weaponSlot0_Deterioration = 0.0f;
  
            weaponSlot0_ReinforceFireInterval = 0.0f;
  
            weaponSlot0_ReinforceMuzzleBlur = 0.0f;
  
            weaponSlot0_ReinforceDamageToHuman = 0.0f;
  
            weaponSlot0_ReinforceDamageToMaterial = 0.0f;
  
            weaponSlot0_ReinforceDamageAreaMaxRange = 0.0f;
  
            weaponSlot0_ReinforceMaxMagazineAmmoCount = 0;
  
            weaponSlot0_ReinforceMaxSpareAmmoCount = 0;
  
            weaponSlot0_ReinforceMaxBalisticAngle = 0.0f;
  
            weaponSlot1_Id = 0;
  
            weaponSlot1_BelongingId = 0;
  
            weaponSlot1_State = 0;
  
            weaponSlot1_Lv = 0;
  
            weaponSlot1_Deterioration = 0.0f;
  
            weaponSlot1_ReinforceFireInterval = 0.0f;
  
            weaponSlot1_ReinforceMuzzleBlur = 0.0f;
  
            weaponSlot1_ReinforceDamageToHuman = 0.0f;
  
            weaponSlot1_ReinforceDamageToMaterial = 0.0f;
  
            weaponSlot1_ReinforceDamageAreaMaxRange = 0.0f;
  
            weaponSlot1_ReinforceMaxMagazineAmmoCount = 0;
  
            weaponSlot1_ReinforceMaxSpareAmmoCount = 0;
  
            weaponSlot1_ReinforceMaxBalisticAngle = 0.0f;
  
            weaponSlot2_Id = 0;
  
            weaponSlot2_BelongingId = 0;
  
            weaponSlot2_State = 0;
  
            weaponSlot2_Lv = 0;
  
            weaponSlot2_Deterioration = 0.0f;
  
            weaponSlot2_ReinforceFireInterval = 0.0f;
  
            weaponSlot2_ReinforceMuzzleBlur = 0.0f;
  
            weaponSlot2_ReinforceDamageToHuman = 0.0f;
  
            weaponSlot2_ReinforceDamageToMaterial = 0.0f;
  
            weaponSlot2_ReinforceDamageAreaMaxRange = 0.0f;
  
            weaponSlot2_ReinforceMaxMagazineAmmoCount = 0;
  
            weaponSlot2_ReinforceMaxSpareAmmoCount = 0;
  
            weaponSlot2_ReinforceMaxBalisticAngle = 0.0f;
  
            weaponSlot3_Id = 0;
  
            weaponSlot3_BelongingId = 0;
  
            weaponSlot3_State = 0;
  
            weaponSlot3_Lv = 0;
  
            weaponSlot3_Deterioration = 0.0f;
  
            weaponSlot3_ReinforceFireInterval = 0.0f;
  
            weaponSlot3_ReinforceMuzzleBlur = 0.0f;
  
            weaponSlot3_ReinforceDamageToHuman = 0.0f;
  
            weaponSlot3_ReinforceDamageToMaterial = 0.0f;
  
            weaponSlot3_ReinforceDamageAreaMaxRange = 0.0f;
  
            weaponSlot3_ReinforceMaxMagazineAmmoCount = 0;
  
            weaponSlot3_ReinforceMaxSpareAmmoCount = 0;
  
            weaponSlot3_ReinforceMaxBalisticAngle = 0.0f;
  
            weaponSlot4_Id = 0;
  
            weaponSlot4_BelongingId = 0;
  
            weaponSlot4_State = 0;
  
            weaponSlot4_Lv = 0;
  
            weaponSlot4_Deterioration = 0.0f;
  
            weaponSlot4_ReinforceFireInterval = 0.0f;
  
            weaponSlot4_ReinforceMuzzleBlur = 0.0f;
  
            weaponSlot4_ReinforceDamageToHuman = 0.0f;
  
            weaponSlot4_ReinforceDamageToMaterial = 0.0f;
  
            weaponSlot4_ReinforceDamageAreaMaxRange = 0.0f;
  
            weaponSlot4_ReinforceMaxMagazineAmmoCount = 0;
  
            weaponSlot4_ReinforceMaxSpareAmmoCount = 0;
  
            weaponSlot4_ReinforceMaxBalisticAngle = 0.0f;
      
        // A new list is created each time, so code holding the previous list keeps its items
        // untouched.
        carriedBoostItems = new global::System.Collections.Generic.List<int>();
    }

    /// <summary>
    /// Copies the source's values property by property. The numeric ones are value types, so the
    /// copies become independent.
    /// </summary>
    public void CopyFrom(CPBPlayerPawnEquipmentData i_Data)
    {
        // A null source is treated as a request to reset rather than as an error.
        if (i_Data == null)
        {
            Clear();
            return;
        }
      
            weaponSlot0_Id = i_Data.weaponSlot0_Id;
            weaponSlot0_BelongingId = i_Data.weaponSlot0_BelongingId;
            weaponSlot0_State = i_Data.weaponSlot0_State;
            weaponSlot0_Lv = i_Data.weaponSlot0_Lv;
            weaponSlot0_Deterioration = i_Data.weaponSlot0_Deterioration;
            weaponSlot0_ReinforceFireInterval = i_Data.weaponSlot0_ReinforceFireInterval;
            weaponSlot0_ReinforceMuzzleBlur = i_Data.weaponSlot0_ReinforceMuzzleBlur;
            weaponSlot0_ReinforceDamageToHuman = i_Data.weaponSlot0_ReinforceDamageToHuman;
            weaponSlot0_ReinforceDamageToMaterial = i_Data.weaponSlot0_ReinforceDamageToMaterial;
            weaponSlot0_ReinforceDamageAreaMaxRange = i_Data.weaponSlot0_ReinforceDamageAreaMaxRange;
            weaponSlot0_ReinforceMaxMagazineAmmoCount = i_Data.weaponSlot0_ReinforceMaxMagazineAmmoCount;
            weaponSlot0_ReinforceMaxSpareAmmoCount = i_Data.weaponSlot0_ReinforceMaxSpareAmmoCount;
            weaponSlot0_ReinforceMaxBalisticAngle = i_Data.weaponSlot0_ReinforceMaxBalisticAngle;
            weaponSlot1_Id = i_Data.weaponSlot1_Id;
            weaponSlot1_BelongingId = i_Data.weaponSlot1_BelongingId;
            weaponSlot1_State = i_Data.weaponSlot1_State;
            weaponSlot1_Lv = i_Data.weaponSlot1_Lv;
            weaponSlot1_Deterioration = i_Data.weaponSlot1_Deterioration;
            weaponSlot1_ReinforceFireInterval = i_Data.weaponSlot1_ReinforceFireInterval;
            weaponSlot1_ReinforceMuzzleBlur = i_Data.weaponSlot1_ReinforceMuzzleBlur;
            weaponSlot1_ReinforceDamageToHuman = i_Data.weaponSlot1_ReinforceDamageToHuman;
            weaponSlot1_ReinforceDamageToMaterial = i_Data.weaponSlot1_ReinforceDamageToMaterial;
            weaponSlot1_ReinforceDamageAreaMaxRange = i_Data.weaponSlot1_ReinforceDamageAreaMaxRange;
            weaponSlot1_ReinforceMaxMagazineAmmoCount = i_Data.weaponSlot1_ReinforceMaxMagazineAmmoCount;
            weaponSlot1_ReinforceMaxSpareAmmoCount = i_Data.weaponSlot1_ReinforceMaxSpareAmmoCount;
            weaponSlot1_ReinforceMaxBalisticAngle = i_Data.weaponSlot1_ReinforceMaxBalisticAngle;
            weaponSlot2_Id = i_Data.weaponSlot2_Id;
            weaponSlot2_BelongingId = i_Data.weaponSlot2_BelongingId;
            weaponSlot2_State = i_Data.weaponSlot2_State;
            weaponSlot2_Lv = i_Data.weaponSlot2_Lv;
            weaponSlot2_Deterioration = i_Data.weaponSlot2_Deterioration;
            weaponSlot2_ReinforceFireInterval = i_Data.weaponSlot2_ReinforceFireInterval;
            weaponSlot2_ReinforceMuzzleBlur = i_Data.weaponSlot2_ReinforceMuzzleBlur;
            weaponSlot2_ReinforceDamageToHuman = i_Data.weaponSlot2_ReinforceDamageToHuman;
            weaponSlot2_ReinforceDamageToMaterial = i_Data.weaponSlot2_ReinforceDamageToMaterial;
            weaponSlot2_ReinforceDamageAreaMaxRange = i_Data.weaponSlot2_ReinforceDamageAreaMaxRange;
            weaponSlot2_ReinforceMaxMagazineAmmoCount = i_Data.weaponSlot2_ReinforceMaxMagazineAmmoCount;
            weaponSlot2_ReinforceMaxSpareAmmoCount = i_Data.weaponSlot2_ReinforceMaxSpareAmmoCount;
            weaponSlot2_ReinforceMaxBalisticAngle = i_Data.weaponSlot2_ReinforceMaxBalisticAngle;
            weaponSlot3_Id = i_Data.weaponSlot3_Id;
            weaponSlot3_BelongingId = i_Data.weaponSlot3_BelongingId;
            weaponSlot3_State = i_Data.weaponSlot3_State;
            weaponSlot3_Lv = i_Data.weaponSlot3_Lv;
            weaponSlot3_Deterioration = i_Data.weaponSlot3_Deterioration;
            weaponSlot3_ReinforceFireInterval = i_Data.weaponSlot3_ReinforceFireInterval;
            weaponSlot3_ReinforceMuzzleBlur = i_Data.weaponSlot3_ReinforceMuzzleBlur;
            weaponSlot3_ReinforceDamageToHuman = i_Data.weaponSlot3_ReinforceDamageToHuman;
            weaponSlot3_ReinforceDamageToMaterial = i_Data.weaponSlot3_ReinforceDamageToMaterial;
            weaponSlot3_ReinforceDamageAreaMaxRange = i_Data.weaponSlot3_ReinforceDamageAreaMaxRange;
            weaponSlot3_ReinforceMaxMagazineAmmoCount = i_Data.weaponSlot3_ReinforceMaxMagazineAmmoCount;
            weaponSlot3_ReinforceMaxSpareAmmoCount = i_Data.weaponSlot3_ReinforceMaxSpareAmmoCount;
            weaponSlot3_ReinforceMaxBalisticAngle = i_Data.weaponSlot3_ReinforceMaxBalisticAngle;
            weaponSlot4_Id = i_Data.weaponSlot4_Id;
            weaponSlot4_BelongingId = i_Data.weaponSlot4_BelongingId;
            weaponSlot4_State = i_Data.weaponSlot4_State;
            weaponSlot4_Lv = i_Data.weaponSlot4_Lv;
            weaponSlot4_Deterioration = i_Data.weaponSlot4_Deterioration;
            weaponSlot4_ReinforceFireInterval = i_Data.weaponSlot4_ReinforceFireInterval;
            weaponSlot4_ReinforceMuzzleBlur = i_Data.weaponSlot4_ReinforceMuzzleBlur;
            weaponSlot4_ReinforceDamageToHuman = i_Data.weaponSlot4_ReinforceDamageToHuman;
            weaponSlot4_ReinforceDamageToMaterial = i_Data.weaponSlot4_ReinforceDamageToMaterial;
            weaponSlot4_ReinforceDamageAreaMaxRange = i_Data.weaponSlot4_ReinforceDamageAreaMaxRange;
            weaponSlot4_ReinforceMaxMagazineAmmoCount = i_Data.weaponSlot4_ReinforceMaxMagazineAmmoCount;
            weaponSlot4_ReinforceMaxSpareAmmoCount = i_Data.weaponSlot4_ReinforceMaxSpareAmmoCount;
            weaponSlot4_ReinforceMaxBalisticAngle = i_Data.weaponSlot4_ReinforceMaxBalisticAngle;
        // Reference assignment: both instances now share one list, so an item added through either
        // shows up in the other.
        carriedBoostItems = i_Data.carriedBoostItems;
    }
  }
}
