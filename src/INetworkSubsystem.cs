/*
 * Network backend contract on top of INetworkBaseSystem, tagged with a CNetworkManager.ESubsystem
 * value. It covers connecting and disconnecting per server, joining, creating and leaving rooms,
 * quick match, player naming, ping and traffic figures, and finding networked objects by id. It
 * also spawns and destroys them, in both sync and async forms, and offers two debug command hooks.
 */
using ExitGames.Client.Photon;
using System;
using System.Collections.Generic;
using UnityEngine;

public interface INetworkSubsystem : INetworkBaseSystem
{
    CNetworkManager.ESubsystem SystemType { get; }

    void ConnectToMasterServer(string s);
    bool CanConnect(EServerSelect i_ServerSelect);
    void Disconnect(EServerSelect i_ServerSelect);

    /// <summary>
    /// Hashtable resolves to ExitGames.Client.Photon.Hashtable, because System.Collections is not
    /// imported; the player count is passed as a byte.
    /// </summary>
    void JoinRoomRandom(Hashtable i_RoomProperties, byte i_PlayerNum);
    void LeaveRoom();
    void CreateRoom();
    void QuickMatch();
    void SetPlayerName(string i_Name);
    string GetPlayerName();
    GameObject FindGameObject(int i_NetworkId);
    int GetPing();
    int GetUpstreamKbs();
    int GetDownstreamKbs();
    /// <summary>
    /// Sync spawn returns the GameObject directly; buffered defaults to false and replicate to
    /// true, so a call that leaves both out gets replicated but unbuffered spawning.
    /// </summary>
    GameObject Instantiate(string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true);
    GameObject InstantiateSceneObject(string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true);
    void Destroy(GameObject i_Obj);
    /// <summary>
    /// Async variants return nothing and take an optional Action&lt;GameObject&gt; callback, null
    /// by default, in place of a return value.
    /// </summary>
    void InstantiateAsync(string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true, Action<GameObject> callback = null);
    void InstantiateSceneObjectAsync(string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true, Action<GameObject> callback = null);
    
    /// <summary>
    /// サーバー上でPUN付属のチートを実行する
    /// </summary>
    void DebugCommand_ServerExec(List<string> i_Args);

    /// <summary>
    /// サーバー以外でPUN付属のチートを実行する
    /// </summary>
    void DebugCommand_OtherExec(List<string> i_Args);
}
