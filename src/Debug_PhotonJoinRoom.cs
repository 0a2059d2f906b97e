/*
 * Turns off offline mode and lobby auto-join. It waits until Photon reports ConnectedToMaster,
 * then joins or creates the room named roomName in an SQL lobby. It then waits until the network
 * manager reports being in the room, logging each stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Debug_PhotonJoinRoom : MonoBehaviour
{
    public string roomName = "asdf";
    void Start()
    {
        StartCoroutine(LoginCoroutine());
    }

    protected IEnumerator LoginCoroutine()
    {
        CNetworkManager netMan = CMonoSingleton<CNetworkManager>.Instance;
        netMan.OfflineMode = false;
        netMan.AutoJoinLobby = false;

        Debug.Log("connecting to photon");
        // Both waits poll once per frame with no timeout.
        while (PhotonNetwork.connectionStateDetailed != ClientState.ConnectedToMaster)
        {
            yield return null;
        }

        Debug.Log("joining room");
        RoomOptions room_options = new RoomOptions();
        PhotonNetwork.JoinOrCreateRoom(roomName, room_options, new TypedLobby("SQL_LOBBY", LobbyType.SqlLobby));

        while (!netMan.IsInRoom)
        {
            yield return null;
        }
        Debug.Log("joined room");
    }
}
