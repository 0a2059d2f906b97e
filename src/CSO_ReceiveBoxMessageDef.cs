#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/ReceiveBoxMessageDef", fileName = "ReceiveBoxMessageDef")]
public class CSO_ReceiveBoxMessageDef : ScriptableObject
{
	public CReceiveBoxMessageDef m_Def;
}
