/*
 * Wraps a CGameRuleDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/GameRuleDef", fileName = "GameRuleDef")]
public class CSO_GameRuleDef : ScriptableObject
{
    public CGameRuleDef m_Def;
}
