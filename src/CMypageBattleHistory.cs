/// <summary>
/// マイページ: 集会(対戦)戦績
/// </summary>
public class CMypageBattleHistory
{
	/// <summary>
	/// All counters are uint, so they start at 0 and can never hold a negative total; the three
	/// mTotalRank counts are not tied to the win, loss or draw totals in code.
	/// </summary>
	public uint m_TotalMatchWinCount;				//!< 勝利数
	public uint m_TotalMatchLoseCount;				//!< 敗北数
	public uint m_TotalMatchDrawCount;				//!< 引き分け数
	public uint m_TotalMatchMvpCount;				//!< MVP数
	public uint m_TotalPlayerKillCount;				//!< 撃破数
	public uint m_TotalPlayerHeadShotKillCount;		//!< ヘッドショット数
	public uint m_BestPlayerContinuousKillCount;	//!< 最大連続撃破数
	public uint m_TotalFieldObjectKillCount;		//!< 施設破壊数
	public uint mTotalRank1;						//!< 1位回数
	public uint mTotalRank2;						//!< 2位回数
	public uint mTotalRank3;						//!< 3位回数
}
