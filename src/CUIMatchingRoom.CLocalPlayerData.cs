/*
 * Stores the local player's index into the owned-character list and its team slot, which stays -1
 * until first known.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class CUIMatchingRoom : CMonoBehaviour
{
    // ====================================================================================================================

    private class CLocalPlayerData
    {
        public int m_UCDIndex;
        public int m_TeamIndex = -1;
    }
}
