/*
 * Holds a bot's user id, character id and level, and four clothes ids. For each of five weapon
 * slots it also holds eleven weapon values, a belonging id and a state, and it converts all of
 * this to and from the protocol buffer wire format. Deserialize overloads read keys one at a time
 * into ReadField, which dispatches on field number and wire type. Integer fields use varints, and
 * float fields use 4-byte Fixed32 values read through BinaryReader. Serialize writes all 72 fields
 * in ascending field order with precomputed key bytes, and the byte-array helpers and PBBase
 * overrides wrap it in a MemoryStream. CopyFrom copies every property, and Clear resets through
 * it.
 */
using SilentOrbit.ProtocolBuffers;
using System.Text;

namespace Pb
{
	/// <summary>
	/// Entry data of a bot player: identity, look and the five weapon slots (numbered as in CPBPlayerPawnEquipmentData).
	/// </summary>
	[global::System.Serializable]
	public class CPBUserBotEntryData : PBBase
	{
		/// <summary>
		/// Every property starts at 0 or 0f; Clear relies on this by copying from a freshly built
		/// instance.
		/// </summary>
		public CPBUserBotEntryData()
		{
		}

		/// <summary>
		/// Reads into a fresh instance until the stream reports end of data.
		/// </summary>
		public static CPBUserBotEntryData Deserialize( System.IO.Stream stream )
		{
			CPBUserBotEntryData instance = new CPBUserBotEntryData();
			Deserialize( stream, instance );
			return instance;
		}

		/// <summary>
		/// The message must be preceded by a varint holding its byte count.
		/// </summary>
		public static CPBUserBotEntryData DeserializeLengthDelimited( System.IO.Stream stream )
		{
			CPBUserBotEntryData instance = new CPBUserBotEntryData();
			DeserializeLengthDelimited( stream, instance );
			return instance;
		}

		/// <summary>
		/// Reads exactly length bytes, counted from the current Position.
		/// </summary>
		public static CPBUserBotEntryData DeserializeLength( System.IO.Stream stream, int length )
		{
			CPBUserBotEntryData instance = new CPBUserBotEntryData();
			DeserializeLength( stream, length, instance );
			return instance;
		}

		/// <summary>
		/// An empty buffer gives an instance whose 72 properties are all zero.
		/// </summary>
		public static CPBUserBotEntryData Deserialize( byte[] buffer )
		{
			CPBUserBotEntryData instance = new CPBUserBotEntryData();
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		/// <summary>
		/// Only fields present in buffer are overwritten; the rest of instance keeps its earlier
		/// values.
		/// </summary>
		public static CPBUserBotEntryData Deserialize( byte[] buffer, CPBUserBotEntryData instance )
		{
			using ( var ms = new System.IO.MemoryStream( buffer ) )
			{
				Deserialize( ms, instance );
			}
			return instance;
		}

		/// <summary>
		/// The loop ends only when ReadByte returns -1, so an empty stream leaves instance
		/// untouched.
		/// </summary>
		public static CPBUserBotEntryData Deserialize( System.IO.Stream stream, CPBUserBotEntryData instance )
		{
			int keyByte;
			// Reads until the end of the stream, so the buffer must hold exactly this one message.
			while ( ( keyByte = stream.ReadByte() ) != -1 )
			{
				ReadField( stream, keyByte, instance );
			}
			return instance;
		}

		public static CPBUserBotEntryData DeserializeLengthDelimited( System.IO.Stream stream, CPBUserBotEntryData instance )
		{
			// The limit is the prefix value plus the Position after the prefix. A prefix of 300 is
			// the two varint bytes 172, 2, so read from position 0 it gives a limit of 302.
			long limit = ProtocolParser.ReadUInt32( stream );
			limit += stream.Position;
			return ReadUntil( stream, limit, instance );
		}

		public static CPBUserBotEntryData DeserializeLength( System.IO.Stream stream, int length, CPBUserBotEntryData instance )
		{
			// A negative length puts limit below Position, so ReadUntil reads no field and then
			// throws because Position differs from limit.
			long limit = stream.Position + length;
			return ReadUntil( stream, limit, instance );
		}

		private static CPBUserBotEntryData ReadUntil( System.IO.Stream stream, long limit, CPBUserBotEntryData instance )
		{
			// Stops as soon as Position reaches limit; an overrun by a field value is caught by
			// the check after the loop.
			while ( stream.Position < limit )
			{
				int keyByte = stream.ReadByte();
				if ( keyByte == -1 )
					throw new System.IO.EndOfStreamException();
				ReadField( stream, keyByte, instance );
			}

			// Reached when the last value ends beyond limit, for example a 4-byte float whose key
			// ends one byte before limit.
			if ( stream.Position != limit )
				throw new ProtocolBufferException( "Read past max limit" );
			return instance;
		}

		private static void ReadField( System.IO.Stream stream, int keyByte, CPBUserBotEntryData instance )
		{
			// Keys for field 16 and above take two bytes. The first is read by the caller and
			// ReadKey completes it: 133 then 1 gives (133 & 127) + 1 × 128 = 133, which is field
			// 16 (133 >> 3) with wire type 5 (133 & 7), Fixed32.
			Key key = ProtocolParser.ReadKey( (byte)keyByte, stream );
			switch ( key.Field )
			{
				// Field id 0 means the stream is out of step.
				case 0:
					throw new ProtocolBufferException( "Invalid field id: 0, something went wrong in the stream" );
				// Field ids 4 and 5 have no case, so they fall through to SkipKey below; slot 0's
				// reinforce values start at 6.
				case 1:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot0_Id = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 2:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot0_Lv = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 3:
					if ( key.WireType != Wire.Fixed32 )
						break;
					// Float fields must arrive as Fixed32. ReadSingle then takes the next 4 bytes
					// as a little-endian IEEE single, the layout BinaryWriter produces in
					// Serialize. A new reader is made per value and is not disposed, so the stream
					// stays open.
					instance.weaponSlot0_Deterioration = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 6:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot0_ReinforceFireInterval = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 7:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot0_ReinforceMuzzleBlur = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 8:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot0_ReinforceDamageToHuman = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 9:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot0_ReinforceDamageToMaterial = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 10:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot0_ReinforceDamageAreaMaxRange = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 11:
					if ( key.WireType != Wire.Varint )
						break;
					// Ammo counts are ints carried as varints like Id and Lv, so these cases check
					// for Varint rather than Fixed32.
					instance.weaponSlot0_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 12:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot0_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 13:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot0_ReinforceMaxBalisticAngle = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 14:
					if ( key.WireType != Wire.Varint )
						break;
					// Slot 1 repeats slot 0's eleven values in the same order at field ids 14 to
					// 24. Slots 2, 3 and 4 follow at 25 to 35, 36 to 46 and 47 to 57.
					instance.weaponSlot1_Id = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 15:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot1_Lv = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 16:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot1_Deterioration = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 17:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot1_ReinforceFireInterval = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 18:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot1_ReinforceMuzzleBlur = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 19:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot1_ReinforceDamageToHuman = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 20:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot1_ReinforceDamageToMaterial = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 21:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot1_ReinforceDamageAreaMaxRange = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 22:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot1_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 23:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot1_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 24:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot1_ReinforceMaxBalisticAngle = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 25:
					if ( key.WireType != Wire.Varint )
						break;
					// Slot 2 begins here, at field 25.
					instance.weaponSlot2_Id = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 26:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot2_Lv = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 27:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot2_Deterioration = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 28:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot2_ReinforceFireInterval = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 29:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot2_ReinforceMuzzleBlur = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 30:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot2_ReinforceDamageToHuman = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 31:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot2_ReinforceDamageToMaterial = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 32:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot2_ReinforceDamageAreaMaxRange = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 33:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot2_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 34:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot2_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 35:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot2_ReinforceMaxBalisticAngle = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 36:
					if ( key.WireType != Wire.Varint )
						break;
					// Slot 3 begins here, at field 36.
					instance.weaponSlot3_Id = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 37:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot3_Lv = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 38:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot3_Deterioration = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 39:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot3_ReinforceFireInterval = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 40:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot3_ReinforceMuzzleBlur = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 41:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot3_ReinforceDamageToHuman = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 42:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot3_ReinforceDamageToMaterial = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 43:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot3_ReinforceDamageAreaMaxRange = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 44:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot3_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 45:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot3_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 46:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot3_ReinforceMaxBalisticAngle = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 47:
					if ( key.WireType != Wire.Varint )
						break;
					// Slot 4 begins here, at field 47; it is the last of the per-slot runs.
					instance.weaponSlot4_Id = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 48:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot4_Lv = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 49:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot4_Deterioration = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 50:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot4_ReinforceFireInterval = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 51:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot4_ReinforceMuzzleBlur = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 52:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot4_ReinforceDamageToHuman = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 53:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot4_ReinforceDamageToMaterial = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 54:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot4_ReinforceDamageAreaMaxRange = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 55:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot4_ReinforceMaxMagazineAmmoCount = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 56:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot4_ReinforceMaxSpareAmmoCount = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 57:
					if ( key.WireType != Wire.Fixed32 )
						break;
					instance.weaponSlot4_ReinforceMaxBalisticAngle = new System.IO.BinaryReader( stream ).ReadSingle();
					return;
				case 58:
					if ( key.WireType != Wire.Varint )
						break;
					// The (long) cast keeps all 64 bits of the varint, so a negative longUserId
					// written by Serialize reads back unchanged.
					instance.longUserId = (long)ProtocolParser.ReadUInt64( stream );
					return;
				case 59:
					if ( key.WireType != Wire.Varint )
						break;
					// Fields 59 to 64 carry the same character and clothes values as fields 1 to 6
					// of CPBPlayerPawnInstData and decode the same way.
					instance.charaId = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 60:
					if ( key.WireType != Wire.Varint )
						break;
					instance.charaLevel = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 61:
					if ( key.WireType != Wire.Varint )
						break;
					instance.clothesIdTops = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 62:
					if ( key.WireType != Wire.Varint )
						break;
					instance.clothesIdBottoms = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 63:
					if ( key.WireType != Wire.Varint )
						break;
					instance.clothesIdAccessory0 = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 64:
					if ( key.WireType != Wire.Varint )
						break;
					instance.clothesIdAccessory1 = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 66:
					if ( key.WireType != Wire.Varint )
						break;
					// Field 65 has no case and is skipped. Belonging ids for slots 0 to 4 use
					// fields 66 to 70, each kept as a full 64-bit long.
					instance.weaponSlot0_BelongingId = (long)ProtocolParser.ReadUInt64( stream );
					return;
				case 67:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot1_BelongingId = (long)ProtocolParser.ReadUInt64( stream );
					return;
				case 68:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot2_BelongingId = (long)ProtocolParser.ReadUInt64( stream );
					return;
				case 69:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot3_BelongingId = (long)ProtocolParser.ReadUInt64( stream );
					return;
				case 70:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot4_BelongingId = (long)ProtocolParser.ReadUInt64( stream );
					return;
				case 71:
					if ( key.WireType != Wire.Varint )
						break;
					// Slot states for slots 0 to 4 use field ids 71 to 75.
					instance.weaponSlot0_State = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 72:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot1_State = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 73:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot2_State = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 74:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot3_State = (int)ProtocolParser.ReadUInt64( stream );
					return;
				case 75:
					if ( key.WireType != Wire.Varint )
						break;
					instance.weaponSlot4_State = (int)ProtocolParser.ReadUInt64( stream );
					return;
			}
			// Unknown fields, or known ones with another wire type, are skipped.
			ProtocolParser.SkipKey( stream, key );
		}

		public static void Serialize( System.IO.Stream stream, CPBUserBotEntryData instance )
		{
			// Floats are written through this BinaryWriter onto the same stream, between the
			// direct WriteByte calls. The writer is not disposed, since disposing a BinaryWriter
			// also closes the stream beneath it.
			var bw = new System.IO.BinaryWriter( stream );
			System.IO.MemoryStream scratch = ProtocolParser.Stack.Pop();
			// Keys are precomputed as (field << 3) | wire type: field 1 varint is 8, and field 3
			// Fixed32 is 3 << 3 | 5 = 29. Fields up to 15 fit in one key byte.
			stream.WriteByte( 8 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot0_Id );
			stream.WriteByte( 16 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot0_Lv );
			stream.WriteByte( 29 );
			// Each float is written as 4 little-endian bytes, the Fixed32 layout ReadField
			// expects.
			bw.Write( instance.weaponSlot0_Deterioration );
			stream.WriteByte( 53 );
			bw.Write( instance.weaponSlot0_ReinforceFireInterval );
			stream.WriteByte( 61 );
			bw.Write( instance.weaponSlot0_ReinforceMuzzleBlur );
			stream.WriteByte( 69 );
			bw.Write( instance.weaponSlot0_ReinforceDamageToHuman );
			stream.WriteByte( 77 );
			bw.Write( instance.weaponSlot0_ReinforceDamageToMaterial );
			stream.WriteByte( 85 );
			bw.Write( instance.weaponSlot0_ReinforceDamageAreaMaxRange );
			stream.WriteByte( 88 );
			// Ammo counts go out as varints with key 11 << 3 = 88, matching the Varint check in
			// ReadField.
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot0_ReinforceMaxMagazineAmmoCount );
			stream.WriteByte( 96 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot0_ReinforceMaxSpareAmmoCount );
			stream.WriteByte( 109 );
			bw.Write( instance.weaponSlot0_ReinforceMaxBalisticAngle );
			// Slot 1's Id is field 14, key 112; its Lv, field 15, uses key 120, the last one-byte
			// key.
			stream.WriteByte( 112 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot1_Id );
			stream.WriteByte( 120 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot1_Lv );
			// From field 16 on, keys are two-byte varints: 16 << 3 | 5 = 133 is written as (133 &
			// 127) | 128 = 133, followed by 133 >> 7 = 1.
			stream.WriteByte( 133 );
			stream.WriteByte( 1 );
			bw.Write( instance.weaponSlot1_Deterioration );
			stream.WriteByte( 141 );
			stream.WriteByte( 1 );
			bw.Write( instance.weaponSlot1_ReinforceFireInterval );
			stream.WriteByte( 149 );
			stream.WriteByte( 1 );
			bw.Write( instance.weaponSlot1_ReinforceMuzzleBlur );
			stream.WriteByte( 157 );
			stream.WriteByte( 1 );
			bw.Write( instance.weaponSlot1_ReinforceDamageToHuman );
			stream.WriteByte( 165 );
			stream.WriteByte( 1 );
			bw.Write( instance.weaponSlot1_ReinforceDamageToMaterial );
			stream.WriteByte( 173 );
			stream.WriteByte( 1 );
			bw.Write( instance.weaponSlot1_ReinforceDamageAreaMaxRange );
			stream.WriteByte( 176 );
			stream.WriteByte( 1 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot1_ReinforceMaxMagazineAmmoCount );
			stream.WriteByte( 184 );
			stream.WriteByte( 1 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot1_ReinforceMaxSpareAmmoCount );
			stream.WriteByte( 197 );
			stream.WriteByte( 1 );
			bw.Write( instance.weaponSlot1_ReinforceMaxBalisticAngle );
			// Slot 2 begins at field 25: key 25 << 3 = 200 is written as 200, 1.
			stream.WriteByte( 200 );
			stream.WriteByte( 1 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot2_Id );
			stream.WriteByte( 208 );
			stream.WriteByte( 1 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot2_Lv );
			stream.WriteByte( 221 );
			stream.WriteByte( 1 );
			bw.Write( instance.weaponSlot2_Deterioration );
			stream.WriteByte( 229 );
			stream.WriteByte( 1 );
			bw.Write( instance.weaponSlot2_ReinforceFireInterval );
			stream.WriteByte( 237 );
			stream.WriteByte( 1 );
			bw.Write( instance.weaponSlot2_ReinforceMuzzleBlur );
			stream.WriteByte( 245 );
			stream.WriteByte( 1 );
			bw.Write( instance.weaponSlot2_ReinforceDamageToHuman );
			stream.WriteByte( 253 );
			stream.WriteByte( 1 );
			bw.Write( instance.weaponSlot2_ReinforceDamageToMaterial );
			// The second key byte steps to 2 once the key reaches 256: field 32 Fixed32 is 261,
			// written as 133, 2.
			stream.WriteByte( 133 );
			stream.WriteByte( 2 );
			bw.Write( instance.weaponSlot2_ReinforceDamageAreaMaxRange );
			stream.WriteByte( 136 );
			stream.WriteByte( 2 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot2_ReinforceMaxMagazineAmmoCount );
			stream.WriteByte( 144 );
			stream.WriteByte( 2 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot2_ReinforceMaxSpareAmmoCount );
			stream.WriteByte( 157 );
			stream.WriteByte( 2 );
			bw.Write( instance.weaponSlot2_ReinforceMaxBalisticAngle );
			// Slot 3 begins at field 36: key 288 is written as 160, 2.
			stream.WriteByte( 160 );
			stream.WriteByte( 2 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot3_Id );
			stream.WriteByte( 168 );
			stream.WriteByte( 2 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot3_Lv );
			stream.WriteByte( 181 );
			stream.WriteByte( 2 );
			bw.Write( instance.weaponSlot3_Deterioration );
			stream.WriteByte( 189 );
			stream.WriteByte( 2 );
			bw.Write( instance.weaponSlot3_ReinforceFireInterval );
			stream.WriteByte( 197 );
			stream.WriteByte( 2 );
			bw.Write( instance.weaponSlot3_ReinforceMuzzleBlur );
			stream.WriteByte( 205 );
			stream.WriteByte( 2 );
			bw.Write( instance.weaponSlot3_ReinforceDamageToHuman );
			stream.WriteByte( 213 );
			stream.WriteByte( 2 );
			bw.Write( instance.weaponSlot3_ReinforceDamageToMaterial );
			stream.WriteByte( 221 );
			stream.WriteByte( 2 );
			bw.Write( instance.weaponSlot3_ReinforceDamageAreaMaxRange );
			stream.WriteByte( 224 );
			stream.WriteByte( 2 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot3_ReinforceMaxMagazineAmmoCount );
			stream.WriteByte( 232 );
			stream.WriteByte( 2 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot3_ReinforceMaxSpareAmmoCount );
			stream.WriteByte( 245 );
			stream.WriteByte( 2 );
			bw.Write( instance.weaponSlot3_ReinforceMaxBalisticAngle );
			// Slot 4's Id is field 47, so key 376 is written as 248, 2. Field 48's key 384 rolls
			// the second byte to 3, giving 128, 3.
			stream.WriteByte( 248 );
			stream.WriteByte( 2 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot4_Id );
			stream.WriteByte( 128 );
			stream.WriteByte( 3 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot4_Lv );
			stream.WriteByte( 141 );
			stream.WriteByte( 3 );
			bw.Write( instance.weaponSlot4_Deterioration );
			stream.WriteByte( 149 );
			stream.WriteByte( 3 );
			bw.Write( instance.weaponSlot4_ReinforceFireInterval );
			stream.WriteByte( 157 );
			stream.WriteByte( 3 );
			bw.Write( instance.weaponSlot4_ReinforceMuzzleBlur );
			stream.WriteByte( 165 );
			stream.WriteByte( 3 );
			bw.Write( instance.weaponSlot4_ReinforceDamageToHuman );
			stream.WriteByte( 173 );
			stream.WriteByte( 3 );
			bw.Write( instance.weaponSlot4_ReinforceDamageToMaterial );
			stream.WriteByte( 181 );
			stream.WriteByte( 3 );
			bw.Write( instance.weaponSlot4_ReinforceDamageAreaMaxRange );
			stream.WriteByte( 184 );
			stream.WriteByte( 3 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot4_ReinforceMaxMagazineAmmoCount );
			stream.WriteByte( 192 );
			stream.WriteByte( 3 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot4_ReinforceMaxSpareAmmoCount );
			stream.WriteByte( 205 );
			stream.WriteByte( 3 );
			bw.Write( instance.weaponSlot4_ReinforceMaxBalisticAngle );
			// longUserId is field 58, so key 464 is written as 208, 3. A negative long cast to
			// ulong takes ten varint bytes.
			stream.WriteByte( 208 );
			stream.WriteByte( 3 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.longUserId );
			// Character and clothes values follow at fields 59 to 64, with keys running from 216,
			// 3 to 128, 4.
			stream.WriteByte( 216 );
			stream.WriteByte( 3 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.charaId );
			stream.WriteByte( 224 );
			stream.WriteByte( 3 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.charaLevel );
			stream.WriteByte( 232 );
			stream.WriteByte( 3 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.clothesIdTops );
			stream.WriteByte( 240 );
			stream.WriteByte( 3 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.clothesIdBottoms );
			stream.WriteByte( 248 );
			stream.WriteByte( 3 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.clothesIdAccessory0 );
			stream.WriteByte( 128 );
			stream.WriteByte( 4 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.clothesIdAccessory1 );
			// Field 65 is never written, so belonging ids start at field 66, whose key 528 is
			// written as 144, 4.
			stream.WriteByte( 144 );
			stream.WriteByte( 4 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot0_BelongingId );
			stream.WriteByte( 152 );
			stream.WriteByte( 4 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot1_BelongingId );
			stream.WriteByte( 160 );
			stream.WriteByte( 4 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot2_BelongingId );
			stream.WriteByte( 168 );
			stream.WriteByte( 4 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot3_BelongingId );
			stream.WriteByte( 176 );
			stream.WriteByte( 4 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot4_BelongingId );
			// Slot states close the message at fields 71 to 75; field 75's key 600 is written as
			// 216, 4.
			stream.WriteByte( 184 );
			stream.WriteByte( 4 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot0_State );
			stream.WriteByte( 192 );
			stream.WriteByte( 4 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot1_State );
			stream.WriteByte( 200 );
			stream.WriteByte( 4 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot2_State );
			stream.WriteByte( 208 );
			stream.WriteByte( 4 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot3_State );
			stream.WriteByte( 216 );
			stream.WriteByte( 4 );
			ProtocolParser.WriteUInt64( stream, (ulong)instance.weaponSlot4_State );
			// Flush passes through to stream, so any buffered bytes there are pushed out before
			// returning.
			bw.Flush();
			ProtocolParser.Stack.Push( scratch );
		}

		/// <summary>
		/// Returns the body without a length prefix. Since every field is written, an all-zero
		/// instance serializes to 308 bytes: 131 key bytes, 35 floats of 4 bytes and 37 one-byte
		/// zero varints.
		/// </summary>
		public static byte[] SerializeToBytes( CPBUserBotEntryData instance )
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, instance );
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The prefix is the varint byte count; for the 308-byte all-zero body it is the two bytes
		/// 180, 2.
		/// </summary>
		public static void SerializeLengthDelimited( System.IO.Stream stream, CPBUserBotEntryData instance )
		{
			byte[] data = SerializeToBytes( instance );
			ProtocolParser.WriteUInt32( stream, (uint)data.Length );
			stream.Write( data, 0, data.Length );
		}

		/// <summary>
		/// In each slot, Deterioration and the reinforce floats travel as Fixed32, while Id, Lv and
		/// the two ammo counts travel as varints.
		/// </summary>
		public int weaponSlot0_Id { get; set; } // Field 1
		public int weaponSlot0_Lv { get; set; } // Field 2
		public float weaponSlot0_Deterioration { get; set; } // Field 3
		public float weaponSlot0_ReinforceFireInterval { get; set; } // Field 6
		public float weaponSlot0_ReinforceMuzzleBlur { get; set; } // Field 7
		public float weaponSlot0_ReinforceDamageToHuman { get; set; } // Field 8
		public float weaponSlot0_ReinforceDamageToMaterial { get; set; } // Field 9
		public float weaponSlot0_ReinforceDamageAreaMaxRange { get; set; } // Field 10
		public int weaponSlot0_ReinforceMaxMagazineAmmoCount { get; set; } // Field 11
		public int weaponSlot0_ReinforceMaxSpareAmmoCount { get; set; } // Field 12
		public float weaponSlot0_ReinforceMaxBalisticAngle { get; set; } // Field 13
		/// <summary>
		/// Slot 1 mirrors slot 0's eleven values in the same order, and slots 2 to 4 repeat the
		/// pattern below.
		/// </summary>
		public int weaponSlot1_Id { get; set; } // Field 14
		public int weaponSlot1_Lv { get; set; } // Field 15
		public float weaponSlot1_Deterioration { get; set; } // Field 16
		public float weaponSlot1_ReinforceFireInterval { get; set; } // Field 17
		public float weaponSlot1_ReinforceMuzzleBlur { get; set; } // Field 18
		public float weaponSlot1_ReinforceDamageToHuman { get; set; } // Field 19
		public float weaponSlot1_ReinforceDamageToMaterial { get; set; } // Field 20
		public float weaponSlot1_ReinforceDamageAreaMaxRange { get; set; } // Field 21
		public int weaponSlot1_ReinforceMaxMagazineAmmoCount { get; set; } // Field 22
		public int weaponSlot1_ReinforceMaxSpareAmmoCount { get; set; } // Field 23
		public float weaponSlot1_ReinforceMaxBalisticAngle { get; set; } // Field 24
		public int weaponSlot2_Id { get; set; } // Field 25
		public int weaponSlot2_Lv { get; set; } // Field 26
		public float weaponSlot2_Deterioration { get; set; } // Field 27
		public float weaponSlot2_ReinforceFireInterval { get; set; } // Field 28
		public float weaponSlot2_ReinforceMuzzleBlur { get; set; } // Field 29
		public float weaponSlot2_ReinforceDamageToHuman { get; set; } // Field 30
		public float weaponSlot2_ReinforceDamageToMaterial { get; set; } // Field 31
		public float weaponSlot2_ReinforceDamageAreaMaxRange { get; set; } // Field 32
		public int weaponSlot2_ReinforceMaxMagazineAmmoCount { get; set; } // Field 33
		public int weaponSlot2_ReinforceMaxSpareAmmoCount { get; set; } // Field 34
		public float weaponSlot2_ReinforceMaxBalisticAngle { get; set; } // Field 35
		public int weaponSlot3_Id { get; set; } // Field 36
		public int weaponSlot3_Lv { get; set; } // Field 37
		public float weaponSlot3_Deterioration { get; set; } // Field 38
		public float weaponSlot3_ReinforceFireInterval { get; set; } // Field 39
		public float weaponSlot3_ReinforceMuzzleBlur { get; set; } // Field 40
		public float weaponSlot3_ReinforceDamageToHuman { get; set; } // Field 41
		public float weaponSlot3_ReinforceDamageToMaterial { get; set; } // Field 42
		public float weaponSlot3_ReinforceDamageAreaMaxRange { get; set; } // Field 43
		public int weaponSlot3_ReinforceMaxMagazineAmmoCount { get; set; } // Field 44
		public int weaponSlot3_ReinforceMaxSpareAmmoCount { get; set; } // Field 45
		public float weaponSlot3_ReinforceMaxBalisticAngle { get; set; } // Field 46
		public int weaponSlot4_Id { get; set; } // Field 47
		public int weaponSlot4_Lv { get; set; } // Field 48
		public float weaponSlot4_Deterioration { get; set; } // Field 49
		public float weaponSlot4_ReinforceFireInterval { get; set; } // Field 50
		public float weaponSlot4_ReinforceMuzzleBlur { get; set; } // Field 51
		public float weaponSlot4_ReinforceDamageToHuman { get; set; } // Field 52
		public float weaponSlot4_ReinforceDamageToMaterial { get; set; } // Field 53
		public float weaponSlot4_ReinforceDamageAreaMaxRange { get; set; } // Field 54
		public int weaponSlot4_ReinforceMaxMagazineAmmoCount { get; set; } // Field 55
		public int weaponSlot4_ReinforceMaxSpareAmmoCount { get; set; } // Field 56
		public float weaponSlot4_ReinforceMaxBalisticAngle { get; set; } // Field 57
		/// <summary>
		/// Identity and look values, which Serialize writes after all five slots.
		/// </summary>
		public long longUserId { get; set; } // Field 58
		public int charaId { get; set; } // Field 59
		public int charaLevel { get; set; } // Field 60
		public int clothesIdTops { get; set; } // Field 61
		public int clothesIdBottoms { get; set; } // Field 62
		public int clothesIdAccessory0 { get; set; } // Field 63
		public int clothesIdAccessory1 { get; set; } // Field 64
		/// <summary>
		/// Per-slot belonging ids are 64-bit and are written with the same varint encoding as the
		/// ints.
		/// </summary>
		public long weaponSlot0_BelongingId { get; set; } // Field 66
		public long weaponSlot1_BelongingId { get; set; } // Field 67
		public long weaponSlot2_BelongingId { get; set; } // Field 68
		public long weaponSlot3_BelongingId { get; set; } // Field 69
		public long weaponSlot4_BelongingId { get; set; } // Field 70
		/// <summary>
		/// Per-slot state values close both the property list and the serialized message.
		/// </summary>
		public int weaponSlot0_State { get; set; } // Field 71
		public int weaponSlot1_State { get; set; } // Field 72
		public int weaponSlot2_State { get; set; } // Field 73
		public int weaponSlot3_State { get; set; } // Field 74
		public int weaponSlot4_State { get; set; } // Field 75

		/// <summary>
		/// ToArray still returns the contents after Close on a MemoryStream, so closing first loses
		/// nothing.
		/// </summary>
		public override byte[] Serializer()
		{
			using ( var ms = new System.IO.MemoryStream() )
			{
				Serialize( ms, this );
				ms.Close();
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Reads into this object itself, so fields absent from i_Buffer are left as they were;
		/// call Clear first for a fresh read.
		/// </summary>
		public override object Deserializer( byte[] i_Buffer )
		{
			return Deserialize( i_Buffer, this );
		}

		public override string GetDesc()
		{
			return "weaponSlot0_Id: " + weaponSlot0_Id + " " + "weaponSlot0_Lv: " + weaponSlot0_Lv + " " + "weaponSlot0_Deterioration: " + weaponSlot0_Deterioration + " " + "weaponSlot0_ReinforceFireInterval: " + weaponSlot0_ReinforceFireInterval + " " + "weaponSlot0_ReinforceMuzzleBlur: " + weaponSlot0_ReinforceMuzzleBlur + " " + "weaponSlot0_ReinforceDamageToHuman: " + weaponSlot0_ReinforceDamageToHuman + " " + "weaponSlot0_ReinforceDamageToMaterial: " + weaponSlot0_ReinforceDamageToMaterial + " " + "weaponSlot0_ReinforceDamageAreaMaxRange: " + weaponSlot0_ReinforceDamageAreaMaxRange;
		}

		/// <summary>
		/// A null source clears every field.
		/// </summary>
		public void CopyFrom( CPBUserBotEntryData i_Data )
		{
			if ( i_Data == null )
			{
				Clear();
				return;
			}
			// Copies all 72 properties in field order. The source is only read, so CopyFrom(this)
			// leaves every value as it was.
			weaponSlot0_Id = i_Data.weaponSlot0_Id;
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
			// The identity, look, belonging ids and states are copied after the five slots, in the
			// same order as the properties.
			longUserId = i_Data.longUserId;
			charaId = i_Data.charaId;
			charaLevel = i_Data.charaLevel;
			clothesIdTops = i_Data.clothesIdTops;
			clothesIdBottoms = i_Data.clothesIdBottoms;
			clothesIdAccessory0 = i_Data.clothesIdAccessory0;
			clothesIdAccessory1 = i_Data.clothesIdAccessory1;
			weaponSlot0_BelongingId = i_Data.weaponSlot0_BelongingId;
			weaponSlot1_BelongingId = i_Data.weaponSlot1_BelongingId;
			weaponSlot2_BelongingId = i_Data.weaponSlot2_BelongingId;
			weaponSlot3_BelongingId = i_Data.weaponSlot3_BelongingId;
			weaponSlot4_BelongingId = i_Data.weaponSlot4_BelongingId;
			weaponSlot0_State = i_Data.weaponSlot0_State;
			weaponSlot1_State = i_Data.weaponSlot1_State;
			weaponSlot2_State = i_Data.weaponSlot2_State;
			weaponSlot3_State = i_Data.weaponSlot3_State;
			weaponSlot4_State = i_Data.weaponSlot4_State;
		}

		public void Clear()
		{
			// A new instance has every property at zero and CopyFrom copies all of them, so this
			// zeroes every field, at the cost of one temporary instance per call.
			CopyFrom( new CPBUserBotEntryData() );
		}
	}
}
