/*
 * Wraps a CBaseMapDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/BaseMapDef", fileName = "BaseMapDef")]
public class CSO_BaseMapDef : ScriptableObject
{
    public CBaseMapDef m_Def;
}
