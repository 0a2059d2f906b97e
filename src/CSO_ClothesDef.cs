/*
 * Wraps a CClothesDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/ClothesDef", fileName = "ClothesDef")]
public class CSO_ClothesDef : ScriptableObject
{
    public CClothesDef m_Def;
}
