/*
 * Serialized references for the story-mode panel: its root object, the story title text and the
 * clear-condition text.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class CUIMatchingRoom : CMonoBehaviour
{
    [System.Serializable]
    public class CStoryModePanel
    {
        public GameObject m_Root;
        public Text m_TitleText;
        public Text m_ClearTermText;
    }
}
