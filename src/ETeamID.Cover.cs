/// <summary>
/// Cover sides of a field object, one per approach direction (CFieldObject.GetCoverPointsFromTeamID).
/// </summary>
public enum ETeamID
{
	Team1 = 1,
	Team2,
	Team3,
	Team4,
}
