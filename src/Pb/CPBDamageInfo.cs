/*
 * Converts a damage event between the game-side SDamageInfo struct and a protocol buffer message
 * made of four varint integers and eleven 32-bit floats. Set flattens the struct, replacing the
 * instigator and damage causer objects with their network IDs and splitting the three vectors into
 * separate x, y and z floats. Get rebuilds the struct by looking those IDs up again. Serialize
 * writes every numeric field in field-number order. The Deserialize family reads the fields back
 * into an instance, either until the stream ends or until a byte limit taken from a length prefix
 * or a caller-supplied length. Serializer and Deserializer are the PBBase overrides that wrap
 * these byte conversions.
 */
namespace Pb
{
    [System.Serializable]
    public class CPBDamageInfo : PBBase
    {
        /// <summary>
        /// A new instance starts from the Clear defaults, so any field absent from a parsed message
        /// reads as -1 for the two network IDs and as zero elsewhere.
        /// </summary>
        public CPBDamageInfo()
        {
            Clear();
        }
        
        /// <summary>
        /// Builds the message straight from a damage struct; see Set for how object references
        /// become IDs.
        /// </summary>
        public CPBDamageInfo(ref SDamageInfo i_Info)
        {
            Set(ref i_Info);
        }
        
        /// <summary>
        /// Reads fields until the stream reports end of data, so the stream must hold exactly one
        /// message and nothing after it; any following bytes would be parsed as more fields of this
        /// one.
        /// </summary>
        public static CPBDamageInfo Deserialize(System.IO.Stream stream)
        {
            CPBDamageInfo instance = new CPBDamageInfo();
            CPBDamageInfo.Deserialize(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Expects a varint byte count before the message, in the layout that
        /// SerializeLengthDelimited writes.
        /// </summary>
        public static CPBDamageInfo DeserializeLengthDelimited(System.IO.Stream stream)
        {
            CPBDamageInfo instance = new CPBDamageInfo();
            CPBDamageInfo.DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Parses exactly length bytes from the current position, for callers that already know the
        /// message size.
        /// </summary>
        public static CPBDamageInfo DeserializeLength(System.IO.Stream stream, int length)
        {
            CPBDamageInfo instance = new CPBDamageInfo();
            CPBDamageInfo.DeserializeLength(stream, length, instance);
            return instance;
        }
        
        /// <summary>
        /// The MemoryStream ends at the end of the buffer, which gives the unbounded Deserialize
        /// its stopping point.
        /// </summary>
        public static CPBDamageInfo Deserialize(byte[] buffer)
        {
            CPBDamageInfo instance = new CPBDamageInfo();
            using (var ms = new System.IO.MemoryStream(buffer))
                CPBDamageInfo.Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Fills the given instance rather than a fresh one, so a field missing from buffer keeps
        /// the value the instance already held.
        /// </summary>
        public static CPBDamageInfo Deserialize(byte[] buffer, CPBDamageInfo instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                return CPBDamageInfo.Deserialize(ms, instance);
        }
        
        /// <summary>
        /// Each loop reads one key byte and dispatches on it. Every known field number is from 1 to
        /// 15, so its protobuf key (field &lt;&lt; 3 | wire type) fits in a single byte and can be
        /// matched as a literal. For example, weaponId is field 3 with wire type 0, giving 3 * 8 +
        /// 0 = 24, and damage is field 5 with wire type 5 (fixed32), giving 45.
        /// </summary>
        public static CPBDamageInfo Deserialize(System.IO.Stream stream, CPBDamageInfo instance)
        {
            // The reader is not disposed, because disposing it would close the caller's stream; it
            // is only used for the four-byte little-endian floats.
            System.IO.BinaryReader br = new System.IO.BinaryReader(stream);
            while(true)
            {
                int keyByte = stream.ReadByte();
                // End of stream between fields is the normal way out of this loop.
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                    case 8:
                        // Varints are read as 64 bits and truncated to int, which is how a
                        // negative ID round-trips: Serialize writes -1 as the ulong
                        // 0xFFFFFFFFFFFFFFFF, a ten-byte varint, and its low 32 bits cast back to
                        // -1.
                        instance.instigatorNetworkId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.damageCauserNetworkId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.weaponId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 32:
                        instance.damageAttrs = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 45:
                        // A wire type 5 key is followed by four raw bytes, read here as a
                        // little-endian single.
                        instance.damage = br.ReadSingle();
                        continue;
                    case 53:
                        instance.duration = br.ReadSingle();
                        continue;
                    case 61:
                        instance.positionX = br.ReadSingle();
                        continue;
                    case 69:
                        instance.positionY = br.ReadSingle();
                        continue;
                    case 77:
                        instance.positionZ = br.ReadSingle();
                        continue;
                    case 85:
                        instance.normalX = br.ReadSingle();
                        continue;
                    case 93:
                        instance.normalY = br.ReadSingle();
                        continue;
                    case 101:
                        instance.normalZ = br.ReadSingle();
                        continue;
                    case 109:
                        instance.momentumX = br.ReadSingle();
                        continue;
                    case 117:
                        instance.momentumY = br.ReadSingle();
                        continue;
                    case 125:
                        instance.momentumZ = br.ReadSingle();
                        continue;
                    default:
                        // Any other key byte is an unknown field or a key longer than one byte.
                        // ReadKey decodes the full key starting from the byte already consumed,
                        // and SkipKey discards the value according to its wire type, so messages
                        // carrying extra fields still parse.
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                        uint field = key.Field;
                        // Field number 0 is never valid in protobuf, so it signals misaligned or
                        // corrupt input rather than something to skip.
                        if (field == 0U)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
        
        public static CPBDamageInfo DeserializeLengthDelimited(System.IO.Stream stream, CPBDamageInfo instance)
        {
            System.IO.BinaryReader br = new System.IO.BinaryReader(stream);
            // The varint prefix gives the message size, and adding the position after the prefix
            // turns it into an absolute end offset, so the stream must support Position. For
            // example, a one-byte prefix of 70 read from position 10 leaves the position at 11 and
            // gives a limit of 81.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(true)
            {
                // Landing exactly on limit ends the message. Going beyond it means the last value
                // straddled the boundary, for example a float key read at limit - 2, and that is
                // reported as an error rather than accepted.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Unlike the unbounded reader, running out of data before limit is an error,
                // because the prefix promised more bytes.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                    switch (keyByte)
                    {
                        case 8:
                          instance.instigatorNetworkId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                        case 16:
                          instance.damageCauserNetworkId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                        case 24:
                          instance.weaponId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                        case 32:
                          instance.damageAttrs = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                          continue;
                        case 45:
                           instance.damage = br.ReadSingle();
                           continue;
                        case 53:
                           instance.duration = br.ReadSingle();
                           continue;
                        case 61:
                           instance.positionX = br.ReadSingle();
                           continue;
                        case 69:
                           instance.positionY = br.ReadSingle();
                           continue;
                        case 77:
                           instance.positionZ = br.ReadSingle();
                           continue;
                        case 85:
                           instance.normalX = br.ReadSingle();
                           continue;
                        case 93:
                           instance.normalY = br.ReadSingle();
                           continue;
                        case 101:
                           instance.normalZ = br.ReadSingle();
                           continue;
                        case 109:
                           instance.momentumX = br.ReadSingle();
                           continue;
                        case 117:
                           instance.momentumY = br.ReadSingle();
                           continue;
                        case 125:
                           instance.momentumZ = br.ReadSingle();
                           continue;
                        default:
                          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                          uint field = key.Field;
                          if (field == 0U)
                            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                          continue;
                }
            }
            return instance;
        }
        
        public static CPBDamageInfo DeserializeLength(System.IO.Stream stream, int length, CPBDamageInfo instance)
        {
            System.IO.BinaryReader br = new System.IO.BinaryReader(stream);
            // Follows the same bounds rule as DeserializeLengthDelimited but has no prefix: a
            // length of 0 returns the instance unchanged, and a negative length throws the
            // read-past-limit error at once.
            long limit = stream.Position + length;
            while(true)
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
                       instance.instigatorNetworkId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                       continue;
                    case 16:
                       instance.damageCauserNetworkId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                       continue;
                    case 24:
                       instance.weaponId = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                       continue;
                    case 32:
                      instance.damageAttrs = (int) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                      continue;
                    case 45:
                      instance.damage = br.ReadSingle();
                      continue;
                    case 53:
                      instance.duration = br.ReadSingle();
                      continue;
                    case 61:
                      instance.positionX = br.ReadSingle();
                      continue;
                    case 69:
                      instance.positionY = br.ReadSingle();
                      continue;
                    case 77:
                      instance.positionZ = br.ReadSingle();
                      continue;
                    case 85:
                      instance.normalX = br.ReadSingle();
                      continue;
                    case 93:
                      instance.normalY = br.ReadSingle();
                      continue;
                    case 101:
                      instance.normalZ = br.ReadSingle();
                      continue;
                    case 109:
                      instance.momentumX = br.ReadSingle();
                      continue;
                    case 117:
                      instance.momentumY = br.ReadSingle();
                      continue;
                    case 125:
                      instance.momentumZ = br.ReadSingle();
                      continue;
                    default:
                      SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
                      uint field = key.Field;
                      if (field == 0U)
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                      SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                      continue;
                }
            }
            return instance;
        }
        
        /// <summary>
        /// Writes all fifteen numeric fields unconditionally, default values included, each as its
        /// one-byte key followed by a varint or four float bytes. A cleared instance therefore
        /// encodes to 15 key bytes + 10 + 10 for the two -1 IDs + 1 + 1 for the zero varints + 11 *
        /// 4 float bytes = 81 bytes.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, CPBDamageInfo instance)
        {
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);
            var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
            stream.WriteByte(8);
            // The cast sign-extends the int to 64 bits, so every negative value takes ten varint
            // bytes.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.instigatorNetworkId);
            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.damageCauserNetworkId);
            stream.WriteByte(24);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.weaponId);
            stream.WriteByte(32);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong) instance.damageAttrs);
            
            stream.WriteByte(45);
            // BinaryWriter writes the float little-endian, which matches protobuf fixed32 and the
            // ReadSingle calls in the readers.
            bw.Write((float)instance.damage);
            
            stream.WriteByte(53);
            bw.Write((float)instance.duration);
              
            stream.WriteByte(61);
            bw.Write((float)instance.positionX);
            
            stream.WriteByte(69);
            bw.Write((float)instance.positionY);
            
            stream.WriteByte(77);
            bw.Write((float)instance.positionZ);
            
            stream.WriteByte(85);
            bw.Write((float)instance.normalX);
            
            stream.WriteByte(93);
            bw.Write((float)instance.normalY);
            
            stream.WriteByte(101);
            bw.Write((float)instance.normalZ);
            
            stream.WriteByte(109);
            bw.Write((float)instance.momentumX);
            
            stream.WriteByte(117);
            bw.Write((float)instance.momentumY);
            
            stream.WriteByte(125);
            bw.Write((float)instance.momentumZ);
            
            SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
        }
        
        /// <summary>
        /// Produces the bare message bytes without a length prefix; Deserialize(byte[]) reads them
        /// back.
        /// </summary>
        public static byte[] SerializeToBytes(CPBDamageInfo instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                CPBDamageInfo.Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// Writes the byte count as a varint and then the message, the layout that
        /// DeserializeLengthDelimited reads. The message is buffered first because its size depends
        /// on how many varint bytes the ID fields take.
        /// </summary>
        public static void SerializeLengthDelimited(System.IO.Stream stream, CPBDamageInfo instance)
        {
            byte[] data = CPBDamageInfo.SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) data.Length);
            stream.Write(data, 0, data.Length);
        }
        
        /// <summary>
        /// A value of -1 stands for no object, as stored by Clear and by Set for a null reference.
        /// </summary>
        public int instigatorNetworkId {get;set;}
        public int damageCauserNetworkId {get;set;}
        public int weaponId {get;set;}
        /// <summary>
        /// Holds the EDamageAttr value as a plain int; Set and Get cast between the two.
        /// </summary>
        public int damageAttrs { get; set; }
        public float damage { get; set; }
        public float duration { get; set;}
        public float positionX { get; set; }
        public float positionY { get; set; }
        public float positionZ { get; set; }
        public float normalX { get; set; }
        public float normalY { get; set; }
        public float normalZ { get; set; }
        public float momentumX { get; set; }
        public float momentumY { get; set; }
        public float momentumZ { get; set; }
        /// <summary>
        /// Has no field number, so Serialize never writes it and the Deserialize methods never read
        /// it. After deserialization it holds whatever the instance already had, which is
        /// HitShieldEffectType.None for a new instance.
        /// </summary>
        public HitShieldEffectType shieldHitEffectType { get; set; }
        
        /// <summary>
        /// MemoryStream.ToArray still returns the contents after Close, so closing the stream
        /// before reading the bytes still works.
        /// </summary>
        public override byte[] Serializer()
        {
            using (var memStream = new System.IO.MemoryStream())
            {
                CPBDamageInfo.Serialize(memStream, this);
                memStream.Close();
                return memStream.ToArray();
            }
        }

        /// <summary>
        /// Overwrites the fields of this instance in place and returns this same object, not a new
        /// one.
        /// </summary>
        public override object Deserializer(byte[] i_Buffer)
        {
            return CPBDamageInfo.Deserialize(i_Buffer, this);
        }
        
        public void Clear()
        {
            instigatorNetworkId = -1;
            damageCauserNetworkId = -1;
            weaponId = 0;
            damageAttrs = 0;
            damage = 0;
            duration = 0;
            positionX = 0.0f;
            positionY = 0.0f;
            positionZ = 0.0f;
            normalX = 0.0f;
            normalY = 0.0f;
            normalZ = 0.0f;
            momentumX = 0.0f;
            momentumY = 0.0f;
            momentumZ = 0.0f;
            shieldHitEffectType = HitShieldEffectType.None;
        }
        
        public void Set (ref SDamageInfo i_Info)
        {
            // Null references are stored as -1 rather than passed to GetNetworkID.
            instigatorNetworkId = i_Info.instigator == null ? -1 : CGameObjectExtension.GetNetworkID(i_Info.instigator);
            damageCauserNetworkId = i_Info.damageCauser == null ? -1 : CGameObjectExtension.GetNetworkID(i_Info.damageCauser);
            weaponId = i_Info.weaponId;
            damageAttrs = (int) i_Info.eDamageAttrs;
            damage = i_Info.damage;
            duration = i_Info.duration;
            positionX = i_Info.vPosition.x;
            positionY = i_Info.vPosition.y;
            positionZ = i_Info.vPosition.z;
            normalX = i_Info.vNormal.x;
            normalY = i_Info.vNormal.y;
            normalZ = i_Info.vNormal.z;
            momentumX = i_Info.vMomentum.x;
            momentumY = i_Info.vMomentum.y;
            momentumZ = i_Info.vMomentum.z;
            shieldHitEffectType = i_Info.hitShieldEffect;
        }
        
        public void Get(out SDamageInfo o_Info)
        {
            // Objects are resolved by network ID on the receiving side, so what FindGameObject
            // returns for -1 or an unknown ID decides whether instigator and damageCauser end up
            // null.
            o_Info.instigator = CNetworkManager.FindGameObject(instigatorNetworkId);
            // The pawn is not part of the message. It is recovered from the instigator's APawn
            // component and stays null when the instigator lookup yields null.
            o_Info.instigatorPawn = o_Info.instigator == null ? null : o_Info.instigator.GetComponent<APawn>();
            o_Info.damageCauser = CNetworkManager.FindGameObject(damageCauserNetworkId);
            o_Info.weaponId = weaponId;
            o_Info.eDamageAttrs = (EDamageAttr) damageAttrs;
            o_Info.damage = damage;
            o_Info.duration = duration;
            // The separate float fields are reassembled into vectors in x, y, z order, the reverse
            // of Set.
            o_Info.vPosition = new UnityEngine.Vector3(positionX, positionY, positionZ);
            o_Info.vNormal = new UnityEngine.Vector3(normalX, normalY, normalZ);
            o_Info.vMomentum = new UnityEngine.Vector3(momentumX, momentumY, momentumZ);
            o_Info.hitShieldEffect = shieldHitEffectType;
        }
    }
}
