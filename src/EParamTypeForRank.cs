public enum EParamTypeForRank
{
    None,
    /// <summary>
    /// None occupies zero, so a zero value means no rank parameter.
    /// </summary>
    MuzzleBlur, // ※誤差角
    BallisticArea, // ※散布角

    DamageAreaMaxRange, // ※ダメージ範囲の最大
    FireInterval, // ※発射間隔
    Reload, // ※リロード速度
    MaxRange, // ※射程

    MoveSpeed, // ※移動速度
    ClassAbilityRange, // ※ClassAbilityの数値
    StandSquatSpeed, // 立ちor屈み時の速度
}
