using System;
using UnityEngine;

/// <summary>
/// 錬金炉予約アイテム構造体。
/// </summary>
[Serializable]
public class CSynthesisMaterialData : ISynthesisMaterialData
{
    /// <summary>
    /// The type, together with the ID, identifies which master item this entry refers to.
    /// </summary>
    public ESynthesisMaterialType eMaterialType;    //!< アイテムタイプ
    public int id;       //!< アイテムのマスタID
    /// <summary>
    /// How many of that item are reserved.
    /// </summary>
    public int count;    //!< 数

    //==========================================
    // プロパティ
    //==========================================
    /// <summary>
    /// アイテムタイプ
    /// </summary>
    public ESynthesisMaterialType MaterialType { get { return this.eMaterialType; } }
    /// <summary>
    /// アイテムのマスタID
    /// </summary>
    public int Id { get { return this.id; } }
    /// <summary>
    /// 予約した錬成素材の数
    /// </summary>
    public int Count { get { return this.count; } }
}
