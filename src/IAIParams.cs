/// <summary>
/// パラメータ取得インターフェース.
/// </summary>
public interface IAIParams
{
    /// <summary>
    /// スキルの発動確率の取得.
    /// </summary>
    /// <param name="i_Class"></param>
    /// <returns></returns>
    float SkillUseRate( EClass i_Class );
    /// <summary>
    /// 視野の角度
    /// </summary>
    float VisibilityAngle { get; }
    /// <summary>
    /// 視野の係数
    /// </summary>
    float VisibilityCoefficient { get; }
    /// <summary>
    /// 感知円の距離
    /// </summary>
    float SensingCircleRange { get; }
    /// <summary>
    /// 次の処理開始までの待機時間
    /// </summary>
    float WaitTime { get; }
    /// <summary>
    /// 崖を降りるか
    /// </summary>
    bool CanClimbOver { get; }
    /// <summary>
    /// リロード時に隠れる確率
    /// </summary>
    float ReloadCoverRate { get; }
    /// <summary>
    /// キルするのを優先するHP割合
    /// </summary>
    float KillPriorityHPRate { get; }
    /// <summary>
    /// 退場させる優先順位が高いHP割合
    /// </summary>
    float EscapePriorityHPRate { get; }
    /// <summary>
    /// ダメージ量がこの値以上なら撤退判定する
    /// </summary>
    float ThresholdDamage { get; }
    /// <summary>
    /// 頭を狙う確率
    /// </summary>
    float HeadShotRate { get; }
    /// <summary>
    /// スナイパー構え時のAimTime
    /// </summary>
    float SniperAimTime { get; }
    /// <summary>
    /// ロケットランチャー構え時のAimTime
    /// </summary>
    float RocketLauncherAimTime { get; }
    /// <summary>
    /// グレネードランチャー構え時のAimTime
    /// </summary>
    float GrenadeLauncherAimTime { get; }
    /// <summary>
    /// 武器毎のAimTime
    /// </summary>
    float AimTime( EWeaponType type );
}
