/*
 * Flags that select the game server, the master server or both, built from EServerType bits.
 */
using System;

[Flags]
public enum EServerSelect : byte
{
    GameServer = (byte)EServerType.GameServer,
    MasterServer = (byte)EServerType.MasterServer,
    Both = GameServer | MasterServer,
}
