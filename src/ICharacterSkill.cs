/// <summary>
/// キャラクタースキルインターフェース
/// </summary>
public interface ICharacterSkill
{
    /// <summary>
    ///  スキル効果
    /// </summary>
    ECharacterSkillEffect Effect { get; }

    /// <summary>
    /// 効果の係数
    /// </summary>
    float Factor { get; }
}
