/// CGameInfoOnline_Annihilation
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs an annihilation mode. On the server, a coroutine spawns enemy bots wave by wave and waits
/// until every bot from the latest wave is dead before starting the next wave. Each kill of a pawn
/// that CheckPlayerFriendPawn rejects lowers the killed team's score by one. The match ends, and
/// the friend team wins, once the enemy team's score reaches zero.
/// </summary>
public class CGameInfoOnline_Annihilation : AGameInfoOnline_SingleGame
{
    /// <summary>
    /// Loaded in Awake from the game settings' gameRuleId. IEWaves reads its Waves and
    /// endlessLastWave.
    /// </summary>
    public CGameRuleDef gameRule;
    /// <summary>
    /// Fallback waves that Awake uses when the loaded rule is missing or has no waves.
    /// </summary>
    public CGameRuleDef.WaveDef[] defaultWaves;
    /// <summary>
    /// Holds the enumerator started in StartMatch so that EndMatch can stop that same coroutine. It
    /// stays null until StartMatch runs.
    /// </summary>
    private IEnumerator waveCoroutine;
    public bool IsWin;

    /// <summary>
    /// The server appends one entry per spawned wave. The clear check reads only the last entry, so
    /// only the newest wave's bots keep a wave from being cleared.
    /// </summary>
    public List<WaveHistoryData> waveHistory = new List<WaveHistoryData>();

    #region - - - - - - Private Methods - - - - - -

    /// <summary>
    /// Sets the ready-go text for this mode and starts the clear counter at 0 out of MaxScore.
    /// </summary>
    protected override void InitHud(CUIInGameHud hud)
    {
        base.InitHud(hud);

        var str = SingleGameRuleExtraData.GetReadyGoGameModeText(GRI.GRD.GameRuleData);

        hud.SetupUI_WithSingleGameRule(CUIInGameHud.ESingleGameRule.Annihilation, str);

        // Clear Count
        int clearCount = GRI.GRD.GameRuleData.MaxScore;

        hud.UIClearTargetInfo.SetCount(0, clearCount);
    }

    protected override void UpdateHud(CUIInGameHud hud)
    {
        base.UpdateHud(hud);

        int clearCount = GRI.GRD.GameRuleData.MaxScore;

        // Kills made so far equal MaxScore minus the enemy team's remaining score. For example,
        // MaxScore 20 and an enemy score of 15 shows 5.
        int kkcount = clearCount - GRI.GRD.GetScore(SingleGameRuleExtraData.EnemyTeamID);

        if (hud.UIClearTargetInfo != null)
        {
            hud.UIClearTargetInfo.SetCurrentCount(kkcount);
        }
    }

    #endregion

    /// <summary>
    /// The result depends only on whether the enemy team's score has reached zero or below. The
    /// friend team gets the opposite result of the enemy team, and any other team id throws.
    /// </summary>
    public override EBattleResult GetBattleResult(int i_TeamID)
    {
        var annihilationCompleted = GRI.GRD.GetScore(SingleGameRuleExtraData.EnemyTeamID) <= 0;
        if (i_TeamID == SingleGameRuleExtraData.FriendTeamID)
        {
            return annihilationCompleted ? EBattleResult.Win : EBattleResult.Lose;
        }
        else if (i_TeamID == SingleGameRuleExtraData.EnemyTeamID)
        {
            return annihilationCompleted ? EBattleResult.Lose : EBattleResult.Win;
        }
        else
        {
            throw new ArgumentException($"GetBattleResult i_TeamID invalid: {i_TeamID}");
        }
    }

    #region - - - - - - Public Methods - - - - - -

    /// <summary>
    /// A pawn is a target when it is a CPlayerPawn on a different team from the local player's
    /// pawn. The pawn must also be alive, unless isScoreCheck is true, which lets dead pawns count.
    /// With no local pawn, nothing is a target.
    /// </summary>
    public override bool IsTargetPawn(APawn i_Pawn, bool isScoreCheck = false)
    {
        if(i_Pawn.AliveState != EAliveState.Alive && !isScoreCheck)
        {
            return false;
        }

        var pPawn = i_Pawn as CPlayerPawn;
        if (pPawn == null)
        {
            return false;
        }

        if (CPlayerController.instance.PlayerPawn == null)
        {
            return false;
        }

        if (pPawn.TeamId == CPlayerController.instance.PlayerPawn.TeamId)
        {
            return false;
        }
        return true;
    }

    protected override void StartMatch()
    {
        base.StartMatch();

        // A fresh IEWaves enumerator is made for each match and kept so it can be stopped.
        waveCoroutine = IEWaves();
        StartCoroutine(waveCoroutine);
    }

    protected override void EndMatch()
    {
        // The coroutine is stopped before the base end logic runs, so no further waves spawn after
        // the match ends.
        if (waveCoroutine != null) StopCoroutine(waveCoroutine);

        base.EndMatch();
    }
    
    #endregion

    private IEnumerator IEWaves()
    {
        // Clients leave the coroutine at once, so spawning and clear checks run only on the
        // server.
        if (!CNetworkManager.Instance.IsServer)
            yield break;

        // When endlessLastWave is set, the i-- at the bottom cancels the ++i. The last wave then
        // repeats until the coroutine is stopped.
        for (int i = 0 ; i < gameRule.Waves.Length ; ++i)
        {
            var wave = gameRule.Waves[i];

            // Spawn Enemy
            if (CNetworkManager.Instance.IsServer)
            {
                // The same spawn_id is passed for every enemy in the wave.
                var spawn_id = -1;

                var wave_history_data = new WaveHistoryData();
                wave_history_data.enemyIds = new List<SUserId>();
                // Only bots that were actually created advance delay and index. For three enemies
                // where the second fails, the calls get delays 0.1, 0.2 and 0.2 and indexes 0, 1
                // and 1.
                var delay = 0.1f;
                int index = 0;

                foreach (var enemy in wave.Enemys)
                {
                    var pawn = CreateEnemyBot(enemy, spawn_id, delay, index);
                    if(pawn != null)
                    {
                        CGameInfoBase.Current.RegisterWavePawn(pawn);
                        wave_history_data.enemyIds.Add(pawn.PRI.PRD.UserId); // 히스토리에 적 ID 등록
                        delay += 0.1f;
                        index++;
                    }
                    // Yields once per enemy, so a wave spawns at most one bot per frame.
                    yield return null;
                }

                var gameSetting = CSystemManager.Instance.GameConfig.m_GameSettings;
                // A storyId of 0 is used when there are no game settings. The wave number passed
                // is 1-based and stays the same while the last wave repeats.
                var storyId = gameSetting == null ? 0 : gameSetting.storyId;

                CMonoSingleton<CAdxManager>.Instance.CheckSoundChangeWave(storyId, i + 1);

                // The history entry is added only after every enemy of the wave has been
                // attempted, so the clear check below sees the full list.
                waveHistory.Add(wave_history_data);
            }
            else // Client는 5초 대기
            {
                yield return new UnityEngine.WaitForSeconds(5f);
            }

            // Delay
            yield return new UnityEngine.WaitForSeconds(1f);

            // Check Andihilation
            bool wave_cleared = false;
            // Polls every 0.5 seconds until no living pawn from the latest wave remains. If a wave
            // created no bots, its id list is empty and the wave counts as cleared on the first
            // check.
            while (!wave_cleared)
            {
                int remaining = 0;
                // Every poll rescans all scene objects and matches pawns against the latest wave
                // by user id.
                foreach (var obj in SceneObjects)
                {
                    var cPawn = obj as CPlayerPawn;
                    if (cPawn != null && cPawn.AliveState == EAliveState.Alive)
                    {
                        // 적인지 확인
                        if (waveHistory[waveHistory.Count - 1].enemyIds.Contains(cPawn.PRI.PRD.UserId))
                        {
                            remaining++;
                        }
                    }
                }

                if (remaining > 0)
                {
                    yield return new UnityEngine.WaitForSeconds(0.5f);
                }
                else
                {
                    wave_cleared = true;
                }
            }

            // On the last wave, i-- combined with the loop's ++i keeps i at the final index, so
            // that wave spawns again after an extra 0.5 seconds.
            if(i == gameRule.Waves.Length -1 && gameRule.endlessLastWave)
            {
                i--;
                yield return new UnityEngine.WaitForSeconds(0.5f);
            }
        }
    }
    protected override void Awake()
    {
        base.Awake();

        // Parse Game Rule
        var gameRuleId = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.gameRuleId;
        // The as cast gives null for a def of another type, which then triggers the default waves.
        gameRule = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(gameRuleId) as CGameRuleDef;

        // set default
        if (gameRule == null || gameRule.Waves == null || gameRule.Waves.Length == 0)
        {
            UnityEngine.Debug.LogWarning("! SET DEFAULT WAVES !");
            gameRule = new CGameRuleDef { Waves = defaultWaves };
        }
        UnityEngine.Debug.Log($" ^^^ Number of waves: {gameRule.Waves.Length}");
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

    /// <summary>
    /// Keeps a score within 0 to MaxScore. For example, 0 - 1 = -1 becomes 0.
    /// </summary>
    private int ClampKillCount(int i_Count)
    {
        if (i_Count < 0)
            return 0;

        if (i_Count > GRI.GRD.GameRuleData.MaxScore)
            return GRI.GRD.GameRuleData.MaxScore;

        return i_Count;
    }

    #region - - - - - - Score Processes - - - - - - 

    public override bool CanRespawn(APawn i_Pawn)
    {
        if (!base.CanRespawn(i_Pawn))
            return false;

        // Pawns on team 1 never respawn.
        if (i_Pawn.TeamId == 1)
            return false;

        CPlayerPawn pPawn = i_Pawn as CPlayerPawn;
        // Human pawns that pass CheckPlayerFriendPawn cannot respawn, but bots can. Objects that
        // are not a CPlayerPawn fall through to true.
        if (!pPawn.IsNull() && CheckPlayerFriendPawn(pPawn))
        {
            // Prevent Respawn if Human
            if (!pPawn.PRI.PRD.IsBot)
            {
                return false;
            }
        }

        return true;
    }

    public override bool CanDowned(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
    {
        if (!base.CanDowned(i_Downed, ref i_Info))
            return false;

        var pPawn = i_Downed as CPlayerPawn;
        // A player pawn that fails CheckPlayerFriendPawn cannot be downed. Any other object
        // follows only the base rule.
        if (!pPawn.IsNull())
        {
            if (!CheckPlayerFriendPawn(pPawn))
                return false;
        }

        return true;
    }
    #endregion - - - - - - - - - - - - - - - -

    protected override void ScoreDown(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
    {
        if (!IsMatchInProgress)
            return;

        APawn instigatorPawn = i_Info.instigatorPawn;
        APawn downedPawn = i_Downed as APawn;

        // CheckDownScore supplies the score to award and whether this call is only a score check.
        CheckDownScore(i_Downed, ref i_Info,
            out var killedObjType, out var isScoreCheck, out var score);

        // On a score check, no counts or scores change.
        if (isScoreCheck)
            return;

        // Down Player Info
        var down_player_pri = instigatorPawn.IsNull() ? null : instigatorPawn.PRI;
        // The instigator gains one down and the awarded score. The downed pawn gains one downed
        // count below.
        if (!down_player_pri.IsNull())
        {
            down_player_pri.SetDownCount(ENetTargets.All, down_player_pri.PRD.DownCount + 1);
            down_player_pri.SetScore(ENetTargets.All, down_player_pri.PRD.Score + score);
        }

        // Downed Player Info
        var downed_player_pri = downedPawn.IsNull() ? null : downedPawn.PRI;
        if (!downed_player_pri.IsNull())
        {
            downed_player_pri.SetDownedCount(ENetTargets.All, downed_player_pri.PRD.DownedCount + 1);
        }
    }

    protected override void ScoreKill(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
    {
        if (!IsMatchInProgress)
            return;

        APawn instigatorPawn = i_Info.instigatorPawn;
        ITeamObject killedTeamObj = i_Killed as ITeamObject;
        // An object without a team gets -1, which is the team id whose score the annihilation step
        // reads.
        int killedTeamId = killedTeamObj.IsNull() ? -1 : killedTeamObj.TeamId;
        APawn killedPawn = i_Killed as APawn;

        CheckKillScore(i_Killed, ref i_Info,
            out var killedObjType, out var isScoreCheck, out var score);

        if (isScoreCheck)
            return;

        // Kill Player Info
        var kill_player_pri = instigatorPawn != null ? instigatorPawn.PRI : null;
        if (kill_player_pri != null)
        {
            if (killedObjType == AGameInfoInGame.EKilledObjectType.HumanPlayer || killedObjType == AGameInfoInGame.EKilledObjectType.BotPlayer)
            {
                // Kill Player
                kill_player_pri.SetPlayerKillCount(ENetTargets.All, kill_player_pri.PRD.PlayerKillCount + 1);
                // Raises the kill streak and keeps the best streak. For example, a streak of 2
                // with a best of 4 becomes 3 with a best of 4, and a streak of 4 with a best of 4
                // becomes 5 with a best of 5.
                int _PlayerKillCountContinuous = kill_player_pri.PRD.PlayerKillCountContinuous + 1;
                int _PlayerKillCountContinuousMax = Math.Max(_PlayerKillCountContinuous, kill_player_pri.PRD.PlayerKillCountContinuousMax);
                kill_player_pri.SetPlayerKillCountContinuous(ENetTargets.All, _PlayerKillCountContinuous, _PlayerKillCountContinuousMax);

                IWeaponDef wp_def = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(i_Info.weaponId);
                // If no weapon def is found, the headshot and weapon counts go to
                // EWeaponType.Unknown.
                EWeaponType wp_type = wp_def.IsNull() ? EWeaponType.Unknown : wp_def.WeaponType;
                if (CEnumExtension.HasFlag(i_Info.eDamageAttrs, EDamageAttr.Humanoid_Head))
                {
                    // HeadShot
                    kill_player_pri.SetPlayerKillCountHeadShot(ENetTargets.All, kill_player_pri.PRD.PlayerKillCountHeadShot + 1);
                    kill_player_pri.SetPlayerKillCountHeadShotWeaponType(ENetTargets.All, wp_type, kill_player_pri.PRD.GetPlayerKillCountHeadShotWeaponType(wp_type) + 1);
                }
                kill_player_pri.SetPlayerKillCountWeaponType(ENetTargets.All, wp_type, kill_player_pri.PRD.GetPlayerKillCountWeaponType(wp_type) + 1);
                // A kill with the mine or cloaking damage flag also counts as a class skill kill.
                if (CEnumExtension.HasFlag(i_Info.eDamageAttrs, EDamageAttr.Flag_Mine) ||
                    CEnumExtension.HasFlag(i_Info.eDamageAttrs, EDamageAttr.Flag_InCloaking))
                {
                    kill_player_pri.SetClassSkillKillCount(ENetTargets.All, kill_player_pri.PRD.ClassSkillKillCount + 1);
                }
            }
            else if (killedObjType == AGameInfoInGame.EKilledObjectType.FieldObject)
            {
                // Kill Hostile Object
                kill_player_pri.SetFieldObjectKillCount(ENetTargets.All, kill_player_pri.PRD.FieldObjectKillCount + 1);
                var fObjData = killedPawn as CFieldObject;
                EFieldObjectType fObjType = fObjData.IsNull() ? EFieldObjectType.Unknown : fObjData.ObjectType;
                kill_player_pri.SetFieldObjectKillCountFObjType(ENetTargets.All, fObjType, kill_player_pri.PRD.GetFieldObjectKillCountFObjType(fObjType) + 1);
            }

            // The score is added for every killed type, not only players and field objects.
            kill_player_pri.SetScore(ENetTargets.All, kill_player_pri.PRD.Score + score);
        }

        // Killed Player Info
        var killed_player_pri = killedPawn != null ? killedPawn.PRI : null;
        if (killed_player_pri != null)
        {
            killed_player_pri.SetDeathCount(ENetTargets.All, killed_player_pri.PRD.DeathCount + 1);
            // The victim's current streak resets to 0 while its best streak is kept.
            killed_player_pri.SetPlayerKillCountContinuous(ENetTargets.All, 0, killed_player_pri.PRD.PlayerKillCountContinuousMax);
        }

        // Annihilation
        if (killed_player_pri != null)
        {
            var killedPlayerPawn = killedPawn as CPlayerPawn;
            if (!killedPlayerPawn.IsNull() && !CheckPlayerFriendPawn(killedPlayerPawn))
            {
                // Removes one from the killed team's score, clamped to the valid range. For
                // example, 3 becomes 2, and at 0 the score stays 0.
                var clampedScore = ClampKillCount(GRI.GRD.GetScore(killedTeamId) - 1);
                // SetScore is sent to all targets only when the value actually changes.
                if (clampedScore != GRI.GRD.GetScore(killedTeamId))
                {
                    GRI.SetScore(ENetTargets.All, killedTeamId, clampedScore);
                }

                // 사라지기 전에 지면에 박혀있는 경우가 있음
                this.DelayAction(5.0f, () => DestroyResource(killedPlayerPawn.gameObject));

                // Runs after each non-friend player kill, because only those kills change the
                // score it checks.
                CheckAnnihilationMatchEnd();
            }
        }
    }

    protected void CheckAnnihilationMatchEnd()
    {
        // Only the server decides when the match ends.
        if (!CNetworkManager.Instance.IsServer)
            return;

        if (GRI.GRD.GetScore(SingleGameRuleExtraData.EnemyTeamID) <= 0)
        {
            // Marks the match as ended locally, then sends the end, with the remaining time, to
            // the other peers through a buffered RPC.
            m_bMatchEnd = true;

            if (NetworkView != null)
                NetworkView.RPC("RPC_SetMatchEnd", ENetTargets.OthersBuffered, false, GRI.GRD.TimeRemain);
        }
    }

    /// <summary>
    /// One entry per wave, holding the user ids of the bots that IEWaves created for that wave.
    /// </summary>
    [Serializable]
    public struct WaveHistoryData
    {
        public List<SUserId> enemyIds;
    }
}
