/// <summary>
/// 修理状態
/// </summary>
public enum ERepairState
{
    /// <summary>
    /// None is zero, the default before any repair starts.
    /// </summary>
    None = 0,
    Repairing,
    Repaired,
}
