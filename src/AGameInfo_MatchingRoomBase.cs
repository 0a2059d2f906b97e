/*
 * Runs the pre-game matching room over the network. The server assigns each joining player to team
 * 0 or 1 and a seat index 0–3, checks their auth, fills bot seats, tallies map votes and counts
 * down toward the in-game state. Clients mostly ask the server to act through RPCs. Each request
 * has a sender method and an RPC entry point, and the dual-stack handlers have legacy and Photon
 * variants that share one Process_ method. Shared state lives in the replicated GRI_MR data (room
 * state, remaining time, votes) and in the per-user replication info reached through
 * CNetworkManager. TimeRemainCoroutine loops until the room is ready to start, and on the server
 * it calls SetTeamID2 each pass, so players only get seated while it runs.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

using ExitGames.Client.Photon;

using Pb;

[RequireComponent(typeof(CNetworkView))]
public abstract class AGameInfo_MatchingRoomBase : AGameInfoOutGame
{
    // GRI
    protected CGRI_MatchingRoom m_GRI_MR;
    /// <summary>
    /// Typed view of the base m_GRI, cast in Awake. It is null if the GRI component is not a
    /// CGRI_MatchingRoom.
    /// </summary>
    public CGRI_MatchingRoom GRI_MR { get { return m_GRI_MR; } }

    /// <summary>
    /// Read from the CSystemManager singleton on every access, so it always reflects the current
    /// config rather than a copy taken at startup.
    /// </summary>
    public CGameConfig.CGameSettings GameSettings { get { return CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings; } }

    /// <summary>
    /// Reset to 0 in Awake and incremented by each server-side RPC_SetUserBotData call, including
    /// calls that return early.
    /// </summary>
    protected int m_iUserBotCheckedCount;

    /// <summary>
    /// Only takes effect in the editor, where it lowers the quick-match player requirement in
    /// IsQuickMatchReady to 1.
    /// </summary>
    public bool DebugFastMatch;

    /// <summary>
    /// Adds the CGRI_MatchingRoom component that Awake later reads back through m_GRI as m_GRI_MR.
    /// </summary>
    protected override void AddEssentialComponents()
    {
        // add essential components
        gameObject.AddComponent<CGRI_MatchingRoom>();
    }

    protected override void Awake()
    {
        UseNetwork = true;

        base.Awake();

        // Uses 'as', so m_GRI_MR stays null rather than throwing when the GRI is of another type.
        m_GRI_MR = m_GRI as CGRI_MatchingRoom;

        if(NetworkView != null) {
            // Takes the view ID from the fixed scene key "gameinfo" instead of allocating one.
            NetworkView.viewID = CNetworkView.GetSceneViewID("gameinfo");
        }

        // Paired with UnregisterNetworkCallback in OnDestroy. Both are empty here for subclasses
        // to fill in.
        RegisterNetworkCallback();

        m_iUserBotCheckedCount = 0;
        // スリープ禁止をつける
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }

    protected override void OnDestroy()
    {
        // Unregisters before base.OnDestroy runs, so the subclass callbacks are removed before
        // base teardown.
        UnregisterNetworkCallback();
        base.OnDestroy();
    }

    protected virtual void RegisterNetworkCallback()
    {

    }

    protected virtual void UnregisterNetworkCallback()
    {

    }

    // Override
    public override bool BroadcastChatMessage(string i_Message)
    {
        CNetworkManager network = CNetworkManager.Instance;
        CUserReplicationInfo myuri = network.GetMyUserReplicationInfo();
        SUserId UserId = myuri.URD.UserId;
        // The message is passed through GetCensoredString before sending. The sender identity, bot
        // flag and team all come from the local user's replication data.
        return BroadcastChatMessage_Impl(ref UserId, myuri.URD.IsBot, myuri.URD.TeamId, GetCensoredString(i_Message));
    }

    protected virtual void OnReceivedChatMessage(IUserReplicationData i_SendFromURD, string i_Message)
    {

    }

    /// <summary>
    /// Server-side bot seeding. With a story def, bots come from the story's player team for seats
    /// 1 to max-1 and join the local user's team. Without one, each team gets min(reserve count,
    /// max count) random bots. Every spawned bot is marked MatchingRoomStandby with buffered RPCs
    /// so late joiners see it.
    /// </summary>
    protected void EntryReservedBot(CGameConfig.CGameSettings gameSettings)
    {
        CNetworkManager networkMgr = CNetworkManager.Instance;
        CDataBase db = CResourceManager.Instance.DB;
        IGameRuleDef gameRuleDef = db.GetGameRuleDefByGameSettings(gameSettings);
        CStoryDef storyDef = db.GetDef<CStoryDef>(gameSettings.storyId);

        CGameInfo_MatchingRoom gameInfo = FindObjectOfType<CGameInfo_MatchingRoom>();

        if(storyDef != null) {
            Func<int, CInGameSettings.CEntryCharacter> entryCharacterFunc = (memberIndex) => {
                return storyDef.InGameSettings.PlayerTeam(memberIndex);
            };

            Func<CInGameSettings.CEntryCharacter, IBotDef> getBotDefFunc = (entryCharacter) => {
                return entryCharacter == null ? null : db.GetBotDef(entryCharacter.Id);
            };

            // Seat 0 is left for the local user, so the loop starts at 1. Only team 0's max count
            // is used, because story bots join the local team.
            int maxCount = gameRuleDef.GameRuleData.GetMaxPlayerCount(0);
            // Advances only when a bot is actually spawned, so skipped entries leave no gaps. For
            // example, if seat 2 is skipped, the bots from seats 1 and 3 get indices 1 and 2.
            int botPlayerIndex = 1;
            for(int i = 1; i < maxCount; ++i) {
                CInGameSettings.CEntryCharacter entryCharacter = storyDef.InGameSettings.PlayerTeam(i);
                if(entryCharacter == null) {
                    continue;
                }

                IBotDef botDef = db.GetBotDef(entryCharacter.Id);
                CBotDef cBot = getBotDefFunc(entryCharacterFunc(i)) as CBotDef;

                if(cBot == null) {
                    continue;
                }

                // Entries flagged SameNowSelectChara get no bot at all.
                if (cBot.SameNowSelectChara) {
                    continue;
                }

                // bot
                SUserId botUri = networkMgr.InstantiateBotUserReplicationInfo(cBot, entryCharacter.charaLevel - 1);
                CUserReplicationInfo botuRI = networkMgr.FindCachedURI(botUri, true);
                if(botuRI != null) {
                    botuRI.SetTeamId(ENetTargets.AllBuffered, networkMgr.GetMyUserReplicationInfo().URD.TeamId, botPlayerIndex);
                    botuRI.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoomStandby);
                    botPlayerIndex++;
                }
            }
        } else {
            for(int iTeamId = 0; iTeamId < 2; ++iTeamId) {
                // Clamped so the reserve count never exceeds the team size. For example, reserve 5
                // with max 4 spawns 4 bots at indices 0–3.
                int BotPlayerReserveCount = Mathf.Min(gameRuleDef.GameRuleData.GetBotPlayerReserveCount(iTeamId), gameRuleDef.GameRuleData.GetMaxPlayerCount(iTeamId));
                for(int iBotPlayer = 0; iBotPlayer < BotPlayerReserveCount; ++iBotPlayer) {
                    IBotDef botDef = db.GetBotDefRandom(gameRuleDef, iTeamId);
                    SUserId cached_uri = networkMgr.InstantiateBotUserReplicationInfo(botDef, 0);
                    CUserReplicationInfo uRI = networkMgr.FindCachedURI(cached_uri, true);
                    if(uRI != null) {
                        uRI.SetTeamId(ENetTargets.AllBuffered, iTeamId, iBotPlayer);
                        uRI.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoomStandby);
                    }
                }

            }

        }
        // Deferred by 10 ms rather than run immediately. It then refreshes the room status and
        // maximum player count after the bots are added.
        this.DelayAction(0.010f, () => {
            CNetworkManager.SetRoomState();

            CNetworkManager.UpdateMaxPlayerNum();
        });
    }

    /// <summary>
	/// deltaTime分マイナスした残り時間を返し、整数部分に差異がある時のみtrueを返す
	/// </summary>
	/// <returns>整数部分が変化したか</returns>
	/// <param name="timeRemain">残り時間</param>
    protected bool GetTimeRemain(out float timeRemain)
	{
		// Subtracts this frame's deltaTime from the replicated time left.
		timeRemain = GRI_MR.GRD_MR.TimeRemain - Mathf.Min(Time.deltaTime, float.MaxValue);
		// Compares the truncated whole seconds. For example, 5.02 minus 0.03 gives 4.99, so 5 != 4
		// returns true, while 4.99 to 4.96 returns false. Callers use this to broadcast only once
		// per whole second.
		return (int)GRI_MR.GRD_MR.TimeRemain != (int)timeRemain;
	}

    /// <summary>
    /// Start time of the countdown loop. IsQuickMatchReady measures its waiting time from here.
    /// </summary>
    float timeRemainCoroutineStart;
    
    /// <summary>
    /// Per-frame matching loop that ends once the replicated IsReadyToStart is true. Clients only
    /// advance the countdown locally. The server enforces quick-match defaults, drives the room
    /// state machine, seats new players and then runs the caller's lateUpdate.
    /// </summary>
    protected IEnumerator TimeRemainCoroutine(Func<bool> isCountFunc, Action lateUpdate)
    {
        timeRemainCoroutineStart = Time.time;

        CNetworkManager networkMgr = CNetworkManager.Instance;
        CUserReplicationInfo myuri = networkMgr.GetMyUserReplicationInfo();

        while(!GRI_MR.GRD_MR.IsReadyToStart) {
            if(!networkMgr.IsServer) {
                float timeRemain;
                // Clients just tick the countdown locally and never broadcast it; the server's All
                // broadcasts correct it each whole second.
                GetTimeRemain(out timeRemain);
                GRI_MR.SetTimeRemain(ENetTargets.Local, timeRemain);

                yield return null;
            }

            if(networkMgr.IsServer) {
                // In quick matches the server keeps recruiting into both teams and keeps its own
                // user in Standby, so these are reapplied every pass.
                if(networkMgr.MatchingType == EMultiPlayMode.Quick && TALLERIAPhotonExtensions.GetRecruitTeam(PhotonNetwork.room) != CNetworkManager.ERecruitTeam.Both) {
                    TALLERIAPhotonExtensions.SetRecruitTeam(PhotonNetwork.room, CNetworkManager.ERecruitTeam.Both);
                }

                if(networkMgr.MatchingType == EMultiPlayMode.Quick && myuri.URD.UserState != EUserState.MatchingRoomStandby) {
                    myuri.SetUserState(ENetTargets.All, EUserState.MatchingRoomStandby);
                }

                ENetTargets targets;
                switch(GRI_MR.GRD_MR.MatchingRoomState) {
                case EMatchingRoomState.BeforeAutoOpen:
                    // should be set timeRemain = 0f, if client prior host set WaitEntryPlayer state.
                    if(networkMgr.IsRoomOpen) GRI_MR.SetTimeRemain(ENetTargets.Local, 0f);
                    // BeforeAutoOpen shares the countdown logic below, after optionally zeroing
                    // the time once the room is already open.
                    goto case EMatchingRoomState.WaitEntryPlayer;
                case EMatchingRoomState.WaitEntryPlayer:
                case EMatchingRoomState.TeamMatching:
                    {
                        float timeRemain;
                        // The time goes to all peers only when the whole second changes (see
                        // GetTimeRemain); otherwise it is updated locally.
                        targets = GetTimeRemain(out timeRemain) ? ENetTargets.All : ENetTargets.Local;

                        // isInGameSend keeps the INGAME request from being sent again on later
                        // frames while the server response is pending.
                        if(MatchingConditionsMet() && !isInGameSend) {
                            isInGameSend = true;
                            CNetworkManager.SetRoomState(ERoomStatus.INGAME, null, (resp) => {
                                if (resp != null && resp.status == PBUSRoomInfoResp.Status.SUCCESS)
                                {
                                    // pool_stamina_numを返さなくした為ここで計算
                                    // 1pあたり180秒
                                    int recoverSeconds = CGameInfo_MatchingRoom.CurrentRequiredStamina * 180;
                                    // Moves the stamina recovery time forward by the computed
                                    // seconds. For example, 2 required stamina pushes it out by
                                    // 360 seconds.
                                    CSaveDataManager.Instance.UserData.StaminaRecoverDate = CSaveDataManager.Instance.UserData.StaminaRecoverDate.AddSeconds(recoverSeconds);
                                    NotificationManager.Instance.ReSetNotification();

                                    // Starts a 3-second countdown for all peers, then marks the
                                    // room ReadyToStart.
                                    GRI_MR.SetTimeRemain(ENetTargets.All, 3.0f);
                                    GRI_MR.SetMatchingRoomState(ENetTargets.All, EMatchingRoomState.ReadyToStart);
                                } else {
                                    CUIManager uiManager = CUIManager.Instance;
                                    CUICmnMessageWin windowRef = uiManager.StaticCanvas.CmnMessageWinRef;
                                    // On failure, closing the dialog clears IsStoryReady and
                                    // isInGameSend, which lets the loop send the INGAME request
                                    // again.
                                    windowRef.OpenCommonWindowOk("通信エラー", "通信に失敗しました。\n通信状態の良いところでやり直してください。", () => {
                                        IsStoryReady = false;
                                        isInGameSend = false;
                                    });
                                }
                            });
                        } else if(timeRemain > 0f) {
                            GRI_MR.SetTimeRemain(targets, timeRemain);

                        } else {
                            // Reached when the countdown hits zero. Only BeforeAutoOpen reacts: it
                            // opens the room with a fresh 120-second entry window. WaitEntryPlayer
                            // just stays at zero.
                            switch(GRI_MR.GRD_MR.MatchingRoomState) {
                            case EMatchingRoomState.BeforeAutoOpen:
                                GRI_MR.SetTimeRemain(targets, 120.0f);
                                GRI_MR.SetMatchingRoomState(ENetTargets.All, EMatchingRoomState.WaitEntryPlayer);
                                SetRoomOpen(true);
                                break;
                            case EMatchingRoomState.WaitEntryPlayer:
                                break;

                            default:
                                break;
                            }

                        }
                    }
                    break;

                case EMatchingRoomState.SelectMap:
                    break;

                default:

                    break;
                }

            }

            // Runs on every pass, but SetTeamID2 returns at once on non-servers.
            SetTeamID2();
            lateUpdate.ValidAction((action) => { action.Invoke(); });

            yield return null;
        }
    }

    /// <summary>
    /// Server-side seating for an authenticated player who asked for a specific team. It polls
    /// every 0.5 s until that user's replication info exists. Only a player found with no team
    /// (TeamId &lt; 0) is then seated and sent the auth acceptance.
    /// </summary>
    protected IEnumerator SetTeamIDCoroutine(object i_Player, string i_UserId, int i_TeamId)
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        // Ends at once for clients and for team IDs other than 0 or 1.
        if(!netMan.IsServer || !IsValidTeamID(i_TeamId)) {
            yield break;
        }

        bool bFound = false;
        SUserId userId = new SUserId(i_UserId);
        CUserReplicationInfo myuri = null;

        while(true) {
            netMan.ForEachURI((uri) => {
                if(uri.URD.IsValid()) {
                    if(uri.URD.UserId == userId) {
                        myuri = uri;
                        bFound = true;
                        // Returning false stops ForEachURI after the first match.
                        return false;
                    }
                }
                return true;
            }, true);

            if(bFound) {
                break;
            }

            yield return new WaitForSeconds(0.5f);
        }

        if(myuri.URD.TeamId < 0) {
            // Set team to the requested team or whatever is available
            SetTeamID(userId, i_TeamId, true);

            PlayerAuthAccepted(i_Player, i_UserId);
        }
    }

    /// <summary>
    /// Quick matches need equal human counts on both teams, with at least N per team, where N
    /// relaxes as waiting time grows. N is 4 at first, 3 after 10 s and 2 after 20 s. For example,
    /// at 15 s with 3 against 3 this returns true, but 3 against 2 does not.
    /// </summary>
    bool IsQuickMatchReady() {
        CNetworkManager netMan = CNetworkManager.Instance;

        int humanCountTeamNone;
        int humanCountTeam0;
        int humanCountTeam1;
        // Only humans count; bots are excluded from the readiness check.
        netMan.GetCurrentTeamPlayerCount(IncludeHuman: true, IncludeBot: false, humanCountTeamNone: out humanCountTeamNone, humanCountTeam0: out humanCountTeam0, humanCountTeam1: out humanCountTeam1);

        int playersNeeded = 4;

        float timeElapsed = Time.time - timeRemainCoroutineStart;

        if(timeElapsed > 20.0f) {
            playersNeeded = 2;
        } else if(timeElapsed > 10.0f) {
            playersNeeded = 3;
        }

        if(Application.isEditor && DebugFastMatch) {
            playersNeeded = 1;
        }

        if(humanCountTeam0 == humanCountTeam1 && humanCountTeam0 >= playersNeeded) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Team-battle matches start as soon as the human counts of the two teams are equal.
    /// </summary>
    bool IsTeamMatchReady() {
        CNetworkManager netMan = CNetworkManager.Instance;

        int humanCountTeamNone;
        int humanCountTeam0;
        int humanCountTeam1;
        netMan.GetCurrentTeamPlayerCount(IncludeHuman: true, IncludeBot: false, humanCountTeamNone: out humanCountTeamNone, humanCountTeam0: out humanCountTeam0, humanCountTeam1: out humanCountTeam1);

        // We start the match after players are equal
        if(humanCountTeam0 == humanCountTeam1) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the matching type stored in the Photon room properties. Any mode other than Quick,
    /// TeamBattle or CoopStory never becomes ready.
    /// </summary>
    protected bool MatchingConditionsMet()
    {
        EMultiPlayMode mode = TALLERIAPhotonExtensions.GetMatchingType(PhotonNetwork.room);

        switch(mode) {
        case EMultiPlayMode.Quick:
            return IsQuickMatchReady();

        case EMultiPlayMode.TeamBattle:
            return IsTeamMatchReady();

        case EMultiPlayMode.CoopStory:
            return IsStoryReady;
        }

        return false;
    }

    /// <summary>
    /// For CoopStory this is the only start condition. It is cleared again when the INGAME request
    /// fails.
    /// </summary>
    public bool IsStoryReady { get; set; }

    /// <summary>
    /// True when any user sits in team 0, seat 0 and is in MatchingRoomStandby. Iteration stops at
    /// the first such user.
    /// </summary>
    public bool IsLeaderReady {
        get {
            CNetworkManager netMan = CNetworkManager.Instance;

            bool IsLeaderReady = false;

            // Determine if leader is ready
            netMan.ForEachURI((uri) => {
                if(uri.URD.TeamId == 0 && uri.URD.TeamPlayerIndex == 0 && uri.URD.UserState == EUserState.MatchingRoomStandby) {
                    IsLeaderReady = true;
                    return false;
                }
                return true;
            });

            return IsLeaderReady;
        }
    }

    /// <summary>
    /// Server-only seating of online users in the matching room who still have TeamId -1, one per
    /// ForEachURI callback, following the room's recruit-team rule. A user with no free seat is
    /// kicked.
    /// </summary>
    protected virtual void SetTeamID2()
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        if(!netMan.IsServer) {
            return;
        }

        int humanCountTeamNone;
        int humanCountTeam0;
        int humanCountTeam1;
        int botCountTeamNone;
        int botCountTeam0;
        int botCountTeam1;

        int maxTeamPlayers0 = GRI_MR.GRD_MR.GameRuleData.GetMaxPlayerCount(0);
        int maxTeamPlayers1 = GRI_MR.GRD_MR.GameRuleData.GetMaxPlayerCount(1);

        CNetworkManager.ERecruitTeam recruitTeam = TALLERIAPhotonExtensions.GetRecruitTeam(PhotonNetwork.room);

        netMan.ForEachURI((uri) => {
            // Counts are taken again inside the callback, so each assignment sees the seats filled
            // by earlier ones in the same pass.
            netMan.GetCurrentTeamPlayerCount(IncludeHuman: true, IncludeBot: false, humanCountTeamNone: out humanCountTeamNone, humanCountTeam0: out humanCountTeam0, humanCountTeam1: out humanCountTeam1);
            netMan.GetCurrentTeamPlayerCount(IncludeHuman: false, IncludeBot: true, humanCountTeamNone: out botCountTeamNone, humanCountTeam0: out botCountTeam0, humanCountTeam1: out botCountTeam1);

            // Team 1 is counted as blue and team 0 as red, with humans and bots both included.
            int blue = humanCountTeam1 + botCountTeam1;
            int red = humanCountTeam0 + botCountTeam0;

            // Ignore if this isn't an online player
            if(!uri.URD.IsOnline || !uri.URD.IsInMatchingRoom) {
                return true;
            }

            // Ignore if this player's team id is already assigned
            if(uri.URD.TeamId != -1) {
                return true;
            }

            int teamId = -1;

            switch(recruitTeam) {
            // Returning false ends the whole pass, so no unassigned user is seated.
            case CNetworkManager.ERecruitTeam.None:
                // disallow any new players
                return false;

            case CNetworkManager.ERecruitTeam.Team0:
                // all new players go to team 0
                teamId = 0;
                break;

            case CNetworkManager.ERecruitTeam.Team1:
                // new players go to team 1 while team 0 has more players
                if(red > blue) {
                    teamId = 1;
                } else {
                    teamId = 0;
                }
                break;

            case CNetworkManager.ERecruitTeam.Both:
                // recruit players into the team with the least
                if(red <= blue) {
                    teamId = 0;
                } else {
                    teamId = 1;
                }
                break;
            }

            int emptyIndex = FindEmptyTeamPlayerIndex(teamId);
            if(emptyIndex == -1) {
                Debug.LogError("Unable to set new team Id");
                this.Kick(uri.URD.UserId);
            } else {
                uri.SetTeamId(ENetTargets.AllBuffered, teamId, emptyIndex);
            }

            // Republishes the current room status after each handled user so the room listing
            // stays current.
            CNetworkManager.SetRoomState(TALLERIAPhotonExtensions.GetRoomStatus(PhotonNetwork.room), null, null);

            return true;
        }, true, true);
	}

    // キックします
    public void Kick(SUserId user_id)
    {
        // Converts the ID to its string form and uses the string overload.
        Kick(user_id.ToString());
    }
    public void Kick(string user_id)
    {
        // Does nothing if no Photon player matches the ID.
        PhotonPlayer player = CNetworkSubsystem_Photon.GetPlayer(user_id);
        if(player != null) {
            Debug.Log("kick " + user_id);
            NetworkView.RPCTo("RPC_Kick", player);
        }
    }

    /// <summary>
    /// Runs on the kicked client and sends it home through GetKicked.
    /// </summary>
    [PunRPC, RPC]
    public void RPC_Kick()
    {
        GetKicked();
    }

    protected virtual void GetKicked()
    {
        ForceGotoHome(false);
    }

    /// <summary>
    /// Server-only. Seats the matching valid user in the first free seat of the given team, sets
    /// their state to MatchingRoom and stops at the first match. Invalid team IDs are ignored.
    /// </summary>
    protected void SetTeamID(SUserId i_UserId, int i_TeamId, bool i_bBot = false)
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        if(!netMan.IsServer || !IsValidTeamID(i_TeamId)) {
            // error
            return;
        }

        netMan.ForEachURI((uri) => {
            if(uri.URD.IsValid()) {
                if(uri.URD.UserId == i_UserId) {
                    int emptyIndex = FindEmptyTeamPlayerIndex(i_TeamId);
                    uri.SetTeamId(ENetTargets.AllBuffered, i_TeamId, emptyIndex);
                    uri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoom);
                    return false;
                }
            }
            return true;
        }, true, i_bBot);
    }

    /// <summary>
    /// Collects the seat indices held by online users of the team and returns the lowest free one
    /// among 0–3, or -1 if all four are taken or the team ID is negative. For example, used seats
    /// {0,1,3} give 2. Team size limits from the game rule are not applied here; CanJoin applies
    /// them.
    /// </summary>
    public static int FindEmptyTeamPlayerIndex(int i_TeamId)
    {
        if(i_TeamId < 0) {
            return -1;
        }

        // Cache used indices
        System.Collections.Generic.HashSet<int> usedIndices = new System.Collections.Generic.HashSet<int>();
        CNetworkManager.Instance.ForEachURD((urd) => {
            if(!urd.IsOnline) {
                return true;
            }
            if(urd.TeamId != i_TeamId) {
                return true;
            }
            if(urd.TeamPlayerIndex < 0) {
                return true;
            }
            usedIndices.Add(urd.TeamPlayerIndex);
            return true;
        }, true, true);

        // Find the first available index
        int teamPlayerIndex = -1;
        for(teamPlayerIndex = 0; teamPlayerIndex < 4; teamPlayerIndex++) {
            if(!usedIndices.Contains(teamPlayerIndex)) {
                break;
            }
        }

        // If there is no space, reject the new player
        if(teamPlayerIndex >= 4) {
            teamPlayerIndex = -1;
        }

        return teamPlayerIndex;
    }

    protected void SetMapOwner()
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        if(!netMan.IsServer) {
            // error
            return;
        }

        // red/blue team member
        List<CUserReplicationInfo> team0 = new List<CUserReplicationInfo>();
        List<CUserReplicationInfo> team1 = new List<CUserReplicationInfo>();
        CNetworkManager.Instance.ForEachURI((uri) => {
            if(uri.URD.TeamId == 0) {
                team0.Add(uri);
            }
            if(uri.URD.TeamId == 1) {
                team1.Add(uri);
            }
            return true;
        });

        // select map owner
        CUserReplicationInfo owner0 = null;
        CUserReplicationInfo owner1 = null;
        // Random.Range with ints excludes the upper bound. For example, a team of 3 picks index 0,
        // 1 or 2. An empty team gets no owner.
        if(0 < team0.Count) owner0 = team0[UnityEngine.Random.Range(0, team0.Count)];
        if(0 < team1.Count) owner1 = team1[UnityEngine.Random.Range(0, team1.Count)];

        // set map owner
        CNetworkManager.Instance.ForEachURI((uri) => {
            if(uri == owner0 || uri == owner1) {
                uri.SetMapOwner(ENetTargets.All, true);
            } else {
                uri.SetMapOwner(ENetTargets.All, false);
            }
            return true;
        });
    }

    /// <summary>
    /// Server-only. Copies the base map of each team's first map owner into the game settings. If a
    /// team has no map owner, the fixed fallback ID below is used.
    /// </summary>
    protected void SetTeamBaseMapIDToGameSettings()
    {
        var gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
        if(gameSettings.CheckNull()) {
            return;
        }

        CNetworkManager netMan = CNetworkManager.Instance;

        if(!netMan.IsServer) {
            return;
        }

        Debug.Log("Set base map for AOW depending on map owner");

        bool foundTeam0 = false;
        bool foundTeam1 = false;
        netMan.ForEachURD((urd) => {
            int teamId = urd.TeamId;

            if(!foundTeam0 && teamId == 0 && urd.IsMapOwner) {
                gameSettings.baseMapIdTeam0 = urd.BaseMapId;
                foundTeam0 = true;
                // Continuing the loop after a match lets the other team's owner still be found;
                // the found flags keep only the first owner per team.
                return true;
            }

            if(!foundTeam1 && teamId == 1 && urd.IsMapOwner) {
                gameSettings.baseMapIdTeam1 = urd.BaseMapId;
                foundTeam1 = true;
                return true;
            }

            return true;
        });

        if(!foundTeam0) {
            gameSettings.baseMapIdTeam0 = 100020101;
        }

        if(!foundTeam1) {
            gameSettings.baseMapIdTeam1 = 100020101;
        }
    }

    /// <summary>
    /// Server-side join check. Team IDs outside 0/1 are accepted because they mean joining without
    /// a team. For a real team, a free seat must exist and be within that team's rule maximum. For
    /// example, with max 3 and seats 0–2 taken, the free index is 3, which fails 3 &lt;= 2.
    /// </summary>
    protected bool CanJoin(int i_TeamId)
    {
        if(!CNetworkManager.Instance.IsServer) {
            return false;
        }

        // チームIDは no team でも可
        if(!IsValidTeamID(i_TeamId)) {
            return true;
        }

        // 指定されたチームの空席を探し、なければジョイン不可のフラグを返す
        int emptyIndex = FindEmptyTeamPlayerIndex(i_TeamId);
        if(0 <= emptyIndex && emptyIndex <= GRI_MR.GRD_MR.GameRuleData.GetMaxPlayerCount(i_TeamId) - 1) {
            return true;
        }

        return false;
    }

    // チームIDの有効判定
    // 0 / 1 のみ有効
    public bool IsValidTeamID(int i_TeamId)
    {
        if(i_TeamId < 0 || 1 < i_TeamId) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Seat indices 0–3, the same four seats FindEmptyTeamPlayerIndex hands out.
    /// </summary>
    public bool IsValidTeamIdx(int i_TeamIdx)
    {
        if(i_TeamIdx < 0 || 3 < i_TeamIdx) {
            return false;
        }

        return true;
    }

    protected virtual void OnTALLERIAPlayerConnected(object i_Player)
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        if(!netMan.IsServer) {
            return;
        }

        // Once map selection or the start countdown has begun, new connections are dropped by the
        // server.
        if(GRI_MR.GRD_MR.MatchingRoomState == EMatchingRoomState.SelectMap
        || GRI_MR.GRD_MR.MatchingRoomState == EMatchingRoomState.ReadyToStart) {
            netMan.DisconnectPlayer(i_Player);
            return;
        }
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer i_Player)
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        if(!netMan.IsServer) {
            return;
        }
    }

    public void OnJoinedRoom()
    {
        // Asks the server to resend the full current room and user state to this client; see
        // Process_GetMatchingInfo.
        NetworkView.RequestServerResponse("ServerResp_GetMatchingInfo");
    }

    [RPC]
    protected void ServerResp_GetMatchingInfo_Legacy(NetworkPlayer i_Player)
    {
        Process_GetMatchingInfo(i_Player);
    }

    [PunRPC]
    protected void ServerResp_GetMatchingInfo_Photon(PhotonPlayer i_Player)
    {
        Process_GetMatchingInfo(i_Player);
    }

    /// <summary>
    /// Legacy and Photon requests both end here. The server unicasts the room GRI and then every
    /// user's replication values to the requesting player only.
    /// </summary>
    protected void Process_GetMatchingInfo(object i_Player)
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        if(!netMan.IsServer) {
            // error
            return;
        }

        GRI_MR.UnicastAllValuesToClients(i_Player);

        netMan.ForEachURI((uri) => {
            uri.UnicastAllValuessEx(i_Player);
            return true;
        });
    }

    [PunRPC, RPC]
    protected void RPC_AskAuthParam()
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        // Sent by the server to a connecting client, which replies with its user ID, game-server
        // auth parameter and invite team. These reach Process_TryAuth on the server.
        NetworkView.RequestServerResponse("ServerResp_TryAuth", netMan.GetMyUserReplicationInfo().URD.UserId.ToString(), netMan.GameServerAuthParam, netMan.InviteTeamID);
    }

    [RPC]
    protected void ServerResp_TryAuth_Legacy(NetworkPlayer i_Player, string i_UserID, string i_AuthParam, int i_JoinTeam)
    {
        Process_TryAuth(i_Player, i_UserID, i_AuthParam, i_JoinTeam);
    }

    [PunRPC]
    protected void ServerResp_TryAuth_Photon(PhotonPlayer i_Player, string i_UserID, string i_AuthParam, int i_JoinTeam)
    {
        Process_TryAuth(i_Player, i_UserID, i_AuthParam, i_JoinTeam);
    }

    protected virtual void PlayerAuthAccepted(object i_Player, string i_UserID)
    {
        if(i_Player is NetworkPlayer) {
            // Legacy connections also register a player-to-long-user-ID mapping before the
            // acceptance is sent.
            CNetworkSubsystem_UnityLegacy.Instance.RegisterNetworkPlayerID((NetworkPlayer)i_Player, CNetworkManager.GetLongUserId(i_UserID));
        }
        NetworkView.RPCTo("RPC_AuthAccepted", i_Player);
    }

    /// <summary>
    /// Server-side auth. Rejected auth or a full team disconnects the player. Accepted players
    /// asking for team 0 or 1 are seated through SetTeamIDCoroutine, which sends the acceptance
    /// later; anyone else is accepted at once.
    /// </summary>
    protected void Process_TryAuth(object i_Player, string i_UserID, string i_AuthParam, int i_JoinTeam)
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        if(!netMan.IsServer) {
            // error
            return;
        }

        {
            bool AuthAccepted = netMan.IsGameServerAuthAccept(i_AuthParam);
            bool canJoin = CanJoin(i_JoinTeam);
            if(AuthAccepted && canJoin != false) {
                if(IsValidTeamID(i_JoinTeam)) {
                    StartCoroutine(SetTeamIDCoroutine(i_Player, i_UserID, i_JoinTeam));
                } else {
                    PlayerAuthAccepted(i_Player, i_UserID);
                }
            } else {
                netMan.DisconnectPlayer(i_Player);
            }
        }
    }

    [PunRPC, RPC]
    protected void RPC_AuthAccepted()
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        CUserReplicationInfo myuri = netMan.GetMyUserReplicationInfo();
        // Runs on the accepted client, which announces its own MatchingRoom state with buffering.
        myuri.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoom);
    }

    /// <summary>
    /// Leader-only request to put a bot (or nothing) in a team seat. It optionally carries
    /// serialized custom bot data. The server handles it in RPC_EntryBot.
    /// </summary>
    protected void EntryBot(int i_TeamId, int i_TeamPlayerIndex, int i_BotId, CUserBotEntryData i_UserBotEntryData)
    {
        IUserReplicationData myURD = CNetworkManager.Instance.GetMyUserReplicationData();
        if(myURD.CheckNull()) {
            return;
        }

        CNetworkManager networkManager = CNetworkManager.Instance;

            if(!myURD.IsTeamLeader) {
                return;
            }

        byte[] aData = null;

        if(i_UserBotEntryData != null) {
            aData = CPBUserBotEntryData.SerializeToBytes(i_UserBotEntryData);
        }

        NetworkView.RPC("RPC_EntryBot", ENetTargets.Server, false, i_TeamId, i_TeamPlayerIndex, i_BotId, aData);
    }

    [PunRPC, RPC]
    protected void RPC_EntryBot(int i_TeamId, int i_TeamPlayerIndex, int i_BotDefId, byte[] i_aData)
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        if(!netMan.IsServer) {
            return;
        }

        // Whatever bot currently holds the target seat is collected first and destroyed after the
        // loop, not while ForEachURI is iterating.
        List<CUserReplicationInfo> deleteBots = new List<CUserReplicationInfo>();
        netMan.ForEachURI((uri) => {
            if(uri.URD.TeamId == i_TeamId && uri.URD.TeamPlayerIndex == i_TeamPlayerIndex) {
                deleteBots.Add(uri);
                return false;
            }
            return true;
        }, false, true);

        foreach(CUserReplicationInfo bot in deleteBots) {
            CNetworkManager.Instance.UnCacheURD(bot.URD);
            CMonoBehaviour.DestroyResource(bot.gameObject);
        }

        // A bot ID of 0 only clears the seat.
        if(i_BotDefId != 0) {
            IBotDef entryBotDef = CResourceManager.Instance.DB.GetBotDef(i_BotDefId);

            SUserId cached_uri = netMan.InstantiateBotUserReplicationInfo(entryBotDef, 0);
            CUserReplicationInfo uRI = netMan.FindCachedURI(cached_uri, true);
            if(uRI != null) {
                uRI.SetTeamId(ENetTargets.AllBuffered, i_TeamId, i_TeamPlayerIndex);
                uRI.SetUserState(ENetTargets.AllBuffered, EUserState.MatchingRoomStandby);
                if(i_aData != null) {
                    // Applies the custom data directly on the server, since this method already
                    // runs there.
                    RPC_SetUserBotData(i_TeamId, i_TeamPlayerIndex, i_aData);
                }
            }

        }
        this.DelayAction(0.010f, () => {
            CNetworkManager.SetRoomState();

            CNetworkManager.UpdateMaxPlayerNum();
        });
    }

    // Botカスタムパラメータ送信
    protected void SetUserBotData(int i_TeamId, int i_TeamPlayerIndex, CUserBotEntryData i_UserBotEntryData)
    {
        IUserReplicationData myURD = CNetworkManager.Instance.GetMyUserReplicationData();
        if(myURD.CheckNull()) {
            return;
        }

        CNetworkManager networkManager = CNetworkManager.Instance;

            if(!myURD.IsTeamLeader) {
                return;
            }

        // Leader-only. Sends the serialized custom bot data for one seat to the server's
        // RPC_SetUserBotData.
        byte[] aData = CPBUserBotEntryData.SerializeToBytes(i_UserBotEntryData);

        NetworkView.RPC("RPC_SetUserBotData", ENetTargets.Server, false, i_TeamId, i_TeamPlayerIndex, aData);
    }

    [PunRPC, RPC]
    protected void RPC_SetUserBotData(int i_TeamId, int i_TeamPlayerIndex, byte[] i_aData)
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        if(!netMan.IsServer) {
            return;
        }

        ++m_iUserBotCheckedCount;

        IPBUserBotEntryData data = new CUserBotEntryData(i_aData);
        SUserId botUserDataUserId = CNetworkManager.CreateUserId(data.LongUserId);

        if(botUserDataUserId == SUserId.Empty) {
            return;
        }

        netMan.ForEachURI((uri) => {
            if(!uri.URD.IsOnline) {
                return true;
            }
            if(uri.URD.TeamId != i_TeamId) {
                return true;
            }
            if(uri.URD.TeamPlayerIndex != i_TeamPlayerIndex) {
                return true;
            }
            ICharacterDef charaDef = CResourceManager.Instance.DB.GetCharacterDef(data.CharacterId);
            if(charaDef == null) {
                return false;
            }

            uri.SetBotUserDataUserId(ENetTargets.AllBuffered, botUserDataUserId);

            CPlayerPawnInstData instData = new CPlayerPawnInstData();
            instData.charaId = data.CharacterId;
            instData.charaLevel = data.CharacterLevel;
            instData.clothesIdTops = data.ClothesIdTops;
            instData.clothesIdBottoms = data.ClothesIdBottoms;
            instData.clothesIdAccessory0 = data.ClothesIdAccessory0;
            instData.clothesIdAccessory1 = data.ClothesIdAccessory1;

            uri.SetPlayerPawnInstantiateData(ENetTargets.AllBuffered, instData);

            // Iterates every EWeaponSlot value, so each slot is overwritten from the data.
            foreach(var slot in System.Enum.GetValues(typeof(CPlayerPawn.EWeaponSlot))) {
                CPlayerPawn.EWeaponSlot eWeaponSlot = (CPlayerPawn.EWeaponSlot)slot;

                int m_WeaponId;
                long m_WeaponUUID;
                EWeaponState m_WeaponState;
                int m_WeaponLevel;
                float m_WeaponLevelParam1;
                float m_WeaponLevelParam2;
                float m_WeaponLevelParam3;
                float m_WeaponLevelParam4;
                float m_WeaponLevelParam5;
                float m_WeaponLevelParam6;
                int m_WeaponLevelParam7;
                int m_WeaponLevelParam8;
                float m_WeaponLevelParam9;
                data.GetWeaponSlotData(
                    (int) eWeaponSlot,
                    out m_WeaponId,
                    out m_WeaponUUID,
                    out m_WeaponState,
                    out m_WeaponLevel,
                    out m_WeaponLevelParam1,
                    out m_WeaponLevelParam2,
                    out m_WeaponLevelParam3,
                    out m_WeaponLevelParam4,
                    out m_WeaponLevelParam5,
                    out m_WeaponLevelParam6,
                    out m_WeaponLevelParam7,
                    out m_WeaponLevelParam8,
                    out m_WeaponLevelParam9
                    );

                uri.SetWeaponSlotInfo(
                    ENetTargets.AllBuffered,
                    eWeaponSlot,
                    m_WeaponId,
                    m_WeaponUUID,
                    m_WeaponState,
                    m_WeaponLevel,
                    m_WeaponLevelParam1,
                    m_WeaponLevelParam2,
                    m_WeaponLevelParam3,
                    m_WeaponLevelParam4,
                    m_WeaponLevelParam5,
                    m_WeaponLevelParam6,
                    m_WeaponLevelParam7,
                    m_WeaponLevelParam8,
                    m_WeaponLevelParam9
                );
            }

            return false;
        }, false, true);
    }

    // マップ投票 インデックス一つ分を加算
    public void SetVoteMap(int i_TeamId, int i_Voteidx, int i_AddCount)
    {
        if(!IsValidTeamID(i_TeamId) || !IsValidTeamIdx(i_Voteidx)) {
            // error
            return;
        }

        CNetworkManager netMan = CNetworkManager.Instance;
        if(netMan.IsServer) {
            int[] targetArray = null;
            if(i_TeamId == 0) {
                targetArray = GRI_MR.GRD_MR.VoteMapCountTeam0;
            } else if(i_TeamId == 1) {
                targetArray = GRI_MR.GRD_MR.VoteMapCountTeam1;
            }
            targetArray[i_Voteidx] += i_AddCount;
            m_GRI_MR.SetVoteMap(ENetTargets.AllBuffered, i_TeamId, targetArray);

        } else {
            NetworkView.RPC("RPC_VoteMap", ENetTargets.Server, false, i_TeamId, i_Voteidx, i_AddCount);
        }
    }

    [PunRPC, RPC]
    public void RPC_VoteMap(int i_TeamId, int i_Voteidx, int i_AddCount)
    {
        CNetworkManager netMan = CNetworkManager.Instance;
        if(!netMan.IsServer) {
            // error
            return;
        }

        SetVoteMap(i_TeamId, i_Voteidx, i_AddCount);
    }

    /// <summary>
    /// Set when the INGAME status request is sent and cleared only when it fails, so a successful
    /// start is requested once.
    /// </summary>
    bool isInGameSend;

    /// <summary>
    /// The server applies the flag directly; a client sends it to the server as 1 or 0.
    /// </summary>
    public void SetRoomOpen(bool i_bOpen)
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        if(netMan.IsServer) {
            netMan.IsRoomOpen = i_bOpen;
        } else {
            NetworkView.RPC("RPC_SetRoomOpen", ENetTargets.Server, false, i_bOpen ? 1 : 0);
        }
    }

    [PunRPC, RPC]
    protected void RPC_SetRoomOpen(int i_isOpen)
    {
        CNetworkManager netMan = CNetworkManager.Instance;

        if(!netMan.IsServer) {
            // error
            return;
        }

        bool isOpen;

        // Any nonzero value counts as open.
        if(i_isOpen == 0) {
            isOpen = false;
        } else {
            isOpen = true;
        }

        netMan.IsRoomOpen = isOpen;
    }

    string GetLongUserIdString(string i_UserId)
    {
        return "(" + CNetworkManager.GetLongUserId(i_UserId).ToString() + ")";
    }

    /// <summary>
    /// Loads the game field scene and the game-mode scene together. It does nothing if the current
    /// settings map to no game rule.
    /// </summary>
    protected void GoToIngame()
    {
        IGameRuleDef gameRuleDef = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings(CSystemManager.Instance.GameConfig.m_GameSettings);
        if(gameRuleDef == null) {
            return;
        }

        List<string> LoadSceneList = new List<string>() {
            GameDef.GetGameFieldSceneName_OrDebugGameFieldSceneName(CSystemManager.Instance.GameConfig.m_GameSettings.gameFieldId),
            GameDef.GetGameModeSceneName(gameRuleDef.GameRuleData.GameMode, true)
        };       

        CSystemManager.Instance.LoadScenes(LoadSceneList);
    }

    protected override List<string> SetupNextLoadScene()
    {
        return null;
    }

    protected override IEnumerator MatchInProgressCoroutine()
	{
		yield break;
	}

    /// <summary>
    /// A null def is refused. If the local user has replication info, it equips the item there;
    /// otherwise the network manager handles it.
    /// </summary>
    public bool EquipBoostItem(IBoostItemDef def, int slot)
    {
        if(def == null) {
            return false;
        }

        CUserReplicationInfo myUri = CNetworkManager.Instance.GetMyUserReplicationInfo();
        if(myUri != null) {
            return myUri.EquipBoostItem(def, slot);
        }

        return CNetworkManager.Instance.EquipBoostItem(def, slot);
    }

    /// <summary>
    /// Same routing as EquipBoostItem: through the local user's replication info if it exists,
    /// otherwise through the network manager.
    /// </summary>
    public bool RemoveBoostItem(int slot)
    {
        CUserReplicationInfo myUri = CNetworkManager.Instance.GetMyUserReplicationInfo();
        if(myUri != null) {
            return myUri.RemoveBoostItem(slot);
        }
        return CNetworkManager.Instance.RemoveBoostItem(slot);
    }
}
