/// <summary>
/// Heal kinds None, ClassSkill and DownRescue; None is zero.
/// </summary>
public enum EHealType
{
	None = 0,
	ClassSkill,
	DownRescue,
}
