/// <summary>
/// Boost effect kinds, with None as the zero value.
/// </summary>
public enum EBoostEffect
{
	None = 0,
	PlayerExp,
	CharacterExp,
	GMoney,
	TreasureOpen,
	ReloadSpeed,
	Grenade,
	Attacker,
	Defender,
	Medic,
	Engineer,
}
