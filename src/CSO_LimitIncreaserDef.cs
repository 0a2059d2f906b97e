/*
 * Wraps a CLimitIncreaserDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/LimitIncreaser", fileName = "LimitIncDef")]
public class CSO_LimitIncreaserDef : ScriptableObject
{
    public CLimitIncreaserDef m_Def;
}
