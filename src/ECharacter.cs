/// <summary>
/// Playable characters; NONE (and its other spellings) is no character, All any character.
/// </summary>
public enum ECharacter
{
	NONE = 0,
	Unknown = NONE,
	None = NONE,
	CHARACTER_NULL = NONE,
	eCHARACTER_NULL = NONE,

	PC_Tohka = 1,
	PC_Yuzuki,
	PC_Daichi,
	PC_Jin,
	PC_Rumon,
	PC_Rei,
	PC_Saki,
	PC_Lucy,
	PC_Talio,
	PC_Meiring,
	PC_Toshiaki,
	PC_Seri,

	All = 99,
}
