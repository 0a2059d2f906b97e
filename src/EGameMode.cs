/// <summary>
/// Game modes from 0 up (list icons are indexed by the value); Unknown sits past them.
/// </summary>
public enum EGameMode
{
	AllOutWar = 0,
	Annihilation,
	Demolition,
	Defense,
	Tutorial,
	Wave,
	BattleRoyal,

	Unknown = 100,
	UnInitialized = Unknown,
}
