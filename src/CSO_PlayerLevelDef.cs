#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/PlayerLevelDef", fileName = "PlayerLevelDef")]
public class CSO_PlayerLevelDef : ScriptableObject
{
	public CPlayerLevelDef m_Def;
}
