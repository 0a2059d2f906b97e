/// <summary>
/// Older name of the story unlock condition.
/// </summary>
public static class StoryUnlockConditionType
{
	public const EUnlockCondition None = EUnlockCondition.None;
}
