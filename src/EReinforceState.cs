/// <summary>
/// 強化状態
/// </summary>
public enum EReinforceState
{
    /// <summary>
    /// None is zero, the default before any reinforcing starts.
    /// </summary>
    None = 0,
    Reinforcing,
    Reinforced,
}
