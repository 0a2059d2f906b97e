/// <summary>
/// エラー受信時の処理モード
/// </summary>
public enum EErrorHandleMode
{
    /// <summary>
    /// Zero, so by default an error or maintenance reply only reaches the callback.
    /// </summary>
    Callback,           // コールバックを呼ぶ!
    ResetToTitle        // タイトルに戻す!
}
