using System;
using UnityEngine;

/// <summary>
/// 錬金幅結果構造体
/// </summary>
[Serializable]
public class CSynthesisResult : ISynthesisResult
{
    public ESynthesisMaterialType eType;    //!< アイテムタイプ
    public int id;    //!< アイテムのマスタID
    /// <summary>
    /// How many items are produced when this entry is chosen.
    /// </summary>
    public int count;    //!< 数
    /// <summary>
    /// Relative weight. The chance of this entry is its weight divided by the sum of all weights.
    /// Weights of 1, 1 and 2 give 25%, 25% and 50%.
    /// </summary>
    public float probabilityWeight;    //!< この項目が選ばれる確率（重み）
    /// <summary>
    /// Not serialized, so it stays zero until computed at runtime.
    /// </summary>
    [NonSerialized]
    public float probability;    //!< この項目が選ばれる確率（パーセント）

    //==========================================
    // プロパティ
    //==========================================
    /// <summary>
    /// アイテムタイプ
    /// </summary>
    public ESynthesisMaterialType Type { get { return this.eType; } }
    /// <summary>
    /// アイテムのマスタID
    /// </summary>
    public int Id { get { return this.id; } }
    /// <summary>
    /// 生成数
    /// </summary>
    public int Count { get { return this.count; } }
    /// <summary>
    /// この項目が選ばれる確率（重み）
    /// </summary>
    public float ProbabilityWeight { get { return this.probabilityWeight; } }
    /// <summary>
    /// この項目が選ばれる確率（パーセント）
    /// </summary>
    public float Probability { get { return this.probability; } }
}
