/*
 * Wraps a CGachaTicketDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/GachaDef", fileName = "GachaDef")]
public class CSO_GachaTicketDef : ScriptableObject
{
    public CGachaTicketDef m_Def;
}
