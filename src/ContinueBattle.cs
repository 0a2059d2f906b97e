/*
 * Coordinates a rematch across all players. Each player's continue or quit choice is broadcast as
 * a buffered Photon RPC and stored per user in userContinueState. DoContinueBattle moves the local
 * player into a new room for their team. The first client of a team to act while the team state is
 * Init broadcasts Requested. When that message comes back to its own sender, the sender asks the
 * dedicated server over the websocket to launch a room, then broadcasts Received with the room ID
 * and invite code, which every client stores per team. Other teammates wait in IEJoinRoom for a
 * positive room ID, leave any other room, reconnect to the master and join. OnJoinedRoom then
 * waits for matching room data, re-sends team data and loads the matching scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ContinueBattle : Photon.MonoBehaviour
{
    public enum EPlayerContinue
    {
        Undecided,
        Continue,
        Quit
    }
    /// <summary>
    /// Seeded in Init with every user as Undecided; RPC_SetUserState overwrites or adds entries as
    /// decisions arrive.
    /// </summary>
    public Dictionary<IUserReplicationData, EPlayerContinue> userContinueState = new Dictionary<IUserReplicationData, EPlayerContinue>();
    [SerializeField]
    private Button ActionButton;

    /// <summary>
    /// Per-team progress that only moves forward, Init to Requested to Received, because
    /// RPC_ContinueBattle compares enum order.
    /// </summary>
    public ERoomRequest Team0State = ERoomRequest.Init;
    /// <summary>
    /// Stays -1 until a Received message arrives; IEJoinRoom waits while it is zero or less.
    /// </summary>
    public int Team0Room = -1;
    public string Team0InviteCode = null;
    public ERoomRequest Team1State = ERoomRequest.Init;
    public int Team1Room = -1;
    public string Team1InviteCode = null;
    public enum ERoomRequest
    {
        Init,
        Requested,
        Received
    }

    /// <summary>
    /// Set in DoContinueBattle and read by the three My properties; IEChangeScene may overwrite it
    /// with 0.
    /// </summary>
    int myTeam;
    int myIndex;
    #region RPC name
    const string USER_STATE_RPC = "RPC_SetUserState";
    const string SERVER_REQ_RPC = "RPC_ContinueBattle";
    const string MatchingScene = "MatchingScene";
    #endregion

    /// <summary>
    /// Any team other than 0 reads team 1's values; the two properties below follow the same rule.
    /// </summary>
    private int MyRoomId
    {
        get
        {
            if (myTeam == 0)
            {
                return this.Team0Room;
            }
            else
            {
                return this.Team1Room;
            }
        }
    }
    private string MyInviteCode
    {
        get
        {
            if (myTeam == 0)
            {
                return this.Team0InviteCode;
            }
            else
            {
                return this.Team1InviteCode;
            }
        }
    }
    private ERoomRequest MyState
    {
        get
        {
            if (myTeam == 0)
            {
                return this.Team0State;
            }
            else
            {
                return this.Team1State;
            }
        }
    }
    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        userContinueState.Clear();
        CMonoSingleton<CNetworkManager>.Instance.ForEachURD((IUserReplicationData urd) =>
        {
            userContinueState[urd] = EPlayerContinue.Undecided;
            return true;
        }, true, false);
    }

    public EPlayerContinue MyContinueState()
    {
        // Throws if the local user's data was not among the users seeded in Init.
        return userContinueState[CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData()];
    }

    public void SetMyContinueDecision(EPlayerContinue state)
    {
        // AllBuffered means players who join later also receive this decision.
        photonView.RPC(USER_STATE_RPC, PhotonTargets.AllBuffered, state);
    }

    [PunRPC]
    protected void RPC_SetUserState(int iState, PhotonMessageInfo iInfo)
    {
        // The sender's user data is the key, so a later decision from the same player replaces the
        // earlier one.
        var urd = CGameInfoOnline.GetURDByPlayerObj(iInfo.sender);
        EPlayerContinue state = (EPlayerContinue)iState;
        userContinueState[urd] = state;
    }

    public void DoContinueBattle()
    {
        if(ActionButton != null)
            ActionButton.interactable = false;
        if(CMonoSingleton<CUIManager>.Instance != null)
            CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOutCall(EScreenFadeType.Black, 0.25f);

        CUserReplicationInfo myURI = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();

        myTeam = myURI.URD.TeamId;
        myIndex = myURI.URD.TeamPlayerIndex;
        CMonoSingleton<CNetworkManager>.Instance.MatchingType = EMultiPlayMode.TeamBattle;

        // MyState holds what this client has heard; if a teammate's Requested already arrived,
        // this client joins instead of creating.
        if (MyState == ERoomRequest.Init) //Owner
        {
            // AllViaServer routes the message back to the sender too, in the same order as
            // everyone else, so creation is decided when it returns.
            photonView.RPC(SERVER_REQ_RPC, PhotonTargets.AllViaServer, myTeam, ERoomRequest.Requested, -1, null);
        }
        else
        {
            StartCoroutine(IEJoinRoom());
        }
    }

    [PunRPC]
    protected void RPC_ContinueBattle(int team_id, ERoomRequest state, int room_id, string invite_code, PhotonMessageInfo info)
    {
        // Only the sender acts on its own Requested. Example: if teammate A's Requested reached
        // the server first, team state is already Requested when B's own message arrives, so B
        // joins instead of creating a second room.
        if(info.sender == PhotonNetwork.player && state == ERoomRequest.Requested)
        {
            if(MyState == ERoomRequest.Init) //Owner
            {
                this.CreateRoomOnServer();
            }
            else
            {
                StartCoroutine(IEJoinRoom());
            }
        }

        if(team_id == 0)
        {
            // An invite code is kept whenever one arrives, whatever the state.
            if (!string.IsNullOrEmpty(invite_code))
            {
                this.Team0InviteCode = invite_code;
            }

            // A lower or equal state is ignored, so a late Requested (room -1) cannot overwrite a
            // room ID stored by Received.
            if (this.Team0State < state)
            {
                this.Team0State = state;
                this.Team0Room = room_id;
            }
        }
        if(team_id == 1)
        {
            if (!string.IsNullOrEmpty(invite_code))
            {
                this.Team1InviteCode = invite_code;
            }

            if (this.Team1State < state)
            {
                this.Team1State = state;
                this.Team1Room = room_id;
            }
        }
    }

    private void CreateRoomOnServer()
    {
        int curStageID, curMapID;
        CMonoSingleton<CSystemManager>.Instance.GameConfig.GetCurrentGameRuleAndStoryID(out curStageID, out curMapID);
        EMultiPlayMode curMatchType = CMonoSingleton<CNetworkManager>.Instance.MatchingType;
        // The reply is handled in OnWSReqResp_DedicatedServerLaunch.
        CMonoSingleton<CWebSocketManager>.Instance.Send(Pb.PBDedicatedServer.CreateData_Launch(curStageID, curMapID, curMatchType), this, OnWSReqResp_DedicatedServerLaunch);
    }

    private void OnWSReqResp_DedicatedServerLaunch(EWebSockResult i_Result, object i_RespPBObj)
    {
        Pb.PBDedicatedServerResp ds = i_RespPBObj as Pb.PBDedicatedServerResp;
        if (ds == null)
        {
            // No room came back. A timed-out request is asked again, as teammates are still waiting
            // for a room ID; an error reply is not, since asking again would only repeat it.
            if (i_Result == EWebSockResult.Timeout)
                this.CreateRoomOnServer();
            else
                Debug.LogError("Couldn't create room.  Invalid PBDedicatedServerResp");
            return;
        }
        // Shares the new room ID, cast to int, with every client through the same RPC, then passes
        // the response on to the Photon subsystem.
        photonView.RPC(SERVER_REQ_RPC, PhotonTargets.AllViaServer, myTeam, ERoomRequest.Received, (int)ds.RoomId, ds.RoomNumberTeam0);
        CMonoSingleton<CNetworkSubsystem_Photon>.Instance.OnWSReqResp_DedicatedServerLaunch(i_Result, i_RespPBObj);
    }

    private IEnumerator IEJoinRoom()
    {
        // Polls each frame until a Received message has stored a room ID for this team.
        while (MyRoomId <= 0) //방이 정해질때까지
        {
            yield return null;
        }

        if (PhotonNetwork.room != null)
        {
            if (PhotonNetwork.room.name != MyRoomId.ToString()) //다른 룸이라면
            {
                // With lobby auto-join off, leaving returns the client to the master server, the
                // state the next loop waits for.
                PhotonNetwork.autoJoinLobby = false;
                PhotonNetwork.LeaveRoom();
            }
        }

        while (PhotonNetwork.connectionStateDetailed != ClientState.ConnectedToMaster)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.3f);
        CMonoSingleton<CNetworkSubsystem_Photon>.Instance.JoinOrCreateRoom(MyRoomId.ToString(), MyInviteCode);
    }

    /// <summary>
    /// Each failure restarts the whole join routine, with no retry count.
    /// </summary>
    void OnPhotonJoinRoomFailed(object[] i_CodeAndMsg)
    {
        //Re-Join
        StartCoroutine(IEJoinRoom());
    }

    void OnJoinedRoom()
    {
        StartCoroutine(IEChangeScene());
    }

    IEnumerator IEChangeScene()
    {
        // OnJoinedRoom can fire for a room other than the team room, so this waits for the names
        // to match.
        while (PhotonNetwork.room == null || PhotonNetwork.room.name != MyRoomId.ToString())
        {
            yield return null;
        }

        while (CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo() == null) //url 멤버 움직임이 가능할 때 까지
        {
            yield return null;
        }

        CUserReplicationInfo myURI = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
        if (CMonoSingleton<CNetworkManager>.Instance.MatchingType == EMultiPlayMode.TeamBattle)
        {
            // In team battle mode each player is placed on team 0, keeping the index saved in
            // DoContinueBattle.
            myTeam = 0;
        }
        myURI.SetTeamId(ENetTargets.AllBuffered, myTeam, myIndex);
        SceneManager.LoadScene(MatchingScene);
    }

    private void OnApplicationQuit()
    {
        // Broadcasts Quit on exit so other clients see this player leave the rematch.
        SetMyContinueDecision(EPlayerContinue.Quit);
    }
}
