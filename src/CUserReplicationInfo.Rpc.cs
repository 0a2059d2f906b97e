/*
 * Replicates per-user data held in m_URD across the network. Each SetX method writes the value
 * into m_URD when the target includes the local machine. If this object has a network id other
 * than -1 and the target is not Local alone, it also sends RPC_X, whose handler writes the same
 * fields on the receivers. Compound values travel in wire-friendly form: bytes for instance and
 * equipment data, strings for ids and lists, 0/1 ints for booleans, ints for enums and JSON for
 * results. The broadcast methods send whole snapshots, and the result helpers collect data before
 * ProcessResultServerDatas sends it.
 */
using UnityEngine;

public partial class CUserReplicationInfo
{
	void OnPhotonSerializeView( PhotonStream stream, PhotonMessageInfo info )
	{
		// Photon stream serialization is handed entirely to m_URD.
		m_URD.OnPhotonSerializeView( stream, info );
	}
	#region SetTeamId

	public void	SetTeamId( ENetTargets i_eNetTargets, int i_TeamId, int i_TeamPlayerIndex )
	{
		// When both team id and player index already match, nothing is logged, stored or sent.
		if( i_TeamId == URD.TeamId && i_TeamPlayerIndex == m_URD.m_TeamPlayerIndex )
			return;

		Debug.Log( "SetTeamId: " + name + " " + i_TeamId + " " + i_TeamPlayerIndex );

		// The network manager may replace the requested index, and the returned index, not the one
		// passed in, is both stored and sent.
		i_TeamPlayerIndex = CMonoSingleton<CNetworkManager>.Instance.CheckTeamAssignment( i_TeamId, i_TeamPlayerIndex );
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) == true )
		{
			m_URD.m_TeamId			= i_TeamId;
			m_URD.m_TeamPlayerIndex = i_TeamPlayerIndex;
		}

		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
			NetworkView.RPC( "RPC_SetTeamId", i_eNetTargets, true, i_TeamId, i_TeamPlayerIndex );
	}

	[PunRPC]
	[RPC]
	public void RPC_SetTeamId( int i_TeamId, int i_TeamPlayerIndex )
	{
		// Receivers store the values as sent, without checking the team assignment again.
		m_URD.m_TeamId			= i_TeamId;
		m_URD.m_TeamPlayerIndex = i_TeamPlayerIndex;
	}
	#endregion

	#region SetMapOwner

	public void SetMapOwner( ENetTargets i_eNetTargets, bool i_bMapOwner )
	{
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) == true )
			m_URD.m_bMapOwner = i_bMapOwner;

		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
			NetworkView.RPC( "RPC_SetMapOwner", i_eNetTargets, true, i_bMapOwner );
	}

	[PunRPC]
	[RPC]
	public void RPC_SetMapOwner( bool i_bMapOwner )
	{
		m_URD.m_bMapOwner = i_bMapOwner;
	}
	#endregion

	#region SetUserState
	public void SetUserState( ENetTargets i_eNetTargets, EUserState i_eState )
	{
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) == true )
		{
			m_URD.m_eUserState = i_eState;
		}

		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
			NetworkView.RPC( "RPC_SetUserState", i_eNetTargets, true, (int)i_eState );
	}

	[PunRPC]
	[RPC]
	public void RPC_SetUserState( int i_UserState )
	{
		// The state arrives as the int that SetUserState cast it to and is cast back here.
		m_URD.m_eUserState = (EUserState)i_UserState;
	}
	#endregion

	#region SetAllValues
	public void	BroadcastAllValuesToOthers( ENetTargets i_eNetTargets )
	{
		// Throws ArgumentException when the target includes the local machine, so this method only
		// pushes existing local values outward and never updates m_URD.
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) )
			throw new System.ArgumentException( "Can not exec on LocalMachine" );

		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
		{
			// Both data objects are turned into byte arrays because the RPC carries them that way;
			// the receiver rebuilds them with Deserialize.
			var pbInstData	  = m_URD.m_InstData.Serialize();
			var pbEquipData   = m_URD.m_EquipmentData.Serialize();

			// The argument order must match the RPC_SetAllValues parameters exactly: name, level,
			// rate, clan flag as 1/0, the two byte arrays, base map id, wins and losses.
			NetworkView.RPC
			(
				"RPC_SetAllValues",
				i_eNetTargets,
				true,
				m_URD.m_UserName,
				m_URD.m_UserLevel,
				m_URD.m_UserRate,
				m_URD.m_IsJoinClan == true ? 1 : 0,
				pbInstData,
				pbEquipData,
				m_URD.m_BaseMapId,
				m_URD.m_TotalWinCount,
				m_URD.m_TotalLoseCount
			);
		}
	}
	//	SetAllValues 에 TeamId, MapOwner, Status 도 포함시킨 버전
	public void BroadcastAllValuesToOthersEx( ENetTargets i_eNetTargets )
	{
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) == true )
			throw new System.ArgumentException( "Can not exec on LocalMachine" );

		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
		{
			var pbInstData	  = m_URD.m_InstData.Serialize();
			var pbEquipData   = m_URD.m_EquipmentData.Serialize();

			// Sends the same nine values as BroadcastAllValuesToOthers, then team id, team player
			// index, the map owner flag as 1/0 and the user state as an int, in the order
			// RPC_SetAllValuesEx expects.
			NetworkView.RPC
			(
				"RPC_SetAllValuesEx",
				i_eNetTargets,
				true,
				m_URD.m_UserName,
				m_URD.m_UserLevel,
				m_URD.m_UserRate,
				m_URD.m_IsJoinClan == true ? 1 : 0,
				pbInstData,
				pbEquipData,
				m_URD.m_BaseMapId,
				m_URD.m_TotalWinCount,
				m_URD.m_TotalLoseCount,

				m_URD.m_TeamId,
				m_URD.m_TeamPlayerIndex,
				m_URD.m_bMapOwner ? 1 : 0,
				(int)m_URD.m_eUserState
			);
		}
	}
	/// <summary>
	/// Sends the same payload as BroadcastAllValuesToOthersEx to a single player through RPCTo,
	/// with no local-target check and no reliability argument.
	/// </summary>
	public void UnicastAllValuessEx( object i_Player )
	{
		if( NetworkID != -1 )
		{
			var pbInstData	= m_URD.m_InstData.Serialize();

			var pbEquipData   = m_URD.m_EquipmentData.Serialize();

			NetworkView.RPCTo
			(
				"RPC_SetAllValuesEx",
				i_Player,
				m_URD.m_UserName,
				m_URD.m_UserLevel,
				m_URD.m_UserRate,
				m_URD.m_IsJoinClan == true ? 1 : 0,
				pbInstData,
				pbEquipData,
				m_URD.m_BaseMapId,
				m_URD.m_TotalWinCount,
				m_URD.m_TotalLoseCount,

				m_URD.m_TeamId,
				m_URD.m_TeamPlayerIndex,
				m_URD.m_bMapOwner ? 1 : 0,
				(int)m_URD.m_eUserState
			);
		}
	}
	[PunRPC]
	[RPC]
	protected void	RPC_SetAllValues( string i_UserName, int i_UserLevel, float i_UserRate, int i_IsJoinClan, byte[] i_aPBInstData, byte[] i_aPBEquipmentData, int i_BaseMapId, int i_TotalWinCount, int i_TotalLoseCount  )
	{
		m_URD.m_UserName  = i_UserName;
		m_URD.m_UserLevel = i_UserLevel;
		m_URD.m_UserRate  = i_UserRate;
		// Any nonzero clan flag counts as joined.
		m_URD.m_IsJoinClan = i_IsJoinClan == 0 ? false : true;

		// Instance and equipment data are replaced by newly deserialized objects rather than
		// merged into the old ones.
		m_URD.m_InstData			= CPlayerPawnInstData.Deserialize( i_aPBInstData );
		m_URD.m_EquipmentData		= CPlayerPawnEquipmentData.Deserialize( i_aPBEquipmentData );
		m_URD.m_BaseMapId			= i_BaseMapId;
		m_URD.m_TotalWinCount		= i_TotalWinCount;
		m_URD.m_TotalLoseCount		= i_TotalLoseCount;
	}
	[PunRPC]
	[RPC]
	protected void RPC_SetAllValuesEx( 
		string i_UserName,
		int i_UserLevel, 
		float i_UserRate,
		int i_IsJoinClan,
		byte[] i_aPBInstData,
		byte[] i_aPBEquipmentData,
		int i_BaseMapId,
		int i_TotalWinCount,
		int i_TotalLoseCount,
		int i_TeamId,
		int i_TeamPlayerIndex,
		int i_bMapOwner,
		int i_eUserState
		)
	{
		m_URD.m_UserName  = i_UserName;
		m_URD.m_UserLevel = i_UserLevel;
		m_URD.m_UserRate  = i_UserRate;
		m_URD.m_IsJoinClan = i_IsJoinClan == 0 ? false : true;

		m_URD.m_InstData			= CPlayerPawnInstData.Deserialize( i_aPBInstData );
		m_URD.m_EquipmentData		= CPlayerPawnEquipmentData.Deserialize( i_aPBEquipmentData );
		m_URD.m_BaseMapId			= i_BaseMapId;
		m_URD.m_TotalWinCount		= i_TotalWinCount;
		m_URD.m_TotalLoseCount		= i_TotalLoseCount;

		m_URD.m_TeamId				= i_TeamId;
		m_URD.m_TeamPlayerIndex		= i_TeamPlayerIndex;
		// As with the clan flag, any nonzero map owner value means true.
		m_URD.m_bMapOwner			= i_bMapOwner == 0 ? false : true;
		m_URD.m_eUserState			= (EUserState)i_eUserState;
	}
	#endregion
	#region SetUserName

	public void SetUserName( ENetTargets i_eNetTargets, string i_Name )
	{
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) == true )
			m_URD.m_UserName = i_Name;

		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
			NetworkView.RPC( "RPC_SetUserName", i_eNetTargets, true, i_Name  );
	}

	[PunRPC]
	[RPC]
	protected void	RPC_SetUserName( string i_Name  )
	{
		m_URD.m_UserName = i_Name;
	}
	#endregion

	#region SetUserLevel

	public void SetUserLevel( ENetTargets i_eNetTargets, int i_Level )
	{
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) == true )
			m_URD.m_UserLevel = i_Level;

		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
			NetworkView.RPC( "RPC_SetUserLevel", i_eNetTargets, true, i_Level  );
	}

	[PunRPC]
	[RPC]
	protected void	RPC_SetUserLevel( int i_Level )
	{
		m_URD.m_UserLevel = i_Level;
	}
	#endregion

	#region SetUserRate

	public void SetUserRate( ENetTargets i_eNetTargets, float i_UserRate  )
	{
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) == true )
			m_URD.m_UserRate = i_UserRate;

		// The rate is cast to int before sending, so receivers get 1520 for a local rate of
		// 1520.75, while the local copy keeps 1520.75.
		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
			NetworkView.RPC( "RPC_SetUserRate", i_eNetTargets, true, (int)i_UserRate  );
	}

	[PunRPC]
	[RPC]
	protected void	RPC_SetUserRate( int i_UserRate )
	{
		// The int is widened back to float on receipt.
		m_URD.m_UserRate = i_UserRate;
	}
	#endregion

	#region SetBotUserDataUserId

	public void SetBotUserDataUserId( ENetTargets i_eNetTargets, SUserId i_UserId )
	{
		// Returns at once unless this machine is the server, so clients neither store nor send the
		// bot user id.
		if (!CNetworkManager.Instance.IsServer)
		{
			return ;
		}

		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) == true )
			m_URD.m_BotUserDataUserId = i_UserId;

		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
			NetworkView.RPC( "RPC_SetBotUserDataUserId", i_eNetTargets, true, i_UserId.ToString()  );
	}
	[PunRPC]
	[RPC]
	public void	RPC_SetBotUserDataUserId( string i_UserIdStr )
	{
		SUserId UID = new SUserId( i_UserIdStr );
		m_URD.m_BotUserDataUserId = UID;
	}

	#endregion

	#region SetPlayerPawnInstantiateData
	public void SetPlayerPawnInstantiateData( ENetTargets i_eNetTargets, IPlayerPawnInstData i_InstData )
	{
		// The interface argument is cast to CPlayerPawnInstData here and again before serializing,
		// so any other implementation throws InvalidCastException.
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) )
			m_URD.m_InstData = (CPlayerPawnInstData)i_InstData;

		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
		{
			CPlayerPawnInstData instData = (CPlayerPawnInstData)i_InstData;
			var pbData = instData.Serialize();
			NetworkView.RPC( "RPC_SetPlayerPawnInstantiateData", i_eNetTargets, true, pbData );
		}
	}

	[PunRPC]
	[RPC]
	protected void RPC_SetPlayerPawnInstantiateData( byte[] i_aPBData )
	{
		m_URD.m_InstData = CPlayerPawnInstData.Deserialize( i_aPBData );
	}

	#endregion

	#region SetWeaponSlotInfo

	public void	SetWeaponSlotInfo( ENetTargets i_eNetTargets, CPlayerPawn.EWeaponSlot i_eSlot, int i_Id, long i_BelongingId, EWeaponState i_State,
		int i_Level,
		float i_Deterioration,
		float i_ReinforceFireInterval,
		float i_ReinforceMuzzleBlur,
		float i_ReinforceDamageToHuman,
		float i_ReinforceDamageToMaterial ,
		float i_ReinforceDamageAreaMaxRange,
		int i_ReinforceMaxMagazineAmmoCount,
		int i_ReinforceMaxSpareAmmoCount,
		float i_ReinforceMaxBalisticAngle
	)
	{
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) == true )
			m_URD.m_EquipmentData.SetWeaponSlotData( (int)i_eSlot, i_Id, i_BelongingId, i_State, i_Level, 
				i_Deterioration,
				i_ReinforceFireInterval,
				i_ReinforceMuzzleBlur,
				i_ReinforceDamageToHuman,
				i_ReinforceDamageToMaterial,
				i_ReinforceDamageAreaMaxRange,
				i_ReinforceMaxMagazineAmmoCount,
				i_ReinforceMaxSpareAmmoCount,
				i_ReinforceMaxBalisticAngle
			);

		// The long belonging id is sent as a string, and slot and state are sent as ints; the
		// receiver converts them back.
		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
			NetworkView.RPC
			(
				"RPC_SetWeaponSlotInfo",
				i_eNetTargets,
				true,
				(int)i_eSlot,
				i_Id,
				i_BelongingId.ToString(),
				(int)i_State,
				i_Level,
				i_Deterioration,
				i_ReinforceFireInterval,
				i_ReinforceMuzzleBlur,
				i_ReinforceDamageToHuman,
				i_ReinforceDamageToMaterial,
				i_ReinforceDamageAreaMaxRange,
				i_ReinforceMaxMagazineAmmoCount,
				i_ReinforceMaxSpareAmmoCount,
				i_ReinforceMaxBalisticAngle
			);
	}

	// An empty slot: no weapon (id 0, belonging id NONE), so receivers clear it.
	public void	SetWeaponSlotInfo( ENetTargets i_eNetTargets, CPlayerPawn.EWeaponSlot i_eSlot )
	{
		// Level and every reinforcement value go out as zero with Normal state, so a cleared slot
		// keeps no stats from the weapon it held.
		SetWeaponSlotInfo( i_eNetTargets, i_eSlot, 0, (long)CPlayerPawn.EBelongingId.NONE, EWeaponState.Normal, 0, 0f, 0f, 0f, 0f, 0f, 0f, 0, 0, 0f );
	}

	[PunRPC]
	[RPC]
	protected void	RPC_SetWeaponSlotInfo( int i_Slot, int i_Id, string i_BelongingId, int i_State, int i_Level,
		float i_Deterioration,
		float i_ReinforceFireInterval,
		float i_ReinforceMuzzleBlur,
		float i_ReinforceDamageToHuman,
		float i_ReinforceDamageToMaterial ,
		float i_ReinforceDamageAreaMaxRange,
		int i_ReinforceMaxMagazineAmmoCount,
		int i_ReinforceMaxSpareAmmoCount,
		float i_ReinforceMaxBalisticAngle
		)
	{
		// The belonging id string produced by SetWeaponSlotInfo is parsed back into a long with
		// ToLong before the slot is set.
		var belongingId = i_BelongingId.ToLong( 0 );
		m_URD.m_EquipmentData.SetWeaponSlotData( i_Slot, i_Id, belongingId, (EWeaponState)(i_State), i_Level,
				i_Deterioration,
				i_ReinforceFireInterval,
				i_ReinforceMuzzleBlur,
				i_ReinforceDamageToHuman,
				i_ReinforceDamageToMaterial,
				i_ReinforceDamageAreaMaxRange,
				i_ReinforceMaxMagazineAmmoCount,
				i_ReinforceMaxSpareAmmoCount,
				i_ReinforceMaxBalisticAngle
		);
	}
	#endregion

	#region SetBaseMapId

	public void SetBaseMapId( ENetTargets i_eNetTargets, int i_BaseMapId )
	{
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) == true )
			m_URD.m_BaseMapId = i_BaseMapId;

		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
			NetworkView.RPC( "RPC_SetBaseMapId", i_eNetTargets, true, i_BaseMapId );
	}

	[PunRPC]
	[RPC]
	protected void	RPC_SetBaseMapId( int i_BaseMapId )
	{
		m_URD.m_BaseMapId = i_BaseMapId;
	}
	#endregion

	#region SetTotalWinLoseCount

	public void SetTotalWinLoseCount( ENetTargets i_eNetTargets, int i_TotalWinCount, int i_TotalLoseCount  )
	{
		// Wins and losses are always stored and sent together.
		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) == true )
		{
			m_URD.m_TotalWinCount = i_TotalWinCount;
			m_URD.m_TotalLoseCount = i_TotalLoseCount;
		}

		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
			NetworkView.RPC( "RPC_SetTotalWinLoseCount", i_eNetTargets, true, i_TotalWinCount, i_TotalLoseCount  );
	}

	[PunRPC]
	[RPC]
	protected void	RPC_SetTotalWinLoseCount( int i_TotalWinCount, int i_TotalLoseCount )
	{
		m_URD.m_TotalWinCount = i_TotalWinCount;
		m_URD.m_TotalLoseCount = i_TotalLoseCount;
	}
	#endregion

	#region SetBoostItemIdList
	public void	SetBoostItemIdList( ENetTargets i_eNetTargets, System.Collections.Generic.List<int> i_IdList )
	{
		// A null list returns before anything is stored or sent, so this call cannot clear boost
		// items.
		if( i_IdList == null )
			return;

		if( CNetworkManager.IsLocalTarget( i_eNetTargets ) == true )
			m_URD.m_EquipmentData.SetBoostItems( i_IdList );

		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
		{
			// The list is sent as a string built by BoostItemIdListToString and parsed back by
			// StringToBoostItemIdList on receipt.
			var idListStr = CPlayerPawnEquipmentData.BoostItemIdListToString( i_IdList );
			NetworkView.RPC( "RPC_SetBoostItemIdList", i_eNetTargets, true, idListStr );
		}
	}

	[PunRPC]
	[RPC]
	protected void	RPC_SetBoostItemIdList( string i_IdListStr )
	{
		var idList = CPlayerPawnEquipmentData.StringToBoostItemIdList( i_IdListStr );
		m_URD.m_EquipmentData.SetBoostItems( idList );
	}

	#endregion
	#region
	/// <summary>
	/// Null wipes the whole list rather than adding to it. Otherwise the list is created on first
	/// use and each drop is appended, so calls accumulate until cleared.
	/// </summary>
	public void AddTreasureDrop( Pb.PBBattleResultResp.PlayerResult.TreasureDrop i_TreasureBox )
	{
		if(i_TreasureBox == null)
		{
			m_URD.TreasureDropResults = null;
			return;
		}
		if(m_URD.TreasureDropResults == null)
		{
			m_URD.TreasureDropResults = new System.Collections.Generic.List<CUserReplicationData.TreasureDropResult>( );
		}
		m_URD.TreasureDropResults.Add( new CUserReplicationData.TreasureDropResult( i_TreasureBox ) );
	}

	public void ProcessResultServerDatas( ENetTargets i_eNetTargets, CUserReplicationData.ResultSetStatus status, int ranking = 0 )
	{
		// Nothing is written locally here; the data gathered by AddTreasureDrop, SetReward and
		// SetWeaponDegradationData is already in m_URD.
		if( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
		{
			// Each collection is wrapped in Serialization because JsonUtility cannot serialize a
			// bare List or Dictionary; a null collection is sent as an empty string.
			string treasure_json = string.Empty;
			if(m_URD.TreasureDropResults != null)
			{
				treasure_json = JsonUtility.ToJson( new Serialization<CUserReplicationData.TreasureDropResult>( m_URD.TreasureDropResults ) );
			}

			string weapon_json = string.Empty;
			if(m_URD.WeaponSlotInfos != null)
			{
				weapon_json = JsonUtility.ToJson( new Serialization<CPlayerPawn.EWeaponSlot, CUserReplicationData.WeaponSlotInfo>( m_URD.WeaponSlotInfos ) );
			}

			string reward_json = string.Empty;
			if(m_URD.Rewards != null)
			{
				reward_json = JsonUtility.ToJson(new Serialization<CReward>(m_URD.Rewards));
			}

			// Status is passed as the enum value itself rather than cast to int. This is the only
			// call in this file that passes false as the third argument.
			NetworkView.RPC( "RPC_ProcessResultServerDatas", i_eNetTargets, false, treasure_json, weapon_json, reward_json, status, ranking );
		}
	}

	[PunRPC]
	[RPC]
	public void RPC_ProcessResultServerDatas( string treasure_json, string weapon_json, string reward_json, CUserReplicationData.ResultSetStatus status, int ranking )
	{
		// Json String ->  Object
		var treasureInstance = JsonUtility.FromJson<Serialization<CUserReplicationData.TreasureDropResult>>( treasure_json );
		// When FromJson gives null, the receiver keeps its current list unchanged.
		if(treasureInstance != null)
		{
			m_URD.TreasureDropResults = treasureInstance.ToList( );
		}

		var weaponInstance = JsonUtility.FromJson<Serialization<CPlayerPawn.EWeaponSlot, CUserReplicationData.WeaponSlotInfo>>( weapon_json );
		if(weaponInstance != null)
		{
			m_URD.WeaponSlotInfos = weaponInstance.ToDictionary( );
		}

		var rewardsInstance = JsonUtility.FromJson<Serialization<CReward>>(reward_json);
		if(rewardsInstance != null)
		{
			m_URD.Rewards = rewardsInstance.ToList();
		}

		// Status and ranking are always overwritten, even when no collection was sent.
		m_URD.m_ResultStatus = status;
		m_URD.m_BattleRanking = ranking;

	}

	public void SetReward(CReward i_Reward)
	{
		if(i_Reward == null)
		{
			// Null clears all rewards; any other reward is appended to a list that is created on
			// first use.
			m_URD.Rewards = null;
			return;
		}
		if(m_URD.Rewards == null)
		{
			m_URD.Rewards = new System.Collections.Generic.List<CReward>();
		}
		m_URD.Rewards.Add(i_Reward);
	}

	public void SetWeaponDegradationData( CPlayerPawn.EWeaponSlot i_eSlot, float i_Fatigue, bool i_bCrash, float i_BeforeFatigue, int weaponId = 0, int weaponLevel = 0 )
	{
		// On first use every EWeaponSlot value gets a default entry built from (-1, false, 0), so
		// the indexing below always finds the requested slot.
		if( m_URD.WeaponSlotInfos == null )
		{
			m_URD.WeaponSlotInfos = new System.Collections.Generic.Dictionary<CPlayerPawn.EWeaponSlot, CUserReplicationData.WeaponSlotInfo>( );
			foreach( CPlayerPawn.EWeaponSlot enumValue in System.Enum.GetValues( typeof( CPlayerPawn.EWeaponSlot ) ) )
			{
				m_URD.WeaponSlotInfos.Add( enumValue, new CUserReplicationData.WeaponSlotInfo( -1.0f, false, 0.0f ) );
			}
		}
		// Fields are set on the stored entry itself, which compiles only because WeaponSlotInfo is
		// a class. Weapon id and level fall back to 0 when not passed.
		m_URD.WeaponSlotInfos[i_eSlot].m_SlotAfterFatigue = i_Fatigue;
		m_URD.WeaponSlotInfos[i_eSlot].m_SlotAfterCrash = i_bCrash;
		m_URD.WeaponSlotInfos[i_eSlot].m_SlotBeforeFatigue = i_BeforeFatigue;
		m_URD.WeaponSlotInfos[i_eSlot].m_WeaponId = weaponId;
		m_URD.WeaponSlotInfos[i_eSlot].m_WeaponLevel = weaponLevel;
	}
	#endregion
}
