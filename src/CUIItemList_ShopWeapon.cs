/*
 * Shows weapons for sale in a shop list split into six weapon-class tabs. Awake attaches each
 * assigned tab button to OnTabClick. Start builds the tab controllers and then forces ChangeTab to
 * Handgun, and every later click goes through OnTabClick to an unforced ChangeTab. ChangeTab
 * narrows the shop item definitions to opened weapon offers whose weapon type belongs to the tab,
 * then rebuilds the list items from them. InitTabButton and ChangeTab share the current tab and
 * the controller array, so InitTabButton must run first.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


/** 武器一覧 */
public class CUIItemList_ShopWeapon : AUIItemList_Shop
{

    //============================================================
    //定義
    //============================================================
    public enum ETab{
        Handgun=0,
        AssaultRifle,
        SubmachineGun,
        Shotgun,
        SniperRifle,
        Launcher,

        /// <summary>
        /// Count marker, value 6; it sizes the controller array, so new tabs go above it.
        /// </summary>
        Tarminate,
    }

    //============================================================
    //インスペクタ設定項目
    //============================================================
    [SerializeField] private Button m_TabHandgunButton;
    [SerializeField] private Button m_TabAssaultRifleButton;
    [SerializeField] private Button m_TabSubmachineGunButton;
    [SerializeField] private Button m_TabShotgunButton;
    [SerializeField] private Button m_TabSniperRifleButton;
    [SerializeField] private Button m_TabLauncherButton;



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
        // Filled in ETab order, and only Handgun starts lit, which matches m_eCurrentTab's default
        // of 0.
        m_buttonOnOffControllers = new CUIItemList_ButtonOnOffController[(int)ETab.Tarminate];
        {
            int i = (int)ETab.Handgun;
            m_buttonOnOffControllers[i] = new CUIItemList_ButtonOnOffController();
            m_buttonOnOffControllers[i].Init( m_TabHandgunButton );
            m_buttonOnOffControllers[i].Set( true );
        }
        {
            int i = (int)ETab.AssaultRifle;
            m_buttonOnOffControllers[i] = new CUIItemList_ButtonOnOffController();
            m_buttonOnOffControllers[i].Init( m_TabAssaultRifleButton );
            m_buttonOnOffControllers[i].Set( false );
        }
        {
            int i = (int)ETab.SubmachineGun;
            m_buttonOnOffControllers[i] = new CUIItemList_ButtonOnOffController();
            m_buttonOnOffControllers[i].Init( m_TabSubmachineGunButton );
            m_buttonOnOffControllers[i].Set( false );
        }
        {
            int i = (int)ETab.Shotgun;
            m_buttonOnOffControllers[i] = new CUIItemList_ButtonOnOffController();
            m_buttonOnOffControllers[i].Init( m_TabShotgunButton );
            m_buttonOnOffControllers[i].Set( false );
        }
        {
            int i = (int)ETab.SniperRifle;
            m_buttonOnOffControllers[i] = new CUIItemList_ButtonOnOffController();
            m_buttonOnOffControllers[i].Init( m_TabSniperRifleButton );
            m_buttonOnOffControllers[i].Set( false );
        }
        {
            int i = (int)ETab.Launcher;
            m_buttonOnOffControllers[i] = new CUIItemList_ButtonOnOffController();
            m_buttonOnOffControllers[i].Init( m_TabLauncherButton );
            m_buttonOnOffControllers[i].Set( false );
        }
    }

    /** 対象となる武器の種類かどうか */
    public static bool IsTargetWeaponType( ETab i_eTab, EWeaponType i_eWeaponType )
    {
        // Most tabs match one weapon type. Launcher takes two, so GrenadeLauncher and
        // RocketLauncher both return true for Launcher. Any other tab and type pair returns false.
        switch( i_eTab )
        {
        case ETab.Handgun:       if( i_eWeaponType == EWeaponType.Handgun)       { return true; } break;
        case ETab.AssaultRifle:  if( i_eWeaponType == EWeaponType.AssaultRifle)  { return true; } break;
        case ETab.SubmachineGun: if( i_eWeaponType == EWeaponType.SubmachineGun) { return true; } break;
        case ETab.Shotgun:       if( i_eWeaponType == EWeaponType.Shotgun)       { return true; } break;
        case ETab.SniperRifle:   if( i_eWeaponType == EWeaponType.SniperRifle)   { return true; } break;
        case ETab.Launcher:      if( i_eWeaponType == EWeaponType.GrenadeLauncher
                           ||        i_eWeaponType == EWeaponType.RocketLauncher){ return true; } break;
        }

        return false;
    }

    /** リストアイテムをクリックした時のコールバック */
    private void OnListItemClick(AUIListItem i_Item)
    {
    }

    /** タブクリック */
    private void OnTabClick( ETab i_eTab )
    {
        // Plays the tab sound even when the click lands on the current tab, which ChangeTab then
        // ignores.
        CAdxManager.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        this.ChangeTab( i_eTab, false );
    }

    /** タブ切り替え */
    public void ChangeTab( ETab i_eTab, bool i_bForce )
    {
        // Unforced requests for the tab already shown stop here, leaving buttons and list
        // untouched.
        if( (i_bForce == false)
        &&  (m_eCurrentTab == i_eTab) )
        {
            return;
        }

        // Uses the previous m_eCurrentTab to unlight the old button before the new one is lit.
        m_buttonOnOffControllers[(int)m_eCurrentTab].Set( false );
        m_buttonOnOffControllers[(int)i_eTab].Set( true );

        CDataBase       db       = CResourceManager.Instance.DB;
        System.DateTime now      = CWebRequestManager.Instance.NowTime;
        var             itemList = new System.Collections.Generic.List<IShopItemDef>();

        db.ForEachShopItemDef( (itemDef) => {
            // Definitions without a Weapon element are skipped first, since the weapon lookup
            // needs that element's ItemId.
            var shopWeaponElem = itemDef.GetElement( EShopItemType.Weapon );
            if( shopWeaponElem == null ) return true;

            //表示ゲート：開放されているもの
            if( itemDef.CheckOpened(now) == false ) return true;

            // Only definitions opened at the server time reach this lookup. One whose ItemId has
            // no weapon definition is skipped, because its weapon type is what decides the tab.
            var weaponDef = db.GetWeaponDef (shopWeaponElem.ItemId);
            if (weaponDef == null) return true;

            //条件をみたすなら追加
            if( CUIItemList_ShopWeapon.IsTargetWeaponType(i_eTab, weaponDef.WeaponType) == false ) return true;
            // For example, an opened offer whose weapon is a RocketLauncher is added while the
            // Launcher tab is built and skipped for every other tab.
            itemList.Add( itemDef );

            return true;
        });

        // The list is rebuilt from scratch: RemoveAllItem first, then one new item per collected
        // definition, each cast to IUIListItem_Shop and given its definition.
        RemoveAllItem();
        foreach( var itemDef in itemList )
        {
            var item   = this.AddNewListItem();
            var uiItem = item as IUIListItem_Shop;
            uiItem.SetupContents( itemDef );
        }

        // Set last, so the next call unlights this tab's button.
        m_eCurrentTab = i_eTab;
    }



    //============================================================
    // MonoBehaviour
    //============================================================
    protected override void Awake()
    {
        base.Awake();

        if( m_TabHandgunButton != null )
        {
            m_TabHandgunButton.onClick.AddListener( () => { this.OnTabClick( ETab.Handgun ); } );
        }
        if( m_TabAssaultRifleButton != null )
        {
            m_TabAssaultRifleButton.onClick.AddListener( () => { this.OnTabClick( ETab.AssaultRifle );} );
        }
        if( m_TabSubmachineGunButton != null )
        {
            m_TabSubmachineGunButton.onClick.AddListener( () => { this.OnTabClick( ETab.SubmachineGun ); } );
        }
        if( m_TabShotgunButton != null )
        {
            m_TabShotgunButton.onClick.AddListener( () => { this.OnTabClick( ETab.Shotgun ); } );
        }
        if( m_TabSniperRifleButton != null )
        {
            m_TabSniperRifleButton.onClick.AddListener( () => { this.OnTabClick( ETab.SniperRifle ); } );
        }
        if( m_TabLauncherButton != null )
        {
            m_TabLauncherButton.onClick.AddListener( () => { this.OnTabClick( ETab.Launcher ); } );
        }
    }

    virtual protected void Start()
    {
        this.InitTabButton();
        // Forced, since m_eCurrentTab already equals Handgun and an unforced call would return
        // without filling the list.
        this.ChangeTab( ETab.Handgun, true );
    }
}
