using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 個人リザルトのデータ: the raw result table from the game and the rewards built from it
/// </summary>
public class CIndivisualResultData
{
	public Hashtable resultDataTable = new Hashtable();
	public List<IndivisualResultRewardInterface> rewardList = new List<IndivisualResultRewardInterface>();
}
