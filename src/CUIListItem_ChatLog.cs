/*
 * Holds inspector-assigned references for one chat log row: its text, new-entry marker and
 * character image.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CUIListItem_ChatLog : MonoBehaviour
{
    public Text m_LogText;
    public GameObject m_NewIcon;
    public Image m_CharaImg;
}
