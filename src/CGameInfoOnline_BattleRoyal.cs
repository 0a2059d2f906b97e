/*
 * Runs a battle-royal online match on top of CGameInfoOnline: it gates damage, keeps replicated
 * per-pawn scores and kill statistics, drives the HUD, and supplies the coroutines for each match
 * phase. In WaitForOtherPlayersLogin the server waits until every user is InGame (or a timeout
 * passes), then builds the game rule data from the Photon room and broadcasts it. In
 * WaitForPlayers the master client counts spawned player pawns and releases everyone through the
 * buffered RPC_AllUserStart, which sets allPlayerStart. MatchInProgressCoroutine counts the clock
 * down and ends the match over RPC_SetMatchEnd, and WaitForGameEndCoroutine plays the result,
 * saves and fades out. Network failures at any phase go through ErrorDialogOpen, which
 * isAlreadyOpenWindow limits to a single window.
 */
using System;
using System.Collections;
using Photon;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class CGameInfoOnline_BattleRoyal : CGameInfoOnline
{
  /// <summary>
  /// Team id of the local user, recorded in SetupCharactersCoroutine and handed to GetBattleResult
  /// when the game ends.
  /// </summary>
  private int m_PlayerTeamId;
  /// <summary>
  /// Tracks the BGM now playing, so the last-minute track starts only once. WaitForPlayers sets it
  /// to Battle_Main.
  /// </summary>
  private CAdxManager.ECommonBGM m_CurrentBGM;
  /// <summary>
  /// Makes the last-minute sound effect play only once per match; Start resets it.
  /// </summary>
  private bool m_bPlayedLast1MinSe;
  /// <summary>
  /// Cue passed to CAdxManager.PlaySE the first time a minute or less remains.
  /// </summary>
  private const int CueId_Last1Min = 10035;
  /// <summary>
  /// Set only by RPC_AllUserStart; non-master clients stay in the WaitForPlayers loop until it
  /// becomes true.
  /// </summary>
  private bool allPlayerStart;
  /// <summary>
  /// Set by the first ErrorDialogOpen call so that later failures do not stack more windows.
  /// </summary>
  private bool isAlreadyOpenWindow;

  public CGameInfoOnline_BattleRoyal()
  {
  }

  /// <summary>
  /// Before the match is in progress, all damage is disabled. A pawn hit by its own attack (the
  /// same object as the instigator) gets EnableButNoDamage instead of Disable. Anything else,
  /// including non-pawn targets where the cast gives null, gets Enable.
  /// </summary>
  public override ETakeDamageLevel CheckTakeDamageLevel(
    ITakeDamageObject i_Damaged,
    ref SDamageInfo i_Info)
  {
    if (!this.IsMatchInProgress)
      return ETakeDamageLevel.Disable;
    APawn damagedPawn = i_Damaged as APawn;
    if (damagedPawn != null && i_Info.instigatorPawn != null && object.ReferenceEquals(damagedPawn, i_Info.instigatorPawn))
      return ETakeDamageLevel.EnableButNoDamage;
    return ETakeDamageLevel.Enable;
  }

  /// <summary>
  /// Called once from SetupSceneCoroutine after the HUD exists. It works on CUIInGameHud.Current
  /// rather than the hud parameter: it sets the ready-go text from the rule data and hides team
  /// icons, gauges and the chat button.
  /// </summary>
  protected virtual void InitHud(CUIInGameHud hud)
  {
    string readyGoGameModeText = SingleGameRuleExtraData.GetReadyGoGameModeText(this.GRI.GRD.GameRuleData);
    CUIInGameHud.Current.SetCutInAnimText(readyGoGameModeText);
    CUIInGameHud.Current.UITop.ShowTeamIcons = false;
    CUIInGameHud.Current.UITop.HideGauges();
    CUIInGameHud.Current.m_UIChatButton.gameObject.SetActive(false);
  }

  /// <summary>
  /// Called every frame from Update, so the top bar mirrors the replicated TimeRemain, including
  /// values extrapolated locally between server updates.
  /// </summary>
  protected virtual void UpdateHud(CUIInGameHud hud)
  {
    hud.UITop.SetTimeLimit(this.GRI.GRD.TimeRemain);
  }

  /// <summary>
  /// Decided only by the local user's BattleRanking; i_TeamID is not read. Ranking 1 gives Win, 0
  /// gives Draw, and any other value (2, 5 or negative) gives Lose. With no replication data the
  /// result is also Lose.
  /// </summary>
  public override EBattleResult GetBattleResult(int i_TeamID)
  {
    IUserReplicationData myUserReplicationData = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
    if (myUserReplicationData != null)
    {
      if (myUserReplicationData.BattleRanking == 1)
        return EBattleResult.Win;
      if (myUserReplicationData.BattleRanking == 0)
        return EBattleResult.Draw;
      return EBattleResult.Lose;
    }
    return EBattleResult.Lose;
  }

  protected override void Awake()
  {
    base.Awake();
  }

  /// <summary>
  /// Resets the per-match flags and registers the network listeners that OnDestroy removes again.
  /// </summary>
  protected override void Start()
  {
    CMonoSingleton<CUIManager>.Instance.StaticCanvas.StartCount();
    base.Start();
    this.m_bPlayedLast1MinSe = false;
    this.RegisterNetworkCallback();
    this.allPlayerStart = false;
    this.isAlreadyOpenWindow = false;
  }

  /// <summary>
  /// The HUD refresh is skipped while no HUD exists, for example before the scene's UI has loaded.
  /// </summary>
  protected override void Update()
  {
    base.Update();
    CUIInGameHud hud = CUIInGameHud.Current;
    if (hud == null)
      return;
    this.UpdateHud(hud);
  }

  protected override void OnDestroy()
  {
    this.UnregisterNetworkCallback();
    base.OnDestroy();
  }

  /// <summary>
  /// Limits a score to the range 0 to MaxScore. With MaxScore 100, -5 gives 0, 130 gives 100 and 42
  /// stays 42.
  /// </summary>
  private int ClampScore(int i_Score)
  {
    if (i_Score < 0)
      return 0;
    if (i_Score > this.GRI.GRD.GameRuleData.MaxScore)
      return this.GRI.GRD.GameRuleData.MaxScore;
    return i_Score;
  }

  /// <summary>
  /// CheckDownScore decides whether the down counts and how many points it is worth. The instigator
  /// and the downed pawn are updated independently, so a down with no instigator PRI still raises
  /// the victim's DownedCount. Each counter is read from PRD, incremented and written back with
  /// ENetTargets.All.
  /// </summary>
  protected override void ScoreDown(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
  {
    if (!this.IsMatchInProgress)
      return;
    APawn instigatorPawn = i_Info.instigatorPawn;
    APawn downedPawn = i_Downed as APawn;
    AGameInfoInGame.EKilledObjectType typeKilledObj;
    bool noScore;
    int score;
    this.CheckDownScore(i_Downed, ref i_Info, out typeKilledObj, out noScore, out score);
    if (noScore)
      return;
    CPawnReplicationInfo instigatorPRI = instigatorPawn.IsNull() ? null : instigatorPawn.PRI;
    if (!instigatorPRI.IsNull())
    {
      instigatorPRI.SetDownCount(ENetTargets.All, instigatorPRI.PRD.DownCount + 1);
      instigatorPRI.SetScore(ENetTargets.All, instigatorPRI.PRD.Score + score);
    }
    CPawnReplicationInfo downedPRI = downedPawn.IsNull() ? null : downedPawn.PRI;
    if (downedPRI.IsNull())
      return;
    downedPRI.SetDownedCount(ENetTargets.All, downedPRI.PRD.DownedCount + 1);
  }

  /// <summary>
  /// CheckKillScore decides whether the kill scores and its point value. For human or bot victims,
  /// the instigator's kill, streak, headshot, weapon-type and class-skill counters are updated. For
  /// field objects, the total and per-object-type counters are updated. The instigator's score
  /// rises for every kind of kill. The victim, whatever its type, gets a death, ScoreDieHuman
  /// added, and its streak reset.
  /// </summary>
  protected override void ScoreKill(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
  {
    if (!this.IsMatchInProgress)
      return;
    APawn instigatorPawn = i_Info.instigatorPawn;
    APawn killedPawn = i_Killed as APawn;
    AGameInfoInGame.EKilledObjectType typeKilledObj;
    bool noScore;
    int score;
    this.CheckKillScore(i_Killed, ref i_Info, out typeKilledObj, out noScore, out score);
    if (noScore)
      return;
    CPawnReplicationInfo instigatorPRI = instigatorPawn != null ? instigatorPawn.PRI : null;
    if (instigatorPRI != null)
    {
      if (typeKilledObj == AGameInfoInGame.EKilledObjectType.HumanPlayer || typeKilledObj == AGameInfoInGame.EKilledObjectType.BotPlayer)
      {
        instigatorPRI.SetPlayerKillCount(ENetTargets.All, instigatorPRI.PRD.PlayerKillCount + 1);
        // Streak example: a streak of 2 with a best of 3 becomes streak 3, best 3. The next kill
        // makes it 4 with a best of 4.
        int killCountContinuous = instigatorPRI.PRD.PlayerKillCountContinuous + 1;
        int killCountContinuousMax = Math.Max(killCountContinuous, instigatorPRI.PRD.PlayerKillCountContinuousMax);
        instigatorPRI.SetPlayerKillCountContinuous(ENetTargets.All, killCountContinuous, killCountContinuousMax);
        IWeaponDef weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(i_Info.weaponId);
        // A weapon id with no definition is counted under EWeaponType.Unknown, so the per-weapon
        // counters still add up to the total.
        EWeaponType eWeaponType = CObjectExtension.IsNull<IWeaponDef>(weaponDef) ? EWeaponType.Unknown : weaponDef.WeaponType;
        // A head hit adds to both the overall headshot count and the headshot count for this
        // weapon type.
        if (CEnumExtension.HasFlag((Enum) i_Info.eDamageAttrs, (Enum) EDamageAttr.Humanoid_Head))
        {
          instigatorPRI.SetPlayerKillCountHeadShot(ENetTargets.All, instigatorPRI.PRD.PlayerKillCountHeadShot + 1);
          instigatorPRI.SetPlayerKillCountHeadShotWeaponType(ENetTargets.All, eWeaponType, instigatorPRI.PRD.GetPlayerKillCountHeadShotWeaponType(eWeaponType) + 1);
        }
        instigatorPRI.SetPlayerKillCountWeaponType(ENetTargets.All, eWeaponType, instigatorPRI.PRD.GetPlayerKillCountWeaponType(eWeaponType) + 1);
        // Kills carrying the mine flag or the in-cloaking flag count as class-skill kills; either
        // flag is enough.
        if (CEnumExtension.HasFlag((Enum) i_Info.eDamageAttrs, (Enum) EDamageAttr.Flag_Mine) || CEnumExtension.HasFlag((Enum) i_Info.eDamageAttrs, (Enum) EDamageAttr.Flag_InCloaking))
          instigatorPRI.SetClassSkillKillCount(ENetTargets.All, instigatorPRI.PRD.ClassSkillKillCount + 1);
      }
      else if (typeKilledObj == AGameInfoInGame.EKilledObjectType.FieldObject)
      {
        instigatorPRI.SetFieldObjectKillCount(ENetTargets.All, instigatorPRI.PRD.FieldObjectKillCount + 1);
        CFieldObject fobj = killedPawn as CFieldObject;
        // A field-object kill whose pawn is not a CFieldObject is counted under
        // EFieldObjectType.Unknown.
        EFieldObjectType fobjType = CObjectExtension.IsNull<CFieldObject>(fobj) ? EFieldObjectType.Unknown : fobj.ObjectType;
        instigatorPRI.SetFieldObjectKillCountFObjType(ENetTargets.All, fobjType, instigatorPRI.PRD.GetFieldObjectKillCountFObjType(fobjType) + 1);
      }
      instigatorPRI.SetScore(ENetTargets.All, instigatorPRI.PRD.Score + score);
    }
    CPawnReplicationInfo killedPRI = killedPawn != null ? killedPawn.PRI : null;
    if (killedPRI == null)
      return;
    killedPRI.SetDeathCount(ENetTargets.All, killedPRI.PRD.DeathCount + 1);
    killedPRI.SetScore(ENetTargets.All, killedPRI.PRD.Score + this.GRI.GRD.GameRuleData.ScoreDieHuman);
    // The streak drops to 0 while the best-streak value is passed through unchanged.
    killedPRI.SetPlayerKillCountContinuous(ENetTargets.All, 0, killedPRI.PRD.PlayerKillCountContinuousMax);
  }

  /// <summary>
  /// Only damage to a CPlayerPawn scores. The damage is cast to int and added to the instigator's
  /// score, so 12.8 damage adds 12.
  /// </summary>
  protected override void ScoreDamage(ITakeDamageObject i_Damaged, ref SDamageInfo i_Info)
  {
    if (!this.IsMatchInProgress)
      return;
    APawn instigatorPawn = i_Info.instigatorPawn;
    if (!(i_Damaged as APawn is CPlayerPawn))
      return;
    CPawnReplicationInfo instigatorPRI = instigatorPawn.IsNull() ? null : instigatorPawn.PRI;
    if (instigatorPRI.IsNull())
      return;
    instigatorPRI.SetScore(ENetTargets.All, instigatorPRI.PRD.Score + (int) i_Info.damage);
  }

  /// <summary>
  /// Sent by the server to the other peers when its clock reaches zero, and ignored on the server
  /// itself. Clients set m_bMatchEnd and adopt the server's final TimeRemain locally, replacing
  /// their own extrapolated value.
  /// </summary>
  [PunRPC]
  [RPC]
  protected void RPC_SetMatchEnd(float i_TimeRemain)
  {
    if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
      return;
    this.m_bMatchEnd = true;
    this.GRI.SetTimeRemain(ENetTargets.Local, i_TimeRemain);
  }

  protected override void StartMatch()
  {
    base.StartMatch();
  }

  protected override void EndMatch()
  {
    base.EndMatch();
  }

  /// <summary>
  /// All three listeners are added on every peer; UnregisterNetworkCallback removes them in
  /// OnDestroy.
  /// </summary>
  private void RegisterNetworkCallback()
  {
    CNetworkManager.EventPlayerConnected.AddListener(new UnityAction<object>(this.OnTALLERIAPlayerConnected));
    CNetworkManager.EventPlayerDisconnected.AddListener(new UnityAction<object>(this.OnTALLERIAPlayerDisconnected));
    CNetworkManager.EventDisconnectedFromServer.AddListener(new UnityAction(this.OnTALLERIADisconnectedFromServer));
  }

  /// <summary>
  /// Skipped once CNetworkManager reports IsAppQuitted, so Instance is not touched during shutdown.
  /// RemoveListener matches a new UnityAction built from the same instance method, so the listeners
  /// added earlier are found. The server removes the two player events, and other peers remove the
  /// disconnect event.
  /// </summary>
  private void UnregisterNetworkCallback()
  {
    if (CMonoSingleton<CNetworkManager>.IsAppQuitted)
      return;
    if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
    {
      CNetworkManager.EventPlayerConnected.RemoveListener(new UnityAction<object>(this.OnTALLERIAPlayerConnected));
      CNetworkManager.EventPlayerDisconnected.RemoveListener(new UnityAction<object>(this.OnTALLERIAPlayerDisconnected));
    }
    else
      CNetworkManager.EventDisconnectedFromServer.RemoveListener(new UnityAction(this.OnTALLERIADisconnectedFromServer));
  }

  /// <summary>
  /// A dedicated server skips the base login entirely; all other modes run it to completion.
  /// </summary>
  protected override IEnumerator LoginCoroutine()
  {
    if (CMonoSingleton<CNetworkManager>.Instance.NetMode != ENetMode.DedicatedServer)
      yield return this.StartCoroutine(base.LoginCoroutine());
  }

  /// <summary>
  /// Points the camera's reset target at the middle of the field grid, half of each area dimension.
  /// The user's TeamId doubles as the spawn index. An index outside the spawn array, such as -1 or
  /// one at or past its length, is replaced by a random valid index, because Random.Range with ints
  /// excludes the upper bound. AI parameters are loaded only when not already set.
  /// </summary>
  protected override IEnumerator SetupCharactersCoroutine()
  {
    SIVectorXZ areaSize = this.FieldGrid.AreaSize;
    Vector3 lookAtLocation = new Vector3(areaSize.x / 2, 0.0f, areaSize.z / 2);
    CCameraController cameraController = Object.FindObjectOfType<CCameraController>();
    cameraController.ResetLookAtLocation = lookAtLocation;
    cameraController.HasResetLookAtLocation = true;
    if (this.cso_AIParams == null)
      this.cso_AIParams = CMonoSingleton<CResourceManager>.Instance.Load<CSO_AIParams>("ScriptableObjects/AIParams/AIParams");
    IUserReplicationData myUserReplicationData = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
    int spawnIndex = myUserReplicationData.TeamId;
    if (spawnIndex < 0 || spawnIndex >= this.SpawnPoints.Length)
      spawnIndex = Random.Range(0, this.SpawnPoints.Length);
    CSpawnPoint spawnPoint = this.SpawnPoints[spawnIndex];
    CPlayerPawn playerPawn = this.InstantiateHumanPlayerPawn(spawnPoint, myUserReplicationData);
    this.m_PlayerTeamId = myUserReplicationData.TeamId;
    this.m_LocalPlayerController = playerPawn.GetComponent<APawnController>();
    yield break;
  }

  /// <summary>
  /// After the base setup, it polls every 0.2 seconds until the HUD exists, so InitHud never runs
  /// against a null HUD.
  /// </summary>
  protected override IEnumerator SetupSceneCoroutine()
  {
    yield return this.StartCoroutine(base.SetupSceneCoroutine());
    while (CUIInGameHud.Current == null)
      yield return new WaitForSeconds(0.2f);
    this.InitHud(CUIInGameHud.Current);
  }

  /// <summary>
  /// The loop runs only while the start animation is still playing and the HUD does not yet report
  /// CanGameStart, so either condition ends the wait. A dedicated server has no HUD and waits a
  /// fixed 4.7 seconds instead.
  /// </summary>
  protected override IEnumerator WaitForMatchCoroutine()
  {
    if (CMonoSingleton<CNetworkManager>.Instance.NetMode != ENetMode.DedicatedServer)
    {
      CUIInGameHud hud = CUIInGameHud.Current;
      if (hud != null)
      {
        hud.PlayCutInAnimation(CUIInGameHud.ECutInAnim.BattleRoyalGameStart);
        while (!hud.IsCutInAnimationEnded(CUIInGameHud.ECutInAnim.BattleRoyalGameStart) && !hud.CanGameStart)
          yield return null;
        hud.StopCutInAnimation(CUIInGameHud.ECutInAnim.BattleRoyalGameStart);
      }
    }
    else
      yield return new WaitForSeconds(4.7f);
  }

  /// <summary>
  /// Every frame, TimeRemain is reduced by the frame's deltaTime. The server broadcasts only when
  /// the whole-second value changes. For example, 10.02 to 9.99 goes from 10 to 9 and is sent to
  /// All, while 9.99 to 9.97 stays 9 and is set only locally. Clients extrapolate locally between
  /// these updates. The int cast truncates toward zero, so 0.4 and -0.01 both read as 0.
  /// </summary>
  protected override IEnumerator MatchInProgressCoroutine()
  {
    while (!this.IsMatchEnd)
    {
      if ((double) this.GRI.GRD.TimeRemain >= 0.0)
      {
        int prevSecond = (int) this.GRI.GRD.TimeRemain;
        float timeRemain = this.GRI.GRD.TimeRemain - Time.deltaTime;
        int nextSecond = (int) timeRemain;
        if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
          this.GRI.SetTimeRemain(prevSecond == nextSecond ? ENetTargets.Local : ENetTargets.All, timeRemain);
        else
          this.GRI.SetTimeRemain(ENetTargets.Local, timeRemain);
        // Only the server ends the match here. Clients keep looping until the RPC_SetMatchEnd they
        // receive makes IsMatchEnd true.
        if ((double) this.GRI.GRD.TimeRemain <= 0.0 && CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
          this.NetworkView.RPC("RPC_SetMatchEnd", ENetTargets.Others, false, new object[1]
          {
            this.GRI.GRD.TimeRemain
          });
          break;
        }
        CUIInGameHud hud = CUIInGameHud.Current;
        // The countdown cut-in is started again each time the previous one has finished, while 5
        // seconds or less remain.
        if (hud != null && (double) this.GRI.GRD.TimeRemain <= 5.0 && hud.IsCutInAnimationEnded(CUIInGameHud.ECutInAnim.CountDown))
          hud.PlayCutInAnimation(CUIInGameHud.ECutInAnim.CountDown);
        if ((double) this.GRI.GRD.TimeRemain <= 60.0)
        {
          if (this.m_CurrentBGM != CAdxManager.ECommonBGM.Battle_Last1min)
          {
            CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.Battle_Last1min, true);
            this.m_CurrentBGM = CAdxManager.ECommonBGM.Battle_Last1min;
          }
          if (!this.m_bPlayedLast1MinSe)
          {
            CMonoSingleton<CAdxManager>.Instance.PlaySE(CueId_Last1Min);
            this.m_bPlayedLast1MinSe = true;
          }
        }
      }
      yield return null;
    }
  }

  /// <summary>
  /// On clients, the result picks the cut-in animation (a story variant when the story id is
  /// nonzero) and the result BGM. An enum value outside the three cases throws. Stats, result
  /// parameters and the async save are started before the animation, so saving overlaps with it.
  /// </summary>
  protected override IEnumerator WaitForGameEndCoroutine()
  {
    if (CMonoSingleton<CNetworkManager>.Instance.NetMode != ENetMode.DedicatedServer)
    {
      CUIInGameHud hud = CUIInGameHud.Current;
      hud.UIInformation.ClearMessage();
      hud.ShowDialog(CUIInGameHud.EDialog.None);
      EBattleResult battleResult = this.GetBattleResult(this.m_PlayerTeamId);
      int gameRuleId;
      int storyId;
      CMonoSingleton<CSystemManager>.Instance.GameConfig.GetCurrentGameRuleAndStoryID(out gameRuleId, out storyId);
      bool isValidStoryId = storyId != 0;
      CUIInGameHud.ECutInAnim eAnim;
      switch (battleResult)
      {
        case EBattleResult.Win:
          eAnim = !isValidStoryId ? CUIInGameHud.ECutInAnim.Win : CUIInGameHud.ECutInAnim.StoryWin;
          CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.Result_Win, false);
          break;
        case EBattleResult.Draw:
          eAnim = CUIInGameHud.ECutInAnim.Draw;
          CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.Result_Draw, false);
          break;
        case EBattleResult.Lose:
          eAnim = !isValidStoryId ? CUIInGameHud.ECutInAnim.Lose : CUIInGameHud.ECutInAnim.StoryLose;
          CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.Result_Lose, false);
          break;
        default:
          throw new Exception("BattleResult Invalid : " + battleResult);
      }
      this.UpdateUserStatsData();
      this.GenerateResultParameter();
      this.OnBeforeSave();
      CMonoSingleton<CSaveDataManager>.Instance.SaveUserDataAsync();
      // Timestamp used to keep the result on screen for at least 2 seconds, however short the
      // animation is.
      float animStartTime = Time.time;
      if (hud.PlayCutInAnimation(eAnim))
      {
        float duration = 0.0f;
        // The animation wait is capped at 10 seconds of accumulated frame time, so an animation
        // that never reports its end cannot hang the game end.
        while (!hud.IsCutInAnimationEnded(eAnim))
        {
          duration += Time.deltaTime;
          if ((double) duration >= 10.0)
            break;
          yield return null;
        }
      }
      float animElapsedTime = Time.time - animStartTime;
      // Pads the total to 2 seconds. An animation that took 0.5 seconds adds 1.5 seconds of
      // waiting; one that took 3 seconds adds none.
      float waitTime = Mathf.Clamp((float) (2.0 - (double) animElapsedTime), 0.0f, 2f);
      yield return new WaitForSeconds(waitTime);
      yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.Black, 0.25f, false, 0.0f, null);
      // The scene end waits for the save started earlier to finish, after the screen has faded to
      // black.
      while (CMonoSingleton<CSaveDataManager>.Instance.IsUserDataProcessing)
        yield return null;
    }
    else
    {
      // A dedicated server waits 3 seconds, or 6.5 seconds when the match ended because time ran
      // out.
      float waitTime = 3f;
      if ((double) this.GRI.GRD.TimeRemain <= 0.0)
        waitTime += 3.5f;
      yield return new WaitForSeconds(waitTime);
    }
  }

  public override void OnExitScene()
  {
    CMonoSingleton<CAdxManager>.Instance.StopBGM();
  }

  /// <summary>
  /// Forwards to the base implementation; this is the method registered for player-disconnected
  /// events.
  /// </summary>
  protected void OnTALLERIAPlayerDisconnected(object i_Player)
  {
    base.OnTALLERIAPlayerDisconnected(i_Player);
  }

  private void OnTALLERIAPlayerConnected(object i_Player)
  {
  }

  /// <summary>
  /// Outside a room, the error window opens and the coroutine yields forever, so the match flow
  /// never goes on. Clients first poll every 0.1 seconds for their own replication info and
  /// announce InGame to all peers. Every peer then loops every 0.25 seconds until the game rule
  /// data reports IsInitDataBattleRoyal.
  /// </summary>
  protected override IEnumerator WaitForOtherPlayersLogin()
  {
    CNetworkManager netMan = CMonoSingleton<CNetworkManager>.Instance;
    if (!netMan.IsInRoom)
    {
      this.ErrorDialogOpen();
      while (true)
        yield return null;
    }
    else
    {
      if (netMan.NetMode != ENetMode.DedicatedServer)
      {
        CUserReplicationInfo myUri = null;
        do
        {
          myUri = netMan.GetMyUserReplicationInfo();
          if (myUri.IsNull())
            yield return new WaitForSeconds(0.1f);
        }
        while (myUri.IsNull());
        myUri.SetUserState(ENetTargets.All, EUserState.InGame);
      }
      float checkTime = Time.realtimeSinceStartup - CGameInfoOnline.MatchingStartTime;
      StaticDebugIngamePanel.DebugFase1Time = checkTime;
      bool allOk = false;
      int count = 0;
      bool sendGRD = false;
      while (!this.GRI.GRD.IsInitDataBattleRoyal)
      {
        // Until it has sent the rule data, the server checks each pass whether every user is
        // InGame, counting the users that are.
        if (netMan.IsServer && !sendGRD)
        {
          allOk = true;
          count = 0;
          netMan.ForEachURI(uri =>
          {
            if (uri.URD.UserState != EUserState.InGame)
            {
              allOk = false;
              return true;
            }
            ++count;
            return true;
          }, true, false);
          // Once BattleRoyalSceneChangeTime has passed since matching started, users still not
          // InGame have their Photon objects destroyed and their connection closed, and setup goes
          // ahead anyway.
          if ((double) Time.realtimeSinceStartup - CGameInfoOnline.MatchingStartTime >= CMonoSingleton<CWebRequestManager>.Instance.BattleRoyalSceneChangeTime)
          {
            netMan.ForEachURI(uri =>
            {
              if (uri.URD.UserState != EUserState.InGame)
              {
                PhotonPlayer player = CNetworkSubsystem_Photon.GetPlayer(uri.URD.UserId.ToString());
                if (player != null)
                {
                  PhotonNetwork.DestroyPlayerObjects(player);
                  PhotonNetwork.CloseConnection(player);
                }
              }
              return true;
            }, true, false);
            allOk = true;
          }
          if (allOk)
          {
            // Rule, map ids, time limit and both team scores come from the Photon room and rule
            // definition. They are set locally first, then broadcast buffered so that peers
            // joining later also receive them. sendGRD makes this happen once.
            IGameRuleDef gameRuleDef = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(TALLERIAPhotonExtensions.GetRuleId(PhotonNetwork.room));
            this.GRI.SetGameRuleValues(ENetTargets.Local, gameRuleDef);
            this.GRI.SetBaseMapId(ENetTargets.Local, 0, TALLERIAPhotonExtensions.GetMapIdTeam0(PhotonNetwork.room));
            this.GRI.SetBaseMapId(ENetTargets.Local, 1, TALLERIAPhotonExtensions.GetMapIdTeam1(PhotonNetwork.room));
            this.GRI.SetTimeRemain(ENetTargets.Local, gameRuleDef.GameRuleData.TimeLimit);
            this.GRI.SetScore(ENetTargets.Local, 0, gameRuleDef.GameRuleData.MaxScore);
            this.GRI.SetScore(ENetTargets.Local, 1, gameRuleDef.GameRuleData.MaxScore);
            this.GRI.BroadcastAllValuesToClients(ENetTargets.AllBuffered);
            sendGRD = true;
          }
        }
        yield return new WaitForSeconds(0.25f);
      }
      // Only the server fills count, so on clients it stays 0 and this single-player check applies
      // only on the server, outside the editor.
      if (count == 1 && !Application.isEditor)
      {
        this.ErrorDialogOpen();
        while (true)
          yield return null;
      }
      else
      {
        // Restarts the matching clock so the WaitForPlayers timeout is measured from the end of
        // this phase.
        CGameInfoOnline.MatchingStartTime = Time.realtimeSinceStartup;
      }
    }
  }

  /// <summary>
  /// The expected player count is the number of users in the InGame state. Being alone outside the
  /// editor opens the error window and stops the flow.
  /// </summary>
  protected override IEnumerator WaitForPlayers()
  {
    int rnd = Random.Range(0, 1);
    int cueId = 19 + rnd;
    CMonoSingleton<CAdxManager>.Instance.PlayBGM(cueId, true, null, null);
    this.m_CurrentBGM = CAdxManager.ECommonBGM.Battle_Main;
    int maxPlayerCount = 0;
    CMonoSingleton<CNetworkManager>.Instance.ForEachURI(uri =>
    {
      if (uri.URD.UserState == EUserState.InGame)
        ++maxPlayerCount;
      return true;
    }, true, true);
    if (maxPlayerCount == 1 && !Application.isEditor)
    {
      this.ErrorDialogOpen();
      while (true)
        yield return null;
    }
    else
    {
      float checkTime = Time.realtimeSinceStartup - CGameInfoOnline.MatchingStartTime;
      StaticDebugIngamePanel.DebugFase2Time = checkTime;
      int playerCount = 0;
      bool notHost = false;
      Debug.Log("Wait for players....");
      while (true)
      {
        yield return new WaitForSeconds(0.1f);
        if (PhotonNetwork.isMasterClient)
        {
          playerCount = 0;
          foreach (ISceneObject sceneObject in this.SceneObjects)
          {
            if (sceneObject is CPlayerPawn)
              ++playerCount;
          }
          // The master stops waiting once as many CPlayerPawn scene objects exist as users were
          // InGame, or when the scene-change timeout passes.
          if (maxPlayerCount <= playerCount || (double) Time.realtimeSinceStartup - CGameInfoOnline.MatchingStartTime >= CMonoSingleton<CWebRequestManager>.Instance.BattleRoyalSceneChangeTime)
            break;
        }
        else
        {
          if (this.allPlayerStart)
            break;
          // Non-master clients get 10 extra seconds beyond the master's timeout before they treat
          // the host as lost.
          if ((double) Time.realtimeSinceStartup - CGameInfoOnline.MatchingStartTime >= CMonoSingleton<CWebRequestManager>.Instance.BattleRoyalSceneChangeTime + 10.0)
          {
            notHost = true;
            break;
          }
        }
      }
      // If the master still counts only one pawn it stops with an error; otherwise it releases all
      // peers through GoToGame.
      if (PhotonNetwork.isMasterClient)
      {
        if (playerCount == 1 && !Application.isEditor)
        {
          this.ErrorDialogOpen();
          while (true)
            yield return null;
        }
        else
          this.GoToGame();
      }
      else if (notHost)
      {
        this.ErrorDialogOpen();
        while (true)
          yield return null;
      }
      // Reached by the master after GoToGame and by clients released through allPlayerStart.
      this.initPlayerPawnList();
    }
  }

  private void GoToGame()
  {
    if (!PhotonNetwork.isMasterClient)
      return;
    // AllBufferedViaServer also reaches the sender and is buffered, so the master and any later
    // joiner set allPlayerStart too.
    base.GetComponent<PhotonView>().RPC("RPC_AllUserStart", PhotonTargets.AllBufferedViaServer, new object[0]);
  }

  [PunRPC]
  public void RPC_AllUserStart()
  {
    this.allPlayerStart = true;
  }

  /// <summary>
  /// The passed i_Point is replaced by GetRandomUnusedSpawnPoint and used only to check that an
  /// unused point exists. LastSpawnPoint is then set from a separate call, just before Restart. It
  /// returns false when the controller has no pawn or no unused point is found.
  /// </summary>
  public override bool Respawn(APawnController i_Controller, CSpawnPoint i_Point)
  {
    if (i_Controller.Pawn == null)
      return false;
    i_Point = this.GetRandomUnusedSpawnPoint();
    if (i_Point == null)
      return false;
    i_Controller.Pawn.LastSpawnPoint = this.GetRandomUnusedSpawnPoint();
    i_Controller.Restart();
    return true;
  }

  /// <summary>
  /// Leaving the room leads to the same network error window and return home.
  /// </summary>
  private void OnLeftRoom()
  {
    this.ErrorDialogOpen();
  }

  /// <summary>
  /// Only the first call opens a window. Its OK button sends the player home through
  /// ForceGotoHome(false), with a black background fade behind the window.
  /// </summary>
  public void ErrorDialogOpen()
  {
    if (this.isAlreadyOpenWindow)
      return;
    this.isAlreadyOpenWindow = true;
    CUICmnMessageWin cmnMessageWinRef = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
    cmnMessageWinRef.BackgroundFadeToBlack = true;
    cmnMessageWinRef.OpenCommonWindowOk("ネットワークエラー", "ネットワークエラーが発生しました。\nホームに戻ります。", () => AGameInfo.Current.ForceGotoHome(false), string.Empty);
  }
}
