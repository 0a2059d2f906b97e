/*
 * Runs the battle-royal matchmaking screen over Photon. The Ready button starts matching, and each
 * lobby room-list update either joins an open battle-royal room whose rating fits or creates a new
 * room. The master client then gives teams to newcomers and waits until enough players are in
 * standby. It next sends a buffered RPC that tells every client to mark itself ready, and loads
 * the game scene once enough clients are ready. Update runs these steps every frame, and the flags
 * isMatching, doingCheckUserState, doingExitTransition and goingtoInGame decide which phase is
 * active. Cancel, back, connection loss and server failures all go through Disconnect, and most of
 * them also open an error window whose OK invokes the back-history action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;


public class CBattleRoyalMatching : MonoBehaviour
{
    /// <summary>
    /// View component that this controller drives; every screen change on this page goes through
    /// it.
    /// </summary>
    public CUIBattleRoyalMatching UI;
    private CSO_BattleRoyalDef battleRoyalDef;
    private int gameRuleId;
    public bool EditorFastMatch;
    /// <summary>
    /// Time from realtimeSinceStartup when the current matching attempt began. Match and
    /// CheckOnlyCloseRoom reset it, and IsMatched and CheckOnlyCloseRoom compare it against wait
    /// times read from CWebRequestManager.
    /// </summary>
    private float startTime;
    private float lastPlayerJoinTime;

    private void Awake()
    {
        SingletonBase<ReplicationDataCache>.Instance.ClearReplicationData();
        CMonoSingleton<CNetworkManager>.Instance.OfflineBoostToEquip = new List<int> { -1, -1, -1 };
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Match runs before the group switch, so the matching flags are set before the wait screen
        // shows. The back action registered here undoes the start: it disconnects, returns to item
        // select and fades the static canvas back in.
        UI.Buttons.Ready.onClick.AddListener(() =>
        {
            UI.ReadyText(false);
            Match();
            UI.ShowGroup(UI.CanvasGroups.MatchingWait);
            BackHistoryManager.Instance.AddAction(() =>
            {
                Disconnect();
                UI.ShowGroup(UI.CanvasGroups.ItemSelect);
                CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeInCall(0.25f, false, 0, null);
                HomeSceneManager.instance.TryChangeStateBack(false);
            });
        });

        // Pops the back action that Ready pushed, so that action cannot also run later.
        UI.Buttons.CancelMatching.onClick.AddListener(() =>
        {
            BackHistoryManager.Instance.PopAction();
            //マッチング開始でゲームを始めてしまったとき、ルームから抜けないように
            if (CMonoSingleton<CNetworkManager>.Instance.IsInRoom && playercount == 1 && PhotonNetwork.isMasterClient)
            {
                // Marks the room as EXIT on the server only when this client is the master and the
                // only player in the room.
                CNetworkManager.SetRoomState(ERoomStatus.EXIT);
            }
            Disconnect();
            UI.ShowGroup(UI.CanvasGroups.ItemSelect);
            HomeSceneManager.instance.TryChangeStateBack(false);
        });

        battleRoyalDef = CSO_BattleRoyalDef.Instance;
        // A value of -1 means no active game rule was found; Start checks for it and leaves the
        // screen.
        gameRuleId = battleRoyalDef.GetGameRuleId();

        //切断されてもロビーへ飛ばさない
        CMonoSingleton<CNetworkSubsystem_Photon>.Instance.GoToHomeOnConnectionFail = false;
    }

    private void Start()
    {
        // With no rule, the back-history action runs at once and the tutorial check is skipped.
        if (gameRuleId == -1)
        {
            Debug.LogError("Couldn't find active gamerule going back");
            BackHistoryManager.Instance.InvokeAction();
            return;
        }
        CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.BattleRoyal);
    }

    /// <summary>
    /// マッチングを開始
    /// </summary>
    private void Match()
    {
        // Resets all per-attempt counters. Ready calls this, and so does OnDisconnectedFromPhoton
        // while isMatching is true, so a dropped connection restarts matching with retryCount back
        // at 0 and the rating window back to an exact match. autoJoinLobby makes PUN join the
        // lobby after it connects, which is where room-list updates arrive.
        startTime = Time.realtimeSinceStartup;

        retryCount = 0;
        matchingTime = 0;
        roomLostTime = 0;
        // The UI starts by showing only the local player, and Update repaints whenever playercount
        // differs from this value.
        prevPlayerCount = 1;
        UI.SetPlayerCount(1);
        UI.SetCancelButtonActive(true);
        BackKeyContoroller.Instance.EnableBackKey();

        PhotonNetwork.autoJoinLobby = true;
        CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.gameRuleId = gameRuleId;
        CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId = 0;
        CMonoSingleton<CNetworkManager>.Instance.OfflineMode = false;
        doingExitTransition = false;
        doingCheckUserState = false;
        isMatching = true;
    }    
    private void BackToHome(){
        // The guard stops a second call from disconnecting and fading again while a transition is
        // already under way.
        if (doingExitTransition)
        {
            return;
        }
        Disconnect();
        doingExitTransition = true;
        UI.transform.FadeOut(() =>
        {
            BackHistoryManager.Instance.InvokeAction();
        });
    }

    private void OnPhotonRandomJoinFailed(object[] i_CodeAndMsg)
    {
        // PUN passes the error code as the first array element. Only NoRandomMatchFound leads to a
        // new room; other codes are ignored here.
        short errorCode = (short)i_CodeAndMsg[0];

        CMonoSingleton<CNetworkManager>.Instance.MatchingType = EMultiPlayMode.BattleRoyal;
        if (errorCode == ErrorCode.NoRandomMatchFound)
        {
            CMonoSingleton<CNetworkSubsystem_Photon>.Instance.CreateRoom();
        }
    }

    private void OnConnectedToMaster()
    {
    }

    private void OnJoinedLobby()
    {
        // JoinRoomではルールプロパティをマッチング条件にできないため、
        //今回はロビージョインしてGetRoomListからルームを作っている
    }

    private void OnReceivedRoomListUpdate()
    {
        string roomName = null;
        // roomName is overwritten on each hit, so the last eligible room in the list is the one
        // joined. A room is eligible when it is battle royal, open, visible, has fewer than 8
        // players and its rating passes checkInRoom.
        foreach (var room in PhotonNetwork.GetRoomList())
        {
            Debug.Log(room.name +
                " rank: " + room.GetRating() +
                " " + room.visible +
                " " + room.open
                );

            if (room.GetMatchingType() == EMultiPlayMode.BattleRoyal
                && room.open && room.visible
                && room.playerCount < 8
                && checkInRoom(room.GetRating()))
            {
                roomName = room.name;
            }
        }

        if (roomName != null)
        {
            PhotonNetwork.JoinRoom(roomName);
        }
        //みつからない場合は部屋を作る
        else
        {
            CMonoSingleton<CNetworkManager>.Instance.MatchingType = EMultiPlayMode.BattleRoyal;
            CMonoSingleton<CNetworkSubsystem_Photon>.Instance.CreateRoom();
        }
    }

    private bool checkInRoom(int checkRank)
    {
        //時間切れで廃部屋に入る場合を軽減するためにランク差をつけてマッチング
        int myRank = CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayerRank;
        // Rating filter. On the first try only the player's own rank is accepted. After r retries,
        // the offsets 0, -1, 1, -2, 2 are tried in that order and up to r+1 valid ranks are
        // accepted. Example: myRank 5 with retryCount 1 accepts 5 and 4. myRank 1 with retryCount
        // 1 accepts 1 and 2, because rank 0 is skipped.
        if (retryCount == 0)
        {
            return checkRank == myRank;
        }
        else
        {
            int currentCount = 0;
            for (int i = 0; i < checkDiffList.Count; i++)
            {
                int checkingRank = myRank + checkDiffList[i];
                // Ranks outside 1 to 8 are skipped and do not count toward the retry limit.
                if (checkingRank > 0 && checkingRank <= 8)
                {
                    if (checkRank == checkingRank)
                    {
                        return true;
                    }
                    currentCount++;
                    if (currentCount > retryCount)
                    {
                        break;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// マッチングを中断する
    /// </summary>
    private void Disconnect()
    {
        BackKeyContoroller.Instance.EnableBackKey();
        UI.SetCancelButtonActive(true);
        // Clearing isMatching stops OnDisconnectedFromPhoton from calling Match again.
        isMatching = false;
        CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true;
    }

    /// <summary>
    /// Recomputed on every IsMatched call: 8 before the wait time has passed, StartMemberCount
    /// after it.
    /// </summary>
    private int minToMatch = 2;

    /// <summary>
    /// matchingTime is the elapsed time shown on screen. roomLostTime builds up only while the
    /// current room is invisible.
    /// </summary>
    private float matchingTime;
    private float roomLostTime;

    /// <summary>
    /// Counts how many times the master left a room where it stayed alone too long; each retry
    /// widens the rating window in checkInRoom.
    /// </summary>
    private int retryCount;
    private bool doingExitTransition;

    //チェック用定数
    private readonly List<int> checkDiffList = new List<int> { 0, -1, 1, -2, 2 };

    /// <summary>
    /// True from the moment the ready RPC is sent until the game starts or the check restarts.
    /// checkStateStartTime is when that RPC was sent and is the basis for the kick timeout.
    /// </summary>
    private bool doingCheckUserState;
    private float checkStateStartTime;

    /// <summary>
    /// 毎フレーム処理
    /// </summary>
    private void Update()
    {
        //debug
        if (Input.GetKeyDown("d"))
        {
            PhotonNetwork.Disconnect();
        }

        if (!PhotonNetwork.offlineMode)
        {
            matchingTime += Time.deltaTime;
            UI.SetTimeText(matchingTime);

            // Being inside a room that stays invisible for more than 5 seconds is treated as a
            // network error.
            if (PhotonNetwork.room != null && !PhotonNetwork.room.visible)
            {
                roomLostTime += Time.deltaTime;
                if (roomLostTime > 5)
                {
                    Disconnect();
                    //現状ここまで来たら通信エラーの可能性が高い
                    CUICmnMessageWin msg = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
                    msg.OpenCommonWindowOk("ネットワークエラー", "マッチングがキャンセルされました。\n通信状態の良いところでやり直して下さい。", () =>
                    {
                        BackHistoryManager.Instance.InvokeAction();
                    });
                }
            }
            else
            {
                roomLostTime = 0;
            }
        }

        // Once an exit transition starts, the master-side steps below stop, but the timer and the
        // room-lost check above keep running.
        if (doingExitTransition)
        {
            return;
        }

        if (!PhotonNetwork.offlineMode && PhotonNetwork.isMasterClient)
        {
            // Teams are assigned first, so newcomers reach standby before IsMatched checks
            // everyone.
            UpdateUnassignedPlayers();

            if (doingCheckUserState)
            {
                UpdateCheckAllUserState();
            }
            else if (IsMatched())
            {
                if (Application.isEditor && EditorFastMatch)
                {
                    doingExitTransition = true;
                    GoToGame();
                    return;
                }
                else
                {
                    //ゲーム始めていいかチェック
                    doingCheckUserState = true;
                    CheckAllUserState(true);
                }
            }else if(playercount==1){
                // A master that is alone may give up its room after a timeout.
                CheckOnlyCloseRoom();
            }
        }

        if (CMonoSingleton<CNetworkManager>.Instance.IsInRoom && prevPlayerCount != playercount)
        {
            UI.SetPlayerCount(playercount);
            prevPlayerCount = playercount;
        }
    }

    /// <summary>
    /// 開けっぱなしルームを閉じる
    /// </summary>
    private void CheckOnlyCloseRoom()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            return;
        }

        // When BattleRoyalRoomCloseTime has passed, the master marks the room EXIT and leaves it,
        // restarts the timer and increments retryCount. The next rating check therefore accepts a
        // wider range of ranks.
        if (Time.realtimeSinceStartup - startTime > CMonoSingleton<CWebRequestManager>.Instance.BattleRoyalRoomCloseTime)
        {
            startTime = Time.realtimeSinceStartup;
            retryCount++;
            CNetworkManager.SetRoomState(ERoomStatus.EXIT);
            PhotonNetwork.LeaveRoom();
        }
    }
    /// <summary>
    /// ゲームスタートの条件がそろったかをチェック
    /// </summary>
    /// <returns></returns>
    private bool IsMatched(){
        // maxPlayers is forced to 8. Every replication info, bots included, must be in
        // MatchingRoomStandby, but the head count uses playercount, which leaves bots out.
        // Example: with 5 players, the match starts only after BattleRoyalWaitTime has passed and
        // only if StartMemberCount is at most 5.
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode) {
            PhotonNetwork.room.maxPlayers = 8;

            var allassigned = true;
            CMonoSingleton<CNetworkManager>.Instance.ForEachURI(uri =>
            {
                if (uri.URD.UserState != EUserState.MatchingRoomStandby)
                {
                    allassigned = false;
                    return false;
                }
                return true;
            }, ignoreBot: false);

            if (!allassigned)
            {
                return false;
            }

            if (Application.isEditor && EditorFastMatch)
            {
                return true;
            }

            if ((Time.realtimeSinceStartup - startTime) > CMonoSingleton<CWebRequestManager>.Instance.BattleRoyalWaitTime)
            {
                minToMatch = battleRoyalDef.StartMemberCount;
            }
            else
            {
                minToMatch = 8;
            }
            if (playercount >= minToMatch){
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 現在の人数
    /// </summary>
    private int playercount
    {
        get {
            // Counts only online, non-bot users that have a valid team, so players still waiting
            // for UpdateUnassignedPlayers are not counted.
            int count = 0;
            CMonoSingleton<CNetworkManager>.Instance.ForEachURD(urd =>
            {
                if (urd.IsOnline && urd.TeamId != GameDef.InvalidTeamId)
                {
                    count++;
                }
                return true;
            }, ignoreBot: true);
            return count;
        }
    }

    /// <summary>
    /// すべてのユーザーがゲーム開始できる状態か確認
    /// </summary>
    /// <param name="ready"></param>
    private void CheckAllUserState(bool ready)
    {
        if (PhotonNetwork.isMasterClient)
        {
            checkStateStartTime = Time.realtimeSinceStartup;
            PhotonView photonView = GetComponent<PhotonView>();
            // AllBufferedViaServer delivers the RPC to every client, the master included through
            // the server, and PUN also buffers it for players who join later. The timeout clock
            // restarts on every send.
            photonView.RPC("RPC_CheckAllUserState", PhotonTargets.AllBufferedViaServer, ready);
        }
    }
    /// <summary>
    /// 自分を含めたすべてのユーザーがゲーム開始できる状態かチェック
    /// </summary>
    private void UpdateCheckAllUserState()
    {
        // Counts online users that have a team, and counts separately those that are
        // BattleRoyalReady. Once BattleRoyalWaitMatchReadyTime has passed since the send, any user
        // still not ready has its network objects destroyed and its connection closed.
        int count = 0;
        int totalcount = 0;
        CMonoSingleton<CNetworkManager>.Instance.ForEachURD(urd =>
        {
            if (urd.IsOnline && urd.TeamId != GameDef.InvalidTeamId)
            {
                ++totalcount;
                if (urd.UserState == EUserState.BattleRoyalReady)
                {
                    ++count;
                }
                else if ((Time.realtimeSinceStartup - checkStateStartTime) > CMonoSingleton<CWebRequestManager>.Instance.BattleRoyalWaitMatchReadyTime)
                {
                    PhotonPlayer player = CNetworkSubsystem_Photon.GetPlayer(urd.UserId.ToString());
                    if (player != null)
                    {
                        PhotonNetwork.DestroyPlayerObjects(player);
                        PhotonNetwork.CloseConnection(player);
                    }
                }
            }
            return true;
        }, ignoreBot: true);

        // Example: with StartMemberCount 4 and 5 players online of whom 4 are ready, the game
        // starts without the fifth player.
        if (count >= battleRoyalDef.StartMemberCount)
        {
            doingExitTransition = true;
            GoToGame();
        }
        else if (totalcount < battleRoyalDef.StartMemberCount)
        {
            //途中で一人でもル通信がとぎれると最後まで動かなくなるので誰かが抜けたら最初から
            doingCheckUserState = false;

            // Sending ready=false puts every client back to MatchingRoomStandby, which is the
            // state IsMatched requires, so matching resumes from the standby check.
            CheckAllUserState(false);
        }
    }

    [PunRPC]
    public void RPC_CheckAllUserState(bool ready)
    {
        // The back key is enabled when ready is true and disabled when it is false, while cancel is
        // the reverse; this is left as written.
        if (ready)
        {
            BackKeyContoroller.Instance.EnableBackKey();
        }
        else
        {
            BackKeyContoroller.Instance.DisableBackKey();
        }
        UI.SetCancelButtonActive(!ready);
        UI.ReadyText(ready);

        //ゲーム開始準備ok
        CUserReplicationInfo myURI = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
        // Each client sets only its own state, buffered to all; the master reads these states in
        // UpdateCheckAllUserState.
        if (myURI != null)
        {
            if (ready)
            {
                myURI.SetUserState(ENetTargets.AllBuffered, EUserState.BattleRoyalReady);
            }
            else
            {
                myURI.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoomStandby);
            }
        }        
    }

    /// <summary>
    /// ゲームへ移行
    /// </summary>
    private void GoToGame(){
        // Map ids depend on the current player count. The room is closed before the server state
        // changes to INGAME. All clients get RPC_GoToGame only on a SUCCESS response; any other
        // response sends the error window to everyone.
        if (PhotonNetwork.isMasterClient)
        {
            PhotonView photonView = GetComponent<PhotonView>();

            int mapIdTeam0,mapIdTeam1;
            battleRoyalDef.GetMapId(gameRuleId, playercount, out mapIdTeam0, out mapIdTeam1);
            PhotonNetwork.room.SetMapIdTeam0(mapIdTeam0);
            PhotonNetwork.room.SetMapIdTeam1(mapIdTeam1);

            PhotonNetwork.room.open = false;
            CNetworkManager.SetRoomState(ERoomStatus.INGAME,
                (resp) =>
                {
                    if (resp != null && resp.status == Pb.PBUSRoomInfoResp.Status.SUCCESS)
                    {
                        photonView.RPC("RPC_GoToGame", PhotonTargets.AllBufferedViaServer);
                    }
                    else
                    {
                        photonView.RPC("RPC_ShowErrorWindow", PhotonTargets.AllBuffered);
                    }
                });
        }
    }
    /// <summary>
    /// ゲーム移行シーン
    /// </summary>
    bool goingtoInGame = false;
    /// <summary>
    /// Sets goingtoInGame, which makes OnLeftRoom report an error and makes OnDisable skip
    /// MoveHomeChara. After the 0.25 s fade, the scene loads only if the client is still in the
    /// room and the flag is still set.
    /// </summary>
    [PunRPC]
    public void RPC_GoToGame()
    {
        goingtoInGame = true;
        SingletonBase<ReplicationDataCache>.Instance.ClearReplicationData();
        IGameRuleDef gameRuleDef = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(gameRuleId);
        string scenename = GameDef.GetGameModeSceneName(gameRuleDef.GameRuleData.GameMode);
        CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOutCall(EScreenFadeType.NowLoading, 0.25f, false, 0, null);

        CGameInfoOnline.MatchingStartTime = Time.realtimeSinceStartup;
        this.DelayAction(0.25f,() =>
        {
            if (CMonoSingleton<CNetworkManager>.Instance.IsInRoom && goingtoInGame)
            {
                SceneManager.LoadScene(scenename);
            }
            else
            {
                RPC_ShowErrorWindow();
            }
        });
    }

    /// <summary>
    /// The last player count sent to the UI.
    /// </summary>
    private int prevPlayerCount;

    /// <summary>
    /// 未割り当てのプレイヤーにチームを割り当てる
    /// </summary>
    private void UpdateUnassignedPlayers()
    {
        // Handles users with no team that have reached PreMatchingRoom, the state IEWaitMyURI
        // sets. Each gets a random free team and moves to standby. If a ready check is already
        // running, the RPC is sent again, which also restarts the ready timeout.
        bool updateroomrate = false;
        CMonoSingleton<CNetworkManager>.Instance.ForEachURI(uri =>
        {
            if (uri.URD.TeamId == GameDef.InvalidTeamId && uri.URD.UserState == EUserState.PreMatchingRoom)
            {
                updateroomrate = true;
                int battleTeam = GetEmptyTeamForBR();
                uri.SetTeamId(ENetTargets.AllBuffered, battleTeam, battleTeam);
                uri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoomStandby);
            }
            return true;
        }, ignoreBot: true);

        if (updateroomrate && doingCheckUserState)
        {
            CheckAllUserState(true);
        }
    }

    private void OnPhotonPlayerConnected(PhotonPlayer i_Player)
    {
        lastPlayerJoinTime = Time.time;
    }


    private int GetEmptyTeamForBR()
    {
        // Every team id in use goes into the list, including InvalidTeamId.
        var usedidx = new List<int>();
        CMonoSingleton<CNetworkManager>.Instance.ForEachURD(urd =>
        {
            usedidx.AddOnce(urd.TeamId);
            return true;
        }, ignoreBot: true);

        // Swaps each index with a random index to shuffle 0 to 7, then returns the first unused
        // id. Example: with 0 and 3 in use, the result is one of 1, 2, 4, 5, 6 or 7. If all of 0
        // to 7 are taken, the final loop returns the smallest unused id from 0 upward, which is
        // then 8 or more.
        List<int> idxlist = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7 };
        for (int i = 0; i < idxlist.Count; i++)
        {
            var x = idxlist[i];
            int r = UnityEngine.Random.Range(0, idxlist.Count);
            idxlist[i] = idxlist[r];
            idxlist[r] = x;
        }

        for (int i = 0; i < idxlist.Count; i++)
        {
            if (!usedidx.Contains(idxlist[i]))
            {
                return idxlist[i];
            }
        }

        for (int i = 0; ; i++)
        {
            if (!usedidx.Contains(i))
            {
                return i;
            }
        }
    }

    private void OnDisconnectedFromPhoton()
    {
        // Restarts matching after a connection drop, unless Disconnect has already cleared
        // isMatching.
        if (isMatching)
        {
            Match();
        }
    }

    /// <summary>
    /// ルームに入出できた
    /// </summary>
    private void OnJoinedRoom()
    {
        if (!PhotonNetwork.offlineMode)
        {
            StartCoroutine(IEWaitMyURI());
        }
    }

    private void OnPhotonPlayerDisconnected(PhotonPlayer i_Player)
    {
        var id = new SUserId(i_Player.userId);
        // Removes the departed player's cached data so that counts and team assignment no longer
        // include them.
        CMonoSingleton<CNetworkManager>.Instance.UnCacheURD(CMonoSingleton<CNetworkManager>.Instance.GetCachedHumanURD(ref id));
    }

    private void OnLeftRoom()
    {
        // The client left the room during the scene-load delay. Clearing goingtoInGame also makes
        // the delayed callback in RPC_GoToGame skip LoadScene.
        if(goingtoInGame){
            PhotonNetwork.autoJoinLobby = false;
            Disconnect();
            goingtoInGame = false;
            CUICmnMessageWin msg = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
            msg.BackgroundFadeToBlack = true;
            msg.OpenCommonWindowOk(
                "ネットワークエラー",
                "マッチングがキャンセルされました。",
                () =>
                {
                    BackHistoryManager.Instance.InvokeAction();
                }
            );
        }
        // Cached replication data is cleared on every leave, whether or not an error was shown.
        CMonoSingleton<CNetworkManager>.Instance.ClearCachedURD();
    }

    bool isMatching = false;

    void GetMyURI(CUserReplicationInfo myUri)
    {
        // PreMatchingRoom is the state the master looks for when it assigns teams.
        myUri.SetUserState(ENetTargets.AllBuffered, EUserState.PreMatchingRoom);
    }

    IEnumerator IEWaitMyURI()
    {
        CMonoSingleton<CNetworkManager>.Instance.UnCacheURD(new CUserReplicationInfo().URD);
        CUserReplicationInfo myuri = null;
        // Polls once per frame until the local replication info exists, then marks it.
        while (myuri == null)
        {
            myuri = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
            yield return null;
        }
        GetMyURI(myuri);
    }

    void OnDisable()
    {
        // Skipped when moving into the game scene.
        if (!goingtoInGame)
        {
            MoveHomeChara();
        }
    }
    private void MoveHomeChara()
    {
        //ここの後ろに処理があってもこのオブジェクトごと破棄されちゃうからホームシーンでやる
    }

    [PunRPC]
    void RPC_ShowErrorWindow()
    {
        // Also called locally from RPC_GoToGame when the delayed scene load cannot go ahead.
        Disconnect();
        CUICmnMessageWin msg = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
        msg.OpenCommonWindowOk(
            "ネットワークエラー",
            "マッチングがキャンセルされました。",
            () =>
            {
                BackHistoryManager.Instance.InvokeAction();
            }
        );
    }

    void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        // Stops matching and sends the user back through the back-history action once the error
        // window is dismissed.
        Disconnect();
        CUICmnMessageWin msg = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
        msg.OpenCommonWindowOk(
            "ネットワークエラー",
            "マッチングがキャンセルされました。\n通信状態の良いところでやり直して下さい。",
            () =>
            {
                BackHistoryManager.Instance.InvokeAction();
            }
        );
    }
}
