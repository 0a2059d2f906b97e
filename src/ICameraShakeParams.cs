/// <summary>
/// カメラシェイクパラメータのインターフェース.
/// </summary>
public interface ICameraShakeParams
{
    /// <summary>
    /// 波の形状
    /// </summary>
    ECameraShakeWaveShape WaveShape { get; }
    /// <summary>
    /// 攻撃時間
    /// </summary>
    float AttackTime { get; }
    /// <summary>
    /// 持続時間
    /// </summary>
    float SustainTime { get; }
    /// <summary>
    /// リリース時間
    /// </summary>
    float ReleaseTime { get; }
    /// <summary>
    /// ポジションX方向の大きさ
    /// </summary>
    float PositionXMagnitude { get; }
    /// <summary>
    /// ポジションY方向の大きさ
    /// </summary>
    float PositionYMagnitude { get; }
    /// <summary>
    /// ポジションZ方向の大きさ
    /// </summary>
    float PositionZMagnitude { get; }
    /// <summary>
    /// 回転X方向の大きさ
    /// </summary>
    float RotationXMagnitude { get; }
    /// <summary>
    /// 回転Y方向の大きさ
    /// </summary>
    float RotationYMagnitude { get; }
    /// <summary>
    /// 回転Z方向の大きさ
    /// </summary>
    float RotationZMagnitude { get; }
    /// <summary>
    /// 周波数
    /// </summary>
    float Frequency { get; }
}
