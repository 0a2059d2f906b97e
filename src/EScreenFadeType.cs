/// <summary>
/// 画面フェードの種別
/// </summary>
public enum EScreenFadeType
{
    /// <summary>
    /// Black is zero and so is the default fade.
    /// </summary>
    Black,
    NowLoading
}
