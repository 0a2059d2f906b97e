/*
 * Builds a two-per-row scroll list of owned gacha tickets and stamina-recovery boost items,
 * splitting each stack into plates of at most 999, and opens a detail window when an entry is
 * tapped. Init rebuilds m_HaveItemList from save data. Start runs Init, then adds a
 * CUI_HaveTwoItemScrollExItemView to the scroll and hands it this object, which supplies rows
 * through GetNowScrollDataCount and GetScrollItemData. Awake registers a stamina-update action on
 * the current CGameInfo_NewItemBox that reruns Init and refreshes the scroll, and OnDestroy clears
 * that action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CUI_NewItemBoxOther : CMonoBehaviour, IUI_ScrollExTwoItemManager
{
	#region SerializeField
	[SerializeField]
	private CScrollEx m_ScrollEx = null;

	[SerializeField]
	private GameObject m_NoneItemText = null;

	[SerializeField]
	private CUI_EtcDataWindow m_DataWindow = null;
	#endregion

	#region Variables

	// 1プレートの最大表示数
	private const int ONE_PLATE_DISP_NUM_MAX = 999;
	private List<CHaveBasicItemData> m_HaveItemList = new List<CHaveBasicItemData>();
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

	#endregion

	#region Functions

	/// <summary>
	/// スクロールの総アイテム数
	/// </summary>
	public int GetNowScrollDataCount()
	{
		// Each row holds two entries, so rows = ceil(count / 2); 5 entries give 3 rows, 0 entries
		// give 0 rows.
		return (int)Math.Ceiling(m_HaveItemList.Count / 2.0f);
	}


	/// <summary>
	/// リストアイテムに設定するデータを要求
	/// </summary>
	/// <param name="index">表示位置インデックス</param>
	/// <param name="o_Data1">表示データ</param>
	/// <param name="o_Data2">表示データ</param>
	public void GetScrollItemData(int index, out CHaveBasicItemData o_Data1, out CHaveBasicItemData o_Data2)
	{
		// Row index maps to entries 2*index and 2*index+1, so row 2 reads entries 4 and 5; index
		// must be below GetNowScrollDataCount().
		var newIndex = index * 2;
		o_Data1 = m_HaveItemList[newIndex];
		// The second slot stays null on the last row when the entry count is odd.
		o_Data2 = null;

		if (newIndex + 1 < m_HaveItemList.Count)
		{
			o_Data2 = m_HaveItemList[newIndex + 1];
		}
	}

	public void Init()
	{
		// Cleared first because the stamina action calls Init again, and entries would otherwise
		// be duplicated.
		m_HaveItemList.Clear();

		SaveMan.UserData.ForEachGachaTicketData(
		userGachaTicketData =>
		{
			if(userGachaTicketData == null)
			{
				return true;
			}
			// Stacks with a count of zero or less make no plate.
			if(userGachaTicketData.Count < 1)
			{
				return true;
			}

			var gachaTicketDef = ResMan.DB.GetGachaTicketDef(userGachaTicketData.GachaTicketId);
			if(gachaTicketDef == null)
			{
				return true;
			}

			// プレート単位を作成
			int plateNum = (int)Math.Ceiling((float)userGachaTicketData.Count / (float)ONE_PLATE_DISP_NUM_MAX);
			int itemCount = userGachaTicketData.Count;

			// One plate per 999 units, with the remainder reduced by 999 each pass; a count of
			// 2000 gives 3 plates showing 999, 999 and 2.
			for (int i = 0; i < plateNum; i++)
			{
				int displayItemCount =  itemCount;
				if(displayItemCount > ONE_PLATE_DISP_NUM_MAX)
				{
					displayItemCount = ONE_PLATE_DISP_NUM_MAX;
				}

				// インスタンス作成
				CHaveOtherItemData item = new CHaveOtherItemData(CHaveOtherItemData.EOtherItemType.GachaTicket, gachaTicketDef.Id, gachaTicketDef.Name, gachaTicketDef.IconResPath, displayItemCount, false);
				m_HaveItemList.Add(item);

				itemCount -= ONE_PLATE_DISP_NUM_MAX;
			}

			return true;
		});

		SaveMan.UserData.ForEachBoostItemData(
		userBoostItemData =>
		{
			if(userBoostItemData == null)
			{
				return true;
			}

			if(userBoostItemData.Count < 1)
			{
				return true;
			}

			// スタミナ回復以外
			if(!CResourceManager.IsStaminaRecoverItem(userBoostItemData.BoostItemId))
			{
				return true;
			}

			// プレート単位を作成
			IBoostItemDef boostItemDef = ResMan.DB.GetBoostItemDef(userBoostItemData.BoostItemId);
			int plateNum = (int)Math.Ceiling((float)userBoostItemData.Count / (float)ONE_PLATE_DISP_NUM_MAX);
			int itemCount = userBoostItemData.Count;

			for (int i = 0; i < plateNum; i++)
			{
				int displayItemCount =  itemCount;
				if(displayItemCount > ONE_PLATE_DISP_NUM_MAX)
				{
					displayItemCount = ONE_PLATE_DISP_NUM_MAX;
				}

				// インスタンス作成
				CHaveOtherItemData item = new CHaveOtherItemData(CHaveOtherItemData.EOtherItemType.StaminaRecover, boostItemDef.Id, boostItemDef.Name, boostItemDef.IconResPath, displayItemCount, false);
				m_HaveItemList.Add(item);

				itemCount -= ONE_PLATE_DISP_NUM_MAX;
			}

			return true;
		});

		// The empty-list text is hidden first and shown only when no entry was added, so it
		// follows every rebuild.
		if(m_NoneItemText != null)
		{
			m_NoneItemText.gameObject.SetActive(false);
		}
		
		if(m_HaveItemList.Count == 0 && m_NoneItemText != null)
		{
			m_NoneItemText.gameObject.SetActive(true);
		}
	}

	protected override void Awake()
	{
		base.Awake();

		// スタミナ更新アクションを登録
		var gameInfo = AGameInfo.Current as CGameInfo_NewItemBox;
		if(gameInfo != null)
		{
			gameInfo.SetStaminaUpdateAction(
				delegate ()
				{
					Init();
					// The scroll is refreshed after Init so the rows show the rebuilt list.
					m_ScrollEx.UpdateAllItem();
				}
			);
		}
	}

	private void Start()
	{
		Init();

		// コントローラ追加
		CUI_HaveTwoItemScrollExItemView itemView = m_ScrollEx.gameObject.AddComponent<CUI_HaveTwoItemScrollExItemView>();
		itemView.SetMenu(this);
		m_ScrollEx.enabled = true;
	}

	public void OnClick_OpenDetailWindow(CUI_HaveBasicItem i_Item)
	{
		// Details come from the item's own tables by id, so the total owned count is shown, not
		// the plate's capped count.
		CHaveOtherItemData data = i_Item.Data as CHaveOtherItemData;
		// Any entry that is not a gacha-ticket plate, including data of another type, takes the
		// boost-item path below.
		if(data != null && data.OtherItemType == CHaveOtherItemData.EOtherItemType.GachaTicket)
		{
			IGachaTicketDef ticketDef = ResMan.DB.GetGachaTicketDef(i_Item.Id);
			m_DataWindow.Set(ticketDef.IconResPath, 0, ticketDef.Name, SaveMan.UserData.GetGachaTicketData(i_Item.Id).Count, string.Empty);
			m_DataWindow.Open();
			return;
		}
		IBoostItemDef itemDef = ResMan.DB.GetBoostItemDef(i_Item.Id);
		IUserBoostItemData userItem = SaveMan.UserData.GetBoostItemData(i_Item.Id);
		m_DataWindow.Set(itemDef.IconResPath, 0, itemDef.Name, userItem.Count, itemDef.Description);
		m_DataWindow.Open();
	}

	protected virtual void OnDestroy()
	{
		// スタミナ更新アクションを解除
		var gameInfo = AGameInfo.Current as CGameInfo_NewItemBox;
		if(gameInfo != null)
		{
			// Clearing the action stops it from running Init on this component after it is
			// destroyed.
			gameInfo.SetStaminaUpdateAction(null);
		}
	}

	#endregion
}
