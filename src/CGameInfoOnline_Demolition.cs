/*
 * Runs a demolition round in which the enemy team's score counts down the targets left to destroy.
 * Wave spawning, rule loading, respawn and down rules, and per-pawn statistics work as in the
 * defense mode. On each kill of a non-friendly target pawn, the enemy score drops by one, clamped
 * between 0 and the rule's MaxScore. When the score reaches zero, the server marks the match ended
 * and tells the other peers by RPC. GetBattleResult and the HUD read the same score, so the
 * friendly team wins exactly when no target remains.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Linq;

public class CGameInfoOnline_Demolition : AGameInfoOnline_SingleGame
{
	/// <summary>
	/// Loaded in Awake; it supplies the waves for IEWaves and the endlessLastWave flag.
	/// </summary>
	public CGameRuleDef gameRule;

	private IEnumerator waveCoroutine;

	/// <summary>
	/// Fallback wave list, used when the database rule is missing or defines no waves.
	/// </summary>
	public CGameRuleDef.WaveDef[] defaultWaves;

	public bool IsWin;

	/// <summary>
	/// Per-wave record of spawned bot user ids; only the newest entry is read when checking whether
	/// a wave is cleared.
	/// </summary>
	public List<CGameInfoOnline_Wave.WaveHistoryData> waveHistory = new List<CGameInfoOnline_Wave.WaveHistoryData>();

    protected override void InitHud(CUIInGameHud hud)
    {
        base.InitHud(hud);
        string szReadyGo_Content = SingleGameRuleExtraData.GetReadyGoGameModeText(GRI.GRD.GameRuleData);
        hud.SetupUI_WithSingleGameRule(CUIInGameHud.ESingleGameRule.Demolition, szReadyGo_Content);

        // The counter starts at 0 of MaxScore, and UpdateHud advances it from the enemy score.
        int killCountMax = GRI.GRD.GameRuleData.MaxScore;
        hud.UIClearTargetInfo.SetCount(0, killCountMax);
    }
    protected override void UpdateHud(CUIInGameHud hud)
    {
        base.UpdateHud(hud);
        int killCountMax = GRI.GRD.GameRuleData.MaxScore;
        // Progress is MaxScore minus the enemy score: with MaxScore 10 and an enemy score of 7,
        // the HUD shows 3.
        int killCount = killCountMax - GRI.GRD.GetScore(SingleGameRuleExtraData.EnemyTeamID);

        if (hud.UIClearTargetInfo != null)
        {
            hud.UIClearTargetInfo.SetCurrentCount(killCount);
        }
    }

    public override EBattleResult GetBattleResult(int i_TeamID)
    {
        // Victory means the enemy score is at or below 0, the same test CheckDemolitionMatchEnd
        // uses to end the match.
        bool bIsMatchWin = GRI.GRD.GetScore(SingleGameRuleExtraData.EnemyTeamID) <= 0;

        if (i_TeamID == SingleGameRuleExtraData.FriendTeamID)
            return bIsMatchWin ? EBattleResult.Victory : EBattleResult.Defeat;
        else if (i_TeamID == SingleGameRuleExtraData.EnemyTeamID)
            return bIsMatchWin ? EBattleResult.Defeat : EBattleResult.Victory;

        // Team ids other than the friend and enemy ids raise an exception.
        throw new System.ArgumentException("GetBattleResult i_TeamID invalid: " + i_TeamID);
    }

    public override bool IsTargetPawn(APawn i_Pawn, bool isScoreCheck = false)
    {
        // Dead pawns are excluded unless isScoreCheck is true; ScoreKill passes true so that a
        // pawn being scored for its kill still counts.
        if (i_Pawn.AliveState != EAliveState.Alive && !isScoreCheck) {
            return false;
        }
		return SingleGameRuleExtraData.CheckDemolitionTargetFieldObject(i_Pawn);
    }

	
	
	#region Inherited from AGameInfoInGame

    protected override void StartMatch()
    {
        base.StartMatch();
        // Kept in a field so EndMatch can stop this exact coroutine.
        waveCoroutine = IEWaves ();
        StartCoroutine (waveCoroutine);
    }

    protected override void EndMatch()
    {
        if (waveCoroutine != null) {
            StopCoroutine (waveCoroutine);
        }
        base.EndMatch();
    }

	IEnumerator IEWaves ()
	{
        // On clients the coroutine ends at once; only the server spawns bots and tracks wave
        // clearing.
        if (!CMonoSingleton<CNetworkManager>.Instance.IsServer) {
            yield break;
        }
		
		for (int i = 0; i < gameRule.Waves.Length; i++) 
        {            
            var w = gameRule.Waves[i];
			if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
			{
                // ---------------------------------------------------------
                // start waves
                int enemyTeamId = -1;
				// Filled with the ids of the bots that spawned, then appended to waveHistory,
				// where the clear loop reads it as the last entry.
				CGameInfoOnline_Wave.WaveHistoryData waveHistory = new CGameInfoOnline_Wave.WaveHistoryData();
				waveHistory.enemyIds = new List<SUserId>();

				// spawn enemy bots
				float randomDuartion = 0.1f;
				// Each bot that spawns gets an increasing index and a randomDuartion growing by
				// 0.1 (0.1, 0.2, 0.3). A spawn that returns null advances neither.
				int index = 0;
				foreach (var enemy in w.Enemys)
				{
					// Bots are created on team id -1.
					CPlayerPawn pc = CreateEnemyBot(enemy, enemyTeamId, randomDuartion, index);
					if (pc != null) {
                        CGameInfoBase.Current.RegisterWavePawn(pc);
                        waveHistory.enemyIds.Add (pc.PRI.PRD.UserId);
						randomDuartion += 0.1f;
						index++;
					}
				}
					
				CGameConfig.CGameSettings gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
				// The wave number passed is one-based; without game settings the story id is 0.
				CAdxManager.Instance.CheckSoundChangeWave(gameSettings == null ? 0 : gameSettings.storyId, i + 1);
				this.waveHistory.Add (waveHistory);
				
			}
            else
            {
                // ----------------------------------------------------
                // wait
                yield return new WaitForSeconds(5.0f);
			}
			
            // ----------------------------------------------------------
            // wait until all enemies are cleared
            yield return new WaitForSeconds(1.0f);
			// After a 1 s pause the scene is polled every 0.5 s until no living player pawn
			// belongs to the latest wave. A wave with no spawned bots clears on the first poll.
			bool wave_cleared = false;
			while (!wave_cleared) {
				int remaining = 0;
				foreach (var obj in SceneObjects)
				{
					CPlayerPawn pc = obj as CPlayerPawn;
					if (pc != null && pc.AliveState == EAliveState.Alive) {
						if (this.waveHistory[this.waveHistory.Count - 1].enemyIds.Contains(pc.PRI.PRD.UserId)) {
							remaining++;
						}
					}
				}
				if (remaining > 0) {
					yield return new WaitForSeconds(0.5f);
				} else {
					wave_cleared = true;
				}
			}

			// With endlessLastWave, stepping i back makes the loop increment land on the last wave
			// again. With 4 waves, i goes 3 → 2 → 3, so the wave repeats until EndMatch stops the
			// coroutine.
			if (i == gameRule.Waves.Length - 1 && gameRule.endlessLastWave) {
				i--;
				yield return new WaitForSeconds (0.5f);
			}
		}
	}

    protected override void Awake()
    {
        base.Awake();
        
        // The rule id comes from the current game settings, which must already be set when this
        // component wakes.
        int gamerule_id = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.gameRuleId;

        gameRule = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(gamerule_id) as CGameRuleDef;
		// A null rule becomes a blank CGameRuleDef, and an empty wave list is swapped for
		// defaultWaves, before any wave runs.
		if (gameRule == null || gameRule.Waves == null || gameRule.Waves.Length == 0) {
			Debug.LogWarning ("! SET DEFAULT WAVES !");
			if (gameRule == null) {
				gameRule = new CGameRuleDef();
			}
			gameRule.Waves = defaultWaves;
		}
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
	{
        base.Update();
    }
	
    protected override void LateUpdate()
	{
        base.LateUpdate();
    }

    // --------------------------------------------------------------

	public override bool CanRespawn(APawn i_Pawn)
	{
		// Base rules come first. Pawns on team id 1 never respawn, and friendly human players do
		// not either, while friendly bots may.
		if (!base.CanRespawn(i_Pawn)) {
			return false;
		}
		if (i_Pawn.TeamId == 1) {
			return false;
		}
		CPlayerPawn pawn = i_Pawn as CPlayerPawn;
        if (!pawn.IsNull () && CheckPlayerFriendPawn (pawn)) {
			if (!pawn.PRI.PRD.IsBot) {
				return false;
			}
		}
		return true;
	}

	public override bool CanDowned(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
	{
		if (!base.CanDowned (i_Downed, ref i_Info)) {
			return false;
		}
		CPlayerPawn downedPawn = i_Downed as CPlayerPawn;
        if (!downedPawn.IsNull ()) {
			// Non-friendly player pawns cannot be downed; non-player objects keep the base result.
			if (!CheckPlayerFriendPawn (downedPawn)) {
				return false;
			}
		}
		return true;
	}

	protected override void ScoreDown(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
    {
        // Nothing is recorded outside a running match.
        if (!this.IsMatchInProgress)
            return;
        
        APawn instigatorPawn = i_Info.instigatorPawn;
        APawn downedPawn = i_Downed as APawn;
		EKilledObjectType objType;
		bool isHarmful;
		int point;
		// CheckDownScore sets the points and the harmful flag; a harmful down records nothing.
		CheckDownScore (i_Downed, ref i_Info, out objType, out isHarmful, out point);
		if (isHarmful) {
			return;
		}

		// The instigator gets a down and the points, and the downed pawn gets a downed count;
		// either may be absent.
		CPawnReplicationInfo instigatorPRI = (instigatorPawn.IsNull() ? null : instigatorPawn.PRI);
		if (!instigatorPRI.IsNull()) {
			instigatorPRI.SetDownCount (ENetTargets.All, instigatorPRI.PRD.DownCount + 1);
			instigatorPRI.SetScore(ENetTargets.All, instigatorPRI.PRD.Score + point);
		}
		CPawnReplicationInfo downedPRI = (downedPawn.IsNull () ? null : downedPawn.PRI);
		if (!downedPRI.IsNull()) {
			downedPRI.SetDownedCount (ENetTargets.All, downedPRI.PRD.DownedCount + 1);
		}
	}
	
	/// <summary>
	/// Keeps the remaining-target score between 0 and MaxScore: an input of -1 returns 0, and an
	/// input above MaxScore returns MaxScore.
	/// </summary>
	int ClampKillCount(int i_Count)
	{
		if (i_Count < 0) {
			return 0;
		}
		if (i_Count > GRI.GRD.GameRuleData.MaxScore) {
			return GRI.GRD.GameRuleData.MaxScore;
		}
		return i_Count;
	}

    protected override void ScoreKill(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
    {
        // Kills outside a running match are ignored.
        if (!this.IsMatchInProgress)
            return;
        
        APawn instigatorPawn = i_Info.instigatorPawn;
        APawn killedPawn = i_Killed as APawn;
		EKilledObjectType objType;
		bool isHarmful;
		int point;
		// A kill that CheckKillScore marks as harmful skips all stats and the target countdown
		// below.
		CheckKillScore (i_Killed, ref i_Info, out objType, out isHarmful, out point);
		if (isHarmful) {
			return;
		}

		CPawnReplicationInfo instigatorPRI = (instigatorPawn == null ? null : instigatorPawn.PRI);
		if (instigatorPRI != null) {
			if (objType == EKilledObjectType.HumanPlayer || objType == EKilledObjectType.BotPlayer) {
				instigatorPRI.SetPlayerKillCount (ENetTargets.All, instigatorPRI.PRD.PlayerKillCount + 1);

				// The streak is bumped, and the best streak keeps the larger value: streak 4 with
				// best 4 becomes 5 and 5, while streak 1 with best 4 becomes 2 and 4.
				int killCountContinuous = instigatorPRI.PRD.PlayerKillCountContinuous + 1;
				int killCountContinuousMax = System.Math.Max(killCountContinuous, instigatorPRI.PRD.PlayerKillCountContinuousMax);
				instigatorPRI.SetPlayerKillCountContinuous(ENetTargets.All, killCountContinuous, killCountContinuousMax);

				IWeaponDef weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(i_Info.weaponId);
				// Unknown weapon ids fall into EWeaponType.Unknown, and the headshot and
				// per-weapon counters both use this bucket.
				var weaponType = weaponDef.IsNull() ? EWeaponType.Unknown : weaponDef.WeaponType;
				if (i_Info.eDamageAttrs.HasFlag(EDamageAttr.Humanoid_Head)) {
					instigatorPRI.SetPlayerKillCountHeadShot(ENetTargets.All, instigatorPRI.PRD.PlayerKillCountHeadShot + 1);

					instigatorPRI.SetPlayerKillCountHeadShotWeaponType(ENetTargets.All, weaponType, instigatorPRI.PRD.GetPlayerKillCountHeadShotWeaponType(weaponType) + 1);
				}
				instigatorPRI.SetPlayerKillCountWeaponType(ENetTargets.All, weaponType, instigatorPRI.PRD.GetPlayerKillCountWeaponType(weaponType) + 1);

				// Mine or cloaking damage also counts as a class-skill kill.
				if (i_Info.eDamageAttrs.HasFlag(EDamageAttr.Flag_Mine) || i_Info.eDamageAttrs.HasFlag(EDamageAttr.Flag_InCloaking)) {
					instigatorPRI.SetClassSkillKillCount(ENetTargets.All, instigatorPRI.PRD.ClassSkillKillCount + 1);
				}
			} else if (objType == EKilledObjectType.FieldObject) {
				instigatorPRI.SetFieldObjectKillCount (ENetTargets.All, instigatorPRI.PRD.FieldObjectKillCount + 1);

				// Per-object-type tally, using Unknown when the killed pawn is not a CFieldObject.
				CFieldObject fobj = (killedPawn as CFieldObject);
				var fobjType = fobj.IsNull() ? EFieldObjectType.Unknown : fobj.ObjectType;
				instigatorPRI.SetFieldObjectKillCountFObjType(ENetTargets.All, fobjType, instigatorPRI.PRD.GetFieldObjectKillCountFObjType(fobjType) + 1);
			}
			instigatorPRI.SetScore(ENetTargets.All, instigatorPRI.PRD.Score + point);
		}
		CPawnReplicationInfo killedPRI = (killedPawn == null ? null : killedPawn.PRI);
		if (killedPRI != null) {
			killedPRI.SetDeathCount (ENetTargets.All, killedPRI.PRD.DeathCount + 1);
			// The victim's streak goes back to 0 while its best streak is kept.
			killedPRI.SetPlayerKillCountContinuous (ENetTargets.All, 0, killedPRI.PRD.PlayerKillCountContinuousMax);

			CPlayerPawn killedPlayerPawn = killedPawn as CPlayerPawn;
			// Non-friendly player pawns are destroyed five seconds after death.
			if (!killedPlayerPawn.IsNull () && !CheckPlayerFriendPawn (killedPlayerPawn)) {
				this.DelayAction(5.0f, () => {
						DestroyResource (killedPlayerPawn.gameObject);
					});
			}
		}
		// Only kills of non-friendly targets count down; a dead pawn still passes IsTargetPawn
		// because isScoreCheck is true.
		if (!CheckPlayerFriend (killedPawn) && IsTargetPawn (killedPawn, true)) {
			// One less target remains. At 0 the clamp holds the value at 0, so a later target kill
			// leaves the score unchanged and sends no update.
			int killCountRemain = ClampKillCount(GRI.GRD.GetScore(SingleGameRuleExtraData.EnemyTeamID) - 1);
			if (killCountRemain != GRI.GRD.GetScore(SingleGameRuleExtraData.EnemyTeamID)) {
				GRI.SetScore(ENetTargets.All, SingleGameRuleExtraData.EnemyTeamID, killCountRemain);
			}
			// Runs after every target kill, even when the score did not change, so a zero score
			// always ends the match.
			CheckDemolitionMatchEnd ();
		}
	}
	
	protected void CheckDemolitionMatchEnd()
	{
		// Only the server decides when the match ends.
		if (!CMonoSingleton<CNetworkManager>.Instance.IsServer) {
			return;
		}
		if (GRI.GRD.GetScore(SingleGameRuleExtraData.EnemyTeamID) <= 0) {
			// Sets the local end flag, then sends RPC_SetMatchEnd to the other peers as a buffered
			// call, with false and the remaining time.
			m_bMatchEnd = true;
			if (NetworkView != null) {
				NetworkView.RPC("RPC_SetMatchEnd", ENetTargets.OthersBuffered, false, GRI.GRD.TimeRemain);
			}
			return;
		}
	}
	
	#endregion
}
