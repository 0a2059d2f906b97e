/*
 * Runs the tab bar of an item box, where each tab has on and off visuals, a button and an optional
 * page. At Start, InitTab gives each serialized tab its list index as its type, wires its button
 * to OnClick_TabButton and turns it off, then turns on the tab that matches m_FirstTabType. A
 * click on another tab plays a sound, turns off the current tab and turns on the one whose type
 * matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUI_NewItemBox : CMonoBehaviour
{
    #region Param Class
    /// <summary>
    /// These values are compared with list indexes, so m_TabList must be ordered WEAPON, CLOTHES,
    /// MAP and so on.
    /// </summary>
    public enum ETabTypes
    {
        WEAPON = 0,
        CLOTHES,
        MAP,
        MATERIAL,
        BOOSTER,
        RADIO_CHAT,
    }

    //--------------------------------------------------------
    // Inner Enum & Class
    //--------------------------------------------------------
    [Serializable]
    public class CTabBasic
    {
        //--------------------------------------------------------
        // Internal Variables
        //--------------------------------------------------------
        protected int m_TabType;
        public Button m_TabButton;
        //アクティブオブジェクト
        public GameObject m_On;
        //非アクティブオブジェクト
        public GameObject m_Off;

        public GameObject m_Page;

        //--------------------------------------------------------
        // Accessors
        //--------------------------------------------------------
        public int TabType
        {
            get { return m_TabType; }
        }

        //--------------------------------------------------------
        // Internal Functions
        //--------------------------------------------------------
        public virtual void Init(int i_TabType, Action<int> i_Action)
        {
            // The lambda below reads m_TabType when clicked, so the callback always gets this
            // tab's type.
            m_TabType = i_TabType;

            if( null != m_Page)
            {
                m_Page.SetActive(false);
            }

			m_TabButton.onClick.AddListener(() => { i_Action(m_TabType); });


            // Every tab starts off, with its page hidden and its button clickable.
            SetOnEnable(false);
        }


        public virtual void SetOnEnable(bool i_Enable)
        {
            //On/Off表示の切り替え
            m_On.SetActive(i_Enable);
            m_Off.SetActive(!i_Enable);
            // The active tab's button is disabled, so clicking the shown tab again does nothing.
            m_TabButton.enabled = !i_Enable;

            if( null != m_Page)
            {
                m_Page.SetActive(i_Enable);
            }
        }
    }

    [Serializable]
    public class CTab : CTabBasic
    {
        //--------------------------------------------------------
        // Inner Variables
        //--------------------------------------------------------
        public Image m_UseBg;

        public Text m_HaveNumText;

        //--------------------------------------------------------
        // Methods
        //--------------------------------------------------------
        public override void SetOnEnable(bool i_Enable)
        {
            // The use banner and owned-count text are shown only while this tab is active.
            base.SetOnEnable(i_Enable);

            //バナー装備中
            if (m_UseBg != null)
            {
                m_UseBg.gameObject.SetActive(i_Enable);
            }

            if (m_HaveNumText != null)
            {
                m_HaveNumText.gameObject.SetActive(i_Enable);
            }

        }
    }
    #endregion

    //--------------------------------------------------------
    // Inspector Variables
    //--------------------------------------------------------
    [SerializeField]
    private ETabTypes m_FirstTabType = ETabTypes.WEAPON;

    [SerializeField]
    private List<CTab> m_TabList = new List<CTab>();

    //--------------------------------------------------------
    // Internal Variables
    //--------------------------------------------------------
    private CTab m_CurrentTab;

    //--------------------------------------------------------
    // Methods
    //--------------------------------------------------------
    public void OnClick_TabButton(ETabTypes i_TabType)
    {
        // Clicking the tab that is already current plays no sound and changes nothing.
        if (m_CurrentTab.TabType == (int)i_TabType) { return; }

        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);

        //現在のタブを通常化
        m_CurrentTab.SetOnEnable(false);

        //選択されたタブの処理
        foreach (var Tab in m_TabList)
        {
            // If no tab matches, m_CurrentTab stays the tab that was just turned off, and it is
            // turned back on below.
            if (Tab.TabType == (int)i_TabType)
            {
                m_CurrentTab = Tab;
            }
        }   


        m_CurrentTab.SetOnEnable(true);


    }

    private void InitTab()
    {
        for (int i = 0; i < m_TabList.Count; ++i)
        {
            // The list index becomes the tab type and is cast back to ETabTypes on click, so index
            // 0 means WEAPON.
            m_TabList[i].Init(i, (categoryId) => {this.OnClick_TabButton((ETabTypes)categoryId); });
            // m_CurrentTab is set only here, so m_FirstTabType must match one list index.
            if (m_TabList[i].TabType == (int)m_FirstTabType)
            {
                m_TabList[i].SetOnEnable(false);
                m_CurrentTab = m_TabList[i];
            }
        }

        // 現在のタブを有効化
        m_CurrentTab.SetOnEnable(true);
    }


    //--------------------------------------------------------
    // Event Methods
    //--------------------------------------------------------
    // Use this for initialization
    void Start()
    {
        InitTab();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
