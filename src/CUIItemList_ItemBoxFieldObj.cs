/*
 * Lists the field objects the player owns, filtered by one of three category tabs. ChangeTab walks
 * the user's field object records and keeps those whose definition type belongs to the chosen tab.
 * It then rebuilds the list with one item per kept record and records the tab as current. Buttons
 * hooked in Awake play a sound and change tab without force. Start forces the attack tab, so the
 * list is filled on first show even though the current tab already starts as AttackType.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
///  お宝回収品収納BOXフィールドオブジェクトリスト.
/// </summary>
public class CUIItemList_ItemBoxFieldObj : AUIItemList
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
        AuxiliaryType     // 補助タブ.
    };

    /*******************/
    /* public methods. */
    /*******************/
    public static bool IsTargetFieldObjectType(ETab i_eTab, EFieldObjectType i_eFieldObjType)
    {
        // Each field object type maps to a tab through the fixed sets below; any other type, or a
        // tab value outside the enum, returns false and so appears under no tab.
        switch (i_eTab)
        {
            // 攻撃タブ.
            case ETab.AttackType:
                if (i_eFieldObjType == EFieldObjectType.StandardTurret // 標準タレット.
                 || i_eFieldObjType == EFieldObjectType.LockonTurret   // ロックオンタレット.
                 || i_eFieldObjType == EFieldObjectType.Mortar  // 地雷.
                 || i_eFieldObjType == EFieldObjectType.Trap  // トラップ.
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
            // A non-forced change to the tab already current returns early and does not rebuild
            // the list.
            if (m_eCurrentTab == i_eTab) { return; }
        }
        CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
        CDataBase db = CMonoSingleton<CResourceManager>.Instance.DB;

        List<IUserFieldObjectData> dataList = new List<IUserFieldObjectData>();
        // Records whose definition is missing or whose type is outside the tab are skipped; the
        // rest are kept in enumeration order.
        userData.ForEachFieldObjectData((IUserFieldObjectData data) =>
        {
            IFieldObjectDef def = db.GetFieldObjectDef(data.FieldObjectId);
            if (def == null) { return true; }
            if (!IsTargetFieldObjectType(i_eTab, def.FieldObjType)) { return true; }
            dataList.Add(data);
            return true;
        });

        // リストビューを空に.
        this.RemoveAllItem();

        // ボタンを追加して初期化.
        foreach (IUserFieldObjectData data in dataList)
        {
            // The list's items must be CUIListItem_ItemBoxFieldObj: with as, any other type yields
            // null, and the SetupContents call then throws.
            AUIListItem newItem = this.AddNewListItem();
            CUIListItem_ItemBoxFieldObj fieldObj_ListItem = newItem as CUIListItem_ItemBoxFieldObj;
            fieldObj_ListItem.SetupContents(data);
        }
        // The tab is recorded only after the rebuild, so an exception while filling the list
        // leaves the previous tab current.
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
        // Forced because m_eCurrentTab already starts as AttackType, so a non-forced call would
        // return early and leave the list empty.
        this.ChangeTab(ETab.AttackType, true);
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
}
