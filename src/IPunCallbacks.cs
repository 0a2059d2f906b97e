using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// IPunCallbacks.cs のコピー
/// </summary>
public interface IPunCallbacks
{
    void OnConnectedToPhoton();

    void OnLeftRoom();

    void OnMasterClientSwitched(PhotonPlayer newMasterClient);

    /// <summary>
    /// Failure arguments arrive as an array holding a short error code first and a debug message
    /// second.
    /// </summary>
    void OnPhotonCreateRoomFailed(object[] codeAndMsg); // codeAndMsg[0] is short ErrorCode. codeAndMsg[1] is string debug msg.

    void OnPhotonJoinRoomFailed(object[] codeAndMsg); // codeAndMsg[0] is short ErrorCode. codeAndMsg[1] is string debug msg.

    void OnCreatedRoom();

    void OnJoinedLobby();

    void OnLeftLobby();

    void OnFailedToConnectToPhoton(DisconnectCause cause);

    void OnConnectionFail(DisconnectCause cause);    // obsolete. this gives you necessary information about the (lost) connection

    void OnDisconnectedFromPhoton();

    void OnPhotonInstantiate(PhotonMessageInfo info);

    void OnReceivedRoomListUpdate();

    void OnJoinedRoom();

    void OnPhotonPlayerConnected(PhotonPlayer newPlayer);

    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer);

    void OnPhotonRandomJoinFailed(object[] codeAndMsg); // codeAndMsg[0] is short ErrorCode. codeAndMsg[1] is string debug msg.

    void OnConnectedToMaster();

    void OnPhotonMaxCccuReached();

    /// <summary>
    /// Passes in only the room properties that changed, not the full set.
    /// </summary>
    void OnPhotonCustomRoomPropertiesChanged(Hashtable propertiesThatChanged);

    void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps); // player and the properties that changed (any variant)

    void OnUpdatedFriendList();

    void OnCustomAuthenticationFailed(string debugMessage);

    void OnCustomAuthenticationResponse(Dictionary<string, object> data);

    void OnWebRpcResponse(OperationResponse response);

    /// <summary>
    /// The array pairs the photon view with the player requesting ownership.
    /// </summary>
    void OnOwnershipRequest(object[] viewAndPlayer); // ownership request for view and player

    void OnLobbyStatisticsUpdate();
}
