/*
 * Manages a row of up to seven item-category tabs set in the inspector, each a button with
 * optional on and off images. Clicks are hooked in Awake and go through OnTabClick. OnTabClick
 * plays a tab sound only when the clicked tab differs from the current one, then calls SelectTab
 * without force. SelectTab is also the public entry for selecting a tab from code: it rejects
 * unassigned or unselectable tabs, shows the on image of the chosen tab and the off image of every
 * other assigned tab, records the choice and then invokes the callback given through
 * OnTabClickCallback. The current tab starts as None, so the first non-forced selection of any
 * real tab goes through.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// アイテムカテゴリのタブの制御コントローラー.
/// </summary>
public class CUIItemCategoryTabs : MonoBehaviour
{
    /// <summary>
    /// タブ情報.
    /// </summary>
    [System.Serializable]
    class CTab
    {
        /********************/
        /* public functions */
        /********************/
        public CTab()
        {
            // Defaults are no button, no images and selectable, so a tab can be chosen unless
            // SetTabSelectable turns it off.
            this.button = null;
            this.onImageGO = null;
            this.offImageGO = null;
            this.bSelectable = true;
        }


        /********************/
        /* public variables */
        /********************/
        public bool IsVisible
        {
            get
            {
                // A tab with no button counts as hidden; otherwise visibility follows the button
                // object's own active flag, not whether its parents are active.
                return (this.button != null) && (this.button.gameObject.activeSelf);
            }

            set
            {
                // Setting visibility on a tab without a button is silently ignored.
                if (this.button != null)
                {
                    this.button.gameObject.SetActive(value);
                }
            }
        }

        /// <summary>
        /// True shows the on image and hides the off image, false does the reverse; either image
        /// may be absent and is then skipped.
        /// </summary>
        public void SetState(bool i_bState)
        {
            if (this.onImageGO != null) { this.onImageGO.SetActive(i_bState); }
            if (this.offImageGO != null) { this.offImageGO.SetActive(!i_bState); }
        }

        /**************/
        /* variables. */
        /**************/
        public Button button;

        public GameObject onImageGO;    // ONを示す画像のゲームオブジェクト.
        public GameObject offImageGO;   // OFFを示す画像のゲームオブジェクト.

        /// <summary>
        /// Read only by SelectTab; false blocks selection from clicks and from code alike, even
        /// when forced.
        /// </summary>
        public bool bSelectable;    // 選択可能フラグ.
    };



    /// <summary>
    /// タブ種別.
    /// </summary>
    public enum ETab
    {
        /// <summary>
        /// None is the initial current tab and has no tab field; GetTab returns null for it, so it
        /// can never be selected.
        /// </summary>
        None = 0,

        Campaing = 1,
        Weapon,
        Clothes,
        FieldObject,
        Material,
        BoostItem,
        Expantion,
    };


    /// <summary>
    /// セットアップ.
    /// </summary>
    public Action<ETab> OnTabClickCallback
    {
        // Write-only; the callback runs after every successful SelectTab, including a forced
        // reselection of the current tab.
        set { m_OnTabClickCallback = value; }
    }


    /// <summary>
    /// 現在のタブ.
    /// </summary>
    public ETab CurrentTab
    {
        get { return m_eCurrentTab; }
    }



    /****************************************/
    /* functions to open by specific method */
    /****************************************/
    /// <summary>
    /// タブの表示切り替え.
    /// </summary>
    public void SetTabVisible(ETab i_eTab, bool i_bVisible)
    {
        // Tab values with no matching field, or tabs left unassigned in the inspector, are
        // ignored.
        CTab a_Tab = this.GetTab(i_eTab);
        if (a_Tab == null) { return; }

        a_Tab.IsVisible = i_bVisible;
    }


    /// <summary>
    /// タブの選択可能状態切り替え.
    /// </summary>
    public void SetTabSelectable(ETab i_eTab, bool i_bSelectable)
    {
        CTab a_Tab = this.GetTab(i_eTab);
        if (a_Tab == null) { return; }

        a_Tab.bSelectable = i_bSelectable;
    }


    /// <summary>
    /// タブを選択状態にする.
    /// </summary>
    public bool SelectTab(ETab i_eTab, bool i_bForce)
    {
        // 強制でない場合, 同じタブが現在指定のタブならば何もしない.
        if (!i_bForce)
        {
            // Without force, reselecting the current tab returns false and skips the callback;
            // with force, the images and the callback are applied again.
            if (m_eCurrentTab == i_eTab) { return false; }
        }

        // 指定のタブ取得.
        CTab a_Tab = this.GetTab(i_eTab);
        if (a_Tab == null) { return false; }

        // 指定のタブが選択不可能タブならば何もしない.
        if (!a_Tab.bSelectable) { return false; }

        // 各タブを指定のタブに合わせて状態を変更します.
        foreach (ETab i_eTabIte in System.Enum.GetValues(typeof(ETab)))
        {
            // None 扱いは何もしない.
            if (i_eTabIte == ETab.None) { continue; }

            // 指定のタブ取得.
            CTab a_TabIte = this.GetTab(i_eTabIte);
            // Unassigned tabs are skipped, so only assigned tabs change images; for example,
            // selecting Weapon turns Weapon on and every other assigned tab off.
            if (a_TabIte == null) { continue; }

            // 状態を変更します.
            a_TabIte.SetState(i_eTabIte == i_eTab);
        }

        // 指定を現在のタブにして選択時処理.
        m_eCurrentTab = i_eTab;
        // The current tab is updated before the callback, so a handler reading CurrentTab already
        // sees the new tab.
        if (m_OnTabClickCallback != null)
        {
            // 指定のタブをもって選択時処理.
            m_OnTabClickCallback(i_eTab);
        }

        // 成功を返す.
        return true;
    }




    /****************/
    /* CallButton. */
    /****************/

    /// <summary>
    /// タブクリック時処理.
    /// </summary>
    void OnTabClick(ETab i_eTab)
    {
        // SE再生 ("Touch_Decide" を再生).
        if (this.m_eCurrentTab != i_eTab)
        {
            // The sound depends only on the tab differing from the current one, so it also plays
            // for a tab that SelectTab then rejects as unselectable.
            CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        }

        // 指定のタブをもって,
        // クリック時処理.
        this.SelectTab(i_eTab, false);
    }






    /*****************************/
    /* MonoBehaviour interfaces. */
    /*****************************/
    /// <summary>
    /// AWAKE.
    /// </summary>
    protected virtual void Awake()
    {
        // ボタンはクリックしたら OnTabClick が実行されるように設定.
        if (m_TabCampaign != null && m_TabCampaign.button != null)
        {
            // Each listener captures its own fixed tab value; a tab with no entry or no button
            // gets no listener, and listeners are added only here in Awake.
            this.m_TabCampaign.button.onClick.AddListener(
                () => { this.OnTabClick(ETab.Campaing); }
            );
        }
        if (m_TabWeapon != null && m_TabWeapon.button != null)
        {
            this.m_TabWeapon.button.onClick.AddListener(
                () => { this.OnTabClick(ETab.Weapon); }
            );
        }
        if (m_TabClothes != null && m_TabClothes.button != null)
        {
            this.m_TabClothes.button.onClick.AddListener(
                () => { this.OnTabClick(ETab.Clothes); }
            );
        }
        if (m_TabFieldObj != null && m_TabFieldObj.button != null)
        {
            this.m_TabFieldObj.button.onClick.AddListener(
                () => { this.OnTabClick(ETab.FieldObject); }
            );
        }
        if (m_TabMaterial != null && m_TabMaterial.button != null)
        {
            this.m_TabMaterial.button.onClick.AddListener(
                () => { this.OnTabClick(ETab.Material); }
            );
        }
        if (m_TabBoostItem != null && m_TabBoostItem.button != null)
        {
            this.m_TabBoostItem.button.onClick.AddListener(
                () => { this.OnTabClick(ETab.BoostItem); }
            );
        }
        if (m_TabExpantion != null && m_TabExpantion.button != null)
        {
            this.m_TabExpantion.button.onClick.AddListener(
                () => { this.OnTabClick(ETab.Expantion); }
            );
        }
    }

    /// <summary>
    /// START.
    /// </summary>
    protected virtual void Start()
    {
    }




    /**********************/
    /* private functions. */
    /**********************/
    /// <summary>
    /// 対象のタブ取得.
    /// </summary>
    private CTab GetTab(ETab i_eTab)
    {
        // Maps each tab value to its inspector field; None and any value outside the enum fall
        // through to null.
        switch (i_eTab)
        {
            case ETab.Campaing:     return m_TabCampaign;
            case ETab.Weapon:       return m_TabWeapon;
            case ETab.Clothes:      return m_TabClothes;
            case ETab.FieldObject:  return m_TabFieldObj;
            case ETab.Material:     return m_TabMaterial;
            case ETab.BoostItem:    return m_TabBoostItem;
            case ETab.Expantion:    return m_TabExpantion;
        }
        return null;
    }


    /**************/
    /* variables. */
    /**************/
    // タブ.
    [SerializeField] private CTab m_TabCampaign = null;
    [SerializeField] private CTab m_TabWeapon = null;
    [SerializeField] private CTab m_TabClothes = null;
    [SerializeField] private CTab m_TabFieldObj = null;
    [SerializeField] private CTab m_TabMaterial = null;
    [SerializeField] private CTab m_TabBoostItem = null;
    [SerializeField] private CTab m_TabExpantion = null;

    private ETab m_eCurrentTab = ETab.None; // 現在のタブ.

    private Action<ETab> m_OnTabClickCallback = null;   // タブクリック時処理.
}
