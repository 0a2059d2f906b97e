/// <summary>
/// Result of a match for one team. The upper-case and Victory/Defeat names are the same values.
/// </summary>
public enum EBattleResult
{
	Lose = 0,
	Win = 1,
	Draw = 2,

	LOSE = Lose,
	WIN = Win,
	Defeat = Lose,
	Victory = Win,
}
