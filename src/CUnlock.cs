using System;
using UnityEngine;

/// <summary>
/// 開放条件情報。
/// </summary>
[Serializable]
public class CUnlock : IUnlock
{
    /// <summary>
    /// 開放条件
    /// </summary>
    [SerializeField]
    private EUnlockCondition condition;

    /// <summary>
    /// 開放情報
    /// </summary>
    [SerializeField]
    private int val;

    /// <summary>
    /// A secondary value whose meaning depends on the condition.
    /// </summary>
    [SerializeField]
    private int val2;

    //==========================================
    // プロパティ
    //==========================================

    /// <summary>
    /// 開放条件
    /// </summary>
    public EUnlockCondition Condition   { get { return condition; } }
    /// <summary>
    /// 開放情報
    /// </summary>
    public int Value   { get { return val; } }

    /// <summary>
    /// A secondary value whose meaning depends on the condition.
    /// </summary>
    public int Value2   { get { return val2; } }
}
