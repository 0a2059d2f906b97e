/*
 * Shop clothes list split into three tabs by clothing type, with each tab button's on/off look
 * handled by one CUIItemList_ButtonOnOffController. Start builds the controllers and then forces
 * the combat uniform tab, so the first list appears on show. ChangeTab swaps the button looks and
 * collects the shop definitions that hold a clothes element, are open now and point at a clothes
 * definition of the tab's type. It then rebuilds the list from them and records the tab. Clicks
 * hooked in Awake play a sound and change tab without force.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
///  ShopClothesリスト.
/// </summary>
public class CUIItemList_ShopClothes : AUIItemList_Shop
{
    /******************/
    /* public enum. */
    /******************/
    /// <summary>
    /// タブ種別.
    /// </summary>
    public enum ETab
    {
        CombatUniform = 0,   // 戦闘服タブ.
        SchoolUniform,      // 制服タブ.
        CasualDress,    // 私服タブ.

        Tarminate
    };

    /*******************/
    /* public methods. */
    /*******************/
    private void InitTabButton()
    {
        // Sized by Tarminate (3), so the array index equals the tab value.
        m_buttonOnOffControllers = new CUIItemList_ButtonOnOffController[(int)ETab.Tarminate];

        int index = 0;
        this.m_buttonOnOffControllers[index] = new CUIItemList_ButtonOnOffController();
        this.m_buttonOnOffControllers[index].Init(this.m_TabCombatUniformButton);
        // CombatUniform starts on to match the initial m_eCurrentTab.
        this.m_buttonOnOffControllers[index].Set(true);

        index = 1;
        this.m_buttonOnOffControllers[index] = new CUIItemList_ButtonOnOffController();
        this.m_buttonOnOffControllers[index].Init(this.m_TabSchoolUniformButton);
        this.m_buttonOnOffControllers[index].Set(false);

        index = 2;
        this.m_buttonOnOffControllers[index] = new CUIItemList_ButtonOnOffController();
        this.m_buttonOnOffControllers[index].Init(this.m_TabCasualDressButton);
        this.m_buttonOnOffControllers[index].Set(false);
    }

    public static bool IsTargetClothesType(ETab i_eTab, EClothesType i_eClothesType)
    {
        // Each tab matches only the clothes type of the same name; every other pairing, including
        // Tarminate, returns false.
        switch (i_eTab)
        {
            case ETab.CombatUniform:
                if (i_eClothesType == EClothesType.CombatUniform)
                {
                    return true;
                }
                break;
            case ETab.SchoolUniform:
                if (i_eClothesType == EClothesType.SchoolUniform)
                {
                    return true;
                }
                break;
            case ETab.CasualDress:
                if (i_eClothesType == EClothesType.CasualDress)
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
            // A non-forced change to the tab already current returns early, leaving the looks and
            // the list untouched.
            if (m_eCurrentTab == i_eTab) { return; }
        }

        // m_eCurrentTabに対応した BitmapButtonをFalse + 引数i_eTabに対応したボタンをTrueに
        this.m_buttonOnOffControllers[(int)m_eCurrentTab].Set(false);
        // Relies on InitTabButton from Start; when a forced call reselects the current tab, the
        // same controller is set off and then on, so it ends on.
        this.m_buttonOnOffControllers[(int)i_eTab].Set(true);

        // 有効な服だけリストにいれます.
        CDataBase db = CMonoSingleton<CResourceManager>.Instance.DB;
        // The same time value is used for the open check of every entry in this pass.
        DateTime now = CMonoSingleton<CWebRequestManager>.Instance.NowTime;

        List<IShopItemDef> itemList = new List<IShopItemDef>();
        db.ForEachShopItemDef(
        (IShopItemDef itemDef) =>
        {
            // 服の項目
            IShopItemElement element = itemDef.GetElement(EShopItemType.Clothes);
            // Filters run in order: clothes element, open now, clothes definition found, type
            // matches the tab; for example, a school uniform entry is dropped while CombatUniform
            // is selected.
            if (element == null)
            {
                return true;
            }

            // 現在Openかチェック.
            if (!itemDef.CheckOpened(now))
            {
                return true;
            }

            // 服IDの確認
            IClothesDef Def = db.GetClothesDef(element.ItemId);
            if (Def == null)
            {
                return true;
            }

            // 現在の状態によって、タブを切り替え添える対象のものだけを追加するかどうか
            if (!IsTargetClothesType(i_eTab, Def.ClothesType))
            {
                return true;
            }

            itemList.Add(itemDef);

            return true;
        });

        // リストビューを空に.
        this.RemoveAllItem();

        // ボタンを追加して初期化.
        foreach (IShopItemDef itemDef in itemList)
        {
            AUIListItem newItem = this.AddNewListItem();
            // The list's items must implement IUIListItem_Shop, or the as cast yields null.
            IUIListItem_Shop clothes_ListItem = newItem as IUIListItem_Shop;
            clothes_ListItem.SetupContents(itemDef);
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
        // The base Awake runs first; each listener captures its own tab, and an unassigned button
        // gets no listener.
        base.Awake();
        if (m_TabCombatUniformButton != null)
        {
            this.m_TabCombatUniformButton.onClick.AddListener(() => { this.OnTabClick(ETab.CombatUniform); });
        }
        if (m_TabSchoolUniformButton != null)
        {
            this.m_TabSchoolUniformButton.onClick.AddListener(() => { this.OnTabClick(ETab.SchoolUniform); });
        }
        if (m_TabCasualDressButton != null)
        {
            this.m_TabCasualDressButton.onClick.AddListener(() => { this.OnTabClick(ETab.CasualDress); });
        }
      
    }
    /// <summary>
    /// START.
    /// </summary>
    protected virtual void Start()
    {
        // The controllers must exist before ChangeTab indexes them; force is needed because
        // m_eCurrentTab already starts as CombatUniform.
        this.InitTabButton();
        this.ChangeTab(ETab.CombatUniform, true);
    }


    /**************/
    /* variables. */
    /**************/

    // タブ.
    [SerializeField]
    private Button m_TabCombatUniformButton = null;
    [SerializeField]
    private Button m_TabSchoolUniformButton = null;
    [SerializeField]
    private Button m_TabCasualDressButton = null;

    // 現在のカテゴリータブ.
    private ETab m_eCurrentTab = ETab.CombatUniform;
    // 切り替わるボタンのチェッカー.
    CUIItemList_ButtonOnOffController[] m_buttonOnOffControllers;
}
