/*
 * A network component that owns a CGameReplicationData and keeps it in step between the server and
 * its clients. Each SetX method first writes the value locally when the targets include this peer.
 * Then, if this peer is the server and has a network id, it sends a matching RPC to the non-local
 * targets. The per-field RPC handlers return at once on the server, whose copy was already written
 * by the SetX call. Full state goes through RPC_SetAllValues, either to a target group or to one
 * player, and that handler rebuilds the rules from a definition id and marks the data as
 * initialised. Subclasses can supply a derived data object through CreateGRD.
 */
using System;
using UnityEngine;

//################################################################################
// ゲームごとのレプリケーション情報クラス
//################################################################################
[RequireComponent( typeof( AGameInfo ) )]
public class CGameReplicationInfo : CMonoBehaviour
{
	protected CGameReplicationData m_GRD;
	public IGameReplicationData GRD { get { return m_GRD; } }

	//**************************************
	public virtual void BroadcastAllValuesToClients(ENetTargets i_eNetTargets)
	{
		// Both send methods refuse to run on a client by throwing, instead of silently doing
		// nothing.
		if ( !CMonoSingleton<CNetworkManager>.Instance.IsServer )
		{
			throw new InvalidOperationException("Can't call on client.");
		}

		// With no network id (-1), or with only the Local target, nothing is sent. This method
		// never writes m_GRD itself.
		if ( NetworkID != -1 && i_eNetTargets != ENetTargets.Local )
		{
			// The argument order must match RPC_SetAllValues exactly: rule definition id, base
			// maps for team 0 and team 1, remaining time, scores for team 0 and team 1.
			NetworkView.RPC( "RPC_SetAllValues", i_eNetTargets, false
						   , m_GRD.m_GameRuleDefId
                           ,m_GRD.m_BaseMapIdTeam0, m_GRD.m_BaseMapIdTeam1
						   , m_GRD.m_TimeRemain
						   , m_GRD.m_ScoreTeam0, m_GRD.m_ScoreTeam1
						   );
		}
	}

	//**************************************
	public virtual void UnicastAllValuesToClients(object i_Player)
	{
		if ( !CMonoSingleton<CNetworkManager>.Instance.IsServer )
		{
			throw new InvalidOperationException("Can't call on client.");
		}
		
		if ( NetworkID != -1 )
		{
			NetworkView.RPCTo( "RPC_SetAllValues", i_Player
                           ,m_GRD.m_GameRuleDefId
                           ,m_GRD.m_BaseMapIdTeam0, m_GRD.m_BaseMapIdTeam1
						   , m_GRD.m_TimeRemain
						   , m_GRD.m_ScoreTeam0, m_GRD.m_ScoreTeam1
						   );
		}
	}

	//**************************************
	[PunRPC]
	[RPC]
	protected void RPC_SetAllValues(int i_aGameRuleDefId
                                  ,int i_BaseMapIdTeam0, int i_BaseMapIdTeam1
							      ,float i_TimeRemain
							      ,int i_ScoreTeam0, int i_ScoreTeam1
							      )
	{
        // Only the definition id travels over the network, so each receiver looks it up in its own
        // resource DB. An unknown id leaves an empty rule set instead of failing.
        var ruleDef = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(i_aGameRuleDefId);
        if(ruleDef != null)
            m_GRD.m_GameRuleData = new CGameRuleData(ruleDef.GameRuleData);
        else
            m_GRD.m_GameRuleData.Clear();

        m_GRD.m_BaseMapIdTeam0 = i_BaseMapIdTeam0;
        m_GRD.m_BaseMapIdTeam1 = i_BaseMapIdTeam1;
		m_GRD.m_TimeRemain = i_TimeRemain;
		m_GRD.m_ScoreTeam0 = i_ScoreTeam0;
		m_GRD.m_ScoreTeam1 = i_ScoreTeam1;

        m_GRD.m_GameRuleDefId = i_aGameRuleDefId; 

        // Set last, after every field has been copied, so the flag is never true while the fields
        // still hold older values.
        this.m_GRD.m_isInitSet = true;
	}

	//**************************************
	public void SetGameRuleValues(ENetTargets i_eNetTargets, IGameRuleDef i_RuleDef)
	{
		if ( i_RuleDef.IsNull() )
		{
			Debug.LogError("GameRuleDef is null!");
		}
      

		// Whether the local write happens is decided by CNetworkManager.IsLocalTarget for the
		// given target set.
		if ( CNetworkManager.IsLocalTarget(i_eNetTargets) )
		{
			m_GRD.m_GameRuleData = new CGameRuleData(i_RuleDef.GameRuleData);
            m_GRD.m_GameRuleDefId = i_RuleDef.Id;
		}

		if ( NetworkID != -1 && CMonoSingleton<CNetworkManager>.Instance.IsServer )
		{
			if ( i_eNetTargets != ENetTargets.Local )
			{
				// Unlike SetAllValues, this sends the whole rule set as serialized bytes rather
				// than its id. The receiving handler therefore leaves m_GameRuleDefId unchanged.
				byte[] bytes = (new Pb.CPBGameRuleData(new CGameRuleData(i_RuleDef.GameRuleData))).Serializer();
				NetworkView.RPC( "RPC_SetGameRuleValues", i_eNetTargets, true, bytes );
			}
		}
	}


	//**************************************
	[PunRPC]
	[RPC]
	protected void RPC_SetGameRuleValues(byte[] i_aGameRuleData)
	{
		if ( CMonoSingleton<CNetworkManager>.Instance.IsServer )
		{
			return;
		}

		Pb.CPBGameRuleData pbGameRuleData = new Pb.CPBGameRuleData().Deserializer(i_aGameRuleData) as Pb.CPBGameRuleData;
		// If the bytes do not deserialize into a CPBGameRuleData, the `as` cast yields null and
		// the rule set is cleared instead of keeping stale values.
		if (m_GRD.m_GameRuleData == null)
			m_GRD.m_GameRuleData = new CGameRuleData();
		if (pbGameRuleData != null)
		{
			pbGameRuleData.Get(m_GRD.m_GameRuleData);
		}
		else
		{
			m_GRD.m_GameRuleData.Clear();
		}
	}

	//**************************************
	public void SetBaseMapId(ENetTargets i_eNetTargets, int i_TeamId, int i_BaseMapId)
	{
		Debug.Log("SetBaseMap for team: " + i_TeamId + " to " + i_BaseMapId + "(net targets: " + i_eNetTargets);
		if ( CNetworkManager.IsLocalTarget(i_eNetTargets) )
		{
			// A team id other than 0 or 1 stops here before any RPC is sent. This check runs only
			// when the targets include the local peer.
			if ( !m_GRD.SetBaseMapId(i_TeamId, i_BaseMapId) )
			{
				return;
			}
		}

		if ( NetworkID != -1 && CMonoSingleton<CNetworkManager>.Instance.IsServer )
		{
			if ( i_eNetTargets != ENetTargets.Local )
			{
				NetworkView.RPC( "RPC_SetBaseMapId", i_eNetTargets, true, i_TeamId, i_BaseMapId );
			}
		}
	}

	//**************************************
	[PunRPC]
	[RPC]
	protected void RPC_SetBaseMapId(int i_TeamId, int i_BaseMapId)
	{
		if ( CMonoSingleton<CNetworkManager>.Instance.IsServer )
		{
			return;
		}

		m_GRD.SetBaseMapId(i_TeamId, i_BaseMapId);
	}

	//**************************************
	public void SetTimeRemain(ENetTargets i_eNetTargets, float i_Time)
	{
		if ( CNetworkManager.IsLocalTarget(i_eNetTargets) )
		{
			m_GRD.m_TimeRemain = i_Time;
			// A negative time is clamped to 0. The RPC below sends Mathf.Max(i_Time, 0f), so both
			// sides store the same value; for example, -0.4 becomes 0.
			if(m_GRD.m_TimeRemain < 0)
				m_GRD.m_TimeRemain = 0;
		}

		if (NetworkID != -1 && CMonoSingleton<CNetworkManager>.Instance.IsServer)
		{
			if ( i_eNetTargets != ENetTargets.Local )
			{
				NetworkView.RPC( "RPC_SetTimeRemain", i_eNetTargets, true, Mathf.Max(i_Time, 0f) );
			}
		}
	}

	//**************************************
	[PunRPC]
	[RPC]
	protected void RPC_SetTimeRemain(float i_Time)
	{
		if ( CMonoSingleton<CNetworkManager>.Instance.IsServer )
		{
			return;
		}

		// Stored as received, which depends on the server clamping the value before sending it.
		m_GRD.m_TimeRemain = i_Time;
	}

	//**************************************
	public void SetScore(ENetTargets i_eNetTargets, int i_TeamId, int i_Score)
	{
		if ( CNetworkManager.IsLocalTarget(i_eNetTargets) )
		{
			if ( !m_GRD.SetScore(i_TeamId, i_Score) )
			{
				return;
			}
		}

		if (NetworkID != -1 && CMonoSingleton<CNetworkManager>.Instance.IsServer)
		{
			if ( i_eNetTargets != ENetTargets.Local )
			{
				NetworkView.RPC( "RPC_SetScore", i_eNetTargets, true, i_TeamId, i_Score );
			}
		}
	}

	//**************************************
	[PunRPC]
	[RPC]
	protected void RPC_SetScore(int i_TeamId, int i_Score)
	{
		if ( CMonoSingleton<CNetworkManager>.Instance.IsServer )
		{
			return;
		}

		m_GRD.SetScore(i_TeamId, i_Score);
	}

	//**************************************
	protected virtual CGameReplicationData CreateGRD()
	{
		return new CGameReplicationData();
	}

	//**************************************
	protected override void Awake()
	{
		// UseNetwork is true only when a CNetworkView is on the same GameObject. It is assigned
		// before base.Awake runs.
		UseNetwork = ( GetComponent<CNetworkView>() != null );

		base.Awake();

		// Create, back-link, then reset: ResetData runs on the object CreateGRD returned, so
		// subclass overrides of ResetData apply from the start.
		m_GRD = this.CreateGRD();
		m_GRD.m_GRI = this;
		m_GRD.ResetData();
	}

	//**************************************
	protected virtual void OnDestroy()
	{
		// Drops the data object's back-reference to this component when it is destroyed.
		m_GRD.m_GRI = null;
	}
}
