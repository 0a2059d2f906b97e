public enum EStoryType
{
    /// <summary>
    /// Unknown is zero, the default story type.
    /// </summary>
    Unknown,
    Main,	// メイン
    Character,	// キャラクター
}
