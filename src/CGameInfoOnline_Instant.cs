/*
 * Runs an online team match inside one fixed room. The client connects, joins or creates the room,
 * and picks the smaller team, while the server sets the rule values, the base maps and both team
 * scores to the maximum. Each down or kill updates the attacker's and victim's per-player stats
 * and subtracts the score value from the victim's team score, clamped to 0..MaxScore, and the
 * headquarters unit's destroy level follows that score. When either team score is no longer above
 * zero, the server flags the match end and sends it buffered to the other peers, and the end
 * coroutine then shows the result, saves and fades out. The server also turns away any player who
 * connects later and quits the application once no players remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pb;
using MoreLinq;

using RPC = UnityEngine.RPC;

public class CGameInfoOnline_Instant : CGameInfoOnline
{
    /// <summary>
    /// The local player's team, set in SetupCharactersCoroutine and read when the result is
    /// computed. It is -1 when no pawn could be spawned, and GetBattleResult then never returns Win
    /// for it.
    /// </summary>
    int m_PlayerTeamId = 0;
    CAdxManager.ECommonBGM m_CurrentBGM;
    bool m_bPlayedLast1MinSe = false;
    const int CueId_Last1Min = 10035;

    /// <summary>
    /// On the server, WaitForOtherPlayersLogin writes these base map ids into GRI and into the room
    /// properties.
    /// </summary>
    public int Team0MapId;
    public int Team1MapId;

    public CGameInfoOnline_Instant()
    {
    }

    /// <summary>
    /// Polls once per frame until the in-game HUD exists, then stops the GameStart cut-in and lets
    /// the HUD start the game. It is started from Awake, so it may wait several frames.
    /// </summary>
    IEnumerator IEInitHud()
    {
        while (CUIInGameHud.Current == null)
        {
            yield return null;
        }

        CUIInGameHud hud = CUIInGameHud.Current;
        hud.StopCutInAnimation(CUIInGameHud.ECutInAnim.GameStart);
        hud.m_bCanGameStart = true;
    }

    /// <summary>
    /// Redrawn every frame from Update. A team's gauge is its score divided by MaxScore, so with
    /// MaxScore 120 and a score of 30 the gauge is 0.25.
    /// </summary>
    protected virtual void UpdateHud(CUIInGameHud hud)
    {
        int playerTeamId = m_LocalPlayerController == null ? 0 : m_LocalPlayerController.TeamId;

        int scoreA = GRI.GRD.GetScore(0);
        float valueA = scoreA / (float)GRI.GRD.GameRuleData.MaxScore;

        int scoreB = GRI.GRD.GetScore(1);
        float valueB = scoreB / (float)GRI.GRD.GameRuleData.MaxScore;

        // The boolean argument is true for the local player's own team. For a player on team 1,
        // team 0 is drawn with false and team 1 with true. With no local controller, team 0 is
        // treated as the player's team.
        hud.UITop.SetTeamScore(playerTeamId == 0, scoreA);
        hud.UITop.SetTeamScoreGauge(playerTeamId == 0, valueA);
        hud.UITop.SetTeamScore(playerTeamId == 1, scoreB);
        hud.UITop.SetTeamScoreGauge(playerTeamId == 1, valueB);
        hud.UITop.SetTimeLimit(GRI.GRD.TimeRemain);
    }

    /// <summary>
    /// Scores count down from MaxScore, so the team holding more of its score wins. For example,
    /// team 0 at 40 against team 1 at 0 is a Win for team 0 and a Lose for team 1.
    /// </summary>
    public override EBattleResult GetBattleResult(int i_TeamID)
    {
        int scoreA = this.GRI.GRD.GetScore(0);
        int scoreB = this.GRI.GRD.GetScore(1);

        // Equal scores, or both scores at zero or below, give a Draw for every caller. An id other
        // than 0 or 1, such as -1, gets Draw or Lose.
        if (scoreA == scoreB || (scoreA <= 0 && scoreB <= 0))
            return EBattleResult.Draw;

        if ((i_TeamID == 0 && scoreB < scoreA) ||
            (i_TeamID == 1 && scoreA < scoreB))
        {
            return EBattleResult.Win;
        }

        return EBattleResult.Lose;
    }

    /// <summary>
    /// The HUD wait coroutine and SkipStartup are both set up before the base Awake runs.
    /// </summary>
    protected override void Awake()
    {
        this.SkipStartup = true;

        this.StartCoroutine(IEInitHud());

        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        this.m_bPlayedLast1MinSe = false;

        RegisterNetworkCallback();
    }

    protected override void Update()
    {
        if (Input.GetKeyDown("r"))
        {
            CPlayerPawn p = FindObjectOfType<CPlayerController>().GetComponent<CPlayerPawn>();
            AWeapon w = p.CurrentWeapon; 
            AGun g = w as AGun;
            if (g != null)
                g.NinteyAmmo();
        }

        base.Update();

        // The HUD is refreshed after the base update, and only once a HUD exists.
        CUIInGameHud hud = CUIInGameHud.Current;
        if (hud != null)
        {
            this.UpdateHud(hud);
        }
    }

    /// <summary>
    /// This pairs with the listener registration done in Start.
    /// </summary>
    protected override void OnDestroy()
    {
        this.UnregisterNetworkCallback();

        base.OnDestroy();
    }

    /// <summary>
    /// Keeps a team score within 0..MaxScore. With MaxScore 100, a score of 10 plus -30 gives -20,
    /// which is clamped to 0, and 90 plus 30 gives 100.
    /// </summary>
    int ClampScore(int score)
    {
        if (score < 0)
            return 0;

        if (score > GRI.GRD.GameRuleData.MaxScore)
            return GRI.GRD.GameRuleData.MaxScore;

        return score;
    }

    /// <summary>
    /// Applies the change on the server only; every other peer gets 0 back and nothing changes. The
    /// new score is replicated to all peers, and the team's headquarters damage is then brought in
    /// line with it.
    /// </summary>
    int AddTeamScore(int teamId, int add)
    {
        if (!CMonoSingleton<CNetworkManager>.Instance.IsServer)
            return 0;

        int newScore = ClampScore(GRI.GRD.GetScore(teamId) + add);
        // The score is replicated only when clamping leaves a real change, so a team already at 0
        // that takes another hit sends nothing.
        if (newScore != GRI.GRD.GetScore(teamId))
            GRI.SetScore(ENetTargets.All, teamId, newScore);

        // The destroy level is recomputed from the clamped score and sent buffered, so peers that
        // join later see the same damage state. It is recomputed even when the score did not
        // change.
        CHeadquartersUnit hqPiece = this.GetHeadquatersUnit(teamId);
        if (hqPiece != null)
        {
            int destroyLevel = CFieldObject.CalcDestroyLevel(newScore, GRI.GRD.GameRuleData.MaxScore, hqPiece.MaxDestroyLevel);
            if (destroyLevel != hqPiece.DestroyLevel)
                hqPiece.ChangeDestroyLevel(ENetTargets.AllBuffered, destroyLevel);
        }

        // Returns the score GRI reports after the update, not the value that was computed.
        return GRI.GRD.GetScore(teamId);
    }

    /// <summary>
    /// Network entry point for changing a team score. It is ignored everywhere except the server,
    /// which applies the change and then tests for the match end.
    /// </summary>
    [PunRPC]
    [RPC]
    protected void NetAddTeamScore(int teamId, int add)
    {
        if (!CMonoSingleton<CNetworkManager>.Instance.IsServer)
            return;

        this.AddTeamScore(teamId, add);
        this.CheckScoredMatchEnd();
    }

    /// <summary>
    /// Handles a down during a match: the base check decides the object type, whether to ignore the
    /// event and the score value. The attacker gains a down and the score, the downed pawn gains a
    /// downed count, and the downed team loses that score.
    /// </summary>
    protected override void ScoreDown(ITakeDamageObject downedObject, ref SDamageInfo info)
    {
        if (!this.IsMatchInProgress)
            return;

        APawn instigatorPawn = info.instigatorPawn;

        ITeamObject downedTeamObject = downedObject as ITeamObject;
        // Objects that are not team objects give team id -1 here.
        int downedTeamId = downedTeamObject.IsNull() ? -1 : downedTeamObject.TeamId;

        APawn pawn = downedObject as APawn;


        EKilledObjectType downedObjectType = EKilledObjectType.Unknown;
        bool ignoreScoreUpdate = false;
        int scoreValue = 0;
        // When the base check sets the ignore flag, no stats, team score or end check are touched.
        CheckDownScore(downedObject, ref info, out downedObjectType, out ignoreScoreUpdate, out scoreValue);
        if (ignoreScoreUpdate)
            return;

        CPawnReplicationInfo instigatorPri = instigatorPawn.IsNull() ? null : instigatorPawn.PRI;
        if (!instigatorPri.IsNull())
        {
            instigatorPri.SetDownCount(ENetTargets.All, instigatorPri.PRD.DownCount + 1);
            instigatorPri.SetScore(ENetTargets.All, instigatorPri.PRD.Score + scoreValue);
        }

        CPawnReplicationInfo downedPri = pawn.IsNull() ? null : pawn.PRI;
        if (!downedPri.IsNull())
        {
            downedPri.SetDownedCount(ENetTargets.All, downedPri.PRD.DownedCount + 1);
        }

        // The score value is subtracted from the downed object's team, not added to the attacker's
        // team.
        AddTeamScore(downedTeamId, scoreValue * -1);

        CheckScoredMatchEnd();
    }

    /// <summary>
    /// Same flow as ScoreDown, but for kills. It also keeps per-type counters, a kill streak, and a
    /// reset of the killed pawn's streak.
    /// </summary>
    protected override void ScoreKill(ITakeDamageObject killedObject, ref SDamageInfo info)
    {
        if (!this.IsMatchInProgress)
            return;

        APawn instigatorPawn = info.instigatorPawn;

        ITeamObject killedTeamObject = killedObject as ITeamObject;
        int killedTeamId = killedTeamObject.IsNull() ? -1 : killedTeamObject.TeamId;

        APawn killedPawn = killedObject as APawn;

        EKilledObjectType killedObjectType = EKilledObjectType.Unknown;
        bool ignoreScoreUpdate = false;
        int scoreValue = 0;
        CheckKillScore(killedObject, ref info, out killedObjectType, out ignoreScoreUpdate, out scoreValue);
        if (ignoreScoreUpdate)
            return;

        CPawnReplicationInfo instigatorPri = instigatorPawn != null ? instigatorPawn.PRI : null;
        if (instigatorPri != null)
        {
            // Only human and bot player kills feed the player kill, streak, weapon, headshot and
            // class skill counters.
            if (killedObjectType == EKilledObjectType.HumanPlayer ||
                killedObjectType == EKilledObjectType.BotPlayer)
            {
                instigatorPri.SetPlayerKillCount(ENetTargets.All, instigatorPri.PRD.PlayerKillCount + 1);

                // With a current streak of 2 and a best of 4, the streak becomes 3 and the best
                // stays 4. A fifth kill in a row would raise both to 5.
                int killCountContinuous = instigatorPri.PRD.PlayerKillCountContinuous + 1;
                int continuousMax = Math.Max(killCountContinuous, instigatorPri.PRD.PlayerKillCountContinuousMax);
                instigatorPri.SetPlayerKillCountContinuous(ENetTargets.All, killCountContinuous, continuousMax);


                IWeaponDef weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(info.weaponId);
                // A weapon id that has no definition is counted under the Unknown weapon type.
                EWeaponType weaponType = weaponDef.IsNull() ? EWeaponType.Unknown : weaponDef.WeaponType;

                if (info.eDamageAttrs.HasFlag(EDamageAttr.Humanoid_Head))
                {
                    instigatorPri.SetPlayerKillCountHeadShot(ENetTargets.All, instigatorPri.PRD.PlayerKillCountHeadShot + 1);
                    // The headshot per-weapon count is built from the stored headshot per-weapon
                    // count, not from the plain per-weapon kill count.
                    instigatorPri.SetPlayerKillCountHeadShotWeaponType(ENetTargets.All, weaponType, instigatorPri.PRD.GetPlayerKillCountHeadShotWeaponType(weaponType) + 1);
                }
                instigatorPri.SetPlayerKillCountWeaponType(ENetTargets.All, weaponType, instigatorPri.PRD.GetPlayerKillCountWeaponType(weaponType) + 1);

                // A kill is counted as a class skill kill when its damage carries the mine flag or
                // the cloaking flag.
                if (info.eDamageAttrs.HasFlag(EDamageAttr.Flag_Mine) || info.eDamageAttrs.HasFlag(EDamageAttr.Flag_InCloaking))
                {
                    instigatorPri.SetClassSkillKillCount(ENetTargets.All, instigatorPri.PRD.ClassSkillKillCount + 1);
                }
            }
            else if (killedObjectType == EKilledObjectType.FieldObject)
            {
                // Field object kills are counted in total and per field object type. A killed
                // object that is not a CFieldObject falls under Unknown.
                instigatorPri.SetFieldObjectKillCount(ENetTargets.All, instigatorPri.PRD.FieldObjectKillCount + 1);

                CFieldObject fieldObject = killedObject as CFieldObject;
                EFieldObjectType fieldObjectType = fieldObject.IsNull() ? EFieldObjectType.Unknown : fieldObject.ObjectType;
                instigatorPri.SetFieldObjectKillCountFObjType(ENetTargets.All, fieldObjectType, instigatorPri.PRD.GetFieldObjectKillCountFObjType(fieldObjectType) + 1);
            }
            // The attacker's personal score rises for every kill type that is not ignored,
            // including unknown types.
            instigatorPri.SetScore(ENetTargets.All, instigatorPri.PRD.Score + scoreValue);
        }


        CPawnReplicationInfo killedPri = killedPawn != null ? killedPawn.PRI : null;
        if (killedPri != null)
        {
            killedPri.SetDeathCount(ENetTargets.All, killedPri.PRD.DeathCount + 1);
            // Death resets the victim's streak to 0 but keeps the best streak.
            killedPri.SetPlayerKillCountContinuous(ENetTargets.All, 0, killedPri.PRD.PlayerKillCountContinuousMax);
        }

        // As with downs, the killed object's team loses the score value.
        AddTeamScore(killedTeamId, scoreValue * -1);

        CheckScoredMatchEnd();
    }

    /// <summary>
    /// Runs on the server only. The match ends as soon as either team's score is no longer above
    /// zero.
    /// </summary>
    protected override void CheckScoredMatchEnd()
    {
        if (!CMonoSingleton<CNetworkManager>.Instance.IsServer)
            return;

        if (GRI.GRD.GetScore(0) > 0 && GRI.GRD.GetScore(1) > 0)
            return;

        this.m_bMatchEnd = true;
        if (this.NetworkView != null)
        {
            // Sent buffered to the other peers along with the remaining time, so peers that join
            // later also see the match end and the same clock.
            this.NetworkView.RPC("RPC_SetMatchEnd", ENetTargets.OthersBuffered, false, GRI.GRD.TimeRemain);
        }
    }

    /// <summary>
    /// Client-side receiver of the match end: it sets the flag and overwrites the local remaining
    /// time. The server ignores it because it has already set the flag itself.
    /// </summary>
    [PunRPC]
    [RPC]
    protected void RPC_SetMatchEnd(float timeRemain)
    {
        if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
            return;

        this.m_bMatchEnd = true;
        GRI.SetTimeRemain(ENetTargets.Local, timeRemain);
    }

    /// <summary>
    /// The server listens for players connecting and disconnecting, and a client listens only for
    /// losing the server. Start calls this, and OnDestroy undoes it.
    /// </summary>
    private void RegisterNetworkCallback()
    {
        if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            CNetworkManager.EventPlayerConnected.AddListener(OnTALLERIAPlayerConnected);
            CNetworkManager.EventPlayerDisconnected.AddListener(OnTALLERIAPlayerDisconnected);
        }
        else
        {
            CNetworkManager.EventDisconnectedFromServer.AddListener(OnTALLERIADisconnectedFromServer);
        }
    }

    private void UnregisterNetworkCallback()
    {
        // Removal picks its listener set from IsServer at destroy time, so that value must match
        // the one used in Start. Nothing is removed once the application has quit.
        if (CNetworkManager.IsAppQuitted)
            return;

        if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            CNetworkManager.EventPlayerConnected.RemoveListener(OnTALLERIAPlayerConnected);
            CNetworkManager.EventPlayerDisconnected.RemoveListener(OnTALLERIAPlayerDisconnected);
        }
        else
        {
            CNetworkManager.EventDisconnectedFromServer.RemoveListener(OnTALLERIADisconnectedFromServer);
        }
    }

    /// <summary>
    /// Stores the fixed room name, turns off offline mode and automatic lobby joining, and waits
    /// each frame until the client reaches the master server. It then joins or creates the room and
    /// returns only once the network manager reports being in it.
    /// </summary>
    protected override IEnumerator LoginCoroutine()
    {
        EquipPresetWeapons();
        Debug.Log("CGameInfoOnline_Instant.LoginCoroutine");
   
        CNetworkManager netMan = CMonoSingleton<CNetworkManager>.Instance;

        string room_name = "BattleDebug";
        CMonoSingleton<CSaveDataManager>.Instance.RoomName = room_name;

        netMan.OfflineMode = false;
        netMan.AutoJoinLobby = false;

        while (PhotonNetwork.connectionStateDetailed != ClientState.ConnectedToMaster)
        {
            yield return null;
        }

        RoomOptions room_options = new RoomOptions();
        // PlayerTtl is in milliseconds, so a player who drops stays in the room for 20 seconds and
        // can rejoin within that time. With CleanupCacheOnLeave off, a leaving player's buffered
        // events stay in the room.
        room_options.PlayerTtl = 20000;
        room_options.CleanupCacheOnLeave = false;
        room_options.PublishUserId = true;
        room_options.MaxPlayers = 8;
        Debug.Log("Online Instant Join or Create");
        PhotonNetwork.JoinOrCreateRoom(
            room_name,
            room_options,
            new TypedLobby("SQL_LOBBY", LobbyType.SqlLobby));

        while (netMan.IsInRoom == false)
        {
            yield return null;
        }

        Debug.Log("CGameInfoOnline_Instant.LoginCoroutine Joined Room! ");
    }

    bool b_PhotonRejoinFail = false;
    /// <summary>
    /// The first element holds the error code and is parsed from its text. Each listed code starts
    /// a fresh join, a rejoin, or sets the rejoin failure flag, and any other code is ignored.
    /// </summary>
    void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        int fail_code = Int32.Parse(codeAndMsg[0].ToString());
        if (fail_code == 32758)
        {
            Debug.LogError("photon rejoin fail!!");
            b_PhotonRejoinFail = true;
        }
            
        if(fail_code == 32748)
        {
            Debug.LogError("photon rejoin fail!!");
            StartCoroutine(IEJoinRoom());
        }

        if (fail_code == ErrorCode.JoinFailedFoundInactiveJoiner)
        {
            Debug.LogError("photon rejoin fail!!");
            StartCoroutine(IERejoinRoom());
        }    

        if(fail_code == 32746)
        {
            StartCoroutine(IEJoinRoom());
        }
    }

    /// <summary>
    /// Waits one frame and then until the client is back on the master server. After a further
    /// second it rejoins the fixed room.
    /// </summary>
    IEnumerator IERejoinRoom()
    {
        yield return null;

        while (PhotonNetwork.connectionStateDetailed != ClientState.ConnectedToMaster)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1.0f);

        Debug.Log("Re Join Room");
        PhotonNetwork.ReJoinRoom("BattleDebug");
    }

    /// <summary>
    /// Waits for the master server connection and a non-empty user id, then joins the fixed room
    /// without creating it.
    /// </summary>
    IEnumerator IEJoinRoom()
    {
        yield return null;

        while (PhotonNetwork.connectionStateDetailed != ClientState.ConnectedToMaster)
        {
            yield return null;
        }

        while (string.IsNullOrEmpty(PhotonNetwork.player.userId))
        {
            yield return null;
        }

        Debug.Log("Join Room");
        Debug.Log(PhotonNetwork.player.userId + " " + PhotonNetwork.player.name);

        PhotonNetwork.JoinRoom("BattleDebug");
    }

    /// <summary>
    /// Loads the AI parameters on first use, then spawns the local human pawn at the spawn point
    /// for its team and team index.
    /// </summary>
    protected override IEnumerator SetupCharactersCoroutine()
    {
        if (this.cso_AIParams == null)
        {
            this.cso_AIParams = CMonoSingleton<CResourceManager>.Instance.Load<CSO_AIParams>("ScriptableObjects/AIParams/AIParams");
        }

        IUserReplicationData myUrd = null;
        // The do-while yields at least one frame even when the data is already available, and it
        // keeps polling until the replication data appears.
        do
        {
            myUrd = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
            yield return null;
        } while (myUrd == null);

        CSpawnPoint point = GetSpawnPointByTeamPlayerIndex(myUrd.TeamId, myUrd.TeamPlayerIndex);
        CPlayerPawn pawn = InstantiateHumanPlayerPawn(point, myUrd);
        if (pawn != null)
        {
            m_PlayerTeamId = myUrd.TeamId;
            m_LocalPlayerController = pawn.GetComponent<APawnController>();
        }
        else
        {
            // When no pawn was spawned, the team is -1 and there is no local controller, so
            // UpdateHud falls back to team 0.
            m_PlayerTeamId = -1;
            m_LocalPlayerController = null;
        }
    }

    protected override IEnumerator SetupSceneCoroutine()
    {
        yield return StartCoroutine(base.SetupSceneCoroutine());
    }

    /// <summary>
    /// Returns at once, so there is no waiting phase before the match.
    /// </summary>
    protected override IEnumerator WaitForMatchCoroutine()
    {
        yield break;
    }

    /// <summary>
    /// Never finishes by itself; the match runs until this coroutine is stopped from elsewhere.
    /// </summary>
    protected override IEnumerator MatchInProgressCoroutine()
    {
        while (true)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Players see the result cut-in, with music, stats, result data and a save, followed by a fade
    /// to black. A dedicated server only waits a fixed time.
    /// </summary>
    protected override IEnumerator WaitForGameEndCoroutine()
    {
        if (CMonoSingleton<CNetworkManager>.Instance.NetMode != ENetMode.DedicatedServer)
        {
            CUIInGameHud hud = CUIInGameHud.Current;
            hud.UIInformation.ClearMessage();
            hud.ShowDialog(CUIInGameHud.EDialog.None);

            EBattleResult eResult = this.GetBattleResult(this.m_PlayerTeamId);

            //GetCurrentGameStoryID
            int gameMatchRuleId;
            int storyId;
            CMonoSingleton<CSystemManager>.Instance.GameConfig.GetCurrentGameRuleAndStoryID(out gameMatchRuleId, out storyId);
            bool bValidGameMatchRuleId = gameMatchRuleId != 0;
            bool bValidStoryId = storyId != 0;

            CUIInGameHud.ECutInAnim eAnim;
            // A non-zero story id picks the Battle cut-ins for Win and Lose, and a zero id picks
            // the Vs cut-ins. Draw has only one cut-in.
            switch (eResult)
            {
                case EBattleResult.Win:
                    {
                        eAnim = bValidStoryId ? CUIInGameHud.ECutInAnim.WinBattle : CUIInGameHud.ECutInAnim.WinVs;
                        CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.Result_Win, false);
                    }
                    break;
                case EBattleResult.Draw:
                    {
                        eAnim = CUIInGameHud.ECutInAnim.Draw;
                        CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.Result_Draw, false);
                    }
                    break;
                case EBattleResult.Lose:
                    {
                        eAnim = bValidStoryId ? CUIInGameHud.ECutInAnim.LoseBattle : CUIInGameHud.ECutInAnim.LoseVs;
                        CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.Result_Lose, false);
                    }
                    break;
                default:
                    throw new Exception("BattleResult Invalid : " + eResult);
            }

            // Stats and result data are prepared before the save starts. The save is started
            // before the animation, so it runs during it and is awaited only after the fade.
            this.UpdateUserStatsData();

            this.GenerateResultParameter();

            this.OnBeforeSave();

            //Save User Data (Score Cache)
            CMonoSingleton<CSaveDataManager>.Instance.SaveUserDataAsync(null);

            float animStartTime = Time.time;

            // Waits until the cut-in ends or ten seconds have passed. If the cut-in cannot be
            // played, there is no wait here.
            if (hud.PlayCutInAnimation(eAnim))
            {
                float time = 0.0f;
                while (true)
                {
                    if (hud.IsCutInAnimationEnded(eAnim))
                        break;

                    time += Time.deltaTime;
                    if (10.0f <= time)
                        break;

                    yield return null;
                }
            }

            float animElapsedTime = Time.time - animStartTime;

            // Keeps at least two seconds between the start of the animation and the fade. A 0.5 s
            // animation leaves a 1.5 s wait, and a 3 s animation leaves 0.
            float waitTime = Mathf.Clamp(2.0f - animElapsedTime, 0.0f, 2.0f);
            yield return new WaitForSeconds(waitTime);

            yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.Black, 0.25f, false, 0, null);


            // The scene does not move on until the save that started earlier has finished.
            while (CMonoSingleton<CSaveDataManager>.Instance.IsUserDataProcessing)
            {
                yield return null;
            }
        }
        else
        {
            // The server waits 3 seconds, or 6.5 seconds when the match ended because time ran
            // out.
            float waitTime = 3.0f;
            if (this.GRI.GRD.TimeRemain <= 0.0f)
            {
                waitTime += 3.5f;
            }
            yield return new WaitForSeconds(waitTime);
        }
    }

    public override void OnExitScene()
    {
        CMonoSingleton<CAdxManager>.Instance.StopBGM();
    }

    /// <summary>
    /// After the base handling, the server checks whether it should shut down.
    /// </summary>
    private void OnTALLERIAPlayerDisconnected(object playerObject)
    {
        base.OnTALLERIAPlayerDisconnected(playerObject);

        if (!CMonoSingleton<CNetworkManager>.Instance.IsServer)
            return;

        IUserReplicationData urd = CGameInfoOnline.GetURDByPlayerObj(playerObject);
        IPawnReplicationData prd = (urd == null) ? null : CGameInfoOnline.GetPRD(urd.UserId, false);
        if (urd != null && prd != null)
        {
        }

        this.StartCoroutine(this.CheckQuitCoroutine());
    }

    /// <summary>
    /// Registered only on the server, in Start. Every player who connects from then on is
    /// disconnected at once, so no one can join mid-match.
    /// </summary>
    private void OnTALLERIAPlayerConnected(object playerObject)
    {
        if (!CMonoSingleton<CNetworkManager>.Instance.IsServer)
            return;

        CMonoSingleton<CNetworkManager>.Instance.DisconnectPlayer(playerObject);
    }

    /// <summary>
    /// Shuts down only when no players remain both one frame later and one second after that. A
    /// player present at either check cancels the shutdown.
    /// </summary>
    IEnumerator CheckQuitCoroutine()
    {
        yield return null;

        if (CMonoSingleton<CNetworkManager>.Instance.CurrentPlayerNum > 0)
            yield break;

        yield return new WaitForSeconds(1.0f);

        if (CMonoSingleton<CNetworkManager>.Instance.CurrentPlayerNum > 0)
            yield break;

        this.Shutdown();
    }

    /// <summary>
    /// Stops every coroutine on this behaviour, including the endless match loop, before the
    /// shutdown coroutine starts.
    /// </summary>
    private void Shutdown()
    {
        StopAllCoroutines();
        StartCoroutine(ShutdownCooroutine());
    }

    /// <summary>
    /// Marks the room as exiting and disconnects from both servers. It allows one second before
    /// quitting the application.
    /// </summary>
    IEnumerator ShutdownCooroutine()
    {
        CNetworkManager.SetRoomState(ERoomStatus.EXIT);
        CMonoSingleton<CNetworkManager>.Instance.Disconnect(EServerSelect.Both, false);

        yield return new WaitForSeconds(1.0f);
        Application.Quit();
    }



    /// <summary>
    /// Waits each frame for the local user's replication info, gives the local user boost item 1 in
    /// slot 0, chooses a team and marks the user as in game. It then waits until GRI holds a base
    /// map id for team 0.
    /// </summary>
    protected override IEnumerator WaitForOtherPlayersLogin()
    {
        
        
        CUserReplicationInfo myUri = null;

        CNetworkManager netMan = CMonoSingleton<CNetworkManager>.Instance;
        Debug.Log("CGameInfoOnline_Instant.WaitForOtherPlayersLogin");

        while (myUri == null)
        {
            myUri = netMan.GetMyUserReplicationInfo();
            yield return null;
        }

        yield return null;
        Debug.Log("Equip grenade");
        myUri.EquipBoostItem(CMonoSingleton<CResourceManager>.Instance.DB.GetBoostItemDef(1), 0);

        
        int playercount0 = 0;
        int playercount1 = 0;
        int team_id = 0;

        // Only pawns on teams 0 and 1 are counted. The user joins team 1 only when team 0 is
        // strictly larger, so 2 against 2 gives team 0 and 3 against 2 gives team 1.
        foreach (CPlayerPawn p in FindObjectsOfType<CPlayerPawn>())
        {
            switch (p.TeamId)
            {
                case 0:
                    playercount0++;
                    break;
                case 1:
                    playercount1++;
                    break;
            }
        }
        if (playercount0 > playercount1)
            team_id = 1;

        myUri.SetTeamId(ENetTargets.All, team_id, 0);
        myUri.SetUserState(ENetTargets.All, EUserState.InGame);

        // Only the server writes the rule values, and it repeats this every frame until the map id
        // appears. Clients just wait for the values it broadcasts.
        while (GRI.GRD.GetBaseMapId(0) == 0)
        {
            if (netMan.IsServer)
            {
                Debug.Log("GameInfoOnlineInstant.WaitForOtherPlayersLogin Setting GRI..");
                CGameConfig.CGameSettings settings = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings;

                GameSettingsFix0129(ref settings);
                // The rule id is forced to a fixed value after the settings fix, whatever the
                // saved settings hold.
                settings.gameRuleId = 100000001;

                IGameRuleDef gameRuleDef = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDefByGameSettings(settings);
                GRI.SetGameRuleValues(ENetTargets.Local, gameRuleDef);
                GRI.SetBaseMapId(ENetTargets.Local, 0, Team0MapId);
                GRI.SetBaseMapId(ENetTargets.Local, 1, Team1MapId);

                TALLERIAPhotonExtensions.SetMapIdTeam0(PhotonNetwork.room, Team0MapId);
                TALLERIAPhotonExtensions.SetMapIdTeam1(PhotonNetwork.room, Team1MapId);

                GRI.SetTimeRemain(ENetTargets.Local, gameRuleDef.GameRuleData.TimeLimit);
                // Both teams start at MaxScore. Downs and kills count the scores down from there,
                // and reaching zero ends the match.
                GRI.SetScore(ENetTargets.Local, 0, gameRuleDef.GameRuleData.MaxScore);
                GRI.SetScore(ENetTargets.Local, 1, gameRuleDef.GameRuleData.MaxScore);
                isDebug = settings.isTestMode;

                // Everything is set locally first and then sent buffered to the other peers, so
                // clients that join later receive the same values.
                GRI.BroadcastAllValuesToClients(ENetTargets.OthersBuffered);
            }

            yield return null;
        }
    }

    void EquipPresetWeapons()
    {
    }
}
