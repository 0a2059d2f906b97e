/// <summary>
/// 開放条件
/// </summary>
public enum EUnlockCondition
{
    /// <summary>
    /// None is zero, the default with no unlock condition.
    /// </summary>
    None,
    PrevStory,
    CharacterLevel,
};
