using UnityEngine;

/// <summary>ミッション報酬</summary>
[CreateAssetMenu(menuName = "ScriptableObject/MissionRewardDef", fileName = "MissionRewardDef")]
public class CSO_MissionRewardDef : ScriptableObject
{
	/// <summary>ミッション報酬</summary>
	public CMissionRewardDef m_Def;
}
