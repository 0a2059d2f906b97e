/*
 * Holds story totals like the battle history but without win, loss and rank counts, plus the IDs
 * of cleared stories in a list that starts empty.
 */
using System.Collections.Generic;

/// <summary>
/// マイページ: ストーリー戦績
/// </summary>
public class CMypageStoryHistory
{
	public List<int> m_StoryIdList = new List<int>();	//!< クリアしたストーリー
	public uint m_TotalMatchMvpCount;
	public uint m_TotalPlayerKillCount;
	public uint m_TotalPlayerHeadShotKillCount;
	public uint m_BestPlayerContinuousKillCount;
	public uint m_TotalFieldObjectKillCount;
}
