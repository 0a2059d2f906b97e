/// <summary>
/// メンテナンス受信時の処理モード
/// </summary>
public enum EMaintenanceHandleMode
{
    /// <summary>
    /// Zero, so by default a maintenance reply is passed on like any other.
    /// </summary>
    Callback,           // コールバックを呼ぶ!
    ResetToTitle        // タイトルに戻す!
}
