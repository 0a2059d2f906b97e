//****************************************************************************
// ヒットエフェクトの種別
//****************************************************************************
public enum HitShieldEffectType
{
    /// <summary>
    /// None is zero, the default, and selects no shield hit effect.
    /// </summary>
    None,
    HitBullet,    // 通常の弾
    HitExplosion, // 爆発の破片
}
