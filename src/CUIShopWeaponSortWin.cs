/*
 * Sort dialog for the weapon shop. It keeps a pending tab selection of sort type and order
 * separate from the committed NowSortType and m_AscendingOrderFlag. Tab clicks change only the
 * pending selection. The decide button copies it into the committed values and labels before
 * OnButtonClick runs. Each open resets the tabs to the committed values, so a selection left
 * undecided is discarded.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class CUIShopWeaponSortWin : AUIMessageWin
{
    #region constants

    public const int BUTTONID_CLOSE = 0;

    public const int BUTTONID_DECIDE = 1;

    #endregion constants

    #region variables

    [Serializable]
    public class SortButton : CUI_NewItemBox.CTabBasic
    {
        [SerializeField]
        private CUIShopScrollData.ShopWeaponSortType m_eSortType;

        public CUIShopScrollData.ShopWeaponSortType SortType
        {
            get { return m_eSortType; }
        }

        private string m_sTypeName = string.Empty;
        /// <summary>
        /// Reads the first Text under the tab button and caches it; while the cache is empty it
        /// searches again on every read, so a label with empty text is looked up each time.
        /// </summary>
        public string TypeName
        {
            get
            {
                if (m_sTypeName.Length == 0)
                {
                    Text _txt = m_TabButton.gameObject.GetComponentInChildren<Text>();
                    if (_txt.IsValid())
                    {
                        m_sTypeName = _txt.text;
                    }
                }
                return m_sTypeName;
            }
        }
    }

    [Serializable]
    public class OrderButton : CUI_NewItemBox.CTabBasic
    {
        [SerializeField]
        private bool m_bAsc;

        public bool AscendingOrderFlag { get { return m_bAsc; } }
    }


    private SortButton m_CurrentButton;

    /// <summary>
    /// Starting committed sort type; InitButton also highlights the tab that has this type.
    /// </summary>
    [SerializeField]
    private CUIShopScrollData.ShopWeaponSortType m_FirstSortType;

    public CUIShopScrollData.ShopWeaponSortType NowSortType { get; private set; }

    [SerializeField]
    private List<SortButton> m_ButtonList = new List<SortButton>();

    private OrderButton m_CurrentOrderButton;

    [SerializeField]
    private bool m_FirstAscFlg;

    public bool m_AscendingOrderFlag { get; private set; }

    [SerializeField]
    private List<OrderButton> m_OrderButtonList = new List<OrderButton>();

    [SerializeField]
    private Text m_SortTypeText;

    [SerializeField]
    private Text m_OrderText;

    [SerializeField]
    private UnityEngine.UI.Button CloseButton;

    [SerializeField]
    private UnityEngine.UI.Button DecideButton;

    #endregion variables

    /// <summary>
    /// Committed values come from the inspector defaults before InitButton runs. InitButton needs
    /// at least one tab matching each default, otherwise the current-button field is still null
    /// when SetOnEnable is called on it.
    /// </summary>
    protected override void Awake()
    {
		m_AscendingOrderFlag = m_FirstAscFlg;

		NowSortType = m_FirstSortType;

        InitButton();

        base.Awake();

        CloseButton.onClick.AddListener(() =>
        {
            OnButtonClick(BUTTONID_CLOSE);
        });
        DecideButton.onClick.AddListener(() =>
        {
            OnDecide();
            OnButtonClick(BUTTONID_DECIDE);
        });
    }

    /// <summary>
    /// Reselects the committed tabs; the click handlers return early when nothing changes, so no
    /// tab sound plays if the pending selection already matches.
    /// </summary>
    protected override void OnOpen()
    {
        OnClick_SortButton(NowSortType);
        OnClick_OrderButton(m_AscendingOrderFlag);

        base.OnOpen();
    }

    private void InitButton()
    {
        // Each tab's callback gets its index and reads the sort type from the list again. Matching
        // tabs are switched off first, and if several share the default, the last one becomes
        // current and only it is switched on.
        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            m_ButtonList[i].Init(i, index => OnClick_SortButton(m_ButtonList[index].SortType));
            if (m_ButtonList[i].SortType == m_FirstSortType)
            {
                m_ButtonList[i].SetOnEnable(false);
                m_CurrentButton = m_ButtonList[i];
            }
        }

        m_CurrentButton.SetOnEnable(true);

        for (int i = 0; i < m_OrderButtonList.Count; i++)
        {
            m_OrderButtonList[i].Init(i, index => OnClick_OrderButton(m_OrderButtonList[index].AscendingOrderFlag));
            if (m_OrderButtonList[i].AscendingOrderFlag == m_FirstAscFlg)
            {
                m_OrderButtonList[i].SetOnEnable(false);
                m_CurrentOrderButton = m_OrderButtonList[i];
            }
        }

        m_CurrentOrderButton.SetOnEnable(true);
    }

    public void OnClick_SortButton(CUIShopScrollData.ShopWeaponSortType i_SortType)
    {
        // Clicking the current type does nothing and plays no sound. If several tabs share the
        // type, the last match becomes current; if none matches, the previous tab stays current
        // and is switched back on.
        if(m_CurrentButton.SortType == i_SortType) { return; }

		CAdxManager.Instance.PlaySysSE(CAdxManager.SeId_Tab);

        m_CurrentButton.SetOnEnable(false);

        foreach (SortButton _button in m_ButtonList)
        {
            if (_button.SortType == i_SortType) { m_CurrentButton = _button; }
        }

        m_CurrentButton.SetOnEnable(true);
    }

    private void OnClick_OrderButton(bool isAsc)
    {
        // Same rules as OnClick_SortButton, keyed on the ascending flag instead of the sort type.
        if (m_CurrentOrderButton.AscendingOrderFlag == isAsc) { return; }
		
		CAdxManager.Instance.PlaySysSE(CAdxManager.SeId_Tab);

		m_CurrentOrderButton.SetOnEnable(false);

        foreach (OrderButton _button in m_OrderButtonList)
        {
            if (_button.AscendingOrderFlag == isAsc) { m_CurrentOrderButton = _button; }
        }

        m_CurrentOrderButton.SetOnEnable(true);
    }

    /// <summary>
    /// Called before OnButtonClick in the decide handler, so the committed values and both labels
    /// are already updated when the click is handled.
    /// </summary>
    private void OnDecide()
    {
        NowSortType = m_CurrentButton.SortType;
        m_AscendingOrderFlag = m_CurrentOrderButton.AscendingOrderFlag;

        m_SortTypeText.ValidAction(txt => { txt.text = m_CurrentButton.TypeName; });
        m_OrderText.ValidAction(txt => { txt.text = m_AscendingOrderFlag ? "昇順" : "降順"; });
    }
}
