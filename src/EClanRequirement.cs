/// <summary>
/// クラン加入条件 (names of PBMyClanResp.Requirement; saved by name)
/// </summary>
public enum EClanRequirement
{
	FREE = 0,
	INVITE_ONLY,
	NO_JOIN,
}
