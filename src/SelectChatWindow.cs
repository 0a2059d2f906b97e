/*
 * Shows the chat selection window for a character. A shared instance loads the prefab on first
 * use, and Open fills the list and the three equip slots. Picking a slot sets the index later
 * choices write into; an owned message is equipped there at once, while an unowned one starts a
 * purchase and is equipped only after a successful buy. Close sends the chat data, plays the exit
 * animation and hides the window after closeTime seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectChatWindow : MonoBehaviour
{
	[SerializeField]
	private SelectChatList chatList;

	[SerializeField]
	private List<SelectChatListNode> slotList;

	[SerializeField]
	private float closeTime;

	[SerializeField]
	private ShopBuyController buyController;

	[SerializeField]
	private Animator charWindowAnimator;

	private IUserCharacterData nowSelectCharaData;

	private int nowSelectSlotIndex;

	/// <summary>
	/// Created from the prefab on first use and reused by later calls.
	/// </summary>
	private static SelectChatWindow m_Instance;

	public static SelectChatWindow GetInstance(Transform i_Parent, IUserCharacterData charaData)
	{
		if (m_Instance == null)
		{
			// If the loaded asset is not a GameObject this returns null and m_Instance stays
			// unset, so the next call tries again.
			GameObject gameObject = Object.Instantiate(CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/SelectChatWindow"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			if (gameObject == null)
			{
				return null;
			}
			m_Instance = gameObject.GetComponent<SelectChatWindow>();
		}
		// Reparents only when a parent is given, but the local position is reset to the origin on
		// every call.
		if (i_Parent != null)
		{
			m_Instance.gameObject.transform.parent = i_Parent;
		}
		m_Instance.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		m_Instance.Open(charaData);
		return m_Instance;
	}

	public void Open(IUserCharacterData charaData)
	{
		CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.ChatSelect);
		base.gameObject.SetActive(value: true);
		chatList.gameObject.SetActive(value: true);
		chatList.OpenChatList(charaData);
		nowSelectCharaData = charaData;
		// Every open starts with slot 0 selected.
		nowSelectSlotIndex = 0;
		UpdateSlotData();
	}

	private void UpdateSlotData()
	{
		// Fills at most three slots, fewer if slotList holds fewer nodes; each gets fresh data
		// from the character, and the selected slot is marked picked and highlighted.
		for (int i = 0; i < 3; i++)
		{
			if (slotList.Count > i)
			{
				SelectChatListData selectChatListData = new SelectChatListData(nowSelectCharaData.GetChatDataFromSlot(i));
				if (nowSelectSlotIndex == i)
				{
					selectChatListData.isPickuped = true;
				}
				slotList[i].ChangeData(i, selectChatListData);
				slotList[i].setSelectStatus(i == nowSelectSlotIndex);
			}
		}
	}

	public void OnClickSlotButton(SelectChatListNode node)
	{
		// The node's DataId is the slot index assigned in UpdateSlotData.
		nowSelectSlotIndex = node.DataId;
		UpdateSlotData();
	}

	public void OnClickChatNodeButton(SelectChatListNode node)
	{
		if (node.CacheData.isUserHave)
		{
			// Chat slots are sent with SendChatData only in Close.
			nowSelectCharaData.SetChatData(nowSelectSlotIndex, node.CacheData);
			UpdateSlotData();
			chatList.UpdateChatList();
			return;
		}
		IShopItemDef shopDef = node.CacheData.ShopDef;
		CUIShopScrollData cachePassData = new CUIShopScrollData(shopDef);
		buyController.StartBuyAction(cachePassData, delegate(bool buy)
		{
			if (buy)
			{
				// After a purchase the entry is turned into an owned one in place, so the next
				// repaint shows it unmasked.
				node.CacheData.ShopDef = null;
				node.CacheData.isUserHave = true;
				FinishBuy(node.CacheData, i_ToEquipFlag: true);
			}
		});
	}

	public void OnClickVoicePlayButton(SelectChatListNode node)
	{
		IChatMessageDef def = node.CacheData.Def;
		if (def != null)
		{
			CAdxManager instance = CMonoSingleton<CAdxManager>.Instance;
			instance.StopVOICE_All(false);
			Debug.Log("VoiceID::" + def.CueId);
			// Cue id 0 falls back to the fixed cue 10018.
			instance.PlayVOICE((def.CueId != 0) ? def.CueId : 10018);
		}
	}

	private void FinishBuy(IUserChatMessageData i_ChatData, bool i_ToEquipFlag)
	{
		if (i_ToEquipFlag)
		{
			nowSelectCharaData.SetChatData(nowSelectSlotIndex, i_ChatData);
		}
		UpdateSlotData();
		chatList.UpdateChatList();
	}

	public void Close()
	{
		nowSelectCharaData.SendChatData(null, this);
		charWindowAnimator.Play(GameDef.ExitSubSceneAnimationName);
		BrilatoExtensions.DelayAction(this, closeTime, delegate
		{
			base.gameObject.SetActive(value: false);
		});
	}
}
