using System.Collections.Generic;

/// <summary>
/// A field object powered by connected batteries.
/// </summary>
public interface IDependOnBatteryFieldObject
{
    /// <summary>
    /// 接続されているバッテリー
    /// </summary>
    List<CBatteryUnit> ConnectedBatteries { get; }

    /// <summary>
    /// 電源が入っているか
    /// </summary>
    bool IsPowerSupplyOn { get; }
}
