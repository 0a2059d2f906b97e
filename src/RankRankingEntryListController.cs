/// <summary>
/// Scroll controller for ranking rows; every behavior comes from the generic base over
/// RankRankingEntryData.
/// </summary>
public class RankRankingEntryListController : AUIScrollController<RankRankingEntryData>
{
}
