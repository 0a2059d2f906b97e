/// <summary>
/// Team numbers as the ints pawns and infos carry (TeamId); -1 is no team.
/// </summary>
public static class ETeamId
{
	public const int NONE = -1;
	public const int TEAM_A = 0;
	public const int TEAM_B = 1;
	public const int Team0 = TEAM_A;
	public const int Team1 = TEAM_B;
	public const int Friend = TEAM_A;
	public const int Bandit = TEAM_B;
}
