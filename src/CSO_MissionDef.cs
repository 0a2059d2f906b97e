#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/MissionDef", fileName = "MissionDef")]
public class CSO_MissionDef : ScriptableObject
{
	public CMissionDef m_Def;
}
