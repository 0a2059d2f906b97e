#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/WeaponDef", fileName = "WeaponDef")]
public class CSO_WeaponDef : ScriptableObject
{
	public CWeaponDef m_Def;

	public void OnEnable()
	{
	}
}
