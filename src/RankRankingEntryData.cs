/// <summary>
/// Holds one player's row in the rank ranking: identity, name, clan, rating, and current and
/// previous positions.
/// </summary>
public class RankRankingEntryData
{
    public long PlayerID { get; set; }
    public string PlayerName { get; set; }
    public float Rating { get; set; }
    public int RankRanking { get; set; }
    public int PrevRankRanking { get; set; }
    public string ClanName { get; set; }
}
