/*
 * Groups the matching room's serialized button references so the room can wire listeners and
 * toggle interactable flags in one place. CBadgeButtonParts pairs a button with a badge object and
 * a count text.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CUIMatchingRoom : CMonoBehaviour
{
    [System.Serializable]
    private class Buttons
    {
        // 選択.
        public Button m_CloseSelectCharaWindow;

        // 招待する.
        public TemplateButtonController m_PartyRecruit;
        
        public Button m_CancelButton;

        // チャット.
        public CUIMR_ChatWindow.Buttons m_Chat;

        // 終了.
        public Button m_Exit;

        // 準備完了
        public Button m_SortieButton;

        [System.Serializable]
        public class CBadgeButtonParts
        {
            public Button m_Button;
            public GameObject m_Badge;
            public Text m_Num;
        }
    }
}
