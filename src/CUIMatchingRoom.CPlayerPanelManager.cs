/*
 * Holds the friend panel list the room assigns (the co-op set or the match set) and runs an action
 * on one panel. It does nothing when the list is null or the index is out of range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class CUIMatchingRoom : CMonoBehaviour
{
    private class CPlayerPanelManager
    {
        public List<CPlayerPanelBase> m_FriendPanels;

        /// <summary>
        /// 操作パネル取得用.
        /// </summary>
        public void FriendPanelAction(int index, System.Action<CPlayerPanelBase> action)
        {
            if (this.m_FriendPanels == null || index < 0 || index >= m_FriendPanels.Count)
            {
                return;
            }
            action(this.m_FriendPanels[index]);
        }
    }
}
