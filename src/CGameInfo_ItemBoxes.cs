//--------------------------------------------------------------------------------
//	アイテムボックス
//--------------------------------------------------------------------------------
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the item box screen, where category buttons and tab toggles choose which owned items are
/// listed. Listeners bound in Awake lead to CategoryState, which swaps panels and highlights, has
/// the category's nested helper pair save entries with master definitions, then builds rows at once
/// or turns on the first tab toggle, whose handler sets a filter and builds through the matching
/// tab method. Each helper fills one template row and clones it under the template's parent. The
/// before fields record the last build so repeats are skipped. MatchInProgressCoroutine waits until
/// the home button sets m_eState.
/// </summary>
public class CGameInfo_ItemBoxes : AGameInfoOutGame
{
	//====================================
	//	定数宣言
	//====================================
	public enum eState
	{
		None = -1,
		Home = 0,
	}

	/// <summary>
	/// Category values double as list indexes: Character 0 through AddItems 6 select the matching
	/// entries in mGo_CategoryCalum and mGo_Category_Off, so the inspector order of those lists
	/// must follow this order. None (-1) matches no index.
	/// </summary>
	public enum eCategory
    {
        None = -1,
        Character,
        Weapon,
        Costume,
        ObjectWeapon, //オブジェクト武器
        Material,
        Booster,
        AddItems,
    }

    /// <summary>
    /// A weapon tab is the position of its toggle in mBtn_Tab_Weapon cast to this enum, so toggle 0
    /// is Handgun, 5 is Launcher and 6 is Default; WeaponTab maps the first six to a shop weapon
    /// filter and Default to clearing the rows.
    /// </summary>
    public enum eWeapontab
    {
        None = -1,
        Handgun,
        Assault,
        SMG,
        Shotgun,
        Sniper,
        Launcher,
        Default
    }

    /// <summary>
    /// Cast from the toggle index in mBtn_Tab_Costume: toggle 0 is CombatUniform, 1 Uniform and 2
    /// PlainClothes, each mapped to a clothes filter in CostumeTab.
    /// </summary>
    public enum eCostumetab
    {
        None = -1,
        CombatUniform,
        Uniform,
        PlainClothes
    }

    /// <summary>
    /// Cast from the toggle index in mBtn_Tab_ObjectWeapon; FiealdWeaponTab maps Attack, Defense
    /// and Help to the attack, defence and auxiliary field object filters.
    /// </summary>
    public enum eFiealdWeapontab
    {
        None = -1,
        Attack,
        Defense,
        Help
    }

    /// <summary>
    /// Cast from the toggle index in mBtn_Tab_AddItem; Chat (0) and BaseMap (1) also index the
    /// mGo_Bar and mGo_View lists of the add-item helper, so those lists need at least two entries.
    /// </summary>
    public enum eAddItemtab
    {
        None = -1,
        Chat,
        BaseMap,
        Add
    }
    //====================================
	//	public:variable
	//====================================

	//====================================
	//	private:variable(SerializeField)
	//====================================

	//アイテムボックス
	//ホームボタン
	[SerializeField]
	private Button mBtn_Home;
	//キャラクターカテゴリ
	[SerializeField]
	private Button mBtn_Category_Character;
	//武器カテゴリボタン
	[SerializeField]
	private Button mBtn_Category_Weapon;
	//服カテゴリボタン
	[SerializeField]
    private Button mBtn_Category_Costume;
    //フィールド上設置武器カテゴリボタン
    [SerializeField]
    private Button mBtn_Category_Object;
	//素材カテゴリボタン
	[SerializeField]
    private Button mBtn_Category_Material;
	//ブースターカテゴリボタン
	[SerializeField]
	private Button mBtn_Category_Booster;
	//アイテム(追加要素)カテゴリボタン
	[SerializeField]
	private Button mBtn_Category_AddAitems;

    //カテゴリボタンの時の色を格納
    //武器ボタンの時の色
    [SerializeField]
	private GameObject mGo_Category_Weapon_On;
	//服ボタンの時の色
	[SerializeField]
    private GameObject mGo_Category_Costume_On;
    //フィールド上設置ボタンの時の色
    [SerializeField]
    private GameObject mGo_Category_Object_On;
	//素材ボタンの時の色
	[SerializeField]
    private GameObject mGo_Category_Materia_On;
	//ブースターボタンの時の色
	[SerializeField]
	private GameObject mGo_Category_Booster_On;
	//キャラクターボタンの時の色
	[SerializeField]
	private GameObject mGo_Category_Character_On;
	//アイテム(追加要素)時の色
	[SerializeField]
	private GameObject mGo_Category_AddItem_On;

	/// <summary>
	/// One object per category in eCategory order; OffClum shows every entry except the one at the
	/// selected category's index, e.g. with Material selected entry 4 is hidden and entries 0 to 3,
	/// 5 and 6 are shown.
	/// </summary>
	[SerializeField]
	private List<GameObject> mGo_Category_Off;

    /// <summary>
    /// Tab toggles for the weapon category; SetButton binds each to PressTab_Weapon with its list
    /// position, and that position becomes the eWeapontab value. CategoryState turns entry 0 on
    /// when the weapon category opens.
    /// </summary>
    [SerializeField]
    private List<Toggle> mBtn_Tab_Weapon = new List<Toggle>();

    [SerializeField]
    private List<Toggle> mBtn_Tab_Costume = new List<Toggle>();

    [SerializeField]
    private List<Toggle> mBtn_Tab_ObjectWeapon = new List<Toggle>();

    [SerializeField]
    private List<Toggle> mBtn_Tab_AddItem = new List<Toggle>();

	/// <summary>
	/// Per-category content panels in eCategory order; CategoryState activates only the entry whose
	/// index equals the selected category.
	/// </summary>
	[SerializeField]
	private List<GameObject> mGo_CategoryCalum = new List<GameObject>();

	/// <summary>
	/// Nested helpers, each owning the owned-item lists and template row for one category; they are
	/// serializable classes filled in from the inspector, so their template and text references
	/// come from the scene.
	/// </summary>
	[SerializeField]
    private ItemBCCharacter mItemBCCharacter;

    [SerializeField]
    private ItemBCMaterial mItemBCMaterial;

    [SerializeField]
    private ItemBCBooster mItemBCBooster;

    [SerializeField]
    private ItemBCAddItem mItemBCAddItem;

    [SerializeField]
    private ItemBCWeapon mItemBCWeapon;

    [SerializeField]
    private ItemBCCloth mItemBCCloth;

    [SerializeField]
    private ItemBCMapWeapon mItemBCMapWeapon;

    public CUIRepairCTR mCUIRepairCTR;

    //static values.
    public static eCategory m_eCategory = eCategory.None;

    /// <summary>
    /// Category last built by CategoryState; it starts at None so the first call from Start passes
    /// the same-category check, and it is updated only after a full rebuild.
    /// </summary>
    eCategory m_eBeforeCategory = eCategory.None;

    /// <summary>
    /// Last weapon tab that WeaponTab acted on; a matching selection returns early, so rows from
    /// that build stay in place until another tab is picked.
    /// </summary>
    eWeapontab m_eBefoeWeapontab = eWeapontab.None;

    eCostumetab m_eBeforeCostumtab = eCostumetab.None;

    eFiealdWeapontab m_eBeforeFiealdWeapontab = eFiealdWeapontab.None;

    eAddItemtab m_eBeforeAddItemtab = eAddItemtab.None;

    /// <summary>
    /// Current tab selections written by the PressTab methods (and, for add items, by
    /// CategoryState) before the matching tab method compares them with the before values.
    /// </summary>
    eWeapontab m_eWeapontab;

    eCostumetab m_eCostumtab;

    eFiealdWeapontab m_eFiealdWeapontab;

    eAddItemtab m_eAddItemtab;

    //アイテム詳細の出力先が複数あるので表記する
    //====================================
    //	private:variable
    //====================================
    //アイテムボックス
    //ステータ
    private eState m_eState = eState.None;

	//====================================
	//	event method
	//====================================
	protected override void Awake()
	{
		//基底処理
		base.Awake();

        // Listeners are registered once here in Awake, before Start runs CategoryState, so any
        // toggle turned on by CategoryState from then on already reaches its handler.
        SetButton();
	}

	//------------------------------------------------------------------------------
	//	関数名 ： Start( void )
	//	機能 ： 開始時処理
	//	注記 ： なし
	//------------------------------------------------------------------------------
	protected override void Start()
	{
		//基底処理
		base.Start();
        mItemBCWeapon.WindowAct();
        // Resets the static category to Character on each start, since a static value outlives the
        // screen; CategoryState then builds the character list because m_eBeforeCategory is still
        // None.
        m_eCategory = eCategory.Character;
        //ボタンの状態を切り替える
        CategoryState();
    }

	//------------------------------------------------------------------------------
	//	関数名 ： Update( void )
	//	機能 ： 更新
	//	注記 ： なし
	//------------------------------------------------------------------------------
	protected override void Update()
	{
		//基底処理
		base.Update();
	}

	//------------------------------------------------------------------------------
	//	関数名 ： SetButton( void )
	//	機能 ： ボタン設定
	//	注記 ： なし
	//------------------------------------------------------------------------------
	private void SetButton()
	{
		// Each button is bound only when assigned in the inspector; an unassigned button is
		// skipped without error, leaving its category unreachable.
		if (mBtn_Home != null)
		{
			mBtn_Home.onClick.AddListener(PressHomeButton);
		}
		if (mBtn_Category_Character != null)
		{
			mBtn_Category_Character.onClick.AddListener(PressCharacterButton);
		}
		if (mBtn_Category_Weapon != null)
		{
			mBtn_Category_Weapon.onClick.AddListener(PressWeaponButton);
		}
		if (mBtn_Category_Costume != null)
		{
			mBtn_Category_Costume.onClick.AddListener(PressCostumeButton);
		}
		if(mBtn_Category_Object != null)
		{
			mBtn_Category_Object.onClick.AddListener(PressObjectWeaponButton);
		}
		if (mBtn_Category_Material != null)
		{
			mBtn_Category_Material.onClick.AddListener(PressMaterialButton);
		}
		if (mBtn_Category_Booster != null)
		{
			mBtn_Category_Booster.onClick.AddListener( PressBoosterButton );
		}
		if (mBtn_Category_AddAitems != null)
		{
			mBtn_Category_AddAitems.onClick.AddListener(PressAddItemButton);
		}
        
        // Toggle lists are walked by index so the index can be handed to the handler as the tab
        // number.
        for (int Count = 0; Count < mBtn_Tab_Weapon.Count; Count++)
        {
            // The for-loop variable is one variable shared by all iterations, so a lambda
            // capturing Count would see its final value; this per-iteration copy gives each toggle
            // its own index, e.g. toggle 2 always calls PressTab_Weapon(2).
            int ButtonNum = Count;
            if (mBtn_Tab_Weapon[Count] != null)
            {
                mBtn_Tab_Weapon[Count].onValueChanged.AddListener((bool toggle) => {
                    // onValueChanged fires both when the toggle turns on and when it turns off;
                    // only the on event is acted on, so a toggle being deselected triggers no
                    // rebuild and no sound.
                    if(toggle)
                    {
                        PressTab_Weapon(ButtonNum);
                    }
                });
            }
        }

        for (int Count = 0; Count < mBtn_Tab_Costume.Count; Count++)
        {
            int ButtonNum = Count;
            if (mBtn_Tab_Costume[Count] != null)
            {
                mBtn_Tab_Costume[Count].onValueChanged.AddListener((bool toggle) => {
                    if(toggle)
                    {
                        PressTab_Costume(ButtonNum);
                    }
                });
            }
        }

        for (int Count = 0; Count < mBtn_Tab_ObjectWeapon.Count; Count++)
        {
            int ButtonNum = Count;
            if (mBtn_Tab_ObjectWeapon[Count] != null)
            {
                mBtn_Tab_ObjectWeapon[Count].onValueChanged.AddListener((bool toggle) => {
                    if(toggle)
                    {
                        PressTab_ObjectWeapon(ButtonNum);
                    }
                });
            }
        }

        for (int Count = 0; Count < mBtn_Tab_AddItem.Count; Count++)
        {
            int ButtonNum = Count;
            if (mBtn_Tab_AddItem[Count] != null)
            {
                mBtn_Tab_AddItem[Count].onValueChanged.AddListener((bool toggle) => {
                    if(toggle)
                    {
                        PressTab_AddItem(ButtonNum);
                     }
                 });
             }
         }
     }

     //------------------------------------------------------------------------------
     //    関数名 ： PressHomeButton( void )
     //    機能 ： ホームボタンを押下(後にデッキ編成に移る処理)
     //    注記 ： なし
     //------------------------------------------------------------------------------
     private void PressHomeButton()
	{
		// Any value other than None ends the wait loop in MatchInProgressCoroutine, and
		// SetupNextLoadScene then reads Home to choose the next scene.
		m_eState = eState.Home;
	}

	//------------------------------------------------------------------------------
	//	関数名 ： PressWeaponButton( void )
	//	機能 ： 武器ボタン押下
	//	注記 ： なし
	//------------------------------------------------------------------------------
	private void PressWeaponButton()
	{
		// The static category is set first because CategoryState reads it; the tab sound plays
		// afterwards even when CategoryState returns early because this category is already shown.
		m_eCategory = eCategory.Weapon;
		CategoryState();
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
    }

    //------------------------------------------------------------------------------
    //	関数名 ： PressCostumeButton( void )
    //	機能 ： 着せ替え押下
    //	注記 ： なし
    //------------------------------------------------------------------------------
    private void PressCostumeButton()
	{
		m_eCategory = eCategory.Costume;
		CategoryState();
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
    }

    //------------------------------------------------------------------------------
    //	関数名 ： PressObjectWeaponButton( void )
    //	機能 ： フィールド武器ボタン押下
    //	注記 ： なし
    //------------------------------------------------------------------------------
    private void PressObjectWeaponButton()
	{
		m_eCategory = eCategory.ObjectWeapon;
		CategoryState();
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
    }


    //------------------------------------------------------------------------------
    //	関数名 ： PressMaterialButton( void )
    //	機能 ： 素材ボタン押下
    //	注記 ： なし
    //------------------------------------------------------------------------------
    private void PressMaterialButton()
	{
		m_eCategory = eCategory.Material;
		CategoryState();
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
    }

    //------------------------------------------------------------------------------
    //	関数名 ： PressBoosterButton( void )
    //	機能 ： ブースターボタン押下
    //	注記 ： なし
    //------------------------------------------------------------------------------
    private void PressBoosterButton()
	{
		m_eCategory = eCategory.Booster;
		CategoryState();
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
    }

    //------------------------------------------------------------------------------
    //	関数名 ： PressCharacterButton( void )
    //	機能 ： キャラクターボタン押下
    //	注記 ： なし
    //------------------------------------------------------------------------------
    private void PressCharacterButton()
	{
		// Same sequence as the other category buttons; this is also the category Start opens with.
		m_eCategory = eCategory.Character;
		CategoryState();
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
    }

    //------------------------------------------------------------------------------
    //	関数名 ： PressAddItemButton( void )
    //	機能 ： 追加アイテムボタン押下
    //	注記 ： なし
    //------------------------------------------------------------------------------
    private void PressAddItemButton()
	{
		m_eCategory = eCategory.AddItems;
		CategoryState();
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
    }

    //------------------------------------------------------------------------------
    //	機　能 ： Tabボタンの色変更
    //------------------------------------------------------------------------------
    private void SetTextColor(Text txt, bool active)
    {
        // Active tabs get white text and a white child image at about 0.745 alpha; inactive ones
        // get grey text (113/255) and an opaque grey image (150/255). The image is found with
        // GetComponentInChildren on the text's object.
        if (active == true)
        {
            txt.color = new Color(1.0f, 1.0f, 1.0f, 1f);
            txt.GetComponentInChildren<Image>().CheckValidAction((Image img) => { img.color = new Color(1.0f, 1.0f, 1.0f, 0.74509803921568627450980392156863f); });
        }
        else
        {
            txt.color = new Color(113f / 255f, 113f / 255f, 113f / 255f, 1f);
            txt.GetComponentInChildren<Image>().CheckValidAction((Image img) => { img.color = new Color(150f / 255f, 150f / 255f, 150f / 255f, 1f); });
        }
    }


    //------------------------------------------------------------------------------
    //	機　能 ： キャラクターのタブ
    //	補　足 :  武器疾病、スポーツ武器等のタブ
    //------------------------------------------------------------------------------
    private void PressTab_Weapon( int ButtonNum )
    {
        // The toggle index is cast straight to the enum, so list position defines meaning; an
        // index past Default yields a value with no case in WeaponTab.
        m_eWeapontab = (eWeapontab)ButtonNum;

        // Recolours every tab label: the callback compares the loop index Count with ButtonNum, so
        // only the pressed tab is drawn as active and all others as inactive.
        for (int Count = 0; Count < mBtn_Tab_Weapon.Count; Count++)
        {
            mBtn_Tab_Weapon[Count].GetComponentInChildren<Text>().CheckValidAction(
             (Text txt) =>{ SetTextColor(txt, (Count == ButtonNum)); });
        }
        // Content is rebuilt after recolouring; WeaponTab itself skips the rebuild when the tab
        // equals the last one built.
        WeaponTab();
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        Debug.Log(m_eWeapontab);
    }

    //------------------------------------------------------------------------------
    //	機　能 ： キャラクターのタブ
    //	補　足 :  制服、戦闘服等のタブ
    //------------------------------------------------------------------------------
    private void PressTab_Costume( int ButtonNum )
    {
        // Same flow as PressTab_Weapon for the costume toggles: cast the index, recolour labels,
        // let CostumeTab rebuild, play the tab sound.
        m_eCostumtab = (eCostumetab)ButtonNum;

        for (int Count = 0; Count < mBtn_Tab_Costume.Count; Count++)
        {
            mBtn_Tab_Costume[Count].GetComponentInChildren<Text>().CheckValidAction(
            (Text txt) => { SetTextColor(txt, (Count == ButtonNum)); });
        }
        CostumeTab();
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        Debug.Log(m_eCostumtab);
    }

    //------------------------------------------------------------------------------
    //	機　能 ： フィールド武器のタブ
    //	補　足 :  攻撃、防御、補助のタブ
    //------------------------------------------------------------------------------
    private void PressTab_ObjectWeapon( int ButtonNum )
    {
        // Same flow for the field weapon toggles, ending in FiealdWeaponTab.
        m_eFiealdWeapontab = (eFiealdWeapontab)ButtonNum;

        for (int Count = 0; Count < mBtn_Tab_ObjectWeapon.Count; Count++)
        {
            mBtn_Tab_ObjectWeapon[Count].GetComponentInChildren<Text>().CheckValidAction(
            (Text txt) => { SetTextColor(txt, (Count == ButtonNum)); });
        }
        FiealdWeaponTab();
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        Debug.Log(m_eFiealdWeapontab);
    }

    //------------------------------------------------------------------------------
    //	機　能 ： 追加アイテムのタブ
    //	補　足 :  チャット、ベースマップ等のタブ
    //------------------------------------------------------------------------------
    private void PressTab_AddItem( int ButtonNum )
    {
        // Same flow for the add-item toggles, ending in AddItemTab, which swaps bars and views
        // rather than only refiltering.
        m_eAddItemtab = (eAddItemtab)ButtonNum;

        for (int Count = 0; Count < mBtn_Tab_AddItem.Count; Count++)
        {
            mBtn_Tab_AddItem[Count].GetComponentInChildren<Text>().CheckValidAction(
            (Text txt) => { SetTextColor(txt, (Count == ButtonNum)); });
        }
        AddItemTab();
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
        Debug.Log(m_eAddItemtab);
    }

    //------------------------------------------------------------------------------
    //	機　能 ： Categoryの色変更と、Contentを生成する
    //	補　足 :  キャラクターのボタンの色を変える
    //------------------------------------------------------------------------------
    private void CategoryState()
    {
		// All seven highlight objects must be assigned; if any is null the method returns before
		// touching panels and without recording the category, so every later call retries in full.
		if (mGo_Category_Weapon_On == null
			|| mGo_Category_Costume_On == null
			|| mGo_Category_Object_On == null
			|| mGo_Category_Materia_On == null
			|| mGo_Category_Booster_On == null
			|| mGo_Category_Character_On == null
            || mGo_Category_AddItem_On == null)
        {
            return;
        }

        //中身が一緒なら処理を通さない
        if (m_eBeforeCategory == m_eCategory)
        {
            // Reselecting the shown category does nothing here: no panel change, no data reload
            // and no rebuild.
            return;
        }

        // Shows the panel at the selected category's index and hides the rest; with Costume (2)
        // only mGo_CategoryCalum[2] stays active. A list shorter than the category count leaves
        // later categories without a panel.
        for (int Count = 0; Count < mGo_CategoryCalum.Count; Count++)
        {
            if ((int)m_eCategory == Count)
            {
                mGo_CategoryCalum[(int)m_eCategory].SetActive(true);
            }
            else
            {
                mGo_CategoryCalum[Count].SetActive(false);
            }
        }
        // Then flips the off-state overlays, the inverse of the panel choice.
        OffClum(m_eCategory);

        // Each case reloads the helper's owned items first, since MakeContent reads the lists
        // LoadData fills, then shows only the matching highlight. Character, Material and Booster
        // build rows directly; the tabbed categories build through their first tab toggle.
        switch (m_eCategory)
        {
            case eCategory.Character:
                mItemBCCharacter.LoadData();
                mGo_Category_Weapon_On.SetActive(false);
                mGo_Category_Costume_On.SetActive(false);
                mGo_Category_Object_On.SetActive(false);
                mGo_Category_Materia_On.SetActive(false);
				mGo_Category_Booster_On.SetActive(false);
				mGo_Category_Character_On.SetActive(true);
				mGo_Category_AddItem_On.SetActive(false);
                mItemBCCharacter.MakeContent();
                break;
            case eCategory.Weapon:
                mItemBCWeapon.LoadData();
				mGo_Category_Weapon_On.SetActive(true);
				mGo_Category_Costume_On.SetActive(false);
				mGo_Category_Object_On.SetActive(false);
				mGo_Category_Materia_On.SetActive(false);
				mGo_Category_Booster_On.SetActive(false);
				mGo_Category_Character_On.SetActive(false);
				mGo_Category_AddItem_On.SetActive(false);
                // Turning on toggle 0 raises onValueChanged only if it was off, which runs
                // PressTab_Weapon(0) and, through WeaponTab, builds the Handgun rows. If toggle 0
                // is already on, no event fires and the rows last built for the tab stay as they
                // are.
                mBtn_Tab_Weapon[0].isOn = true;
                break;
            case eCategory.Costume:
                mItemBCCloth.LoadData();
                mGo_Category_Weapon_On.SetActive(false);
				mGo_Category_Costume_On.SetActive(true);
				mGo_Category_Object_On.SetActive(false);
				mGo_Category_Materia_On.SetActive(false);
				mGo_Category_Booster_On.SetActive(false);
				mGo_Category_Character_On.SetActive(false);
				mGo_Category_AddItem_On.SetActive(false);
                // Same path through toggle 0: PressTab_Costume(0) sets CombatUniform and
                // CostumeTab builds with that filter.
                mBtn_Tab_Costume[0].isOn = true;
                break;
            case eCategory.ObjectWeapon:
                mItemBCMapWeapon.LoadData();
                mGo_Category_Weapon_On.SetActive(false);
				mGo_Category_Costume_On.SetActive(false);
				mGo_Category_Object_On.SetActive(true);
				mGo_Category_Materia_On.SetActive(false);
				mGo_Category_Booster_On.SetActive(false);
				mGo_Category_Character_On.SetActive(false);
				mGo_Category_AddItem_On.SetActive(false);
                // Toggle 0 leads through PressTab_ObjectWeapon(0) to the attack filter in
                // FiealdWeaponTab.
                mBtn_Tab_ObjectWeapon[0].isOn = true;
                break;
            case eCategory.Material:
                mItemBCMaterial.LoadData();
                mGo_Category_Weapon_On.SetActive(false);
				mGo_Category_Costume_On.SetActive(false);
				mGo_Category_Object_On.SetActive(false);
				mGo_Category_Materia_On.SetActive(true);
				mGo_Category_Booster_On.SetActive(false);
				mGo_Category_Character_On.SetActive(false);
				mGo_Category_AddItem_On.SetActive(false);
                mItemBCMaterial.MakeContent();
                break;
            case eCategory.Booster:
                mItemBCBooster.LoadData();
                mGo_Category_Weapon_On.SetActive(false);
				mGo_Category_Costume_On.SetActive(false);
				mGo_Category_Object_On.SetActive(false);
				mGo_Category_Materia_On.SetActive(false);
				mGo_Category_Booster_On.SetActive(true);
				mGo_Category_Character_On.SetActive(false);
				mGo_Category_AddItem_On.SetActive(false);
                mItemBCBooster.MakeContent();
                break;
            case eCategory.AddItems:
                // The current add-item tab is set to Chat before toggle 0 is switched on, so the
                // handler that toggle triggers sees the same value; whether AddItemTab then acts
                // depends on the last tab it recorded.
                m_eAddItemtab = eAddItemtab.Chat;
                // Only base map data is loaded here; building the base map rows is left to the
                // BaseMap tab.
                mItemBCAddItem.BaseMapLoadData();
				mGo_Category_Weapon_On.SetActive(false);
				mGo_Category_Costume_On.SetActive(false);
				mGo_Category_Object_On.SetActive(false);
				mGo_Category_Materia_On.SetActive(false);
				mGo_Category_Booster_On.SetActive(false);
				mGo_Category_Character_On.SetActive(false);
				mGo_Category_AddItem_On.SetActive(true);
                mBtn_Tab_AddItem[0].isOn = true;
                break;
        }

        // Recorded only after the switch has run, so an early return above leaves the previous
        // category as the comparison point.
        m_eBeforeCategory = m_eCategory;
    }

    //------------------------------------------------------------------------------
    //	機　能 ： それぞれのボタンのオフを格納
    //------------------------------------------------------------------------------
    private void OffClum(eCategory _eCategory)
    {
        // Index i stands for category i, so the overlay for the selected category is hidden and
        // every other one shown.
        for (int Count = 0; Count < mGo_Category_Off.Count; Count++)
        {
            if (Count != (int)_eCategory)
            {
                mGo_Category_Off[Count].SetActive(true);
            }
            else
            {
                mGo_Category_Off[Count].SetActive(false);
            }
        }
    }

    //------------------------------------------------------------------------------
    //	機　能 ： 今どこにいるか判断して生成する場所を切り替える
    //	補　足 :  武器カテゴリのタブが切り替わった時に切り替える
    //------------------------------------------------------------------------------
    private void WeaponTab()
    {
        //中身が一緒なら処理を通さない
        if (m_eWeapontab == m_eBefoeWeapontab)
        {
            // Skipping a repeat keeps the existing rows instead of destroying and recreating them.
            return;
        }

        // Each filter case sets eTabType before MakeContent, because MakeContent keeps only
        // weapons whose type passes IsTargetWeaponType for that tab.
        switch (m_eWeapontab)
        {
            case eWeapontab.Handgun:
                mItemBCWeapon.eTabType = CUIItemList_ShopWeapon.ETab.Handgun;
                mItemBCWeapon.MakeContent();
                break;
            case eWeapontab.Assault:
                mItemBCWeapon.eTabType = CUIItemList_ShopWeapon.ETab.AssaultRifle;
                mItemBCWeapon.MakeContent();
                break;
            case eWeapontab.SMG:
                mItemBCWeapon.eTabType = CUIItemList_ShopWeapon.ETab.SubmachineGun;
                mItemBCWeapon.MakeContent();
                break;
            case eWeapontab.Shotgun:
                mItemBCWeapon.eTabType = CUIItemList_ShopWeapon.ETab.Shotgun;
                mItemBCWeapon.MakeContent();
                break;
            case eWeapontab.Sniper:
                mItemBCWeapon.eTabType = CUIItemList_ShopWeapon.ETab.SniperRifle;
                mItemBCWeapon.MakeContent();
                break;
            case eWeapontab.Launcher:
                mItemBCWeapon.eTabType = CUIItemList_ShopWeapon.ETab.Launcher;
                mItemBCWeapon.MakeContent();
                break;
            // Default builds nothing and only destroys the weapon rows already made.
            case eWeapontab.Default:
                mItemBCWeapon.DeleteObj();
                break;
        }

        // Recorded even when the tab matched no case, so that value is also skipped next time.
        m_eBefoeWeapontab = m_eWeapontab;
    }

    //------------------------------------------------------------------------------
    //	機　能 ： 今どこにいるか判断して生成する場所を切り替える
    //	補　足 :  服のタブが切り替わった時に切り替える
    //------------------------------------------------------------------------------
    private void CostumeTab()
    {
        //中身が一緒なら処理を通さない
        if (m_eCostumtab == m_eBeforeCostumtab)
        {
            return;
        }

        // Tabs map onto the clothes shop filters, Uniform to SchoolUniform and PlainClothes to
        // CasualDress; the filter must be set before MakeContent, which reads it.
        switch (m_eCostumtab)
        {
            case eCostumetab.CombatUniform:
                mItemBCCloth.ETabType = CUIItemList_ShopClothes.ETab.CombatUniform;
                mItemBCCloth.MakeContent();
                break;
            case eCostumetab.Uniform:
                mItemBCCloth.ETabType = CUIItemList_ShopClothes.ETab.SchoolUniform;
                mItemBCCloth.MakeContent();
                break;
            case eCostumetab.PlainClothes:
                mItemBCCloth.ETabType = CUIItemList_ShopClothes.ETab.CasualDress;
                mItemBCCloth.MakeContent();
                break;
        }

        m_eBeforeCostumtab = m_eCostumtab;
    }

    //------------------------------------------------------------------------------
    //	補　足 :   マップ武器のタブを切り替える時に切り替える
    //------------------------------------------------------------------------------
    private void FiealdWeaponTab()
    {
        //中身が一緒なら処理を通さない
        if (m_eBeforeFiealdWeapontab == m_eFiealdWeapontab)
        {
            return;
        }

        // Attack, Defense and Help become the AttackType, DefenceType and AuxiliaryType field
        // object filters, read by MakeContent.
        switch (m_eFiealdWeapontab)
        {
            case eFiealdWeapontab.Attack:
                mItemBCMapWeapon.ETabType = CUIItemList_ShopFieldObj.ETab.AttackType;
                mItemBCMapWeapon.MakeContent();
                break;
            case eFiealdWeapontab.Defense:
                mItemBCMapWeapon.ETabType = CUIItemList_ShopFieldObj.ETab.DefenceType;
                mItemBCMapWeapon.MakeContent();
                break;
            case eFiealdWeapontab.Help:
                mItemBCMapWeapon.ETabType = CUIItemList_ShopFieldObj.ETab.AuxiliaryType;
                mItemBCMapWeapon.MakeContent();
                break;
        }

        m_eBeforeFiealdWeapontab = m_eFiealdWeapontab;
    }

    //------------------------------------------------------------------------------
    //	機　能 ： アイテムのタブを切り替える
    //	
    //	補　足 :  アイテムのタブが切り替わった時に切り替える
    //------------------------------------------------------------------------------
    private void AddItemTab()
    {
        //中身が一緒なら処理を通さない
        if (m_eBeforeAddItemtab == m_eAddItemtab)
        {
            return;
        }

        // Chat and BaseMap each show their own bar and view (indexes 0 and 1) and hide the
        // other's; only BaseMap builds rows, while Chat and Add destroy the base map rows.
        switch (m_eAddItemtab)
        {
            case eAddItemtab.Chat:
                mItemBCAddItem.DeleteObj();
                mItemBCAddItem.mGo_Bar[(int)m_eAddItemtab].SetActive(true);
                mItemBCAddItem.mGo_View[(int)m_eAddItemtab].SetActive(true);
                mItemBCAddItem.mGo_Bar[(int)eAddItemtab.BaseMap].SetActive(false);
                mItemBCAddItem.mGo_View[(int)eAddItemtab.BaseMap].SetActive(false);
                break;
            case eAddItemtab.BaseMap:
                mItemBCAddItem.mGo_Bar[(int)m_eAddItemtab].SetActive(true);
                mItemBCAddItem.mGo_View[(int)m_eAddItemtab].SetActive(true);
                mItemBCAddItem.mGo_Bar[(int)eAddItemtab.Chat].SetActive(false);
                mItemBCAddItem.mGo_View[(int)eAddItemtab.Chat].SetActive(false);
                mItemBCAddItem.MakeBaseMapContent();
                break;
            // Add hides both bars and the chat view, then removes the base map rows.
            case eAddItemtab.Add:
                mItemBCAddItem.mGo_Bar[(int)eAddItemtab.Chat].SetActive(false);
                mItemBCAddItem.mGo_View[(int)eAddItemtab.Chat].SetActive(false);
                mItemBCAddItem.mGo_Bar[(int)eAddItemtab.BaseMap].SetActive(false);
                mItemBCAddItem.DeleteObj();
                break;
        }

        // Same before-value rule as the other tab methods, recorded whatever case ran.
        m_eBeforeAddItemtab = m_eAddItemtab;
    }

    //------------------------------------------------------------------------------
    //	関数名 ： SetupNextLoadScene( void )
    //	機能 ： 次に行くシーンをセットアップ
    //	戻値 ： string : シーン名
    //	注記 ： なし
    //------------------------------------------------------------------------------
    override protected List<string> SetupNextLoadScene()
	{
		//-------------//
		switch (m_eState)
		{
			// Only the Home state names a scene; any other state returns null.
			case eState.Home:
				List<string> listName = new List<string>();
				listName.Add("home");
				return listName;
		}
		//-------------//

		return null;
	}

	//------------------------------------------------------------------------------
	//	関数名 ： MatchInProgressCoroutine( void )
	//	機能 ： アイテムボックス画面のコルーチン
	//	戻値 ： IEnumerator : コルーチン
	//	注記 ： なし
	//------------------------------------------------------------------------------
	override protected IEnumerator MatchInProgressCoroutine()
	{
		// 状態初期化
		m_eState = eState.None;

		// Polls once per frame; PressHomeButton is the only code here that moves m_eState out of
		// None.
		while (m_eState == eState.None)
		{
			yield return null;
		}

		yield return null;
	}

	//====================================
	//	public:function
	//====================================

	//====================================
	//	private:function
	//====================================
	//データをこのページに反映させるのに必要な機能が全部入ってる
	//サーバーからデータをもらってこないのは結んだまま来るから　→　HomeLogin
	private void LoadData()
    {
		mItemBCCharacter.LoadData();
    }
    //====================================
    //	serializable
    //====================================
    [System.Serializable]
    private class ItemBCCharacter
    {
        /// <summary>
        /// Lists the owned characters: LoadData pairs each user character with its master
        /// definition, and MakeContent fills the template row's name, level and icon per entry and
        /// clones it. ItemBCCloth also keeps its own instance only to read the definitions.
        /// </summary>
        public GameObject mGo_ItemBase;
        public GameObject mGo_UnLock;

        //コンテンツで生成
        public Image mIma_Icon;
        public Text mTxt_Name;
        public Text mtxt_Lv;

        /// <summary>
        /// Kept index-aligned with mUserCharacter: both are appended in the same callback, so entry
        /// i of each describes the same character.
        /// </summary>
        private List<ICharacterDef> mCharacterDef = new List<ICharacterDef>();
        private List<IUserCharacterData> mUserCharacter = new List<IUserCharacterData>();

        //生成したものを保存しておく場所
        private List<GameObject> ItemBase = new List<GameObject>();
        //====================================
        //	private:function
        //====================================

        //------------------------------------------------------------------------------
        //	関数名 ： DataInit( void )
        //	機能 ： データ初期化
        //	注記 ： なし
        //------------------------------------------------------------------------------
        private void DataInit()
        {
            // Empties both lists so a reload replaces rather than appends.
            if (mCharacterDef.Count > 0)
            {
                mCharacterDef.RemoveRange(0, mCharacterDef.Count);
            }
            if (mUserCharacter.Count > 0)
            {
                mUserCharacter.RemoveRange(0, mUserCharacter.Count);
            }
        }

        //------------------------------------------------------------------------------
        //	機　能 ： データをセットする
        //	補　足 ： ユーザーデータから引っ張ってくる→なければフラグで囲ってのが入った奴の生成(中身が入ってる＝所持している扱い)
        //------------------------------------------------------------------------------
        public void LoadData()
        {
            DataInit();

            CSaveDataManager DM = CMonoSingleton<CSaveDataManager>.Instance;
            CResourceManager RM = CMonoSingleton<CResourceManager>.Instance;

            // Visits each character in the save data and looks up its definition by CharacterId;
            // whatever GetCharacterDef returns is appended unchecked, keeping the two lists the
            // same length.
            DM.UserData.ForEachCharacterData(data_Ch =>
            {
                //マスターデータ
                ICharacterDef def = RM.DB.GetCharacterDef(data_Ch.CharacterId);

                mCharacterDef.Add(def);
                mUserCharacter.Add(data_Ch);

                return true;
            });
        }
        /// <summary>
        /// Returns the live list, not a copy; ItemBCCloth reads it after its own LoadData call.
        /// </summary>
        public List<ICharacterDef> GetCharaDef()
        {
            return mCharacterDef;
        }
        //------------------------------------------------------------------------------
        //	機　能 ： インスタンスを生成して情報を呼び出す
        //	補　足 ： 生成→名前、LV、画像を更新
        //------------------------------------------------------------------------------
        public void MakeContent()
        {
            // Clears earlier clones before building.
            DeleteObj();

            if (mCharacterDef.Count > 0)
            {
                // The template is switched on so clones start active, filled with the current
                // entry's values, and cloned; the last line hides it again so only clones show.
                mGo_ItemBase.SetActive(true);
                // Clones go under the template's parent, so the template must sit inside the
                // list's content object.
                GameObject ContentObj = mGo_ItemBase.transform.parent.gameObject;

                for (int ItemCount = 0; ItemCount < mCharacterDef.Count; ItemCount++)
                {
                    mTxt_Name.text = mCharacterDef[ItemCount].Name;
                    // Level comes from CalcLevel on the stored experience, shown through SetLevel,
                    // so a level of 0 shows as 1.
                    mtxt_Lv.text = SetLevel(mCharacterDef[ItemCount].CalcLevel(mUserCharacter[ItemCount].Exp));
                    mIma_Icon.sprite = ChangeIcon(mCharacterDef[ItemCount].IconResPath);
                    // Switched off before each clone so every clone has it inactive; it is
                    // switched back on for the template after the loop.
                    mGo_UnLock.SetActive(false);
                    GameObject _itemObj = Instantiate(mGo_ItemBase);
                    // worldPositionStays false keeps the clone's local layout under the content
                    // object instead of its world position.
                    _itemObj.transform.SetParent(ContentObj.transform, false);
                    // Names are 1-based from the list index, e.g. the third character becomes
                    // ItemBox3.
                    _itemObj.name = "ItemBox" + (ItemCount + 1);
                    //入れたものを保存しておく場所、削除の時にここから削除しろー
                    ItemBase.Add(_itemObj);
                }

                mGo_UnLock.SetActive(true);
            }
            // Runs even with no characters, so an empty save leaves only the hidden template.
            mGo_ItemBase.SetActive(false);
        }

        //------------------------------------------------------------------------------
        //	機　能 ： 画像を変更する
        //	補　足 :  ファイルパスの画像を出力
        //------------------------------------------------------------------------------
        private Sprite ChangeIcon(string path)
        {
            Sprite _sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(path);

            return _sprite;
        }

        //------------------------------------------------------------------------------
        //	機　能 ： content初期化
        //	補　足 :  生成されたものの削除
        //------------------------------------------------------------------------------
        private void DeleteObj()
        {
            if (ItemBase.Count <= 0) { return; }

            for (int ItemCount = 0; ItemCount < ItemBase.Count; ItemCount++)
            {
                Destroy(ItemBase[ItemCount]);
            }
        }
        //====================================
        //	protected:function
        //====================================
        //------------------------------------------------------------------------------
        //	関数名 ： SetLevel( void )
        //	機能 ： Levelのテキストをセットする
        //	注記 ： なし
        //------------------------------------------------------------------------------
        protected string SetLevel(int i_Level)
        {
            string Str_Level = string.Empty;

            // Levels are stored 0-based: 0 shows as "1", 4 as "5", and any negative value shows
            // "--".
            if (0 <= i_Level)
            {
                //配列なんで1足す
                Str_Level = (i_Level + 1).ToString();
            }
            else
            {
                Str_Level = "--";
            }

            return Str_Level;
        }
    }

    /// <summary>
    /// Lists owned weapons for the selected weapon tab: LoadData pairs save entries with
    /// definitions, and MakeContent computes performance values at the weapon's level and state,
    /// fills name, damage, two stat lines and anti type on the template, clones it, and hands each
    /// clone's repair control the weapon.
    /// </summary>
    [System.Serializable]
    private class ItemBCWeapon
    {
        public GameObject mGo_ItemBase;
        public CUIRepairCTR mCUIRepairCTR;

        public Text mtxt_Name;

        //破壊力
        public Text mtxt_AttacValue;

        //各種データ
        public Text mtxt_Data1Value;
        public Text mtxt_Data2Value;

        //対人、対物
        public Text mtxt_AntiName;
        public Text mtxt_AntiName_E;

        //歩兵、戦車用画像
        public Image mim_AntiIcon;

        /// <summary>
        /// Filter set by WeaponTab before each MakeContent; only weapons whose type passes
        /// IsTargetWeaponType for this tab are built.
        /// </summary>
        public CUIItemList_ShopWeapon.ETab eTabType;

        /// <summary>
        /// Index-aligned with mUserWeapon, both appended together in LoadData.
        /// </summary>
        private List<IWeaponDef> mWeaponDef = new List<IWeaponDef>();
        private List<IUserWeaponData> mUserWeapon = new List<IUserWeaponData>();

        //生成したものを保存しておく場所
        private List<GameObject> mItemBase = new List<GameObject>();


        //====================================
        //	private:constant
        //====================================
        //各種データの文字用
        private const string WEIGHT = "重量：";               //重量
        private const string CHARGES = "│ 装填数：";         //装填数
        private const string RESERVE = "│ 予備弾数：";       //予備弾数
        private const string CORECTION_BULLET_RATE = "│ 集弾率：";       //集弾率
        private const string RANGE = "│ 有効射程距離：";        //有効射程距離
        private const string RATE = "発射レート：";           //発射レート
        private const string BURST = "│ バースト：";         //バースト
        private const string SPECIALQUALITY = "│ 特性：";              //特性
        private const string DEGRADED = "│ 劣化状態：";           //劣化状態

        //対人、対物用
        private const string ANTIHUMAN = "対人兵器";
        private const string ANTIHUMAN_E = "Anti Human";
        private const string ANTIOBJECT = "対物兵器";
        private const string ANTIOBJECT_E = "Anti Object";

        /// <summary>
        /// Icon paths for AntiTypeSet: entry 0 for anti-human weapons, entry 1 for anti-object
        /// weapons.
        /// </summary>
        private string[] ANTI_ICON_PASS =
            {
                "Textures/AntiCategory/icon_AntiHuman",
                "Textures/AntiCategory/icon_AntiObject",
        };

        public void WindowAct()
        {
        }
        //------------------------------------------------------------------------------
        //	関数名 ： DataInit( void )
        //	機能 ： データ初期化
        //	注記 ： なし
        //------------------------------------------------------------------------------
        private void DataInit()
        {
            if (mWeaponDef.Count > 0)
            {
                mWeaponDef.RemoveRange(0, mWeaponDef.Count);
            }
            if (mUserWeapon.Count > 0)
            {
                mUserWeapon.RemoveRange(0, mUserWeapon.Count);
            }
        }

        //------------------------------------------------------------------------------
        //	機　能 ： データをセットする
        //	補　足 ： ユーザーデータから引っ張ってくる→なければフラグで囲ってのが入った奴の生成(中身が入ってる＝所持している扱い)
        //------------------------------------------------------------------------------
        public void LoadData()
        {
            DataInit();

            CSaveDataManager DM = CMonoSingleton<CSaveDataManager>.Instance;
            CResourceManager RM = CMonoSingleton<CResourceManager>.Instance;

            // Each weapon in the save data is paired with its definition by WeaponId, with no
            // check on the looked-up value.
            DM.UserData.ForEachWeaponData(data_We =>
            {
                //マスターデータ
                IWeaponDef def = RM.DB.GetWeaponDef(data_We.WeaponId);

                mWeaponDef.Add(def);
                mUserWeapon.Add(data_We);

                return true;
            });
        }

        public void UpdateWeapon()
        {
        }

        //------------------------------------------------------------------------------
        //	機　能 ： インスタンスを生成して情報を呼び出す
        //	補　足 ： 生成→名前、LV、画像を更新
        //------------------------------------------------------------------------------
        public void MakeContent()
        {
            // Old clones are destroyed first, so a tab change replaces the list instead of adding
            // to it.
            DeleteObj();

            if (mWeaponDef.Count > 0)
            {
                mGo_ItemBase.SetActive(true);
                GameObject ContentObj = mGo_ItemBase.transform.parent.gameObject;

                for (int ItemCount = 0; ItemCount < mWeaponDef.Count; ItemCount++)
                {
                    IUserWeaponData userWeapon = mUserWeapon[ItemCount];
                    IWeaponDef defWeapon = mWeaponDef[ItemCount];
					// Parameters are looked up for every owned weapon, including those the tab
					// filter then skips, with the user's Level choosing the performance set and
					// State the strength set.
					IWeaponPerfParams perfParams = defWeapon.GetPerfParams(userWeapon.Level);
					IWeaponStrengthParams params_ = perfParams.GetStrengthParams(userWeapon.State);
					//タブごとに生成物を変更しておる。
					if (CUIItemList_ShopWeapon.IsTargetWeaponType(this.eTabType, defWeapon.WeaponType))
                    {
                        //武器の名前
                        if (mtxt_Name != null)
                        {
                            mtxt_Name.text = defWeapon.Name;
                        }

                        //破壊力
                        if (mtxt_AttacValue != null)
                        {
                            mtxt_AttacValue.text = params_.MaxDamage.ToString();
                        }

                        //各種データ(信頼度と回復は下限上限をデータ生成に入れる)
                        if (mtxt_Data1Value != null)
                        {
                            // The first stat line joins labelled weight, magazine size, spare
                            // ammo, pellet count and maximum range, with every label after the
                            // first opening with a bar separator.
                            string Weight = defWeapon.Weight.ToString();            //重量
                            string Charges = params_.MaxMagazineAmmoCount.ToString();// 装填数
                            string Reserve = params_.MaxSpareAmmoCount.ToString();   //予備弾数
                            string CorectionBallet = params_.PelletCount.ToString(); //集弾率
                            string Range = params_.MaxRange.ToString();              //有効射程距離

                            string data1Text = WEIGHT + Weight + CHARGES + Charges + RESERVE + Reserve + CORECTION_BULLET_RATE + CorectionBallet + RANGE + Range;
                            mtxt_Data1Value.text = data1Text;
                        }

                        // Anti type text and icon are written for every matching weapon,
                        // independent of the stat text fields.
                        EObjectCategory antiType = defWeapon.AntiObjCat;
                        AntiTypeSet(antiType);

                        if (mtxt_Data2Value != null)
                        {
                            // The second stat line joins fire interval, burst count and the object
                            // attribute, and ends with the degradation label followed by an empty
                            // value.
                            string Rate = params_.FireInterval.ToString();      //発射レート
                            string Burst = params_.BurstFireCount.ToString();     //バースト
                            string SpecialQualities = defWeapon.ObjAttr.ToString();   //特性
                            string DegraDed = "";                          //劣化状態

                            string data2Text =
                                RATE + Rate + BURST + Burst + SPECIALQUALITY + SpecialQualities + DEGRADED + DegraDed;

                            mtxt_Data2Value.text = data2Text;
                        }
                        // Cloned after all fields are filled, so the clone carries this weapon's
                        // values while the template is overwritten by the next one.
                        GameObject _itemObj = Instantiate(mGo_ItemBase);
                        _itemObj.transform.SetParent(ContentObj.transform, false);
                        _itemObj.name = "ItemBox" + (ItemCount + 1);
                        //入れたものを保存しておく場所、削除の時にここから削除しろー
                        mItemBase.Add(_itemObj);
                        // A clone without a CUIRepairCTR component is listed without repair data.
                        var repairCtr = _itemObj.GetComponent<CUIRepairCTR>();;
                        if(repairCtr != null)
                        		{
                        			// The weapon definition and user record are assigned first,
                        			// then LifeSet and IsRepair are called in that order.
                        			repairCtr._IWeaponDef = defWeapon;
                        			repairCtr._IUserWeaponData = userWeapon;
                        			repairCtr.LifeSet();
                        			repairCtr.IsRepair();
                        		}
                    }
                }
            }
            // Hidden again even when no weapon matched the tab.
            mGo_ItemBase.SetActive(false);
        }

        //------------------------------------------------------------------------------
        //	機　能 ： content初期化
        //	補　足 :  生成されたものの削除
        //------------------------------------------------------------------------------
        public void DeleteObj()
        {
            // Public so the Default case in WeaponTab can remove the rows; on an empty list the
            // loop simply does not run.
            for (int ItemCount = 0; ItemCount < mItemBase.Count; ItemCount++)
            {
                Destroy(mItemBase[ItemCount]);
            }
        }

        //------------------------------------------------------------------------------
        //	機　能 ： 画像を変更する
        //	補　足 :  ファイルパスの画像を出力
        //------------------------------------------------------------------------------
        private Sprite ChangeIcon(string path)
        {
            Sprite _sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(path);

            return _sprite;
        }

        //------------------------------------------------------------------------------
        //	機　能 ： 画像と対物の情報を出力する
        //	補　足 :  対物タイプを切り分けて、対物に書き込む
        //------------------------------------------------------------------------------
        private void AntiTypeSet(EObjectCategory _antiType)
        {
            string antiTypeText = string.Empty;
            string antiTypeText_E = string.Empty;
            Sprite spr = null;

            // Human and Material each pick text, English text and an icon; None, and any other
            // value, leaves both texts empty and the sprite null, which clears the icon.
            switch (_antiType)
            {
                case EObjectCategory.Human:
                    {
                        antiTypeText = ANTIHUMAN;
                        antiTypeText_E = ANTIHUMAN_E;
                        spr = ChangeIcon(ANTI_ICON_PASS[0]);
                        break;
                    }
                case EObjectCategory.Material:
                    {
                        antiTypeText = ANTIOBJECT;
                        antiTypeText_E = ANTIOBJECT_E;
                        spr = ChangeIcon(ANTI_ICON_PASS[1]);
                        break;
                    }
                case EObjectCategory.None:
                    {
                        antiTypeText = string.Empty;
                        antiTypeText_E = string.Empty;
                        break;
                    }
            }

            // Each output is optional and skipped when unassigned.
            if (mtxt_AntiName != null)
            {
                mtxt_AntiName.text = antiTypeText;
            }

            if (mtxt_AntiName_E != null)
            {
                mtxt_AntiName_E.text = antiTypeText_E;
            }

            if (mim_AntiIcon != null)
            {
                mim_AntiIcon.sprite = spr;
            }
        }
    }

    /// <summary>
    /// Lists owned clothes for the selected costume tab and shows, as each row's icon, the icon of
    /// an owned character that can wear the item.
    /// </summary>
    [System.Serializable]
    private class ItemBCCloth
    {
        public GameObject mGo_ItemBase;

        //コンテンツで生成
        public Image mIma_Icon;
        public Text mtxt_Name;

        //準備
        public CUIItemList_ShopClothes.ETab ETabType;

        private List<IClothesDef> mClothDef = new List<IClothesDef>();
        private List<IUserClothesData> mUserCloth = new List<IUserClothesData>();

        /// <summary>
        /// Private helper instance, not set from the inspector, used only to load owned character
        /// definitions for wearer matching; it is not used to build rows.
        /// </summary>
        private ItemBCCharacter mItemBCCharacter = new ItemBCCharacter();

        //生成したものを保存しておく場所
        private List<GameObject> ItemBase = new List<GameObject>();
        //====================================
        //	private:function
        //====================================

        //------------------------------------------------------------------------------
        //	関数名 ： DataInit( void )
        //	機能 ： データ初期化
        //	注記 ： なし
        //------------------------------------------------------------------------------
        private void DataInit()
        {
            if (mClothDef.Count > 0)
            {
                mClothDef.RemoveRange(0, mClothDef.Count);
            }
            if (mUserCloth.Count > 0)
            {
                mUserCloth.RemoveRange(0, mUserCloth.Count);
            }
        }

        //------------------------------------------------------------------------------
        //	機　能 ： データをセットする
        //	補　足 ： ユーザーデータから引っ張ってくる→なければフラグで囲ってのが入った奴の生成(中身が入ってる＝所持している扱い)
        //------------------------------------------------------------------------------
        public void LoadData()
        {
            DataInit();

            CSaveDataManager DM = CMonoSingleton<CSaveDataManager>.Instance;
            CResourceManager RM = CMonoSingleton<CResourceManager>.Instance;

            DM.UserData.ForEachClothesData(data_Ch =>
            {
                //マスターデータ
                IClothesDef def = RM.DB.GetClothesDef(data_Ch.ClothesId);

                mClothDef.Add(def);
                mUserCloth.Add(data_Ch);

                return true;
            });

            // Loads the owned characters together with the clothes so MakeContent can match
            // wearers.
            mItemBCCharacter.LoadData();
        }

        //------------------------------------------------------------------------------
        //	機　能 ： インスタンスを生成して情報を呼び出す
        //	補　足 ： 生成→名前、LV、画像を更新
        //------------------------------------------------------------------------------
        public void MakeContent()
        {
            DeleteObj();

            if (mClothDef.Count > 0)
            {
                List<ICharacterDef> charaDef = mItemBCCharacter.GetCharaDef();

                mGo_ItemBase.SetActive(true);
                GameObject ContentObj = mGo_ItemBase.transform.parent.gameObject;

                for (int ItemCount = 0; ItemCount < mClothDef.Count; ItemCount++)
                {
                    EClothesType clothType = mClothDef[ItemCount].ClothesType;
                    // Only clothes whose type passes IsTargetClothesType for the filter set by
                    // CostumeTab are built.
                    if (CUIItemList_ShopClothes.IsTargetClothesType(this.ETabType, clothType))
                    {
                        if (mtxt_Name != null)
                        {
                            mtxt_Name.text = mClothDef[ItemCount].Name;
                        }

                        if (mIma_Icon != null)
                        {
                            // Searches all owned characters with CheckEquipment on each character
                            // type; the last match wins, e.g. if characters 1 and 3 can both wear
                            // the item, character 3's icon is used. With no match the path stays
                            // empty and is passed to ChangeIcon as is.
                            string pass = string.Empty;
                            //----------
                            for (int Count = 0; Count < charaDef.Count; Count++)
                            {
                                if (CMonoSingleton<CResourceManager>.Instance.DB.CheckEquipment((int)charaDef[Count].CharaType, mClothDef[ItemCount]))
                                {
                                    pass = charaDef[Count].IconResPath;
                                }
                            }

                            mIma_Icon.sprite = ChangeIcon(pass);
                        }
                        GameObject _itemObj = Instantiate(mGo_ItemBase);
                        _itemObj.transform.SetParent(ContentObj.transform, false);
                        // Names keep the item's index in the full list, so with a filter the
                        // numbers can skip, e.g. matching items at indexes 2 and 5 become ItemBox3
                        // and ItemBox6.
                        _itemObj.name = "ItemBox" + (ItemCount + 1);
                        //入れたものを保存しておく場所、削除の時にここから削除しろー
                        ItemBase.Add(_itemObj);
                    }
                }
            }
            mGo_ItemBase.SetActive(false);
        }

        //------------------------------------------------------------------------------
        //	機　能 ： 画像を変更する
        //	補　足 :  ファイルパスの画像を出力
        //------------------------------------------------------------------------------
        private Sprite ChangeIcon(string path)
        {
            Sprite _sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(path);

            return _sprite;
        }

        //------------------------------------------------------------------------------
        //	機　能 ： content初期化
        //	補　足 :  生成されたものの削除
        //------------------------------------------------------------------------------
        private void DeleteObj()
        {
            if (ItemBase.Count <= 0) { return; }

            for (int ItemCount = 0; ItemCount < ItemBase.Count; ItemCount++)
            {
                Destroy(ItemBase[ItemCount]);
            }
        }
    }

    /// <summary>
    /// Lists owned field objects for the selected field weapon tab, filling name, level, main
    /// parameter with captions and a parameter text from the AUIListItem_FieldObj helpers.
    /// </summary>
    [System.Serializable]
    private class ItemBCMapWeapon
    {
        public GameObject mGo_ItemBase;

        //コンテンツで生成
        public Text mtxt_Name;
        public Text mtxt_Lv;
        public Text mtxt_Attack;
        public Text mtxt_Date1Value;
        public Text mCaption;
        public Text mCaptionEn;

        public CUIItemList_ShopFieldObj.ETab ETabType;

        /// <summary>
        /// Index-aligned with mUserFieldObject; the user entry supplies the Level passed to the
        /// helper methods.
        /// </summary>
        private List<IFieldObjectDef> mFieldObjectDef = new List<IFieldObjectDef>();
        private List<IUserFieldObjectData> mUserFieldObject = new List<IUserFieldObjectData>();

        //生成したものを保存しておく場所
        private List<GameObject> ItemBase = new List<GameObject>();
        //====================================
        //	private:function
        //====================================

        //------------------------------------------------------------------------------
        //	関数名 ： DataInit( void )
        //	機能 ： データ初期化
        //	注記 ： なし
        //------------------------------------------------------------------------------
        private void DataInit()
        {
            if (mFieldObjectDef.Count > 0)
            {
                mFieldObjectDef.RemoveRange(0, mFieldObjectDef.Count);
            }
            if (mUserFieldObject.Count > 0)
            {
                mUserFieldObject.RemoveRange(0, mUserFieldObject.Count);
            }
        }

        //------------------------------------------------------------------------------
        //	機　能 ： データをセットする
        //	補　足 ： ユーザーデータから引っ張ってくる→なければフラグで囲ってのが入った奴の生成(中身が入ってる＝所持している扱い)
        //------------------------------------------------------------------------------
        public void LoadData()
        {
            DataInit();

            CSaveDataManager DM = CMonoSingleton<CSaveDataManager>.Instance;
            CResourceManager RM = CMonoSingleton<CResourceManager>.Instance;

            DM.UserData.ForEachFieldObjectData(data_Ma =>
            {
                //マスターデータ
                IFieldObjectDef def = RM.DB.GetFieldObjectDef(data_Ma.FieldObjectId);

                mFieldObjectDef.Add(def);
                mUserFieldObject.Add(data_Ma);

                return true;
            });
        }

        //------------------------------------------------------------------------------
        //	機　能 ： インスタンスを生成して情報を呼び出す
        //	補　足 ： 生成→名前、LV、画像を更新
        //------------------------------------------------------------------------------
        public void MakeContent()
        {
            DeleteObj();

            if (mFieldObjectDef.Count > 0)
            {
                mGo_ItemBase.SetActive(true);
                GameObject ContentObj = mGo_ItemBase.transform.parent.gameObject;

                for (int ItemCount = 0; ItemCount < mFieldObjectDef.Count; ItemCount++)
                {
                    // Only field objects whose FieldObjType passes IsTargetFieldObjectType for the
                    // filter set by FiealdWeaponTab are built.
                    if (CUIItemList_ShopFieldObj.IsTargetFieldObjectType(this.ETabType, mFieldObjectDef[ItemCount].FieldObjType))
                    {
                        if (mtxt_Name != null)
                        {
                            mtxt_Name.text = mFieldObjectDef[ItemCount].Name;
                        }
                        if (mtxt_Lv != null)
                        {
                            // Uses the stored Level through SetLevel, so a stored 0 is shown as 1.
                            mtxt_Lv.text = SetLevel(mUserFieldObject[ItemCount].Level);
                        }
                        // The attack value and both captions are written only when all three texts
                        // are assigned.
                        if(mtxt_Attack != null && mCaption != null && mCaptionEn != null)
                        {
                            var attack = float.NaN;
                            string caption, captionEn;
                            AUIListItem_FieldObj.GetMainParamData(mFieldObjectDef[ItemCount], mUserFieldObject[ItemCount].Level, out caption, out captionEn, out attack);
                            // A NaN attack from GetMainParamData is shown as empty text rather
                            // than as a number.
                            mtxt_Attack.text = !float.IsNaN(attack) ? attack.ToString() : string.Empty;
                            mCaption.text = caption;
                            mCaptionEn.text = captionEn;
                        }
                        if(mtxt_Date1Value != null)
                        {
                            // The parameter text is built from the definition at the user's level.
                            mtxt_Date1Value.text = AUIListItem_FieldObj.MakeParamsText(mFieldObjectDef[ItemCount], mUserFieldObject[ItemCount].Level);
                        }
                        GameObject _itemObj = Instantiate(mGo_ItemBase);
                        _itemObj.transform.SetParent(ContentObj.transform, false);
                        _itemObj.name = "ItemBox" + (ItemCount + 1);
                        //入れたものを保存しておく場所、削除の時にここから削除しろー
                        ItemBase.Add(_itemObj);
                    }
                }
            }
            mGo_ItemBase.SetActive(false);
        }

        //------------------------------------------------------------------------------
        //	機　能 ： content初期化
        //	補　足 :  生成されたものの削除
        //------------------------------------------------------------------------------
        private void DeleteObj()
        {
            if (ItemBase.Count <= 0) { return; }

            for (int ItemCount = 0; ItemCount < ItemBase.Count; ItemCount++)
            {
                Destroy(ItemBase[ItemCount]);
            }
        }

        //====================================
        //	protected:function
        //====================================
        //------------------------------------------------------------------------------
        //	関数名 ： SetLevel( void )
        //	機能 ： Levelのテキストをセットする
        //	注記 ： なし
        //------------------------------------------------------------------------------
        protected string SetLevel(int i_Level)
        {
            string Str_Level = string.Empty;

            if (0 <= i_Level)
            {
                //配列なんで1足す
                Str_Level = (i_Level + 1).ToString();
            }
            else
            {
                Str_Level = "--";
            }

            return Str_Level;
        }
    }

    /// <summary>
    /// Lists every owned material with its name and owned count; there are no tabs, so
    /// CategoryState builds it directly after loading.
    /// </summary>
    [System.Serializable]
    private class ItemBCMaterial
    {
        public GameObject mGo_ItemBase;

        //コンテンツで生成
        public Text mtxt_Name;
        public Text mtxt_Value;

        private List<IMaterialDef> mMaterialDef = new List<IMaterialDef>();
        private List<IUserMaterialData> mUserMaterial = new List<IUserMaterialData>();

        //生成したものを保存しておく場所
        private List<GameObject> ItemBase = new List<GameObject>();
        //====================================
        //	private:function
        //====================================

        //------------------------------------------------------------------------------
        //	関数名 ： DataInit( void )
        //	機能 ： データ初期化
        //	注記 ： なし
        //------------------------------------------------------------------------------
        private void DataInit()
        {
            if (mMaterialDef.Count > 0)
            {
                mMaterialDef.RemoveRange(0, mMaterialDef.Count);
            }
            if (mUserMaterial.Count > 0)
            {
                mUserMaterial.RemoveRange(0, mUserMaterial.Count);
            }
        }

        //------------------------------------------------------------------------------
        //	機　能 ： データをセットする
        //	補　足 ： ユーザーデータから引っ張ってくる→なければフラグで囲ってのが入った奴の生成(中身が入ってる＝所持している扱い)
        //------------------------------------------------------------------------------
        public void LoadData()
        {
            DataInit();

            CSaveDataManager DM = CMonoSingleton<CSaveDataManager>.Instance;
            CResourceManager RM = CMonoSingleton<CResourceManager>.Instance;

            DM.UserData.ForEachMaterialData(data_Ma =>
            {
                //マスターデータ
                IMaterialDef def = RM.DB.GetMaterialDef(data_Ma.MaterialId);

                mMaterialDef.Add(def);
                mUserMaterial.Add(data_Ma);

                return true;
            });
        }

        //------------------------------------------------------------------------------
        //	機　能 ： インスタンスを生成して情報を呼び出す
        //	補　足 ： 生成→名前、LV、画像を更新
        //------------------------------------------------------------------------------
        public void MakeContent()
        {
            DeleteObj();

            if (mMaterialDef.Count > 0)
            {
                mGo_ItemBase.SetActive(true);
                GameObject ContentObj = mGo_ItemBase.transform.parent.gameObject;

                for (int ItemCount = 0; ItemCount < mMaterialDef.Count; ItemCount++)
                {
                    if (mtxt_Name != null)
                    {
                        mtxt_Name.text = mMaterialDef[ItemCount].Name;
                    }
                    if (mtxt_Value != null)
                    {
                        // The count comes from the save entry at the same index as the definition.
                        mtxt_Value.text = mUserMaterial[ItemCount].Count.ToString();
                    }
                    GameObject _itemObj = Instantiate(mGo_ItemBase);
                    _itemObj.transform.SetParent(ContentObj.transform, false);
                    _itemObj.name = "ItemBox" + (ItemCount + 1);
                    //入れたものを保存しておく場所、削除の時にここから削除しろー
                    ItemBase.Add(_itemObj);
                }
            }
            mGo_ItemBase.SetActive(false);
        }

        //------------------------------------------------------------------------------
        //	機　能 ： content初期化
        //	補　足 :  生成されたものの削除
        //------------------------------------------------------------------------------
        private void DeleteObj()
        {
            if (ItemBase.Count <= 0) { return; }

            for (int ItemCount = 0; ItemCount < ItemBase.Count; ItemCount++)
            {
                Destroy(ItemBase[ItemCount]);
            }
        }
    }

    /// <summary>
    /// Lists every owned booster with name, owned count and description, built directly by
    /// CategoryState after loading.
    /// </summary>
    [System.Serializable]
    private class ItemBCBooster
    {
        public GameObject mGo_ItemBase;

        //コンテンツで生成
        public Text mtxt_Name;
        public Text mtxt_Value;
        public Text mtxt_Detailed;

        private List<IBoostItemDef> mBoosterDef = new List<IBoostItemDef>();
        private List<IUserBoostItemData> mUserBooster = new List<IUserBoostItemData>();

        //生成したものを保存しておく場所
        private List<GameObject> ItemBase = new List<GameObject>();
        //====================================
        //	private:function
        //====================================

        //------------------------------------------------------------------------------
        //	関数名 ： DataInit( void )
        //	機能 ： データ初期化
        //	注記 ： なし
        //------------------------------------------------------------------------------
        private void DataInit()
        {
            if (mBoosterDef.Count > 0)
            {
                mBoosterDef.RemoveRange(0, mBoosterDef.Count);
            }
            if (mUserBooster.Count > 0)
            {
                mUserBooster.RemoveRange(0, mUserBooster.Count);
            }
        }

        //------------------------------------------------------------------------------
        //	機　能 ： データをセットする
        //	補　足 ： ユーザーデータから引っ張ってくる→なければフラグで囲ってのが入った奴の生成(中身が入ってる＝所持している扱い)
        //------------------------------------------------------------------------------
        public void LoadData()
        {
            DataInit();

            CSaveDataManager DM = CMonoSingleton<CSaveDataManager>.Instance;
            CResourceManager RM = CMonoSingleton<CResourceManager>.Instance;

            DM.UserData.ForEachBoostItemData(data_Ma =>
            {
                //マスターデータ
                IBoostItemDef def = RM.DB.GetBoostItemDef(data_Ma.BoostItemId);

                mBoosterDef.Add(def);
                mUserBooster.Add(data_Ma);

                return true;
            });
        }

        //------------------------------------------------------------------------------
        //	機　能 ： インスタンスを生成して情報を呼び出す
        //	補　足 ： 生成→名前、LV、画像を更新
        //------------------------------------------------------------------------------
        public void MakeContent()
        {
            DeleteObj();

            if (mBoosterDef.Count > 0)
            {
                mGo_ItemBase.SetActive(true);
                GameObject ContentObj = mGo_ItemBase.transform.parent.gameObject;

                for (int ItemCount = 0; ItemCount < mBoosterDef.Count; ItemCount++)
                {
                    if (mtxt_Name != null)
                    {
                        mtxt_Name.text = mBoosterDef[ItemCount].Name;
                    }
                    if (mtxt_Value != null)
                    {
                        mtxt_Value.text = mUserBooster[ItemCount].Count.ToString();
                    }
                    if (mtxt_Detailed != null)
                    {
                        mtxt_Detailed.text = mBoosterDef[ItemCount].Description;
                    }
                    GameObject _itemObj = Instantiate(mGo_ItemBase);
                    _itemObj.transform.SetParent(ContentObj.transform, false);
                    _itemObj.name = "ItemBox" + (ItemCount + 1);
                    //入れたものを保存しておく場所、削除の時にここから削除しろー
                    ItemBase.Add(_itemObj);
                }
            }
            mGo_ItemBase.SetActive(false);
        }

        //------------------------------------------------------------------------------
        //	機　能 ： content初期化
        //	補　足 :  生成されたものの削除
        //------------------------------------------------------------------------------
        private void DeleteObj()
        {
            if (ItemBase.Count <= 0) { return; }

            for (int ItemCount = 0; ItemCount < ItemBase.Count; ItemCount++)
            {
                Destroy(ItemBase[ItemCount]);
            }
        }
    }


    /// <summary>
    /// Handles the add-item category: BaseMapLoadData collects owned base maps, MakeBaseMapContent
    /// clones a row per map, and AddItemTab swaps the per-tab bars and views.
    /// </summary>
    [System.Serializable]
    private class ItemBCAddItem
    {
        public GameObject mGo_BaseMapItemBase;
        public GameObject mGo_ChatItemBase;

        //コンテンツで生成
        public Text mtxt_Name;

        /// <summary>
        /// Bar and view objects indexed by eAddItemtab, Chat at 0 and BaseMap at 1.
        /// </summary>
        public List<GameObject> mGo_Bar;
        public List<GameObject> mGo_View;

        private List<IBaseMapDef> mBaseMapDef = new List<IBaseMapDef>();
        private List<IUserBaseMapData> mUserMapData = new List<IUserBaseMapData>();

        //生成したものを保存しておく場所
        private List<GameObject> ItemBase = new List<GameObject>();
        //====================================
        //	private:function
        //====================================

        //------------------------------------------------------------------------------
        //	関数名 ： DataInit( void )
        //	機能 ： データ初期化
        //	注記 ： なし
        //------------------------------------------------------------------------------
        private void DataInit()
        {
            if (mBaseMapDef.Count > 0)
            {
                mBaseMapDef.RemoveRange(0, mBaseMapDef.Count);
            }
            if (mUserMapData.Count > 0)
            {
                mUserMapData.RemoveRange(0, mUserMapData.Count);
            }
        }

        //------------------------------------------------------------------------------
        //	機　能 ： データをセットする
        //	補　足 ： ユーザーデータから引っ張ってくる→なければフラグで囲ってのが入った奴の生成(中身が入ってる＝所持している扱い)
        //------------------------------------------------------------------------------
        public void BaseMapLoadData()
        {
            DataInit();

            CSaveDataManager DM = CMonoSingleton<CSaveDataManager>.Instance;
            CResourceManager RM = CMonoSingleton<CResourceManager>.Instance;

            DM.UserData.ForEachBaseMapData(data_BM =>
            {
                //マスターデータ
                IBaseMapDef def = RM.DB.GetBaseMapDef(data_BM.BaseMapId);
                // Save entries whose definition lookup gives null are skipped in both lists, so
                // the lists stay aligned and only known maps are shown.
                if (def == null)
                {
                    return true;
                }

                mBaseMapDef.Add(def);
                mUserMapData.Add(data_BM);

                return true;
            });
        }

        //------------------------------------------------------------------------------
        //	機　能 ： インスタンスを生成して情報を呼び出す
        //	補　足 ： 生成→名前、LV、画像を更新
        //------------------------------------------------------------------------------
        public void MakeBaseMapContent()
        {
            DeleteObj();

            if (mBaseMapDef.Count > 0)
            {
                // Same template pattern as the other helpers, using the base map template; only
                // the name is filled.
                mGo_BaseMapItemBase.SetActive(true);
                GameObject ContentObj = mGo_BaseMapItemBase.transform.parent.gameObject;

                for (int ItemCount = 0; ItemCount < mBaseMapDef.Count; ItemCount++)
                {
                    if (mtxt_Name != null)
                    {
                        mtxt_Name.text = mBaseMapDef[ItemCount].Name;
                    }
                    GameObject _itemObj = Instantiate(mGo_BaseMapItemBase);
                    _itemObj.transform.SetParent(ContentObj.transform, false);
                    _itemObj.name = "ItemBox" + (ItemCount + 1);
                    //入れたものを保存しておく場所、削除の時にここから削除しろー
                    ItemBase.Add(_itemObj);
                }
            }
            mGo_BaseMapItemBase.SetActive(false);
        }

        //------------------------------------------------------------------------------
        //	機　能 ： content初期化
        //	補　足 :  生成されたものの削除
        //------------------------------------------------------------------------------
        public void DeleteObj()
        {
            // Public so AddItemTab can clear the base map rows when the Chat or Add tab is chosen.
            if (ItemBase.Count <= 0) { return; }

            for (int ItemCount = 0; ItemCount < ItemBase.Count; ItemCount++)
            {
                Destroy(ItemBase[ItemCount]);
            }
        }
    }
}
