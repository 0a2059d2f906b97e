#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/SoundUpdateDef", fileName = "SoundUpdateDef")]
public class CSO_SoundUpdateDef : ScriptableObject
{
	public CSoundUpdateDef m_Def;
}
