/// <summary>
/// Network state queries: local player id, server flag, player count, room and lobby flags, current
/// room name, and actions to disconnect a player, check the connection to one server and remove
/// RPCs. IsRoomOpen and IsJoinLobby are settable; every other property is read-only.
/// </summary>
public interface INetworkBaseSystem
{
    int NetPlayerID                             { get; }
    bool IsServer                               { get; }
    int CurrentPlayerNum                        { get; }
    bool IsRoomOpen                             { get; set; }
    bool IsJoinLobby                            { get; set; }
    bool IsInLobby                              { get; }
    bool IsInRoom                               { get; }
    string CurrentRoomName                      { get; } 
    void DisconnectPlayer(object i_Player);
    bool IsConnected(EServerSelect i_ServerSelect);
    void RemoveRPCs();

}
