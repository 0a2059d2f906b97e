/// <summary>
/// マイページ表示データ (own data from CUserData.SetupMyPageData, others' from PBPlayerInfoResp.ToCopy)
/// </summary>
public class CMyPageData
{
	public long m_PlayerId;
	public string m_UserName = string.Empty;
	public ulong m_Exp;
	public int m_PlayerRank;
	/// <summary>
	/// With these defaults, an unfilled page shows Member, empty texts and Unknown characters
	/// rather than nulls.
	/// </summary>
	public EClanPosition m_ClanPosition = EClanPosition.Member;
	public string m_ClanName = string.Empty;
	public string m_PlayerComment = string.Empty;
	public ECharacter m_PlayCharacter = ECharacter.Unknown;
	public ECharacter m_FavoriteCharacter = ECharacter.Unknown;
	public uint m_TotalMatchCount;

	/// <summary>
	/// Both histories are created up front, so readers never find them null unless they are
	/// replaced.
	/// </summary>
	public CMypageStoryHistory m_StoryBattleHistory = new CMypageStoryHistory();
	public CMypageBattleHistory m_MultiBattleHistory = new CMypageBattleHistory();
}
