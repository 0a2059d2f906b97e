/// <summary>
/// クラン内の役職 (numbers of PBMyClanResp.Member.Position; saved by name)
/// </summary>
public enum EClanPosition
{
	Leader = 0,
	SubLeader = 1,
	Member = 2,
}
