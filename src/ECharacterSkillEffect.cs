/// <summary>
/// Per-weapon-type attack-up skill effects, with None as zero.
/// </summary>
public enum ECharacterSkillEffect
{
	None = 0,
	AssaultRifleAttackUp,
	SubmachineGunAttackUp,
	ShotgunAttackUp,
	SniperRifleAttackUp,
	HandgunAttackUp,
	GrenadeLauncherAttackUp,
	RocketLauncherAttackUp,
}
