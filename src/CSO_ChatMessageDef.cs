/*
 * Wraps a CChatMessageDef in an asset that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/ChatMessageDef", fileName = "ChatMsgDef")]
public class CSO_ChatMessageDef : ScriptableObject
{
    public CChatMessageDef m_Def;
}
