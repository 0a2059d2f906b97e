using System;

/// <summary>
/// Attributes of one hit, as flags. Weapon_Bullet/Bullet and the cloaking names are the same bits,
/// so the rules that test Flag_InCloaking see a stealth or cloaking shot.
/// </summary>
[Flags]
public enum EDamageAttr
{
	None = 0,
	Humanoid_Head = 1 << 0,

	Weapon_Bullet = 1 << 4,
	Bullet = Weapon_Bullet,

	Type_Explosion = 1 << 8,
	Type_Trap = 1 << 9,
	Type_FinishKillFar = 1 << 10,

	Flag_InCloaking = 1 << 12,
	Skill_Cloaking = Flag_InCloaking,
	Stealth = Flag_InCloaking,
	Flag_Mine = 1 << 13,
	Flag_Suicide = 1 << 14,
}
