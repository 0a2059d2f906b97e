/// <summary>
/// Clan membership flag, clan name, position and requirement.
/// </summary>
public interface IUserClanData
{
    bool IsJoinClan                 { get; }
    string ClanName                 { get; }
    EClanPosition ClanPosition      { get; }
    EClanRequirement ClanRequirement { get; }

}
