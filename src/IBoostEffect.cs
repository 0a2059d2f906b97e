/// <summary>
/// ブーストアイテムの効果インターフェース
/// </summary>
public interface IBoostEffect
{
    /// <summary>
    ///  ブースト効果
    /// </summary>
    EBoostEffect Effect { get; }

    /// <summary>
    /// 効果の係数
    /// </summary>
    float Factor { get; }
}
