/*
 * Holds the co-op and match title objects and the ETitleType values that name them. Awake calls
 * SetVisible with COOP for co-op games and MATCH for all others.
 */
using UnityEngine;

// ============================================================
//  タイトル表示
// ============================================================

public partial class CUIMatchingRoom : CMonoBehaviour
{
    [System.Serializable]
    private class CTitleParts
    {
        public enum ETitleType
        {
            COOP, MATCH,
        }

        public GameObject m_Coop;
        public GameObject m_Match;

        public void SetVisible(CUIMatchingRoom.CTitleParts.ETitleType titleType)
        {
            switch (titleType)
            {
                case CUIMatchingRoom.CTitleParts.ETitleType.COOP:
                    break;

                case CUIMatchingRoom.CTitleParts.ETitleType.MATCH:
                    break;
            }
        }
    }
}
