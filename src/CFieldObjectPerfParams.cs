using System;
using UnityEngine;

/// <summary>
///     フィールドオブジェクト性能パラメータ
/// </summary>
[Serializable]
public class CFieldObjectPerfParams : IFieldObjectPerfParams
{
    /// <summary>
    /// 　必要累積経験値
    /// </summary>
    public uint necessaryExp;

    /// <summary>
    /// 　壊れにくさ
    /// </summary>
    public float durability;

    /// <summary>
    /// 　ライフ最大値。
    /// </summary>
    public float maxHealth;

    /// <summary>
    /// 　展開時の発生エフェクトＸ。
    /// </summary>
    public float effectSizeParamX;

    /// <summary>
    /// 　展開時の発生エフェクトＹ。
    /// </summary>
    public float effectSizeParamY;

    /// <summary>
    /// 　展開時の発生エフェクトＺ。
    /// </summary>
    public float effectSizeParamZ;

    /// <summary>
    /// 　サブオブジェクトＩＤ。
    /// </summary>
    public int subObjectId;

    /// <summary>
    /// 　視認距離。
    /// </summary>
    public float visibilityRange;

    /// <summary>
    /// 　視認角度。
    /// </summary>
    public float visibilityAngle;

    /// <summary>
    /// 　旋回速度。
    /// </summary>
    public float rotateSpeed;

    /// <summary>
    /// 　再出現待機時間。
    /// </summary>
    public float waitTime;

    /// <summary>
    ///     必要累積経験値
    /// </summary>
    public uint NecessaryExp
    {
        // Cumulative experience threshold, kept in the same form as the character level entries.
        get { return necessaryExp; }
    }

    /// <summary>
    ///     壊れにくさ
    /// </summary>
    public float Durability
    {
        get { return durability; }
    }

    /// <summary>
    /// 　ライフ最大値。
    /// </summary>
    public float MaxHealth
    {
        get { return maxHealth; }
    }

    /// <summary>
    /// 　展開時の発生エフェクトＸ。
    /// </summary>
    public float EffectSizeParamX
    {
        get { return effectSizeParamX; }
    }

    /// <summary>
    /// 　展開時の発生エフェクトＹ。
    /// </summary>
    public float EffectSizeParamY
    {
        get { return effectSizeParamY; }
    }

    /// <summary>
    /// 　展開時の発生エフェクトＺ。
    /// </summary>
    public float EffectSizeParamZ
    {
        get { return effectSizeParamZ; }
    }

    /// <summary>
    ///     展開時の発生エフェクトサイズ。
    /// </summary>
    public Vector3 EffectSizeParam
    {
        // A new Vector3 is built on each read from the three separate serialized fields.
        get { return new Vector3(effectSizeParamX, effectSizeParamY, effectSizeParamZ); }
    }

    /// <summary>
    ///     サブオブジェクト。
    /// </summary>
    public int SubObjectId
    {
        get { return subObjectId; }
    }

    /// <summary>
    /// 　視認距離。
    /// </summary>
    public float VisibilityRange
    {
        get { return visibilityRange; }
    }

    /// <summary>
    /// 　視認角度。
    /// </summary>
    public float VisibilityAngle
    {
        get { return visibilityAngle; }
    }

    /// <summary>
    ///     旋回速度。
    /// </summary>
    public float RotateSpeed
    {
        get { return rotateSpeed; }
    }

    /// <summary>
    /// 　再出現待機時間。
    /// </summary>
    public float WaitTime
    {
        // Wait time before the object reappears; the unit is not fixed by this code.
        get { return waitTime; }
    }
}
