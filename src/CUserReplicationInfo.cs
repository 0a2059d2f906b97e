/*
 * Per-user network component that, on Awake, reads a user id and bot flag from the instantiation
 * data, then finds or creates that user's replication data in the network manager's cache and
 * links it back to itself. It also fills and reads boost item slots, sends team and state to
 * players who join later, and destroys itself when its user, the connection or the room goes away.
 */
using UnityEngine;
using System;

public partial class CUserReplicationInfo : CMonoBehaviour
{
	private CUserReplicationData m_URD;

	public IUserReplicationData URD { get { return (m_URD);}}

	protected override void Awake()
	{
		UseNetwork = true;
		base.Awake();

		object[] datas = (NetworkView == null) ? null : NetworkView.instantiationData;
		SUserId UID;
		bool Bot;

		// Needs at least 17 entries: 16 id bytes, then the bot flag. Shorter or missing data falls
		// back to an empty id treated as a bot.
		if( datas != null && 17 <= datas.Length )
		{
			int index = 0;
			byte[] bytes = new byte[16];
			for ( int i = 0; i < 16; i++ )
			{
				bytes[i] = (byte)datas[index++];
			}
			UID = new SUserId( bytes );
			Bot = (bool)datas[index++];
		}
		else
		{
			UID = SUserId.Empty;
			Bot = true;
		}

		if( Bot == true )
		{
			// A cached entry is reused and only its back-reference is pointed at this object;
			// otherwise a new entry owned by this object is created and cached.
			m_URD = CNetworkManager.Instance.GetCachedBotURD( ref UID );
			if( m_URD == null )
			{
				var UID2 = SUserId.Empty;
				m_URD = new CUserReplicationData( ref UID, true, ref UID2, this );
				CNetworkManager.Instance.CacheURD( m_URD );
			}
			else
				m_URD.m_URI	= this;
		}
		else
		{
			m_URD = CNetworkManager.Instance.GetCachedHumanURD( ref UID );
			if( m_URD == null )
			{
				var UID2 = SUserId.Empty;
				m_URD = new CUserReplicationData( ref UID, false, ref UID2, this );
				CNetworkManager.Instance.CacheURD( m_URD );
			}
			else
				m_URD.m_URI	= this;
		}

		var networkManager  = CNetworkManager.Instance;

		transform.parent    = networkManager.transform;
		if( m_URD.IsBot )
			name = "URI_BOT_" + m_URD.UserId.ToString();
		else
			name = "URI_HMN_" + m_URD.UserId.ToString();
	}
	protected virtual void OnDestroy()
	{
		// Clears the back-reference so the cached data no longer points at a destroyed component.
		m_URD.m_URI = null;
	}
	public bool EquipBoostItem(IBoostItemDef def, int slot)
	{
		CBoostItemDef boostItemDef = def as CBoostItemDef;
		// Fails if the item's effect is already provided by any slot or the slot is out of range.
		if(def == null || this.EquippedBoostEffects.Contains(boostItemDef.MainEffect) || (slot < 0 || slot >= this.URD.CarriedBoostItems.Count))
		{
			return false;
		}
		this.URD.CarriedBoostItems[slot] = def.Id;
		return true;
	}

	public bool RemoveBoostItem(int slot)
	{
		this.URD.CarriedBoostItems[slot] = -1;
		return true;
	}

	public System.Collections.Generic.List<CBoostEffect> EquippedBoostEffects
	{
		get
		{
			System.Collections.Generic.List<CBoostEffect> list = new System.Collections.Generic.List<CBoostEffect>();
			foreach(int boostItemId in URD.CarriedBoostItems)
			{
				// Ids of zero or below count as empty slots; a repeated effect is listed once.
				if(boostItemId > 0)
				{
					CBoostItemDef boostItemDef = CResourceManager.Instance.DB.GetBoostItemDef(boostItemId) as CBoostItemDef;
					if(boostItemDef != null)
					{
						if(!list.Contains(boostItemDef.MainEffect))
						{
							list.Add(boostItemDef.MainEffect);
						}
					}
				}
			}
			return list;
		}
	}

	private void	OnPhotonPlayerConnected( PhotonPlayer i_Player )
	{
		// Team and state are sent only once a team has been assigned.
		if( URD.TeamId != -1 )
		{
			NetworkView.RPCTo( "RPC_SetTeamId", i_Player, URD.TeamId, URD.TeamPlayerIndex );
			NetworkView.RPCTo( "RPC_SetUserState", i_Player, (int)URD.UserState );
		}
	}
	private void	OnPhotonPlayerDisconnected( PhotonPlayer i_Player )
	{
		if ( i_Player.userId == m_URD.UserId.ToString () )
		{
			Destroy( gameObject );
		}
	}
	private void	OnDisconnectedFromPhoton()
	{
		Destroy( gameObject );
	}
	//	CNetworkManager 말고, 여전히 떠난 유저의 URI 를 갖고 있을 수도 있다.
	private void	OnLeftRoom()
	{
		Destroy( gameObject );
	}
}
