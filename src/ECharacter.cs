/// <summary>
/// Playable characters; Unknown is no character, All any character.
/// </summary>
public enum ECharacter
{
	Unknown = 0,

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
