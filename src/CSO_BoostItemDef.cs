/*
 * Wraps a CBoostItemDef as an editable asset and defines the respawn ticket ID constant.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/BoostItemDef", fileName = "BoostItemDef")]
public class CSO_BoostItemDef : ScriptableObject
{
    public const int RESPAWN_TICKET_ID = 6;

    public CBoostItemDef m_Def;
}
