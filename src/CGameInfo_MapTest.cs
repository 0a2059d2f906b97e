/*
 * Offline game-info variant for map testing that builds both teams' rosters and spawns their
 * pawns. SetupCharactersCoroutine puts the local player in team 0 slot 0. It fills the other slots
 * from the story definition chosen in the game settings, or with random bots when there is none.
 * It then walks both rosters, caching each entry and spawning a bot or human pawn at its spawn
 * point, one per frame. DebugFieldCameraTest separately shows a field camera prefab for a given
 * number of seconds, with fades.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CGameInfo_MapTest : CGameInfoOffline_AOW
{
    [SerializeField]
    GameObject          FieldCameraPrefab;
    /// <summary>
    /// Instance created by fieldCameraTest and destroyed when that coroutine ends.
    /// </summary>
    GameObject fieldCameraObj;

	/// <summary>
	/// Awake
	/// </summary>
	protected override void 	Awake()
	{
		base.Awake();
	}
	

	/// <summary>
	/// Start
	/// </summary>
	protected override void		Start()
	{
		base.Start();
	}

    
    protected override IEnumerator SetupCharactersCoroutine()
    {
        // Loads the AI parameters only when they are not set yet.
        if (cso_AIParams == null)
        {
            cso_AIParams = CResourceManager.Instance.Load<CSO_AIParams>("ScriptableObjects/AIParams/AIParams");
        }

        IGameRuleDef		gameRuleDef			= GameRuleDef;
        IGameRuleData		gameRuleData		= GRI.GRD.GameRuleData;
        CGameConfig.CGameSettings cGameSettings	= CSystemManager.Instance.GameConfig.m_GameSettings;
        CNetworkManager	netMan		= CNetworkManager.Instance;
        CDataBase		db			= CResourceManager.Instance.DB;

        // One work entry per team; its arrays are sized to the team's maximum, and any slot left
        // null is skipped during spawning.
        CGameInfoOffline.SSetupCharacterTeamWork[] aWorks = new CGameInfoOffline.SSetupCharacterTeamWork[2];
        for (int teamId = 0; teamId < aWorks.Length; ++teamId)
        {
            int maxPlayerCount	= gameRuleData.GetMaxPlayerCount(teamId);
            aWorks[teamId].maxPlayerCount = maxPlayerCount;
            aWorks[teamId].botReserveCount	= Mathf.Min(gameRuleData.GetBotPlayerReserveCount(teamId), maxPlayerCount);
            aWorks[teamId].aURDs			= new CUserReplicationData[maxPlayerCount];
            aWorks[teamId].aBotDefs		= new IBotDef[maxPlayerCount];
        }

        // Player
        CUserReplicationData urd	= CSaveDataManager.Instance.UserData.CreateURD();
        urd.m_TeamId				= 0;
        urd.m_TeamPlayerIndex		= 0;
        // The saved character id is validated for team 0 before use; the level comes from the
        // debug battle menu setting.
        urd.m_InstData.charaId = ValidateCharacterId(urd.m_InstData.charaId, urd.m_TeamId, false);
        urd.m_InstData.charaLevel = CGameInfo_DebugBattleMenu.CharaLv;
        aWorks[0].aURDs[0]			= urd;
        aWorks[0].aBotDefs[0]		= null;

        // Bots
        CStoryDef storyDef	= db.GetDef<CStoryDef>(cGameSettings.storyId);
        if (storyDef != null)
        {
            System.Func<int, CInGameSettings.CEntryCharacter> funcGetPlayerTeamEntryCharacer		= null;
            System.Func<CInGameSettings.CEntryCharacter, IBotDef> funcGetEntryCharacterDef	= null;
            funcGetPlayerTeamEntryCharacer	= (memberIndex) => { return storyDef.InGameSettings.PlayerTeam(memberIndex); };
            funcGetEntryCharacterDef		= (entryCharacter) => { return (entryCharacter == null) ? null : db.GetBotDef(entryCharacter.Id); };

            int maxMemberCount	= gameRuleDef.GameRuleData.GetMaxPlayerCount(0);
            // Member 0 is the local player, so story entries start at 1; an entry with no bot def
            // leaves its slot empty.
            for (int member = 1; member < maxMemberCount; ++member)
            {
                IBotDef botDef	= funcGetEntryCharacterDef(funcGetPlayerTeamEntryCharacer(member));
                if (botDef == null) { continue; }

                SUserId userId	= netMan.InstantiateBotUserReplicationInfo(botDef, 0);
                CUserReplicationData tmpUrd	= botDef.CreateURD(ref userId);
                tmpUrd.m_TeamId				= 0;
                tmpUrd.m_TeamPlayerIndex	= member;
                aWorks[0].aURDs[member]		= tmpUrd;
                aWorks[0].aBotDefs[member]	= botDef;
            }

            System.Func<int, CInGameSettings.CEntryCharacter> funcGetEnemyTeamEntryCharacer		= null;
            funcGetEnemyTeamEntryCharacer	= (memberIndex) => { return storyDef.InGameSettings.EnemyTeam(memberIndex); };

            maxMemberCount	= gameRuleDef.GameRuleData.GetMaxPlayerCount(1);
            int botReserveCount	= Mathf.Min(gameRuleDef.GameRuleData.GetBotPlayerReserveCount(1), maxMemberCount);
            int pass	= 0;
            // Two passes over team 1 share botReserveCount: pass 0 takes each story entry's own
            // bot def, pass 1 gives a random bot to slots whose entry is null. E.g. reserve 3 with
            // entries at members 0 and 1 places those two, then one random bot at the first member
            // without an entry. A slot whose entry has no bot def stays empty in both passes.
            while (0 < botReserveCount && pass < 2)
            {
                if (pass == 0) { funcGetEntryCharacterDef	= (entryCharacter) => { return (entryCharacter == null) ? null : db.GetBotDef(entryCharacter.Id); }; }
                else { funcGetEntryCharacterDef	= (entryCharacter) => { return (entryCharacter != null) ? null : db.GetBotDefRandom(gameRuleDef, 1); }; }
                // botReserveCount is decremented per bot placed, so a pass stops once the reserve is used up.
                for (int member = 0; member < maxMemberCount && botReserveCount > 0; ++member)
                {
                    IBotDef botDef	= funcGetEntryCharacterDef(funcGetEnemyTeamEntryCharacer(member));
                    if (botDef == null) { continue; }

                    SUserId userId	= netMan.InstantiateBotUserReplicationInfo(botDef, 0);
                    CUserReplicationData tmpUrd	= botDef.CreateURD(ref userId);
                    tmpUrd.m_TeamId				= 1;
                    tmpUrd.m_TeamPlayerIndex	= member;
                    aWorks[1].aURDs[member]		= tmpUrd;
                    aWorks[1].aBotDefs[member]	= botDef;
                    --botReserveCount;
                }
                ++pass;
            }
        }
        else
        {
            for (int teamId = 0; teamId < 2; ++teamId)
            {
                // Without a story every slot gets a random bot up to the reserve. Team 0's count
                // is raised by one because its slot 0 belongs to the player and is skipped; e.g.
                // reserve 2 and max 4 give bots in team 0 slots 1 and 2 and in team 1 slots 0 and
                // 1.
                int botCount					= Mathf.Min(gameRuleDef.GameRuleData.GetBotPlayerReserveCount(teamId), gameRuleDef.GameRuleData.GetMaxPlayerCount(teamId));
                if (teamId == 0) { ++botCount; }
                for (int member = 0; member < botCount && member < aWorks[teamId].aURDs.Length; ++member)
                {
                    if (teamId == 0 && member == 0) { continue; }

                    IBotDef botDef			= db.GetBotDefRandom(gameRuleDef, teamId);
                    SUserId userId			= netMan.InstantiateBotUserReplicationInfo(botDef, 0);
                    CUserReplicationData tmpUrd	= botDef.CreateURD(ref userId);
                    tmpUrd.m_TeamId				= teamId;
                    tmpUrd.m_TeamPlayerIndex	= member;
                    aWorks[teamId].aURDs[member]	= tmpUrd;
                    aWorks[teamId].aBotDefs[member]	= botDef;
                }
            }
        }

        for (int teamId = 0; teamId < aWorks.Length; ++teamId)
        {
            for (int index = 0; index < aWorks[teamId].aURDs.Length; ++index)
            {
                // Spawn a player-pawn.
                urd	= aWorks[teamId].aURDs[index];
                if (urd == null) { continue; }

                CSpawnPoint spawnPoint	= GetSpawnPointByTeamPlayerIndex(urd.TeamId, urd.TeamPlayerIndex);
                // An entry without a free spawn point is not spawned at all.
                if (spawnPoint.IsNull() || spawnPoint.IsUsed) { continue; }
                // the member's data (team, index) is the one that the result reads from the cache
                netMan.CacheURD(urd);

                if (urd.IsBot)
                {
                    Debug.Log("InstantiateBotPlayerPawn");
                    InstantiateBotPlayerPawn(spawnPoint, urd);
                }
                else
                {
                    Debug.Log("InstantiateHumanPlayerPawn");
                    // Only a human pawn sets the local player controller.
                    CPlayerPawn playerPawn = InstantiateHumanPlayerPawn(spawnPoint, urd);

                    if (!playerPawn.IsNull())
                    {
                        m_LocalPlayerController = playerPawn.GetComponent<APawnController>();
                    }
                }

                // Yielding after each pawn spreads instantiation over frames.
                yield return null;
            }
        }
        // Runs after all spawns and reads the weapon type from the player controller's pawn to set
        // the reticle.
        CUIInGameHud.Current.SubCanvas.UIReticle.SetReticle(CPlayerController.instance.PlayerPawn.CurrentWeapon.WeaponDef.WeaponType, false);
        initPlayerPawnList();
        yield return null;
    
    }

    public void DebugFieldCameraTest(float sec)
    {
        StartCoroutine(fieldCameraTest(sec));
    }

    IEnumerator fieldCameraTest(float sec)
    {
        // Parented to this object, so it sits under this transform.
        fieldCameraObj = GameObject.Instantiate(FieldCameraPrefab, this.transform);
        fieldCameraObj.SetActive(true);

        FieldCamera fieldCamera = fieldCameraObj.GetComponent<FieldCamera>();
        if(fieldCamera != null)
        {
            // Starts the map name display with index 0 before the fade-in.
            fieldCamera.StartMapNameObject(0);
        }

        // Waits for the static canvas fade-in, then the given seconds, then the camera's own
        // fade-out before removing it.
        yield return CUIManager.Instance.StaticCanvas.fadeIn();

        yield return new WaitForSeconds(sec);

        if(fieldCamera != null)
        {
            yield return fieldCamera.fadeOut();
        }

        // Deactivated first so it stops showing right away, because Unity's Destroy only takes
        // effect at the end of the frame.
        fieldCameraObj.SetActive(false);

        GameObject.Destroy(fieldCameraObj);
    }
}
