/*
 * Holds one player pawn's equipment as a Pb message subclass: five weapon slots, each a fixed set
 * of flat per-slot fields, plus a list of carried boost item ids. Weapon data goes in and out by
 * slot number through one setter and one getter that switch on CPlayerPawn.EWeaponSlot. The
 * single-field getters are thin wrappers over that getter. The boost item list can be null until
 * it is set, so every reader checks for that. Two static helpers turn an id list into a comma
 * string and back, and the bytes constructor and Serialize move the whole message to and from its
 * wire form.
 */
using System.Collections.Generic;

/// <summary>
/// A player pawn's equipment (five weapon slots and the carried boost items), as its Pb message.
/// </summary>
public class CPlayerPawnEquipmentData : Pb.CPBPlayerPawnEquipmentData, IPlayerPawnEquipmentData {
	public CPlayerPawnEquipmentData() : base() { }
	/// <summary>
	/// Null bytes skip deserialization and pass null to CopyFrom; otherwise the parsed base
	/// message's fields are copied into this instance, so the result is the wrapper type rather
	/// than a bare Pb object.
	/// </summary>
	public CPlayerPawnEquipmentData( byte[] i_aPBData ) {
		Pb.CPBPlayerPawnEquipmentData kPBData = i_aPBData == null ? null : Pb.CPBPlayerPawnEquipmentData.Deserialize( i_aPBData );
		this.CopyFrom( kPBData );
	}

	/// <summary>
	/// Hides the base Deserialize with new, so callers going through this class get a
	/// CPlayerPawnEquipmentData with the interface methods, built by the bytes constructor.
	/// </summary>
	public static new CPlayerPawnEquipmentData Deserialize( byte[] i_aPBData ) {
		return new CPlayerPawnEquipmentData( i_aPBData );
	}

	/// <summary>
	/// Writes the whole message, slots and boost list together, with the base Serializer.
	/// </summary>
	public byte[] Serialize() { return this.Serializer(); }

	/// <summary>
	/// Overwrites every field of one slot; an unknown slot changes nothing.
	/// </summary>
	public void SetWeaponSlotData(
		int i_Slot, int i_Id, long i_BelongingId, EWeaponState i_eState, int i_Level, float i_Deterioration,
		float i_ReinforceFireInterval, float i_ReinforceMuzzleBlur, float i_ReinforceDamageToHuman,
		float i_ReinforceDamageToMaterial, float i_ReinforceDamageAreaMaxRange,
		int i_ReinforceMaxMagazineAmmoCount, int i_ReinforceMaxSpareAmmoCount, float i_ReinforceMaxBalisticAngle )
	{
		// Slot numbers are matched against the CPlayerPawn.EWeaponSlot values cast to int. Each
		// case writes all thirteen fields of its slot, so changing one value means reading the
		// others first with GetWeaponSlotData and passing them back. A number that matches no case
		// falls out of the switch and leaves everything as it was.
		switch( i_Slot ) {
		case (int)CPlayerPawn.EWeaponSlot.Slot0:
			// The state is stored as its int value; GetWeaponSlotData casts it back to
			// EWeaponState.
			this.weaponSlot0_Id = i_Id; this.weaponSlot0_BelongingId = i_BelongingId; this.weaponSlot0_State = (int)i_eState; this.weaponSlot0_Lv = i_Level;
			this.weaponSlot0_Deterioration = i_Deterioration;
			this.weaponSlot0_ReinforceFireInterval = i_ReinforceFireInterval; this.weaponSlot0_ReinforceMuzzleBlur = i_ReinforceMuzzleBlur;
			this.weaponSlot0_ReinforceDamageToHuman = i_ReinforceDamageToHuman; this.weaponSlot0_ReinforceDamageToMaterial = i_ReinforceDamageToMaterial;
			this.weaponSlot0_ReinforceDamageAreaMaxRange = i_ReinforceDamageAreaMaxRange;
			this.weaponSlot0_ReinforceMaxMagazineAmmoCount = i_ReinforceMaxMagazineAmmoCount; this.weaponSlot0_ReinforceMaxSpareAmmoCount = i_ReinforceMaxSpareAmmoCount;
			this.weaponSlot0_ReinforceMaxBalisticAngle = i_ReinforceMaxBalisticAngle;
			return;
		// Slots 1 to 4 repeat the same assignments on their own field set; a change to one slot's
		// field list must be made in every case and in the matching getter case.
		case (int)CPlayerPawn.EWeaponSlot.Slot1:
			this.weaponSlot1_Id = i_Id; this.weaponSlot1_BelongingId = i_BelongingId; this.weaponSlot1_State = (int)i_eState; this.weaponSlot1_Lv = i_Level;
			this.weaponSlot1_Deterioration = i_Deterioration;
			this.weaponSlot1_ReinforceFireInterval = i_ReinforceFireInterval; this.weaponSlot1_ReinforceMuzzleBlur = i_ReinforceMuzzleBlur;
			this.weaponSlot1_ReinforceDamageToHuman = i_ReinforceDamageToHuman; this.weaponSlot1_ReinforceDamageToMaterial = i_ReinforceDamageToMaterial;
			this.weaponSlot1_ReinforceDamageAreaMaxRange = i_ReinforceDamageAreaMaxRange;
			this.weaponSlot1_ReinforceMaxMagazineAmmoCount = i_ReinforceMaxMagazineAmmoCount; this.weaponSlot1_ReinforceMaxSpareAmmoCount = i_ReinforceMaxSpareAmmoCount;
			this.weaponSlot1_ReinforceMaxBalisticAngle = i_ReinforceMaxBalisticAngle;
			return;
		case (int)CPlayerPawn.EWeaponSlot.Slot2:
			this.weaponSlot2_Id = i_Id; this.weaponSlot2_BelongingId = i_BelongingId; this.weaponSlot2_State = (int)i_eState; this.weaponSlot2_Lv = i_Level;
			this.weaponSlot2_Deterioration = i_Deterioration;
			this.weaponSlot2_ReinforceFireInterval = i_ReinforceFireInterval; this.weaponSlot2_ReinforceMuzzleBlur = i_ReinforceMuzzleBlur;
			this.weaponSlot2_ReinforceDamageToHuman = i_ReinforceDamageToHuman; this.weaponSlot2_ReinforceDamageToMaterial = i_ReinforceDamageToMaterial;
			this.weaponSlot2_ReinforceDamageAreaMaxRange = i_ReinforceDamageAreaMaxRange;
			this.weaponSlot2_ReinforceMaxMagazineAmmoCount = i_ReinforceMaxMagazineAmmoCount; this.weaponSlot2_ReinforceMaxSpareAmmoCount = i_ReinforceMaxSpareAmmoCount;
			this.weaponSlot2_ReinforceMaxBalisticAngle = i_ReinforceMaxBalisticAngle;
			return;
		case (int)CPlayerPawn.EWeaponSlot.Slot3:
			this.weaponSlot3_Id = i_Id; this.weaponSlot3_BelongingId = i_BelongingId; this.weaponSlot3_State = (int)i_eState; this.weaponSlot3_Lv = i_Level;
			this.weaponSlot3_Deterioration = i_Deterioration;
			this.weaponSlot3_ReinforceFireInterval = i_ReinforceFireInterval; this.weaponSlot3_ReinforceMuzzleBlur = i_ReinforceMuzzleBlur;
			this.weaponSlot3_ReinforceDamageToHuman = i_ReinforceDamageToHuman; this.weaponSlot3_ReinforceDamageToMaterial = i_ReinforceDamageToMaterial;
			this.weaponSlot3_ReinforceDamageAreaMaxRange = i_ReinforceDamageAreaMaxRange;
			this.weaponSlot3_ReinforceMaxMagazineAmmoCount = i_ReinforceMaxMagazineAmmoCount; this.weaponSlot3_ReinforceMaxSpareAmmoCount = i_ReinforceMaxSpareAmmoCount;
			this.weaponSlot3_ReinforceMaxBalisticAngle = i_ReinforceMaxBalisticAngle;
			return;
		case (int)CPlayerPawn.EWeaponSlot.Slot4:
			this.weaponSlot4_Id = i_Id; this.weaponSlot4_BelongingId = i_BelongingId; this.weaponSlot4_State = (int)i_eState; this.weaponSlot4_Lv = i_Level;
			this.weaponSlot4_Deterioration = i_Deterioration;
			this.weaponSlot4_ReinforceFireInterval = i_ReinforceFireInterval; this.weaponSlot4_ReinforceMuzzleBlur = i_ReinforceMuzzleBlur;
			this.weaponSlot4_ReinforceDamageToHuman = i_ReinforceDamageToHuman; this.weaponSlot4_ReinforceDamageToMaterial = i_ReinforceDamageToMaterial;
			this.weaponSlot4_ReinforceDamageAreaMaxRange = i_ReinforceDamageAreaMaxRange;
			this.weaponSlot4_ReinforceMaxMagazineAmmoCount = i_ReinforceMaxMagazineAmmoCount; this.weaponSlot4_ReinforceMaxSpareAmmoCount = i_ReinforceMaxSpareAmmoCount;
			this.weaponSlot4_ReinforceMaxBalisticAngle = i_ReinforceMaxBalisticAngle;
			return;
		}
	}

	/// <summary>
	/// One slot's data; an unknown slot gives zeros.
	/// </summary>
	public void GetWeaponSlotData(
		int i_Slot, out int o_Id, out long o_BelongingId, out EWeaponState o_State, out int o_Level, out float o_Deterioration,
		out float o_ReinforceFireInterval, out float o_ReinforceMuzzleBlur, out float o_ReinforceDamageToHuman,
		out float o_ReinforceDamageToMaterial, out float o_ReinforceDamageAreaMaxRange,
		out int o_ReinforceMaxMagazineAmmoCount, out int o_ReinforceMaxSpareAmmoCount, out float o_ReinforceMaxBalisticAngle )
	{
		// Uses the same slot mapping as SetWeaponSlotData, so a value written to a slot number is
		// read back from that number. Each case assigns every out parameter and returns.
		switch( i_Slot ) {
		case (int)CPlayerPawn.EWeaponSlot.Slot0:
			// The stored int is cast to EWeaponState with no range check, so an int that no
			// EWeaponState member names comes back as that raw value.
			o_Id = this.weaponSlot0_Id; o_BelongingId = this.weaponSlot0_BelongingId; o_State = (EWeaponState)this.weaponSlot0_State; o_Level = this.weaponSlot0_Lv;
			o_Deterioration = this.weaponSlot0_Deterioration;
			o_ReinforceFireInterval = this.weaponSlot0_ReinforceFireInterval; o_ReinforceMuzzleBlur = this.weaponSlot0_ReinforceMuzzleBlur;
			o_ReinforceDamageToHuman = this.weaponSlot0_ReinforceDamageToHuman; o_ReinforceDamageToMaterial = this.weaponSlot0_ReinforceDamageToMaterial;
			o_ReinforceDamageAreaMaxRange = this.weaponSlot0_ReinforceDamageAreaMaxRange;
			o_ReinforceMaxMagazineAmmoCount = this.weaponSlot0_ReinforceMaxMagazineAmmoCount; o_ReinforceMaxSpareAmmoCount = this.weaponSlot0_ReinforceMaxSpareAmmoCount;
			o_ReinforceMaxBalisticAngle = this.weaponSlot0_ReinforceMaxBalisticAngle;
			return;
		case (int)CPlayerPawn.EWeaponSlot.Slot1:
			o_Id = this.weaponSlot1_Id; o_BelongingId = this.weaponSlot1_BelongingId; o_State = (EWeaponState)this.weaponSlot1_State; o_Level = this.weaponSlot1_Lv;
			o_Deterioration = this.weaponSlot1_Deterioration;
			o_ReinforceFireInterval = this.weaponSlot1_ReinforceFireInterval; o_ReinforceMuzzleBlur = this.weaponSlot1_ReinforceMuzzleBlur;
			o_ReinforceDamageToHuman = this.weaponSlot1_ReinforceDamageToHuman; o_ReinforceDamageToMaterial = this.weaponSlot1_ReinforceDamageToMaterial;
			o_ReinforceDamageAreaMaxRange = this.weaponSlot1_ReinforceDamageAreaMaxRange;
			o_ReinforceMaxMagazineAmmoCount = this.weaponSlot1_ReinforceMaxMagazineAmmoCount; o_ReinforceMaxSpareAmmoCount = this.weaponSlot1_ReinforceMaxSpareAmmoCount;
			o_ReinforceMaxBalisticAngle = this.weaponSlot1_ReinforceMaxBalisticAngle;
			return;
		case (int)CPlayerPawn.EWeaponSlot.Slot2:
			o_Id = this.weaponSlot2_Id; o_BelongingId = this.weaponSlot2_BelongingId; o_State = (EWeaponState)this.weaponSlot2_State; o_Level = this.weaponSlot2_Lv;
			o_Deterioration = this.weaponSlot2_Deterioration;
			o_ReinforceFireInterval = this.weaponSlot2_ReinforceFireInterval; o_ReinforceMuzzleBlur = this.weaponSlot2_ReinforceMuzzleBlur;
			o_ReinforceDamageToHuman = this.weaponSlot2_ReinforceDamageToHuman; o_ReinforceDamageToMaterial = this.weaponSlot2_ReinforceDamageToMaterial;
			o_ReinforceDamageAreaMaxRange = this.weaponSlot2_ReinforceDamageAreaMaxRange;
			o_ReinforceMaxMagazineAmmoCount = this.weaponSlot2_ReinforceMaxMagazineAmmoCount; o_ReinforceMaxSpareAmmoCount = this.weaponSlot2_ReinforceMaxSpareAmmoCount;
			o_ReinforceMaxBalisticAngle = this.weaponSlot2_ReinforceMaxBalisticAngle;
			return;
		case (int)CPlayerPawn.EWeaponSlot.Slot3:
			o_Id = this.weaponSlot3_Id; o_BelongingId = this.weaponSlot3_BelongingId; o_State = (EWeaponState)this.weaponSlot3_State; o_Level = this.weaponSlot3_Lv;
			o_Deterioration = this.weaponSlot3_Deterioration;
			o_ReinforceFireInterval = this.weaponSlot3_ReinforceFireInterval; o_ReinforceMuzzleBlur = this.weaponSlot3_ReinforceMuzzleBlur;
			o_ReinforceDamageToHuman = this.weaponSlot3_ReinforceDamageToHuman; o_ReinforceDamageToMaterial = this.weaponSlot3_ReinforceDamageToMaterial;
			o_ReinforceDamageAreaMaxRange = this.weaponSlot3_ReinforceDamageAreaMaxRange;
			o_ReinforceMaxMagazineAmmoCount = this.weaponSlot3_ReinforceMaxMagazineAmmoCount; o_ReinforceMaxSpareAmmoCount = this.weaponSlot3_ReinforceMaxSpareAmmoCount;
			o_ReinforceMaxBalisticAngle = this.weaponSlot3_ReinforceMaxBalisticAngle;
			return;
		case (int)CPlayerPawn.EWeaponSlot.Slot4:
			o_Id = this.weaponSlot4_Id; o_BelongingId = this.weaponSlot4_BelongingId; o_State = (EWeaponState)this.weaponSlot4_State; o_Level = this.weaponSlot4_Lv;
			o_Deterioration = this.weaponSlot4_Deterioration;
			o_ReinforceFireInterval = this.weaponSlot4_ReinforceFireInterval; o_ReinforceMuzzleBlur = this.weaponSlot4_ReinforceMuzzleBlur;
			o_ReinforceDamageToHuman = this.weaponSlot4_ReinforceDamageToHuman; o_ReinforceDamageToMaterial = this.weaponSlot4_ReinforceDamageToMaterial;
			o_ReinforceDamageAreaMaxRange = this.weaponSlot4_ReinforceDamageAreaMaxRange;
			o_ReinforceMaxMagazineAmmoCount = this.weaponSlot4_ReinforceMaxMagazineAmmoCount; o_ReinforceMaxSpareAmmoCount = this.weaponSlot4_ReinforceMaxSpareAmmoCount;
			o_ReinforceMaxBalisticAngle = this.weaponSlot4_ReinforceMaxBalisticAngle;
			return;
		}
		// Reached only when no case matched. C# requires every out parameter to be assigned, so an
		// unknown slot gets zero numbers and EWeaponState.Normal, not an exception.
		o_Id = 0; o_BelongingId = 0; o_State = EWeaponState.Normal; o_Level = 0; o_Deterioration = 0f;
		o_ReinforceFireInterval = 0f; o_ReinforceMuzzleBlur = 0f; o_ReinforceDamageToHuman = 0f; o_ReinforceDamageToMaterial = 0f;
		o_ReinforceDamageAreaMaxRange = 0f; o_ReinforceMaxMagazineAmmoCount = 0; o_ReinforceMaxSpareAmmoCount = 0; o_ReinforceMaxBalisticAngle = 0f;
	}

	/// <summary>
	/// Reads the whole slot through GetWeaponSlotData and keeps only the id; the other outs are
	/// discarded. An unknown slot gives 0.
	/// </summary>
	public int GetWeaponSlotDefID( int i_Slot ) {
		int id, level, magazine, spare; long blgId; EWeaponState state; float det, f0, f1, f2, f3, f4, f5;
		GetWeaponSlotData( i_Slot, out id, out blgId, out state, out level, out det, out f0, out f1, out f2, out f3, out f4, out magazine, out spare, out f5 );
		return id;
	}

	/// <summary>
	/// Same pattern, returning the belonging id; an unknown slot gives 0.
	/// </summary>
	public long GetWeaponSlotBlgID( int i_Slot ) {
		int id, level, magazine, spare; long blgId; EWeaponState state; float det, f0, f1, f2, f3, f4, f5;
		GetWeaponSlotData( i_Slot, out id, out blgId, out state, out level, out det, out f0, out f1, out f2, out f3, out f4, out magazine, out spare, out f5 );
		return blgId;
	}

	/// <summary>
	/// Same pattern, returning the state; an unknown slot gives EWeaponState.Normal, which cannot
	/// be told apart from a real slot in that state.
	/// </summary>
	public EWeaponState GetWeaponSlotState( int i_Slot ) {
		int id, level, magazine, spare; long blgId; EWeaponState state; float det, f0, f1, f2, f3, f4, f5;
		GetWeaponSlotData( i_Slot, out id, out blgId, out state, out level, out det, out f0, out f1, out f2, out f3, out f4, out magazine, out spare, out f5 );
		return state;
	}

	/// <summary>
	/// Same pattern, returning the deterioration; an unknown slot gives 0f.
	/// </summary>
	public float GetWeaponSlotDeterioration( int i_Slot ) {
		int id, level, magazine, spare; long blgId; EWeaponState state; float det, f0, f1, f2, f3, f4, f5;
		GetWeaponSlotData( i_Slot, out id, out blgId, out state, out level, out det, out f0, out f1, out f2, out f3, out f4, out magazine, out spare, out f5 );
		return det;
	}

	//
	public int BoostItemCount { get { return (this.carriedBoostItems == null) ? 0 : this.carriedBoostItems.Count; } }

	/// <summary>
	/// Out-of-range and negative indexes give 0 instead of throwing. For example, with two items,
	/// index 1 gives the second id and index 2 gives 0, so a stored id of 0 and a bad index look
	/// the same.
	/// </summary>
	public int GetBoostItemId( int i_Index ) {
		return (0 <= i_Index && i_Index < BoostItemCount) ? this.carriedBoostItems[i_Index] : 0;
	}

	public void SetBoostItems( List<int> i_IdList ) {
		// Copies the list, so later changes to the caller's list do not reach the message. Null
		// stores an empty list rather than null.
		this.carriedBoostItems = (i_IdList == null) ? new List<int>() : new List<int>( i_IdList );
	}

	/// <summary>
	/// The boost item definitions of the carried ids; ids the database does not know are left out.
	/// </summary>
	public List<IBoostItemDef> CreateBoostItemIdList() {
		var list = new List<IBoostItemDef>();
		// The definitions come from the database held by the CResourceManager singleton, so that
		// instance must exist before this is called.
		var db = CMonoSingleton<CResourceManager>.Instance.DB;
		// Keeps carried order, but skipped ids shift the rest down, so positions here need not
		// match GetBoostItemId indexes.
		for( int i = 0; i < BoostItemCount; ++i ) {
			var def = db.GetBoostItemDef( this.carriedBoostItems[i] );
			if( def != null ) list.Add( def );
		}
		return list;
	}

	/// <summary>
	/// Ids joined with commas for an RPC string ("3,7"); null or empty gives "".
	/// </summary>
	public static string BoostItemIdListToString( List<int> i_IdList ) {
		// Example: [3, 7] gives "3,7" and an empty list gives "". StringToBoostItemIdList reads
		// this form back.
		return (i_IdList == null) ? string.Empty : string.Join( ",", i_IdList );
	}

	public static List<int> StringToBoostItemIdList( string i_IdListStr ) {
		var list = new List<int>();
		// Null or empty input gives an empty list, never null.
		if( string.IsNullOrEmpty( i_IdListStr ) ) return list;
		// Each comma-separated piece is parsed alone and pieces that do not parse are dropped. For
		// example, "3,,x,7" gives [3, 7]. int.TryParse's default integer style allows spaces
		// around a number, so "3, 7" also gives [3, 7].
		foreach( var s in i_IdListStr.Split( ',' ) ) {
			int id;
			if( int.TryParse( s, out id ) ) list.Add( id );
		}
		return list;
	}
} // class CPlayerPawnEquipmentData
