/*
 * Wraps a CBotDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/BotDef", fileName = "BotDef")]
public class CSO_BotDef : ScriptableObject
{
    public CBotDef m_Def;
}
