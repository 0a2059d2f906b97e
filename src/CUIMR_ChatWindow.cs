/*
 * Chat log window. Initialize wires the close and send buttons, and turns the serialized first row
 * into a hidden template whose parent becomes the list root. Send broadcasts the input text
 * through AGameInfo.Current and then empties the field. AddMessage reuses an inactive row or
 * clones the template, moves the row to the top, and hands it to the ChatUpdate callback.
 * Initialize has to run before AddMessage, because AddMessage walks m_ItemListRoot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CUIMR_ChatWindow : AUIMessageWin
{
    /// <summary>
    /// Once more rows than this are active, the last row, which is the oldest, is hidden for reuse.
    /// </summary>
    public const int LOG_COUNT_MAX = 30;

    [Serializable]
    public class Buttons
    {
        public Button m_Close;
        public Button m_Send;
    }
    [SerializeField]
    Buttons m_Buttons;
    [SerializeField]
    InputField m_InputField;
    bool isInit = false;
    Transform m_ItemListRoot;
    [Serializable]
    public class LogListItem
    {
        public GameObject m_Root;
        public Text m_Text;
        public GameObject m_NewIcon;
    }
    [SerializeField]
    LogListItem m_FirstListItem;

    Action<CUIListItem_ChatLog> m_ChatUpdate;
    public Action<CUIListItem_ChatLog> ChatUpdate
    {
        set { m_ChatUpdate = value; }
    }

    // Use this for initialization
    void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        // Either flag stops a second run, because Start calls this and outside code may call it
        // first.
        if (isInit)
            return;
        if (m_ItemListRoot != null)
            return;

        m_InputField.ValidAction(inputField =>
        {
            // The char-code component is added only when it is missing, so repeated setup never
            // stacks copies.
            if (inputField.gameObject.GetComponent<CInputFieldCharCode>() == null)
            {
                inputField.gameObject.AddComponent<CInputFieldCharCode>();
            }
        });

        m_Buttons.ValidAction(btns =>
        {
            btns.m_Close.ValidAction(btn =>
            {
                btn.onClick.AddListener(() =>
                {
                    // Passing true also reaches hidden rows, so closing clears the new marker on
                    // every row.
                    foreach (CUIListItem_ChatLog item in m_ItemListRoot.GetComponentsInChildren<CUIListItem_ChatLog>(true))
                    {
                        item.m_NewIcon.SetActive(false);
                    }
                    Close();
                });
            });
            btns.m_Send.ValidAction(btn =>
            {
                // Clearing first keeps a single send handler on the button.
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    if (m_InputField == null || string.IsNullOrEmpty(m_InputField.text))
                        return;

                    AGameInfo.Current.BroadcastChatMessage(m_InputField.text);
                    Debug.Log("============================================");
                    Debug.Log("text   " + m_InputField.text);
                    {
                        m_InputField.text = string.Empty;
                    }
                });
            });
        });

        m_FirstListItem.ValidAction(firstListItem =>
        {
            firstListItem.m_Root.ValidAction(root =>
            {
                var item = root.GetOrAddComponent<CUIListItem_ChatLog>();

                item.m_LogText = firstListItem.m_Text;
                item.m_NewIcon = firstListItem.m_NewIcon;
                // The template is hidden so the first AddMessage finds it inactive and uses it as
                // the first row.
                item.gameObject.SetActive(false);
                m_ItemListRoot = item.transform.parent;
            });
        });

        isInit = true;
    }

    public void AddMessage(string message, int chara_id = -1)
    {
        CUIListItem_ChatLog logListItem = null;
        foreach (CUIListItem_ChatLog item in m_ItemListRoot.GetComponentsInChildren<CUIListItem_ChatLog>(true))
        {
            // Active rows are skipped; the first inactive row found is reused.
            if (item.gameObject.activeSelf)
                continue;
            logListItem = item;
            break;
        }
        if (logListItem == null)
        {
            // Clones carry the CUIListItem_ChatLog component added to the template; passing false
            // keeps local layout values under the parent.
            Transform tr = GameObject.Instantiate(m_FirstListItem.m_Root).transform;
            tr.SetParent(m_FirstListItem.m_Root.transform.parent, false);
            tr.localScale = Vector3.one;
            logListItem = tr.GetComponent<CUIListItem_ChatLog>();
        }

        logListItem.gameObject.SetActive(true);
        // ライブラリ側で並び替えしてしまうので一番先頭に必ず変更する
        logListItem.transform.SetSiblingIndex(0);
        logListItem.m_LogText.text = message;

        // The default of -1, and also 0, skips the character icon.
        if (chara_id > 0)
        {
            ICharacterDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(chara_id);
            CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(def.IconMbResPath, logListItem.m_CharaImg);
        }

        m_ChatUpdate.ValidAction(action =>
        {
            action(logListItem);
        });

        // 一定の限界以上になったら古いログを消去する
        CUIListItem_ChatLog[] itemList = m_ItemListRoot.GetComponentsInChildren<CUIListItem_ChatLog>();
        if (itemList.Length > LOG_COUNT_MAX)
        {
            itemList[itemList.Length - 1].gameObject.SetActive(false);
        }
    }
}
