/// <summary>
/// チーム
/// </summary>
public enum ETeamType
{
    /// <summary>
    /// Other is zero, the default for an object on no team.
    /// </summary>
    Other,   // その他
    Friend,	 // 味方
    Enemy,   // 敵
}
