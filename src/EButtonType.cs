/// <summary>
/// ランキング画面のボタンID (RankRankingWindow's button group order)
/// </summary>
public static class EButtonType
{
	public const int SRanking		= 0;
	public const int MyRanking		= 1;
	public const int AboutRanking	= 2;
}
