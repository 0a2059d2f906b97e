#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/MaterialDef", fileName = "MaterialDef")]
public class CSO_MaterialDef : ScriptableObject
{
	public CMaterialDef m_Def;
}
