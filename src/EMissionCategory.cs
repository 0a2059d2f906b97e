/// <summary>
/// ミッションの種類 (which list of PBMissionResp a row came from)
/// </summary>
public enum EMissionCategory
{
	Normal = 0,
	Daily,
	Weekly,
	Character,
	Clan,
}
