/// <summary>
/// Outcome states of a websocket exchange, with Connecting as the zero default.
/// </summary>
public enum EWebSockResult
{
    Connecting,
    Success,
    Error,
    Timeout,
    Maintenance, // サーバーメンテナンス中
}
