/*
 * Bit flags for the two websocket servers; each member is its own bit, so they can be combined.
 */
using System;

[Flags]
public enum EServerType : byte
{
    GameServer = 1,			// Webソケットゲームサーバーのみ
    MasterServer = 2,		// Webソケットマスターサーバーのみ

    // ※ 同時に使用したいときは、
    //    「EWebSockType.Request」または「EWebSockType.Polling」の作成時にどちらのサーバーを使用するかを決めましょう！
}
