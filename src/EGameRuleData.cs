/// <summary>
/// Team ids of the single-player rules: the player's team and the bandits.
/// </summary>
public static class EGameRuleData
{
	public const int TEAM_ID_FRIEND = ETeamId.Friend;
	public const int TEAM_ID_BANDIT = ETeamId.Bandit;
}
