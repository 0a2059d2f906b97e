/// <summary>
/// Character classes, with None as the zero value.
/// </summary>
public enum EClass
{
	None = 0,
	Attacker,
	Defender,
	Medic,
	Engineer,
}
