/*
 * Shows the player's owned base maps in a two-per-row scroll list, grouped into category tabs by
 * map effect type, and handles the detail window and selling. Start first fills
 * m_CategoryEffectIdList from owned and default maps and selects the first category. It then
 * builds m_HaveBaseMapList in Init and attaches the row view, which reads rows through
 * GetNowScrollDataCount and GetScrollItemData. Picking a tab stores m_CurrentDispEffectId and
 * rebuilds the list. A sale stores the chosen definition in m_SellBaseMapDef, may first equip the
 * first default map, then hands off to the buy window; a successful sale closes the windows and
 * rebuilds the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUI_NewItemBoxBaseMap : CUI_NCC_BaseMapMenu, IUIScrollExCategoryManager
{
    /// <summary>
    /// Appended to the sell confirmation only when the map being sold is the equipped one and at
    /// most one copy is held.
    /// </summary>
    private const string MESSAGE_SELL_EQUIPING_TO_DEFAULT_OPTION =
        "\r\n<color=red>※このマップは装備中です。\r\n装備中のマップを売却するとデフォルトに設定されます。</color>";

    [SerializeField] private CScrollEx m_ScrollEx;
    [SerializeField] private GameObject m_NoneItemText;
    [SerializeField] private Text m_HaveNumText;
    [SerializeField] private CInfiniteScrollEx m_CategoryTabScrollEx;

    /// <summary>
    /// Number of tabs the previous and next arrows move the category strip by in one press.
    /// </summary>
    private const int MOVE_CATEGORY_COUNT = 3;

    [SerializeField] private CUIBuyWindowController m_CUIBuyWindowController;

    /// <summary>
    /// Distinct effect type ids in first-seen order, owned maps first and then default maps; tab
    /// index i shows entry i.
    /// </summary>
    private List<int> m_CategoryEffectIdList = new List<int>();

    /// <summary>
    /// Source of the scroll rows: one entry per owned copy in the selected category, plus matching
    /// default maps, with new owned entries moved to the front by Init.
    /// </summary>
    private List<CHaveBaseMapData> m_HaveBaseMapList = new List<CHaveBaseMapData>();

    /// <summary>
    /// Effect type id of the selected tab; Init compares each map's MapEffectType against it.
    /// </summary>
    private int m_CurrentDispEffectId;

    [SerializeField] private CUI_MapDataWindow m_DataWindow;

    //売却関係
    private IBaseMapDef m_SellBaseMapDef;

    [SerializeField] private CUIFundagePanel m_CUIFundagePanel;

    void SetHaveNum(int i_HaveNum, int i_MaxNum)
    {
        if (m_HaveNumText != null)
        {
            m_HaveNumText.text = string.Format("マップ所持枠：{0}／{1}", i_HaveNum, i_MaxNum);
        }
    }

    /// <summary>
    /// Skips ids already present, so a type shared by several maps yields one tab.
    /// </summary>
    void AddCategory(int i_EffectId)
    {
        if (!m_CategoryEffectIdList.Contains(i_EffectId))
        {
            m_CategoryEffectIdList.Add(i_EffectId);
        }
    }

    /// <summary>
    /// Called for tab i_ItemIndex by the tab controller; the tab is reported active when its id
    /// equals the selected category.
    /// </summary>
    public string GetCategoryName(int i_ItemIndex, out int i_CategoryId, out bool i_Active)
    {
        i_CategoryId = m_CategoryEffectIdList[i_ItemIndex];
        i_Active = i_CategoryId == m_CurrentDispEffectId;
        return CUI_NCC_SelectMyMapMenu.GetCategoryName(i_CategoryId);
    }

    /// <summary>
    /// Must run before SetCurrent in Start, which reads the first entry of the list filled here.
    /// Returning true from the callback keeps the iteration over saved maps going.
    /// InstantateItemCount is set from the final count so the strip creates one tab per category.
    /// </summary>
    void Init_CategoryTabButton()
    {
        SaveMan.UserData.ForEachBaseMapData((IUserBaseMapData userBaseMapData) =>
        {
            if (userBaseMapData == null)
            {
                return true;
            }

            var baseMapDef = ResMan.DB.GetBaseMapDef(userBaseMapData.BaseMapId);
            if (baseMapDef == null)
            {
                return true;
            }

            AddCategory((int)baseMapDef.MapEffectType);

            return true;
        });

        //デフォルトのマップカテゴリを追加
        List<int> defaultBaseMapIdList = CResourceManager.DefaultBaseMapIdList;
        for (int i = 0; i < defaultBaseMapIdList.Count; i++)
        {
            var baseMapDef = ResMan.DB.GetBaseMapDef(defaultBaseMapIdList[i]);
            AddCategory((int)baseMapDef.MapEffectType);
        }

        CUI_ScrollExCategoryItemController itemController = m_CategoryTabScrollEx.gameObject.AddComponent<CUI_ScrollExCategoryItemController>();
        itemController.Set(this);
        m_CategoryTabScrollEx.enabled = true;
        m_CategoryTabScrollEx.InstantateItemCount = m_CategoryEffectIdList.Count;
    }

    /// <summary>
    /// The selected id is stored before UpdateAllItem so each tab's GetCategoryName call sees the
    /// new active tab, and before ChangeCategoryTab rebuilds the list for it.
    /// </summary>
    public void OnClick_CategoryTab(CInfiniteScrollExSimpleItem i_Item)
    {
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);

        SetCurrent(i_Item.m_DefId);
        m_CategoryTabScrollEx.SetCenter(i_Item.gameObject.transform.localPosition);
        m_CategoryTabScrollEx.UpdateAllItem();

        ChangeCategoryTab();
    }

    public void OnClick_MoveNextCategory()
    {
        // Moves forward by MOVE_CATEGORY_COUNT tabs; the previous button passes the negative
        // amount.
        m_CategoryTabScrollEx.MoveItemValue(1 * MOVE_CATEGORY_COUNT, null);
    }

    public void OnClick_MovePrevCategory()
    {
        m_CategoryTabScrollEx.MoveItemValue(-1 * MOVE_CATEGORY_COUNT, null);
    }

    // サーバデータ管理
    CSaveDataManager SaveMan
    {
        get { return CMonoSingleton<CSaveDataManager>.Instance; }
    }

    // リソースデータマネージャー
    CResourceManager ResMan
    {
        get { return CMonoSingleton<CResourceManager>.Instance; }
    }

    /// <summary>
    /// Row index maps to list positions index*2 and index*2+1. Example: with 5 entries, row 2 reads
    /// entry 4 and leaves o_Data2 null because 5 is not below the count.
    /// </summary>
    public void GetScrollItemData(int index, out CHaveBaseMapData o_Data1, out CHaveBaseMapData o_Data2)
    {
        int dataIndex = index * 2;
        o_Data1 = m_HaveBaseMapList[dataIndex];
        o_Data2 = null;

        if (dataIndex + 1 < m_HaveBaseMapList.Count)
        {
            o_Data2 = m_HaveBaseMapList[dataIndex + 1];
        }
    }

    public override int GetNowScrollDataCount()
    {
        // Rounds up so an odd last entry still gets a row: 5 entries give 3 rows, 0 entries give
        // 0.
        return (int)Math.Ceiling(m_HaveBaseMapList.Count / 2f);
    }


    EMapEffectType m_CurrentEffectType
    {
        get { return (EMapEffectType)m_CurrentDispEffectId; }
    }
    void SetCurrent(int i_EffectId)
    {
        m_CurrentDispEffectId = i_EffectId;
    }

    /// <summary>
    /// Rebuilds the list first, then swaps in the row view so it reads the new rows, then recentres
    /// the tab strip on the selected category.
    /// </summary>
    void ChangeCategoryTab()
    {
        Init();
        m_ScrollEx.ChangeController<CUI_HaveBaseMapScrollExItemView>();
        SetCategoryTab();
    }

    void SetCategoryTab()
    {
        m_CategoryTabScrollEx.SetCenterDefId(m_CurrentDispEffectId);
    }

    /// <summary>
    /// Rebuilds m_HaveBaseMapList for the selected category only, then updates the held-count label
    /// and the empty-list text.
    /// </summary>
    public void Init()
    {
        m_HaveBaseMapList.Clear();

        {
            // Incremented for every saved map record before any filtering, so the label counts
            // records across all categories, not the filtered list size.
            int haveNum = 0;
            IBaseMapDef equipedBaseMapDef = CUI_NCC_SelectMyMapMenu.GetCurrentBaseMapDef();

            SaveMan.UserData.ForEachBaseMapData((IUserBaseMapData userBaseMapData) =>
            {
                haveNum++;

                if (userBaseMapData == null)
                {
                    return true;
                }

                if (userBaseMapData.Count < 1)
                {
                    return true;
                }

                IBaseMapDef baseMapDef = ResMan.DB.GetBaseMapDef(userBaseMapData.BaseMapId);
                if (baseMapDef != null && baseMapDef.MapEffectType == m_CurrentEffectType)
                {
                    // Adds one entry per copy held; only the first copy (i == 0) can carry the
                    // equipped flag, so several copies show a single equipped mark.
                    for (int i = 0; i < userBaseMapData.Count; i++)
                    {
                        bool equipedFlag = false;
                        if (i == 0 && equipedBaseMapDef != null)
                        {
                            equipedFlag = baseMapDef.Id == equipedBaseMapDef.Id;
                        }

                        m_HaveBaseMapList.Add(new CHaveBaseMapData(baseMapDef, equipedFlag, SaveMan.UserData.IsBaseMapNew(userBaseMapData.BaseMapId)));
                    }
                }

                return true;
            });

            //デフォルトのマップを追加
            List<int> defaultBaseMapIdList = CResourceManager.DefaultBaseMapIdList;
            // Default maps are added after owned ones, without a new flag; only the first id in
            // the default list is compared with the equipped map.
            for (int i = 0; i < defaultBaseMapIdList.Count; i++)
            {
                IBaseMapDef baseMapDef = ResMan.DB.GetBaseMapDef(defaultBaseMapIdList[i]);
                if (baseMapDef.MapEffectType == m_CurrentEffectType)
                {
                    bool equipedFlag = false;
                    if (i == 0 && equipedBaseMapDef != null)
                    {
                        equipedFlag = baseMapDef.Id == equipedBaseMapDef.Id;
                    }

                    m_HaveBaseMapList.Add(new CHaveBaseMapData(baseMapDef, equipedFlag));
                }
            }

            SetHaveNum(haveNum, SaveMan.UserData.MaxBasemapCount);
        }

        if (m_NoneItemText != null)
        {
            m_NoneItemText.gameObject.SetActive(false);
        }

        if (m_HaveBaseMapList.Count == 0)
        {
            if (m_NoneItemText != null)
            {
                m_NoneItemText.gameObject.SetActive(true);
            }
        }
        else
        {
            // Works on a copy that keeps only entries with m_ShopId -1 and m_NewFlag set, walking
            // backwards so removals don't shift indices not yet visited.
            List<CHaveBaseMapData> newItemList = new List<CHaveBaseMapData>(m_HaveBaseMapList);
            for (int i = (newItemList.Count - 1); i >= 0; i--)
            {
                CHaveBaseMapData item = newItemList[i];

                if (item.Data.m_ShopId != -1 || item.Data.m_NewFlag == false)
                {
                    newItemList.Remove(newItemList[i]);
                }
            }

            //ＮＥＷを先頭にもってくるため、新着のものを入れ直すための処理
            if (newItemList.Count > 0)
            {
                // Removes those same entries from the main list and reinserts them at the front in
                // their original relative order. Example: [A, Bnew, C, Dnew] becomes [Bnew, Dnew,
                // A, C].
                for (int i = (m_HaveBaseMapList.Count - 1); i >= 0; i--)
                {
                    CHaveBaseMapData item = m_HaveBaseMapList[i];
                    if (item.Data.m_ShopId == -1 && item.Data.m_NewFlag == true)
                    {
                        m_HaveBaseMapList.Remove(m_HaveBaseMapList[i]);
                    }
                }
                m_HaveBaseMapList.InsertRange(0, newItemList);
            }
        }
    }

    /// <summary>
    /// Categories must be collected before the first one is selected and Init filters by it; the
    /// row view is attached only after the list exists.
    /// </summary>
    void Start()
    {
        Init_CategoryTabButton();

        SetCurrent(m_CategoryEffectIdList[0]);
        SetCategoryTab();
        Init();

        CUI_HaveBaseMapScrollExItemView itemController = m_ScrollEx.gameObject.AddComponent<CUI_HaveBaseMapScrollExItemView>();
        itemController.SetMenu(this);
        m_ScrollEx.enabled = true;
    }

    void Update()
    {
    }

    /// <summary>
    /// Clears the tapped map's new mark, then opens its details; default map ids get null sell and
    /// bazaar callbacks, so those actions are not offered for them.
    /// </summary>
    public void OnClick_OpenDetailWindow(CUI_NCC_MyMapItem i_Item)
    {
        IUserBaseMapData userBaseMapData = SaveMan.UserData.GetBaseMapData(i_Item.m_ItemData.m_DefId);
        DispOffNewMarkToSave(userBaseMapData, i_Item);

        //デフォルトマップの場合、売却またはバザー出品できないようにする
        if (!CResourceManager.DefaultBaseMapIdList.Contains(i_Item.m_ItemData.m_DefId))
        {
            m_DataWindow.Set(ResMan.DB.GetBaseMapDef(i_Item.m_ItemData.m_DefId), CloseDataWindow, OnClick_SellButton, OnClick_EntryBazzarButton);
        }
        else
        {
            m_DataWindow.Set(ResMan.DB.GetBaseMapDef(i_Item.m_ItemData.m_DefId), CloseDataWindow, null, null);
        }
        m_DataWindow.Open();
    }

    /// <summary>
    /// デフォルトマップを装備して売却操作に戻す
    /// </summary>
    private void SetEquipDefaultMap()
    {
        // Equips the first default map and saves it; StartSell runs in the save callback whatever
        // the result, so the sale continues once the save returns.
        SaveMan.UserData.PlayMapId = CResourceManager.DefaultBaseMapIdList[0];
        SaveMan.SaveUserDataAsync((CUserData.EDBResult result) => { StartSell(); });
    }

    public void OnClick_SellButton(int i_BaseMapDefId)
    {
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Ok);

        // Stored for StartSell, which runs later from a confirmation or save callback.
        m_SellBaseMapDef = ResMan.DB.GetBaseMapDef(i_BaseMapDefId);

        // Set only when the map being sold is equipped and at most one copy is held, meaning the
        // sale would leave nothing equipped.
        bool setEquipDefaultMapFlag = false;
        var equipBaseMap = CUI_NCC_SelectMyMapMenu.GetCurrentBaseMapDef();
        if (equipBaseMap != null && equipBaseMap.Id == m_SellBaseMapDef.Id)
        {
            var userBaseMapData = SaveMan.UserData.GetBaseMapData(i_BaseMapDefId);
            if (userBaseMapData.Count <= 1)
            {
                setEquipDefaultMapFlag = true;
            }
        }

        m_CUIBuyWindowController.gameObject.SetActive(true);
        var message = !setEquipDefaultMapFlag ? string.Empty :  MESSAGE_SELL_EQUIPING_TO_DEFAULT_OPTION;

        // On confirm, either equips a default map before selling or sells directly; on cancel,
        // CloseDataWindow(0) closes the windows without rebuilding the list.
        m_CUIBuyWindowController.StartSellConf(m_SellBaseMapDef.Name, m_SellBaseMapDef.TradeInPriceGMoney,
                                                (bool i_SellStart) =>
                                                {
                                                    if (i_SellStart)
                                                    {
                                                        if (setEquipDefaultMapFlag)
                                                        {
                                                            // デフォルトマップを装備して売却操作に戻す
                                                            SetEquipDefaultMap();
                                                        }
                                                        else
                                                        {
                                                            StartSell();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        CloseDataWindow(0);
                                                    }
                                                }, message);

    }

    private void StartSell()
    {
        // Sells m_SellBaseMapDef at its trade-in price; FinishSell receives the outcome.
        m_CUIBuyWindowController.StartSell(EShopItemType.BaseMap, m_SellBaseMapDef.Id, -1, m_SellBaseMapDef.TradeInPriceGMoney, FinishSell);
    }

    public void FinishSell(bool i_Result)
    {
        // Turns the result into the 1/0 code that CloseDataWindow expects.
        CloseDataWindow(i_Result ? 1 : 0);
    }

    public void OnClick_EntryBazzarButton(int i_BaseMapDefId)
    {
        // 現在はBAZAARなし
    }

    /// <summary>
    /// Any nonzero i_SellResult means a completed sale: the fund panel is synced and the list is
    /// rebuilt so the sold copy disappears.
    /// </summary>
    public void CloseDataWindow(int i_SellResult)
    {
        m_CUIBuyWindowController.gameObject.SetActive(false);
        m_DataWindow.gameObject.SetActive(false);

        if (i_SellResult != 0)
        {
            if (m_CUIFundagePanel != null)
            {
                m_CUIFundagePanel.ServerSync(false);
            }
            ChangeCategoryTab();
        }
    }

    /// <summary>
    /// Opens the detail window with null sell and bazaar callbacks, so no sale can start from here;
    /// the new mark is cleared only for maps found in save data.
    /// </summary>
    public void OnClick_Item(CUI_NCC_MyMapItem i_Item)
    {
        Debug.Log("Open Item Detail");
        IUserBaseMapData userDaseMapData = SaveMan.UserData.GetBaseMapData(i_Item.m_ItemData.m_DefId);
        if (userDaseMapData != null)
        {
            if (SaveMan.UserData.IsChatMessageNew(userDaseMapData.BaseMapId))
            {
                DispOffNewMarkToSave(userDaseMapData, i_Item);
            }
            m_DataWindow.Set(ResMan.DB.GetBaseMapDef(i_Item.m_ItemData.m_DefId), CloseDataWindow, null, null);
            m_DataWindow.Open();
        }
        else
        {
            m_DataWindow.Set(ResMan.DB.GetBaseMapDef(i_Item.m_ItemData.m_DefId), CloseDataWindow, null, null);
            m_DataWindow.Open();
        }
    }

    /// <summary>
    /// One list entry: the map definition, whether it is marked equipped, and item data built from
    /// the map id, -1 and the given new flag.
    /// </summary>
    public class CHaveBaseMapData
    {
        private bool m_EquipedFlag;
        private CNCC_ItemData_Base m_Data;
        IBaseMapDef m_BaseMapDef;

        public CHaveBaseMapData(IBaseMapDef i_BaseMapDef, bool i_IsEquipedFlag = false, bool i_NewFlag = false)
        {
            m_Data = new CNCC_ItemData_Base(i_BaseMapDef.Id, -1, i_NewFlag);
            m_BaseMapDef = i_BaseMapDef;

            m_EquipedFlag = i_IsEquipedFlag;
        }

        public bool Equiped
        {
            get { return m_EquipedFlag; }
        }

        public CNCC_ItemData_Base Data
        {
            get { return m_Data; }
        }

        public IBaseMapDef BaseMapDef
        {
            get { return m_BaseMapDef; }
        }
    }
}
