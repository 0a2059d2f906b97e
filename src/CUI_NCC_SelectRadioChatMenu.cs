/*
 * Drives the window for choosing the radio-chat messages equipped in a character's three slots,
 * and for buying messages the player does not own. GetInstance reuses one static window, and Start
 * wires the buttons and runs the first build. Each rebuild (Init) fills a display list from open
 * shop items and owned messages, keeping those that match the current category and the character's
 * type. The scroll view and the category tab scroller read that list back through
 * GetScrollItemData and GetCategoryName. Equipping sends a protobuf request over the web socket
 * and writes the slot to save data only after a SUCCESS reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Pb;

public class CUI_NCC_SelectRadioChatMenu : CUI_NCC_BaseMapMenu, IUIScrollExCategoryManager
{
	/// <summary>
	/// Single window shared by GetInstance and Delete; it is reused until Delete sets it back to
	/// null.
	/// </summary>
	static CUI_NCC_SelectRadioChatMenu m_Instance = null;

	[SerializeField] CScrollEx m_ScrollEx;

	[SerializeField] Button m_CloseButton;
	[SerializeField] Button m_EquipButton;
	[SerializeField] CUIFundagePanel m_FundgePanel;
	/// <summary>
	/// Indexed directly by category id (the int value of a chat message def's Type); holds 16
	/// entries, so ids outside 0..15 throw.
	/// </summary>
	readonly static string[] CATEGORY_NAME_LIST = new string[]{ "", "ドンマイ", "称賛", "拒否", "了承","謝罪","感謝","攻撃報告",
																"前進合図","拠点攻撃合図","施設攻撃合図","援護要請","修理要請","補給要請","回復要請","ダウン回復要請" };

	[Serializable]
	public class CSlotTab
	{
		[SerializeField]
		int m_SlotIndex;
		[SerializeField]
		Button m_Button;
		[SerializeField]
		Text m_Message;
		Image m_Bg;

		public void Init(int i_SlotIndex, Action<int> i_OnButtonAction)
		{
			m_SlotIndex = i_SlotIndex;
			m_Button.onClick.AddListener(() =>
			{
				i_OnButtonAction(m_SlotIndex);
			});
			m_Bg = m_Button.GetComponent<Image>();
		}

		public void SetMesssageText(string i_MesssageText)
		{
			m_Message.text = i_MesssageText;
		}

		public void SetBgColor(Color i_Color)
		{
			m_Bg.color = i_Color;
		}
	}

	/// <summary>
	/// タブ
	/// </summary>
	[Serializable]
	public class CTab : CUI_NewItemBox.CTabBasic
	{
		/// <summary>
		///		選択中形態	
		/// </summary>
		[SerializeField]
		Text			m_OnText		= null;

		/// <summary>
		///		非選択形態	
		/// </summary>
		[SerializeField]
		Text			m_OffText		= null;

		public void SetMesssageText(string i_SetStr)
		{
			m_OnText.text = m_OffText.text = i_SetStr;
		}

		public void SetVisible(bool i_VisibleFlag)
		{
			m_TabButton.gameObject.SetActive(i_VisibleFlag);
		}
	}

	[SerializeField]
	CTab[] m_EquipSlotTabs = new CTab[3];

	const int SLOT_NUM = 3;


	CTab m_CurrentTab;

	/// <summary>
	/// 選択画面のテキストが表示されているオブジェクト
	/// </summary>
	[SerializeField]
	Text	m_NoneItemText = null;

	/// <summary>
	/// BuyWindowの処理クラス
	/// </summary>
	[SerializeField]
	CUIBuyWindowController m_CUIBuyWindowController = null;

	/// <summary>
	/// Slot (0..2) that Equip and a finished purchase write to; SetEquip's switch leaves the
	/// request unchanged for any other value.
	/// </summary>
	int m_CurrentSlotIndex;

	int m_CharacterId;
	/// <summary>
	/// Set only in Start; until then Init_SlotTab and Init_CategoryTabButton return at once, so
	/// GetInstance calls made before Start only store the slot and character.
	/// </summary>
	bool m_FinishInit = false;

	public const int CATEGORY_TYPE_NUM = 15;//イベントは除く

	const int ONE_PAGE_TAB_NUM = 6;	//ページ内の表示個数
	/// <summary>
	/// Category whose messages Init lists; Init_CategoryTabButton replaces it with the first
	/// collected category only when it is -1.
	/// </summary>
	int m_CurrentDispCategoryId;

	/// <summary>
	/// Distinct category ids of open shop chat items in database order, rebuilt by each Init;
	/// SetCurrentEquipSlot falls back to its first entry.
	/// </summary>
	List<int> m_DispCategoryIdList = new List<int>();

	[SerializeField]
	CInfiniteScrollEx m_CategoryTabScrollEx;

	const int MOVE_CATEGORY_COUNT = 3;

	/// <summary>
	/// 閉じた時の処理
	/// </summary>
	Action m_ClosedAction;
	/// <summary>
	/// Category ids that back the category tab scroller, from open shop items plus owned messages;
	/// GetCategoryName indexes it by tab item index.
	/// </summary>
	List<int> m_CategoryEffectIdList = new List<int>();
	/// <summary>
	/// Entry being previewed and targeted by Equip; ids of -1 mean the current list is empty.
	/// </summary>
	CNCC_ItemData_Base m_PreviewItemDate = new CNCC_ItemData_Base(0, -1, false);

	/// <summary>
	/// Rows shown in the message scroll for the current category; rebuilt by Init and reordered by
	/// SortNewItemTop.
	/// </summary>
	List<CNCC_ItemData_Base> m_DispRadioChatDataList = new List<CNCC_ItemData_Base>();


	#region Static Public Method

	/// <summary>
	/// Loads and instantiates the prefab on first use, then on every call re-parents it, resets its
	/// local position and reselects the slot; returns null only if the prefab instance cannot be
	/// made.
	/// </summary>
	public static CUI_NCC_SelectRadioChatMenu GetInstance(Transform i_Parent , int i_CharacterId , int i_SlotIndex)			// メニューのインスタンスを生成して取得
	{
		if (m_Instance == null) {
			GameObject obj = Instantiate(CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/SelectRadioChatWindow"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			if (obj == null) {
				return null;
			}

			m_Instance = obj.GetComponent<CUI_NCC_SelectRadioChatMenu>();
		}
		if (i_Parent != null) {
			m_Instance.gameObject.transform.parent = i_Parent;
		}

		m_Instance.gameObject.transform.localPosition = new Vector3(0, 0, 0);

		// On the first call this runs before Start, so it only records the character and slot,
		// which Start then reads.
		m_Instance.SetCurrentEquipSlot(i_SlotIndex, i_CharacterId);
		m_Instance.Init_SlotTab(false);
		m_Instance.Init_CategoryTabButton(false);

		return m_Instance;
	}

	public void Delete()
	{
		if (m_Instance == null)
		{
			return;
		}

		Debug.Log("Delete");
		// This destroys the window GameObject together with its component.
		Destroy(m_Instance.gameObject);
		// Clearing the static field makes the next GetInstance load a fresh prefab.
		m_Instance = null;
	}
	#endregion // Static Public Method

	public void OnClick_TabButton(int i_SlotIndex)
	{
		// Clicking the already selected slot does nothing, not even the sound.
		if(m_CurrentTab.TabType == i_SlotIndex)
		{
			return;
		}
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
		m_CurrentTab.SetOnEnable(false);

		m_CurrentSlotIndex = i_SlotIndex;

		// Picks the tab whose TabType equals the slot; if none matches, the previous tab is
		// switched back on below.
		foreach (var tab in m_EquipSlotTabs)
		{
			if(tab.TabType == i_SlotIndex)
			{
				m_CurrentTab = tab;
			}
		}

		m_CurrentTab.SetOnEnable(true);

		// Tab items are redrawn before the list is rebuilt for the new slot; the category itself
		// is not changed here.
		m_CategoryTabScrollEx.UpdateAllItem();
		ChangeCategoryTab();
	}
	
	public static string GetCategoryName(int i_Id)
	{
		return CATEGORY_NAME_LIST[i_Id];
	}

	/// <summary>
	/// Called per category tab item: maps the item index to a category id and reports whether it is
	/// the one being shown, so the tab can draw its selected state.
	/// </summary>
	public string GetCategoryName(int i_ItemIndex, out int i_CategoryId , out bool i_Active)
	{
		i_CategoryId = m_CategoryEffectIdList[i_ItemIndex];
		i_Active = (i_CategoryId == m_CurrentDispCategoryId);
		return GetCategoryName(i_CategoryId);
	}

	private void SetCurrent(int i_EffectId)
	{
		m_CurrentDispCategoryId = i_EffectId;
	}

	public void OnClick_CategoryTab(CInfiniteScrollExSimpleItem i_Item)
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);
		SetCurrent(i_Item.m_DefId);
		// Centres the clicked tab, then redraws all tabs so the active flag from GetCategoryName
		// moves to it.
		m_CategoryTabScrollEx.SetCenter(i_Item.gameObject.transform.localPosition);
		m_CategoryTabScrollEx.UpdateAllItem();

		ChangeCategoryTab();
	}

	//デザインのNEXT　故に左に移動
	public void OnClick_MoveNextCategory()
	{
		// Scrolls the category tabs three items at a time.
		m_CategoryTabScrollEx.MoveItemValue(MOVE_CATEGORY_COUNT, null);
	}

	//デザインのPREV　故に右に移動
	public void OnClick_MovePrevCategory()
	{
		m_CategoryTabScrollEx.MoveItemValue(-MOVE_CATEGORY_COUNT, null);
	}
	/// <summary>
	/// Keeps the tab list free of duplicates, so each category appears once in first-found order.
	/// </summary>
	private void AddCategory(int i_EffectId)
	{
		if (!m_CategoryEffectIdList.Contains(i_EffectId))
		{
			m_CategoryEffectIdList.Add(i_EffectId);
		}
	}

	/// <summary>
	/// Collects the categories for the tab scroller; with true it also attaches the item controller
	/// and sizes the scroller once, otherwise it only redraws existing items.
	/// </summary>
	private void Init_CategoryTabButton(bool i_firstOnlySetFlag)
	{
		if (!m_FinishInit)
		{
			return;
		}

		m_CategoryEffectIdList.Clear();
		var now = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
		// A category counts only if a shop item carries a chat message element, is open at the
		// server time and resolves to a message def; returning true continues the loop.
		ResMan.DB.ForEachShopItemDef((IShopItemDef itemDef) =>
		{
			IShopItemElement itemElement = itemDef.GetElement(EShopItemType.ChatMessage);
			if (itemElement == null) return true;

			if (!itemDef.CheckOpened(now))
			{
				return true;
			}

			IChatMessageDef chatMessageDef = ResMan.DB.GetChatMessageDef(itemElement.ItemId);
			if (chatMessageDef == null) return true;
			
			AddCategory((int)chatMessageDef.Type);

			return true;
		});

		//カテゴリのデフが見つからなくてもまだ所持しているときは出すように
		SaveMan.UserData.ForEachChatMessageData((IUserChatMessageData userChatMessageData) =>
		{
			IChatMessageDef chatMessageDef = ResMan.DB.GetChatMessageDef(userChatMessageData.ChatMessageId);
			if (chatMessageDef != null)
			{
				AddCategory((int)chatMessageDef.Type);
			}
			return true;
		});

		// Needs at least one collected category when the id is -1, otherwise indexing element 0
		// throws.
		if (m_CurrentDispCategoryId == -1)
		{
			m_CurrentDispCategoryId = m_CategoryEffectIdList[0];
		}

		if (i_firstOnlySetFlag)
		{
			CUI_ScrollExCategoryItemController controller = m_CategoryTabScrollEx.gameObject.AddComponent<CUI_ScrollExCategoryItemController>();
			controller.Set(this);
			// The tab count comes from m_CategoryEffectIdList, the same list the tab callback
			// indexes.
			m_CategoryTabScrollEx.InstantateItemCount = m_CategoryEffectIdList.Count;
			// Enabled only after the controller and item count are set, so the scroller starts
			// with its data source in place.
			m_CategoryTabScrollEx.enabled = true;
		}
		else
		{
			m_CategoryTabScrollEx.UpdateAllItem();
		}
	}

	/// <summary>
	/// Passing -1 keeps the stored character. The category becomes that of the message equipped in
	/// the slot; if none is equipped, it becomes the first display category; if that list is empty
	/// too, it stays as it was.
	/// </summary>
	public void SetCurrentEquipSlot(int i_CurrentSlotIndex , int i_CharacterId = -1 , bool i_ChangeCategoryFlag = true)
	{
		if (i_CharacterId != -1)
		{
			m_CharacterId = i_CharacterId;
		}

		m_CurrentSlotIndex = i_CurrentSlotIndex;

		int chatMessageId = SaveMan.UserData.GetCharacterData(m_CharacterId).GetChatMessageId(m_CurrentSlotIndex);
		IChatMessageDef chatMessageDef = ResMan.DB.GetChatMessageDef(chatMessageId);
		if (chatMessageDef != null)
		{
			m_CurrentDispCategoryId = (int)chatMessageDef.Type;
		}
		else
		{
			if (m_DispCategoryIdList != null && m_DispCategoryIdList.Count > 0)
			{
				m_CurrentDispCategoryId = m_DispCategoryIdList[0];
			}
		}

		if (m_FinishInit)
		{
			if (chatMessageDef != null)
			{
				m_CurrentDispCategoryId = (int)chatMessageDef.Type;
			}
			else
			{
				if (m_DispCategoryIdList != null && m_DispCategoryIdList.Count > 0)
				{
					m_CurrentDispCategoryId = m_DispCategoryIdList[0];
				}
			}

			// Before Start this block is skipped, so nothing is centred or rebuilt.
			m_CategoryTabScrollEx.SetCenterDefId(m_CurrentDispCategoryId);
			// Start passes false because it rebuilds the list itself right after.
			if (i_ChangeCategoryFlag)	//カテゴリタブの変更なしの時は不要
			{
				ChangeCategoryTab();
			}
		}

	}

	/// <summary>
	/// 装備スロットの情報設定
	/// </summary>
	/// <param name="i_firstOnlySetFlag"></param>
	private void Init_SlotTab(bool i_firstOnlySetFlag)
	{
		// True only on Start's call: binds each tab's click to OnClick_TabButton with its array
		// index as the slot.
		if (!m_FinishInit)
		{
			return;
		}

		if (i_firstOnlySetFlag)
		{
			for (int i = 0;i < m_EquipSlotTabs.Length;i++)
			{
				m_EquipSlotTabs[i].Init(i , (int categoryId) => 
				{
					OnClick_TabButton(categoryId);
				});
			}
		}

		//変動有り
		for (int i = 0; i < m_EquipSlotTabs.Length; ++i)
		{
			// Relabels every tab from save data on each call, using an empty label when the
			// equipped id has no def.
			IUserCharacterData userCharacterData = SaveMan.UserData.GetCharacterData(m_CharacterId);
			IChatMessageDef chatMessageDef = ResMan.DB.GetChatMessageDef(userCharacterData.GetChatMessageId(i));
			m_EquipSlotTabs[i].SetMesssageText(chatMessageDef == null ? string.Empty : chatMessageDef.Message);

			if (m_EquipSlotTabs[i].TabType == m_CurrentSlotIndex)//変動無し
			{
				m_CurrentTab = m_EquipSlotTabs[i];
			}
			else//変動無し
			{
				m_EquipSlotTabs[i].SetOnEnable(false);
			}
		}

		// Requires some tab's TabType to match the current slot on the first call, since
		// m_CurrentTab is still null then.
		m_CurrentTab.SetOnEnable(true);
	}

	/// <summary>
	/// Rebuilds the data list and then re-sets the item controller so the scroll view picks up the
	/// new rows.
	/// </summary>
	private void ChangeCategoryTab()
	{
		Init();
		m_ScrollEx.ChangeController<CUI_NCC_SelectRadioChatScrollExItemView>();
	}


	#region public abstract
	public override CNCC_ItemData_Base GetPreviewItemDate()
	{
		return m_PreviewItemDate;
	}
	#endregion //public abstract

	//***************************************

	CSaveDataManager SaveMan
	{
		get { return CMonoSingleton<CSaveDataManager>.Instance; }
	}

	CResourceManager ResMan
	{
		get { return CMonoSingleton<CResourceManager>.Instance; }
	}

	public bool IsMatchCategory(int i_CheckCategory_A , int i_CheckCategory_B)
	{
		return (i_CheckCategory_A == i_CheckCategory_B);
	}

	public bool IsHave(int i_ChatMessageId)
	{
		return (SaveMan.UserData.GetChatMessageData(i_ChatMessageId) != null);
	}
	/// <summary>
	/// 情報の更新
	/// </summary>

	ECharacter nowCharacterTyep;
	/// <summary>
	/// Rebuilds the category list and the rows for the current category and character type, then
	/// picks the preview row; call again after any change of category, slot or character.
	/// </summary>
	public void Init()
	{
		m_DispRadioChatDataList.Clear();

		nowCharacterTyep = ResMan.DB.GetCharacterDef(m_CharacterId).CharaType;

		m_DispCategoryIdList.Clear();

		//存在するカテゴリをリストに追加
		var now = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
		ResMan.DB.ForEachShopItemDef((IShopItemDef itemDef) =>
		{
			IShopItemElement itemElement = itemDef.GetElement(EShopItemType.ChatMessage);
			if (itemElement == null) return true;

			if (!itemDef.CheckOpened(now))
			{
				return true;
			}

			IChatMessageDef chatMessageDef = ResMan.DB.GetChatMessageDef(itemElement.ItemId);
			if (chatMessageDef == null) return true;
			
			if (!m_DispCategoryIdList.Contains((int)chatMessageDef.Type))
			{
				m_DispCategoryIdList.Add((int)chatMessageDef.Type);
			}

			return true;
		});

		// データ項目の一覧を取得
		ResMan.DB.ForEachShopItemDef((IShopItemDef itemDef) =>
		{
			// A shop item is listed only when it is open now, its message def exists, its category
			// matches and its character type matches the current character.
			IShopItemElement itemElement = itemDef.GetElement(EShopItemType.ChatMessage);
			if (itemElement == null) return true;

			//購入期限が現在の時間beforeTimeで計算して、OpendDateよりも前の時は扱わない 逆に現在の時間afterTimeで計算してClosedDate以降の時も扱わない
			if (!itemDef.CheckOpened(now))
			{
				return true;
			}

			IChatMessageDef chatMessageDef = ResMan.DB.GetChatMessageDef(itemElement.ItemId);
			if(chatMessageDef == null)
			{
				return true;
			}

			if (!IsMatchCategory(m_CurrentDispCategoryId, (int)chatMessageDef.Type))
			{
				return true;
			}

			if(nowCharacterTyep != chatMessageDef.Character)
			{
				return true;
			}

			bool isNew = false;
			int haveShopId = itemDef.Id;

			// Owned rows get shop id -1 and the saved new flag; unowned rows keep the shop item id
			// and use the shop's own new check. Example: owned message 42 listed by shop item 7
			// becomes (42, -1, saved flag).
			if (IsHave(chatMessageDef.Id))
			{
				haveShopId = -1;
				isNew = SaveMan.UserData.IsChatMessageNew(chatMessageDef.Id); ;
			}
			else
			{
				isNew = itemDef.CheckNew(now);
			}

			//インスタンスの追加
			m_DispRadioChatDataList.Add(new CNCC_ItemData_Base(chatMessageDef.Id, haveShopId, isNew));
			return true;
		});

		//そももマスターデータに存在しない、だけど持っているチャットメッセージがあるなら追加する	引数は現在の所持情報
		SaveMan.UserData.ForEachChatMessageData((IUserChatMessageData userChatMessageData) =>
		{
			// Adds owned messages that no open shop item listed, after the same character and
			// category checks, always with shop id -1.
			bool checker = false;

			foreach (var i in m_DispRadioChatDataList)
			{
				if (i.m_DefId == userChatMessageData.ChatMessageId)
				{
					checker = true;
					break;
				}

			}
			if (!checker)
			{ 
				IChatMessageDef chatMessageDef = ResMan.DB.GetChatMessageDef(userChatMessageData.ChatMessageId);
				if (chatMessageDef != null && nowCharacterTyep == chatMessageDef.Character)
				{
					if (IsMatchCategory(m_CurrentDispCategoryId, (int)chatMessageDef.Type))
					{
						m_DispRadioChatDataList.Add(new CNCC_ItemData_Base(userChatMessageData.ChatMessageId , -1 , SaveMan.UserData.IsChatMessageNew(userChatMessageData.ChatMessageId)));
					}
				}
			}

			return true;
		});

		m_NoneItemText.gameObject.SetActive(false);
		// With no rows the empty-list text is shown, the preview ids become -1 and Equip is
		// disabled, and the method returns without sorting.
		if (m_DispRadioChatDataList.Count == 0)
		{
			m_NoneItemText.gameObject.SetActive(true);

			m_PreviewItemDate.m_DefId = -1;
			m_PreviewItemDate.m_ShopId = -1;
			m_EquipButton.interactable = false;
			return;
		}

		//ソート
		SortNewItemTop();

		m_EquipButton.interactable = true;

		// The first row after sorting becomes the preview, so an owned new message is preselected
		// when there is one.
		int checkIndex = 0;
		//プレビュー用の情報を格納
		m_PreviewItemDate.m_DefId = m_DispRadioChatDataList[checkIndex].m_DefId;
		m_PreviewItemDate.m_ShopId = m_DispRadioChatDataList[checkIndex].m_ShopId;
	}

	/// <summary>
	/// 購入可能かつ未所持の新規アイテムを先頭へ
	/// </summary>
	private void SortNewItemTop()
	{
		// Stable partition: rows with shop id -1 and the new flag move to the front in their
		// original order. Example: [A(5,new), B(-1,new), C(-1,old), D(-1,new)] becomes [B, D, A,
		// C].
		List<CNCC_ItemData_Base> newItemList = new List<CNCC_ItemData_Base>(m_DispRadioChatDataList);
		for (int i = newItemList.Count - 1; 0 <= i; --i)
		{
			CNCC_ItemData_Base itemDate = newItemList[i];
			if (!(itemDate.m_ShopId == -1 && itemDate.m_NewFlag))//＝未所持かつ新規
			{
				newItemList.Remove(newItemList[i]);
			}
		}

		// With no such rows the list is left untouched.
		if (newItemList.Count > 0)
		{
			for (int i = m_DispRadioChatDataList.Count - 1; 0 <= i; --i)
			{
				CNCC_ItemData_Base itemDate = m_DispRadioChatDataList[i];
				if ((itemDate.m_ShopId == -1 && itemDate.m_NewFlag))//＝未所持かつ新規
				{
					m_DispRadioChatDataList.Remove(m_DispRadioChatDataList[i]);
				}
			}

			m_DispRadioChatDataList.InsertRange(0, newItemList);
		}
	}

	public override CNCC_ItemData_Base GetScrollItemData(int index)
	{
		return m_DispRadioChatDataList[index];
	}
	public override int GetNowScrollDataCount()
	{
		return m_DispRadioChatDataList.Count;
	}

	/// <summary>
	/// Linear search by message id; returns null when the id is not in the current list.
	/// </summary>
	public CNCC_ItemData_Base GetRadioChatItemData(int i_DefId)
	{
		foreach (var itemData in m_DispRadioChatDataList)
		{
			if (itemData.m_DefId == i_DefId)
			{
				return itemData;
			}
		}

		return null;
	}

	public void SetClosedFunc(Action i_ClosedAction)
	{
		m_ClosedAction = i_ClosedAction;
	}

	/// <summary>
	/// Owned preview rows are equipped directly; other rows open the purchase dialog, which also
	/// equips on success.
	/// </summary>
	private void OnClick_Equip()
	{
		IChatMessageDef chatMessageDef = ResMan.DB.GetChatMessageDef(m_PreviewItemDate.m_DefId);

		//持ってる時
		if (m_PreviewItemDate.IsHave())
		{
			// 装備
			SetEquip(chatMessageDef);
		}
		else
		{
			CreateBuyConfWindow(chatMessageDef, ResMan.DB.GetShopItemDef(m_PreviewItemDate.m_ShopId), true);
		}
	}

	/// <summary>
	/// Purchase from a list row's buy button; unlike Equip, this never equips afterwards.
	/// </summary>
	public void OnClick_BuyConf(CUI_NCC_RadioChatItem i_Item)
	{
		CreateBuyConfWindow(ResMan.DB.GetChatMessageDef(i_Item.m_ItemData.m_DefId), ResMan.DB.GetShopItemDef(i_Item.m_ItemData.m_ShopId) , false);
	}

	private void CreateBuyConfWindow(IChatMessageDef i_ChatMessageDef, IShopItemDef i_ShopItemDef , bool i_ToEquipFlag)
	{
		m_CUIBuyWindowController.gameObject.SetActive(true);
		m_CUIBuyWindowController.StartBuyConf(
			 EShopItemType.ChatMessage, i_ChatMessageDef.Id, i_ChatMessageDef.Name, i_ShopItemDef.Id, i_ShopItemDef.CellingPriceRMoney, i_ShopItemDef.CellingPriceGMoney,
			 (long i_BelongingId) =>
			 {
				 // The callback receives -1 when nothing was bought; the dialog is hidden either
				 // way.
				 if (i_BelongingId != -1)//正し持っているだった時のみ
				 {
					 FinishBuy(i_ChatMessageDef.Id , i_ToEquipFlag);
				 }
				 m_CUIBuyWindowController.gameObject.SetActive(false);
			 },
			 "購入", string.Empty, 0);
	}

	/// <summary>
	/// After a purchase, marks the row as owned and new, reorders the list, refreshes the fund
	/// panel and scroll, and copies the row back into the preview so its shop id matches the list.
	/// </summary>
	private void FinishBuy(int i_ChatMsgId , bool i_ToEquipFlag)
	{
		if (i_ToEquipFlag)
		{
			SetEquip(ResMan.DB.GetChatMessageDef(i_ChatMsgId));
		}

		GetRadioChatItemData(i_ChatMsgId).ToHave();
		GetRadioChatItemData(i_ChatMsgId).m_NewFlag = true;
		SortNewItemTop();

		m_FundgePanel.RefreshPanel();
		m_ScrollEx.UpdateAllItem();

		if (m_PreviewItemDate != null)
		{
			CNCC_ItemData_Base currentItemData = GetRadioChatItemData(m_PreviewItemDate.m_DefId);
			if (currentItemData != null)
			{
				m_PreviewItemDate.m_DefId = currentItemData.m_DefId;
				m_PreviewItemDate.m_ShopId = currentItemData.m_ShopId;
				m_PreviewItemDate.m_NewFlag = currentItemData.m_NewFlag;
			}
		}
	}

	private void SetEquip(IChatMessageDef i_ChatMessageDef)
	{
		// For an unknown character type no request is sent and nothing changes.
		ECharacter charaId = CMonoSingleton<CResourceManager>.Instance.DB.ChatacterIdToType(m_CharacterId);
		if (charaId != ECharacter.Unknown)
		{
			// The request carries all three slots, the two untouched ones taken from save data, so
			// only the current slot changes.
			PBCustomizeRadio pb = new PBCustomizeRadio();
			pb.CharacterId = (int)charaId;
			IUserCharacterData userCharacterData = SaveMan.UserData.GetCharacterData(m_CharacterId);
			pb.Radio1Id = userCharacterData.GetChatMessageId(0);
			pb.Radio2Id = userCharacterData.GetChatMessageId(1);
			pb.Radio3Id = userCharacterData.GetChatMessageId(2);

			switch (m_CurrentSlotIndex)
			{
			case 0:
				pb.Radio1Id = i_ChatMessageDef.Id;
				break;
			case 1:
				pb.Radio2Id = i_ChatMessageDef.Id;
				break;
			case 2:
				pb.Radio3Id = i_ChatMessageDef.Id;
				break;
			}

			// The reply arrives asynchronously; the slot in save data changes only inside this
			// callback.
			CMonoSingleton<CWebSocketManager>.Instance.Send(pb, this, (EWebSockResult i_Result, object i_pbRespObj) =>
			{
				//ダイアログ表示中はいじめない
				m_CUIBuyWindowController.gameObject.SetActive(true);
				// Common errors are assumed to be handled inside IsCommonErrorCheck; only other
				// results reach the status check.
				if (!CUIBuyWindowController.IsCommonErrorCheck(i_Result, m_CUIBuyWindowController.GetCmnMessageWin()))
				{
					bool isSuccess = false;
					// エラーウィンドウのメッセージ
					string debugErrorMessage = string.Empty;
					string detailErrorMessage = CUIBuyWindowController.ERROR_MSG_ERROR;

					// A missing or non-SUCCESS response shows the generic error text and logs the
					// status.
					PBCustomizeRadioResp response = i_pbRespObj as PBCustomizeRadioResp;
					if (response == null)
					{
						debugErrorMessage = "resonce is Null";
					}
					else
					{
						debugErrorMessage = response.status.ToString();

						if (response.status == PBCustomizeRadioResp.Status.SUCCESS)
						{
							isSuccess = true;
						}
					}

					if (isSuccess)
					{
						ApplySetEquipSlot(i_ChatMessageDef);
					}
					else
					{
						CUIBuyWindowController.CreateErrorWindow(m_CUIBuyWindowController.GetCmnMessageWin(), detailErrorMessage);
						Debug.LogError("Error : " + debugErrorMessage);
					}
				}
			});
		}
	}

	/// <summary>
	/// Writes the preview message id into the current slot on a copy of the character data, stores
	/// it, then relabels the tab once the async save completes, or shows "----" when no def was
	/// passed.
	/// </summary>
	private void ApplySetEquipSlot(IChatMessageDef i_ChatMessageDef)
	{
		CUserCharacterData userCharacterData = new CUserCharacterData(SaveMan.UserData.GetCharacterData(m_CharacterId));
		userCharacterData.SetChatMessageId(m_CurrentSlotIndex, m_PreviewItemDate.m_DefId);
		SaveMan.UserData.SetCharacterData(userCharacterData);

		SaveMan.SaveUserDataAsync((CUserData.EDBResult result) =>
		{
			if (i_ChatMessageDef != null)
			{
				m_EquipSlotTabs[m_CurrentSlotIndex].SetMesssageText(i_ChatMessageDef.Message);
			}
			else
			{
				Debug.Log("ラジオチャットのデータがありません。ID==" + m_PreviewItemDate.m_DefId);
				m_EquipSlotTabs[m_CurrentSlotIndex].SetMesssageText("----");
			}
		});
	}

	/// <summary>
	/// Returns 0 both for the first category and when the current category is not in the list.
	/// </summary>
	private int GetDispCurrentCategoryTabIndex()
	{
		for(int i = 0;i < m_DispCategoryIdList.Count;i++)
		{
			if(m_CurrentDispCategoryId == m_DispCategoryIdList[i])
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// 装備ボタンの方は別途押したら変える用が、各スロットボタンに対し１対１で細かく設定する必要はないと思われる。なぜならばスロットは直接つなげた方がいいからだ。
	/// </summary>
	/// <param name="i_SlotIndex"></param>
	public void OnClick_Slot(int i_SlotIndex)
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Tab);

		// Same as picking a slot through SetCurrentEquipSlot while keeping the stored character,
		// and it rebuilds the message list.
		SetCurrentEquipSlot(i_SlotIndex, -1, true);
	}
	#region Unity Member Method

	/// <summary>
	/// 初期化
	/// </summary>
	void Start()
	{
		m_CloseButton.onClick.AddListener(() =>
		{
			// Closing hides the window rather than destroying it, so GetInstance can show it
			// again.
			gameObject.SetActive(false);
			if (m_ClosedAction != null)
			{
				m_ClosedAction();
			}
		});

		m_EquipButton.onClick.AddListener(() =>
		{
			OnClick_Equip();
		});

		// Must be set before the calls below, or the init methods return early.
		m_FinishInit = true;

		// Order matters: slot tabs, then the list (which fills the display categories), then the
		// category tabs, then the slot's category, then a second list build for that category.
		Init_SlotTab(true);
		Init();
		Init_CategoryTabButton(true);
		SetCurrentEquipSlot(m_CurrentSlotIndex, m_CharacterId, false);
		Init();

		// The scroll view is fed only now, after the list exists.
		CUI_NCC_SelectRadioChatScrollExItemView itemView = m_ScrollEx.gameObject.AddComponent<CUI_NCC_SelectRadioChatScrollExItemView>();
		itemView.SetSelectRadioChatMenu(this);
		m_ScrollEx.enabled = true;
	}
	#endregion // Unity Member Method

	#region private method
	/// <summary>
	/// 指定の新着状態のオフ
	/// (所持している新着カードの解除のみ対応してます)
	/// </summary>
	/// <param name="i_UserChatMessageData"></param>
	public static void SetOffNewFlagToSave(IUserChatMessageData i_UserChatMessageData)
	{
		// Only owned messages can be cleared; the save is written at once and only when the flag
		// was set.
		if (i_UserChatMessageData == null)
		{
			return;
		}

		if (CMonoSingleton<CSaveDataManager>.Instance.UserData.IsChatMessageNew(i_UserChatMessageData.ChatMessageId))
		{
			CMonoSingleton<CSaveDataManager>.Instance.UserData.SetChatMessageNew(i_UserChatMessageData.ChatMessageId, false);
			CMonoSingleton<CSaveDataManager>.Instance.SaveUserData();
		}
	}

	/// <summary>
	/// Selecting a row makes it the preview; for owned new messages it also clears the new flag in
	/// save data, on the icon and on the list row.
	/// </summary>
	public void OnClick_Item(CUI_NCC_RadioChatItem i_Item)
	{
		m_PreviewItemDate.m_DefId = i_Item.m_ItemData.m_DefId;
		m_PreviewItemDate.m_ShopId = i_Item.m_ItemData.m_ShopId;

		//新着表示状態のオフ(セーブもする)
		if (i_Item.m_ItemData.IsHave())
		{
			var userRadioChatData = SaveMan.UserData.GetChatMessageData(i_Item.m_ItemData.m_DefId);

			//新着表示状態なら
			if (userRadioChatData != null && SaveMan.UserData.IsChatMessageNew(userRadioChatData.ChatMessageId))
			{
				SetOffNewFlagToSave(userRadioChatData);

				// アイテム選択時は強制オフ
				i_Item.SetActiveNewIcon(false,CUI_NewDispItem.NEW_MARK_TYPES.GET_ITEM);

				foreach (var item in m_DispRadioChatDataList)
				{
					if (item.m_DefId == i_Item.m_ItemData.m_DefId)
					{
						item.m_NewFlag = false;
						break;
					}
				}
			}
		}

		// Redraws every row so the highlight moves to the new preview.
		m_ScrollEx.UpdateAllItem();

	}

	public void OnClick_PlayPreviewVoice()
	{
		if (m_PreviewItemDate == null)
		{
			return;
		}

		var itemDef = ResMan.DB.GetChatMessageDef(m_PreviewItemDate.m_DefId);
		if (itemDef == null)
		{
			return;
		}

		CMonoSingleton<CAdxManager>.Instance.StopVOICE_All();
		// Stops any playing voice first so previews do not overlap; a CueId of 0 uses a fixed
		// fallback cue.
		CMonoSingleton<CAdxManager>.Instance.PlayVOICE((itemDef.CueId == 0 ? 10018 : itemDef.CueId), null);

	}
	#endregion // private method
}
