/*
 * Runs the matching-room scene, from connecting to a Photon room through team filling to choosing
 * the next scene. MatchInProgressCoroutine sets m_eNextstate to None, starts
 * ConnectToRoomCoroutine and waits until a button handler, StartGame or
 * WaitForOtherPlayersCoroutine sets another state; SetupNextLoadScene then maps that state to
 * scene names. ConnectToRoomCoroutine joins or creates a room. On the room server it fills GRI_MR
 * with rule, map and timer values and broadcasts them, while a client requests them instead. It
 * then hands off to WaitForOtherPlayersCoroutine. Team battles can move a whole room to another
 * one through JoinAnotherRoom, IEOnJoinedRoom and IERejoinRoom, which share previousRoom, nextRoom
 * and anotherRoomMyIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Photon;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using Random = UnityEngine.Random;
using RPC = UnityEngine.RPC;

[RequireComponent(typeof(CNetworkView))]
public class CGameInfo_MatchingRoom : AGameInfo_MatchingRoomBase
{
    /// <summary>
    /// Sortie voice IDs; MatchInProgressCoroutine picks one at random on the way in-game, so the
    /// list needs at least one entry by then.
    /// </summary>
    [SerializeField] private List<int> sortieVoiceIDList;
    /// <summary>
    /// Used only to pick the random sortie voice index.
    /// </summary>
    System.Random rnd = new System.Random();
    
    /// <summary>
    /// None means the room is still running; MatchInProgressCoroutine polls until any other value
    /// appears.
    /// </summary>
    public enum eNextstate
    {
        None = -1,
        Home,
        Exit,
        InGame,
        AnotherRoom,
    }

    /// <summary>
    /// Read from the network manager on every access, so the editor override written in Awake is
    /// seen by later reads.
    /// </summary>
    private EMultiPlayMode MatchingType { get { return CMonoSingleton<CNetworkManager>.Instance.MatchingType; } }

    /// <summary>
    /// When set, WaitForOtherPlayersCoroutine fills empty non-story slots with bots before the
    /// match starts.
    /// </summary>
    public bool ADD_BOTS = false;
    /// <summary>
    /// Team that ProcessJoinRoom wants for the local player; -1 means leave it unset.
    /// ConnectToRoomCoroutine applies it only when it is above -1.
    /// </summary>
    int setUrdTeamID = -1;
    /// <summary>
    /// Team player index sent together with setUrdTeamID; as an int field it starts at 0.
    /// </summary>
    int setUrdIndex;
    /// <summary>
    /// Editor-only override of the matching type, applied in Awake unless it is Unknown.
    /// </summary>
    public EMultiPlayMode StartupMatchingType;

    public CUIMatchingRoom m_UiMatchingRoom;
    /// <summary>
    /// Written by the button handlers, StartGame and WaitForOtherPlayersCoroutine; read by
    /// MatchInProgressCoroutine and SetupNextLoadScene.
    /// </summary>
    protected eNextstate m_eNextstate = eNextstate.None;
    /// <summary>
    /// Kept so WaitForOtherPlayersCoroutine can stop the invite-code display once the match is
    /// starting.
    /// </summary>
    private Coroutine m_ShowInviteCodeCoroutine;

    /// <summary>
    /// True while the scene is being left on purpose, which suppresses the disconnect dialog; a new
    /// player connection clears it.
    /// </summary>
    bool m_bChangingScene;

    /// <summary>
    /// Replication data is cleared before anything else reads it, and the boost slots are reset
    /// before base.Awake runs.
    /// </summary>
    protected override void Awake()
    {
        ReplicationDataCache.Instance.ClearReplicationData();

        // The layout is picked from the matching type as it stands before the editor override
        // below replaces it.
        m_UiMatchingRoom.SetInitialLayoutfor(CMonoSingleton<CNetworkManager>.Instance.MatchingType);
        if(Application.isEditor && StartupMatchingType != EMultiPlayMode.Unknown)
        {
            Debug.LogError("Setting Debug matching type to " + StartupMatchingType);
            CMonoSingleton<CNetworkManager>.Instance.MatchingType = StartupMatchingType;
        }
        // Three boost slots, -1 meaning empty; ConnectToRoomCoroutine equips only IDs above 0,
        // using the list position as the slot index.
        CMonoSingleton<CNetworkManager>.Instance.OfflineBoostToEquip = new List<int>()
        {
            -1,-1,-1
        };

        base.Awake();
        // Keeps the device from dimming or sleeping while players wait in the room.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The cached replication data for the local user, if any, has its boost items
        // re-initialised so nothing carries over from an earlier match.
        SUserId userID = CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId;
        CUserReplicationData botURD = CMonoSingleton<CNetworkManager>.Instance.GetCachedHumanURD(ref userID);

        if (botURD != null)
            botURD.InitBoostItems();
    }

    protected override void Start()
    {
        base.Start();

        SetupUI();

        // Releases assets that are no longer referenced, such as those left over from the previous
        // scene.
        Resources.UnloadUnusedAssets();

        //############# SHOWING STORY SUMMARY FOR STORIES
        CStoryDef storyDef = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId);
        // Without a story definition for the configured story ID there is no summary to show.
        if (storyDef == null)
            return;
        int storyId = storyDef.Id;

        // The summary shows once per story: GetInt returns 0 for a missing key, and the key is set
        // to 1 straight away. For example, story 5 uses key "Story5".
        if (PlayerPrefs.GetInt("Story" + storyId) == 0)
        {
            PlayerPrefs.SetInt("Story" + storyId, 1);

            m_UiMatchingRoom.OpenStorySummaryWindow();
        }
    }

    /// <summary>
    /// Routes the home button, exit button and bot-entry action of the UI to this component.
    /// </summary>
    private void SetupUI()
    {
        m_UiMatchingRoom.FundagePanel.OnHomeButtonClick = OnHomeButtonClick;
        m_UiMatchingRoom.OnExitButtonClick = OnExitButtonClick;
        m_UiMatchingRoom.EntryBotAction = EntryBot;
    }

    /// <summary>
    /// Home and Exit both load the home scene. InGame loads the game-field scene followed by the
    /// game-mode scene. AnotherRoom reloads the matching scene. Returns null when the rule
    /// definition is missing or the state is None.
    /// </summary>
    protected override List<String> SetupNextLoadScene()
    {
        switch (m_eNextstate)
        {
            case eNextstate.Home:
            case eNextstate.Exit:
            {
                List<string> sceneNameList = new List<string>();
                sceneNameList.Add("home");
                return sceneNameList;
            }
            case eNextstate.InGame:
                IGameRuleDef gameRuleDef = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDefByGameSettings(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings);
                if (gameRuleDef == null)
                    return null;
                List<string> sceneDef = new List<string>();

                sceneDef.Add(GameDef.GetGameFieldSceneName_OrDebugGameFieldSceneName(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.gameFieldId));
                sceneDef.Add(GameDef.GetGameModeSceneName(gameRuleDef.GameRuleData.GameMode, true));

                return sceneDef;
            case eNextstate.AnotherRoom:
                List<string> homeRoom = new List<string>();
                homeRoom.Add("Matching");
                return homeRoom;
        }

        return null;
    }

    /// <summary>
    /// Virtual; ConnectToRoomCoroutine reads the settings through this method before editing their
    /// fields.
    /// </summary>
    virtual protected CGameConfig.CGameSettings GetGameSettings()
    {
        CGameConfig.CGameSettings gameSettings = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings;

        return gameSettings;
    }

    /// <summary>
    /// Leaves the current room and stops every coroutine on this component, including the state
    /// coroutine, before restarting the base process from the beginning.
    /// </summary>
    public void RetryMatching()
    {
        CMonoSingleton<CNetworkSubsystem_Photon>.Instance.LeaveRoom();
        StopAllCoroutines();
        StartCoroutine(BaseProcessCoroutine());
    }

    /// <summary>
    /// Branches are tried in order: quick match, team battle, story, invite code, then a fallback
    /// quick match. The team field is reset first, so only the create-room branches assign team 0.
    /// </summary>
    virtual protected void ProcessJoinRoom()
    {
        CNetworkManager networkManager = CMonoSingleton<CNetworkManager>.Instance;
        networkManager.RoomType = CNetworkManager.ERoomType.vs4x4;
        setUrdTeamID = -1;

        if (CMonoSingleton<CNetworkManager>.Instance.MatchingType == EMultiPlayMode.Quick)
        {
            Debug.Log("Doing Quick Match..");
            networkManager.QuickMatch();
        }
        else if (CMonoSingleton<CNetworkManager>.Instance.MatchingType == EMultiPlayMode.TeamBattle)
        {
            Debug.Log("Creating team matching");
            setUrdTeamID = 0;
            networkManager.CreateRoom();
        }
        else if (GameSettings.storyId != 0)
        {
            Debug.Log("Creating story match.." + GameSettings.storyId);
            setUrdTeamID = 0;
            networkManager.CreateRoom();
        }
        else if (!String.IsNullOrEmpty(CMonoSingleton<CNetworkManager>.Instance.InviteCode))
        {
            Debug.Log("Using Invite Code...  " + CMonoSingleton<CNetworkManager>.Instance.InviteCode);
            CMonoSingleton<CNetworkManager>.Instance.JoinWithInviteCode(CMonoSingleton<CNetworkManager>.Instance.InviteCode, null);
        }
        else
        {
            Debug.LogError("Incorrect matching DIP switch setting..let's just try quickmatch..");
            networkManager.QuickMatch();
        }
    }

    /// <summary>
    /// Both listeners are removed again in UnregisterNetworkCallback.
    /// </summary>
    protected override void RegisterNetworkCallback()
    {
        CNetworkManager.EventPlayerConnected.AddListener(OnTALLERIAPlayerConnected);
        CNetworkManager.EventDisconnectedFromServer.AddListener(OnTALLERIADisconnectedFromServer);
    }

    protected override void UnregisterNetworkCallback()
    {
        // Skipped once the app is quitting, so listeners are not removed during shutdown.
        if (CMonoSingleton<CNetworkManager>.IsAppQuitted)
            return;

        CNetworkManager.EventPlayerConnected.RemoveListener(OnTALLERIAPlayerConnected);
        CNetworkManager.EventDisconnectedFromServer.RemoveListener(OnTALLERIADisconnectedFromServer);
    }

    /// <summary>
    /// Only team chat addressed to the local player's team is shown; messages with target -1 and
    /// messages for the other team are dropped.
    /// </summary>
    protected override void OnReceivedChatMessage(IUserReplicationData i_SendFromURD, int i_SendToTeamId, String i_Message)
    {
        CUserReplicationInfo myUri = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();

        if (i_SendToTeamId == -1 || i_SendToTeamId != myUri.URD.TeamId)
            return;

        // The sender name and message text go on separate lines of one chat entry.
        string sendUserName = i_SendFromURD.UserName + "\n" + i_Message;

        m_UiMatchingRoom.ChatWindow.AddMessage(sendUserName, i_SendFromURD.InstantiateData.CharacterId);
    }

    /// <summary>
    /// Drives the whole scene: it starts the connection chain, waits for a next state, pays the
    /// story cost and plays a voice before the game, fades out, and disconnects when going home.
    /// </summary>
    protected override IEnumerator MatchInProgressCoroutine()
    {
        //유효하지 않은 state 를 넣고 코루틴을 돌립니다.
        m_eNextstate = eNextstate.None;

        CMonoSingleton<CAdxManager>.Instance.PlayBGM(1);
        StartStateCoroutine(ConnectToRoomCoroutine());

        while (m_eNextstate == eNextstate.None)
            yield return null;

        if (m_eNextstate == eNextstate.InGame)
        {
            // Next's upper bound is exclusive, so the index stays within the list.
            int rand = rnd.Next(0,sortieVoiceIDList.Count);
            int soundId = sortieVoiceIDList[rand];
            CMonoSingleton<CUIManager>.Instance.StaticCanvas.PlaySortieVoice(soundId);

            CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
            // Deducts the story stamina from local save data; CurrentRequiredStamina is 0 outside
            // stories, so other modes cost nothing.
            userData.Stamina -= (uint)CurrentRequiredStamina;
        }

        yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.NowLoading);

        // For Home and Exit, the state coroutine is stopped and the game-server connection is
        // closed and awaited before switching to offline mode.
        if (m_eNextstate == eNextstate.Home || m_eNextstate == eNextstate.Exit)
        {
            StopStateCoroutine();

            var netMan = CMonoSingleton<CNetworkManager>.Instance;
            netMan.Disconnect(EServerSelect.GameServer);
            while (netMan.IsConnected(EServerSelect.GameServer))
                yield return null;
            netMan.OfflineMode = true;
        }
    }

    /// <summary>
    /// Force-syncs weapons and waits, polling every 0.1 s, for the local replication data. It then
    /// requests character info for that character's type and stores the first returned entry in
    /// save data. Any failed or empty reply ends the coroutine without changes.
    /// </summary>
    IEnumerator SrvSynC_CharacterWeapon()
    {
        yield return StartCoroutine(CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_UserWeaponForceSync());

        IUserReplicationData urd = null;
        do
        {
            urd = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
            if (urd.IsNull() == true)
            {
                yield return new WaitForSeconds(0.1f);
            }
        } while (urd.IsNull() == true);

        Pb.PBCharacterInfo pbSend = new Pb.PBCharacterInfo((int)CMonoSingleton<CResourceManager>.Instance.DB.ChatacterIdToType(urd.InstantiateData.CharacterId));
        Pb.PBCharacterInfoResp pbResp = null;
        EWebSockResult eResult = EWebSockResult.Connecting;
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbSend, this, (EWebSockResult i_Result, object i_pbRespObj) =>
        {
            eResult = i_Result;
            pbResp = i_pbRespObj as Pb.PBCharacterInfoResp;
        });

        // Polls at the web-socket manager's response interval until the callback replaces
        // Connecting.
        while (eResult == EWebSockResult.Connecting)
            yield return new WaitForSeconds(CMonoSingleton<CWebSocketManager>.Instance.RespWaitTime);

        if (eResult != EWebSockResult.Success || pbResp.CheckNull() == true || pbResp.CharacterInfo.IsNullOrEmpty() == true)
            yield break;

        var chara = pbResp.CharacterInfo[0];
        var charaData = new CUserCharacterData(chara);
        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetCharacterData(charaData);
        CMonoSingleton<CSaveDataManager>.Instance.SaveUserData();

        // The UI may already be gone, so the player panel is refreshed only while it is valid.
        if (m_UiMatchingRoom.CheckValid() == true)
            m_UiMatchingRoom.UpdateLocalPlayerRepInfo();
    }

    /// <summary>
    /// Makes the boost-and-map picker appear at most once per component instance, including across
    /// RetryMatching.
    /// </summary>
    bool showedquickmatchboost = false;
    /// <summary>
    /// Shows boost items and the multiplay map list, then waits until the UI clears
    /// PreQuickMatchLayout before switching to the waiting view.
    /// </summary>
    IEnumerator IEQuickMatchSetBoost()
    {
        if (showedquickmatchboost) yield break;
        showedquickmatchboost = true;
        m_UiMatchingRoom.PreQuickMatchLayout = true;

        m_UiMatchingRoom.ShowBoostItemsAndMap();
        m_UiMatchingRoom.SelectMap.PopulateMultiplay();

        while (m_UiMatchingRoom.PreQuickMatchLayout)
        {
            yield return null;
        }
        m_UiMatchingRoom.ShowWait();
    }


    /// <summary>
    /// Joins or resumes a room and waits for the local replication info. It moves the player
    /// through PreMatchingRoom and, on the server, builds and broadcasts the room's rule, map and
    /// timer values. A client instead requests them and syncs its character. It ends in
    /// MatchingRoom or MatchingRoomStandby and starts WaitForOtherPlayersCoroutine.
    /// </summary>
    IEnumerator ConnectToRoomCoroutine()
    {
        var netMan = CMonoSingleton<CNetworkManager>.Instance;

        netMan.AutoJoinLobby = false;
        netMan.OfflineMode = false;
        
        // In quick match the boost and map choice comes before the master-server wait.
        if (MatchingType == EMultiPlayMode.Quick)
            yield return IEQuickMatchSetBoost();

        while (netMan.IsConnected(EServerSelect.MasterServer) == false)
            yield return null;

        bool bTransitionedFromInGame = false;
        // If the room is already joined, for example when returning from a game, the server only
        // refreshes the room's date-time property instead of joining again.
        if (netMan.IsInRoom == false)
        {
            ProcessJoinRoom();
            while (netMan.IsInRoom == false)
                yield return null;
        }
        else if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            TALLERIAPhotonExtensions.RefreshDateTime(PhotonNetwork.room);
        }

        m_UiMatchingRoom.ShowButtons();

        while (netMan.GetMyUserReplicationInfo() == null)
            yield return null;

        CUserReplicationInfo myUri = netMan.GetMyUserReplicationInfo();
        // Resets the result status to NOTYET on all peers, so no result from a previous match
        // remains.
        myUri.ProcessResultServerDatas(ENetTargets.All, CUserReplicationData.ResultSetStatus.NOTYET);
        if (setUrdTeamID > -1)
        {
            myUri.SetTeamId(ENetTargets.AllBuffered, setUrdTeamID, setUrdIndex);
        }

        yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(0.25f);

        if (MatchingType == EMultiPlayMode.Quick)
        {
            int j = 0;
            myUri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoomStandby);

            // j is the slot index, so a skipped empty slot still advances it; for example [-1, 7,
            // -1] equips item 7 in slot 1.
            foreach (int i in CMonoSingleton<CNetworkManager>.Instance.OfflineBoostToEquip)
            {
                if (i > 0)
                {
                    var boostItemDef = CMonoSingleton<CResourceManager>.Instance.DB.GetBoostItemDef(i);
                    myUri.EquipBoostItem(boostItemDef, j);
                }
                j++;
            }
        }
        // Clients ask the server for auth parameters; the server treats itself as returning from
        // in-game so it gets the buffered state below.
        if (CMonoSingleton<CNetworkManager>.Instance.IsServer == false)
        {
            RPC_AskAuthParam();
        }
        else
        {
            bTransitionedFromInGame = true;
        }

        // The server, or a player whose state is still InGame, also sends a buffered
        // PreMatchingRoom so late joiners see it; the unbuffered send on the next line happens in
        // every case.
        if (bTransitionedFromInGame || netMan.IsServer || myUri.URD.UserState == EUserState.InGame)
        {
            myUri.SetUserState(ENetTargets.AllBuffered, EUserState.PreMatchingRoom);
        }
        myUri.SetUserState(ENetTargets.All, EUserState.PreMatchingRoom);

        // Polls every 0.5 s until the local replication data shows PreMatchingRoom.
        while (myUri.URD.IsNull() == true || myUri.URD.UserState != EUserState.PreMatchingRoom)
            yield return new WaitForSeconds(0.5f);

        m_ShowInviteCodeCoroutine = StartCoroutine(ShowInviteCodeCoroutine());

        // Clears the boost list, reward and treasure drops left from any previous match.
        myUri.SetBoostItemIdList(ENetTargets.AllBuffered, new List<int>());
        myUri.SetReward(null);
        myUri.AddTreasureDrop(null);

        if (netMan.IsServer)
        {
            // A quick-match room marked CLOSE is reopened for both teams; every other room is
            // marked closed.
            if (PhotonNetwork.room != null && TALLERIAPhotonExtensions.GetMatchingType(PhotonNetwork.room) == EMultiPlayMode.Quick && TALLERIAPhotonExtensions.GetRoomStatus(PhotonNetwork.room) == ERoomStatus.CLOSE )
            {
                netMan.IsRoomOpen = true;
                TALLERIAPhotonExtensions.SetRoomStatus(PhotonNetwork.room, ERoomStatus.OPEN);
                TALLERIAPhotonExtensions.SetRecruitTeam(PhotonNetwork.room, CNetworkManager.ERecruitTeam.Both);
            }
            else
            {
                netMan.IsRoomOpen = false;
                CNetworkManager.SetRoomState(ERoomStatus.CLOSE);
            }

            netMan.DestroyBotURI(true);

            CGameConfig.CGameSettings gameSettings = GetGameSettings();
            // A rule ID of 0 copies a fixed rule definition into a custom one with 4 players per
            // team and no reserved bots.
            if (gameSettings.gameRuleId == 0)
            {
                IGameRuleDef gr = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(100000001);

                gameSettings.customGameRuleDef.CopyFrom(gr);
                gameSettings.customGameRuleDef.name = "DummyGameRule";
                gameSettings.customGameRuleDef.gameRuleData.maxPlayerCountTeam0 = 4;
                gameSettings.customGameRuleDef.gameRuleData.maxPlayerCountTeam1 = 4;
                gameSettings.customGameRuleDef.gameRuleData.botPlayerReserveCountTeam0 = 0;
                gameSettings.customGameRuleDef.gameRuleData.botPlayerReserveCountTeam1 = 0;
            }

            IGameRuleDef gameRuleDef = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDefByGameSettings(gameSettings);
            CStoryDef storyDef = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(gameSettings.storyId);
            // Story rooms take the field and both base maps from the story definition, write the
            // maps into room properties, wait for players and put the host in team 0, index 0.
            // Other rooms use a default field with the same base map for both teams and start in
            // BeforeAutoOpen.
            if(storyDef != null)
            {
                gameSettings.gameFieldId = storyDef.InGameSettings.GameFieldId;
                gameSettings.baseMapIdTeam0 = storyDef.InGameSettings.PlayerMapID;
                TALLERIAPhotonExtensions.SetMapIdTeam0(PhotonNetwork.room, storyDef.InGameSettings.PlayerMapID);
                gameSettings.baseMapIdTeam1 = storyDef.InGameSettings.EnemyMapID;
                TALLERIAPhotonExtensions.SetMapIdTeam1(PhotonNetwork.room, storyDef.InGameSettings.EnemyMapID);
                GRI_MR.SetTimeRemain(ENetTargets.Local, 120);
                GRI_MR.SetMatchingRoomState(ENetTargets.Local, EMatchingRoomState.WaitEntryPlayer);
                myUri.SetTeamId(ENetTargets.All, 0, 0);
            }
            else
            {
                gameSettings.gameFieldId = EGameFieldType.Building;
                gameSettings.baseMapIdTeam0 = 100020101;
                gameSettings.baseMapIdTeam1 = 100020101;
                GRI_MR.SetTimeRemain(ENetTargets.Local, 120);
                GRI_MR.SetMatchingRoomState(ENetTargets.Local, EMatchingRoomState.BeforeAutoOpen);
            }

            GRI_MR.SetTimeRemain(ENetTargets.Local, storyDef == null ? 120 : 120);
            // Values are set locally first and then sent together, buffered, to other peers, so
            // players who join later also receive them.
            GRI_MR.SetGameRuleValues(ENetTargets.Local, gameRuleDef);
            GRI_MR.SetBaseMapId(ENetTargets.Local, 0, gameSettings.baseMapIdTeam0);
            GRI_MR.SetBaseMapId(ENetTargets.Local, 1, gameSettings.baseMapIdTeam1);
            GRI_MR.SetScore(ENetTargets.Local, 0, gameRuleDef.GameRuleData.MaxScore);
            GRI_MR.SetScore(ENetTargets.Local, 1, gameRuleDef.GameRuleData.MaxScore);
            GRI_MR.SetGameFieldId(ENetTargets.Local, gameSettings.gameFieldId);
            GRI_MR.BroadcastAllValuesToClients(ENetTargets.OthersBuffered);

            EntryReservedBot(gameSettings);
        }
        else
        {
            // Clients request the matching info from the server and wait for the character sync to
            // finish before moving on.
            NetworkView.RequestServerResponse("ServerResp_GetMatchingInfo");
            yield return StartCoroutine(SrvSynC_CharacterWeapon());
        }
        if (CMonoSingleton<CNetworkManager>.Instance.MatchingType == EMultiPlayMode.Quick)
        {
            myUri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoomStandby);
        }
        else
        {
            myUri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoom);
        }

        // Hands control to the waiting phase through the base class's state coroutine.
        StartStateCoroutine(WaitForOtherPlayersCoroutine());
    }

    public void OnClickMatchingButton()
    {
        TeamMatching();
    }

    /// <summary>
    /// Team-battle timer loop that runs until the replicated data reports ready to start. Only the
    /// server changes state: two or more team-0 players with the timer expired force everyone to
    /// standby and open a 30 s TeamMatching phase. With two or more players the timer keeps
    /// running, and with fewer it is held at 120. During TeamMatching it searches for an opponent
    /// room and starts once team sizes match.
    /// </summary>
    IEnumerator IETimeRemainTeam()
    {
        if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
        {
            GRI_MR.SetMatchingRoomState(ENetTargets.All, EMatchingRoomState.BeforeAutoOpen);
            GRI_MR.SetTimeRemain(ENetTargets.All, 120);
        }
        yield return null;

        while (!GRI_MR.GRD_MR.IsReadyToStart)
        {
            if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
            {
                int playerCountTeamNone;
                int playerCountTeam0;
                int playerCountTeam1;
                CMonoSingleton<CNetworkManager>.Instance.GetCurrentTeamPlayerCount(true, false, out playerCountTeamNone, out playerCountTeam0, out playerCountTeam1);

                float TimeRemain;
                ENetTargets timeSync = GetTimeRemain(out TimeRemain) ? ENetTargets.AllBuffered : ENetTargets.Local;
                if (GRI_MR.GRD_MR.MatchingRoomState != EMatchingRoomState.TeamMatching)
                {
                    // Every player not yet in standby is switched to it; the lambda returns true
                    // so the iteration visits all entries.
                    if(playerCountTeam0 >= 2 && TimeRemain <= 0)
                    {
                        bool not_ready = false;
                        CMonoSingleton<CNetworkManager>.Instance.ForEachURI((uri) =>
                        {
                            if (uri.URD.UserState != EUserState.MatchingRoomStandby)
                            {
                                uri.SetUserState(ENetTargets.All, EUserState.MatchingRoomStandby);
                                not_ready = true;
                            }
                            return true;
                        }, true);

                        GRI_MR.SetTimeRemain(ENetTargets.All, 30);
                        GRI_MR.SetMatchingRoomState(ENetTargets.All, EMatchingRoomState.TeamMatching);
                    }
                    else if (playerCountTeam0 >= 2)
                    {
                        GRI_MR.SetTimeRemain(ENetTargets.All, TimeRemain);

                    }
                    else
                    {
                        GRI_MR.SetTimeRemain(ENetTargets.All, 120);

                    }
                }
                else
                {
                    // TeamMatching is called every frame here, but it throttles itself, so
                    // searches are at least 3 s apart.
                    TeamMatching();
                    // Once the matching timer runs out, recruiting switches to team 1 only.
                    if(TimeRemain <= 0 && TALLERIAPhotonExtensions.GetRecruitTeam(PhotonNetwork.room) != CNetworkManager.ERecruitTeam.Team1)
                    {
                        TALLERIAPhotonExtensions.SetRecruitTeam(PhotonNetwork.room, CNetworkManager.ERecruitTeam.Team1);
                    }

                    // Equal, non-empty teams, for example 3 against 3, close the room and start a
                    // 3 s ready countdown.
                    if (playerCountTeam0 == playerCountTeam1 && playerCountTeam0 > 0)
                    {
                        PhotonNetwork.room.open = false;
                        TALLERIAPhotonExtensions.SetRecruitTeam(PhotonNetwork.room, CNetworkManager.ERecruitTeam.None);

                        GRI_MR.SetMatchingRoomState(ENetTargets.All, EMatchingRoomState.ReadyToStart);
                        GRI_MR.SetTimeRemain(ENetTargets.All, 3);
                    }
                    else
                    {
                        GRI_MR.SetTimeRemain(ENetTargets.All, TimeRemain);
                    }
                }

                CMonoSingleton<CNetworkManager>.Instance.TeamCaptainExist(0);
                SetTeamID2();
            }

            // UI updates run on every peer, server or client.
            m_UiMatchingRoom.UpdatePlayerPanel();
            m_UiMatchingRoom.UpdateButtonsForTeamMatching();
            m_UiMatchingRoom.SetTimeRemain(GRI_MR.GRD_MR.TimeRemain);

            yield return null;
        }
    }

    /// <summary>
    /// Team battles wait through IETimeRemainTeam. Other modes wait in TimeRemainCoroutine until
    /// the condition holds: coop always passes, a room typed TeamBattle needs more than one team-0
    /// player, and other rooms need at least one player per team. Afterwards the room closes, bots
    /// and map ownership are set up on the server, and the state becomes InGame.
    /// </summary>
    IEnumerator WaitForOtherPlayersCoroutine()
    {
        var netMan = CMonoSingleton<CNetworkManager>.Instance;

        if (CMonoSingleton<CNetworkManager>.Instance.MatchingType == EMultiPlayMode.TeamBattle)
        {
            yield return IETimeRemainTeam();
        }
        else
        {
            Action uiUpdateAction = () =>
            {
                m_UiMatchingRoom.SetTimeRemain(GRI_MR.GRD.TimeRemain);
                m_UiMatchingRoom.UpdatePlayerPanel();
            };

            yield return TimeRemainCoroutine(() =>
            {
                if (!AGameInfo.Current.IsCoopGame)
                {
                    int playerCountTeamNone;
                    int playerCountTeam0;
                    int playerCountTeam1;
                    netMan.GetCurrentTeamPlayerCount(true, false, out playerCountTeamNone, out playerCountTeam0, out playerCountTeam1);
                    Debug.Log(TALLERIAPhotonExtensions.GetMatchingType(PhotonNetwork.room) + " " + playerCountTeam0);
                    if (TALLERIAPhotonExtensions.GetMatchingType(PhotonNetwork.room) == EMultiPlayMode.TeamBattle)
                        return playerCountTeam0 > 1;

                    return playerCountTeam0 > 0 && playerCountTeam1 > 0;
                }
                else
                    return true;
            }, uiUpdateAction);
        }
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(10032);
        PhotonNetwork.room.open = false;
        TALLERIAPhotonExtensions.SetRecruitTeam(PhotonNetwork.room, CNetworkManager.ERecruitTeam.None);

        var myuri = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
        // A player left without a team when the room closes exits to home instead of entering the
        // game.
        if (myuri.URD.TeamId == -1)
        {
            OnExitButtonClick();
            yield break;
        }

        CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.gameFieldId = GRI_MR.GRD_MR.GetGameFieldId;
        int maxPlayerCountTeam0 = GRI_MR.GRD_MR.GameRuleData.GetMaxPlayerCount(0);
        int maxPlayerCountTeam1 = GRI_MR.GRD_MR.GameRuleData.GetMaxPlayerCount(1);
        int maxPlayerCount = maxPlayerCountTeam0 + maxPlayerCountTeam1;

        if (netMan.IsServer)
        {
            int playerCountTeamNone;
            int playerCountTeam0;
            int playerCountTeam1;
            // This count passes true as the second argument, unlike the earlier counts that pass
            // false.
            netMan.GetCurrentTeamPlayerCount(true, true, out playerCountTeamNone, out playerCountTeam0, out playerCountTeam1);

            CGameConfig.CGameSettings gameSettings = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings;
            IGameRuleDef gameRuleDef = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDefByGameSettings(gameSettings);
            CStoryDef storyDef = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(gameSettings.storyId);
            // Story rooms skip bot filling and map ownership because their maps were set from the
            // story definition.
            if (storyDef == null)
            {
                if (ADD_BOTS)
                {
                    //check remain user count, create bot user replication instance
                    int remainCountTeam0 = Mathf.Max(0, maxPlayerCountTeam0 - playerCountTeam0);
                    int remainCountTeam1 = Mathf.Max(0, maxPlayerCountTeam1 - playerCountTeam1);

                    int botCreateCount = remainCountTeam0 + remainCountTeam1;

                    // Each bot goes to the team with more open slots, ties going to team 0. With 4
                    // slots per team and 2 and 1 players, the open slots are 2 and 3, and the
                    // teams come out as 1, 0, 1, 0, 1.
                    for (int i = 0; i < botCreateCount; i++)
                    {
                        int botTeamId;
                        if (remainCountTeam1 <= remainCountTeam0)
                        {
                            botTeamId = 0;
                            remainCountTeam0--;
                        }
                        else
                        {
                            botTeamId = 1;
                            remainCountTeam1--;
                        }

                        IBotDef botDef = CMonoSingleton<CResourceManager>.Instance.DB.GetBotDefRandom(gameRuleDef, botTeamId);
                        SUserId botUserId = netMan.InstantiateBotUserReplicationInfo(botDef);
                        var botUri = netMan.FindCachedURI(botUserId, true);
                        if (botUri != null)
                        {
                            var emptyTeamPlayerIndex = FindEmptyTeamPlayerIndex(botTeamId);
                            botUri.SetTeamId(ENetTargets.AllBuffered, botTeamId, emptyTeamPlayerIndex);
                            botUri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoom);
                        }

                        // Yields after each bot, so bot creation is spread over frames.
                        yield return null;
                    }
                }
                SetMapOwner();
                SetTeamBaseMapIDToGameSettings();
                CNetworkManager.SetRoomState(ERoomStatus.INGAME);
            }

            TALLERIAPhotonExtensions.SetMapIdTeam0(PhotonNetwork.room, gameSettings.baseMapIdTeam0);
            TALLERIAPhotonExtensions.SetMapIdTeam1(PhotonNetwork.room, gameSettings.baseMapIdTeam1);


            GRI_MR.SetBaseMapId(ENetTargets.AllBuffered, 0, gameSettings.baseMapIdTeam0);
            GRI_MR.SetBaseMapId(ENetTargets.AllBuffered, 1, gameSettings.baseMapIdTeam1);
        }
        else
        {
            CGameConfig.CGameSettings gameSettings = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings;
            CStoryDef storyDef = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(gameSettings.storyId);
            if(storyDef == null)
            {
                // Clients wait until some replication data is marked as map owner; returning false
                // ends that iteration early.
                bool exists_map_owner = false;
                while (!exists_map_owner)
                {
                    CMonoSingleton<CNetworkManager>.Instance.ForEachURD((urd) =>
                    {
                        if (urd.IsMapOwner)
                        {
                            exists_map_owner = true;
                            return false;
                        }

                        return true;
                    }, true);
                    yield return null;
                }
            }
        }

        if (m_ShowInviteCodeCoroutine.IsValid())
        {
            StopCoroutine(m_ShowInviteCodeCoroutine);
        }

        // Records when matching ended, as real time since startup, before the InGame state
        // releases MatchInProgressCoroutine.
        CGameInfoOnline.MatchingStartTime = Time.realtimeSinceStartup;
        m_eNextstate = eNextstate.InGame;
    }

    /// <summary>
    /// Client-side loop: each frame it recomputes the remaining time, stores it locally and
    /// refreshes the UI until the room is ready to start.
    /// </summary>
    IEnumerator TimeRemainClientCoroutine(Action uiUpdateAction)
    {
        while (!GRI_MR.GRD_MR.IsReadyToStart)
        {
            float time;
            GetTimeRemain(out time);
            GRI_MR.SetTimeRemain(ENetTargets.Local, time);

            uiUpdateAction();

            yield return null;
        }
    }

    /// <summary>
    /// Invite codes are read once when this starts. It then waits for a team assignment and shows
    /// the player's own team code first; a team other than 0 or 1 shows nothing.
    /// </summary>
    IEnumerator ShowInviteCodeCoroutine()
    {
        string inviteCodeT0 = CMonoSingleton<CNetworkManager>.Instance.CurrentRoomInfo.InviteCodeTeam0;
        string inviteCodeT1 = CMonoSingleton<CNetworkManager>.Instance.CurrentRoomInfo.InviteCodeTeam1;
        var urd = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
        while (urd.TeamId == -1)
        {
            yield return null;
        }

        if (urd.TeamId == 0)
        {
            m_UiMatchingRoom.SetPartyCode(inviteCodeT0, inviteCodeT1);
        }
        else if (urd.TeamId == 1)
        {
            m_UiMatchingRoom.SetPartyCode(inviteCodeT1, inviteCodeT0);
        }

        yield break;
    }

    /// <summary>
    /// -1 marks a search in progress; otherwise it holds the time the last request finished, and
    /// new requests are refused for 3 s after that.
    /// </summary>
    float LastTeamRequestTime;
    /// <summary>
    /// The timer is capped at 30 s even when the throttle below rejects the request.
    /// </summary>
    public void TeamMatching()
    {
        if (GRI_MR.GRD_MR.TimeRemain > 30)
            GRI_MR.SetTimeRemain(ENetTargets.All, 30);

        // Rejected while a search is running, within 3 s of the last one, or after the room is
        // marked EXIT.
        if (LastTeamRequestTime < 0 || Time.time - LastTeamRequestTime < 3 || TALLERIAPhotonExtensions.GetRoomStatus(PhotonNetwork.room) == ERoomStatus.EXIT)
            return;

        LastTeamRequestTime = -1;

        if (GRI_MR.GRD_MR.MatchingRoomState != EMatchingRoomState.TeamMatching)
        {
            GRI_MR.SetMatchingRoomState(ENetTargets.AllBuffered, EMatchingRoomState.TeamMatching);
        }
        // Recruiting stops and invite codes are cleared before the search, so nobody joins through
        // an old code during it.
        TALLERIAPhotonExtensions.SetRecruitTeam(PhotonNetwork.room, CNetworkManager.ERecruitTeam.None);
        TALLERIAPhotonExtensions.ClearInviteCodes(PhotonNetwork.room);
        StartCoroutine(IETeamMatching());
    }

    /// <summary>
    /// With fewer than 2 team-0 players the room falls back to waiting with a 120 s timer. With an
    /// opponent team already present it sends a cancel-search request. Otherwise it sends a search
    /// request and, when the reply names a room, moves the whole team there. Every branch records
    /// LastTeamRequestTime, which lifts the in-progress mark.
    /// </summary>
    IEnumerator IETeamMatching()
    {
        Pb.PBDedicatedServerResp pbResp = null;
        TALLERIAPhotonExtensions.RefreshDateTime(PhotonNetwork.room);

        float start = Time.time;
        int playerCountTeamNone;
        int playerCountTeam0;
        int playerCountTeam1;
        CMonoSingleton<CNetworkManager>.Instance.GetCurrentTeamPlayerCount(true, false, out playerCountTeamNone, out playerCountTeam0, out playerCountTeam1);

        if (playerCountTeam0 < 2)
        {
            GRI_MR.SetMatchingRoomState(ENetTargets.All, EMatchingRoomState.WaitEntryPlayer);
            GRI_MR.SetTimeRemain(ENetTargets.All, 120);

            CNetworkManager.SetRoomState(ERoomStatus.CLOSE);
            LastTeamRequestTime = Time.time;
            yield break;
        }


        if (playerCountTeam1 > 0)
        {
            // Room names are parsed as integers, so they must be numeric.
            Pb.PBDedicatedServer pbSend = new Pb.PBDedicatedServer() { task = Pb.PBDedicatedServer.Task.CANSELL_SEARCH, RoomId = int.Parse(PhotonNetwork.room.name) };
            CMonoSingleton<CWebSocketManager>.Instance.Send(pbSend, this);
            LastTeamRequestTime = Time.time;

            yield break;
        }

        CNetworkManager.SetRoomState(TALLERIAPhotonExtensions.GetRoomStatus(PhotonNetwork.room));
        Debug.Log("Searching for team match room...");
        var eResult = EWebSockResult.Connecting;
        Pb.PBDedicatedServer pbSend2 = new Pb.PBDedicatedServer() { task = Pb.PBDedicatedServer.Task.SEARCH, RoomId = int.Parse(PhotonNetwork.room.name) };
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbSend2, this, (result, objResp) =>
        {
            eResult = result;
            pbResp = objResp as Pb.PBDedicatedServerResp;
        });

        while (eResult == EWebSockResult.Connecting)
            yield return null;
        LastTeamRequestTime = Time.time;


        Debug.Log(pbResp.RoomId + " " + pbResp.status);

        if (pbResp.RoomId > 0)
        {
            Debug.Log("Found team match room: " + pbResp.RoomId);

            // The current room is marked EXIT before leaving, which also blocks further
            // TeamMatching requests here.
            CNetworkManager.SetRoomState(ERoomStatus.EXIT);
            JoinAnotherRoom("", "", pbResp.RoomId);
        }
    }

    /// <summary>
    /// Only the team leader starts a move. The RPC goes to the other peers and the same handler
    /// then runs locally, so the whole room follows.
    /// </summary>
    public void JoinAnotherRoom(string i_InviteCodeTeam0, string i_InviteCodeTeam1, long i_RoomID)
    {
        IUserReplicationData myUrd = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
        if (myUrd.CheckNull() || !myUrd.IsTeamLeader)
        {
            return;
        }

        Pb.CPBJoinAnotherRoom data = new Pb.CPBJoinAnotherRoom();
        data.RoomID = i_RoomID;
        data.InviteCodeTeam0 = i_InviteCodeTeam0;
        data.InviteCodeTeam1 = i_InviteCodeTeam1;

        byte[] pbData = data.Serializer();

        NetworkView.RPC("RPC_JoinAnotherRoom", ENetTargets.Others, false, pbData);
        RPC_JoinAnotherRoom(pbData);
    }

    /// <summary>
    /// The room left during a move; IEOnJoinedRoom compares against it to spot a rejoin, and join
    /// failures return to it.
    /// </summary>
    protected string previousRoom;
    /// <summary>
    /// Target room of the current move; it is marked EXIT for one specific join-failure code.
    /// </summary>
    protected string nextRoom;
    int attemptJoinRoomId = -1;
    /// <summary>
    /// The player's team index saved before a move and reused as the index in the next room.
    /// </summary>
    int anotherRoomMyIndex = -1;

    /// <summary>
    /// Saves the current room name and the local team index before starting the join through the
    /// network subsystem's own coroutine. A payload that fails to deserialize is ignored.
    /// </summary>
    [RPC]
    [PunRPC]
    protected void RPC_JoinAnotherRoom(byte[] i_pbData)
    {
        previousRoom = PhotonNetwork.room.name;
        Pb.CPBJoinAnotherRoom pbBase = new Pb.CPBJoinAnotherRoom().Deserializer(i_pbData) as Pb.CPBJoinAnotherRoom;
        if (pbBase.CheckNull())
        {
            return;
        }

        CUserReplicationInfo myUri = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
        anotherRoomMyIndex = myUri.URD.TeamPlayerIndex;

        string nextRoomID = pbBase.RoomID.ToString();
        nextRoom = nextRoomID;
        CMonoSingleton<CNetworkSubsystem_Photon>.Instance.StartCoroutine(CMonoSingleton<CNetworkSubsystem_Photon>.Instance.IEJoinRoom(nextRoomID));
    }

    /// <summary>
    /// Runs the base handling first, then restores team and state once the local replication info
    /// exists.
    /// </summary>
    public void OnJoinedRoom()
    {
        base.OnJoinedRoom();

        StartCoroutine(IEOnJoinedRoom());
    }

    /// <summary>
    /// The error code comes from the first callback argument; for one specific code the target room
    /// is marked EXIT. A fallback rejoin runs only when a previous room is known.
    /// </summary>
    private void OnPhotonJoinRoomFailed(object[] i_CodeAndMsg)
    {
        int code = int.Parse(i_CodeAndMsg[0].ToString());

        if (code == 32758)
        {
            CNetworkManager.SetRoomState(ERoomStatus.EXIT, nextRoom);
        }

        Debug.Log(String.Empty + code + " Failed room transition, attempting join previous room...");
        if (!String.IsNullOrEmpty(previousRoom))
        {
            StartCoroutine(IERejoinRoom());
        }
    }

    /// <summary>
    /// Waits until Photon is connected and ready, then joins the previous room, creating it if
    /// needed.
    /// </summary>
    IEnumerator IERejoinRoom()
    {
        while (!PhotonNetwork.connectedAndReady)
            yield return null;
        CMonoSingleton<CNetworkSubsystem_Photon>.Instance.JoinOrCreateRoom(previousRoom, string.Empty);
    }

    IEnumerator IEOnJoinedRoom()
    {
        var myuri = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
        while (myuri == null)
        {
            myuri = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
            yield return null;
        }

        // After a rejoin the server puts the room back in BeforeAutoOpen, and the player returns
        // to team 0 with the saved index, buffered.
        if (PhotonNetwork.room.name == previousRoom)
        {
            Debug.Log("Rejoined: " + previousRoom);
            if (CMonoSingleton<CNetworkManager>.Instance.IsServer)
            {
                GRI_MR.SetMatchingRoomState(ENetTargets.All, EMatchingRoomState.BeforeAutoOpen);
                CNetworkManager.SetRoomState(ERoomStatus.CLOSE);
            }
            myuri.SetTeamId(ENetTargets.AllBuffered, 0, anotherRoomMyIndex);
            myuri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoomStandby);
        }
        else
        {
            // In a new room the arriving players join team 1, keeping the saved index, but only
            // when an index was recorded.
            if (anotherRoomMyIndex > -1)
            {
                myuri.SetTeamId(ENetTargets.All, 1, anotherRoomMyIndex);
                myuri.SetUserState(ENetTargets.All, EUserState.MatchingRoomStandby);
            }
        }

        // Cleared so a later, unrelated join is not mistaken for a rejoin.
        previousRoom = null;
    }

    /// <summary>
    /// Dedicated servers skip this; others send a buffered RPC so players who join later also get
    /// it.
    /// </summary>
    public void OnOpenOnline()
    {
        if (CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer)
            return;
        NetworkView.RPC("RPC_OnOpenOnline", ENetTargets.Others, true);
    }

    /// <summary>
    /// Forwards the online-enable notice to the UI only while it is valid; dedicated servers ignore
    /// it.
    /// </summary>
    [RPC]
    protected void RPC_OnOpenOnline()
    {
        if (CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer)
            return;
        m_UiMatchingRoom.CheckValidAction(ui =>
        {
            ui.ReceiveEnableOnline();
        });
    }

    /// <summary>
    /// Being kicked leaves the room and restarts matching from the beginning.
    /// </summary>
    protected override void GetKicked()
    {
        RetryMatching();
    }

    /// <summary>
    /// Saves user data first; setting the state releases MatchInProgressCoroutine, which then
    /// disconnects and loads home.
    /// </summary>
    void OnHomeButtonClick()
    {
        CMonoSingleton<CSaveDataManager>.Instance.SaveUserData();
        m_bChangingScene = true;
        m_eNextstate = eNextstate.Home;
    }

    /// <summary>
    /// Leaves the room and then uses the same Home path; the changing-scene flag keeps the
    /// disconnect dialog from appearing.
    /// </summary>
    protected void OnExitButtonClick()
    {
        CMonoSingleton<CNetworkSubsystem_Photon>.Instance.LeaveRoom();
        m_bChangingScene = true;
        m_eNextstate = eNextstate.Home;
    }

    public void StartGame()
    {
        m_bChangingScene = true;
        m_eNextstate = eNextstate.InGame;
    }

    /// <summary>
    /// A new connection means the session is live again, so later disconnects show the dialog.
    /// </summary>
    protected override void OnTALLERIAPlayerConnected(object i_Player)
    {
        m_bChangingScene = false;
        base.OnTALLERIAPlayerConnected(i_Player);
    }

    /// <summary>
    /// Unless the scene is being left on purpose, shows a network-error message whose OK button
    /// closes it and forces a return home. It does nothing when the UI is gone.
    /// </summary>
    protected virtual void OnTALLERIADisconnectedFromServer()
    {
        if (m_bChangingScene)
            return;

        CUIMatchingRoom hud = m_UiMatchingRoom;

        if (hud.CheckNull())
            return;

        hud.gameObject.SetActive(true);

        hud.UIMessageWin.IsVisible = true;
        hud.UIMessageWin.TitleText = "ネットワークエラー";
        hud.UIMessageWin.SetMessageText(0, "通信が切断されました。");
        hud.UIMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        hud.UIMessageWin.OnButtonClickCallback = delegate (int buttonId)
        {
            hud.UIMessageWin.Close(() =>
            {
                hud.UIMessageWin.IsVisible = false;
                ForceGotoHome();
            });
        };
        hud.UIMessageWin.Open(null, 10);
    }

    /// <summary>
    /// Story cost is the base stamina plus BotAddStamina for each owner bot; 10 base, 2 per bot and
    /// 3 bots gives 16. Without a story it is 0.
    /// </summary>
    static public int CurrentRequiredStamina 
    {
        get
        {
            CStoryDef storyDef = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId);
            if (storyDef != null)
            {
                int ownerBotCount = CMonoSingleton<CNetworkManager>.Instance.GetCurrentTeamOwnerBotCount();

                var requiredStamina = storyDef.Stamina + (storyDef.BotAddStamina * ownerBotCount);
                return requiredStamina;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Fails only when a story is set, the local player is team leader and their stamina is below
    /// the current cost; all other players pass.
    /// </summary>
    public bool CheckStaminaForStartStory()
    {
        if (CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId > 0 && CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo().URD.IsTeamLeader
            && CMonoSingleton<CSaveDataManager>.Instance.UserData.Stamina < CurrentRequiredStamina)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Photon connect-failure callback; shows the shared message window, and its OK button forces
    /// the current game info back home.
    /// </summary>
    private void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        CUICmnMessageWin messageboxUi = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
        messageboxUi.TitleText = "ネットワークエラー";
        messageboxUi.SetMessageText(0, "ネットワークエラーがありました。\nホームに戻ります。");
        messageboxUi.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        messageboxUi.OnButtonClickCallback = (buttonId) => {
            AGameInfo.Current.ForceGotoHome();
        };
        messageboxUi.Open();
    }

    /// <summary>
    /// Photon connection-loss callback with the same message and home return as the connect-failure
    /// handler.
    /// </summary>
    private void OnConnectionFail(DisconnectCause cause = DisconnectCause.Exception)
    {
        CUICmnMessageWin MessageboxUi = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
        MessageboxUi.TitleText = "ネットワークエラー";
        MessageboxUi.SetMessageText(0, "ネットワークエラーがありました。\nホームに戻ります。");
        MessageboxUi.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        MessageboxUi.OnButtonClickCallback = (buttonId) => {
            AGameInfo.Current.ForceGotoHome();
        };
        MessageboxUi.Open();
    }
}
