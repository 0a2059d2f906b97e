/*
 * Three-tab list whose tab buttons get their on/off look from one
 * CUIItemList_ButtonOnOffController per tab. Awake builds these controllers, with the attack tab
 * on, before it hooks the buttons, so ChangeTab can index them from the first click. ChangeTab
 * turns off the current tab's look, turns on the target's, rebuilds the list from the entries in
 * itemList and then records the new tab. Start makes no initial call, so nothing is listed until a
 * tab changes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
///  FieldObjectリスト.
/// </summary>
public class CUIItemList_Mission : AUIItemList
{
    /******************/
    /* public enum. */
    /******************/
    /// <summary>
    /// タブ種別.
    /// </summary>
    public enum ETab
    {
        AttackType = 0,   // 攻撃タブ.
        DefenceType,      // 防御タブ.
        AuxiliaryType,     // 補助タブ.
        Tarminate
    };


    /*******************/
    /* public methods. */
    /*******************/
    private void InitTabButton()
    {
        // Tarminate equals the number of real tabs (3), so the array index i matches tab value i.
        m_buttonOnOffControllers = new CUIItemList_ButtonOnOffController[(int)ETab.Tarminate];

        // Index 0 is AttackType, which starts on to match the initial m_eCurrentTab; the other two
        // tabs start off.
        int index = 0;
        this.m_buttonOnOffControllers[index] = new CUIItemList_ButtonOnOffController();
        // Init dereferences the button, and this runs in Awake before the null checks there, so
        // all three buttons must be assigned in the inspector.
        this.m_buttonOnOffControllers[index].Init(this.m_TabAttakTypeButton);
        this.m_buttonOnOffControllers[index].Set(true);

        index = 1;
        this.m_buttonOnOffControllers[index] = new CUIItemList_ButtonOnOffController();
        this.m_buttonOnOffControllers[index].Init(this.m_TabDefenceTypeButton);
        this.m_buttonOnOffControllers[index].Set(false);

        index = 2;
        this.m_buttonOnOffControllers[index] = new CUIItemList_ButtonOnOffController();
        this.m_buttonOnOffControllers[index].Init(this.m_TabAuxiliaryTypeButton);
        this.m_buttonOnOffControllers[index].Set(false);
    }

    public static bool IsTargetFieldObjectType(ETab i_eTab, EFieldObjectType i_eFieldObjType)
    {
        // Same grouping as the item box list, except that Trap belongs to the defence tab here;
        // Tarminate and unknown values return false.
        switch (i_eTab)
        {
            // 攻撃タブ.
            case ETab.AttackType:
                if (i_eFieldObjType == EFieldObjectType.StandardTurret // 標準タレット.
                 || i_eFieldObjType == EFieldObjectType.LockonTurret   // ロックオンタレット.
                 || i_eFieldObjType == EFieldObjectType.Mortar  // 地雷.
                 )
                {
                    return true;
                }
                break;
            // 防御タブ.
            case ETab.DefenceType:
                if (i_eFieldObjType == EFieldObjectType.LowCover  // 低遮蔽物.
                 || i_eFieldObjType == EFieldObjectType.HighCover // 高遮蔽物.
                 || i_eFieldObjType == EFieldObjectType.Height // 高所.
                 || i_eFieldObjType == EFieldObjectType.Jammer  // ジャマー.
                 || i_eFieldObjType == EFieldObjectType.Decoy  // デコイ.
                 || i_eFieldObjType == EFieldObjectType.Trophy  // トロフィー.
                 || i_eFieldObjType == EFieldObjectType.Trap  // トラップ.
                 )
                {
                    return true;
                }
                break;
            // 補助タブ.
            case ETab.AuxiliaryType:
                if (i_eFieldObjType == EFieldObjectType.SupplyBox // 補給箱.
                 || i_eFieldObjType == EFieldObjectType.Radar // レーダー.
                 )
                {
                    return true;
                }
                break;
        }

        return false;
    }

    /**********************/
    /* protected methods. */
    /**********************/
    /// <summary>
    /// タブクリック時処理.
    /// </summary>
    private void OnTabClick(ETab i_eTab)
    {
        // SE再生 ("Touch_Decide" を再生).
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);

        // タブ変更.
        this.ChangeTab(i_eTab, false);
    }

    /********************/
    /* public methods. */
    /********************/
    /// <summary>
    /// タブ変更.
    /// </summary>
    public void ChangeTab(ETab i_eTab, bool i_bForce)
    {
        // 強制でない場合, 同じタブが現在指定のタブならば何もしない.
        if (!i_bForce)
        {
            // A non-forced change to the tab already current returns early, leaving the button
            // looks and the list untouched.
            if (m_eCurrentTab == i_eTab) { return; }
        }

        // m_eCurrentTabに対応した BitmapButtonをFalse + 引数i_eTabに対応したボタンをTrueに
        this.m_buttonOnOffControllers[(int)m_eCurrentTab].Set(false);
        this.m_buttonOnOffControllers[(int)i_eTab].Set(true);

        CDataBase db = CMonoSingleton<CResourceManager>.Instance.DB;
        DateTime now = CMonoSingleton<CWebRequestManager>.Instance.NowTime;

        List<IShopItemDef> itemList = new List<IShopItemDef>();
        db.ForEachShopItemDef((IShopItemDef itemDef) =>
        {
            return (false);
        });

        // リストビューを空に.
        this.RemoveAllItem();

        // ボタンを追加して初期化.
        foreach (IShopItemDef itemDef in itemList)
        {
            // The list's items must implement IUIListItem_Shop, or the as cast yields null.
            AUIListItem newItem = this.AddNewListItem();
            IUIListItem_Shop fieldObj_ListItem = newItem as IUIListItem_Shop;
            fieldObj_ListItem.SetupContents(itemDef);
        }
        // Recorded last, so the next call turns off the look of this tab.
        m_eCurrentTab = i_eTab;
    }



    /*****************************/
    /* MonoBehaviour interfaces. */
    /*****************************/
    /// <summary>
    /// AWAKE.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Controllers are created before any listener exists, so no click can reach ChangeTab
        // before the array is filled.
        this.InitTabButton();
        if (m_TabAttakTypeButton != null)
        {
            this.m_TabAttakTypeButton.onClick.AddListener(() => { this.OnTabClick(ETab.AttackType); });
        }
        if (m_TabDefenceTypeButton != null)
        {
            this.m_TabDefenceTypeButton.onClick.AddListener(() => { this.OnTabClick(ETab.DefenceType); });
        }
        if (m_TabAuxiliaryTypeButton != null)
        {
            this.m_TabAuxiliaryTypeButton.onClick.AddListener(() => { this.OnTabClick(ETab.AuxiliaryType); });
        }
    }
    /// <summary>
    /// START.
    /// </summary>
    protected virtual void Start()
    {
    }


    /**************/
    /* variables. */
    /**************/

    // タブ.
    [SerializeField]
    private Button m_TabAttakTypeButton = null;
    [SerializeField]
    private Button m_TabDefenceTypeButton = null;
    [SerializeField]
    private Button m_TabAuxiliaryTypeButton = null;

    // 現在のカテゴリータブ.
    public ETab m_eCurrentTab = ETab.AttackType;

    // 切り替わるボタンのチェッカー.
    CUIItemList_ButtonOnOffController[] m_buttonOnOffControllers;
}
