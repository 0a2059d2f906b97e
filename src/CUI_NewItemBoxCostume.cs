/*
 * Builds the costume list for one saved character at a time. Start fills the character tab bar and
 * the sort dropdown. Init then walks the saved clothes and keeps those the current character can
 * equip and the sort filter allows. It adds one row per owned copy and moves new entries with
 * m_ShopId -1 to the front. The scroll view reads that list two rows at a time through
 * GetScrollItemData and GetNowScrollDataCount. Tab clicks, sort changes and a finished sale all
 * rebuild the list through Init. The static helpers find which character wears a costume and reset
 * a character's slots to its preset, then save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CUI_NewItemBoxCostume : CUI_NCC_CostumeMenu, IUIScrollExCategoryManager
{
    [SerializeField] private CScrollEx m_ScrollEx = null;
    [SerializeField] private GameObject m_NoneItemText = null;
    [SerializeField] private Text m_HaveNumText = null;
    [SerializeField] private CInfiniteScrollEx m_CategoryTabScrollEx = null;  	// カテゴリ名の無限スクロールビュー
    private const int MOVE_CATEGORY_COUNT = 3;                                	// カテゴリ移動時の一気に移動する値

    [SerializeField] private Dropdown m_SortDrowDown;
    /// <summary>
    /// Index into both m_SortDefList and m_SortTypeStrList. OnValueChange_Sort copies it from the
    /// dropdown, and IsMatchMessageType filters by it.
    /// </summary>
    private int m_CurrentSortIndex = 0;

    [SerializeField] private CUIBuyWindowController m_CUIBuyWindowController = null;

    /// <summary>
    /// Character ids gathered from save data in Init_CategoryTabButton. A tab's index maps into
    /// this list, and Start takes entry 0, so at least one saved character is required.
    /// </summary>
    private List<int> m_HaveUserCharacterIdList = new List<int>();
    /// <summary>
    /// Character whose costumes are listed. It supplies the name in the header and marks which tab
    /// is active.
    /// </summary>
    private int m_CurrentDispCharacterId = 0;

    [SerializeField] private CUI_CostumeDataWindow m_CostumeDataWindow = null;
    [SerializeField] private CUIFundagePanel m_CUIFundagePanel = null;
    /// <summary>
    /// One list row per owned copy of a costume. The wrapped item data is built with -1 as its
    /// second argument, and SortClothesPosition only moves rows whose m_ShopId is -1 and whose new
    /// flag is set.
    /// </summary>
    public class CHaveClothesData
    {
        /// <summary>
        /// Zero means no wearer. Init only looks up a wearer for the first copy of each costume, so
        /// every other copy carries 0.
        /// </summary>
        private int m_EquipedCharacterid = 0;
        private CNCC_ItemData_Base m_Data;
        private IClothesDef m_ClothesDef;
        public CHaveClothesData(int i_EquipedCharacterid,IClothesDef i_ClothesDef, bool i_NewFlag)
        {
            m_EquipedCharacterid = i_EquipedCharacterid;
            m_Data = new CNCC_ItemData_Base(i_ClothesDef.Id,-1, i_NewFlag);
            m_ClothesDef = i_ClothesDef;
        }
        public int EquipedCharacterid
        {
            get
            {
                return m_EquipedCharacterid;
            }
        }
        public CNCC_ItemData_Base Data
        {
            get
            {
                return m_Data;
            }
        }

        public IClothesDef ClothesDef
        {
            get
            {
                return m_ClothesDef;
            }
        }
    }

    /// <summary>
    /// Parallel to m_SortTypeStrList, so both arrays must keep the same length and order. Start
    /// builds the dropdown labels from the string array, and Init indexes this array by the
    /// dropdown value. None disables filtering, and AccessoryAll also matches face and head
    /// accessories.
    /// </summary>
    public readonly EClothesPosition[] m_SortDefList = new EClothesPosition[] { EClothesPosition.None, EClothesPosition.Tops, EClothesPosition.Bottoms, EClothesPosition.AccessoryAll, EClothesPosition.TopsAndBottoms};
    private string[] m_SortTypeStrList = new string[]{"すべて", "トップス", "ボトム", "アクセサリ", "セット"};
    private List<CHaveClothesData> m_HaveClothesList = new List<CHaveClothesData>();
    /// <summary>
    /// Passed as an int to CheckEquipment in Init, so only costumes this character can wear are
    /// listed.
    /// </summary>
    private ECharacter m_CurrentCharacterType = ECharacter.PC_Tohka;
    //==============================================
    //Help関数
    private CSaveDataManager SaveMan { get { return CMonoSingleton<CSaveDataManager>.Instance; } }
    private CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }
    //-----------------------------

    public static bool GetEquipedClothesCharaId(int i_ClothesDefId, out int o_CharacterId)
    {
        int equipedCharacterId = 0;

        var clothesDef = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(i_ClothesDefId);

        CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachCharacterData((IUserCharacterData userCharacterData) =>
        {
            bool sameFlag = false;
            switch (clothesDef.ClothesPosition)
            {
                case EClothesPosition.Tops:
                case EClothesPosition.TopsAndBottoms:
                    if (userCharacterData.ClothesIdTops == clothesDef.Id)
                    {
                        sameFlag = true;
                    }
                    break;
                case EClothesPosition.Bottoms:
                    if (userCharacterData.ClothesIdBottoms == clothesDef.Id)
                    {
                        sameFlag = true;
                    }
                    break;
                case EClothesPosition.AccessoryFace:
                    if (userCharacterData.ClothesIdFace == clothesDef.Id)
                    {
                        sameFlag = true;
                    }
                    break;
                case EClothesPosition.AccessoryHead:
                    if (userCharacterData.ClothesIdHead == clothesDef.Id)
                    {
                        sameFlag = true;
                    }
                    break;
            }

            if (sameFlag)
            {
                equipedCharacterId = userCharacterData.CharacterId; return false;
            }

            return true;
        });

        o_CharacterId = equipedCharacterId;

        // Zero is the "nobody" value here, so this relies on 0 never being a real character id.
        return (equipedCharacterId != 0) ? true : false;
    }

    /// <summary>
    /// Writes preset ids into the given character data for one position. TopsAndBottoms and All
    /// recurse into Tops, Bottoms and AccessoryAll. Bottoms becomes 0 when the preset has none. For
    /// accessories, a face preset takes priority and leaves the head slot untouched. A head preset
    /// is used only when there is no face preset, and with neither, both slots are cleared.
    /// </summary>
    private static void SetCharacterDataDefaultPart(CClothesSet i_ClothesSetDefault, EClothesPosition i_Position, ref CUserCharacterData r_NewCharacterData)
    {
        switch (i_Position)
        {
            case EClothesPosition.Tops:
                r_NewCharacterData.clothesIdTops = i_ClothesSetDefault.DefTops.Id;
                break;

            case EClothesPosition.TopsAndBottoms:
            case EClothesPosition.All:
                SetCharacterDataDefaultPart(i_ClothesSetDefault, EClothesPosition.Tops, ref r_NewCharacterData);
                SetCharacterDataDefaultPart(i_ClothesSetDefault, EClothesPosition.Bottoms, ref r_NewCharacterData);
                SetCharacterDataDefaultPart(i_ClothesSetDefault, EClothesPosition.AccessoryAll, ref r_NewCharacterData);
                break;

            case EClothesPosition.Bottoms:
                if (!i_ClothesSetDefault.DefBottoms.IsNull())
                {
                    r_NewCharacterData.clothesIdBottoms = i_ClothesSetDefault.DefBottoms.Id;
                }
                else
                {
                    r_NewCharacterData.clothesIdBottoms = 0;
                }
                break;

            case EClothesPosition.AccessoryHead:
            case EClothesPosition.AccessoryFace:
            case EClothesPosition.AccessoryAll:
                if (!i_ClothesSetDefault.DefAccessoryFace.IsNull())
                {
                    r_NewCharacterData.clothesIdFace = i_ClothesSetDefault.DefAccessoryFace.Id;
                }
                else if (!i_ClothesSetDefault.DefAccessoryHead.IsNull())
                {
                    r_NewCharacterData.clothesIdHead = i_ClothesSetDefault.DefAccessoryHead.Id;
                }
                else
                {
                    r_NewCharacterData.clothesIdFace = 0;
                    r_NewCharacterData.clothesIdHead = 0;
                }
                break;

            default:
                // Any other position only logs and leaves the character data unchanged.
                Debug.Log(string.Format("Error - 指定された部位[{0}]その部位指定は対処していません", i_Position));
                break;
        }
    }

    /// <summary>
    /// Resets one or more slots of a character to the character's preset clothes and persists the
    /// result. The order is: build the preset set, take a CUserCharacterData built from the stored
    /// record, overwrite the chosen parts, store it, then save. None is rejected before any lookup.
    /// </summary>
    public static void SetClothesDefault(int i_CharacterId,EClothesPosition i_Position)
    {
        if (i_Position == EClothesPosition.None)
        {
            Debug.Log(string.Format("Error - 指定された部位[{0}]その部位指定は対処していません", i_Position));
            return;
        }

        // キャラの衣装Id取得
        ICharacterDef characterDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(i_CharacterId);
        List<int> clothesIdList = characterDef.CreatePresetClothesIdList();
        CClothesSet clothesSetDefault = CMonoSingleton<CResourceManager>.Instance.DB.CreateClothesSetByIdList(clothesIdList);

        // キャラのデフォルト設定
        CUserCharacterData newCharacterData = new CUserCharacterData(CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(i_CharacterId));
        // Passed by ref, so the edits land in newCharacterData, which SetCharacterData stores
        // next.
        SetCharacterDataDefaultPart(clothesSetDefault,i_Position,ref newCharacterData);

        // セーブ処理
        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetCharacterData(newCharacterData);
        CMonoSingleton<CSaveDataManager>.Instance.SaveUserData();

    }

    /// <summary>
    /// Header text showing the current character's name, the row count and the maximum. Init passes
    /// the filtered row count, including duplicate copies. For example, 12 rows with a maximum of
    /// 100 gives "name 衣装所持枠：12／100".
    /// </summary>
    private void SetHaveNum(int i_HaveNum,int i_MaxNum)
    {
        if (m_HaveNumText != null)
        {
            m_HaveNumText.text = string.Format("{0} 衣装所持枠：{1}／{2}",ResMan.DB.GetCharacterDef(m_CurrentDispCharacterId).Name, i_HaveNum, i_MaxNum);
        }
    }

    /// <summary>
    /// Tab scroll callback. It maps the tab index to a character id, flags the tab active when that
    /// id is the current character, and returns the character's name.
    /// </summary>
    public string GetCategoryName(int i_ItemIndex, out int i_CategoryId, out bool i_Active)
    {
        i_CategoryId = m_HaveUserCharacterIdList[i_ItemIndex];
        i_Active = (i_CategoryId == m_CurrentDispCharacterId) ? true : false;
        return ResMan.DB.GetCharacterDef(i_CategoryId).Name;
    }

    // カテゴリボタンの初期化
    private void Init_CategoryTabButton()
    {
        SaveMan.UserData.ForEachCharacterData((IUserCharacterData userCharacterData) =>
        {
            m_HaveUserCharacterIdList.Add(userCharacterData.CharacterId);
            return true;
        });

        // スクロールのコントローラーを追加
        var item = m_CategoryTabScrollEx.gameObject.AddComponent<CUI_ScrollExCategoryItemController>();
        item.Set(this);

        // スクロールを有効にする
        m_CategoryTabScrollEx.enabled = true;

        // Set after the id list is filled, so tab indices stay within m_HaveUserCharacterIdList.
        m_CategoryTabScrollEx.InstantateItemCount = m_HaveUserCharacterIdList.Count;
    }
    /// <summary>
    /// タブをタッチしたときの処理
    /// </summary>
    /// <param name="i_Item"></param>
    public void OnClick_CategoryTab(CInfiniteScrollExSimpleItem i_Item)
    {
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        SetCurrent(i_Item.m_DefId, ResMan.DB.GetCharacterDef(i_Item.m_DefId).CharaType);

        m_CategoryTabScrollEx.SetCenter(i_Item.gameObject.transform.localPosition);
        m_CategoryTabScrollEx.UpdateAllItem();

        ChangeCategoryTab();
    }

    public void OnClick_MoveNextCategory()
    {
        // Scrolls the tab bar three items at once; the previous-category button uses -3.
        m_CategoryTabScrollEx.MoveItemValue(MOVE_CATEGORY_COUNT, null);
    }
    public void OnClick_MovePrevCategory()
    {
        m_CategoryTabScrollEx.MoveItemValue(-MOVE_CATEGORY_COUNT, null);
    }

    private EClothesPosition GetCurrentSortType()
    {
        return m_SortDefList[m_CurrentSortIndex];
    }
    private string GetSortTypeName()
    {
        return m_SortTypeStrList[m_CurrentSortIndex];
    }

    //子クラスより呼ばれる処理
    //左右別々のIndex（　スクロールViewのindexではない　）での、衣装情報が欲しい場合このメソッドを使用する
    public void GetScrollItemData(int index, out CHaveClothesData o_Data1, out CHaveClothesData o_Data2)
    {
        int dataIndex = index * 2;

        o_Data1 = m_HaveClothesList[dataIndex];
        o_Data2 = null;
        if ((dataIndex + 1) < m_HaveClothesList.Count)
        {
            o_Data2 = m_HaveClothesList[dataIndex + 1];
        }
    }
    public override int GetNowScrollDataCount()
    {
        // Rows needed for two entries each: 5 entries gives ceil(2.5) = 3, and 0 entries gives 0.
        return (int)System.Math.Ceiling(m_HaveClothesList.Count / 2f);
    }

    private void SetCurrent(int i_CharacterId , ECharacter i_CharacterType)
    {
        m_CurrentDispCharacterId = i_CharacterId;
        m_CurrentCharacterType = i_CharacterType;
    }

    /// <summary>
    /// Rebuilds the list, switches the scroll to the costume item view, and recenters the tab bar
    /// on the current character.
    /// </summary>
    private void ChangeCategoryTab()
    {
        Init();
        m_ScrollEx.ChangeController<CUI_HaveCostumeScrollExItemView>();
        SetCharacterCategoryTab();
    }

    private void SetCharacterCategoryTab()
    {
        m_CategoryTabScrollEx.SetCenterDefId(m_CurrentDispCharacterId);
    }

    /// <summary>
    /// Rebuilds m_HaveClothesList from scratch for the current character and filter. Clothes the
    /// character cannot equip, or that the filter rejects, are skipped. Each remaining costume adds
    /// userClothesData.Count rows that share the saved new flag. Afterwards the header and
    /// empty-list label are updated and new rows are moved to the front.
    /// </summary>
    public void Init()
    {
        m_HaveClothesList.Clear();


        SaveMan.UserData.ForEachClothesData((IUserClothesData userClothesData) =>
        {
            var clothesDef = ResMan.DB.GetClothesDef(userClothesData.ClothesId);
            if (!CMonoSingleton<CResourceManager>.Instance.DB.CheckEquipment((int)m_CurrentCharacterType, clothesDef))
            {
                return true;
            }

            if (!IsMatchMessageType(clothesDef.ClothesPosition))
            {
                return true;
            }

            for (int i = 0; i < userClothesData.Count; ++i)
            {
                int equipedCharacterId = 0;

                // Only the first copy gets the wearer lookup. For example, three copies of a top
                // worn by character 2 produce rows with wearer ids 2, 0 and 0.
                if (i == 0)
                {
                    GetEquipedClothesCharaId(clothesDef.Id, out equipedCharacterId);
                }

                m_HaveClothesList.Add(new CHaveClothesData(equipedCharacterId,clothesDef, SaveMan.UserData.IsClothesNew(userClothesData.ClothesId)));
            }
            
            return true;
        });

        SetHaveNum(m_HaveClothesList.Count, SaveMan.UserData.MaxClothCount);

        if (m_NoneItemText != null)
        {
            // Hidden first, then shown only when no row survived the filters.
            m_NoneItemText.gameObject.SetActive(false);
        }

        if (m_HaveClothesList.Count == 0 && m_NoneItemText != null)
        {
            m_NoneItemText.gameObject.SetActive(true);
        }

        SortClothesPosition(m_SortDefList[m_SortDrowDown.value]);
    }

    /// <summary>
    /// Stable partition that moves rows with m_ShopId -1 and the new flag set to the front, keeping
    /// relative order within both groups. For example, [A, Bnew, C, Dnew] becomes [Bnew, Dnew, A,
    /// C]. When no row qualifies, the order is unchanged.
    /// </summary>
    private void SortClothesPosition(EClothesPosition i_TopType)
    {
        List<CHaveClothesData> sortedList = new List<CHaveClothesData>(m_HaveClothesList);

        List<CHaveClothesData> newFlagIsTrue = new List<CHaveClothesData>(sortedList);

        // Iterates backwards so removals do not shift indices that are still to be visited.
        for (int i = newFlagIsTrue.Count - 1; i >= 0; i--)
        {
            var newItem = newFlagIsTrue[i];
            if (newItem.Data.m_ShopId != -1 || !newItem.Data.m_NewFlag)
            {
                newFlagIsTrue.Remove(newFlagIsTrue[i]);
            }
        }

        if (newFlagIsTrue.Count > 0)
        {
            for (int j = sortedList.Count - 1; j >= 0; j--)
            {
                var item = sortedList[j];
                if (item.Data.m_ShopId == -1 && item.Data.m_NewFlag)
                {
                    sortedList.Remove(sortedList[j]);
                }
            }
            sortedList.InsertRange(0, newFlagIsTrue);
        }

        // Replaces the field with a new list. The scroll reaches rows only through
        // GetScrollItemData, so it reads the reordered list.
        m_HaveClothesList = new List<CHaveClothesData>(sortedList);

        foreach (var clothes in m_HaveClothesList)
        {
            Debug.Log("set name === " + clothes.ClothesDef.Name);
        }
    }

    /// <summary>
    /// Accepts every position for None, an exact position match, and face or head accessories under
    /// AccessoryAll. The Tops filter does not accept TopsAndBottoms; only the set filter does.
    /// </summary>
    private bool IsMatchMessageType(EClothesPosition i_ClothesType)
    {
        if (GetCurrentSortType() == EClothesPosition.None)
        {
            return true;
        }
        if (GetCurrentSortType() == i_ClothesType)
        {
            return true;
        }
        if (GetCurrentSortType() == EClothesPosition.AccessoryAll && (i_ClothesType == EClothesPosition.AccessoryFace || i_ClothesType == EClothesPosition.AccessoryHead))
        {
            return true;
        }

        return false;
    }

    private void OnValueChange_Sort(bool i_UpdateAllItemFlag)
    {
        // Must be stored before Init, because IsMatchMessageType reads m_CurrentSortIndex while
        // the list is built.
        m_CurrentSortIndex = m_SortDrowDown.value;
        Init();

        if (i_UpdateAllItemFlag)
        {
            m_ScrollEx.UpdateAllItem();
        }
    }

    /// <summary>
    /// The tab list is filled first so the first saved character can become current. The dropdown
    /// options are then rebuilt from m_SortTypeStrList and set to index 0 before the listener is
    /// attached, so this setup never runs OnValueChange_Sort. After the list is built, the item
    /// view is attached and the scroll enabled.
    /// </summary>
    private void Start()
    {
        Init_CategoryTabButton();
        SetCurrent(m_HaveUserCharacterIdList[0], ResMan.DB.GetCharacterDef(m_HaveUserCharacterIdList[0]).CharaType);
        SetCharacterCategoryTab();

        m_SortDrowDown.options.Clear();
        m_SortDrowDown.captionText.text = string.Empty;

        for (int i = 0; i < m_SortTypeStrList.Length; ++i)
        {
            m_SortDrowDown.options.Add(new Dropdown.OptionData(m_SortTypeStrList[i]));
        }
        m_SortDrowDown.captionText.text = m_SortDrowDown.options[0].text;
        m_SortDrowDown.value = 0;

        m_SortDrowDown.onValueChanged.AddListener((i_Index) => { OnValueChange_Sort(true); });
        
        Init();

        var item = m_ScrollEx.gameObject.AddComponent<CUI_HaveCostumeScrollExItemView>();        
        item.SetSelectCostumeMenu(this);

        m_ScrollEx.enabled = true;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Clears the new flag only on the first row with that costume id. Any other copies of the same
    /// costume keep their flag in the local list.
    /// </summary>
    protected override void ApplyLocalListDispOffNewFlag(CUI_NCC_CostumeItem i_Item)
    {
        // ローカルリストへの反映
        foreach(var haveClothes in m_HaveClothesList)
        {
            if (haveClothes.ClothesDef.Id == i_Item.m_ItemData.m_DefId)
            {
                haveClothes.Data.m_NewFlag = false;
                break;
            }
        }
    }

    /// <summary>
    /// Writes the cleared new mark to save data, then opens the detail window with FinishSell as
    /// the sell callback. The wearer id is passed only when at most one copy is owned; otherwise 0
    /// is passed.
    /// </summary>
    public void OnClick_OpenDetailWindow(CUI_NCC_CostumeItem i_Item)
    {
        // セーブに反映
        IUserClothesData e = SaveMan.UserData.GetClothesData(i_Item.m_ItemData.m_DefId);
        DispOffNewMarkToSave(e, i_Item);

        m_CostumeDataWindow.Set(ResMan.DB.GetClothesDef(i_Item.m_ItemData.m_DefId), e.Count <= 1 ? i_Item.EquipCharacterId : 0, m_CUIBuyWindowController, FinishSell);
        m_CostumeDataWindow.Open();
    }

    /// <summary>
    /// After a successful sale, the fund panel resyncs when it is present and the list is rebuilt
    /// from save data. A failed sale leaves the view as it is.
    /// </summary>
    public void FinishSell(bool i_SellResult)
    {
        if (i_SellResult)
        {
            if (m_CUIFundagePanel != null)
            {
                m_CUIFundagePanel.ServerSync(false);
            }

            ChangeCategoryTab();
        }
    }

    /// <summary>
    /// Like OnClick_OpenDetailWindow, but it does nothing when the save has no entry for the
    /// costume. It only writes the new mark when the save still flags the costume as new, and it
    /// passes no sell callback.
    /// </summary>
    public void OnClick_Item(CUI_NCC_CostumeItem i_Item)
    {
        IUserClothesData e = SaveMan.UserData.GetClothesData(i_Item.m_ItemData.m_DefId);
        if (e != null)
        {
            if (SaveMan.UserData.IsClothesNew(e.ClothesId))
            { 
                DispOffNewMarkToSave(e, i_Item);
            }

            m_CostumeDataWindow.Set(ResMan.DB.GetClothesDef(i_Item.m_ItemData.m_DefId), e.Count <= 1 ? i_Item.EquipCharacterId : 0, m_CUIBuyWindowController, null);
            m_CostumeDataWindow.Open();
        }
    }
}
