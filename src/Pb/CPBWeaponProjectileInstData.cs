/*
 * Holds the per-projectile weapon values (network ids, weapon id and level, deterioration, and a
 * set of float and integer reinforce values) and converts them to and from a protobuf-style byte
 * layout. Serialize writes every field in a fixed order, each behind a one-byte key. The three
 * stream decoders share one switch over those key bytes. The entry points differ only in where
 * decoding stops: at end of stream, at a varint length prefix, or at a caller-given length. The
 * byte-array, Serializer/Deserializer and length-delimited helpers all route through these same
 * decoders. Clear and CopyFrom set or copy every field, reinforceMuzzleBlur included, although
 * that field never reaches the wire.
 */
namespace Pb
{
  /// <summary>
  /// The Serializable attribute concerns the .NET runtime serializers; it has no effect on the
  /// hand-written key/value encoding below.
  /// </summary>
  [global::System.Serializable]
  public class CPBWeaponProjectileInstData :PBBase
  {
    /// <summary>
    /// Runs Clear so both network ids start at -1 instead of the int default 0. Decoders that build
    /// a fresh instance leave -1 in place for any id the input omits.
    /// </summary>
    public CPBWeaponProjectileInstData()
    {
      Clear();
    }

    /// <summary>
    /// Copies through CopyFrom, so a null argument yields the same defaults as the parameterless
    /// constructor.
    /// </summary>
    public CPBWeaponProjectileInstData(CPBWeaponProjectileInstData i_Data)
    {
      CopyFrom(i_Data);
    }
    
    /// <summary>
    /// Encoded as field 1 with varint wire type (key byte 8); Clear sets it to -1.
    /// </summary>
    private int _ownerNetworkId;
    public int ownerNetworkId
    {
      get { return _ownerNetworkId; }
      set { _ownerNetworkId = value; }
    }
  
    private int _weaponNetworkId;
    public int weaponNetworkId
    {
      get { return _weaponNetworkId; }
      set { _weaponNetworkId = value; }
    }
  
    private int _weaponId;
    public int weaponId
    {
      get { return _weaponId; }
      set { _weaponId = value; }
    }
  
    private int _weaponLevel;
    public int weaponLevel
    {
      get { return _weaponLevel; }
      set { _weaponLevel = value; }
    }
  
    /// <summary>
    /// Encoded as field 5 with 32-bit wire type (key byte 45 = 5&lt;&lt;3 | 5) as four
    /// little-endian float bytes.
    /// </summary>
    private float _deterioration;
    public float deterioration
    {
      get { return _deterioration; }
      set { _deterioration = value; }
    }
  
    private float _reinforceFireInterval;
    public float reinforceFireInterval
    {
      get { return _reinforceFireInterval; }
      set { _reinforceFireInterval = value; }
    }
  
    /// <summary>
    /// Kept in memory and copied by CopyFrom, but no decoder case assigns it and Serialize writes
    /// no value for it. After a round trip it keeps whatever the receiving instance held.
    /// </summary>
    private float _reinforceMuzzleBlur;
    public float reinforceMuzzleBlur
    {
      get { return _reinforceMuzzleBlur; }
      set { _reinforceMuzzleBlur = value; }
    }
  
    private float _reinforceDamageToHuman;
    public float reinforceDamageToHuman
    {
      get { return _reinforceDamageToHuman; }
      set { _reinforceDamageToHuman = value; }
    }
  
    private float _reinforceDamageToMaterial;
    public float reinforceDamageToMaterial
    {
      get { return _reinforceDamageToMaterial; }
      set { _reinforceDamageToMaterial = value; }
    }
  
    private float _reinforceDamageAreaMaxRange;
    public float reinforceDamageAreaMaxRange
    {
      get { return _reinforceDamageAreaMaxRange; }
      set { _reinforceDamageAreaMaxRange = value; }
    }
  
    private int _reinforceMaxMagazineAmmoCount;
    public int reinforceMaxMagazineAmmoCount
    {
      get { return _reinforceMaxMagazineAmmoCount; }
      set { _reinforceMaxMagazineAmmoCount = value; }
    }
  
    private int _reinforceMaxSpareAmmoCount;
    public int reinforceMaxSpareAmmoCount
    {
      get { return _reinforceMaxSpareAmmoCount; }
      set { _reinforceMaxSpareAmmoCount = value; }
    }
  
    private float _reinforceMaxBalisticAngle;
    public float reinforceMaxBalisticAngle
    {
      get { return _reinforceMaxBalisticAngle; }
      set { _reinforceMaxBalisticAngle = value; }
    }
    
    /// <summary>
    /// Encodes into a new MemoryStream. ToArray still returns the written bytes after Close,
    /// because MemoryStream keeps its buffer.
    /// </summary>
    public override byte[] Serializer()
    {
      global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
      Serialize(stream, this);
      stream.Close();
      return stream.ToArray();
    }
    /// <summary>
    /// Decodes into this same instance, so fields absent from i_Buffer keep their current values;
    /// returns this object.
    /// </summary>
    public override object Deserializer(byte[] i_Buffer)
    {
      return Deserialize(i_Buffer, this);
    }
  
    /// <summary>
    /// Reads fields until the stream reports end of data, so the message must fill the rest of the
    /// stream.
    /// </summary>
    public static CPBWeaponProjectileInstData Deserialize(global::System.IO.Stream stream)
    {
      CPBWeaponProjectileInstData instance = new CPBWeaponProjectileInstData();
      Deserialize(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// Expects a varint byte count before the message and stops after that many bytes, leaving
    /// later stream data unread.
    /// </summary>
    public static CPBWeaponProjectileInstData DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      CPBWeaponProjectileInstData instance = new CPBWeaponProjectileInstData();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
  
    /// <summary>
    /// The caller supplies the byte count instead of reading a prefix.
    /// </summary>
    public static CPBWeaponProjectileInstData DeserializeLength(global::System.IO.Stream stream, int length)
    {
      CPBWeaponProjectileInstData instance = new CPBWeaponProjectileInstData();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    
    public static CPBWeaponProjectileInstData Deserialize(byte[] buffer)
    {
      CPBWeaponProjectileInstData instance = new CPBWeaponProjectileInstData();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Merges into an existing instance. Only fields present in buffer change, and a field that
    /// appears twice ends with its last value.
    /// </summary>
    public static CPBWeaponProjectileInstData Deserialize(byte[] buffer, CPBWeaponProjectileInstData instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Each iteration reads one key byte and dispatches on it. Field order in the input does not
    /// matter. The loop ends only when ReadByte returns -1, and a stream that hits end in the
    /// middle of a value surfaces from the reader call instead.
    /// </summary>
    public static CPBWeaponProjectileInstData Deserialize(global::System.IO.Stream stream, CPBWeaponProjectileInstData instance)
    {
      // The BinaryReader reads from the same stream, so float reads and ReadByte/ReadUInt64 calls
      // advance one shared position.
      var br = new global::System.IO.BinaryReader(stream);
      while(true)
      {
        // Every field number here is 13 or less, so each known key fits in one byte (at most 13<<3
        // | 7 = 111).
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch(keyByte)
        {
          
          // Key 53 is field 6, wire type 5. ReadSingle consumes exactly four little-endian bytes,
          // matching the fixed32 layout.
          case 53:
            instance.reinforceFireInterval = br.ReadSingle();
            continue;
          // Serialize writes key 56 (field 7, varint type) with nothing after it. Consuming the
          // key alone keeps this reader aligned with that output, and no field is assigned.
          case 56:
            continue;
          case 85:
            instance.reinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 88:
            // The varint is read as 64 bits and cast to int, keeping only the low 32 bits. For
            // example, 2^32 + 5 decodes as 5.
            instance.reinforceMaxMagazineAmmoCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
            
          
          case 8:
            // A value of -1 arrives as the 10-byte varint of 0xFFFFFFFFFFFFFFFF. Truncating it to
            // int gives -1 back.
            instance.ownerNetworkId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.weaponNetworkId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.weaponId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.weaponLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 45:
            instance.deterioration = br.ReadSingle();
            continue;
          case 69:
            instance.reinforceDamageToHuman = br.ReadSingle();
            continue;
          case 77:
            instance.reinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 96:
            instance.reinforceMaxSpareAmmoCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 109:
            instance.reinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          default:
            // Covers unknown fields, multi-byte keys and known field numbers sent with an
            // unexpected wire type. ReadKey finishes decoding a key that started with keyByte.
            SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            // Field number 0 is not valid in protobuf, so a zero here means the reader has lost
            // its place in the byte stream.
            if (field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            // Skips the value according to the key's wire type, so unknown fields are tolerated
            // and dropped.
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      
      
      return instance;
    }
  
    public static CPBWeaponProjectileInstData DeserializeLengthDelimited(global::System.IO.Stream stream, CPBWeaponProjectileInstData instance)
    {
      var br = new global::System.IO.BinaryReader(stream);
      // The message starts with a varint byte count, converted here to an absolute end position.
      // Reading Position requires a stream that supports it.
      long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      length += stream.Position;
      while(stream.Position < length)
      {
        int keyByte = stream.ReadByte();
        // Running out of data before the declared end is an error here, unlike the unbounded
        // Deserialize, which stops quietly.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch(keyByte)
        {
          
          case 53:
            instance.reinforceFireInterval = br.ReadSingle();
            continue;
          case 56:
            continue;
          case 85:
            instance.reinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 88:
            instance.reinforceMaxMagazineAmmoCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
            
          
          case 8:
            instance.ownerNetworkId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.weaponNetworkId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.weaponId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.weaponLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 45:
            instance.deterioration = br.ReadSingle();
            continue;
          case 69:
            instance.reinforceDamageToHuman = br.ReadSingle();
            continue;
          case 77:
            instance.reinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 96:
            instance.reinforceMaxSpareAmmoCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 109:
            instance.reinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
  
      // A value that straddles the declared end pushes the position past it. For example, with end
      // 15 a float key read at position 14 leaves the position at 19, and the check throws.
      if (stream.Position != length)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      
      return instance;
    }
  
    public static CPBWeaponProjectileInstData DeserializeLength(global::System.IO.Stream stream, int length, CPBWeaponProjectileInstData instance)
    {
      var br = new global::System.IO.BinaryReader(stream);
      // Relative to the current position: at position 40 with length 12, decoding stops at 52.
      long endPosition = stream.Position + length;
      while(stream.Position < endPosition)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch(keyByte)
        {
          
          case 53:
            instance.reinforceFireInterval = br.ReadSingle();
            continue;
          case 56:
            continue;
          case 85:
            instance.reinforceDamageAreaMaxRange = br.ReadSingle();
            continue;
          case 88:
            instance.reinforceMaxMagazineAmmoCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
            
          
          case 8:
            instance.ownerNetworkId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.weaponNetworkId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 24:
            instance.weaponId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 32:
            instance.weaponLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 45:
            instance.deterioration = br.ReadSingle();
            continue;
          case 69:
            instance.reinforceDamageToHuman = br.ReadSingle();
            continue;
          case 77:
            instance.reinforceDamageToMaterial = br.ReadSingle();
            continue;
          case 96:
            instance.reinforceMaxSpareAmmoCount = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 109:
            instance.reinforceMaxBalisticAngle = br.ReadSingle();
            continue;
          default:
            SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
  
      // Detects a final value that ran beyond endPosition.
      if (stream.Position != endPosition)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      
      return instance;
    }
    
    /// <summary>
    /// Writes all twelve transmitted values plus the bare key 56, in ascending field order, and
    /// does not omit default values. A freshly cleared instance encodes to 61 bytes: 13 key bytes,
    /// two 10-byte varints for the -1 ids, four 1-byte zero varints and six 4-byte floats.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, CPBWeaponProjectileInstData instance)
    {
      // Floats go through this writer as four little-endian bytes, interleaved with direct
      // WriteByte calls on the same stream.
      var bw = new global::System.IO.BinaryWriter(stream);
      var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      			
      stream.WriteByte(8);
      // The int-to-ulong cast sign-extends negative values, so -1 costs 10 varint bytes. The
      // decoder's int cast restores it.
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.ownerNetworkId);
      			
      stream.WriteByte(16);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponNetworkId);
      			
      stream.WriteByte(24);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponId);
      			
      stream.WriteByte(32);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.weaponLevel);
      			
      stream.WriteByte(45);
      bw.Write(instance.deterioration);
      			
      stream.WriteByte(53);
      bw.Write(instance.reinforceFireInterval);
      			
      // reinforceMuzzleBlur hasn't implemented.
      stream.WriteByte(56);
      			
      stream.WriteByte(69);
      bw.Write(instance.reinforceDamageToHuman);
      			
      stream.WriteByte(77);
      bw.Write(instance.reinforceDamageToMaterial);
      			
      stream.WriteByte(85);
      bw.Write(instance.reinforceDamageAreaMaxRange);
      			
      stream.WriteByte(88);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.reinforceMaxMagazineAmmoCount);
      			
      stream.WriteByte(96);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.reinforceMaxSpareAmmoCount);
      			
      stream.WriteByte(109);
      bw.Write(instance.reinforceMaxBalisticAngle);
      			
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
    }
    
    /// <summary>
    /// Returns only this message's bytes, with no length prefix.
    /// </summary>
    public static byte[] SerializeToBytes(CPBWeaponProjectileInstData instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
        {
          CPBWeaponProjectileInstData.Serialize(ms, instance);
          return ms.ToArray();
        }
    }
    
    /// <summary>
    /// The whole message is buffered first, because its byte count has to be written as a varint
    /// before the bytes. This is the layout DeserializeLengthDelimited expects.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, CPBWeaponProjectileInstData instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
    
        
    /// <summary>
    /// Resets every field, including reinforceMuzzleBlur, which the wire format never sets.
    /// </summary>
    public void Clear()
    {
      			// The ids reset to -1, not 0, and encode as 10-byte varints when serialized in
      			// this state.
      			_ownerNetworkId = -1;
      			_weaponNetworkId = -1;
      			_weaponId = 0;
      			_weaponLevel = 0;
      			_deterioration = default(float);
      			_reinforceFireInterval = default(float);
      			_reinforceMuzzleBlur = default(float);
      			_reinforceDamageToHuman = default(float);
      			_reinforceDamageToMaterial = default(float);
      			_reinforceDamageAreaMaxRange = default(float);
      			_reinforceMaxMagazineAmmoCount = 0;
      			_reinforceMaxSpareAmmoCount = 0;
      			_reinforceMaxBalisticAngle = default(float);
    }
    
    /// <summary>
    /// Copies all thirteen properties one by one, reinforceMuzzleBlur included.
    /// </summary>
    public void CopyFrom(CPBWeaponProjectileInstData i_Data)
    {
      // A null source resets this instance to the Clear defaults rather than throwing.
      if (i_Data == null)
      {
        Clear();
        return;
      }
  	  
  			ownerNetworkId = i_Data.ownerNetworkId;
  			weaponNetworkId = i_Data.weaponNetworkId;
  			weaponId = i_Data.weaponId;
  			weaponLevel = i_Data.weaponLevel;
  			deterioration = i_Data.deterioration;
  			reinforceFireInterval = i_Data.reinforceFireInterval;
  			reinforceMuzzleBlur = i_Data.reinforceMuzzleBlur;
  			reinforceDamageToHuman = i_Data.reinforceDamageToHuman;
  			reinforceDamageToMaterial = i_Data.reinforceDamageToMaterial;
  			reinforceDamageAreaMaxRange = i_Data.reinforceDamageAreaMaxRange;
  			reinforceMaxMagazineAmmoCount = i_Data.reinforceMaxMagazineAmmoCount;
  			reinforceMaxSpareAmmoCount = i_Data.reinforceMaxSpareAmmoCount;
  			reinforceMaxBalisticAngle = i_Data.reinforceMaxBalisticAngle;
    }
  }
}
