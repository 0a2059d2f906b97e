/*
 * Holds one pawn's replicated identity and match statistics as public fields. CPawnReplicationInfo
 * writes these fields directly, while other code reads them through the IPawnReplicationData
 * properties. Per-type counts are arrays with one slot per enum value, in the order Enum.GetValues
 * returns them, so a type's slot is its position in that list and not its numeric value. Weapon
 * slot flags are indexed by the slot enum cast to int instead. Getters return 0 or false for any
 * index outside an array, and ResetData restores every field and allocates new arrays sized to the
 * current enums.
 */
using System;
using UnityEngine;

public class CPawnReplicationData : IPawnReplicationData {
	/// <summary>
	/// Back-reference to the owning CPawnReplicationInfo. It is set when that component binds this
	/// record and cleared in its OnDestroy.
	/// </summary>
	public CPawnReplicationInfo m_PRI;
	public SUserId m_UserId;
	public bool m_bBot;
	public String m_PlayerName;
	/// <summary>
	/// Holds -1 after ResetData.
	/// </summary>
	public int m_TeamPlayerIndex;
	public int m_PlayerKillCount;
	public int m_PlayerKillCountContinuous;
	public int m_PlayerKillCountContinuousMax;
	public int m_PlayerKillCountHeadShot;
	/// <summary>
	/// One slot per EWeaponType value, in Enum.GetValues order. RPC_SetAllValues replaces this
	/// array with one of whatever length was received.
	/// </summary>
	public int[] m_PlayerKillCountsWeaponType;
	public int[] m_PlayerKillCountsHeadShotWeaponType;
	public int m_FieldObjectKillCount;
	public int[] m_FieldObjectKillCountsFObjType;
	public int[] m_FieldObjectRepairCountsFObjType;
	public int m_DownCount;
	public int m_DownedCount;
	public int m_DownRescueCount;
	public int m_DeathCount;
	public int m_ClassSkillKillCount;
	public int m_ClassSkillUseCount;
	/// <summary>
	/// Indexed by the weapon slot enum cast to int, unlike the per-type arrays.
	/// </summary>
	public bool[] m_SlotWeaponUsedFlags;
	public float m_HeadQuarterDamage;
	public int m_Score;

	public SUserId UserId { get { return this.m_UserId; } }
	public bool IsBot { get { return this.m_bBot; } }
	public String PlayerName { get { return this.m_PlayerName; } }
	public int TeamPlayerIndex { get { return this.m_TeamPlayerIndex; } }
	public int PlayerKillCount { get { return this.m_PlayerKillCount; } }
	public int PlayerKillCountContinuous { get { return this.m_PlayerKillCountContinuous; } }
	public int PlayerKillCountContinuousMax { get { return this.m_PlayerKillCountContinuousMax; } }
	public int PlayerKillCountHeadShot { get { return this.m_PlayerKillCountHeadShot; } }
	public int[] PlayerKillCountsWeaponType { get { return this.m_PlayerKillCountsWeaponType; } }
	public int[] PlayerKillCountsHeadShotWeaponType { get { return this.m_PlayerKillCountsHeadShotWeaponType; } }
	public int FieldObjectKillCount { get { return this.m_FieldObjectKillCount; } }
	public int[] FieldObjectKillCountsFObjType { get { return this.m_FieldObjectKillCountsFObjType; } }
	public int[] FieldObjectRepairCountsFObjType { get { return this.m_FieldObjectRepairCountsFObjType; } }
	public int DownCount { get { return this.m_DownCount; } }
	public int DownedCount { get { return this.m_DownedCount; } }
	public int DownRescueCount { get { return this.m_DownRescueCount; } }
	public int DeathCount { get { return this.m_DeathCount; } }
	public int ClassSkillKillCount { get { return this.m_ClassSkillKillCount; } }
	public int ClassSkillUseCount { get { return this.m_ClassSkillUseCount; } }
	public bool[] SlotWeaponUsedFlags { get { return this.m_SlotWeaponUsedFlags; } }
	public float HeadQuarterDamage { get { return this.m_HeadQuarterDamage; } }
	public int Score { get { return this.m_Score; } }

	//
	public int GetPlayerKillCountWeaponType( EWeaponType i_eType ) {
		// The slot is the value's position in Enum.GetValues, not its number: with values {0, 5,
		// 9}, type 5 reads slot 1. A value not defined in the enum gets -1 from IndexOf, and the
		// method returns 0.
		int iTypeIndex = Array.IndexOf( Enum.GetValues( typeof( EWeaponType ) ), i_eType );
		return IsValidIndex( this.m_PlayerKillCountsWeaponType, iTypeIndex ) ? this.m_PlayerKillCountsWeaponType[ iTypeIndex ] : 0;
	}
	public int GetPlayerKillCountHeadShotWeaponType( EWeaponType i_eType ) {
		int iTypeIndex = Array.IndexOf( Enum.GetValues( typeof( EWeaponType ) ), i_eType );
		return IsValidIndex( this.m_PlayerKillCountsHeadShotWeaponType, iTypeIndex ) ? this.m_PlayerKillCountsHeadShotWeaponType[ iTypeIndex ] : 0;
	}

	//
	public int GetFieldObjectKillCountFObjType( EFieldObjectType i_eType ) {
		int iTypeIndex = Array.IndexOf( Enum.GetValues( typeof( EFieldObjectType ) ), i_eType );
		return IsValidIndex( this.m_FieldObjectKillCountsFObjType, iTypeIndex ) ? this.m_FieldObjectKillCountsFObjType[ iTypeIndex ] : 0;
	}
	public int GetFieldObjectRepairCountFObjType( EFieldObjectType i_eType ) {
		int iTypeIndex = Array.IndexOf( Enum.GetValues( typeof( EFieldObjectType ) ), i_eType );
		return IsValidIndex( this.m_FieldObjectRepairCountsFObjType, iTypeIndex ) ? this.m_FieldObjectRepairCountsFObjType[ iTypeIndex ] : 0;
	}

	/// <summary>
	/// Short-circuit evaluation keeps the array from being read when the slot is out of range, and
	/// false is returned instead.
	/// </summary>
	public bool GetSlotWeaponUsed( CPlayerPawn.EWeaponSlot i_eSlot ) { return IsValidIndex( this.m_SlotWeaponUsedFlags, (int)i_eSlot ) && this.m_SlotWeaponUsedFlags[ (int)i_eSlot ]; }

	/// <summary>
	/// Treats a null array as having no valid index.
	/// </summary>
	static bool IsValidIndex( Array i_Array, int i_Index ) {
		return i_Array != null && 0 <= i_Index && i_Index < i_Array.Length;
	}

	/// <summary>
	/// Awake calls this on the component's own record. It assigns new arrays, so any code still
	/// holding an old array reference keeps the old counts.
	/// </summary>
	public void ResetData() {
		m_UserId = SUserId.Empty;
		m_bBot = false;
		m_PlayerName = String.Empty;
		m_TeamPlayerIndex = -1;
		m_PlayerKillCount = 0;
		m_PlayerKillCountContinuous = 0;
		m_PlayerKillCountContinuousMax = 0;
		m_PlayerKillCountHeadShot = 0;
		// Sized from the enums at call time, so adding an enum value grows the array with no other
		// change here.
		m_PlayerKillCountsWeaponType = new int[ Enum.GetValues( typeof( EWeaponType ) ).Length ];
		m_PlayerKillCountsHeadShotWeaponType = new int[ Enum.GetValues( typeof( EWeaponType ) ).Length ];
		m_FieldObjectKillCount = 0;
		m_FieldObjectKillCountsFObjType = new int[ Enum.GetValues( typeof( EFieldObjectType ) ).Length ];
		m_FieldObjectRepairCountsFObjType = new int[ Enum.GetValues( typeof( EFieldObjectType ) ).Length ];
		m_DownCount = 0;
		m_DownedCount = 0;
		m_DownRescueCount = 0;
		m_DeathCount = 0;
		m_ClassSkillKillCount = 0;
		m_ClassSkillUseCount = 0;
		m_SlotWeaponUsedFlags = new bool[ Enum.GetValues( typeof( CPlayerPawn.EWeaponSlot ) ).Length ];
		m_HeadQuarterDamage = 0.0f;
		m_Score = 0;

		int iLoopCount;
		for (iLoopCount = 0 ; iLoopCount < this.m_PlayerKillCountsWeaponType.Length ; ++iLoopCount) {
			this.m_PlayerKillCountsWeaponType[ iLoopCount ] = 0;
		}
		for (iLoopCount = 0 ; iLoopCount < this.m_PlayerKillCountsHeadShotWeaponType.Length ; ++iLoopCount) {
			this.m_PlayerKillCountsHeadShotWeaponType[ iLoopCount ] = 0;
		}

		for ( iLoopCount = 0; iLoopCount < this.m_FieldObjectKillCountsFObjType.Length; ++ iLoopCount ) {
			this.m_FieldObjectKillCountsFObjType[ iLoopCount ] = 0;
		}
		for ( iLoopCount = 0; iLoopCount < this.m_FieldObjectRepairCountsFObjType.Length; ++ iLoopCount ) {
			this.m_FieldObjectRepairCountsFObjType[ iLoopCount ] = 0;
		}

		for (iLoopCount = 0 ; iLoopCount < this.m_SlotWeaponUsedFlags.Length ; ++iLoopCount) {
			this.m_SlotWeaponUsedFlags[ iLoopCount ] = false;
		}
	} // ResetData()
} // class CPawnReplicationData
