/*
 * On connecting to the Photon master server, joins or creates a fixed room in an SQL lobby. It
 * then waits for the local user's replication info and puts that user into team 0 and the in-game
 * state. Finally it removes this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Debug_ContinueBattle : MonoBehaviour
{
    void Start()
    {
        CNetworkManager netMan = CMonoSingleton<CNetworkManager>.Instance;
        netMan.MatchingType = EMultiPlayMode.TeamBattle;
        netMan.AutoJoinLobby = false;
        netMan.OfflineMode = false;
    }

    void OnConnectedToMaster()
    {
        PhotonNetwork.JoinOrCreateRoom("RensenTest", new RoomOptions(), new TypedLobby("SQL_LOBBY", LobbyType.SqlLobby));
        StartCoroutine(iegetmyuri());
    }

    IEnumerator iegetmyuri()
    {
        // Polls once per frame until the local replication info exists; without it myuri below
        // would be null.
        while (CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo() == null)
        {
            yield return null;
        }
        CUserReplicationInfo myuri = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
        yield return null;
        yield return null;
        // Takes the first empty player index in team 0 and sends it with a buffered target.
        myuri.SetTeamId(ENetTargets.AllBuffered, (int)ETeamId.Team0, AGameInfo_MatchingRoomBase.FindEmptyTeamPlayerIndex((int)ETeamId.Team0));
        yield return null;
        myuri.SetUserState(ENetTargets.AllBuffered, EUserState.InGame);
        yield return null;
        // Destroy(this) removes only this component, not the GameObject.
        Destroy(this);
    }
}
