/*
 * Runs a wave-based single-game mode. At match start a coroutine on the server spawns each wave's
 * enemy bots and records their user ids in waveHistory. It then polls the scene until no bot from
 * the newest wave is alive, and after the last wave it sets IsWin and ends the match. waveHistory
 * and IsWin reach other clients through OnPhotonSerializeView, and the HUD counts waveHistory
 * entries against the wave total. Awake must resolve gameRule before StartMatch or InitHud read
 * its waves. The score overrides update replicated kill and down statistics and lower the enemy
 * team score once for each non-friendly player killed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class CGameInfoOnline_Wave : AGameInfoOnline_SingleGame
{
    public CGameRuleDef gameRule;
    public CGameRuleDef.WaveDef[] defaultWaves;
    /// <summary>
    /// Holds the running IEWaves instance so EndMatch can stop that same enumerator. It stays null
    /// until StartMatch runs.
    /// </summary>
    IEnumerator waveCoroutine = null;

    /// <summary>
    /// Only the server sets this, at the end of IEWaves. Clients receive it through
    /// OnPhotonSerializeView, and GetBattleResult reads it.
    /// </summary>
    public bool IsWin = false;

    /// <summary>
    /// Holds the enemy user ids spawned for one wave. There is one entry per spawned wave, and the
    /// last entry is the wave IEWaves is currently waiting on.
    /// </summary>
    [System.Serializable]
    public struct WaveHistoryData 
    {
        public List<SUserId> enemyIds;
    }
    public List<WaveHistoryData> waveHistory = new List<WaveHistoryData>();


    /// <summary>
    /// The reader must call ReceiveNext in the same order the writer calls SendNext: history first,
    /// then IsWin. Reading replaces the local list outright.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(waveHistory);
            stream.SendNext(IsWin);
        }
        else
        {
            waveHistory = (List<WaveHistoryData>)stream.ReceiveNext();
            IsWin = (bool)stream.ReceiveNext();
        }
    }

    protected override void InitHud(CUIInGameHud hud)
    {
        base.InitHud(hud);

        var gameModeText = SingleGameRuleExtraData.GetReadyGoGameModeText(GRI.GRD.GameRuleData);
        hud.SetupUI_WithSingleGameRule(CUIInGameHud.ESingleGameRule.Wave, gameModeText);

        int maxScore = GRI.GRD.GameRuleData.MaxScore;
        // The counter starts at 0 out of the wave count. gameRule is filled in Awake, so this must
        // run after Awake.
        hud.UIClearTargetInfo.SetCount(0, gameRule.Waves.Length);
    }

    protected override void UpdateHud(CUIInGameHud hud)
    {
        base.UpdateHud(hud);

        int maxScore = GRI.GRD.GameRuleData.MaxScore;
        int currentScore = maxScore - GRI.GRD.GetScore(SingleGameRuleExtraData.EnemyTeamID);

        if (hud.UIClearTargetInfo != null)
        {
            // waveHistory grows when a wave is spawned, not when it is cleared. While the first
            // wave is alive, this shows 1.
            hud.UIClearTargetInfo.SetCurrentCount(waveHistory.Count);
        }
    }

   
    /// <summary>
    /// The friend team gets Victory exactly when IsWin is true, and the enemy team gets the
    /// opposite. Any other team id throws.
    /// </summary>
    public override EBattleResult GetBattleResult(int i_TeamID)
    {
        bool isWin = IsWin;
        if (i_TeamID == SingleGameRuleExtraData.FriendTeamID)
        {
            return isWin ? EBattleResult.Victory : EBattleResult.Defeat;
        }
        else if (i_TeamID == SingleGameRuleExtraData.EnemyTeamID)
        {
            return isWin ? EBattleResult.Defeat : EBattleResult.Victory;
        }
        throw new ArgumentException("GetBattleResult i_TeamID invalid: " + i_TeamID);
    }
    /// <summary>
    /// Returns true only for an alive CPlayerPawn on a team other than the local player's pawn. It
    /// returns false whenever the local player has no pawn.
    /// </summary>
    public override bool IsTargetPawn(APawn i_Pawn, bool isScoreCheck = false)
    {
        CPlayerPawn player = i_Pawn as CPlayerPawn;
        if (CPlayerController.instance.PlayerPawn == null)
            return false;

        if (player != null && player.AliveState == EAliveState.Alive && player.TeamId != CPlayerController.instance.PlayerPawn.TeamId)
            return true;

        return false;
    }
    protected override void StartMatch()
    {
        base.StartMatch();
        // The enumerator is stored before starting it, because StopCoroutine needs this same
        // instance.
        waveCoroutine = IEWaves();
        StartCoroutine(waveCoroutine);
    }
    protected override void EndMatch()
    {
        // Guards the case where EndMatch runs before StartMatch has created the coroutine.
        if (waveCoroutine != null)
        {
            StopCoroutine(waveCoroutine);
        }
        base.EndMatch();
    }
    /// <summary>
    /// Exits at once on clients. On the server, each wave spawns its bots, waits 1 second, then
    /// rechecks every 0.5 seconds until none of that wave's bots are alive.
    /// </summary>
    IEnumerator IEWaves()
    {
        if (!CMonoSingleton<CNetworkManager>.Instance.IsServer) yield break;

        for (int i = 0; i < gameRule.Waves.Length; i++)
        {
            CGameRuleDef.WaveDef w = gameRule.Waves[i];

            
            // Generate bots
            if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
            {
                int spawnLocationIndex = -1; // Random spawn location

                var waveHistoryData = new WaveHistoryData();
                waveHistoryData.enemyIds = new List<SUserId>();

                // Only bots that were actually created advance the spawn delay and the index. For
                // three enemies where the second fails, the created bots get delay 0.1 with index
                // 0 and delay 0.2 with index 1.
                float delay = 0.1f;
                int botCountInWave = 0;
                foreach (var enemeys in w.Enemys)
                {
                    var bot = CreateEnemyBot(enemeys, spawnLocationIndex, delay, botCountInWave);
                    if(bot != null)
                    {
                        CGameInfoBase.Current.RegisterWavePawn(bot);

                        // Ids are recorded so the clear check below can tell this wave's bots
                        // apart from other players.
                        waveHistoryData.enemyIds.Add(bot.PRI.PRD.UserId);
                        delay += 0.1f;
                        botCountInWave++;
                    }

                }

                // The story id falls back to 0 when no game settings exist. The wave number is
                // passed 1-based, so the first wave sends 1.
                var stroyId  = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings != null ? CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId : 0;
                CMonoSingleton<CAdxManager>.Instance.CheckSoundChangeWave(stroyId, i + 1);
                // The entry is added after all bots are spawned, so the polling loop below reads
                // this wave as the last history entry.
                waveHistory.Add(waveHistoryData);
            }
            else
            {
                // wait for other clients
                yield return new WaitForSeconds(5); 
            }
            
            // A 1-second pause comes before the first clear check.
            yield return new WaitForSeconds(1);

            // wait until all bots are killed
            bool wave_cleared = false;
            while (!wave_cleared)
            {
                int remaining = 0;
                // Counts alive player pawns whose user id is in the newest wave's list. A wave
                // where no bot was created counts 0 and clears on the first check.
                foreach (var i_SceneObject in SceneObjects)
                {
                    CPlayerPawn player = i_SceneObject as CPlayerPawn;
                    if (player != null &&
                        player.AliveState == EAliveState.Alive &&
                        waveHistory[waveHistory.Count - 1].enemyIds.Contains(player.PRI.PRD.UserId))
                    {
                        remaining++;
                    }
                }

                if (remaining > 0)
                    yield return new WaitForSeconds(0.5f);
                else
                    wave_cleared = true;
            }
        }

        // finish game
        if(CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            // This is reached after every wave has cleared. The match is marked won and ended
            // locally, and a buffered RPC sends the match end and remaining time to the other
            // clients.
            IsWin = true;
            m_bMatchEnd = true;

            NetworkView.RPC("RPC_SetMatchEnd", ENetTargets.OthersBuffered, false, GRI.GRD.TimeRemain);
        }

    }


    protected override void Awake()
    {
        base.Awake();

        // GetGameRuleDef's result is cast with "as", so a definition that is not a CGameRuleDef
        // leaves gameRule null and goes to the fallback below.
        int gameRuleId = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.gameRuleId;
        gameRule = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(gameRuleId) as CGameRuleDef;

        // A rule with no waves falls back to the inspector-assigned defaultWaves. If no rule is
        // found at all, an empty rule is made to hold them.
        if (gameRule == null || gameRule.Waves == null || gameRule.Waves.Length == 0)
        {
            Debug.LogWarning("! SET DEFAULT WAVES !");
            if (gameRule == null)
            {
                gameRule = new CGameRuleDef();
            }
            gameRule.Waves = defaultWaves;
        }

        Debug.Log(" ^^^ Number of waves: " + gameRule.Waves.Length);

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
    /// Keeps a team score in the range 0 to MaxScore. With MaxScore 10, -1 becomes 0, 12 becomes
    /// 10, and 7 stays 7.
    /// </summary>
    private int ClampKillCount(int i_Count)
    {
        if (i_Count < 0)
        {
            return 0;
        }

        if (i_Count > GRI.GRD.GameRuleData.MaxScore)
        {
            return GRI.GRD.GameRuleData.MaxScore;
        }

        return i_Count;
    }

    /// <summary>
    /// The base rule must allow respawn first. Team 1 pawns never respawn, and a non-bot player
    /// pawn that passes CheckPlayerFriendPawn does not respawn either. Every other pawn may
    /// respawn.
    /// </summary>
    public override bool CanRespawn(APawn i_Pawn)
    {
        if (base.CanRespawn(i_Pawn) == false)
        {
            return false;
        }

        if (i_Pawn.TeamId == 1)
        {
            return false;
        }

        //  인게임 리스폰
        CPlayerPawn playerPawn = i_Pawn as CPlayerPawn;
        if (playerPawn.IsNull() == false && CheckPlayerFriendPawn(playerPawn) && playerPawn.PRI.PRD.IsBot == false)
        {
            return false;
        }

       

        return true;
    }

    /// <summary>
    /// A player pawn can be downed only when CheckPlayerFriendPawn passes for it. Objects that are
    /// not player pawns follow only the base rule.
    /// </summary>
    public override bool CanDowned(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
    {
        Debug.Log("<<Can Downed>> ");
        if (base.CanDowned(i_Downed, ref i_Info) == false)
        {
            return false;
        }

        CPlayerPawn playerPawn = i_Downed as CPlayerPawn;
        if (playerPawn.IsNull() == false)
        {
            if (CheckPlayerFriendPawn(playerPawn) == false)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Does nothing outside a match in progress. CheckDownScore decides whether the event counts
    /// and how much score it gives. The instigator gains one down and that score, and the target
    /// gains one downed count.
    /// </summary>
    protected override void ScoreDown(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
    {
        Debug.Log("<<Score Down>> ");
        if (IsMatchInProgress == false)
        {
            return;
        }

        APawn instigatorPawn = i_Info.instigatorPawn;
        APawn targetPawn = i_Downed as APawn;

        AGameInfoInGame.EKilledObjectType eKilledObjectType;
        bool bFail;
        int scoreToAdd;
        CheckDownScore(i_Downed, ref i_Info, out eKilledObjectType, out bFail, out scoreToAdd);

        if (bFail)
        {
            return;
        }

        CPawnReplicationInfo instigatorPRI = instigatorPawn.IsNull() ? null : instigatorPawn.PRI;
        if (instigatorPRI.IsNull() == false)
        {
            instigatorPRI.SetDownCount(ENetTargets.All, instigatorPRI.PRD.DownCount + 1);
            instigatorPRI.SetScore(ENetTargets.All, instigatorPRI.PRD.Score + scoreToAdd);
        }

        CPawnReplicationInfo targetPRI = targetPawn.IsNull() ? null : targetPawn.PRI;
        if (targetPRI.IsNull() == false)
        {
            targetPRI.SetDownedCount(ENetTargets.All, targetPRI.PRD.DownedCount + 1);
        }
    }

    protected override void ScoreKill(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
    {
        if (IsMatchInProgress == false)
        {
            return;
        }

        APawn instigatorPawn = i_Info.instigatorPawn;

        ITeamObject targetTeamObject = i_Killed as ITeamObject;
        // Uses -1 when the killed object has no team.
        int targetTeamId = targetTeamObject.IsNull() ? -1 : targetTeamObject.TeamId;

        APawn targetPawn = i_Killed as APawn;

        AGameInfoInGame.EKilledObjectType eKilledObjectType;
        bool bFail;
        int scoreToAdd;
        CheckKillScore(i_Killed, ref i_Info, out eKilledObjectType, out bFail, out scoreToAdd);

        if (bFail)
        {
            return;
        }

        CPawnReplicationInfo instigatorPRI = instigatorPawn != null ? instigatorPawn.PRI : null;
        if (instigatorPRI != null)
        {
            if (eKilledObjectType == AGameInfoInGame.EKilledObjectType.HumanPlayer || eKilledObjectType == AGameInfoInGame.EKilledObjectType.BotPlayer)
            {
                instigatorPRI.SetPlayerKillCount(ENetTargets.All, instigatorPRI.PRD.PlayerKillCount + 1);

                // The streak grows by one and the max keeps the larger value. A streak of 2 with
                // max 5 becomes 3 and 5, and a streak of 5 with max 5 becomes 6 and 6.
                int playerKillCountContinuous = instigatorPRI.PRD.PlayerKillCountContinuous + 1;
                int playerKillCountContinuousMax = Math.Max(playerKillCountContinuous, instigatorPRI.PRD.PlayerKillCountContinuousMax);
                instigatorPRI.SetPlayerKillCountContinuous(ENetTargets.All, playerKillCountContinuous, playerKillCountContinuousMax);

                IWeaponDef weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(i_Info.weaponId);
                EWeaponType weaponType = weaponDef.IsNull() ? EWeaponType.Unknown : weaponDef.WeaponType;
                // Head hits count twice: once in the overall headshot total and once in the
                // weapon-type headshot total.
                if (i_Info.eDamageAttrs.HasFlag(EDamageAttr.Humanoid_Head))
                {
                    instigatorPRI.SetPlayerKillCountHeadShot(ENetTargets.All, instigatorPRI.PRD.PlayerKillCountHeadShot + 1);
                    instigatorPRI.SetPlayerKillCountHeadShotWeaponType(ENetTargets.All, weaponType, instigatorPRI.PRD.GetPlayerKillCountHeadShotWeaponType(weaponType) + 1);
                }

                instigatorPRI.SetPlayerKillCountWeaponType(ENetTargets.All, weaponType, instigatorPRI.PRD.GetPlayerKillCountWeaponType(weaponType) + 1);

                // A kill whose damage carries the mine or cloaking flag also counts as a
                // class-skill kill.
                if (i_Info.eDamageAttrs.HasFlag(EDamageAttr.Flag_Mine) || i_Info.eDamageAttrs.HasFlag(EDamageAttr.Flag_InCloaking))
                {
                    instigatorPRI.SetClassSkillKillCount(ENetTargets.All, instigatorPRI.PRD.ClassSkillKillCount + 1);
                }
            }
            else if (eKilledObjectType == AGameInfoInGame.EKilledObjectType.FieldObject)
            {
                instigatorPRI.SetFieldObjectKillCount(ENetTargets.All, instigatorPRI.PRD.FieldObjectKillCount + 1);

                CFieldObject foTarget = targetPawn as CFieldObject;
                EFieldObjectType fieldObjectType = foTarget.IsNull() ? EFieldObjectType.Unknown : foTarget.ObjectType;
                instigatorPRI.SetFieldObjectKillCountFObjType(ENetTargets.All, fieldObjectType, instigatorPRI.PRD.GetFieldObjectKillCountFObjType(fieldObjectType) + 1);
            }

            // Score is added for every kill type that passes CheckKillScore, not only for player
            // kills.
            instigatorPRI.SetScore(ENetTargets.All, instigatorPRI.PRD.Score + scoreToAdd);
        }

        CPawnReplicationInfo targetPRI = targetPawn != null ? targetPawn.PRI : null;
        if (targetPRI != null)
        {
            targetPRI.SetDeathCount(ENetTargets.All, targetPRI.PRD.DeathCount + 1);
            // The victim's kill streak resets to 0, but its recorded max is kept.
            targetPRI.SetPlayerKillCountContinuous(ENetTargets.All, 0, targetPRI.PRD.PlayerKillCountContinuousMax);
        }

        if (targetPRI != null)
        {
            CPlayerPawn killedPlayerPawn = targetPawn as CPlayerPawn;
            if (killedPlayerPawn.IsNull() == false && CheckPlayerFriendPawn(killedPlayerPawn) == false)
            {
                //Calc enemy kill count

                int killScore = ClampKillCount(GRI.GRD.GetScore(targetTeamId) - 1);
                if (killScore != GRI.GRD.GetScore(targetTeamId))
                {
                    GRI.SetScore(ENetTargets.All, targetTeamId, killScore);
                }

                // The killed pawn's object is destroyed 5 seconds after the kill.
                BrilatoExtensions.DelayAction(this, 5.0f, () =>
                {
                    DestroyResource(killedPlayerPawn.gameObject);
                });
            }
        }

    }
}
