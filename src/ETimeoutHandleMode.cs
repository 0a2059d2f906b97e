/// <summary>
/// タイムアウト処理モード
/// </summary>
public enum ETimeoutHandleMode
{
    /// <summary>
    /// DisconnectAndRetry is zero and so is the default handling.
    /// </summary>
    DisconnectAndRetry, // 切断して接続出来るまでリトライ!
    Callback,           // コールバックを呼ぶ!
    ResetToTitle        // タイトルに戻す!
}
