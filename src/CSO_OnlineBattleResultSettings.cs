/*
 * Holds per-team battle result values as an asset: bonus experience and base money for the winning
 * and losing teams.
 */
using UnityEngine;

/// <summary>
/// バトル結果の各値
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/OnlineBattleResultSettings", fileName = "OnlineBattleResultSettings")]
public class CSO_OnlineBattleResultSettings : ScriptableObject
{
	public int WinTeamBonusExp;

	public int LoseTeamBonusExp;

	public uint WinTeamBaseGMoney;

	public uint LoseTeamBaseGMoney;

}
