using UnityEngine;
using System;

/// <summary>
/// ミッション報酬マスタデータ定義。
/// </summary>
[Serializable]
public class CMissionRewardDef : IMissionRewardDef
{
    /// <summary>
    /// Zero marks a definition that is not set.
    /// </summary>
    public const int InvalidId = 0;

    //==========================================
    // 項目定義
    //==========================================
    public int id;                 //!< ID
    /// <summary>
    /// Exposed through the IReward interface, so callers cannot reach the concrete type.
    /// </summary>
    public CReward reward; //!< 報酬内容

    //==========================================
    // プロパティ
    //==========================================

    /// <summary>
    /// ID
    /// </summary>
    public int Id { get { return this.id; } }
    /// <summary>
    /// 報酬内容
    /// </summary>
    public IReward Reward { get { return this.reward; } }
}
