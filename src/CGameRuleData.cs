/*
 * A serializable set of match rule parameters, read-only through IGameRuleData. It covers game and
 * multiplay mode, scores per kind of event, HQ health, tiered respawn wait times, costs and ticket
 * counts, objective timings, supply box settings, and player and bot slots per team. An instance
 * starts either empty, through Clear, or as a field-by-field copy of another IGameRuleData,
 * through CopyFrom. The replication classes make such copies so that each match holds its own
 * values. Lookup helpers map a respawn count or a team id onto the matching field: counts of three
 * or more share the last tier, and unknown teams give 0.
 */
using System;
using UnityEngine;

//################################################################################
// GameRuleパラメータ
//################################################################################
[Serializable]
public class CGameRuleData : IGameRuleData
{
	public EGameMode	eGameMode;					// ゲームモード
	public EMultiPlayMode	eMultiPlayMode;				// マルチプレイのモード（対戦、協力）
	public int			maxScore;					// 最大値
	public float		timeLimit;					// 制限時間
	public int			scoreDownHuman;				// 撃破時のスコア
	public int			scoreKillHuman;				// 殺害時のスコア
	public int			scoreDieHuman;				// 死亡スコア
	public int			scoreDownBot;				// Botを倒したときのスコア
	public int			scoreKillBot;				// Botを殺害したときのスコア
	public int			scoreKillFieldObject;		// フィールドオブジェクトを倒したときのスコア
	public float		hqMaxHealth;				// 司令部結晶の最大HP
	public int			scoreDamageHQ;				// 司令部結晶に与えたダメージを点数に変算する係数
	/// <summary>
	/// Stored as an int but exposed as a bool: any non-zero value reads as true, and CopyFrom
	/// writes back only 1 or 0.
	/// </summary>
	public int			enableFriendlyFire;			// フレンドリーファイアフラグ（拠点切替、更新で使用）
	public float		downDuration;				// ダウン時間
	public float		respawnWaitTime0;			// リスポーンするまでの時間（０回目）
	public float		respawnWaitTime1;			// リスポーンするまでの時間（１回目）
	public float		respawnWaitTime2;			// リスポーンするまでの時間（２回目）
	public float		respawnWaitTime3More;		// リスポーンするまでの時間（３回目以降）
	/// <summary>
	/// These four cost fields are ints, yet their properties below return floats.
	/// GetRespawnTimeShortCost returns the int directly.
	/// </summary>
	public int			respawnTimeShortCost0;		// リスポーン時間短縮代償（０回目）
	public int			respawnTimeShortCost1;		// リスポーン時間短縮代償（１回目）
	public int			respawnTimeShortCost2;		// リスポーン時間短縮代償（２回目）
	public int			respawnTimeShortCost3More;	// リスポーン時間短縮代償（３回目以降）
	/// <summary>
	/// Ticket counts follow the same int-field, float-property pattern as the costs above.
	/// </summary>
	public int			respawnTimeShortTicket0;	// リスポーン時間短縮チケット使用数（０回目）
	public int			respawnTimeShortTicket1;	// リスポーン時間短縮チケット使用数（１回目）
	public int			respawnTimeShortTicket2;	// リスポーン時間短縮チケット使用数（２回目）
	public int			respawnTimeShortTicket3More;// リスポーン時間短縮チケット使用数（３回目以降）
	public float		respawnInvincibleTime;		// リスポーン後の無敵時間
	public float		batterySwitchingTime;		// スペシャルポイントの切り替え時間
	public float		batteryConquestTime;		// スペシャルポイントの占領時間
	public float		supplyBoxSupplyInterval;	// 補充ボックスから武器を補充する間隔
	public float		supplyBoxSupplyRatio;		// 補充ボックスから武器を補充する割合
	/// <summary>
	/// Per-team slot totals. GetMaxHumanPlayerCount subtracts the bot reserve for the same team
	/// from these.
	/// </summary>
	public int			maxPlayerCountTeam0;		// 最大プレイヤー数（チーム０）
	public int			maxPlayerCountTeam1;		// 最大プレイヤー数（チーム１）
	public int			botPlayerReserveCountTeam0;	// Bot枠数（チーム０）（ListRoomで使用）
	public int			botPlayerReserveCountTeam1;	// Bot枠数（チーム１）（ListRoomで使用）

	//***********************************************************************
	public CGameRuleData()
	{
		// The parameterless constructor starts from the empty state that Clear defines, not from
		// the C# field defaults.
		this.Clear();
	}

	public CGameRuleData( IGameRuleData i_Data )
	{
		// A null source goes through CopyFrom's null branch and ends up cleared, so this
		// constructor never leaves fields unset.
		this.CopyFrom( i_Data );
	}

	//***********************************************************************
	//***********************************************************************
	//***********************************************************************
	//***********************************************************************
	//***********************************************************************
	//***********************************************************************
	//***********************************************************************
	//***********************************************************************
	// Property
	//************************
	public EGameMode GameMode{ get{ return this.eGameMode; } }
	//************************
	public EMultiPlayMode MultiPlayMode{ get{ return this.eMultiPlayMode; } }
	//************************
	public int MaxScore{ get{ return this.maxScore; } }
	//************************
	public float TimeLimit{ get{ return this.timeLimit; } }
	//************************
	public int ScoreDownHuman{ get{ return this.scoreDownHuman; } }
	//************************
	public int ScoreKillHuman{ get{ return this.scoreKillHuman; } }
	//************************
	public int ScoreDieHuman{ get{ return this.scoreDieHuman; } }
	//************************
	public int ScoreDownBot{ get{ return this.scoreDownBot; } }
	//************************
	public int ScoreKillBot{ get{ return this.scoreKillBot; } }
	//************************
	public int ScoreKillFieldObject{ get{ return this.scoreKillFieldObject; } }
	//************************
	public float HQMaxHealth{ get{ return this.hqMaxHealth; } }
	//************************
	public int ScoreDamageHQ{ get{ return this.scoreDamageHQ; } }
	//************************
	public bool EnableFriendlyFire{ get{ return this.enableFriendlyFire != 0; } }
	//************************
	public float DownDuration{ get{ return this.downDuration; } }
	//************************
	public float RespawnWaitTime0	{ get{ return this.respawnWaitTime0; } }	// リスポーンするまでの時間（０回目）
	/// <summary>
	/// These wait-time properties are the per-tier values that GetRespawnWaitTime chooses between.
	/// </summary>
	public float RespawnWaitTime1	{ get{ return this.respawnWaitTime1; } }	// リスポーンするまでの時間（１回目）
	public float RespawnWaitTime2	{ get{ return this.respawnWaitTime2; } }	// リスポーンするまでの時間（２回目）
	public float RespawnWaitTime3More	{ get{ return this.respawnWaitTime3More; } }	// リスポーンするまでの時間（３回目以降）
	//************************
	public float RespawnTimeShortCost0	  { get{ return this.respawnTimeShortCost0; } }	// リスポーン時間短縮代償（０回目）
	/// <summary>
	/// CopyFrom reads these float properties from the source and casts them with (int), which drops
	/// any fraction; for example, 2.9 becomes 2.
	/// </summary>
	public float RespawnTimeShortCost1	  { get{ return this.respawnTimeShortCost1; } }		// リスポーン時間短縮代償（１回目）
	public float RespawnTimeShortCost2	  { get{ return this.respawnTimeShortCost2; } }		// リスポーン時間短縮代償（２回目）
	public float RespawnTimeShortCost3More{ get{ return this.respawnTimeShortCost3More; } } // リスポーン時間短縮代償（３回目以降）
	//************************
	public float RespawnTimeShortTicket0  { get{ return this.respawnTimeShortTicket0; } }	// リスポーン時間短縮チケット使用数（０回目）
	/// <summary>
	/// The ticket properties also widen to float, and CopyFrom truncates them back to int in the
	/// same way as the costs.
	/// </summary>
	public float RespawnTimeShortTicket1  { get{ return this.respawnTimeShortTicket1; } }	// リスポーン時間短縮チケット使用数（１回目）
	public float RespawnTimeShortTicket2  { get{ return this.respawnTimeShortTicket2; } }	// リスポーン時間短縮チケット使用数（２回目）
	public float RespawnTimeShortTicket3More{ get{ return this.respawnTimeShortTicket3More; } }// リスポーン時間短縮チケット使用数（３回目以降）
	//************************
	public float RespawnInvincibleTime{ get{ return this.respawnInvincibleTime; } }	// リスポーン後の無敵時間
	//************************
	public float BatterySwitchingTime{ get{ return this.batterySwitchingTime; } }	// スペシャルポイントの切り替え時間
	//************************
	public float BatteryConquestTime{ get{ return this.batteryConquestTime; } }	// スペシャルポイントの占領時間
	//************************
	public float SupplyBoxSupplyInterval{ get{ return this.supplyBoxSupplyInterval; } }	// 補充ボックスから武器を補充する間隔
	//************************
	public float SupplyBoxSupplyRatio{ get{ return this.supplyBoxSupplyRatio; } }	// 補充ボックスから武器を補充する割合
	//************************
	public int AllMaxPlayerCount{ get{ return this.GetMaxPlayerCount(0) + this.GetMaxPlayerCount(1); } }	// 全員の最大プレイヤー数

	//******************************************************
	public float GetRespawnWaitTime(int i_Times)
	{
		// The index selects a tier: 0, 1 and 2 have their own fields, and every other value,
		// including negatives, falls to the 3More field. For example, 5 and -1 both return
		// respawnWaitTime3More.
		switch(i_Times)
		{
		default:return this.respawnWaitTime3More;
		case 0:	return this.respawnWaitTime0;
		case 1:	return this.respawnWaitTime1;
		case 2:	return this.respawnWaitTime2;
		}
	}
	//******************************************************
	public int GetRespawnTimeShortCost(int i_Times)
	{
		// Same tiering as GetRespawnWaitTime, but this returns the int field without going through
		// the float property.
		switch(i_Times)
		{
		default:return this.respawnTimeShortCost3More;
		case 0:	return this.respawnTimeShortCost0;
		case 1:	return this.respawnTimeShortCost1;
		case 2:	return this.respawnTimeShortCost2;
		}
	}
	//******************************************************
	public int GetRespawnTimeShortTicket(int i_Times)
	{
		// Same tiering as the cost lookup, applied to the ticket counts.
		switch(i_Times)
		{
		default:return this.respawnTimeShortTicket3More;
		case 0:	return this.respawnTimeShortTicket0;
		case 1:	return this.respawnTimeShortTicket1;
		case 2:	return this.respawnTimeShortTicket2;
		}
	}
	//******************************************************
	public int GetMaxPlayerCount(int i_TeamId)
	{
		// Only teams 0 and 1 exist here. Any other id gives 0, so AllMaxPlayerCount is the sum of
		// exactly those two teams.
		switch(i_TeamId)
		{
		default:return 0;
		case 0:	return this.maxPlayerCountTeam0;
		case 1:	return this.maxPlayerCountTeam1;
		}
	}
	//******************************************************
	public int GetBotPlayerReserveCount(int i_TeamId)
	{
		switch(i_TeamId)
		{
		default:return 0;
		case 0:	return this.botPlayerReserveCountTeam0;
		case 1:	return this.botPlayerReserveCountTeam1;
		}
	}
	//******************************************************
	public int GetMaxHumanPlayerCount(int i_TeamId)
	{
		// The human slots are the team's maximum minus its reserved bot slots.
		int iMax = this.GetMaxPlayerCount(i_TeamId);
		int iBot = this.GetBotPlayerReserveCount(i_TeamId);

		// Clamped at zero: max 8 with 3 bots gives 5, while max 4 with 6 bots gives 0 rather than
		// -2.
		return Mathf.Max(0, iMax - iBot);
	}


	//***********************************************************************
	// Clear
	public void Clear()
	{
		// Resets mode and multiplay mode to Unknown and the other numeric settings it lists to
		// zero. CopyFrom(null) and the parameterless constructor both end here.
		this.eGameMode = EGameMode.Unknown;
		this.eMultiPlayMode = EMultiPlayMode.Unknown;
		this.maxScore = 0;
		this.timeLimit = 0f;
		this.scoreDownHuman = 0;
		this.scoreKillHuman = 0;
		this.scoreDieHuman = 0;
		this.scoreDownBot = 0;
		this.scoreKillBot = 0;
		this.scoreKillFieldObject = 0;
		this.hqMaxHealth = 0f;
		this.scoreDamageHQ = 0;
		this.enableFriendlyFire = 0;
		this.downDuration = 0f;
		this.respawnWaitTime0 = 0f;
		this.respawnWaitTime1 = 0f;
		this.respawnWaitTime2 = 0f;
		this.respawnWaitTime3More = 0f;
		this.respawnInvincibleTime = 0f;
		this.batterySwitchingTime = 0f;
		this.batteryConquestTime = 0f;
		this.supplyBoxSupplyInterval = 0f;
		this.supplyBoxSupplyRatio = 0f;
		this.maxPlayerCountTeam0 = 0;
		this.maxPlayerCountTeam1 = 0;
		this.botPlayerReserveCountTeam0 = 0;
		this.botPlayerReserveCountTeam1 = 0;
	}

	// Copy
	public void CopyFrom(IGameRuleData i_Data)
	{
		// A null source clears this instance rather than throwing, which is how RPC and
		// constructor paths get an empty rule set.
		if ( i_Data != null )
		{
			this.eGameMode = i_Data.GameMode;
			this.eMultiPlayMode = i_Data.MultiPlayMode;
			this.maxScore = i_Data.MaxScore;
			this.timeLimit = i_Data.TimeLimit;
			this.scoreDownHuman = i_Data.ScoreDownHuman;
			this.scoreKillHuman = i_Data.ScoreKillHuman;
			this.scoreDieHuman = i_Data.ScoreDieHuman;
			this.scoreDownBot = i_Data.ScoreDownBot;
			this.scoreKillBot = i_Data.ScoreKillBot;
			this.scoreKillFieldObject = i_Data.ScoreKillFieldObject;
			this.hqMaxHealth = i_Data.HQMaxHealth;
			this.scoreDamageHQ = i_Data.ScoreDamageHQ;
			// Normalises the source's bool to 1 or 0 so that the int field always round-trips
			// through EnableFriendlyFire.
			this.enableFriendlyFire = i_Data.EnableFriendlyFire ? 1 : 0;
			this.downDuration = i_Data.DownDuration;
			this.respawnWaitTime0 = i_Data.RespawnWaitTime0;
			this.respawnWaitTime1 = i_Data.RespawnWaitTime1;
			this.respawnWaitTime2 = i_Data.RespawnWaitTime2;
			this.respawnWaitTime3More = i_Data.RespawnWaitTime3More;
			this.respawnTimeShortCost0 = (int)i_Data.RespawnTimeShortCost0;
			this.respawnTimeShortCost1 = (int)i_Data.RespawnTimeShortCost1;
			this.respawnTimeShortCost2 = (int)i_Data.RespawnTimeShortCost2;
			this.respawnTimeShortCost3More = (int)i_Data.RespawnTimeShortCost3More;
			this.respawnTimeShortTicket0 = (int)i_Data.RespawnTimeShortTicket0;
			this.respawnTimeShortTicket1 = (int)i_Data.RespawnTimeShortTicket1;
			this.respawnTimeShortTicket2 = (int)i_Data.RespawnTimeShortTicket2;
			this.respawnTimeShortTicket3More = (int)i_Data.RespawnTimeShortTicket3More;
			this.respawnInvincibleTime = i_Data.RespawnInvincibleTime;
			this.batterySwitchingTime = i_Data.BatterySwitchingTime;
			this.batteryConquestTime = i_Data.BatteryConquestTime;
			this.supplyBoxSupplyInterval = i_Data.SupplyBoxSupplyInterval;
			this.supplyBoxSupplyRatio = i_Data.SupplyBoxSupplyRatio;
			// Team values are read through the interface's team-indexed getters, since
			// IGameRuleData exposes no per-team properties for them.
			this.maxPlayerCountTeam0 = i_Data.GetMaxPlayerCount(0);
			this.maxPlayerCountTeam1 = i_Data.GetMaxPlayerCount(1);
			this.botPlayerReserveCountTeam0 = i_Data.GetBotPlayerReserveCount(0);
			this.botPlayerReserveCountTeam1 = i_Data.GetBotPlayerReserveCount(1);
		}
		else
		{
			this.Clear();
		}
	}
}
