/// <summary>
/// Int aliases for the invalid team and the two ETeamId teams.
/// </summary>
public static class CTeamId
{
	public const int kInvalid = ETeamId.NONE;
	public const int k0 = ETeamId.TEAM_A;
	public const int k1 = ETeamId.TEAM_B;
}
