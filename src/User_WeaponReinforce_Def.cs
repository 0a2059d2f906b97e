/*
 * Serializable weapon reinforcement tables: a definition with an id holds one row per level, each
 * giving a point cost, a base success percent and a failure corruption percent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 武器強化データ定義
/// </summary>
[Serializable]
public class CWeaponReinforceData : IWeaponReinforceData
{
	public int needPoint;
	public float baseSuccessPercent;
	public float failureCorruptPercent;

	public int NeedPoint{ get{ return this.needPoint; } }

	public float BaseSuccessPercent{ get{ return this.baseSuccessPercent; } }

	public float FailureCorruptPercent{ get{ return this.failureCorruptPercent; } }
}

/// <summary>
/// 武器強化定義
/// </summary>
[Serializable]
public class CWeaponReinforceDef : IWeaponReinforceDef
{
	public const int InvalidId = 0;

	public int id;
	public List<CWeaponReinforceData> reinforceDataList;

	public int Id{ get{ return this.id; } }

	/// <summary>
	/// Reads Count directly, so it requires reinforceDataList to be set, while GetReinforceData
	/// returns null when the list is missing.
	/// </summary>
	public int DataCount{ get{ return this.reinforceDataList.Count; } }

    public IWeaponReinforceData GetReinforceData( int i_CurrentLevel )
    {
        // The current level is the row index; with three rows, levels 0 to 2 return a row and
        // level 3 or above returns null.
        if( null == this.reinforceDataList || 0 == this.reinforceDataList.Count || this.reinforceDataList.Count <= i_CurrentLevel ) {
			return null;
		}

		return this.reinforceDataList[ i_CurrentLevel ];
    }
}
