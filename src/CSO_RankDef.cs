using UnityEngine;

/// <summary>プレイヤーランク定義</summary>
[CreateAssetMenu(menuName = "ScriptableObject/RankDef", fileName = "RankDef")]
public class CSO_RankDef : ScriptableObject
{
	/// <summary>プレイヤーランク定義</summary>
	public CRankDef m_Def;
}
