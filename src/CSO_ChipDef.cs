/*
 * Wraps a CChipDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/ChipDef", fileName = "ChipDef")]
public class CSO_ChipDef : ScriptableObject
{
    public CChipDef m_Def;
}
