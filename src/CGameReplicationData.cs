/*
 * Holds the replicated state of one match: a rule parameter set, each team's base map id,
 * remaining time, each team's score, the rule definition id and a flag for a received full
 * snapshot. The team-indexed setters accept only team 0 or 1 and return false for any other id, so
 * callers can stop before they replicate a bad value. ResetData returns the fields it touches to
 * zero and to an empty rule set.
 */
using UnityEngine;

public class CGameReplicationData : IGameReplicationData
{
	//**************************************	  
	public CGameReplicationInfo	m_GRI;

	/// <summary>
	/// The replication info assigns a new CGameRuleData here when rules arrive, so a reference
	/// taken earlier from GameRuleData keeps the old values.
	/// </summary>
	public CGameRuleData		m_GameRuleData = new CGameRuleData();
	public int					m_BaseMapIdTeam0;
	public int					m_BaseMapIdTeam1;
	public float				m_TimeRemain;
	public int					m_ScoreTeam0;
	public int					m_ScoreTeam1;

	/// <summary>
	/// RPC_SetAllValues sets this once a full snapshot has been applied, and ResetData clears it.
	/// It is read through IsInitDataBattleRoyal.
	/// </summary>
	public bool					m_isInitSet = false;

	public int					m_GameRuleDefId;

	public IGameRuleData GameRuleData{
		get{
				return this.m_GameRuleData;
		}
	}

	public float TimeRemain{
		get{
			return this.m_TimeRemain;
		}
	}

	public bool IsInitDataBattleRoyal{
		get{
			return this.m_isInitSet;
		}
	}

	//**************************************	  
	public int GetBaseMapId(int i_TeamId)
	{
		// Only team 1 has its own case, so any other id, such as -1 or 7, gets team 0's map id.
		// GetScore returns 0 for unknown teams.
		switch(i_TeamId)
		{
		default:return	this.m_BaseMapIdTeam0;
		case 1:	return	this.m_BaseMapIdTeam1;
		}
	}
	//**************************************	  
	public int GetScore(int i_TeamId)
	{
		switch(i_TeamId)
		{
		default:return	0;
		case 0:	return	this.m_ScoreTeam0;
		case 1:	return	this.m_ScoreTeam1;
		}
	}

	//**************************************	  
	public bool SetMaxPlayerCount(int i_TeamId, int i_Count)
	{
		// Writes straight into the rule data copy. Nothing here sends the change to other peers.
		switch(i_TeamId)
		{
		default:
			return false;
		case 0:
			this.m_GameRuleData.maxPlayerCountTeam0 = i_Count;
			return true;
		case 1:
			this.m_GameRuleData.maxPlayerCountTeam1 = i_Count;
			return true;
		}
	}

	//**************************************	  
	public bool SetBotPlayerReserveCount(int i_TeamId, int i_Count)
	{
		switch(i_TeamId)
		{
		default:
			return false;
		case 0:
			this.m_GameRuleData.botPlayerReserveCountTeam0 = i_Count;
			return true;
		case 1:
			this.m_GameRuleData.botPlayerReserveCountTeam1 = i_Count;
			return true;
		}
	}

	//**************************************	  
	public bool SetBaseMapId(int i_TeamId, int i_BaseMapId)
	{
		switch(i_TeamId)
		{
		default:
			return false;
		case 0:
			this.m_BaseMapIdTeam0 = i_BaseMapId;
			return true;
		case 1:
			this.m_BaseMapIdTeam1 = i_BaseMapId;
			return true;
		}
	}

	//**************************************	  
	public bool SetScore(int i_TeamId, int i_Score)
	{
		switch(i_TeamId)
		{
		default:
			return false;
		case 0:
			this.m_ScoreTeam0 = i_Score;
			return true;
		case 1:
			this.m_ScoreTeam1 = i_Score;
			return true;
		}
	}

	//**************************************	  
	public virtual void ResetData()
	{
		// Clears the rule set in place rather than replacing it, so references to m_GameRuleData
		// stay valid across a reset.
		this.m_GameRuleData.Clear();
		this.m_BaseMapIdTeam0 = 0;
		this.m_BaseMapIdTeam1 = 0;
		this.m_TimeRemain = 0;
		this.m_ScoreTeam0 = 0;
		this.m_ScoreTeam1 = 0;
		this.m_isInitSet = false;
	}
}
