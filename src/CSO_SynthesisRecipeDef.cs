#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/SynthesisRecipeDef", fileName = "SynthesisRecipeDef")]
public class CSO_SynthesisRecipeDef : ScriptableObject
{
	public CSynthesisRecipeDef m_Def;
}
