/*
 * Shows held materials or chips in a two-per-row scroll, switched by a two-tab category bar. Start
 * registers the MATERIAL and CHIP tabs, selects the first, fills m_HaveItemList with Init and
 * attaches the row view; tab clicks rebuild the list. Each held stack is split into plates of at
 * most 999, so one item can take several rows. CHaveBasicItemData is the row record, and only its
 * new flag can change after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

//素材　or　チップ情報
public class CHaveBasicItemData
{
    private int m_DefId;
    private string m_ItemName;
    private string m_IconPath;
    private int m_HaveNum;
    private bool m_NewFlag;
    /// <summary>
    /// The defaults give an empty icon path, a count of zero and no new flag. The material and chip
    /// lists pass each plate's count as i_HaveNum, not the full stock.
    /// </summary>
    public CHaveBasicItemData(int i_Id, string i_Name, string i_iconPath = "", int i_HaveNum = 0,  bool i_NewFlag = false)
    {
        m_DefId = i_Id;
        m_ItemName = i_Name;
        m_IconPath = i_iconPath;
        m_HaveNum = i_HaveNum;
        m_NewFlag = i_NewFlag;
    }
    public int  Id
    {
        get
        {
            return m_DefId;
        }
    }
    public string Name
    {
        get
        {
            return m_ItemName;
        }
    }
    public string IconPath
    {
        get
        {
            return m_IconPath;
        }
    }
    public int HaveNum
    {
        get
        {
            return m_HaveNum;
        }
    }
    public bool NewFlag
    {
        get
        {
            return m_NewFlag;
        }
        set
        {
            m_NewFlag = value;
        }
    }
}

public class CUI_NewItemBoxMaterial : CMonoBehaviour, IUIScrollExCategoryManager , IUI_ScrollExTwoItemManager
{
    /// <summary>
    /// Values double as category ids and as indices into CATEGORY_NAME_LIST, so their order must
    /// match that array.
    /// </summary>
    public enum DISP_CATEGORY_TYPE
    {
        MATERIAL,
        CHIP,
    }

    [SerializeField] private CScrollEx m_ScrollEx             = null;
    [SerializeField] private GameObject m_NoneItemText = null;
    [SerializeField] private CInfiniteScrollEx m_CategoryTabScrollEx = null;  	// カテゴリ名の無限スクロールビュー
    private const int MOVE_CATEGORY_COUNT = 3;                                	// カテゴリ移動時の一気に移動する値

    /// <summary>
    /// Current category id, read as DISP_CATEGORY_TYPE through CurrentCategoryType.
    /// </summary>
    private int m_CurrentDispCategoryId = 0;

    private const int ONE_PLATE_DISP_NUM_MAX = 999;  //1枠の最大ストック数

    [SerializeField] private CUI_EtcDataWindow m_DataWindow = null;

    private List<int> m_CategoryTypeIdList = new List<int>();

    /// <summary>
    /// Indexed by category id: MATERIAL (0) gets the first label and CHIP (1) the second.
    /// </summary>
    private readonly string[] CATEGORY_NAME_LIST = new string[] { "武器強化素材" , "義体強化素材" };

    private List<CHaveBasicItemData> m_HaveItemList = new List<CHaveBasicItemData>();

    //==============================================
    //Help関数
    private CSaveDataManager SaveMan { get { return CMonoSingleton<CSaveDataManager>.Instance; } }
    private CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }

    //-----------------------------

    private void AddCategory(int i_EffectId)
    {
        // Skips ids already present, so a category gets only one tab.
        if (!m_CategoryTypeIdList.Contains(i_EffectId))
        {
            m_CategoryTypeIdList.Add(i_EffectId);
        }
    }

    public string GetCategoryName(int i_ItemIndex, out int i_CategoryId, out bool i_Active)
    {
        // Tab index maps to a category id, which then picks the label; the tab is active when that
        // id is current.
        i_CategoryId = m_CategoryTypeIdList[i_ItemIndex];
        i_Active = (i_CategoryId == m_CurrentDispCategoryId) ? true : false;
        return CATEGORY_NAME_LIST[i_CategoryId];
    }

    // カテゴリボタンの初期化
    private void Init_CategoryTabButton()
    {
        // Cleared first so running this again does not duplicate tabs.
        m_CategoryTypeIdList.Clear();

        AddCategory((int)DISP_CATEGORY_TYPE.MATERIAL);
        AddCategory((int)DISP_CATEGORY_TYPE.CHIP);


        // スクロールのコントローラーを追加
        var item = m_CategoryTabScrollEx.gameObject.AddComponent<CUI_ScrollExCategoryItemController>();
        item.Set(this);

        // スクロールを有効にする
        m_CategoryTabScrollEx.enabled = true;

        m_CategoryTabScrollEx.InstantateItemCount = m_CategoryTypeIdList.Count;
    }
    /// <summary>
    /// タブをタッチしたときの処理
    /// </summary>
    /// <param name="i_Item"></param>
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
        m_CategoryTabScrollEx.MoveItemValue(MOVE_CATEGORY_COUNT, null);
    }
    public void OnClick_MovePrevCategory()
    {
        m_CategoryTabScrollEx.MoveItemValue(-MOVE_CATEGORY_COUNT, null);
    }


    //子クラスより呼ばれる処理
    //左右別々のIndex（　スクロールViewのindexではない　）での、アイテム情報が欲しい場合このメソッドを使用する
    public void GetScrollItemData(int index, out CHaveBasicItemData o_Data1, out CHaveBasicItemData o_Data2)
    {
        // Pairs rows as entries index*2 and index*2+1; the second is null when the list ends after
        // the first.
        int dataIndex = index * 2;

        o_Data1 = m_HaveItemList[dataIndex];
        o_Data2 = null;
        if ((dataIndex + 1) < m_HaveItemList.Count)
        {
            o_Data2 = m_HaveItemList[dataIndex + 1];
        }
    }
    public int GetNowScrollDataCount()
    {
        return (int)System.Math.Ceiling(m_HaveItemList.Count / 2f);
    }

    public DISP_CATEGORY_TYPE CurrentCategoryType
    {
        get{ return (DISP_CATEGORY_TYPE)m_CurrentDispCategoryId; }
    }


    private void SetCurrent(int i_EffectId)
    {
        m_CurrentDispCategoryId = i_EffectId;
    }

    private void ChangeCategoryTab()
    {
        Init();
        m_ScrollEx.ChangeController<CUI_HaveTwoItemScrollExItemView>();
        SetCategoryTab();
    }

    private void SetCategoryTab()
    {
        m_CategoryTabScrollEx.SetCenterDefId(m_CurrentDispCategoryId);
    }

    /// <summary>
    /// Appends one row per plate for each saved material, skipping null entries and counts below 1.
    /// The plate count is ceil(count/999), and each plate shows min(remaining, 999). For example,
    /// 2100 gives 3 plates showing 999, 999 and 102. Init clears the list before calling this.
    /// </summary>
    private void Init_Material()
    {
        SaveMan.UserData.ForEachMaterialData(( IUserMaterialData userMaterialData )=> 
        {
            if (userMaterialData == null) { return true; }

            if (userMaterialData.Count < 1) { return true; }

            var materialDef = ResMan.DB.GetMaterialDef(userMaterialData.MaterialId);
            int plateNum = (int)System.Math.Ceiling(userMaterialData.Count / (float)ONE_PLATE_DISP_NUM_MAX);
            int dispNum = userMaterialData.Count;

            //枠の数だけ生成（最大数を超えた分は次以降の枠を生成）
            for (int i = 0; i < plateNum; i++)
            {
                //最大数を超えたら最大数で表示
                int addDispNum = dispNum;
                if (addDispNum > ONE_PLATE_DISP_NUM_MAX)
                {
                    addDispNum = ONE_PLATE_DISP_NUM_MAX;
                }

                m_HaveItemList.Add(new CHaveBasicItemData(materialDef.Id, materialDef.Name, materialDef.IconResPath, addDispNum, false));

                //次に作る枠は次の数にする
                dispNum -= ONE_PLATE_DISP_NUM_MAX;
            }

            return true;
        });

    }
    /// <summary>
    /// Same plate split as Init_Material, applied to saved chips.
    /// </summary>
    private void Init_Chip()
    {
        SaveMan.UserData.ForEachChipData((IUserChipData userChipData) =>
        {
            if (userChipData == null) { return true; }

            if (userChipData.Count < 1) { return true; }

            var chipDef = ResMan.DB.GetChipDef(userChipData.ChipId);
            int plateNum = (int)System.Math.Ceiling(userChipData.Count / (float)ONE_PLATE_DISP_NUM_MAX);
            int dispNum = userChipData.Count;

            //枠の数だけ生成（最大数を超えた分は次以降の枠を生成）
            for (int i = 0; i < plateNum; i++)
            {
                //最大数を超えたら最大数で表示
                int addDispNum = dispNum;
                if (addDispNum > ONE_PLATE_DISP_NUM_MAX)
                {
                    addDispNum = ONE_PLATE_DISP_NUM_MAX;
                }

                m_HaveItemList.Add(new CHaveBasicItemData(chipDef.Id,chipDef.Name,chipDef.IconResPath , addDispNum, false));
                
                //次に作る枠は次の数にする
                dispNum -= ONE_PLATE_DISP_NUM_MAX;
            }

            return true;
        });

    }
    public void Init()
    {
        m_HaveItemList.Clear();

        // Only MATERIAL and CHIP fill the list; any other id leaves it empty and shows the empty
        // label.
        switch (CurrentCategoryType)
        {
            case DISP_CATEGORY_TYPE.MATERIAL: Init_Material();break;
            case DISP_CATEGORY_TYPE.CHIP: Init_Chip();break;
        }


        if ( m_NoneItemText != null)
        {
            m_NoneItemText.gameObject.SetActive(false);
        }

        if (m_HaveItemList.Count == 0 && m_NoneItemText != null)
        {
            m_NoneItemText.gameObject.SetActive(true);
        }
        
    }

	/// <summary>
	/// Tabs are registered before entry 0 is made current, and the list is built before the row
	/// view is attached and the scroll enabled.
	/// </summary>
	private void Start ()
    {
        Init_CategoryTabButton();
        SetCurrent( m_CategoryTypeIdList[0]);
        SetCategoryTab();

        Init();

        var item = m_ScrollEx.gameObject.AddComponent<CUI_HaveTwoItemScrollExItemView>();
        item.SetMenu(this);
        m_ScrollEx.enabled = true;
    }

    /// <summary>
    /// Looks up the definition and save entry by the row's Id for the current category. The window
    /// shows the full saved count, not the plate count, so every plate of a 2100 stack shows 2100.
    /// </summary>
    public void OnClick_OpenDetailWindow( CUI_HaveBasicItem i_Item)
    {

        switch (CurrentCategoryType)
        {
            case DISP_CATEGORY_TYPE.MATERIAL:
                {
                    var mData = ResMan.DB.GetMaterialDef(i_Item.Id);
                    var eData = SaveMan.UserData.GetMaterialData(i_Item.Id);

                    m_DataWindow.Set( mData.IconResPath, (int)mData.Rarety,mData.Name , eData.Count,mData.Description);
                    m_DataWindow.Open();
                }
                break;
            case DISP_CATEGORY_TYPE.CHIP:
                {
                    var mData = ResMan.DB.GetChipDef(i_Item.Id);
                    var eData = SaveMan.UserData.GetChipData(i_Item.Id);
                    m_DataWindow.Set(mData.IconResPath, (int)mData.Rarety, mData.Name, eData.Count, mData.Description);
                    m_DataWindow.Open();
                }
                break;
        }

    }
}
