/*
 * Serialized groups of sub-window parts for the stage detail view, the character-select list and
 * the map-select area. The room uses SelectCharaParts the most: m_Root carries the message window
 * that is opened and closed, m_ScrollItemChara is the template cloned once per owned character,
 * m_ScrollItemRemove clears a slot, and m_ScrollScroll is reset to the top whenever the list
 * opens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class CUIMatchingRoom : CMonoBehaviour
{
    [System.Serializable]
    private class SubWindows
    {
        /// <summary>
        /// ストーリー説明.
        /// </summary>
        [System.Serializable]
        public class StageDetailParts
        {
            public GameObject m_Root;
            public CUIStorySelect.CStoryDetailViewParts m_ViewParts;
        }

        /// <summary>
        /// キャラクター選択.
        /// </summary>
        [System.Serializable]
        public class SelectCharaParts
        {
            public GameObject m_Root;
            public GameObject m_ScrollItemRemove;
            public GameObject m_ScrollItemChara;
            public UnityEngine.UI.ScrollRect m_ScrollScroll;
        }
        [System.Serializable]
        public class SelectMapParts
        {
            public GameObject m_Root;
            public Transform m_ViewPartsRoot;
        }

        public CUIMatchingRoom.SubWindows.StageDetailParts m_StageDetail;
        public CUIMatchingRoom.SubWindows.SelectCharaParts m_SelectCharaParts;
        public CUIMatchingRoom.SubWindows.SelectMapParts m_SelectMapParts;
    }
}
