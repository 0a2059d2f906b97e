/*
 * Wraps a CBannedWordDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/BannedWordDef", fileName = "BannedWordDef")]
public class CSO_BannedWordDef : ScriptableObject
{
    public CBannedWordDef m_Def;
}
