/*
 * Weapon inventory screen that shows the user's weapons one category at a time, sorted by the
 * dropdown choice, in a scroll view whose item view changes with the category. Start fills the
 * sort dropdown from m_SortTypeList, attaches one item view per category to m_ScrollEx, runs Init
 * and then builds the category tab strip, which reads its labels through GetCategoryName. Init
 * rebuilds m_DispWeaponList from save data for m_CurrentDispWeaponCategoryType, updates the count
 * and empty-state labels, sorts, and enables only the matching view. ChangeCategoryTab runs Init
 * and switches the scroll controller. Item handlers clear the NEW mark and open the weapon detail
 * window or a repair confirmation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class CUI_NewItemBoxWeapon : CUI_NCC_WeaponMenu, IUIScrollExCategoryManager {
	public enum UIType{
		Default,
		Upgrade,
	}

	/// <summary>
	/// With Upgrade, Init leaves out weapons already at their max level; with Default it lists
	/// every weapon of the category.
	/// </summary>
	public UIType m_UIType;
	#region UI:
	[SerializeField] GameObject m_NoneItemText = null;
	[SerializeField] Text m_HaveNumText = null;
	[SerializeField] CInfiniteScrollEx m_CategoryTabScrollEx = null;
    #endregion

	//カテゴリータブを全部で何か所に配置するか
	const int MOVE_CATEGORY_COUNT = 3;
	
	/// <summary>
	/// Belonging id last passed to SetCurrentEquipDispWeaponType, which uses it to pick the
	/// starting category.
	/// </summary>
	private int m_CurrentBelongingId;

	/// <summary>
	/// Set by the first Init. Before that, SetCurrentEquipDispWeaponType only records the category,
	/// and the Init in Start picks it up.
	/// </summary>
	private bool m_FinishInit = false;


    [SerializeField]
    private CUI_WeaponDataWindow m_WeaponDataWindow;


    [SerializeField]
    private CUIFundagePanel m_CUIFundagePanel;
	

    //ソート方法をどういう順番に並べるか
    [SerializeField]
    private ESortType[] m_SortTypeList = { ESortType.RARITY, ESortType.BREAK_DEGREE, ESortType.ATTACK_MAN, ESortType.ATTACK_OBJ, ESortType.WEAIT, ESortType.IN_BULLET, ESortType.DISTANCE, ESortType.SHOT_RATE };


	//現在のカテゴリタブ
	private EWeaponType m_CurrentDispWeaponCategoryType = EWeaponType.AssaultRifle;

	//ソート
	private void OnValueChange_Sort(bool i_UpdateAllItemFlag){
		// Start built dropdown option i from m_SortTypeList[i], so the selected value indexes that
		// array directly.
		int index = m_SortDrowDown.value;

		SortParamWeapon(m_SortTypeList[index]);
        
        // Init passes false and leaves the redraw to its caller; the dropdown handler passes true
        // so the new order shows at once.
        if (i_UpdateAllItemFlag)
        {
            //表示Update
            m_ScrollEx.UpdateAllItem();
        }

	}

    
    //作業用
    public void OnClick_RepairConf(CUI_HaveWeaponItem i_Item)
    {

        IUserWeaponData userweaponData = SaveMan.UserData.GetWeaponData(i_Item.m_ItemData.m_BelongingId);

        //アイテムの「NEW」表記をOffにして、セーブする
        DispOffNewMarkToSave(userweaponData, i_Item);
      


        // A weapon with an equipping character gets a different confirmation window type than an
        // unequipped one. The NEW mark is cleared before either is opened.
        ICharacterDef characterData = CUI_NCC_WeaponItem.GetWeaponEquipCharacterData(userweaponData);

        if (characterData != null)
        {            
            CreatePayMoneyConfWindow(EMessageWindowType.REPAIR_EQUIPING_TO_DUST, i_Item);
        }
        else
        {
            CreatePayMoneyConfWindow(EMessageWindowType.REPAIR,i_Item);
        }
    }

    protected override  void ApplyUI_StartRepair(CUI_HaveWeaponItem i_Item, DateTime i_BeginTime, DateTime i_EndTime, float i_RepairRatio)
    { 
        i_Item.SetRepairing(i_BeginTime, i_EndTime, i_RepairRatio);            
    }

    protected override void ApplyUI_SetRepairNowFinish(CUI_HaveWeaponItem i_Item)
    {
        base.ApplyUI_SetRepairNowFinish(i_Item);

        i_Item.SetRepairEndGetWaiting();
    }

	protected override void Apply_GetRepairEndWeapon(CUI_HaveWeaponItem i_Item){
		base.Apply_GetRepairEndWeapon(i_Item);

		//データの書き換え:
        IUserWeaponData userweaponData = SaveMan.UserData.GetWeaponData(i_Item.m_ItemData.m_BelongingId);

        // Rebinds the item from a fresh CUserWeaponData built from the saved weapon, with -1 as
        // the shop id.
        CUserWeaponData copy = new CUserWeaponData(userweaponData);
        IWeaponDef weaponData = ResMan.DB.GetWeaponDef(copy.weaponId);		
		i_Item.Set_Weapon(weaponData, copy, -1,false);	//復元しているのでNEWは付けないようにする
	}

	private void SetHaveNum(int i_HaveNum, int i_MaxNum){
		if(m_HaveNumText != null){
			// The label reads the short category name followed by the have and max counts.
			// Example: 12 weapons with a maximum of 200 give the name, then 所持枠：12／200.
			m_HaveNumText.text = string.Format("{0}所持枠：{1}／{2}", CUI_NCC_WeaponItem.GetShortCategoryName( m_CurrentDispWeaponCategoryType),i_HaveNum, i_MaxNum);
		}
	}


    #region UI Event:

    public string GetCategoryName(int i_ItemIndex, out int i_CategoryId, out bool i_Active)
    {
        // The tab index maps through m_SetWeaponCategoryList to a category id. The tab is marked
        // active when that id equals the current category.
        i_CategoryId = (int)m_SetWeaponCategoryList[i_ItemIndex];
        i_Active = i_CategoryId == (int)m_CurrentDispWeaponCategoryType;

        return CUI_NCC_WeaponItem.GetShortCategoryName((EWeaponType)i_CategoryId);
    }

    private void Init_CategoryTabButton()
    {
        // Adds a new controller on every call; Start calls this once. The tab scroll gets one item
        // per category and is then centred on the current category.
        var scrollItemController = m_CategoryTabScrollEx.gameObject.AddComponent<CUI_ScrollExCategoryItemController>();
        scrollItemController.Set(this);
        m_CategoryTabScrollEx.enabled = true;
        m_CategoryTabScrollEx.InstantateItemCount = m_SetWeaponCategoryList.Length;

        //センタリング:
        SetWeaponCategoryTab();

    }

    public void OnClick_CategoryTab(CInfiniteScrollExSimpleItem i_Item)
    {
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);

        // The tab's def id is the category value that GetCategoryName gave it.
        m_CurrentDispWeaponCategoryType = (EWeaponType)i_Item.m_DefId;


        m_CategoryTabScrollEx.SetCenter(i_Item.gameObject.transform.localPosition);
        m_CategoryTabScrollEx.UpdateAllItem();

        ChangeCategoryTab();
    }

    //次のカテゴリへ移動
    public void OnClick_MoveNextCategory()
    {
        // Shifts the tab strip forward by MOVE_CATEGORY_COUNT (3) tabs; the previous button uses
        // -3.
        m_CategoryTabScrollEx.MoveItemValue(MOVE_CATEGORY_COUNT, null);
    }

    //前のカテゴリへ移動
    public void OnClick_MovePrevCategory()
    {
        m_CategoryTabScrollEx.MoveItemValue(-MOVE_CATEGORY_COUNT, null);
    }

    #endregion


    public override void GetScrollItemData(int i_Index, out CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData o_Data1, out CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData o_Data2)
    {
        // Two-per-row layout: row i holds entries 2i and 2i+1, and the second is null when it
        // would run past the list. Example: with 5 entries, row 2 gives entry 4 and null.
        var firstIndex = i_Index * 2;
        o_Data1 = m_DispWeaponList[firstIndex];
        o_Data2 = null;
        if (firstIndex + 1 < m_DispWeaponList.Count)
        {
            o_Data2 = m_DispWeaponList[firstIndex + 1];
        }
    }

    public override CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData GetScrollItemData(int index)
    {
        return m_DispWeaponList[index];
    }



    /// <summary>
    /// 1個しか表示しないものかどうか。
    /// </summary>
    public override bool IsScrollTwoItem() { return false; }

    public override int GetNowScrollDataCount()
    {
        return m_DispWeaponList.Count;
    }




	#region Tab:

	public void SetCurrentEquipDispWeaponType(int i_BelongingId){
		m_CurrentBelongingId = i_BelongingId;
		

		int n_CurrentWeaponId = 0;
		
		// The category comes from the definition of the saved weapon, so the screen opens on that
		// weapon's tab.
		IUserWeaponData l_UserWeaponData = SaveMan.UserData.GetWeaponData(m_CurrentBelongingId);
		if (l_UserWeaponData != null) {
			n_CurrentWeaponId = SaveMan.UserData.GetWeaponData(m_CurrentBelongingId).WeaponId;
			m_CurrentDispWeaponCategoryType = ResMan.DB.GetWeaponDef(n_CurrentWeaponId).WeaponType;
		} else {
			m_CurrentDispWeaponCategoryType = EWeaponType.Handgun;	//ハンドガンを強制初期をカテゴリ表示にしています
		}
		
		// Before the first Init only the category is stored; after it, the list and controller are
		// rebuilt at once.
		if(m_FinishInit){
			ChangeCategoryTab();
		}
	}
	
	//タブをきりかえたタイミングで表示するデータを取得しなおす。
	public void ChangeCategoryTab(){
		Init();

        // Each case selects the item view for its category; a category without a case keeps the
        // previous controller.
        switch (m_CurrentDispWeaponCategoryType)
        {
            case global::EWeaponType.AssaultRifle:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_AssaultRifle>();
                break;
            case global::EWeaponType.Shotgun:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_Shotgun>();
                break;
            case global::EWeaponType.Handgun:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_Handgun>();
                break;
            case global::EWeaponType.RocketLauncher:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_RocketLauncher>();
                break;
            case global::EWeaponType.GrenadeLauncher:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_GrenadeLauncher>();
                break;
            case global::EWeaponType.SniperRifle:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_SniperRifle>();
                break;
            case global::EWeaponType.SubmachineGun:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_SubmachineGun>();
                break;
            case global::EWeaponType.Etc:
                m_ScrollEx.ChangeController<CUI_NCC_SelectWeaponScrollExItemView_Etc>();
                break;
        }
	}
	
	//Updateタブのアップデート処理に表示カテゴリを連動させ
	private void SetWeaponCategoryTab()
    {
        // Centres the tab strip on the tab whose def id equals the current category.
        m_CategoryTabScrollEx.SetCenterDefId((int)m_CurrentDispWeaponCategoryType);
	}

	#endregion
	 
	#region 武器種別判定

	private static bool IsTargetWeaponType(EWeaponType i_NowDispWeaponType, EWeaponType i_CheckItemWeaponType){
		bool l_Result = false;
		if(i_NowDispWeaponType == i_CheckItemWeaponType){
			l_Result = true;
		}
		return l_Result;
	}
	#endregion

	#region 初期化

	/// <summary>
	/// 表示カテゴリーに合わせたリストを作り直す。
	/// カテゴリーをきりかえた時や、装備の変更をした時などに実行する感じで
	/// </summary>
	public new void Init(){
		// Clearing first means every call rebuilds the list from scratch, so repeated calls do not
		// duplicate entries.
		m_DispWeaponList.Clear();

		//１個づつチェック
		SaveMan.UserData.ForEachWeaponData(delegate(IUserWeaponData data) {//IUserWeaponデータが入ってくるforeach構文
			//マスターデータ引っ張ってきて
			IWeaponDef weaponDef = ResMan.DB.GetWeaponDef( data.WeaponId );	//どの種類の武器か調べる
			//武器のカテゴリを取得
			EWeaponType l_WeaponType = weaponDef.WeaponType;

			//カテゴリが一致してればリストに加える
			if(IsTargetWeaponType(m_CurrentDispWeaponCategoryType, l_WeaponType)){
                //装備武器転生時にはMaxLevelのものを除外
                if (m_UIType != UIType.Upgrade || data.Level < weaponDef.MaxLevel)
                {
                    
                        // Each entry carries -1 as its shop id and the saved NEW state, which the
                        // row item later passes to its slot.
                        m_DispWeaponList.Add(new CUI_NewCharacterCustom_MenuWeapon.CDispWeaponData(data.WeaponId, data, -1, SaveMan.UserData.IsWeaponNew(data.BelongingId)));
                }

			}
			return true;
		});
		// The have count is the filtered list for this category, while the maximum is the overall
		// weapon capacity.
		SetHaveNum(m_DispWeaponList.Count, SaveMan.UserData.MaxWeaponCount);
		
		//装備がないときの表示とか
		if(m_NoneItemText != null){
			// Hidden first and shown again only when the filtered list is empty.
			m_NoneItemText.gameObject.SetActive(false);
		}

		if(m_DispWeaponList.Count == 0 ){

			if(m_NoneItemText != null){
				m_NoneItemText.gameObject.SetActive(true);
			}
		}


		//ソート
		OnValueChange_Sort(false);

        // Start added one view per category; only the view for the current category stays enabled.
        foreach(var item in m_ScrollExViewList)
        {
            item.enabled = item.GetEWeaponType() == m_CurrentDispWeaponCategoryType;
        }


        m_ScrollEx.enabled = true;

		m_FinishInit = true;
	}

	public bool isFinishInit{
		get{
			return m_FinishInit;
		}
	}

    #endregion
    
    private void Start()
    {
        
        // Options are rebuilt so their order matches m_SortTypeList, which OnValueChange_Sort
        // depends on.
        m_SortDrowDown.options.Clear();
        m_SortDrowDown.captionText.text = string.Empty;
        for (int i = 0; i < m_SortTypeList.Length; ++i)
        {
            m_SortDrowDown.options.Add(new UnityEngine.UI.Dropdown.OptionData(GetSortTypeName(m_SortTypeList[i])));
        }

        m_SortDrowDown.captionText.text = m_SortDrowDown.options[0].text;
        m_SortDrowDown.value = 0;
		// The listener is added after the initial value is set, so setting value 0 here starts no
		// sort.
		m_SortDrowDown.onValueChanged.AddListener(delegate(int i_Index){
				OnValueChange_Sort(true);
		});

        // One item view per category is added here once, and each is given this menu; Init later
        // re-enables only the view for the current category.
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_AssaultRifle>());		//0
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_Shotgun>());			//1	
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_Handgun>());			//2	
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_RocketLauncher>());	//3	
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_GrenadeLauncher>());	//4	
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_SniperRifle>());		//5	
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_SubmachineGun>());		//6	
        m_ScrollExViewList.Add(m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectWeaponScrollExItemView_Etc>());                //7

        foreach (var item in m_ScrollExViewList) {
            item.SetSelectWeaponMenu(this);
            item.enabled = item.GetEWeaponType() == m_CurrentDispWeaponCategoryType;
        }
        m_ScrollEx.gameObject.AddComponent<CUI_HaveTwoItemScrollExItemView>();
        m_ScrollEx.enabled = true;

		// Init runs before the tab strip is built and sets m_FinishInit, so later
		// SetCurrentEquipDispWeaponType calls rebuild immediately.
		Init();
        
		Init_CategoryTabButton();
	}
	
    
	void Update () {

	}

    /// <summary>
    /// 詳細画面だけを開く
    /// </summary>
    public void OnClick_OpenDetailWindow(CUI_HaveWeaponItem i_Item)
    {
        //アイテムの「NEW」表記をOffにして、セーブする

        IWeaponDef def = ResMan.DB.GetWeaponDef(i_Item.m_ItemData.m_DefId);

        // A belonging id of -1 marks an item with no saved weapon. The window then opens with the
        // definition only, and no NEW mark is cleared.
        IUserWeaponData l_UserWeaponData = (i_Item.m_ItemData.m_BelongingId != -1)
                               ? SaveMan.UserData.GetWeaponData(i_Item.m_ItemData.m_BelongingId)
                               : null;


        if (l_UserWeaponData != null)
        {
            DispOffNewMarkToSave(l_UserWeaponData, i_Item);
        }
 
        m_WeaponDataWindow.Set(ResMan.DB.GetWeaponDef(def.Id), l_UserWeaponData, null,null);
        m_WeaponDataWindow.Open();
        
    }


    /// <summary>
    /// 売却可能な詳細画面を開く
    /// </summary>
    /// <param name="i_Item"></param>
    public void OnClick_OpenSellWindow(CUI_HaveWeaponItem i_Item)
    {
        IWeaponDef def = ResMan.DB.GetWeaponDef(i_Item.m_ItemData.m_DefId);

        IUserWeaponData l_UserWeaponData = (i_Item.m_ItemData.m_BelongingId != -1)
                                    ? SaveMan.UserData.GetWeaponData(i_Item.m_ItemData.m_BelongingId)
                                    : null;

        if(l_UserWeaponData != null)
        {
            DispOffNewMarkToSave(l_UserWeaponData, i_Item);
        }

        // FinishSell is passed as the callback together with the buy controller, so a successful
        // sale refreshes the funds panel and the list.
        m_WeaponDataWindow.Set(ResMan.DB.GetWeaponDef(def.Id), l_UserWeaponData, m_CUIBuyWindowController, FinishSell);
        m_WeaponDataWindow.Open();
        
    }

    /// <summary>
    /// 売却処理完了した際の処理。
    /// </summary>
    /// <param name="i_SellResult">true:売却に成功した/false:失敗</param>
    public void FinishSell(bool i_SellResult)
    {
        // Only a successful sale refreshes: the funds panel syncs first, then ChangeCategoryTab
        // rebuilds the list from save data.
        if (i_SellResult)
        {
            if (m_CUIFundagePanel != null)
            {
                m_CUIFundagePanel.ServerSync(false);
            }

            ChangeCategoryTab();
        }
    }

    public void OnClick_Item(CUI_HaveWeaponItem i_Item)
    {

        // Clears the NEW mark only when the save data still flags this weapon as new.
        IUserWeaponData userweaponData = SaveMan.UserData.GetWeaponData(i_Item.m_ItemData.m_BelongingId);

        //アイテムの「NEW」表記をOffにして、セーブする
      
        if (SaveMan.UserData.IsWeaponNew(userweaponData.BelongingId))
        {
            DispOffNewMarkToSave(userweaponData, i_Item);
        }
     
        m_WeaponDataWindow.Set(ResMan.DB.GetWeaponDef(i_Item.m_ItemData.m_DefId),
                                userweaponData,
                                null, null);

        m_WeaponDataWindow.Open();
    }
}
