/*
 * Drives a costume selection window whose single prefab instance shows three equip slot tabs
 * (accessory, tops, bottoms), a category tab strip (three clothes types plus a full-body set
 * category) and a scroll list of clothes the character can wear, either owned or sold in open shop
 * items. GetInstance positions the instance and records the manager, camera, slot and character,
 * but the tab refresh methods do nothing until Start sets m_FinishInit and does the first build.
 * Changing slot or category rebuilds m_DispDataList through Init and then selects the worn item
 * through ResetClothes, while clicking an item previews it on the character manager. Equip sends
 * the preview clothes set over the web socket and, on success, saves the new character data and
 * relabels the slot tabs; unowned items go through a limit check and a buy window first. These
 * steps share state through m_CurrentSlotIndex, m_CurrentDispCategoryIndex, m_DispDataList and
 * m_PreviewItemDate.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class CUI_NCC_SelectCostumeMenu : CUI_NCC_CostumeMenu
, IUIScrollExCategoryManager
{
	/// <summary>
	/// Shared instance, created from the prefab by the first GetInstance call and cleared by
	/// Delete.
	/// </summary>
	private static CUI_NCC_SelectCostumeMenu m_Instance;
	[SerializeField] private CScrollEx m_ScrollEx;	
	[SerializeField] private Button m_CloseButton;
	[SerializeField] private Button m_EquipButton;
	[SerializeField] private Button m_ResetButton;
	[SerializeField] private Button m_ChangeScaleButton;
	/// <summary>
	/// Slot count; m_EquipSlotTabs, m_SlotClothesType and the case 0..2 switches in
	/// UI_ApplySetEquip all assume three slots.
	/// </summary>
	private const int SLOT_NUM = 3;
	/// <summary>
	/// Init_SlotTab labels tab i with the worn item for m_SlotClothesType[i], so the order of this
	/// array must match that list.
	/// </summary>
	[SerializeField] private CUI_NCC_SelectRadioChatMenu.CTab[] m_EquipSlotTabs = new CUI_NCC_SelectRadioChatMenu.CTab[SLOT_NUM];
	/// <summary>
	/// Worn clothes per position, reloaded from CUI_NewCharacterCustom_MenuCostume whenever the
	/// slot tabs or the current slot are set.
	/// </summary>
	private Dictionary<EClothesPosition, CUI_NewCharacterCustom_MenuCostume.CEquipClothData> m_EquipSlotTabDatas = new Dictionary<EClothesPosition, CUI_NewCharacterCustom_MenuCostume.CEquipClothData>();
	/// <summary>
	/// Maps slot index to position: 0 accessory, 1 tops, 2 bottoms. CurrentSlotType indexes this
	/// list with m_CurrentSlotIndex, so that index must stay within 0..2.
	/// </summary>
	private readonly List<EClothesPosition> m_SlotClothesType = new List<EClothesPosition>(){
		EClothesPosition.AccessoryAll,
		EClothesPosition.Tops,
		EClothesPosition.Bottoms,
	};

	/// <summary>
	/// Lit slot tab; Init_SlotTab assigns it, and OnClick_TabButton reads its TabType, so it must
	/// be set before any slot tab click.
	/// </summary>
	private CUI_NCC_SelectRadioChatMenu.CTab m_CurrentTab;

	[SerializeField] private Text m_NoneItemText;
	
	[SerializeField] private CUIBuyWindowController m_CUIBuyWindowController;


	private int m_CurrentSlotIndex;
	/// <summary>
	/// Selects the character def for the type check and the save data that ApplySetEquip rewrites;
	/// m_ModelCharacterid is only passed to the equip-slot lookups.
	/// </summary>
	private int m_CharacterId;
	private int m_ModelCharacterid;

	/// <summary>
	/// Set at the top of Start. While it is false, Init_SlotTab and Init_CategoryTabButton return
	/// at once and SetCurrentEquipSlot skips its rebuild, so calls from GetInstance before Start
	/// only record state.
	/// </summary>
	private bool m_FinishInit = false;

	// タブー＞カテゴリ（Id）からdisp配るの用に使えるように
	// ID君が制服服に設定されていないの気持ち悪いので決め打ちで型持つことにした
	// ID から TabIndex へ参照する辞書とかの用意もめんどいので・・・
	// 更新がいるとき追加する方がマシだよね

	private class CCategoryData
	{
		private int m_Id;
		private string m_Name;
		public CCategoryData(int i_Id, string i_Name)
		{
			m_Id = i_Id;
			m_Name = i_Name;
		}
		public int Id { get { return m_Id; } }
		public string Name { get { return m_Name; } }
	}
	
	/// <summary>
	/// Id of the set category. That tab lists only clothes flagged TopsAndBottoms or All, and worn
	/// items with those flags map to this id instead of their ClothesType.
	/// </summary>
	private const int CLOTHES_TYPE_PART_SET_ID = -1;
	/// <summary>
	/// Tab order of the category strip. m_CurrentDispCategoryIndex points into this list, and each
	/// Id is compared with a clothes def's ClothesType cast to int; for example, a worn tops item
	/// of type seihuku selects tab index 1.
	/// </summary>
	private readonly List<CCategoryData> m_CategoryDefines =new List<CCategoryData>() 
	{
		new CCategoryData( (int)EClothesType.shihuku,"私服"),
		new CCategoryData( (int)EClothesType.seihuku,"制服"),
		new CCategoryData( (int)EClothesType.gunpuku,"軍服"),
		new CCategoryData( CLOTHES_TYPE_PART_SET_ID,"セット"),
	};
	/// <summary>
	/// Tab index into m_CategoryDefines, not a category id; m_CurrentDispClothesType turns it into
	/// the id.
	/// </summary>
	private int m_CurrentDispCategoryIndex = 0;
	[SerializeField] private CInfiniteScrollEx m_CategoryTabScrollEx;
	/// <summary>
	/// Number of tabs the next and previous buttons scroll; the selected category does not change
	/// until a tab is clicked.
	/// </summary>
	private const int MOVE_CATEGORY_COUNT = 3;

	/// <summary>
	/// Loads and instantiates the prefab only when no instance exists, and returns null if that
	/// fails. Each call then reparents (when a parent is given), resets the local position and
	/// reapplies the manager, camera, slot and character. The two Init calls refresh the tabs only
	/// after Start has run; on a fresh instance Start does the first build instead.
	/// </summary>
	public static CUI_NCC_SelectCostumeMenu GetInstance(Transform i_Parent, 
		int i_CharacterId,
		int i_ModelCharacterId,
		int i_SlotIndex,
		Camera i_UICamera,
		CUI_NewCharacterCustom_Character i_CharacterManager)
	{
		if (m_Instance == null)
		{
			GameObject original = Instantiate(CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/SelectCostumeWindow"),
				new Vector3(0, 0, 0), Quaternion.identity)
				as GameObject;

			if (original == null)
			{
				return null;
			}
			m_Instance = original.GetComponent<CUI_NCC_SelectCostumeMenu>();
		}

		if (i_Parent != null)
		{
			m_Instance.gameObject.transform.parent = i_Parent;
		}
		

		m_Instance.gameObject.transform.localPosition = new Vector3(0, 0, 0);

		m_Instance.SetManager(i_CharacterManager, i_UICamera);

		m_Instance.SetCurrentEquipSlot(i_SlotIndex, i_CharacterId, i_ModelCharacterId);

		m_Instance.Init_SlotTab(false);
		m_Instance.Init_CategoryTabButton(false);
	
		return m_Instance;
	}

	/// <summary>
	/// Destroys the shared instance whichever object it is called on, and clears the static so the
	/// next GetInstance loads a new prefab.
	/// </summary>
	public void Delete()
	{
		if (m_Instance != null)
		{
			Debug.Log("Delete");
			Destroy(m_Instance.gameObject);
			m_Instance = null;
		}
	}

	private EClothesPosition CurrentSlotType
	{
		get { return m_SlotClothesType[m_CurrentSlotIndex]; }
	}

	/// <summary>
	/// Property, despite the field-style name: returns the category Id of the current tab, for
	/// example -1 when the set tab is shown.
	/// </summary>
	private int m_CurrentDispClothesType
	{
		get { return m_CategoryDefines[m_CurrentDispCategoryIndex].Id; }
	}

	/// <summary>
	/// Linear search from category id to tab index. An id missing from m_CategoryDefines logs an
	/// error and falls back to index 0, the first tab.
	/// </summary>
	private int GetCategoryTabIndex(int i_CategoryId)
	{
		for (int i = 0; i < m_CategoryDefines.Count; i++)
		{
			if (m_CategoryDefines[i].Id == i_CategoryId)
			{
				return i;
			}
		}
		Debug.Log("Error : m_CategoryDefines に設定されていないカテゴリを取得しようとしました");
		return 0;
	}

	// m_CategoryDefines の Index で依頼する
	private string GetCategoryName(int i_index)
	{
		return m_CategoryDefines[i_index].Name;
	}

	/// <summary>
	/// Callback for the category strip. The item index is used directly as the tab index, so it
	/// must be below m_CategoryDefines.Count, the item count that Init_CategoryTabButton sets.
	/// i_Active marks the tab whose id is currently shown.
	/// </summary>
	public string GetCategoryName(int i_ItemIndex, out int i_CategoryId, out bool i_Active)
	{
		int tabIndex = i_ItemIndex;
		i_CategoryId = m_CategoryDefines[tabIndex].Id;
		i_Active = (i_CategoryId == m_CurrentDispClothesType);
		return GetCategoryName(tabIndex);
	}

	/// <summary>
	/// Takes a category id, not a tab index, and converts it through GetCategoryTabIndex.
	/// </summary>
	private void SetCurrent(int i_EffectId)
	{
		m_CurrentDispCategoryIndex = GetCategoryTabIndex(i_EffectId);
	}

	/// <summary>
	/// Plays the tab sound even when the tab is already selected, then returns if that category is
	/// already shown. Otherwise it centres the tapped tab, redraws the strip, rebuilds the list for
	/// the new category and resets the preview to the worn item.
	/// </summary>
	public void OnClick_CategoryTab(CInfiniteScrollExSimpleItem i_Item)
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);

		if (m_CurrentDispClothesType == i_Item.m_DefId)
		{
			return;
		}
		SetCurrent(i_Item.m_DefId);

		m_CategoryTabScrollEx.SetCenter(i_Item.gameObject.transform.localPosition);
		m_CategoryTabScrollEx.UpdateAllItem();

		ChangeCategoryTab();
		
		ResetClothes();
	}

	public void OnClick_MoveNextCategory()
	{
		m_CategoryTabScrollEx.MoveItemValue(MOVE_CATEGORY_COUNT);
	}
	public void OnClick_MovePrevCategory()
	{
		m_CategoryTabScrollEx.MoveItemValue(-MOVE_CATEGORY_COUNT);
	}


	/// <summary>
	/// SetCurrentEquipSlot chooses the category of the item worn in the new slot and rebuilds the
	/// list, and only then is the strip recentred on that category. The old tab is unlit before
	/// m_CurrentTab is replaced by the tab whose TabType matches. If none matches, the previous tab
	/// stays current and is lit again.
	/// </summary>
	public void OnClick_TabButton(int i_SlotIndex)
	{
		if (m_CurrentTab.TabType == i_SlotIndex)
		{
			return;
		}
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);

		SetCurrentEquipSlot(i_SlotIndex);

		m_CategoryTabScrollEx.SetCenterIndex(m_CurrentDispCategoryIndex);

		m_CurrentTab.SetOnEnable(false);

		m_CurrentSlotIndex = i_SlotIndex;
		foreach (CUI_NCC_SelectRadioChatMenu.CTab tab in m_EquipSlotTabs)
		{
			if (tab.TabType == i_SlotIndex)
			{
				m_CurrentTab = tab;
			}
		}
		m_CurrentTab.SetOnEnable(true);

		m_CategoryTabScrollEx.UpdateAllItem();
	}

	
	/// <summary>
	/// Puts the canvas in screen-space-camera mode on the given UI camera and stores the manager
	/// used by preview, reset and equip. A stored model camera, if any, is hidden here and shown
	/// again by OnClick_Close.
	/// </summary>
	public void SetManager(CUI_NewCharacterCustom_Character i_CharacterManager, Camera i_UICamera)
	{
		m_Canvas.renderMode = RenderMode.ScreenSpaceCamera;
		m_Canvas.worldCamera = i_UICamera;

		m_CharacterManager = i_CharacterManager;
		
		if (m_BeforeModelCamera != null) m_BeforeModelCamera.gameObject.SetActive(false);
	}

	#region クラスメンバ	
	[SerializeField] private Canvas m_Canvas;
	[SerializeField] private Camera m_ModelCamera;
	[SerializeField] private Transform m_FarCameraSetting;
	[SerializeField] private Transform m_NearCameraSetting;
	private CUI_NewCharacterCustom_Character m_CharacterManager;		

	private Camera m_BeforeModelCamera;
	private Transform m_BeforeFarCameraSetting;
	private Transform m_BeforeNearCameraSetting;

	#endregion

	/// <summary>
	/// Decides whether a clothes def is listed for the current slot and category. The character
	/// type must be allowed to equip it. On the set tab only TopsAndBottoms or All items pass. On
	/// other tabs those items are rejected, ClothesType must equal the tab id, the accessory slot
	/// accepts face or head items, and the tops and bottoms slots need an exact position match. For
	/// example, a Tops item of type gunpuku shows only on the gunpuku tab with the tops slot
	/// selected.
	/// </summary>
	private bool IsEffectiveClothesDef(
		IClothesDef i_ClothesDef,
		ECharacter i_NowCharacterTyep
		)
	{
		if (!CMonoSingleton<CResourceManager>.Instance.DB.CheckEquipment((int)i_NowCharacterTyep, i_ClothesDef))
		{
			return false;
		}

		// 全身セットは上半身下半身でないが
		// どちらにも登録したいとき__全身にのみ登録させる
		if (m_CurrentDispClothesType == CLOTHES_TYPE_PART_SET_ID)
		{
			if (i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms) ||
				i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.All))
			{
				return true;
			}
			return false;
		}

		// Full-body items are hidden outside the set tab, so each item appears in one category
		// only.
		if (i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms) ||
			i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.All))
		{
			return false;
		}

		// 私服制服軍服なら抜けるはず
		if (!IsMatchCategory(m_CurrentDispClothesType, (int)i_ClothesDef.ClothesType))
		{
			return false;
		}
		
		// The other slots compare with ==, so a def whose position has extra flags besides Tops or
		// Bottoms is rejected there.
		if (CurrentSlotType.HasFlag(EClothesPosition.AccessoryAll))
		{
			// 顔と頭以外（全身とか上半身とか）は不表示
			if (!i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.AccessoryFace) &&
				!i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.AccessoryHead))
			{
				return false;
			}
		}
		else if (CurrentSlotType != i_ClothesDef.ClothesPosition)
		{
			return false;
		}
		
		return true;
	}


	/// <summary>
	/// The first call attaches a controller that ties the strip to this class as
	/// IUIScrollExCategoryManager, sets the item count to the number of categories and enables the
	/// strip; later calls only redraw. Both paths recentre on the current tab.
	/// </summary>
	private void Init_CategoryTabButton(bool i_firstOnlySetFlag)
	{
		if (!m_FinishInit) { return; }
			
		if (i_firstOnlySetFlag)
		{
			CUI_ScrollExCategoryItemController controller = m_CategoryTabScrollEx.gameObject.AddComponent<CUI_ScrollExCategoryItemController>();
			controller.Set(this);
			m_CategoryTabScrollEx.InstantateItemCount = m_CategoryDefines.Count;
			m_CategoryTabScrollEx.enabled = true;
		}
		else
		{	
			m_CategoryTabScrollEx.UpdateAllItem();
		}

		m_CategoryTabScrollEx.SetCenterIndex(m_CurrentDispCategoryIndex);
	}

	/// <summary>
	/// The argument is stored as a tab index and compared with m_CurrentDispCategoryIndex. Unlike
	/// the item overload, this one does not recentre the strip.
	/// </summary>
	public void OnClick_CategoryTab(int i_CategoryId)
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);

		if (m_CurrentDispCategoryIndex == i_CategoryId)
		{
			return;
		}
		m_CurrentDispCategoryIndex = i_CategoryId;

		ChangeCategoryTab();

		ResetClothes(); // カテゴリー変更処理

		
	}


	///以下カテゴリータブボタン変更時にモデルにかかる装備と、滑らかにするためのカテゴリータブボタン切り替え処理の分離
	//ScrollEx シーン遷移時にニューした

	public void SetCurrentEquipSlot(int i_CurrentSlotIndex, int i_CharacterId = -1, int i_ModelCharacterId = -1, bool i_ChangeCategoryFlag = true)
	{
		// Passing -1 for either id keeps the stored value; OnClick_TabButton relies on this when
		// it passes only the slot.
		if (i_CharacterId != -1)
		{
			m_CharacterId = i_CharacterId;
		}

		if (i_ModelCharacterId != -1)
		{
			m_ModelCharacterid = i_ModelCharacterId;
		}

		m_CurrentSlotIndex = i_CurrentSlotIndex;

		// 着てる服の タブを点灯させる
		m_EquipSlotTabDatas = CUI_NewCharacterCustom_MenuCostume.GetEquipClothSlots(m_CharacterId, m_ModelCharacterid);
		CUI_NewCharacterCustom_MenuCostume.CEquipClothData d = CUI_NewCharacterCustom_MenuCostume.GetClothesData(m_EquipSlotTabDatas, CurrentSlotType, m_ModelCharacterid);
		IClothesDef currentEquipDef = ResMan.DB.GetClothesDef(d.m_DefId);
		bool defIsNone = true;
		if (currentEquipDef != null)
		{
			if (!currentEquipDef.ClothesPosition.HasFlag(EClothesPosition.All) &&
			    !currentEquipDef.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms))
			{
				defIsNone = false;
				m_CurrentDispCategoryIndex = GetCategoryTabIndex((int)currentEquipDef.ClothesType); 
			}

		}
		if (defIsNone) // 備品が見このスロットなら
		{
			m_CurrentDispCategoryIndex = GetCategoryTabIndex(CLOTHES_TYPE_PART_SET_ID); // カテゴリタブを全身に
		}
		
		// Before Start only the indices are recorded. Start passes false because it builds the
		// list and resets the clothes itself.
		if (m_FinishInit)
		{
			if (i_ChangeCategoryFlag)
			{
				ChangeCategoryTab();
				ResetClothes();
			}
		}
	}

	/// <summary>
	/// On the first call it binds each tab's click to OnClick_TabButton with the tab's array index.
	/// Each call labels every tab with the name of the worn item at that slot's position, unlights
	/// all tabs except the one whose TabType equals m_CurrentSlotIndex, and lights that one. If no
	/// TabType matches, m_CurrentTab keeps its earlier value.
	/// </summary>
	private void Init_SlotTab(bool i_firstOnlySetFlag)
	{
		if (!m_FinishInit) {return;}
		
		m_EquipSlotTabDatas = CUI_NewCharacterCustom_MenuCostume.GetEquipClothSlots(m_CharacterId, m_ModelCharacterid);
		if (i_firstOnlySetFlag)
		{
			for (int y = 0; y < m_EquipSlotTabs.Length; y++)
			{
				m_EquipSlotTabs[y].Init(y, (categoryId) =>
				{
					OnClick_TabButton(categoryId);
				} );
			}
			
		}
		
		for (int i = 0; i < m_EquipSlotTabs.Length; i++)
		{
			CUI_NewCharacterCustom_MenuCostume.CEquipClothData d = CUI_NewCharacterCustom_MenuCostume.GetClothesData(m_EquipSlotTabDatas, m_SlotClothesType[i], m_ModelCharacterid);
			m_EquipSlotTabs[i].SetMesssageText(d.m_Name);
	
			if (m_EquipSlotTabs[i].TabType == m_CurrentSlotIndex)
			{
				m_CurrentTab = m_EquipSlotTabs[i];
			}
			else
			{
				m_EquipSlotTabs[i].SetOnEnable(false);
			}
		}
		
		m_CurrentTab.SetOnEnable(true);
	}
	
	/// <summary>
	/// Rebuilds the list through Init, which also clears the preview id, switches the scroll view
	/// to the costume item controller, relights the slot tabs and sends the current slot's preview
	/// id to the character manager.
	/// </summary>
	private void ChangeCategoryTab()
	{
		// とりあえず初期化
		Init();

		m_ScrollEx.ChangeController<CUI_NCC_SelectCostumeScrollExItemView>();

		for (int i = 0; i < m_EquipSlotTabs.Length; i++)
		{
			m_EquipSlotTabs[i].SetOnEnable(i == m_CurrentDispCategoryIndex );
		}

		// This loop runs last, so each slot tab ends lit only when its index equals
		// m_CurrentSlotIndex.
		for (int i = 0; i < SLOT_NUM; i++)
		{
			m_EquipSlotTabs[i].SetOnEnable(m_CurrentSlotIndex == i);
		}

		// m_PreviewItemDate.m_DefId is -1 at this point, because Init has just reset it.
		m_CharacterManager.SetPreviewClothes(CurrentSlotType, m_PreviewItemDate.m_DefId);
	}
	

	
	/// <summary>
	/// Item being previewed and selected in the list. m_DefId -1 means nothing is selected and 0 is
	/// the default entry, and the shop id is -1 for owned items. The scroll item view reads it
	/// through GetPreviewItemDate.
	/// </summary>
	private CNCC_ItemData_Base m_PreviewItemDate = new CNCC_ItemData_Base(0); // プレビューに反映してなくってもプレビューしている装備のIDを保持

	public override CNCC_ItemData_Base GetPreviewItemDate()
	{
		return m_PreviewItemDate;	
	}

	#region Use Managers
	private CSaveDataManager SaveMan
	{
		get { return CMonoSingleton<CSaveDataManager>.Instance; }
	}

	private CResourceManager ResMan
	{
		get { return CMonoSingleton<CResourceManager>.Instance; }
	}
	#endregion
	
	#region 備品関係
	//指定のIDが持っているか
	public bool IsMatchCategory(int i_CheckCategory_A, int i_CheckCategory_B)
	{
		return i_CheckCategory_A == i_CheckCategory_B;
	}

	/// <summary>
	/// Owned means the save data holds a record for the id with Count above zero; a missing record
	/// counts as not owned.
	/// </summary>
	public bool IsHave(int i_Id)
	{
		return SaveMan.UserData.GetClothesData(i_Id) != null ? SaveMan.UserData.GetClothesData(i_Id).Count > 0 : false;
	}

	#endregion
	
	/// <summary>
	/// List behind the scroll view. Init rebuilds it, SortNewItemTop reorders it and the lookups
	/// search it by def id. Entries with shop id -1 are owned or default, and the others refer to a
	/// shop item.
	/// </summary>
	private readonly List<CNCC_ItemData_Base> m_DispDataList = new List<CNCC_ItemData_Base>(); 

	/// <summary>
	/// First index holding the def id, or -1. Init uses it to list each def once, so a def already
	/// added from the shop loop is skipped by the save-data loop.
	/// </summary>
	private int GetMatchDefDispListIndex(int i_DefId)
	{
		for (int i = 0; i < m_DispDataList.Count; i++)
		{
			if (m_DispDataList[i].m_DefId == i_DefId)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Moves owned new entries (shop id -1 and new flag set) as one block, keeping their order, to
	/// index 0, or to index 1 when a default entry leads the list and other entries remain. For
	/// example [X default, A, Bnew, Dnew] with the flag true becomes [X, Bnew, Dnew, A]. New
	/// entries still for sale keep their place.
	/// </summary>
	private void SortNewItemTop(bool i_DefaultClothesExistFlag)
	{
		// Newは左上に集めましょう。
		List<CNCC_ItemData_Base> dispDataListCopy = new List<CNCC_ItemData_Base>(m_DispDataList);
		for (int i = dispDataListCopy.Count - 1; i >= 0; i--)
		{
			CNCC_ItemData_Base copyData = dispDataListCopy[i];
			if (copyData.m_ShopId != -1 || !copyData.m_NewFlag)
			{
				dispDataListCopy.Remove(dispDataListCopy[i]);
			}
		}

		if (dispDataListCopy.Count > 0)
		{
			for (int i = m_DispDataList.Count - 1; i >= 0; i--)
			{
				CNCC_ItemData_Base data = m_DispDataList[i];
				if (data.m_ShopId == -1 && data.m_NewFlag)
				{
					m_DispDataList.Remove(m_DispDataList[i]);
				}
			}

			int InsertIndex = 0;
			if (m_DispDataList.Count >= 1)
			{
				if (i_DefaultClothesExistFlag)
				{
					InsertIndex = 1;
				}
			}
				
			m_DispDataList.InsertRange(InsertIndex, dispDataListCopy);
		}
	}
	
	/// <summary>
	/// Builds the list in three passes: an optional default entry first, then clothes from open
	/// shop items, then owned clothes not already listed. It then sorts owned new items to the top,
	/// clears the preview, disables Equip, and shows the empty message when nothing is listed.
	/// </summary>
	public void Init()
	{
		m_DispDataList.Clear();
		// Character type used by CheckEquipment in IsEffectiveClothesDef, so only clothes this
		// character can wear are listed.
		ECharacter nowCharacterTyep = ResMan.DB.GetCharacterDef(m_CharacterId).CharaType;
		IClothesDef defaultClothesDef;
		if (!CurrentSlotType.HasFlag(EClothesPosition.AccessoryAll))
		{
			defaultClothesDef = m_CharacterManager.GetDefaultClothesSet().GetDef(CurrentSlotType);
		}
		else // アクセサリーなら 頭か顔を持ってて２つ表示しない仕様だから頭顔はAccessoryHead EquipSlot側はどっち教えてくれるかなって
		{
			// For the accessory slot, the default is looked up by head first and then face.
			defaultClothesDef = m_CharacterManager.GetDefaultClothesSet().GetDef(EClothesPosition.AccessoryHead);
			if (defaultClothesDef.IsNull())
			{
				defaultClothesDef = m_CharacterManager.GetDefaultClothesSet().GetDef(EClothesPosition.AccessoryFace);
			}
		}

		// In the accessory slot, every non-set tab gets a default entry; when no default def
		// exists it keeps def id 0, which OnClick_Item treats as restoring defaults. Other slots
		// get a default entry only when the default's ClothesType matches the tab.
		m_DefaultClothesExistFlag = false;
		CNCC_ItemData_Base defaultClothesData = new CNCC_ItemData_Base(0);
		if (CurrentSlotType.HasFlag(EClothesPosition.AccessoryAll))
		{
			if (m_CurrentDispClothesType != CLOTHES_TYPE_PART_SET_ID)
			{
				if (!defaultClothesDef.IsNull())
				{
					defaultClothesData.m_DefId = defaultClothesDef.Id;
					defaultClothesData.m_ShopId = -1;
				}
				m_DispDataList.Add(defaultClothesData);
				m_DefaultClothesExistFlag = true;
			}
			// デフォルトを表示するかどうか

		}
		else if (IsMatchCategory(m_CurrentDispClothesType, (int)defaultClothesDef.ClothesType) && !defaultClothesDef.IsNull())
		{
			defaultClothesData.m_DefId = defaultClothesDef.Id;
			defaultClothesData.m_ShopId = -1;
			m_DispDataList.Add(defaultClothesData);
			m_DefaultClothesExistFlag = true;
		}

		// One timestamp taken from the web request manager, so every shop item's open and new
		// checks use the same time.
		System.DateTime nowTime_ = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
		// Every path returns true, including the skips. A shop item is skipped when it holds no
		// clothes, is not open at nowTime_, has no clothes def, fails the filter, or is already
		// listed. Owned items get shop id -1 and the save-data new flag, and unowned items keep
		// the shop id and the shop's new flag.
		ResMan.DB.ForEachShopItemDef((itemDef)=>
		{
			IShopItemElement shopItemElement = itemDef.GetElement(EShopItemType.Clothes);
			if (shopItemElement == null)
			{
				return true;
			}

			if (!itemDef.CheckOpened(nowTime_))
			{
				return true;
			}
			
			IClothesDef clothesDef = ResMan.DB.GetClothesDef(shopItemElement.ItemId);
			if (clothesDef == null)
			{
				return true;
			}
			
			if (!IsEffectiveClothesDef(clothesDef, nowCharacterTyep))
			{
				return true;
			}
			
			if (GetMatchDefDispListIndex(clothesDef.Id) != -1)
			{
				return true;
			}

			bool newFlag = false;
			int shopId = itemDef.Id;
			if (IsHave(clothesDef.Id))
			{
				shopId = -1;
				newFlag = SaveMan.UserData.IsClothesNew(clothesDef.Id);
			}
			else
			{
				newFlag = itemDef.CheckNew(nowTime_);
			}

			m_DispDataList.Add(new CNCC_ItemData_Base(clothesDef.Id, shopId, newFlag));

			return true;

		});

		// Adds owned clothes not already listed from the shop pass, each with shop id -1 and its
		// save-data new flag.
		SaveMan.UserData.ForEachClothesData((userClothDef)=>
		{
			IClothesDef clothesDef = ResMan.DB.GetClothesDef(userClothDef.ClothesId);
			if (clothesDef == null)
			{
				return true;
			}

			if (!IsEffectiveClothesDef(clothesDef, nowCharacterTyep))
			{
				return true;
			}

			if (GetMatchDefDispListIndex(clothesDef.Id) != -1)
			{
				return true;
			}

			int shopId = -1;
			
			m_DispDataList.Add(new CNCC_ItemData_Base(clothesDef.Id, shopId,
				SaveMan.UserData.IsClothesNew(userClothDef.ClothesId)));
			
			return true;
		});
		
		SortNewItemTop(m_DefaultClothesExistFlag);
		
		
		m_NoneItemText.gameObject.SetActive(false);
		
		// The preview is cleared here; ResetClothes afterwards selects the worn item when it is in
		// the list.
		m_PreviewItemDate.m_DefId = -1;// プレビューしている種類IDを調べて、それと一致するアイテムを薄い色
		m_PreviewItemDate.m_ShopId = -1;
		m_EquipButton.interactable = false;
		if (m_DispDataList.Count == 0)
		{
			m_NoneItemText.gameObject.SetActive(true);
		}
		m_ScrollEx.enabled = true;
	}
	
	/// <summary>
	/// The index must be below GetNowScrollDataCount.
	/// </summary>
	public override CNCC_ItemData_Base GetScrollItemData(int index)
	{
		return m_DispDataList[index];
	}
	
	public override int GetNowScrollDataCount()
	{
		return m_DispDataList.Count;
	}
	/// <summary>
	/// Returns the first entry with the def id, or null when the def is not listed. OnClick_Equip
	/// and FinishBuy call members on the result, so the def must be in the current list.
	/// </summary>
	public CNCC_ItemData_Base GetItemData(int i_DefId)
	{
		foreach (var data in m_DispDataList)
		{
			if (data.m_DefId == i_DefId)
			{
				return data;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Invoked after the window is hidden by OnClick_Close.
	/// </summary>
	private System.Action m_ClosedAction;
	public void SetClosedFunc(System.Action i_ClosedAction)
	{
		m_ClosedAction = i_ClosedAction;
	}

	/// <summary>
	/// Restores the worn clothes on the model, discarding the preview, and hides the window without
	/// destroying it, so GetInstance can reuse the instance.
	/// </summary>
	private void OnClick_Close()
	{
		if (m_BeforeModelCamera != null) m_BeforeModelCamera.gameObject.SetActive(true);

		m_CharacterManager.SetBeforeClothes();

		gameObject.SetActive(false);
		if (m_ClosedAction != null)
		{
			m_ClosedAction.Invoke();
		}
	}

	/// <summary>
	/// Equip is enabled only after OnClick_Item, so a preview id is set. An owned item is equipped
	/// at once. Otherwise the limit check runs before the buy window, which is opened with
	/// i_ToEquipFlag true so that FinishBuy equips after the purchase.
	/// </summary>
	private void OnClick_Equip()
	{
		IClothesDef weaponDef = ResMan.DB.GetClothesDef(m_PreviewItemDate.m_DefId);
		if (GetItemData(m_PreviewItemDate.m_DefId).IsHave())
		{
			SetEquip(weaponDef);
		}
		else if (IsHaveLimitOver())
		{
			//ショップ側の処理と合わせないとダメ！
			CreateHaveLimitOverMessageWindow();
		}
		else
		{
			CreateBuyConfWindow(weaponDef, ResMan.DB.GetShopItemDef(m_PreviewItemDate.m_ShopId), true);	
		}
	}
	
	/// <summary>
	/// Buy button on a list item: the same limit check, then a purchase without equipping.
	/// </summary>
	public void OnClick_BuyConf(CUI_NCC_CostumeItem i_Item)
	{
		if (IsHaveLimitOver())
		{
			//ショップ側の処理と合わせないとダメ！
			CreateHaveLimitOverMessageWindow();	
		}
		else
		{
			CreateBuyConfWindow(ResMan.DB.GetClothesDef(i_Item.m_ItemData.m_DefId), ResMan.DB.GetShopItemDef(i_Item.m_ItemData.m_ShopId), false);
		}
	}

	/// <summary>
	/// Counts owned clothes this character's type can equip and reports the limit reached once the
	/// count is at least MaxClothCount. For example, with a maximum of 50, a count of 50 returns
	/// true and 49 returns false.
	/// </summary>
	private bool IsHaveLimitOver()
	{
		int haveNum = 0;
		SaveMan.UserData.ForEachClothesData((userClothesData) =>
		{
			if (userClothesData == null)
			{
				return true;
			}
			
			IClothesDef clothesDef = ResMan.DB.GetClothesDef(userClothesData.ClothesId);
			if ( clothesDef == null)
			{
				return true;
			}

			if (CMonoSingleton<CResourceManager>.Instance.DB.CheckEquipment((int)ResMan.DB.GetCharacterDef(m_CharacterId).CharaType, clothesDef))
			{
				++haveNum;
			}
			return true;
		});

		return (haveNum < SaveMan.UserData.MaxClothCount) ? false : true;
	}
	
	/// <summary>
	/// Shows the shared message window with the limit text and one OK button that closes and hides
	/// it.
	/// </summary>
	private void CreateHaveLimitOverMessageWindow()
	{
		m_CUIBuyWindowController.gameObject.SetActive(true);

		CUICmnMessageWin messageWin = m_CUIBuyWindowController.GetCmnMessageWin();
		
		messageWin.SetMessageText(0, CUI_NCC_WeaponMenu.MESSAGE_HAVE_LIMIT_OVER);

		messageWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;

		messageWin.OnButtonClickCallback = (buttonId) =>
		{
			messageWin.Close(() =>
			{
				messageWin.IsVisible = false;
			});
		};

		messageWin.IsVisible = true;
		messageWin.Open();
	}
	
	/// <summary>
	/// Opens the buy window with the item's real and game money prices. The callback's belonging id
	/// is -1 when nothing was bought; any other value runs FinishBuy. The buy window is hidden in
	/// both cases.
	/// </summary>
	private void CreateBuyConfWindow(IClothesDef i_ClothesDef, IShopItemDef i_ShopItemDef, bool i_ToEquipFlag)
	{
		m_CUIBuyWindowController.gameObject.SetActive(true);

		m_CUIBuyWindowController.StartBuyConf(EShopItemType.Clothes, 
			i_ClothesDef.Id,
			i_ClothesDef.Name, 
			i_ShopItemDef.Id,
			i_ShopItemDef.CellingPriceRMoney,
			i_ShopItemDef.CellingPriceGMoney,
			(i_BelongingId) =>
			{
				if (i_BelongingId != -1)
				{
					FinishBuy(i_ClothesDef.Id,i_ToEquipFlag);
				}

				m_CUIBuyWindowController.gameObject.SetActive(false);
			}, i_ToEquipFlag ? "購入" : "購入"); // 購入します。
	
	}
	/// <summary>
	/// Equips first when requested, then marks the entry as owned and new and re-sorts, so it joins
	/// the owned new items at the top, and redraws the list.
	/// </summary>
	private void FinishBuy(int i_ClothesDefId, bool i_ToEquipFlag)
	{
		if (i_ToEquipFlag)
		{
			SetEquip(ResMan.DB.GetClothesDef(i_ClothesDefId));
		}
		GetItemData(i_ClothesDefId).ToHave();
		
		// NEWなら左上に
		GetItemData(i_ClothesDefId).m_NewFlag = true;
		
		
		SortNewItemTop(m_DefaultClothesExistFlag);

		m_ScrollEx.UpdateAllItem();
	}

	/// <summary>
	/// Error callback that returns the preview to the worn clothes.
	/// </summary>
	private void ErrorEquipToReturnBeforeEquipClothes()
	{
		ResetClothes();
	}

	/// <summary>
	/// Sends the character manager's whole preview clothes set, not only i_ClothesDef, for the
	/// character's type. An unknown type logs an error and nothing is sent. In the response, a
	/// common error shows its message and resets the preview; otherwise only a SUCCESS status saves
	/// the equip, and any other result shows an error window and resets. The buy window object is
	/// activated first so its message window can appear.
	/// </summary>
	private void SetEquip(IClothesDef i_ClothesDef)
	{
			CClothesSet DefClothesSet = m_CharacterManager.GetPreviewClothesSet();
			
			ECharacter t_CharaType = CMonoSingleton<CResourceManager>.Instance.DB.ChatacterIdToType(m_CharacterId);
			if (t_CharaType != ECharacter.Unknown)
			{
				Pb.PBCustomizeCostume t_Req_CustomizeCostume = new Pb.PBCustomizeCostume( (int)t_CharaType,DefClothesSet);
				CMonoSingleton<CWebSocketManager>.Instance.Send(t_Req_CustomizeCostume, this,
					(EWebSockResult i_Result, object i_pbRespObj) =>
					{
						m_CUIBuyWindowController.gameObject.SetActive(true);

						if (CUIBuyWindowController.IsCommonErrorCheck(i_Result, m_CUIBuyWindowController.GetCmnMessageWin(), ErrorEquipToReturnBeforeEquipClothes))
						{
							return;
						}

						bool isSuccess = false;
						string detailMessage = string.Empty;

						Pb.PBCustomizeCostumeResp t_Resp_CustomizeCostume = i_pbRespObj as Pb.PBCustomizeCostumeResp;
						if (t_Resp_CustomizeCostume == null)
						{
							detailMessage = "resonce is Null";
						}
						else
						{
							detailMessage = t_Resp_CustomizeCostume.status.ToString();
							if (t_Resp_CustomizeCostume.status == Pb.PBCustomizeCostumeResp.Status.SUCCESS)
							{
								isSuccess = true;
							}
						}

						// 成功していればプレビューしてあるものを自動装備（そうじゃないならエラー）
						if (isSuccess)
						{								
							ApplySetEquip(i_ClothesDef);
						}
						else
						{
							CUIBuyWindowController.CreateErrorWindow(m_CUIBuyWindowController.GetCmnMessageWin(),
								CUIBuyWindowController.ERROR_MSG_ERROR, ErrorEquipToReturnBeforeEquipClothes);

							Debug.LogError("Error : " + detailMessage);
						}
					},
					EWebSockSelect.Request);
			}
			else
			{
				Debug.LogError("ECharacter.Unknown");
			}
	}

	/// <summary>
	/// Relabels the slot tabs after a save, using fixed indices 0 accessory, 1 tops, 2 bottoms. A
	/// null def means the default entry with id 0 was equipped. Full-body items take over the tops
	/// and bottoms tabs, and the accessory tab too for All. Partial items worn after a full-body
	/// set reload the freed tabs from the new character data before the current tab gets the item's
	/// name.
	/// </summary>
	private void UI_ApplySetEquip(
			IClothesDef i_ClothesDef,
			CClothesSet i_PreviewClothesSet,
			CClothesSet i_BeforeEquipClothesSet,
			CUserCharacterData i_NewCharacterData
	)
	{
		if (i_ClothesDef != null) // カテゴリ情報を取りたいので i_itemDef.d) == nullは ここではしない方針
		{
			//全身装備なら
			if (i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.All) ||
				i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms))
			{
				//今が全身装備
				if (i_PreviewClothesSet.DefTops.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms))
				{
					// 3スロットすべて「全身装備名」に切り替え
					m_EquipSlotTabs[1].SetMesssageText(i_ClothesDef.Name);
					m_EquipSlotTabs[2].SetMesssageText(i_ClothesDef.Name);
					if (i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.All))
					{
						m_EquipSlotTabs[0].SetMesssageText(i_ClothesDef.Name);
					}
					else // アクセサリーなどひとつだけ装備
					{
						// Bitwise test: true when the earlier worn tops def carries any accessory
						// bit.
						if ((i_BeforeEquipClothesSet.DefTops.ClothesPosition & EClothesPosition.AccessoryAll) != 0)
						{
							//setDefTopsで
							IClothesDef t_HeadOrFaceDef = ResMan.DB.GetClothesDef(i_NewCharacterData.ClothesIdFace);
							m_EquipSlotTabs[0].SetMesssageText(t_HeadOrFaceDef.IsNull()
								? CUI_NewCharacterCustom_MenuCostume.COSTUME_NONE_STR
								: t_HeadOrFaceDef.Name);
						}
					}
				}
			}
			else
			{
				// The preview tops is flagged All, so all three tabs show the new item's name.
				if (i_PreviewClothesSet.DefTops.ClothesPosition.HasFlag(EClothesPosition.All))
				{
					for (int i = 0; i < SLOT_NUM; i++)
					{
						m_EquipSlotTabs[i].SetMesssageText(i_ClothesDef.Name);
					}
				}
				else
				{
					//今着ている服はアクセサリー一つか全身だから、入れ替えられてなかったらなしになっているかもしれない
					// スロットが満たされていない状態で部分入れ替えする形式に備えて追加

					if (i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.AccessoryAll) ||
					    i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.AccessoryFace) ||
					    i_ClothesDef.ClothesPosition.HasFlag(EClothesPosition.AccessoryHead))
					{
						// Equipping an accessory after wearing an All item: all three tabs are
						// refilled from the saved face, tops and bottoms ids.
						if (i_BeforeEquipClothesSet.DefTops.ClothesPosition.HasFlag(EClothesPosition.All))
						{
							//全身 外した分　入れ違い
							
							for (int i = 0; i < SLOT_NUM; i++)
							{
								int clothesDefId = 0;
								switch (i)
								{
									case 0:
									{	
										clothesDefId = i_NewCharacterData.ClothesIdFace;
										break;
									}
									case 1:
									{
										clothesDefId = i_NewCharacterData.ClothesIdTops;
										break;
									}
									case 2:
									{
										clothesDefId = i_NewCharacterData.ClothesIdBottoms;
										break;
									}
								}

								IClothesDef currentClothesDef = ResMan.DB.GetClothesDef(clothesDefId);
								m_EquipSlotTabs[i].SetMesssageText(currentClothesDef.IsNull()
									? CUI_NewCharacterCustom_MenuCostume.COSTUME_NONE_STR
									: currentClothesDef.Name);
							}
						}
					}
					else // 全身 外した分　入れ違い それ以外
					{
						if ( i_BeforeEquipClothesSet.DefTops.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms) ||
						     (i_BeforeEquipClothesSet.DefTops.ClothesPosition & EClothesPosition.AccessoryAll) != 0)
						{
							// 全身
							int towards = (i_BeforeEquipClothesSet.DefTops.ClothesPosition & EClothesPosition.AccessoryAll) != 0 ? 0 : 1;
							for (int i = towards; i < SLOT_NUM; i++)
							{
								int clothesDefId = 0;
								switch (i)
								{
									case 0:
									{	
										clothesDefId = i_NewCharacterData.ClothesIdFace;
										break;
									}
									case 1:
									{
										clothesDefId = i_NewCharacterData.ClothesIdTops;
										break;
									}
									case 2:
									{
										clothesDefId = i_NewCharacterData.ClothesIdBottoms;
										break;
									}
								}

								IClothesDef currentClothesDef = ResMan.DB.GetClothesDef(clothesDefId);
								m_EquipSlotTabs[i].SetMesssageText(currentClothesDef.IsNull()
									? CUI_NewCharacterCustom_MenuCostume.COSTUME_NONE_STR
									: currentClothesDef.Name);
							}
						}
					}
					
					// The current slot's tab shows the equipped item's name, overriding any label
					// set above.
					m_EquipSlotTabs[m_CurrentSlotIndex].SetMesssageText(i_ClothesDef.Name);
					

				}

			}
		}
		else // 着てない場合 着てる物の情報を調べる方法がないので こっちで分岐しました
		{
			// No def: a freed full-body set reloads the affected tabs from the saved ids, and the
			// current slot's tab then shows the none text.
			bool allWearing = false;
			if (CurrentSlotType == EClothesPosition.AccessoryAll)
			{
				if ((i_BeforeEquipClothesSet.DefTops.ClothesPosition & EClothesPosition.AccessoryAll) != 0)
				{
					allWearing = true;
				}
			}
			else
			{
				if (i_BeforeEquipClothesSet.DefTops.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms) ||
				    (i_BeforeEquipClothesSet.DefTops.ClothesPosition & EClothesPosition.AccessoryAll) != 0)
				{
					allWearing = true;
				}
			}
			if (allWearing)
			{
				int towards = (i_BeforeEquipClothesSet.DefTops.ClothesPosition & EClothesPosition.AccessoryAll) != 0 ? 0 : 1;
				
				for (int i = towards; i < SLOT_NUM; i++)
				{
					int clothesDefId = 0;
					switch (i)
					{
						case 0:
						{	
							clothesDefId = i_NewCharacterData.ClothesIdFace;
							break;
						}
						case 1:
						{
							clothesDefId = i_NewCharacterData.ClothesIdTops;
							break;
						}
						case 2:
						{
							clothesDefId = i_NewCharacterData.ClothesIdBottoms;

							// 顔アクセだった けど 全身で着てて かつ　下半身の表示は制服なのに退会した場合はこう表示する
							if (clothesDefId == 0 && (i_BeforeEquipClothesSet.DefTops.ClothesPosition & EClothesPosition.AccessoryAll) != 0)
							{
								// When bottoms has id 0 and the earlier tops carried accessory
								// bits, the bottoms tab shows the tops item's name.
								clothesDefId = i_NewCharacterData.ClothesIdTops;
							}
							break;
						}
					}

					IClothesDef currentClothesDef = ResMan.DB.GetClothesDef(clothesDefId);
					m_EquipSlotTabs[i].SetMesssageText(currentClothesDef.IsNull()
						? CUI_NewCharacterCustom_MenuCostume.COSTUME_NONE_STR
						: currentClothesDef.Name);
				}
			}

			// 表示してない場合は「なし」
			m_EquipSlotTabs[m_CurrentSlotIndex].SetMesssageText(CUI_NewCharacterCustom_MenuCostume.COSTUME_NONE_STR);
			
		}
	}

	/// <summary>
	/// Captures the earlier and preview sets before changing anything, copies the character's save
	/// data, sets its clothes ids from the preview set and stores it. The tab labels and the list
	/// are updated only inside the async save callback, which does not read the save result.
	/// </summary>
	private void ApplySetEquip(IClothesDef i_ClothesDef)
	{
		CClothesSet beforeEquipClothesSet = m_CharacterManager.GetBeforeClothesSet();
		CClothesSet previewClothesSet = m_CharacterManager.GetPreviewClothesSet();

		// 現在装備Idを更新	 PBの送信で失敗することはほとんどないと思うので ローカルだけ更新しておく
		CUserCharacterData newCharacterData = new CUserCharacterData(SaveMan.UserData.GetCharacterData(m_CharacterId));
		
		newCharacterData.SetClothesId(previewClothesSet);

		SaveMan.UserData.SetCharacterData(newCharacterData);

		SaveMan.SaveUserDataAsync((result) =>
		{
			UI_ApplySetEquip(
				i_ClothesDef,
				previewClothesSet,
				beforeEquipClothesSet,
				newCharacterData
			);

			m_ScrollEx.UpdateAllItem();
		});
	}

	/// <summary>
	/// Set by Init when a default entry leads the list; SortNewItemTop then inserts new items after
	/// it.
	/// </summary>
	private bool m_DefaultClothesExistFlag = false;
	/// <summary>
	/// Restores the worn clothes on the model and selects the list entry of the item worn in the
	/// current slot, if it belongs to the current tab. For the accessory slot, face is tried before
	/// head, the reverse of Init. Full-body items count as the set category. For example, with a
	/// TopsAndBottoms dress worn and the tops slot on the set tab, the dress is selected, but on
	/// the seihuku tab the selection stays -1. The Equip button state is left unchanged.
	/// </summary>
	private void ResetClothes(bool i_UpdateAllItem = true)
	{
		m_CharacterManager.SetBeforeClothes();

		m_PreviewItemDate.m_DefId = -1; // Preview.と同時に立てた方がいい
		m_PreviewItemDate.m_ShopId = -1;
		
		// 一番上のデフォルトがアイテムを持つ
		IClothesDef defaultClothesDef;
		if (CurrentSlotType.HasFlag(EClothesPosition.AccessoryAll))
		{
			defaultClothesDef = m_CharacterManager.GetBeforeClothesSet().GetDef(EClothesPosition.AccessoryFace);
			if (defaultClothesDef.IsNull())
			{
				defaultClothesDef = m_CharacterManager.GetBeforeClothesSet().GetDef(EClothesPosition.AccessoryHead);
			}
		}
		else
		{
			defaultClothesDef = m_CharacterManager.GetBeforeClothesSet().GetDef(CurrentSlotType);
		}

		if (!defaultClothesDef.IsNull())
		{
			int defaultClothesCategoryId = CLOTHES_TYPE_PART_SET_ID;
			if (!defaultClothesDef.ClothesPosition.HasFlag(EClothesPosition.All) &&
			    !defaultClothesDef.ClothesPosition.HasFlag(EClothesPosition.TopsAndBottoms))
			{
				defaultClothesCategoryId = (int) defaultClothesDef.ClothesType;
			}
			
			
			if (IsMatchCategory(m_CurrentDispClothesType, defaultClothesCategoryId))
			{
				int defaultClothesDispLIstIndex = GetMatchDefDispListIndex(defaultClothesDef.Id);
				if (defaultClothesDispLIstIndex != -1)
				{
					m_PreviewItemDate.m_DefId = m_DispDataList[defaultClothesDispLIstIndex].m_DefId;
					m_PreviewItemDate.m_ShopId = m_DispDataList[defaultClothesDispLIstIndex].m_ShopId;
				}
			}

			
		}

		if (i_UpdateAllItem)
		{
			m_ScrollEx.UpdateAllItem();
		}
	}
	
	public void OnClick_Reset()
	{	// プレビュー初期化してるとは限らないんだった

		ResetClothes();
	}
	
	/// <summary>
	/// Wires the buttons and attaches the item view controller, then sets m_FinishInit before the
	/// first build so the init methods run. Init uses the category that GetInstance already chose
	/// through SetCurrentEquipSlot. The later SetCurrentEquipSlot call passes false, so it does not
	/// rebuild, and ResetClothes(false) selects the worn item without a second redraw.
	/// </summary>
	void Start()
	{
		m_CloseButton.onClick.AddListener(() => { OnClick_Close(); });
		m_EquipButton.onClick.AddListener(() => { OnClick_Equip(); });
		m_ResetButton.onClick.AddListener(() => { OnClick_Reset(); });
		m_ChangeScaleButton.onClick.AddListener(() => { OnClick_ChangeScale(); });
		
		CUI_NCC_SelectCostumeScrollExItemView selectCostumeScrollExItemView = m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectCostumeScrollExItemView>();
		selectCostumeScrollExItemView.SetSelectCostumeMenu(this);
		
		m_FinishInit = true;
		Init_SlotTab(true); // 装備済ボタン初期化
		Init();
		Init_CategoryTabButton(true); // カテゴリータブ初期化

		SetCurrentEquipSlot(m_CurrentSlotIndex, m_CharacterId, m_ModelCharacterid, false);

		ResetClothes(false); // はじめはでふぉね
	}


	/// <summary>
	/// Clears the new flag on the first list entry with the item's def id; the list is not
	/// re-sorted.
	/// </summary>
	protected override void ApplyLocalListDispOffNewFlag(CUI_NCC_CostumeItem i_Item)
	{
		//最初に作った個数分のスロットで処理している

		foreach (var item_ in m_DispDataList)
		{
			if (item_.m_DefId == i_Item.m_ItemData.m_DefId)
			{
				item_.m_NewFlag = false;
				break;
			}
		}

	}

	// カテゴリが全身でもアクセサリーでもないけど デフォが設定されている場合とか部分部分背脊新にしていく仕様だと 全然表示が追いつかない
	// 表示のためだけに持たせるデフォルト情報が用意されてないことが主な原因
	private void SetDefaultPreviewClothes()
	{
		// どうせどっちか一方登録にして修得よー
		EClothesPosition nowPreviewClothesType = m_CharacterManager.GetPreviewClothesSet().DefTops.ClothesPosition;
		// Used when the default entry with id 0 is clicked. A preview tops flagged All has its
		// tops and bottoms reset to defaults, and the accessory preview is reset when the
		// accessory slot is selected or the preview tops carries accessory bits.
		if (nowPreviewClothesType.HasFlag(EClothesPosition.All))
		{
			m_CharacterManager.SetDefaultPreviewClothes(EClothesPosition.Bottoms);
			m_CharacterManager.SetDefaultPreviewClothes(EClothesPosition.Tops);
		}
		if (CurrentSlotType.HasFlag(EClothesPosition.AccessoryAll) ||
		    (nowPreviewClothesType & EClothesPosition.AccessoryAll) != 0)
		{
			m_CharacterManager.SetDefaultPreviewClothes(EClothesPosition.AccessoryAll);
		}
	}

	
	/// <summary>
	/// Enables Equip, records the selection and, for owned items, clears the saved new mark through
	/// DispOffNewMarkToSave. On the set tab the item is always previewed at the Tops position.
	/// Elsewhere id 0 restores the defaults and any other id replaces the current slot. The list is
	/// then redrawn to show the selection.
	/// </summary>
	public void OnClick_Item(CUI_NCC_CostumeItem i_Item)
	{
		// 何かしらを選択したので装備ボタンは利用可能に
		m_EquipButton.interactable = true;
		
		//今着ているやつからちょっと変更して着せ替え
		m_PreviewItemDate.m_DefId = i_Item.m_ItemData.m_DefId; 
		m_PreviewItemDate.m_ShopId = i_Item.m_ItemData.m_ShopId;

		if (i_Item.m_ItemData.IsHave())
		{
			IUserClothesData t_UserClothesData = SaveMan.UserData.GetClothesData(i_Item.m_ItemData.m_DefId);
			if (t_UserClothesData != null)
			{
				DispOffNewMarkToSave(t_UserClothesData, i_Item);
			}
		}
		
		if (m_CurrentDispClothesType == CLOTHES_TYPE_PART_SET_ID)
		{
			m_CharacterManager.SetPreviewClothes(EClothesPosition.Tops, i_Item.m_ItemData.m_DefId);
		}
		else
		{
			if (i_Item.m_ItemData.m_DefId == 0)
			{
				SetDefaultPreviewClothes();
			}
			else
			{
				m_CharacterManager.SetPreviewClothes(CurrentSlotType, i_Item.m_ItemData.m_DefId); // 入れ替え
			}
		}

		m_ScrollEx.UpdateAllItem();
	}

	/// <summary>
	/// Bound to the scale button in Start; its body is empty.
	/// </summary>
	public void OnClick_ChangeScale()
	{	
	}
	
	/// <summary>
	/// Returns m_CharacterId when the id matches the worn face, head, tops or bottoms def in the
	/// earlier set, and 0 otherwise.
	/// </summary>
	public override int GetEquipdCharacterId(int i_ClothesDefId)
	{
		bool isEquiped = false;
		
		CClothesSet beforeClothesSet = m_CharacterManager.GetBeforeClothesSet();
		if (beforeClothesSet.DefAccessoryFace != null && beforeClothesSet.DefAccessoryFace.Id == i_ClothesDefId)
		{
			isEquiped = true;
		}

		if (beforeClothesSet.DefAccessoryHead != null && beforeClothesSet.DefAccessoryHead.Id == i_ClothesDefId)
		{
			isEquiped = true;
		}

		if (beforeClothesSet.DefTops != null && beforeClothesSet.DefTops.Id == i_ClothesDefId)
		{
			isEquiped = true;
		}

		if (beforeClothesSet.DefBottoms != null && beforeClothesSet.DefBottoms.Id == i_ClothesDefId)
		{
			isEquiped = true;
		}


		return isEquiped ? m_CharacterId : 0;
	}
}
