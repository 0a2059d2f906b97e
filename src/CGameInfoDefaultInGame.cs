/*
 * Base in-game game-info behaviour: it sets frame and network settings on Awake, runs respawn from
 * Update through an overridable hook, scales values by the base map's effect factors, and builds
 * the battle result for the result scene. At match end, GenerateResultParameter calls
 * SetupLocalResultParameter. That method walks each cached pawn replication record, builds a
 * CUserBattleResult for it through SetupUserResult, sums team scores, and copies the local
 * player's rewards, treasure boxes and newly opened characters. Subclasses supply mode rules by
 * overriding GetBattleResult, IsTargetPawn, UpdateRespawn and GetBackSceneName.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CGameInfoDefaultInGame : CGameInfoBase
{
    /// <summary>
    /// Character ids to report as newly opened. SetupLocalResultParameter reads them on a coop win
    /// by the local team leader and then sets the field to null, so a later call finds nothing to
    /// report.
    /// </summary>
    protected List<int> OpenCharaIdsForResult;

    #region 개량용
    public CGameInfoDefaultInGame()
    {
    }
    #endregion

    #region 개량용
    /// <summary>
    /// Replaces a zero base map id for either team with a fixed default id and leaves non-zero ids
    /// alone. The settings come by ref, so the caller's struct is the one changed.
    /// </summary>
    protected void GameSettingsFix0129(ref CGameConfig.CGameSettings gameSettings)
    {
        if (gameSettings.baseMapIdTeam0 == 0)
        {
            gameSettings.baseMapIdTeam0 = 100020101;
        }
        if (gameSettings.baseMapIdTeam1 == 0)
        {
            gameSettings.baseMapIdTeam1 = 100020101;
        }
    }
    #endregion

    // 스폰 포인트의 중심을 맞추기 위한 오프셋 (현재 맵에선 0,0)
    protected SIVectorXZ extraSpawnPointOffset = new SIVectorXZ(0, 0);

    #region Common
    protected override void Awake()
    {
        base.Awake();
        // While in game, a Photon connection failure sends the player back to home.
        CMonoSingleton<CNetworkSubsystem_Photon>.Instance.GoToHomeOnConnectionFail = true;
        Resources.UnloadUnusedAssets();
        // vSync is turned off so that the 60 fps targetFrameRate set next takes effect; NeverSleep
        // keeps the screen awake during play.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    protected void DestroyUseMapInfo()
    {
        // Clears both team map slots, indexes 0 and 1; SafeDestroy takes each slot by ref.
        for (int i = 0; i < 2; ++i)
            SafeDestroy(ref m_MapInfo[i]);
    }

    /// <summary>
    /// Returns a list with at most one entry, the effect of the team's base map definition. The
    /// list is empty when no definition exists for the team's base map id.
    /// </summary>
    private List<SMapEffectInfo> GetMapEffect(int i_TeamId)
    {
        var baseList = new List<SMapEffectInfo>(1);
        {
            var baseDef = CResourceManager.Instance.DB.GetBaseMapDef(GRI.GRD.GetBaseMapId(i_TeamId));
            if (baseDef != null)
                baseList.Add(baseDef.MapEffectInfo);
        }
        return baseList;
    }

    /// <summary>
    /// 맵 효과에 따른 조정 팩터를 더해줌. 
    /// </summary>
    public float GetMapEffectFactor(int i_TeamId, EMapEffectType i_eEffect)
    {
        // Factors combine around 1: each matching effect adds its factor minus 1, and 1 is added
        // back at the end. A matching factor of 1.2 gives 0.2 + 1 = 1.2; with no match the result
        // is exactly 1, meaning no adjustment.
        float fResult = 0.0f;        // 보정 없음
        foreach (var var in GetMapEffect(i_TeamId))
        {
            if (var.eEffectType == i_eEffect)
                fResult += (var.fEffectFactor - 1.0f);
        }
        fResult += 1.0f;
        return fResult;
    }
    #endregion

    #region respawn
    protected virtual void UpdateRespawn()
    {
    }

    public virtual void InformDownAnimationEnd(APawnController i_Controller)
    {
    }
    #endregion

    #region Result
    /// <summary>
    /// Default reports Lose for any team; SetupLocalResultParameter uses the value for the local
    /// team.
    /// </summary>
    public virtual EBattleResult GetBattleResult(int i_TeamID)
    {
        return EBattleResult.Lose;
    }
    #endregion

    /// <summary>
    /// Default treats no pawn as a target.
    /// </summary>
    public virtual bool IsTargetPawn(APawn i_Pawn, bool isScoreCheck = false)
    {
        return false;
    }

    #region Common
    protected override void Start()
    {
        base.Start();

        // Flags the game as in-game only after base Start has run.
        GameDef.IsInGame = true;

    }

    protected virtual void Update()
    {
        // Runs every frame; UpdateRespawn is empty here, so respawn timing depends entirely on
        // overrides.
        UpdateRespawn();
    }

    protected virtual void OnGUI()
    {

    }

    protected virtual void OnBeforeSave()
    {

    }
    #endregion

    #region Data to Result
    protected virtual void SetupLocalResultParameter(out CBattleResult o_ResultParam)
    {
        o_ResultParam = new CBattleResult();
        // The local outcome is computed once and reused below for the coop team-leader check.
        o_ResultParam.localResult = GetBattleResult(LocalPlayerTeamId);
        // Experience before the match, read from save data and truncated to int.
        o_ResultParam.localBeforeExp = (int)CMonoSingleton<CSaveDataManager>.Instance.UserData.Exp;
        o_ResultParam.localRewards = new List<IReward>();
        o_ResultParam.localTreasureBoxes = new List<CUserReplicationData.TreasureDropResult>();
        o_ResultParam.gameMode = GRI.GRD.GameRuleData.GameMode;
        o_ResultParam.isCoopGame = IsCoopGame;
        o_ResultParam.userResultDictionary = new Dictionary<SUserId, CUserBattleResult>();
        o_ResultParam.backScene = GetBackSceneName();
        o_ResultParam.openCharacterIdList = new List<int>();

        // Outside AllOutWar, team scores start at 0 and the loop adds each user's score. In
        // AllOutWar each team gets MaxScore minus the score GRD holds for the other team index, so
        // MaxScore 100 with index 1 at 30 gives team 0 a score of 70.
        if (o_ResultParam.gameMode != EGameMode.AllOutWar)
        {
            o_ResultParam.scoreTeam0 = 0;
            o_ResultParam.scoreTeam1 = 0;
        }
        else
        {
            o_ResultParam.scoreTeam0 = GRI.GRD.GameRuleData.MaxScore - GRI.GRD.GetScore(1);
            o_ResultParam.scoreTeam1 = GRI.GRD.GameRuleData.MaxScore - GRI.GRD.GetScore(0);
        }

        // localUserId stays Empty unless the local controller has a pawn with a PRI; each record's
        // id is compared with it to find the local player.
        SUserId localUserId = SUserId.Empty;
        if (LocalPlayerController != null && LocalPlayerController.Pawn != null && LocalPlayerController.Pawn.PRI != null)
        {
            localUserId = ReplicationDataCache.Instance.LocalReplicationData.UserId;
        }

        foreach (var prd in ReplicationDataCache.Instance.PawnReplicationDataList)
        {
            IPawnReplicationData pawnData = prd;
            SUserId prdUserId = pawnData.UserId;
            // A record whose user data isn't in the network manager's cache is skipped entirely:
            // it gets no result entry and adds no score.
            IUserReplicationData urd = CMonoSingleton<CNetworkManager>.Instance.FindCachedURD(ref prdUserId, pawnData.IsBot);
            if (urd == null)
                continue;

            CUserBattleResult userResult;
            // The team id comes from the user data, not from the pawn record.
            SetupUserResult(out userResult, urd.TeamId, urd, pawnData, o_ResultParam.localResult);

            if (o_ResultParam.gameMode != EGameMode.AllOutWar)
            {
                // Only team ids 0 and 1 add to the sums; other ids are counted in neither.
                if (userResult.teamId == 0)
                {
                    o_ResultParam.scoreTeam0 += userResult.score;
                }
                else if (userResult.teamId == 1)
                {
                    o_ResultParam.scoreTeam1 += userResult.score;
                }
            }

            if (prd.UserId == localUserId)
            {
                // Each reward is copied field by field into a new CReward.
                if (urd.RewardList != null && urd.RewardList.Count > 0)
                {
                    foreach (CReward reward in urd.RewardList)
                    {
                        var localReward = new CReward();
                        localReward.eItemType = reward.ItemType;
                        localReward.itemId = reward.ItemId;
                        localReward.count = reward.Count;
                        o_ResultParam.localRewards.Add(localReward);
                    }
                }
                if (urd.TreasureBoxes != null && urd.TreasureBoxes.Count > 0)
                {
                    foreach (var treasureResult in urd.TreasureBoxes)
                    {
                        o_ResultParam.localTreasureBoxes.Add(treasureResult);
                    }
                }

                // Newly opened characters are listed only when the local player leads the team in
                // a coop game that was won. Ids the save data already has character data for are
                // skipped.
                if (IsCoopGame && urd.IsTeamLeader && o_ResultParam.localResult == EBattleResult.Win)
                {
                    var storyDef = CResourceManager.Instance.DB.GetDef<CStoryDef>(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId);
                    if (OpenCharaIdsForResult != null)
                    {
                        foreach (var charaId in OpenCharaIdsForResult)
                        {
                            var characterData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(charaId);
                            if (characterData != null)
                                continue;
                            o_ResultParam.openCharacterIdList.Add(charaId);
                        }
                        OpenCharaIdsForResult = null;
                    }
                }
            }

            // Dictionary.Add throws if two pawn records share a user id.
            o_ResultParam.userResultDictionary.Add(prd.UserId, userResult);
        }
    }

    /// <summary>
    /// Merges a user's replication data (appearance, boost items, level, win and loss totals) with
    /// the pawn record (team index, score, kills, deaths) into one result. It also adds a weapon
    /// degradation entry for each usable weapon slot.
    /// </summary>
    protected void SetupUserResult(out CUserBattleResult o_UserResult,
                int i_TeamId, IUserReplicationData i_Urd, IPawnReplicationData i_Prd, EBattleResult i_result = EBattleResult.Draw)
    {
        o_UserResult = new CUserBattleResult();
        o_UserResult.userId = i_Urd.UserId;
        {
            o_UserResult.charaId = i_Urd.InstantiateData.CharacterId;
            o_UserResult.charaLevel = i_Urd.InstantiateData.CharacterLevel;
            o_UserResult.clothesTopsId = i_Urd.InstantiateData.ClothesIdTops;
            o_UserResult.clothesBottomsId = i_Urd.InstantiateData.ClothesIdBottoms;
            o_UserResult.clothesAccessory0Id = i_Urd.InstantiateData.ClothesIdAccessory0;
            o_UserResult.clothesAccessory1Id = i_Urd.InstantiateData.ClothesIdAccessory1;
            // The list is created with capacity for BoostItemCount ids, which are filled in by
            // index.
            o_UserResult.boostItemIdList = new List<int>(i_Urd.EquipmentData.BoostItemCount);
            for (int i = 0; i < i_Urd.EquipmentData.BoostItemCount; ++i)
            {
                o_UserResult.boostItemIdList.Add(i_Urd.EquipmentData.GetBoostItemId(i));
            }
        }
        o_UserResult.teamId = i_TeamId;
        o_UserResult.teamPlayerIndex = i_Prd.TeamPlayerIndex;
        o_UserResult.score = i_Prd.Score;
        o_UserResult.playerName = i_Prd.PlayerName;
        o_UserResult.isBot = i_Prd.IsBot;
        // A parent user id is set only for bots; for human players it is Empty.
        o_UserResult.botParentUserId = o_UserResult.isBot ? i_Urd.BotUserDataUserId : SUserId.Empty;
        o_UserResult.deathCount = i_Prd.DeathCount;
        o_UserResult.playerKillCount = i_Prd.PlayerKillCount;
        o_UserResult.playerKillCountHeadShot = i_Prd.PlayerKillCountHeadShot;
        o_UserResult.playerKillCountContinuousMax = i_Prd.PlayerKillCountContinuousMax;
        o_UserResult.fieldObjectKillCount = i_Prd.FieldObjectKillCount;
        o_UserResult.totalWinCount = i_Urd.TotalWinCount;
        o_UserResult.totalLoseCount = i_Urd.TotalLoseCount;
        o_UserResult.localWeaponDegradationDictionary = new Dictionary<CPlayerPawn.EWeaponSlot, CCalculation_Weapon.CDegradation_Output>();
        o_UserResult.playerId = CNetworkManager.GetLongUserId(i_Urd.UserId);
        o_UserResult.isJoinClan = i_Urd.IsJoinClan;
        o_UserResult.playerLevel = i_Urd.UserLevel;

        // Walks every value of the weapon slot enum.
        foreach (CPlayerPawn.EWeaponSlot eSlot in Enum.GetValues(typeof(CPlayerPawn.EWeaponSlot)))
        {
            float fDecreaseBeforeValue = 0.0f, fDecreaseAfterValue = 0.0f;
            bool bIsDecreaseValueIsPercentBeforeValue = false;
            float fDecrease = 0.0f;
            float fDecreaseBeforeValue_Def = 0.0f;
            {
                // When GetSlotAfterData returns false, the before value falls back to the default
                // output and the percent flag is cleared.
                if (!i_Urd.GetSlotAfterData(eSlot, out fDecreaseBeforeValue, out bIsDecreaseValueIsPercentBeforeValue, out fDecreaseBeforeValue_Def))
                {
                    fDecreaseBeforeValue = fDecreaseBeforeValue_Def;
                    bIsDecreaseValueIsPercentBeforeValue = false;
                }
            }
            // The default value goes into the calculation input, while the possibly overridden
            // value is passed as the after value.
            fDecrease = fDecreaseBeforeValue_Def;
            fDecreaseAfterValue = fDecreaseBeforeValue;
            CUserReplicationData.WeaponSlotInfo slotInfo = i_Urd.GetSlotAfterDataInfo(eSlot);
            // A slot gets no entry if it has no slot info or its weapon id has no definition, so
            // the dictionary can hold fewer entries than there are slots.
            if (slotInfo != null)
            {
                var weaponDef = CResourceManager.Instance.DB.GetWeaponDef(slotInfo.m_WeaponId);
                if (weaponDef != null)
                {
                    // The weapon state is always Normal for this calculation.
                    var input = new CCalculation_Weapon.CDegradation_Input(weaponDef.Id, slotInfo.m_WeaponLevel, EWeaponState.Normal, fDecrease);
                    var result = new CCalculation_Weapon.CDegradation_Output(input, weaponDef, fDecreaseAfterValue, bIsDecreaseValueIsPercentBeforeValue);
                    o_UserResult.localWeaponDegradationDictionary.Add(eSlot, result);
                }
            }
        }
    }

    protected virtual void GenerateResultParameter()
    {
        CBattleResult resultParam;
        // The result is built first, then stored both for the result base and in
        // CBattleResult.Instance.
        SetupLocalResultParameter(out resultParam);
        CGameInfo_ResultBase.SetBattleResult(resultParam);
        CBattleResult.Instance = resultParam;
    }

    protected virtual string GetBackSceneName()
    {
        // Default back scene name used in the result.
        return "home";
    }
    #endregion

    #region Scene
    protected override List<string> SetupNextLoadScene()
    {
        // The only next scene to load is the result scene.
        var list = new List<string>();
        list.Add("result");
        return list;
    }
    #endregion

    #region Debug Command

    protected virtual void SetupDebugCommand()
    {
    }

    private void DebugCommand_PrintPlayerList(List<string> i_Args)
    {
    }

    private void DebugCommand_PrintPlayerInfo(List<string> i_Args)
    {
    }

    private void DebugCommand_PrintPlayerPRI(List<string> i_Args)
    {
    }

    private void DebugCommand_PrintFieldObjectInfo(List<string> i_Args)
    {
    }

    private void DebugCommand_ReinforceDumy(List<string> i_Args)
    {
    }
    #endregion

    #region 다맵맵
    /// <summary>
    /// 맵 들의 크기를 합산해 총 크기를 구함
    /// </summary>
    protected void calculateTotalMapSize()
    {

        int totalX = 0;
        int totalZ = 0;
        // Maps stack along z: the total width is the widest map and the depth is the sum. Sizes
        // (10,20) and (12,15) give (12,35).
        foreach (CUserMapInfo mapInfo in m_MapInfo)
        {
            totalX = Mathf.Max(mapInfo.mapSize.x, totalX);
            totalZ += mapInfo.mapSize.z;
        }

        totalMapSize = new SIVectorXZ(totalX, totalZ);
    }
    /// <summary>
    /// width에 따라 확장되는 scale만큼 수평이동
    /// </summary>
    protected void shiftMapHorizontalLocation(int targetMapIndex, int shiftScale, int centerX)
    {
        //최소값 이하면 쉬프트 무시
        if (shiftScale <= 0)
            return;

        //리스트 복사
        List<CFieldObject> shiftObjects = new List<CFieldObject>();
        shiftObjects.AddRange(m_MapInfo[targetMapIndex].FieldObjects);

        //각각 수평이동
        foreach (var shiftObj in shiftObjects)
        {
            // Every object moves right by shiftScale with z unchanged, except headquarters and
            // spawn points, which move to centerX. With shiftScale 3, x = 5 becomes 8.
            int x = shiftObj.GridXZ.x + shiftScale;
            int z = shiftObj.GridXZ.z;

            //거점위치는 특별하게 중앙
            if ((shiftObj.ObjectType == EFieldObjectType.Headquarters)||(shiftObj.ObjectType == EFieldObjectType.SpawnPoint))
                x = centerX;

            Debug.Log(string.Format("{0}berfore {1} after {2}", shiftObj.ObjectType, shiftObj.GridXZ.x, x));
            // Writes a new SIVectorXZ back to the object's grid position.
            shiftObj.GridXZ = new SIVectorXZ(x, z);
        }
    }
    #endregion
}
