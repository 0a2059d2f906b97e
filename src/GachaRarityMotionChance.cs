/*
 * ScriptableObject that picks a motion name by rolling a number and walking ChanceList, with each
 * entry's range starting at the running sum of earlier Chance values.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu( menuName = "ScriptableObject/GachaMotionDef", fileName = "GachaMotionDef" )]
public class GachaRarityMotionChance : ScriptableObject, CDataBase.IDataBaseDef {
	public int id;
	public string RarityName;
	public List<GachaRarityMotion> ChanceList;

	public int Id { get { return id; } }
	public string DebugPrintName { get { return "GachaMotion"; } }

	/// <summary>
	/// 設定したレアリティの確率に応じたモーション名を返す
	/// </summary>
	public string GetMotion() {
		float startChance = 0.0f;
		// The first entry is the fallback when no range matches, so ChanceList must hold at least
		// one entry.
		string returnMotion = ChanceList[ 0 ].MotionName;
		// The integer overload excludes the maximum, so the roll is a whole number from 0 to 99.
		float randomChance = UnityEngine.Random.Range( 0, 100 );
		for ( int i = 0; i < ChanceList.Count; i++ ) {
			if ( ChanceList[ i ].isChance( randomChance, startChance ) ) {
				returnMotion = ChanceList[ i ].MotionName;
				break;
			}

			startChance += ChanceList[ i ].Chance;
		}

		return returnMotion;
	}
}
