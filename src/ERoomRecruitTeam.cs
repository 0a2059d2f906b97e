/// <summary>
/// Team a room recruits for, as stored in the room property KEY_RECRUITTEAM (same numbers as CNetworkManager.ERecruitTeam).
/// </summary>
public enum ERoomRecruitTeam
{
	NONE = 0,
	TEAM0 = 1,
	TEAM1 = 2,
}
