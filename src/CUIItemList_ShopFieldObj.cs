/*
 * Shows field objects in a shop list with three category tabs. Awake hooks each assigned tab
 * button to OnTabClick, which plays the tab sound and calls ChangeTab unforced. Start runs
 * InitTabButton first, because ChangeTab indexes the controller array it builds, and then forces
 * ChangeTab to AttackType. ChangeTab lights the chosen tab's button and unlights the previous one.
 * It then clears the list, adds one list item per collected shop item definition and records the
 * tab. IsTargetFieldObjectType is a static mapping from each tab to the field object types it
 * covers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


/** フィールドオブジェクト一覧 */
public class CUIItemList_ShopFieldObj : AUIItemList_Shop
{

    //============================================================
    //定義
    //============================================================
    public enum ETab{
        AttackType=0,
        DefenceType,
        AuxiliaryType,

        /// <summary>
        /// Count marker with value 3, used to size the controller array, so new tabs go above it.
        /// </summary>
        Tarminate,
    }

    //============================================================
    //インスペクタ設定項目
    //============================================================
    [SerializeField] private Button m_TabAttakTypeButton;
    [SerializeField] private Button m_TabDefenceTypeButton;
    [SerializeField] private Button m_TabAuxiliaryTypeButton;



    //============================================================
    // private, protected変数
    //============================================================
    /** 現在表示中のTab */
    public ETab                          m_eCurrentTab;
    /** TabのOnOff制御 */
    private CUIItemList_ButtonOnOffController[] m_buttonOnOffControllers = null;



    //============================================================
    //メソッド
    //============================================================
    /** タブボタン初期化 */
    private void InitTabButton()
    {
        // Only AttackType starts lit, which agrees with m_eCurrentTab's default value of 0.
        m_buttonOnOffControllers = new CUIItemList_ButtonOnOffController[(int)ETab.Tarminate];
        {
            int i = (int)ETab.AttackType;
            m_buttonOnOffControllers[i] = new CUIItemList_ButtonOnOffController();
            m_buttonOnOffControllers[i].Init( m_TabAttakTypeButton );
            m_buttonOnOffControllers[i].Set( true );
        }
        {
            int i = (int)ETab.DefenceType;
            m_buttonOnOffControllers[i] = new CUIItemList_ButtonOnOffController();
            m_buttonOnOffControllers[i].Init( m_TabDefenceTypeButton );
            m_buttonOnOffControllers[i].Set( false );
        }
        {
            int i = (int)ETab.AuxiliaryType;
            m_buttonOnOffControllers[i] = new CUIItemList_ButtonOnOffController();
            m_buttonOnOffControllers[i].Init( m_TabAuxiliaryTypeButton );
            m_buttonOnOffControllers[i].Set( false );
        }
    }

    /** 対象となるフィールドオブジェクトの種類かどうか */
    public static bool IsTargetFieldObjectType( ETab i_eTab, EFieldObjectType i_eFieldObjType )
    {
        // Each tab names its types explicitly: three for AttackType, seven for DefenceType, two
        // for AuxiliaryType. For example, Radar gives true with AuxiliaryType and false with
        // AttackType. Any type not named under the given tab gives false.
        switch( i_eTab )
        {
        case ETab.AttackType:  if( i_eFieldObjType == EFieldObjectType.StandardTurret
                       ||          i_eFieldObjType == EFieldObjectType.LockonTurret
                       ||          i_eFieldObjType == EFieldObjectType.Mortar       ){ return true; }
                       break;
        case ETab.DefenceType: if( i_eFieldObjType == EFieldObjectType.LowCover
                       ||          i_eFieldObjType == EFieldObjectType.HighCover
                       ||          i_eFieldObjType == EFieldObjectType.Height
                       ||          i_eFieldObjType == EFieldObjectType.Jammer
                       ||          i_eFieldObjType == EFieldObjectType.Decoy
                       ||          i_eFieldObjType == EFieldObjectType.Trophy
                       ||          i_eFieldObjType == EFieldObjectType.Trap         ){ return true; }
                       break;
        case ETab.AuxiliaryType: if( i_eFieldObjType == EFieldObjectType.SupplyBox
                       ||            i_eFieldObjType == EFieldObjectType.Radar        ){ return true; }
                       break;
        }

        return false;
    }

    /** タブクリック */
    private void OnTabClick( ETab i_eTab )
    {
        CAdxManager.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        this.ChangeTab( i_eTab, false );
    }

    /** タブ切り替え */
    public void ChangeTab( ETab i_eTab, bool i_bForce )
    {
        // A repeat of the current tab returns early unless forced, so nothing is rebuilt.
        if( (i_bForce == false)
        &&  (m_eCurrentTab == i_eTab) )
        {
            return;
        }

        m_buttonOnOffControllers[(int)m_eCurrentTab].Set( false );
        m_buttonOnOffControllers[(int)i_eTab].Set( true );

        CDataBase       dataBase = CResourceManager.Instance.DB;
        System.DateTime now      = CWebRequestManager.Instance.NowTime;
        var             itemList = new System.Collections.Generic.List< IShopItemDef >();

        // フィールドオブジェクトは、ユーザーが同じ種類の物を所持しているか否かの情報は現状取得できない為保留
        dataBase.ForEachShopItemDef( ( itemDef ) =>
        {
            return false;
        }
        );

        // RemoveAllItem runs before the loop adds one item per collected definition. Each new item
        // is cast to IUIListItem_Shop to receive its definition.
        RemoveAllItem();
        foreach( var itemDef in itemList )
        {
            var item = AddNewListItem();
            var uiItem = item as IUIListItem_Shop;
            uiItem.SetupContents( itemDef );
        }

        // Updated only after the list is rebuilt, so the next call unlights the right button.
        m_eCurrentTab = i_eTab;
    }



    //============================================================
    // MonoBehaviour
    //============================================================
    protected override void Awake()
    {
        base.Awake();

        if( m_TabAttakTypeButton != null )
        {
            m_TabAttakTypeButton.onClick.AddListener( () => { this.OnTabClick( ETab.AttackType ); } );
        }
        if( m_TabDefenceTypeButton != null )
        {
            m_TabDefenceTypeButton.onClick.AddListener( () => { this.OnTabClick( ETab.DefenceType ); } );
        }
        if( m_TabAuxiliaryTypeButton != null )
        {
            m_TabAuxiliaryTypeButton.onClick.AddListener( () => { this.OnTabClick( ETab.AuxiliaryType ); } );
        }
    }

    virtual protected void Start()
    {
        this.InitTabButton();
        // Forced because m_eCurrentTab already starts at AttackType. An unforced call would hit
        // the early return and leave the list unfilled.
        this.ChangeTab( ETab.AttackType, true );
    }
}
