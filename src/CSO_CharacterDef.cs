/*
 * Wraps a CCharacterDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/CharacterDef", fileName = "CharacterDef")]
public class CSO_CharacterDef : ScriptableObject
{
    public CCharacterDef m_Def;
}
