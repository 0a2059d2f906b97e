/*
 * Drives the base map selection window: one shared instance, built from a prefab, that shows
 * category tabs, a scrolling list of maps in the selected category, a preview and the equipped
 * map's labels. Init rebuilds m_DispBaseMapDataList from default maps, open shop maps and owned
 * maps, and the scroll item view reads it back through GetScrollItemData and
 * GetNowScrollDataCount. Equipping sends a customize-map request over the web socket; on success
 * it stores PlayMapId and saves asynchronously. Buying goes through the buy window and may equip
 * afterwards. Tab and list setup return early until Start has set m_FinishInit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using pb = global::Pb;

public class CUI_NCC_SelectMyMapMenu : CUI_NCC_BaseMapMenu
    , IUIScrollExCategoryManager
{
    /// <summary>
    /// Shared instance returned by GetInstance and cleared by Delete.
    /// </summary>
    static CUI_NCC_SelectMyMapMenu m_Instance = null;

    [SerializeField]
    Button m_CloseButton;

    [SerializeField]
    Button m_EquipButton;


    [SerializeField]
    CUI_MapDataSmall m_PreviewMap;

    [SerializeField]
    Text m_EquipedMapNameText;

    [SerializeField]
    Text m_EquipedMapCategoryText;

    [SerializeField]
    CScrollEx m_ScrollEx;

    [SerializeField]
    Text m_NoneItemText;


    [SerializeField]
    CUIBuyWindowController m_CUIBuyWindowController;


    [SerializeField]
    CUIFundagePanel m_FundgePanel;

    [SerializeField]
    CInfiniteScrollEx m_CategoryTabScrollEx;

    /// <summary>
    /// Previewed map. m_DefId is the base map id, or -1 when there is none; m_ShopId is the shop
    /// item id, or -1 for entries that are not bought through the shop. Its fields are updated in
    /// place and the object is never replaced, so GetPreviewItemDate keeps returning this same
    /// object.
    /// </summary>
    CNCC_ItemData_Base m_PreviewItemDate = new CNCC_ItemData_Base(0, -1, false);


    /// <summary>
    /// Set in Start after the listeners are wired. Until then, Init_SlotTab, Init_CategoryTabButton
    /// and the later part of SetCurrentEquipSlot do nothing, so GetInstance's refresh calls on a
    /// freshly instantiated window have no effect until Start runs.
    /// </summary>
    bool m_FinishInit = false;

    // マップカテゴリ表示用タブ
    public const int CATEGORY_TYPE_NUM = 6;

    const int ONE_PAGE_TAB_NUM = 6;

    /// <summary>
    /// MapEffectType value of the category whose maps are listed; it also decides which tab reports
    /// itself active.
    /// </summary>
    int m_CurrentDispCategoryId = 0;

    /// <summary>
    /// When true, Init moves the preview to the first listed entry. It stays false through Start.
    /// SetCurrentEquipSlot(true) clears it for its own rebuild and then sets it, so later tab
    /// switches preview the first map.
    /// </summary>
    bool m_InitPreviewSetFlag = false;
    

    /// <summary>
    /// Listed maps, at most one entry per base map id, because AddDataList skips ids already
    /// present.
    /// </summary>
    List<CNCC_ItemData_Base> m_DispBaseMapDataList = new List<CNCC_ItemData_Base>();
    /// <summary>
    /// Distinct MapEffectType values in first-seen order, one per category tab.
    /// </summary>
    List<int> m_CategoryEffectIdList = new List<int>();

    //Common table
    CSaveDataManager SaveMan { get { return CSaveDataManager.Instance; } }
    CResourceManager ResMan { get { return CResourceManager.Instance; } }


    System.Action m_ClosedAction;

    /// <summary>
    /// Looks up the map saved as PlayMapId. If that id has no definition, it falls back to the
    /// first default map id and writes that id to PlayMapId in memory; no save is made here.
    /// Returns null only when the default map is missing too.
    /// </summary>
    public static IBaseMapDef GetCurrentBaseMapDef()
    {
        IBaseMapDef baseMapDef = CResourceManager.Instance.DB.GetBaseMapDef(CSaveDataManager.Instance.UserData.PlayMapId);

        // マップが無い場合はデフォルトをふっかける
        if (baseMapDef == null)
        {
            int defaultMapId = CResourceManager.DefaultBaseMapIdList[0];
            baseMapDef = CResourceManager.Instance.DB.GetBaseMapDef(defaultMapId);
            if (baseMapDef != null)
            {
                CSaveDataManager.Instance.UserData.PlayMapId = baseMapDef.Id;
            }
        }

        return baseMapDef;
    }

    /// <summary>
    /// Uses the category id directly as an index into a fixed array built from the common
    /// parameters. For example, 0 gives the no-effect text and 6 gives the player speed-up text;
    /// ids outside 0..6 throw IndexOutOfRangeException.
    /// </summary>
    public static string GetCategoryName(int i_CategoryId)
    {
        ICommonParametersDef parameter = CResourceManager.Instance.DB.GetCommonParametersDef();

        string[] categoryNames = new string[]
        {
            parameter.TextMapEffectNone,
            parameter.TextMapEffectPlayerHpUp,
            parameter.TextMapEffectPlayerAttackUp,
            parameter.TextMapEffectPlayerClassUp,
            parameter.TextMapEffectFieldObjHpUp,
            parameter.TextMapEffectFieldObjAttackUp,
            parameter.TextMapEffectPlayerSpeedUp,
        };

        return categoryNames[i_CategoryId];
    }



    /// <summary>
    /// Instantiates the prefab on the first call and reuses the instance after that. In both cases
    /// it reparents the window when a parent is given, zeroes its local position and refreshes the
    /// equipped labels, tabs and equipped slot. Returns null only if instantiation yields nothing.
    /// </summary>
    public static CUI_NCC_SelectMyMapMenu GetInstance(Transform i_Parent)
    {
        if (m_Instance == null)
        {

            GameObject obj = GameObject.Instantiate(
                    CResourceManager.Instance.Load("Prefabs/UI/OutGame/SelectMyMapWindow")
                                                    , new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            if (obj == null)
            {
                return null;
            }

            m_Instance = obj.GetComponent<CUI_NCC_SelectMyMapMenu>();
        }


        if (i_Parent != null)
        {
            // Assigning parent keeps the world position, so the local position is reset next to
            // put the window at the parent's origin.
            m_Instance.gameObject.transform.parent = i_Parent;
        }

        m_Instance.gameObject.transform.localPosition = new Vector3(0, 0, 0);


        m_Instance.Init_SlotTab();
        m_Instance.Init_CategoryTabButton(false);
        m_Instance.SetCurrentEquipSlot();
        
        return m_Instance;
    }

    /// <summary>
    /// Destroys the shared instance, whichever object calls this, and clears the static so the next
    /// GetInstance builds a new window.
    /// </summary>
    public void Delete()
    {
        if (m_Instance != null)
        {
            Debug.Log("Delete");
            Destroy(m_Instance.gameObject);
            m_Instance = null;
        }
    }

    /// <summary>
    /// Keeps category ids unique while keeping the order they were first added in.
    /// </summary>
    void AddCategory(int i_EffectId)
    {
        if (m_CategoryEffectIdList.Contains(i_EffectId) == false)
        {
            m_CategoryEffectIdList.Add(i_EffectId);
        }
    }

    /// <summary>
    /// Gathers categories from three sources in order: default maps, shop maps open at the server's
    /// current time, and maps the user owns. It then attaches a tab controller to the tab scroll
    /// and sets the tab count to the number of distinct categories.
    /// </summary>
    private void Init_CategoryTabButton(bool i_firstOnlySetFlag)
    {
        if (m_FinishInit == false)
        {
            return;
        }
        //リセット
        m_CategoryEffectIdList.Clear();
        //カテゴリー分
        {
            List<int> idList = CResourceManager.DefaultBaseMapIdList;
            for (int i = 0; i < idList.Count; i++)
            {
                IBaseMapDef baseMap = ResMan.DB.GetBaseMapDef(idList[i]);

                if (baseMap != null)
                {
                    AddCategory((int)baseMap.MapEffectType);
                }
            }
        }
        {
            // One timestamp is taken so every shop item's open check uses the same moment.
            System.DateTime now = CWebRequestManager.Instance.NowTime;
            ResMan.DB.ForEachShopItemDef
                (
                    (itemDef) =>
                    {
                        IShopItemElement element = itemDef.GetElement(EShopItemType.BaseMap);

                        if (element == null)
                        {
                            return true;
                        }

                        // 更にオープン状態を確認
                        if (itemDef.CheckOpened(now) == false)
                        {
                            return true;
                        }

                        IBaseMapDef baseMap = ResMan.DB.GetBaseMapDef(element.ItemId);

                        if (baseMap == null)
                        {
                            return true;
                        }

                        AddCategory((int)baseMap.MapEffectType);

                        return true;
                    }
                );
        }
        {
            SaveMan.UserData.ForEachBaseMapData
            (
                (baseMapData) =>
                {
                    IBaseMapDef baseMap = ResMan.DB.GetBaseMapDef(baseMapData.BaseMapId);

                    if (baseMap == null)
                    {
                        return true;
                    }

                    AddCategory((int)baseMap.MapEffectType);

                    return true;
                }
            );
        }


        CUI_ScrollExCategoryItemController controller = m_CategoryTabScrollEx.gameObject.AddComponent<CUI_ScrollExCategoryItemController>();
        controller.Set(this);
        m_CategoryTabScrollEx.enabled = true;
        m_CategoryTabScrollEx.InstantateItemCount = m_CategoryEffectIdList.Count;

    }


    /// <summary>
    /// Points the current category and the preview at the equipped map, with shop id -1. Before
    /// Start finishes, only these fields change. After that it centres the tab scroll on the map
    /// id. When i_ChangeCategoryFlag is true, it rebuilds the list with m_InitPreviewSetFlag
    /// cleared, so the equipped map stays previewed, and then redraws the tabs.
    /// </summary>
    public void SetCurrentEquipSlot(bool i_ChangeCategoryFlag = true)
    {
        IBaseMapDef baseMapDef = GetCurrentBaseMapDef();
        if (baseMapDef != null)
        {
            m_CurrentDispCategoryId = (int)baseMapDef.MapEffectType;
            m_PreviewItemDate.m_DefId = baseMapDef.Id;
            m_PreviewItemDate.m_ShopId = -1;
        }
        else
        {
            Debug.Log("設定がない");
        }

        if (m_FinishInit == false)
        {
            return;
        }

        if (m_PreviewItemDate.m_DefId != -1)
        {
            m_CategoryTabScrollEx.SetCenterDefId(m_PreviewItemDate.m_DefId);
        }
        if (i_ChangeCategoryFlag)
        {
            m_InitPreviewSetFlag = false;
            ChangeCategoryTab();
            m_InitPreviewSetFlag = true;
            m_CategoryTabScrollEx.UpdateAllItem();
        }
    }


    /// <summary>
    /// Writes the equipped map's name and category text, or "----" for both when no map definition
    /// is found. The category label is skipped when it is not assigned.
    /// </summary>
    private void Init_SlotTab()
    {
        if (m_FinishInit == false)
        {
            return;
        }

        IBaseMapDef baseMapDef = GetCurrentBaseMapDef();

        if (baseMapDef != null)
        {
            m_EquipedMapNameText.text = baseMapDef.Name;

            if (m_EquipedMapCategoryText != null)
            {
                m_EquipedMapCategoryText.text = GetCategoryName((int)baseMapDef.MapEffectType);
            }
        }
        else
        {
            m_EquipedMapNameText.text = "----";
            if (m_EquipedMapCategoryText != null)
            {
                m_EquipedMapCategoryText.text = "----";
            }

        }
    }

    void SetCurrent(int i_EffectId)
    {
        m_CurrentDispCategoryId = i_EffectId;
    }


    /// <summary>
    /// Rebuilds the data list first, then switches the list scroll to the map item view so its rows
    /// are laid out from the new list.
    /// </summary>
    void ChangeCategoryTab()
    {
        Init();
        m_ScrollEx.ChangeController<CUI_NCC_SelectMyMapScrollExItemView>();
    }

    public override CNCC_ItemData_Base GetPreviewItemDate()
    {
        return m_PreviewItemDate;
    }

    void AddDataList(CNCC_ItemData_Base i_ItemData)
    {
        if (GetBaseMapItemData(i_ItemData.m_DefId) == null)
        {
            m_DispBaseMapDataList.Add(i_ItemData);
        }
    }


    /// <summary>
    /// Tab callback. For a tab index it returns the category id, whether that category is the one
    /// shown, and its display text.
    /// </summary>
    public string GetCategoryName(int i_ItemIndex, out int i_CategoryId, out bool i_Active)
    {
        i_CategoryId = m_CategoryEffectIdList[i_ItemIndex];
        i_Active = i_CategoryId == m_CurrentDispCategoryId;

        return GetCategoryName(i_CategoryId);
    }

    public bool IsMatchCategory(int i_CheckCategory_A, int i_CheckCategory_B)
    {
        return i_CheckCategory_A == i_CheckCategory_B;
    }

    /// <summary>
    /// A map counts as owned exactly when the save data has an entry for it.
    /// </summary>
    public bool IsHave(int i_BaseMapId)
    {
        return SaveMan.UserData.GetBaseMapData(i_BaseMapId) != null;
    }

    /// <summary>
    /// Rebuilds the list for the current category. Category 0 is treated as unset and replaced by
    /// the first tab unless a category 0 tab exists, which throws when there are no tabs.
    /// </summary>
    public void Init()
    {
        m_DispBaseMapDataList.Clear();

        if (m_CurrentDispCategoryId == 0 && m_CategoryEffectIdList.Contains(0) == false)
        {
            m_CurrentDispCategoryId = m_CategoryEffectIdList[0];
        }

        // カテゴリ分デフォルトのマップ
        {
            List<int> idList = CResourceManager.DefaultBaseMapIdList;
            for (int i = 0; i < idList.Count; i++)
            {
                IBaseMapDef baseMap = ResMan.DB.GetBaseMapDef(idList[i]);

                // Default maps are added first, with shop id -1 and no new flag.
                if (IsMatchCategory(m_CurrentDispCategoryId, (int)baseMap.MapEffectType))
                {
                    AddDataList(new CNCC_ItemData_Base(baseMap.Id, -1, false));
                }
            }
        }


        // ショップのマップを追加
        {
            System.DateTime now = CWebRequestManager.Instance.NowTime;
            ResMan.DB.ForEachShopItemDef
                (
                    (itemDef) =>
                    {
                        IShopItemElement element = itemDef.GetElement(EShopItemType.BaseMap);

                        if (element == null)
                        {
                            return true;
                        }

                        // 更にオープン状態を確認
                        if (itemDef.CheckOpened(now) == false)
                        {
                            return true;
                        }

                        IBaseMapDef baseMap = ResMan.DB.GetBaseMapDef(element.ItemId);

                        if (baseMap == null)
                        {
                            return true;
                        }

                        if (IsMatchCategory(m_CurrentDispCategoryId, (int)baseMap.MapEffectType) == false)
                        {
                            return true;
                        }

                        // An owned shop map is listed as owned, with shop id -1 and the saved new
                        // flag. An unowned one keeps its shop item id for buying and uses the shop
                        // item's own new check.
                        bool isNew = false;
                        int shopId = itemDef.Id;
                        if (IsHave(baseMap.Id))
                        {
                            shopId = -1;
                            isNew = SaveMan.UserData.IsBaseMapNew(baseMap.Id);
                        }
                        else
                        {
                            isNew = itemDef.CheckNew(now);
                        }

                        AddDataList(new CNCC_ItemData_Base(baseMap.Id, shopId, isNew));

                        return true;
                    }
                );
        }

        {
            SaveMan.UserData.ForEachBaseMapData
            (
                (baseMapData) =>
                {
                    IBaseMapDef baseMap = ResMan.DB.GetBaseMapDef(baseMapData.BaseMapId);

                    if (baseMap == null)
                    {
                        return true;
                    }

                    if (IsMatchCategory(m_CurrentDispCategoryId, (int)baseMap.MapEffectType) == false)
                    {
                        return true;
                    }

                    // Owned maps not already added as defaults or shop items are added last, never
                    // flagged new.
                    AddDataList(new CNCC_ItemData_Base(baseMapData.BaseMapId, -1, false));

                    return true;
                }
            );
        }

        // Moves owned-and-new entries to the front. It copies the list, keeps only entries with
        // shop id -1 and the new flag, and if any remain, removes them from the main list and
        // reinserts them at index 0 in their original order. Example: [A owned, B shop new, C
        // owned new] becomes [C, A, B].
        List<CNCC_ItemData_Base> newItemList = new List<CNCC_ItemData_Base>(m_DispBaseMapDataList);

        // Walks backward so removals do not shift entries not yet visited.
        for (int i = newItemList.Count - 1; i >= 0; --i)
        {
            CNCC_ItemData_Base data = newItemList[i];

            if (data.m_ShopId != -1 || data.m_NewFlag == false)
            {
                newItemList.Remove(newItemList[i]);
            }
        }

        if (newItemList.Count > 0)
        {
            for (int i = m_DispBaseMapDataList.Count - 1; i >= 0; --i)
            {
                CNCC_ItemData_Base data = m_DispBaseMapDataList[i];

                if (data.m_ShopId == -1 && data.m_NewFlag == true)
                {
                    m_DispBaseMapDataList.Remove(m_DispBaseMapDataList[i]);
                }
            }

            m_DispBaseMapDataList.InsertRange(0, newItemList);
        }

        m_NoneItemText.gameObject.SetActive(false);

        // An empty category shows the empty text, sets both preview ids to -1 and disables
        // equipping. The preview map display itself is not changed.
        if (m_DispBaseMapDataList.Count == 0)
        {
            m_NoneItemText.gameObject.SetActive(true);
            m_PreviewItemDate.m_DefId = -1;
            m_PreviewItemDate.m_ShopId = -1;
            m_EquipButton.interactable = false;
        }
        else
        {
            m_EquipButton.interactable = true;

            int offsetIndex = 0;
            if (m_InitPreviewSetFlag == true)
            {
                m_PreviewItemDate.m_DefId = m_DispBaseMapDataList[offsetIndex].m_DefId;
                m_PreviewItemDate.m_ShopId = m_DispBaseMapDataList[offsetIndex].m_ShopId;
            }

            // The preview display is refreshed from the preview id in either case. With the flag
            // false, it keeps showing the earlier preview even when that map is not in this
            // category.
            m_PreviewMap.Set(ResMan.DB.GetBaseMapDef(m_PreviewItemDate.m_DefId));
        }
    }

    /// <summary>
    /// Throws for an index outside the list; the scroll item view only asks for indexes below
    /// GetNowScrollDataCount.
    /// </summary>
    public override CNCC_ItemData_Base GetScrollItemData(int index)
    {
        return m_DispBaseMapDataList[index];
    }

    public override int GetNowScrollDataCount()
    {
        return m_DispBaseMapDataList.Count;
    }

    /// <summary>
    /// Linear search of the listed maps; returns null when the id is not listed.
    /// </summary>
    public CNCC_ItemData_Base GetBaseMapItemData(int i_BaseMapDefId)
    {
        foreach (CNCC_ItemData_Base item in m_DispBaseMapDataList)
        {
            if (item.m_DefId == i_BaseMapDefId)
            {
                return item;
            }
        }

        return null;
    }


    public void SetClosedFunc(System.Action i_ClosedAction)
    {
        m_ClosedAction = i_ClosedAction;
    }

    /// <summary>
    /// If the previewed map is owned, it is equipped directly. If not, the limit message is shown
    /// when the owned count has reached the cap; otherwise the buy window opens with
    /// equip-after-buy requested.
    /// </summary>
    void OnClick_Equip()
    {
        IBaseMapDef baseMap = ResMan.DB.GetBaseMapDef(m_PreviewItemDate.m_DefId);

        if (m_PreviewItemDate.IsHave())
        {
            SetEquip(baseMap);
        }
        else
        {
            if (IsHaveLimitOver())
            {
                CreateHaveLimitOverMessageWindow();
            }
            else
            {
                CreateBuyConfWindow(baseMap, ResMan.DB.GetShopItemDef(m_PreviewItemDate.m_ShopId), true);
            }
        }
    }


    /// <summary>
    /// True once the owned count reaches MaxBasemapCount. For example, 10 owned with a cap of 10
    /// blocks any further purchase.
    /// </summary>
    bool IsHaveLimitOver()
    {
        int haveCount = SaveMan.UserData.GetTotalBaseMapCount();

        return haveCount >= SaveMan.UserData.MaxBasemapCount;
    }

    /// <summary>
    /// Reuses the buy window's shared message window for a single OK message. Pressing OK closes
    /// the window, and it is hidden in the close callback.
    /// </summary>
    void CreateHaveLimitOverMessageWindow()
    {
        m_CUIBuyWindowController.gameObject.SetActive(true);
        CUICmnMessageWin cmnMessageWindow = m_CUIBuyWindowController.GetCmnMessageWin();


        cmnMessageWindow.SetMessageText(0, CUI_NCC_WeaponMenu.MESSAGE_HAVE_LIMIT_OVER);

        cmnMessageWindow.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        cmnMessageWindow.OnButtonClickCallback = (buttonId) =>
        {
            cmnMessageWindow.Close(() =>
            {
                cmnMessageWindow.IsVisible = false;
            });
        };
        cmnMessageWindow.IsVisible = true;
        cmnMessageWindow.Open(null);
    }

    /// <summary>
    /// Same limit check as equipping, but the purchase does not equip afterwards.
    /// </summary>
    public void OnClick_BuyConf(CUI_NCC_MyMapItem i_Item)
    {
        if (IsHaveLimitOver())
        {
            CreateHaveLimitOverMessageWindow();
        }
        else
        {
            CreateBuyConfWindow(ResMan.DB.GetBaseMapDef(i_Item.m_ItemData.m_DefId), ResMan.DB.GetShopItemDef(i_Item.m_ItemData.m_ShopId), false);
        }
    }

    /// <summary>
    /// Opens the buy dialog for the map and its shop item. In the finish callback, any value other
    /// than -1 counts as a purchase and completes it; the buy window is hidden in both cases.
    /// </summary>
    void CreateBuyConfWindow(IBaseMapDef i_BaseMapDef, IShopItemDef i_ShopItemDef, bool i_ToEquipFlag)
    {
        m_CUIBuyWindowController.gameObject.SetActive(true);
        m_CUIBuyWindowController.StartBuyConf(
            EShopItemType.BaseMap,
            i_BaseMapDef.Id, i_BaseMapDef.Name,
            i_ShopItemDef.Id, i_ShopItemDef.CellingPriceRMoney, i_ShopItemDef.CellingPriceGMoney,
            new CUIBuyWindowController.FinishFunc(
                (i_BelongingId) =>
                {
                    if (i_BelongingId != -1)
                    {
                        FinishBuy(i_BaseMapDef.Id, i_ToEquipFlag);
                    }
                    m_CUIBuyWindowController.gameObject.SetActive(false);
                }
            ),
            i_ToEquipFlag == false ? "購入" : "購入");
    }

    /// <summary>
    /// Optionally equips, then marks the listed entry as owned and new, and the preview too when it
    /// is the same map. It then refreshes the currency panel and the list rows. The equip response
    /// arrives later, after these local updates.
    /// </summary>
    void FinishBuy(int i_BaseMapId, bool i_ToEquipFlag)
    {
        if (i_ToEquipFlag)
        {
            SetEquip(ResMan.DB.GetBaseMapDef(i_BaseMapId));
        }

        GetBaseMapItemData(i_BaseMapId).ToHave();
        // 購入チェック
        GetBaseMapItemData(i_BaseMapId).m_NewFlag = true;

        if (m_PreviewItemDate.m_DefId == i_BaseMapId)
        {
            m_PreviewItemDate.ToHave();
            m_PreviewItemDate.m_NewFlag = true;
        }

        m_FundgePanel.RefreshPanel();
        m_ScrollEx.UpdateAllItem();
    }

    /// <summary>
    /// Sends the customize-map request. The response handler stops when IsCommonErrorCheck returns
    /// true. Otherwise it applies the equip only for an ERROR_NO_ERROR status; a null or failed
    /// response gets the generic error window and an error log.
    /// </summary>
    void SetEquip(IBaseMapDef i_BaseMapDef)
    {

        CWebSocketManager.Instance.Send(
            new pb::PBCustomizeMap(i_BaseMapDef.Id),
                this,
                delegate (EWebSockResult i_Result, object i_pbRespObj)
               {
                   // Activated first so the message window it hosts can be shown on either error
                   // path.
                   m_CUIBuyWindowController.gameObject.SetActive(true);
                   if (CUIBuyWindowController.IsCommonErrorCheck(i_Result, m_CUIBuyWindowController.GetCmnMessageWin()))
                   {
                       return;
                   }


                   bool finishFlag = false;
                   string statusStr = string.Empty;
                   var rsp = i_pbRespObj as pb::PBCustomizeMapResp;

                    if (rsp == null)
                    {
                        statusStr = "resonce is Null";
                    }
                    else
                    {
                        statusStr = rsp.status.ToString();

                        if (rsp.status == global::Pb.ERROR.ERROR_NO_ERROR)
                        {
                            finishFlag = true;
                        }
                    }

                    if (finishFlag == true)
                    {
                        ApplySetEquip(i_BaseMapDef);
                    }
                    else
                    {
                        CUIBuyWindowController.CreateErrorWindow(m_CUIBuyWindowController.GetCmnMessageWin(), CUIBuyWindowController.ERROR_MSG_ERROR);
                        Debug.LogError("Error : " + statusStr);
                    }
                }
            );
    }
    
    /// <summary>
    /// Stores the new PlayMapId and saves asynchronously. The OK sound, preview and equipped labels
    /// update in the save callback, whatever result that callback reports.
    /// </summary>
    void ApplySetEquip(IBaseMapDef i_BaseMapDef)
    {
        SaveMan.UserData.PlayMapId = i_BaseMapDef.Id;
        SaveMan.SaveUserDataAsync
            (
                delegate(CUserData.EDBResult result)
                {
                    CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Ok);
                    m_PreviewMap.Set(i_BaseMapDef);

                    if (i_BaseMapDef != null)
                    {
                        m_EquipedMapNameText.text = i_BaseMapDef.Name;

                        if (m_EquipedMapCategoryText != null)
                        {
                            m_EquipedMapCategoryText.text = GetCategoryName((int)i_BaseMapDef.MapEffectType);
                        }
                    }
                    else
                    {
                        Debug.Log("Mapのデータがありません。ID==" + m_PreviewItemDate.m_DefId);
                        m_EquipedMapNameText.text = "----";
                        if (m_EquipedMapCategoryText != null)
                        {
                            m_EquipedMapCategoryText.text = "----";
                        }
                    }
                }
            );
    }

    /// <summary>
    /// Index of the current category among the tabs, or 0 when it is not among them.
    /// </summary>
    int GetDispCurrentCategoryTabIndex()
    {
        for (int i = 0; i < m_CategoryEffectIdList.Count; ++i)
        {
            if (m_CurrentDispCategoryId == m_CategoryEffectIdList[i])
            {
                return i;
            }
        }

        return 0;
    }



    /// <summary>
    /// Wires the close and equip buttons and attaches the map item view to the list scroll. It then
    /// marks setup done, builds the labels, tabs and list, and syncs the preview to the equipped
    /// map without a second rebuild before enabling the list scroll.
    /// </summary>
    void Start()
    {
        m_CloseButton.onClick.AddListener(() =>
        {
            // Closing only hides the window, so the static instance stays for GetInstance to
            // reuse.
            gameObject.SetActive(false);

            if (m_ClosedAction != null)
            {
                m_ClosedAction();
            }
        });


        m_EquipButton.onClick.AddListener(() =>
        {
            OnClick_Equip();
        });


        CUI_NCC_SelectMyMapScrollExItemView itemView = m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectMyMapScrollExItemView>();
        itemView.SetSelectMyMapMenu(this);
        

        m_FinishInit = true;

        Init_SlotTab();
        // The category tabs are built before Init here, so Init can read the category list.
        Init_CategoryTabButton(true);
        Init();
        SetCurrentEquipSlot(false);
        m_ScrollEx.enabled = true;


    }

    /// <summary>
    /// Clears the new flag on the listed entry with the same map id, so rows drawn later no longer
    /// show it.
    /// </summary>
    protected override void ApplyLocalListDispOffNewFlag(CUI_NCC_MyMapItem i_Item)
    {
        foreach(CNCC_ItemData_Base temp in m_DispBaseMapDataList)
        {
            if(temp.m_DefId == i_Item.m_ItemData.m_DefId)
            {
                temp.m_NewFlag = false;
                break;
            }
        }
    }

    /// <summary>
    /// Previews the clicked map. For an owned map still flagged new in save data, it clears and
    /// saves that flag. All rows are then redrawn so the preview's row changes.
    /// </summary>
    public void OnClick_Item(CUI_NCC_MyMapItem i_Item)
    {
        m_PreviewItemDate.m_DefId = i_Item.m_ItemData.m_DefId;
        m_PreviewItemDate.m_ShopId = i_Item.m_ItemData.m_ShopId;


        m_PreviewMap.Set(ResMan.DB.GetBaseMapDef(m_PreviewItemDate.m_DefId));

        if (i_Item.m_ItemData.IsHave())
        {
            IUserBaseMapData userBaseMapData = SaveMan.UserData.GetBaseMapData(i_Item.m_ItemData.m_DefId);
            if (userBaseMapData != null && SaveMan.UserData.IsBaseMapNew(userBaseMapData.BaseMapId))
            {
                DispOffNewMarkToSave(userBaseMapData, i_Item);
            }
        }

        m_ScrollEx.UpdateAllItem();
    }


    // カスタマイズMAPの所持できる上限値の取得
    int GetHaveMaxNum()
    {
        return SaveMan.UserData.MaxBasemapCount;
    }

    /// <summary>
    /// Plays the tab sound and makes the tapped tab's id the current category. It centres and
    /// redraws the tabs so their active state updates, then rebuilds the list.
    /// </summary>
    public void OnClick_CategoryTab(CInfiniteScrollExSimpleItem i_Item)
    {
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);

        SetCurrent(i_Item.m_DefId);
        // 選択に合わせる
        m_CategoryTabScrollEx.SetCenter(i_Item.gameObject.transform.localPosition);
        m_CategoryTabScrollEx.UpdateAllItem();

        ChangeCategoryTab();
    }

    /// <summary>
    /// Number of tabs the scroll moves per arrow press, in either direction.
    /// </summary>
    const int MOVE_CATEGORY_COUNT = 3;

    public void OnClick_MoveNextCategory()
    {
        m_CategoryTabScrollEx.MoveItemValue(MOVE_CATEGORY_COUNT);
    }

    public void OnClick_MovePrevCategory()
    {
        m_CategoryTabScrollEx.MoveItemValue(-MOVE_CATEGORY_COUNT);
    }

    /// <summary>
    /// Any result other than Cancel marks the listed entry for the previewed map as owned and
    /// redraws the rows.
    /// </summary>
    public void CloseDetailWindow(int i_Result)
    {

        if (i_Result != (int)CUI_MapDetailConf.EReallyResult.Cancel)
        {
            GetBaseMapItemData(m_PreviewMap.GetDef().Id).ToHave();
            m_ScrollEx.UpdateAllItem();
        }
    }

    /// <summary>
    /// Only logs the map id; no detail window is opened here.
    /// </summary>
    public void OnClick_MapDetailOpen(CUI_NCC_MyMapItem i_Item)
    {
        Debug.Log("Open Detail BaseMapId == " + i_Item.m_ItemData.m_DefId);
    }
}
