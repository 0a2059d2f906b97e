#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/WeaponReinforceDef", fileName = "WeaponReinforceDef")]
public class CSO_WeaponReinforceDef : ScriptableObject
{
	public CWeaponReinforceDef m_Def;
}
