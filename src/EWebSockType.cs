using System;

/// <summary>
/// Websocket通信タイプ
/// </summary>
[Flags]
public enum EWebSockSelect : byte
{
    /// <summary>
    /// The bits mirror EWebSockType, so Both allows the socket in either mode.
    /// </summary>
    Request	= (byte)EWebSockType.Request,	// 要求（フォアグラントモード）時でも使用可能
    Polling = (byte)EWebSockType.Polling,	// ポーリング時のみ使用可能
    Both    = Request | Polling,			// 常時使用可能
}
public enum EWebSockType : byte
{
    /// <summary>
    /// The values are single bits so that EWebSockSelect can combine them.
    /// </summary>
    Request     = 1,// 要求（フォアグラントモード）時でも使用可能
    Polling     = 2,// ポーリング時のみ使用可能
}
