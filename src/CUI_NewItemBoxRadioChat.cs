/*
 * Lists owned radio chat messages for one character at a time in a two-per-row scroll, with a
 * character tab strip and a dropdown that filters by message type. Start fills the tab list from
 * owned characters, selects the first one, builds the dropdown from the message types found in
 * save data, runs Init, then attaches the item view. Init rebuilds m_HaveItemList from the
 * messages that match m_CurrentCharacterType and the selected filter, then moves new messages to
 * the front. Tab taps and dropdown changes update the current character or filter index and then
 * rerun Init. Tapping an entry clears its new mark and opens a detail window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CUI_NewItemBoxRadioChat : CMonoBehaviour, IUIScrollExCategoryManager, IUI_ScrollExTwoItemManager
{
	#region SerializeField
	[SerializeField]
	private CInfiniteScrollEx m_CategoryTabScrollEx = null;
	/// <summary>
	/// The previous and next buttons move the tab strip by this many tabs in either direction.
	/// </summary>
	private const int MOVE_CATEGORY_COUNT = 3;


	[SerializeField]
	private CScrollEx m_ScrollEx = null;

	[SerializeField]
	private GameObject m_NoneItemText = null;

	// 現在表示しているキャラクターID
	private int m_CurrentDispCharacterId;
	/// <summary>
	/// Character ids in save-data order; tab item index i reads entry i in GetCategoryName.
	/// </summary>
	private List<int> m_HaveUserCharacterIdList = new List<int>();
	private List<int> m_CategoryTypeIdList      = new List<int>();


	[SerializeField]
	private Dropdown m_SortDrowDown = null;
	/// <summary>
	/// Index into m_SortDefList, taken directly from the dropdown value.
	/// </summary>
	private int m_CurrentSortIndex;
	#endregion

	#region Variables

	private const int ONE_PLATE_DISP_NUM_MAX = 999;
	private List<CHaveBasicItemData> m_HaveItemList = new List<CHaveBasicItemData>();
	private ECharacter                      m_CurrentCharacterType = ECharacter.PC_Tohka;
	/// <summary>
	/// Filter options in dropdown order; entry 0 is always None, meaning all types.
	/// </summary>
	private List<EChatMessageType>          m_SortDefList      = new List<EChatMessageType>();
	#endregion

	#region Properties
	private CSaveDataManager SaveMan
	{
		get { return CSaveDataManager.Instance; }
	}

	private CResourceManager ResMan
	{
		get { return CResourceManager.Instance; }
	}

	[SerializeField]
	private CUI_EtcDataWindow m_DataWindow = null;

	#endregion

	#region Functions

	/// <summary>
	///  最大持ち数を取得する
	/// </summary>
	private int GetHaveMaxNum()
	{
		return 10;
	}

	/// <summary>
	/// カテゴリリスト作成用カテゴリ名の取得
	/// </summary>
	/// <param name="i_ItemIndex"></param>
	/// <param name="i_CategoryId"></param>
	/// <param name="i_Active"></param>
	/// <returns></returns>
	public string GetCategoryName(int i_ItemIndex, out int i_CategoryId, out bool i_Active)
	{
		// A tab is drawn as active when its character id equals the one currently displayed.
		i_CategoryId = m_HaveUserCharacterIdList[i_ItemIndex];
		i_Active = ( i_CategoryId == m_CurrentDispCharacterId );

		return ResMan.DB.GetCharacterDef(i_CategoryId).Name;
	}

	/// <summary>
	/// カテゴリータブ作成初期化
	/// </summary>
	private void Init_CategoryTabButton()
	{
		SaveMan.UserData.ForEachCharacterData(
		userCharacterData =>
		{
			m_HaveUserCharacterIdList.Add(userCharacterData.CharacterId);
			return true;
		});


		// コントローラ追加
		CUI_ScrollExCategoryItemController categoryTabItemController = m_CategoryTabScrollEx.gameObject.AddComponent<CUI_ScrollExCategoryItemController>();
		categoryTabItemController.Set(this);
		m_CategoryTabScrollEx.enabled = true;

		// アイテムの個数は、キャラ数が規定数以上になる事はないので固定
		m_CategoryTabScrollEx.InstantateItemCount = m_HaveUserCharacterIdList.Count;
	}

	/// <summary>
	/// カテゴリータブタップ時の処理
	/// </summary>
	/// <param name="i_Item">タップされたアイテム</param>
	public void OnClick_CategoryTab(CInfiniteScrollExSimpleItem i_Item)
	{
		// タブ切り替え時のSE
		CAdxManager.Instance.PlaySysSE(CAdxManager.SeId_Tab);

		// Both the id and the character type are stored: Init filters messages by type, while the
		// tabs and the detail title use the id.
		SetCurrent(i_Item.m_DefId, ResMan.DB.GetCharacterDef(i_Item.m_DefId).CharaType);
		m_CategoryTabScrollEx.SetCenter(i_Item.gameObject.transform.localPosition);
		m_CategoryTabScrollEx.UpdateAllItem();
		// Rebuilds the list for the newly selected character.
		ChangeCategoryTab();
	}

	/// <summary>
	/// カテゴリータブ移動ボタン
	/// 次のカテゴリー
	/// </summary>
	public void OnClick_MoveNextCategory()
	{
		m_CategoryTabScrollEx.MoveItemValue(MOVE_CATEGORY_COUNT);
	}

	/// <summary>
	///  カテゴリータブ移動ボタン
	/// 前カテゴリー
	/// </summary>
	public void OnClick_MovePrevCategory()
	{
		m_CategoryTabScrollEx.MoveItemValue(-MOVE_CATEGORY_COUNT);
	}

	private void AddCategory(int i_EffectId)
	{
		// Duplicate ids are ignored, so each id is listed once.
		if (m_CategoryTypeIdList.Contains(i_EffectId))
		{
			return;
		}

		m_CategoryTypeIdList.Add(i_EffectId);
	}

	/// <summary>
	/// リストアイテムに設定するデータを要求
	/// </summary>
	/// <param name="index">表示位置インデックス</param>
	/// <param name="o_Data1">表示データ</param>
	/// <param name="o_Data2">表示データ</param>
	public void GetScrollItemData(int index, out CHaveBasicItemData o_Data1, out CHaveBasicItemData o_Data2)
	{
		var newIndex = index * 2;
		o_Data1 = m_HaveItemList[newIndex];
		o_Data2 = null;

		if (newIndex + 1 < m_HaveItemList.Count)
		{
			o_Data2 = m_HaveItemList[newIndex + 1];
		}
	}

	/// <summary>
	/// スクロールの総アイテム数
	/// </summary>
	public int GetNowScrollDataCount()
	{
		return (int)Math.Ceiling(m_HaveItemList.Count / 2.0f);
	}

	private void SetCurrent(int i_CharacterId, ECharacter i_CharacterType)
	{
		m_CurrentDispCharacterId = i_CharacterId;
		m_CurrentCharacterType = i_CharacterType;
	}

	private void ChangeCategoryTab()
	{
		// Init runs before the controller is swapped, so the new view reads the rebuilt list.
		Init();

		m_ScrollEx.ChangeController<CUI_HaveTwoItemScrollExItemView>();
		SetCategoryTab();
	}

	private void SetCategoryTab()
	{
		m_CategoryTabScrollEx.SetCenterDefId(m_CurrentDispCharacterId);
	}

	private void AddFilterPattern(EChatMessageType i_ChatMessageType)
	{
		// Duplicates are ignored, so each type appears once, in the order first seen after None.
		if (m_SortDefList.Contains(i_ChatMessageType))
		{
			return;
		}

		m_SortDefList.Add(i_ChatMessageType);
	}


	private void Init_DropDownList()
	{
		m_CurrentSortIndex = 0;

		// Cleared so that a rebuild does not repeat options.
		m_SortDefList.Clear();
		AddFilterPattern(EChatMessageType.None);


		SaveMan.UserData.ForEachChatMessageData(
		userChatMessageData =>
		{
			if (userChatMessageData == null)
			{
				return true;
			}

			var defData = ResMan.DB.GetChatMessageDef(userChatMessageData.ChatMessageId);
			if (defData == null)
			{
				return true;
			}

			AddFilterPattern(defData.Type);
			return true;
		});


		m_SortDrowDown.options.Clear();
		m_SortDrowDown.captionText.text = string.Empty;

		// Option i matches m_SortDefList[i], which lets OnValueChange_Sort use the dropdown value
		// as the filter index.
		for (int i = 0; i < m_SortDefList.Count; i++)
		{
			m_SortDrowDown.options.Add(new Dropdown.OptionData(GetSortTypeName(m_SortDefList[i])));
		}

		// Option 0 always exists because None is added before the save data is read.
		m_SortDrowDown.captionText.text = m_SortDrowDown.options[0].text;
		m_SortDrowDown.value = 0;
		// The listener ignores the passed index; OnValueChange_Sort reads m_SortDrowDown.value
		// itself.
		m_SortDrowDown.onValueChanged.AddListener(i_Index => OnValueChange_Sort());
	}

	public void OnValueChange_Sort(bool i_UpdateAllItemFlag = true)
	{
		m_CurrentSortIndex = m_SortDrowDown.value;
		Init();

		// Passing false rebuilds the list without swapping the controller.
		if (i_UpdateAllItemFlag)
		{
			m_ScrollEx.ChangeController <CUI_HaveTwoItemScrollExItemView >();
		}

	}

	private EChatMessageType GetCurrentSortType()
	{
		return m_SortDefList[m_CurrentSortIndex];
	}

	private bool IsMatchMessageType(EChatMessageType i_ChatMessageType)
	{
		// The None filter matches every type; otherwise only the exact selected type matches.
		if (GetCurrentSortType() == EChatMessageType.None)
		{
			return true;
		}
		if (GetCurrentSortType() == i_ChatMessageType)
		{
			return true;
		}
		return false;
	}

	private string GetSortTypeName(EChatMessageType i_ChatMessageType)
	{
		if (i_ChatMessageType == EChatMessageType.None)
		{
			// None gets the fixed "all" label, and the other types get their names from
			// CUI_NCC_SelectRadioChatMenu.
			return "すべて";
		}
		return CUI_NCC_SelectRadioChatMenu.GetCategoryName((int)i_ChatMessageType);
	}

	public void Init()
	{
		m_HaveItemList.Clear();

		SaveMan.UserData.ForEachChatMessageData(
		userChatMessageData =>
		{
			if (userChatMessageData == null)
			{
				return true;
			}

			var chatMessageDef = ResMan.DB.GetChatMessageDef(userChatMessageData.ChatMessageId);
			if (chatMessageDef == null)
			{
				return true;
			}

			// 表示中のキャラクター以外
			if (chatMessageDef.Character != m_CurrentCharacterType)
			{
				return true;
			}

			if (!IsMatchMessageType(chatMessageDef.Type))
			{
				return true;
			}

			// Chat entries carry an empty icon path and a count of 0; the new flag comes from save
			// data.
			m_HaveItemList.Add(new CHaveBasicItemData
											(
											chatMessageDef.Id,
											chatMessageDef.Message,
											string.Empty,
											0,
											SaveMan.UserData.IsChatMessageNew(userChatMessageData.ChatMessageId)
											)
			);

			return true;
		});

		if (m_NoneItemText != null)
		{
			m_NoneItemText.gameObject.SetActive(false);
		}

		if (m_HaveItemList.Count == 0)
		{
			if (m_NoneItemText != null)
			{
				m_NoneItemText.gameObject.SetActive(true);
			}
		}
		else
		{

			// Sorting is skipped when the list is empty.
			SortNewItemTop();
		}
	}



	private void SortNewItemTop()
	{
		// Moves new entries to the head while each group keeps its order; [A, B*, C, D*] (* = new)
		// becomes [B*, D*, A, C].
		var list = new List<CHaveBasicItemData>(m_HaveItemList);

		// Keep only new elements
		for (var i = list.Count - 1; i >= 0; i--)
		{
			if (list[i].NewFlag == false)
			{
				list.Remove(list[i]);
			}
		}

		if (list.Count > 0)
		{
			// Remove new element
			for (var i = m_HaveItemList.Count - 1; i >= 0; i--)
			{
				if (m_HaveItemList[i].NewFlag == true)
				{
					m_HaveItemList.Remove(m_HaveItemList[i]);
				}
			}

			// Insert head
			m_HaveItemList.InsertRange(0, list);
		}
	}


	private void Start()
	{

		Init_CategoryTabButton();
		// Start needs at least one owned character and shows the first one in save order.
		SetCurrent(m_HaveUserCharacterIdList[0], ResMan.DB.GetCharacterDef(m_HaveUserCharacterIdList[0]).CharaType);
		SetCategoryTab();


		m_CurrentSortIndex = 0;
		// The dropdown list must be built before Init, because IsMatchMessageType indexes
		// m_SortDefList.
		Init_DropDownList();
		Init();
		// コントローラ追加
		CUI_HaveTwoItemScrollExItemView itemView = m_ScrollEx.gameObject.AddComponent<CUI_HaveTwoItemScrollExItemView>();
		itemView.SetMenu(this);
		m_ScrollEx.enabled = true;
	}

	public void OnClick_Item(CUI_HaveBasicItem i_Item)
	{
		var chatMessageData = SaveMan.UserData.GetChatMessageData(i_Item.Id);
		if (chatMessageData != null)
		{
			if (SaveMan.UserData.IsChatMessageNew(chatMessageData.ChatMessageId))
			{
				// NEWマークの状態を更新
				CUI_NCC_SelectRadioChatMenu.SetOffNewFlagToSave(chatMessageData);

				// The plate's icon and the stored entry are both updated, so the mark does not
				// come back when the rows are redrawn from m_HaveItemList.
				i_Item.SetActiveNewIcon(false, CUI_NewDispItem.NEW_MARK_TYPES.GET_ITEM);

				// リストのアイテムデータのNEWマークも更新
				foreach (var haveItemData in m_HaveItemList)
				{
					// Only the first entry with this id is updated.
					if (haveItemData.Id == i_Item.Id)
					{
						haveItemData.NewFlag = false;
						break;
					}
				}
			}

			var chatMessageDef = ResMan.DB.GetChatMessageDef(i_Item.Id);
			// The title is the displayed character's name followed by the message name.
			m_DataWindow.Set(chatMessageDef.IconResPath, 0, ResMan.DB.GetCharacterDef(m_CurrentDispCharacterId).Name + " "  + chatMessageDef.Name, -1, chatMessageDef.Message);
			m_DataWindow.Open();
		}
	}
	#endregion
}
