/// <summary>
/// Map effect kinds for players and field objects; None is zero.
/// </summary>
public enum EMapEffectType
{
	None = 0,
	PlayerHpUp,
	PlayerAttackUp,
	PlayerClassUp,
	FieldObjHpUp,
	FieldObjAttackUp,
	PlayerSpeedUp,
}
