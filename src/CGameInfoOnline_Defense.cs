/*
 * Runs a defense round: on the server, enemy bots are spawned wave by wave from a game rule
 * definition, and each wave starts only after every bot of the previous one is dead. Awake
 * resolves the rule, falling back to the default waves, StartMatch launches the wave coroutine and
 * EndMatch stops it. The friendly team wins once the timer reaches zero while a human still
 * survives. Friendly humans cannot respawn, and pawns on team id 1 cannot either. Downs and kills
 * add to replicated per-pawn statistics, and killed non-friendly players are removed five seconds
 * later.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Linq;

public class CGameInfoOnline_Defense : AGameInfoOnline_SingleGame
{
	/// <summary>
	/// Loaded in Awake; its Waves array drives IEWaves, and its endlessLastWave flag decides
	/// whether the final wave repeats.
	/// </summary>
	public CGameRuleDef gameRule;

	private IEnumerator waveCoroutine;

	/// <summary>
	/// Used only when the database rule is missing or has no waves; it is assigned in place of the
	/// rule's Waves.
	/// </summary>
	public CGameRuleDef.WaveDef[] defaultWaves;

	public bool IsWin;

	/// <summary>
	/// One entry per spawned wave, holding the user ids of the bots that spawned in it; the clear
	/// check reads only the last entry.
	/// </summary>
	public List<CGameInfoOnline_Wave.WaveHistoryData> waveHistory = new List<CGameInfoOnline_Wave.WaveHistoryData>();

    protected override void InitHud(CUIInGameHud hud)
    {
        base.InitHud(hud);
        string szReadyGo_Content = SingleGameRuleExtraData.GetReadyGoGameModeText(GRI.GRD.GameRuleData);
        hud.SetupUI_WithSingleGameRule(CUIInGameHud.ESingleGameRule.Defense, szReadyGo_Content);
    }
    protected override void UpdateHud(CUIInGameHud hud)
    {
        base.UpdateHud(hud);

        if (hud.UIClearTargetInfo != null)
        {
            // Defense has no count target, so the clear-target panel shows the
            // survivalUntilTimeout text.
            hud.UIClearTargetInfo.SetText(GameDef.survivalUntilTimeout);
        }
    }

    public override EBattleResult GetBattleResult(int i_TeamID)
    {
        // Both teams' results come from this one flag, so exactly one of friend and enemy gets
        // Victory.
        bool bIsMatchWin = IsDefenseComplete();

        if (i_TeamID == SingleGameRuleExtraData.FriendTeamID)
            return bIsMatchWin ? EBattleResult.Victory : EBattleResult.Defeat;
        else if (i_TeamID == SingleGameRuleExtraData.EnemyTeamID)
            return bIsMatchWin ? EBattleResult.Defeat : EBattleResult.Victory;

        // Any team id other than the friend and enemy ids is rejected.
        throw new System.ArgumentException("GetBattleResult i_TeamID invalid: " + i_TeamID);
    }

	
	
	#region Inherited from AGameInfoInGame

    protected override void Awake()
    {
        base.Awake();
        // The rule id comes from the current game settings, so those settings must be set before
        // this component wakes.
        int gamerule_id = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.gameRuleId;
		gameRule = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(gamerule_id) as CGameRuleDef;
		// A null rule is replaced by a blank one, and an empty wave list by defaultWaves, before
		// any wave runs.
		if (gameRule == null || gameRule.Waves == null || gameRule.Waves.Length == 0) {
			Debug.LogWarning ("! SET DEFAULT WAVES !");
			if (gameRule == null) {
				gameRule = new CGameRuleDef();
			}
			gameRule.Waves = defaultWaves;
		}
    }

    protected override void StartMatch()
    {
        base.StartMatch();
        // The enumerator is kept in a field so EndMatch can stop this same instance.
        waveCoroutine = IEWaves ();
        StartCoroutine (waveCoroutine);
    }

    protected override void EndMatch()
    {
        // Guards against EndMatch running when no match was started.
        if (waveCoroutine != null) {
            StopCoroutine (waveCoroutine);
        }
        base.EndMatch();
    }

	IEnumerator IEWaves ()
	{
        // Only the server spawns and tracks waves; on clients the coroutine ends at once.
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
				// Record for this wave; it is appended to the history only after all its bots are
				// spawned, and the wait loop below reads it as the last entry.
				CGameInfoOnline_Wave.WaveHistoryData waveHistory = new CGameInfoOnline_Wave.WaveHistoryData();
				waveHistory.enemyIds = new List<SUserId>();

				// spawn enemy bots
				float randomDuartion = 0.1f;
				// Each bot that spawns gets the next index and a randomDuartion 0.1 larger than
				// the previous one: 0.1, then 0.2, then 0.3. A null spawn advances neither, so the
				// next bot reuses its values.
				int index = 0;
				foreach (var enemy in w.Enemys)
				{
					// Bots are created on team id -1 from each enemy entry of the wave.
					CPlayerPawn pc = CreateEnemyBot(enemy, enemyTeamId, randomDuartion, index);
					if (pc != null) {
                        CGameInfoBase.Current.RegisterWavePawn(pc);
                        waveHistory.enemyIds.Add (pc.PRI.PRD.UserId);
						randomDuartion += 0.1f;
						index++;
					}
				}

				CGameConfig.CGameSettings gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
				// The wave number passed is one-based, so the first wave is 1; a null settings
				// object falls back to story id 0.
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
			// After a 1 s pause the scene is polled every 0.5 s, and the wave counts as cleared
			// when no living player pawn has a user id in this wave's list. A wave whose spawns
			// all failed has an empty list and clears on the first check.
			bool wave_cleared = false;
            while (!wave_cleared) {
				int remaining = 0;
                foreach (var obj in SceneObjects) {
                    CPlayerPawn pc = obj as CPlayerPawn;
				    if (pc != null && pc.AliveState == EAliveState.Alive) {
						// Membership is checked against the last history entry, which is the wave
						// just spawned.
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

			// With endlessLastWave the index steps back, so the loop's increment lands on the
			// final wave again. With 3 waves, i goes 2 → 1 → 2, and the last wave repeats until
			// EndMatch stops the coroutine.
			if (i == gameRule.Waves.Length - 1 && gameRule.endlessLastWave) {
				i--;
				yield return new WaitForSeconds (0.5f);
			}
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
        // The base rule is checked first and can veto every case below.
        if (!base.CanRespawn(i_Pawn)) {
            return false;
        }
        // Pawns on team id 1 never respawn in this mode.
        if (i_Pawn.TeamId == 1) {
            return false;
        }
        CPlayerPawn pawn = i_Pawn as CPlayerPawn;
        // A friendly player pawn respawns only if it is a bot; non-player or non-friendly pawns
        // fall through to true.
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
			// Only friendly player pawns can be downed here; other player pawns get false, and
			// non-player objects keep the base result.
			if (!CheckPlayerFriendPawn (downedPawn)) {
				return false;
			}
		}
		return true;
	}
	
    protected override void ScoreDown(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
    {
        // Nothing is recorded outside a running match, so downs after EndMatch change no stats.
        if (!this.IsMatchInProgress) {
            return;
        }
        APawn instigatorPawn = i_Info.instigatorPawn;
        APawn downedPawn = i_Downed as APawn;
		EKilledObjectType objType;
		bool isHarmful;
		int point;
		// CheckDownScore classifies the event and supplies the points; a harmful down adds no
		// stats at all.
		CheckDownScore (i_Downed, ref i_Info, out objType, out isHarmful, out point);
		if (isHarmful) {
			return;
		}

		// Either side may be missing. The instigator gets a down and the points, and the downed
		// pawn gets a downed count, each independently.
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

    protected override void ScoreKill(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
    {
        if (!this.IsMatchInProgress) {
            return;
        }
        APawn instigatorPawn = i_Info.instigatorPawn;
        APawn killedPawn = i_Killed as APawn;
		EKilledObjectType objType;
		bool isHarmful;
		int point;
		// Same gate as ScoreDown, with CheckKillScore supplying the kill's type, harmful flag and
		// points.
		CheckKillScore (i_Killed, ref i_Info, out objType, out isHarmful, out point);
		if (isHarmful) {
			return;
		}

		CPawnReplicationInfo instigatorPRI = (instigatorPawn == null ? null : instigatorPawn.PRI);
		if (instigatorPRI != null) {
			if (objType == EKilledObjectType.HumanPlayer || objType == EKilledObjectType.BotPlayer) {
				instigatorPRI.SetPlayerKillCount (ENetTargets.All, instigatorPRI.PRD.PlayerKillCount + 1);

				// The streak rises by one and the best streak keeps the larger value: a streak of
				// 2 with best 5 becomes 3 and 5, while a streak of 5 with best 5 becomes 6 and 6.
				int killCountContinuous = instigatorPRI.PRD.PlayerKillCountContinuous + 1;
				int killCountContinuousMax = System.Math.Max(killCountContinuous, instigatorPRI.PRD.PlayerKillCountContinuousMax);
				instigatorPRI.SetPlayerKillCountContinuous(ENetTargets.All, killCountContinuous, killCountContinuousMax);

				IWeaponDef weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(i_Info.weaponId);
				// A weapon id with no definition is counted under EWeaponType.Unknown for both the
				// headshot and the per-weapon tallies.
				var weaponType = weaponDef.IsNull() ? EWeaponType.Unknown : weaponDef.WeaponType;
				if (i_Info.eDamageAttrs.HasFlag(EDamageAttr.Humanoid_Head)) {
					instigatorPRI.SetPlayerKillCountHeadShot(ENetTargets.All, instigatorPRI.PRD.PlayerKillCountHeadShot + 1);

					instigatorPRI.SetPlayerKillCountHeadShotWeaponType(ENetTargets.All, weaponType, instigatorPRI.PRD.GetPlayerKillCountHeadShotWeaponType(weaponType) + 1);
				}
				instigatorPRI.SetPlayerKillCountWeaponType(ENetTargets.All, weaponType, instigatorPRI.PRD.GetPlayerKillCountWeaponType(weaponType) + 1);

				// Kills flagged with mine or cloaking damage also count as class-skill kills.
				if (i_Info.eDamageAttrs.HasFlag(EDamageAttr.Flag_Mine) || i_Info.eDamageAttrs.HasFlag(EDamageAttr.Flag_InCloaking)) {
					instigatorPRI.SetClassSkillKillCount(ENetTargets.All, instigatorPRI.PRD.ClassSkillKillCount + 1);
				}
			} else if (objType == EKilledObjectType.FieldObject) {
				instigatorPRI.SetFieldObjectKillCount (ENetTargets.All, instigatorPRI.PRD.FieldObjectKillCount + 1);

				// Field-object kills are also tallied per object type, using Unknown when the
				// killed pawn is not a CFieldObject.
				CFieldObject fobj = (killedPawn as CFieldObject);
				var fobjType = fobj.IsNull() ? EFieldObjectType.Unknown : fobj.ObjectType;
				instigatorPRI.SetFieldObjectKillCountFObjType(ENetTargets.All, fobjType, instigatorPRI.PRD.GetFieldObjectKillCountFObjType(fobjType) + 1);
			}
			instigatorPRI.SetScore(ENetTargets.All, instigatorPRI.PRD.Score + point);
		}
		CPawnReplicationInfo killedPRI = (killedPawn == null ? null : killedPawn.PRI);
		if (killedPRI != null) {
			killedPRI.SetDeathCount (ENetTargets.All, killedPRI.PRD.DeathCount + 1);
			// Death resets the victim's streak to 0 but keeps its best streak.
			killedPRI.SetPlayerKillCountContinuous (ENetTargets.All, 0, killedPRI.PRD.PlayerKillCountContinuousMax);

			CPlayerPawn killedPlayerPawn = killedPawn as CPlayerPawn;
			// Killed non-friendly player pawns are destroyed five seconds later; friendly ones are
			// kept.
			if (!killedPlayerPawn.IsNull () && !CheckPlayerFriendPawn (killedPlayerPawn)) {
				this.DelayAction (5.0f, () => {
					DestroyResource (killedPlayerPawn.gameObject);
				});
			}
		}
    }

    private bool IsDefenseComplete()
    {
		// The defense is complete only when the timer has run out and CheckSurviveHuman still
		// reports a surviving human; both conditions are required.
		if (GRI.GRD.TimeRemain > 0) {
			return false;
		}

		if (!CheckSurviveHuman ()) {
			return false;
		}

        return true;
    }

	#endregion
}
