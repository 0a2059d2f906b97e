/*
 * Shows shop items in a list split into three tabs and rebuilds the list each time the tab
 * changes. Awake wires each assigned tab button to OnTabClick. Start builds the on/off controllers
 * with InitTabButton, then makes a forced ChangeTab call to fill the list for the first tab.
 * ChangeTab is the shared path: it swaps which tab button is lit, gathers the shop item
 * definitions that are opened at the server time and pass IsTargetItemType, then clears and
 * refills the list items. m_eCurrentTab and the controller array are the state these steps share.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


/**  拡張アイテム一覧 */
public class CUIItemList_ShopExpantion : AUIItemList_Shop
{

    //============================================================
    //定義
    //============================================================
    public enum ETab{
        RadioChat=0,
        BaseMap,
        Addon,

        /// <summary>
        /// Marks the tab count, not a tab: its value, 3, sizes the controller array, so new tabs
        /// must be added above it.
        /// </summary>
        Tarminate,
    }

    //============================================================
    //インスペクタ設定項目
    //============================================================
    [SerializeField] private Button m_TabRadioChatButton;
    [SerializeField] private Button m_TabBaseMapButton;
    [SerializeField] private Button m_TabAddonButton;



    //============================================================
    // private, protected変数
    //============================================================
    /** 現在表示中のTab */
    private ETab     m_eCurrentTab;
    /** TabのOnOff制御 */
    private CUIItemList_ButtonOnOffController[] m_buttonOnOffControllers = null;



    //============================================================
    //メソッド
    //============================================================
    /** タブボタン初期化 */
    private void InitTabButton()
    {
        // Slots follow ETab values, and only the first tab starts lit, which matches
        // m_eCurrentTab's default of RadioChat (0) before any ChangeTab call.
        m_buttonOnOffControllers = new CUIItemList_ButtonOnOffController[(int)ETab.Tarminate];
        {
            int i = (int)ETab.RadioChat;
            m_buttonOnOffControllers[i] = new CUIItemList_ButtonOnOffController();
            m_buttonOnOffControllers[i].Init( m_TabRadioChatButton );
            m_buttonOnOffControllers[i].Set( true );
        }
        {
            int i = (int)ETab.BaseMap;
            m_buttonOnOffControllers[i] = new CUIItemList_ButtonOnOffController();
            m_buttonOnOffControllers[i].Init( m_TabBaseMapButton );
            m_buttonOnOffControllers[i].Set( false );
        }
        {
            int i = (int)ETab.Addon;
            m_buttonOnOffControllers[i] = new CUIItemList_ButtonOnOffController();
            m_buttonOnOffControllers[i].Init( m_TabAddonButton );
            m_buttonOnOffControllers[i].Set( false );
        }
    }

    /** 対象となる拡張アイテムかどうか */
    public static bool IsTargetItemType( ETab i_eTab, IShopItemDef i_Def )
    {
        // A null definition never qualifies. Otherwise a definition qualifies when it carries an
        // element of the shop item type tied to the tab: a BaseMap element for BaseMap, a
        // LimitIncreaser element for Addon. Any other case falls through to false.
        if( i_Def == null ) return false;

        switch( i_eTab )
        {
        case ETab.RadioChat:    break; //ラジオチャットが1つしかないので↓
        case ETab.BaseMap:      if( i_Def.GetElement( EShopItemType.BaseMap        ) != null ) return true; break;
        case ETab.Addon:        if( i_Def.GetElement( EShopItemType.LimitIncreaser ) != null ) return true; break;
        }

        return false;
    }

    /** タブクリック */
    private void OnTabClick( ETab i_eTab )
    {
        // Clicking the tab already shown still plays the sound, but because the change is not
        // forced, the list is left as it is.
        CAdxManager.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        this.ChangeTab( i_eTab, false );
    }

    /** タブ切り替え */
    public void ChangeTab( ETab i_eTab, bool i_bForce )
    {
        // Unforced calls for the current tab return before touching the buttons or the list.
        // Forcing is what lets Start fill the list even though m_eCurrentTab already equals
        // RadioChat.
        if( (i_bForce == false)
        &&  (m_eCurrentTab == i_eTab) )
        {
            return;
        }

        // Needs InitTabButton to have run, since both indexes assume the controller array exists.
        // The old tab is unlit before the new one is lit.
        m_buttonOnOffControllers[(int)m_eCurrentTab].Set( false );
        m_buttonOnOffControllers[(int)i_eTab].Set( true );

        CDataBase       dataBase = CResourceManager.Instance.DB;
        System.DateTime now      = CWebRequestManager.Instance.NowTime;
        var             itemList = new System.Collections.Generic.List<IShopItemDef>();

        dataBase.ForEachShopItemDef( (itemDef) => {
	            //表示ゲート：開放されているもの
	            if( itemDef.CheckOpened(now) == false ) return true;

                //条件をみたすなら追加
	            if( CUIItemList_ShopExpantion.IsTargetItemType(i_eTab, itemDef) == false ) return true;
	            itemList.Add( itemDef );

	            return true;
        });

        RemoveAllItem();
        foreach( var itemDef in itemList )
        {
            var item   = this.AddNewListItem();
            var uiItem = item as IUIListItem_Shop;
            uiItem.SetupContents( itemDef );
        }

        // Stored last, so the next call unlights this tab's button.
        m_eCurrentTab = i_eTab;
    }



    //============================================================
    // MonoBehaviour
    //============================================================
    protected override void Awake()
    {
        base.Awake();

        if( m_TabRadioChatButton != null )
        {
            m_TabRadioChatButton.onClick.AddListener( () => { this.OnTabClick( ETab.RadioChat ); } );
        }
        if( m_TabBaseMapButton != null )
        {
            m_TabBaseMapButton.onClick.AddListener( () => { this.OnTabClick( ETab.BaseMap ); } );
        }
        if( m_TabAddonButton != null )
        {
            m_TabAddonButton.onClick.AddListener( () => { this.OnTabClick( ETab.Addon ); } );
        }
    }

    virtual protected void Start()
    {
        this.InitTabButton();
        this.ChangeTab( ETab.RadioChat, true ); //NOTE: default
    }
}
