/*
 * Keeps one pawn's CPawnReplicationData in step across the network. Each SetX method takes an
 * ENetTargets value. When the targets include this machine it writes the value locally, often by
 * calling the matching RPC_X method directly. When NetworkID is not -1 and the targets are not
 * Local alone, it also sends RPC_X with the same arguments so that receivers apply it. Arrays
 * travel as comma-joined strings. Whole records travel through BroadcastAllValuesToOthers and
 * RPC_SetAllValues, whose argument orders must match. Awake gives the component its own reset
 * record, which SetUserId or RPC_SetUserId later swaps for the record ReplicationDataCache holds
 * for that user.
 */
using System;
using UnityEngine;

/// <summary>
/// Awake reads the APawn with GetComponent, and this attribute keeps one present on the same
/// object.
/// </summary>
[RequireComponent (typeof(APawn))]
public class CPawnReplicationInfo : CMonoBehaviour {
	APawn m_Pawn;
	/// <summary>
	/// Starts as the component's own reset record and is replaced by the cached per-user record in
	/// SetUserId or RPC_SetUserId. All setters write whichever record is current.
	/// </summary>
	CPawnReplicationData m_PRD;

	public APawn Pawn { get { return this.m_Pawn; } }
	public IPawnReplicationData PRD { get { return this.m_PRD; } }

	/// <summary>
	/// Each value is followed by a comma, so {3, 0, 1} becomes "3,0,1,". A null array throws in the
	/// foreach.
	/// </summary>
	string IntArrayToString( int[] i_IntArray ) {
		string IntArrayString = string.Empty;
		foreach ( int IntValue in i_IntArray ) {
			IntArrayString += IntValue.ToString() + ',';
		}
		return IntArrayString;
	}

	/// <summary>
	/// Split keeps the empty item after the trailing comma, so "3,0,1," yields four items and a
	/// four-element array. Each item is converted by ToInt with 0 passed in. A null string throws
	/// on Split.
	/// </summary>
	int[] StringToIntArray( string i_String ) {
		string[] aStringArray = i_String.Split( new char[] { ',' } );
		int IntArrayLength = aStringArray == null ? 0 : aStringArray.Length;
		int[] aResults = new int[ IntArrayLength ];
		for ( int i = 0; i < IntArrayLength; ++ i ) {
			aResults[ i ] = aStringArray[ i ].ToInt( 0 );
		}
		return aResults;
	}

	/// <summary>
	/// The same null-tolerant bounds check CPawnReplicationData uses. Here it drops RPC writes
	/// whose index is out of range.
	/// </summary>
	static bool IsValidIndex( Array i_Array, int i_Index ) {
		return i_Array != null && 0 <= i_Index && i_Index < i_Array.Length;
	}

	/// <summary>
	/// Flags are sent as 1 or 0, so {true, false} becomes "1,0,".
	/// </summary>
	string BoolArrayToString( bool[] i_BoolArray ) {
		string BoolArrayString = string.Empty;
		foreach ( bool BoolValue in i_BoolArray ) {
			BoolArrayString += ( BoolValue ? 1 : 0 ).ToString() + ',';
		}
		return BoolArrayString;
	}

	/// <summary>
	/// Any item that converts to a nonzero number reads as true.
	/// </summary>
	bool[] StringToBoolArray( string i_String ) {
		string[] aStringArray = i_String.Split( new char[] { ',' } );
		int BoolArrayLength = aStringArray == null ? 0 : aStringArray.Length;
		bool[] aResults = new bool[ BoolArrayLength ];
		for ( int i = 0; i < BoolArrayLength; ++ i ) {
			aResults[ i ] = aStringArray[ i ].ToInt( 0 ) == 0 ? false : true;
		}
		return aResults;
	}

	//
	public void BroadcastAllValuesToOthers( ENetTargets i_eNetTargets ) {
		// Throws when the targets include this machine, since the local record is the one being
		// sent.
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			throw new ArgumentException( "Can not exec on LocalMachine." );
		}
		// Nothing is sent when NetworkID is -1 or the targets are Local alone.
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC(
				"RPC_SetAllValues",
				i_eNetTargets,
				true,
				this.m_PRD.m_UserId.ToString(),
				this.m_PRD.m_bBot,
				this.m_PRD.m_PlayerName,
				this.m_PRD.m_TeamPlayerIndex,
				this.m_PRD.m_PlayerKillCount,
				this.m_PRD.m_PlayerKillCountContinuous,
				this.m_PRD.m_PlayerKillCountContinuousMax,
				this.m_PRD.m_PlayerKillCountHeadShot,
				this.IntArrayToString( this.m_PRD.m_PlayerKillCountsWeaponType ),
				this.IntArrayToString( this.m_PRD.m_PlayerKillCountsHeadShotWeaponType ),
				this.m_PRD.m_FieldObjectKillCount,
				this.IntArrayToString( this.m_PRD.m_FieldObjectKillCountsFObjType ),
				this.IntArrayToString( this.m_PRD.m_FieldObjectRepairCountsFObjType ),
				this.m_PRD.m_DownCount,
				this.m_PRD.m_DownedCount,
				this.m_PRD.m_DownRescueCount,
				this.m_PRD.m_DeathCount,
				this.m_PRD.m_ClassSkillKillCount,
				this.m_PRD.m_ClassSkillUseCount,
				this.BoolArrayToString( this.m_PRD.m_SlotWeaponUsedFlags ),
				this.m_PRD.m_HeadQuarterDamage,
				this.m_PRD.m_Score );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetAllValues(
		string i_UserId,	// 선언 순서 유의
		bool i_bBot,
		string i_PlayerName,
		int i_TeamPlayerIndex,
		int i_PlayerKillCount,
		int i_PlayerKillCountContinuous,
		int i_PlayerKillCountContinuousMax,
		int i_PlayerKillCountHeadShot,
		string i_PlayerKillCountsWeaponType,
		string i_PlayerKillCountsHeadShotWeaponType,
		int i_FieldObjectKillCount,
		string i_FieldObjectKillCountsFObjType,
		string i_FieldObjectRepairCountsFObjType,
		int i_DownCount,
		int i_DownedCount,
		int i_DownRescueCount,
		int i_DeathCount,
		int i_ClassSkillKillCount,
		int i_ClassSkillUseCount,
		string i_WeaponUsedFlags,
		float i_HeadQuarterDamage,
		int i_Score
	) {
		// Overwrites every field of the current record. The user id is rebuilt from its string
		// form, and the arrays take the lengths parsed from the strings, not the enum counts.
		this.m_PRD.m_UserId = new SUserId( i_UserId );
		this.m_PRD.m_bBot = i_bBot;
		this.m_PRD.m_PlayerName = i_PlayerName;
		this.m_PRD.m_TeamPlayerIndex = i_TeamPlayerIndex;
		this.m_PRD.m_PlayerKillCount = i_PlayerKillCount;
		this.m_PRD.m_PlayerKillCountContinuous = i_PlayerKillCountContinuous;
		this.m_PRD.m_PlayerKillCountContinuousMax = i_PlayerKillCountContinuousMax;
		this.m_PRD.m_PlayerKillCountHeadShot = i_PlayerKillCountHeadShot;
		this.m_PRD.m_PlayerKillCountsWeaponType = this.StringToIntArray( i_PlayerKillCountsWeaponType );
		this.m_PRD.m_PlayerKillCountsHeadShotWeaponType = this.StringToIntArray( i_PlayerKillCountsHeadShotWeaponType );
		this.m_PRD.m_FieldObjectKillCount = i_FieldObjectKillCount;
		this.m_PRD.m_FieldObjectKillCountsFObjType = this.StringToIntArray( i_FieldObjectKillCountsFObjType );
		this.m_PRD.m_FieldObjectRepairCountsFObjType = this.StringToIntArray( i_FieldObjectRepairCountsFObjType );
		this.m_PRD.m_DownCount = i_DownCount;
		this.m_PRD.m_DownedCount = i_DownedCount;
		this.m_PRD.m_DownRescueCount = i_DownRescueCount;
		this.m_PRD.m_DeathCount = i_DeathCount;
		this.m_PRD.m_ClassSkillKillCount = i_ClassSkillKillCount;
		this.m_PRD.m_ClassSkillUseCount = i_ClassSkillUseCount;
		this.m_PRD.m_SlotWeaponUsedFlags = this.StringToBoolArray( i_WeaponUsedFlags );
		this.m_PRD.m_HeadQuarterDamage = i_HeadQuarterDamage;
		this.m_PRD.m_Score = i_Score;
	}

	//
	public void SetUserId( ENetTargets i_eNetTargets, SUserId i_UserId, bool i_bBot ) {
		// Binds this component to the cache's record for the user. The explicit cast throws if the
		// cache returns a different IPawnReplicationData type. Values set on the earlier record
		// are not copied over, so call this before the other setters.
		this.m_PRD = (CPawnReplicationData)SingletonBase<ReplicationDataCache>.Instance.GetPRD( i_UserId );
        this.m_PRD.m_PRI = this;
        this.m_PRD.m_UserId = i_UserId;
        this.m_PRD.m_bBot = i_bBot;

        // The local write above happens whatever the targets are, unlike in the other setters.
        if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
            this.NetworkView.RPC( "RPC_SetUserId", i_eNetTargets, true, i_UserId.ToString(), i_bBot );
        }
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetUserId( string i_UserId, bool i_bBot ) {
		// Each receiver looks up its own cache entry by the parsed id, so every machine binds this
		// component to the record for the same user.
		this.m_PRD = (CPawnReplicationData)SingletonBase<ReplicationDataCache>.Instance.GetPRD( new SUserId( i_UserId ) );
		this.m_PRD.m_PRI = this;
		this.m_PRD.m_UserId = new SUserId( i_UserId ) ;
		this.m_PRD.m_bBot = i_bBot;
	}

	//
	public void SetPlayerName( ENetTargets i_eNetTargets, string i_Name ) {
		// This is the pattern all setters share. The value is written locally when the targets
		// include this machine, and the RPC is sent when NetworkID is not -1 and the targets are
		// not Local alone. Both can happen in one call.
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.m_PRD.m_PlayerName = i_Name;
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetPlayerName", i_eNetTargets, true, i_Name );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetPlayerName( string i_Name ) {
		this.m_PRD.m_PlayerName = i_Name;
	}

	//
	public void SetTeamPlayerIndex( ENetTargets i_eNetTargets, int i_Index ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.m_PRD.m_TeamPlayerIndex = i_Index;
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetTeamPlayerIndex", i_eNetTargets, true, i_Index );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetTeamPlayerIndex( int i_Index ) {
		this.m_PRD.m_TeamPlayerIndex = i_Index;
	}

	//
	public void SetPlayerKillCount( ENetTargets i_eNetTargets, int i_Count ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.m_PRD.m_PlayerKillCount = i_Count;
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetPlayerKillCount", i_eNetTargets, true, i_Count );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetPlayerKillCount( int i_Count ) {
		this.m_PRD.m_PlayerKillCount = i_Count;
	}

	//
	public void SetPlayerKillCountContinuous( ENetTargets i_eNetTargets, int i_Count, int i_CountMax ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.m_PRD.m_PlayerKillCountContinuous = i_Count;
			this.m_PRD.m_PlayerKillCountContinuousMax = i_CountMax;
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetPlayerKillCountContinuous", i_eNetTargets, true, i_Count, i_CountMax );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetPlayerKillCountContinuous( int i_Count, int i_CountMax ) {
		this.m_PRD.m_PlayerKillCountContinuous = i_Count;
		this.m_PRD.m_PlayerKillCountContinuousMax = i_CountMax;
	}

	//
	public void SetPlayerKillCountHeadShot( ENetTargets i_eNetTargets, int i_Count ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.m_PRD.m_PlayerKillCountHeadShot = i_Count;
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetPlayerKillCountHeadShot", i_eNetTargets, true, i_Count );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetPlayerKillCountHeadShot( int i_Count ) {
		this.m_PRD.m_PlayerKillCountHeadShot = i_Count;
	}

	//
	public void SetPlayerKillCountWeaponType( ENetTargets i_eNetTargets, EWeaponType i_eType, int i_Count ) {
		// Converts the enum to its position in Enum.GetValues before sending, so the network
		// carries that position. An undefined value becomes -1, and the receiving guard drops it.
		int iTypeIndex = Array.IndexOf( Enum.GetValues( typeof( EWeaponType ) ), i_eType );
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			// Calls the RPC method directly so that the local write gets the same index guard.
			this.RPC_SetPlayerKillCountWeaponType( iTypeIndex, i_Count );
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetPlayerKillCountWeaponType", i_eNetTargets, true, iTypeIndex, i_Count );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetPlayerKillCountWeaponType( int i_Index, int i_Count ) {
		// A write to a null array or an out-of-range index is dropped without error, so a receiver
		// whose array is shorter keeps its other counts.
		if ( !IsValidIndex( this.m_PRD.m_PlayerKillCountsWeaponType, i_Index ) ) {
			return;
		}
		this.m_PRD.m_PlayerKillCountsWeaponType[ i_Index ] = i_Count;
	}

	//
	public void SetPlayerKillCountHeadShotWeaponType( ENetTargets i_eNetTargets, EWeaponType i_eType, int i_Count ) {
		int iTypeIndex = Array.IndexOf( Enum.GetValues( typeof( EWeaponType ) ), i_eType );
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.RPC_SetPlayerKillCountHeadShotWeaponType( iTypeIndex, i_Count );
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetPlayerKillCountHeadShotWeaponType", i_eNetTargets, true, iTypeIndex, i_Count );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetPlayerKillCountHeadShotWeaponType( int i_Index, int i_Count ) {
		if ( !IsValidIndex( this.m_PRD.m_PlayerKillCountsHeadShotWeaponType, i_Index ) ) {
			return;
		}
		this.m_PRD.m_PlayerKillCountsHeadShotWeaponType[ i_Index ] = i_Count;
	}

	//
	public void SetFieldObjectKillCount( ENetTargets i_eNetTargets, int i_Count ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.m_PRD.m_FieldObjectKillCount = i_Count;
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetFieldObjectKillCount", i_eNetTargets, true, i_Count );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetFieldObjectKillCount( int i_Count ) {
		this.m_PRD.m_FieldObjectKillCount = i_Count;
	}

	//
	public void SetFieldObjectKillCountFObjType( ENetTargets i_eNetTargets, EFieldObjectType i_eType, int i_Count ) {
		// Uses the same position conversion as the weapon-type setters, based on EFieldObjectType.
		int iTypeIndex = Array.IndexOf( Enum.GetValues( typeof( EFieldObjectType ) ), i_eType );
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.RPC_SetFieldObjectKillCountFObjType( iTypeIndex, i_Count );
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetFieldObjectKillCountFObjType", i_eNetTargets, true, iTypeIndex, i_Count );
		}
	}

	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetFieldObjectKillCountFObjType( int i_Index, int i_Count ) {
		if ( !IsValidIndex( this.m_PRD.m_FieldObjectKillCountsFObjType, i_Index ) ) {
			return;
		}
		this.m_PRD.m_FieldObjectKillCountsFObjType[ i_Index ] = i_Count;
	}

	//
	public void SetFieldObjectRepairCountFObjType( ENetTargets i_eNetTargets, EFieldObjectType i_eType, int i_Count ) {
		int iTypeIndex = Array.IndexOf( Enum.GetValues( typeof( EFieldObjectType ) ), i_eType );
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.RPC_SetFieldObjectRepairCountFObjType( iTypeIndex, i_Count );
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetFieldObjectRepairCountFObjType", i_eNetTargets, true, iTypeIndex, i_Count );
		}
	} // SetFieldObjectRepairCountFObjType()

	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetFieldObjectRepairCountFObjType( int i_Index, int i_Count ) {
		if ( !IsValidIndex( this.m_PRD.m_FieldObjectRepairCountsFObjType, i_Index ) ) {
			return;
		}
		this.m_PRD.m_FieldObjectRepairCountsFObjType[ i_Index ] = i_Count;
	}

	//
	public void SetDownCount( ENetTargets i_eNetTargets, int i_Count ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.m_PRD.m_DownCount = i_Count;
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetDownCount", i_eNetTargets, true, i_Count );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetDownCount( int i_Count ) {
		this.m_PRD.m_DownCount = i_Count;
	}

	//
	public void SetDownedCount( ENetTargets i_eNetTargets, int i_Count ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.m_PRD.m_DownedCount = i_Count;
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetDownedCount", i_eNetTargets, true, i_Count );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetDownedCount( int i_Count ) {
		this.m_PRD.m_DownedCount = i_Count;
	}

	//
	public void SetDownRescueCount( ENetTargets i_eNetTargets, int i_Count ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			// Calling the RPC method here has the same effect as the direct field writes that
			// other setters use.
			this.RPC_SetDownRescueCount( i_Count );
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetDownRescueCount", i_eNetTargets, true, i_Count );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetDownRescueCount( int i_Count ) {
		this.m_PRD.m_DownRescueCount = i_Count;
	}

	//
	public void SetDeathCount( ENetTargets i_eNetTargets, int i_Count ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.m_PRD.m_DeathCount = i_Count;
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetDeathCount", i_eNetTargets, true, i_Count );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetDeathCount( int i_Count ) {
		this.m_PRD.m_DeathCount = i_Count;
	}

	//
	public void SetClassSkillKillCount( ENetTargets i_eNetTargets, int i_Count ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.RPC_SetClassSkillKillCount( i_Count );
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetClassSkillKillCount", i_eNetTargets, true, i_Count );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetClassSkillKillCount( int i_Count ) {
		this.m_PRD.m_ClassSkillKillCount = i_Count;
	}

	//
	public void SetClassSkillUseCount( ENetTargets i_eNetTargets, int i_Count ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.RPC_SetClassSkillUseCount( i_Count );
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetClassSkillUseCount", i_eNetTargets, true, i_Count );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetClassSkillUseCount( int i_Count ) {
		this.m_PRD.m_ClassSkillUseCount = i_Count;
	}

	//
	public void SetSlotWeaponUsed( ENetTargets i_eNetTargets, CPlayerPawn.EWeaponSlot i_eSlot, bool i_Used ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			// The slot is sent as the enum cast to int, which matches how CPawnReplicationData
			// indexes the flags.
			this.RPC_SetSlotWeaponUsed( (int)i_eSlot, i_Used );
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetSlotWeaponUsed", i_eNetTargets, true, (int)i_eSlot, i_Used );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetSlotWeaponUsed( int i_Index, bool i_Used ) {
		if ( !IsValidIndex( this.m_PRD.m_SlotWeaponUsedFlags, i_Index ) ) {
			return;
		}
		this.m_PRD.m_SlotWeaponUsedFlags[ i_Index ] = i_Used;
	}

	//
	public void SetHeadQuarterDamage( ENetTargets i_eNetTargets, float i_HeadQuarterDamage ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.m_PRD.m_HeadQuarterDamage = i_HeadQuarterDamage;
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetHeadQuarterDamage", i_eNetTargets, true, i_HeadQuarterDamage );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetHeadQuarterDamage( float i_HeadQuarterDamage ) {
		this.m_PRD.m_HeadQuarterDamage = i_HeadQuarterDamage;
	}

	//
	public void SetScore( ENetTargets i_eNetTargets, int i_Score ) {
		if ( CNetworkManager.IsLocalTarget( i_eNetTargets ) ) {
			this.m_PRD.m_Score = i_Score;
		}
		if ( this.NetworkID != -1 && i_eNetTargets != ENetTargets.Local ) {
			this.NetworkView.RPC( "RPC_SetScore", i_eNetTargets, true, i_Score );
		}
	}
	[PunRPC]
	[UnityEngine.RPC]
	protected void RPC_SetScore( int i_Score ) {
		this.m_PRD.m_Score = i_Score;
	}

	/// <summary>
	/// UseNetwork is set before base.Awake runs, so it is already true during the base setup.
	/// </summary>
	protected override void Awake() {
		this.UseNetwork = true;
		base.Awake();

		// A private reset record lets reads and setters work before SetUserId binds the cached
		// one.
		this.m_PRD = new CPawnReplicationData();
		this.m_PRD.ResetData();
		this.m_PRD.m_PRI = this;

		this.m_Pawn = this.GetComponent<APawn>();
	}

	protected virtual void OnDestroy() {
		// Unlinks the record from this component, since the cache may keep the record after the
		// pawn is gone.
		this.m_PRD.m_PRI = null;
		// The HUD step runs only when a CUIInGameHud is current.
		if ( CUIInGameHud.Current == null ) {
			return;
		}
        CUIInGameHud.Current.UITop.RemoveNull();
	} // OnDestroy()
} // class CPawnReplicationInfo
