/*
 * Builds the chat message list for one character: a blank first entry, then each owned chat
 * message for that character, then each opened shop item selling a matching message the user does
 * not yet own. Entries go to the scroll controller, which repaints them on UpdateChatList or after
 * SelectNodePickUp marks one entry as picked.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectChatList : MonoBehaviour
{
	private List<SelectChatListData> dataList;

	[SerializeField]
	private SelectChatListController dataListController;

	public void OpenChatList(IUserCharacterData userData)
	{
		dataList = new List<SelectChatListData>();
		// With no message and no shop item this entry counts as owned and is drawn as the
		// placeholder row.
		dataList.Add(new SelectChatListData(null, null));
		CWebRequestManager instance = CMonoSingleton<CWebRequestManager>.Instance;
		System.DateTime nowTime = instance.NowTime;
		CResourceManager ResMan = CMonoSingleton<CResourceManager>.Instance;
		CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachChatMessageData(delegate(IUserChatMessageData data)
		{
			IChatMessageDef chatMessageDef = ResMan.DB.GetChatMessageDef(data.ChatMessageId);
			if (chatMessageDef == null)
			{
				return true;
			}
			if (userData.Def.CharaType != chatMessageDef.Character)
			{
				return true;
			}
			// Owned messages are added without a shop item, so they count as owned.
			dataList.Add(new SelectChatListData(data.Def, null));
			return true;
		});
		// A shop item is listed only if it has a chat-message element, is open at the current
		// server time, resolves to a message for this character and that message is not already
		// owned, so owned messages do not appear twice.
		ResMan.DB.ForEachShopItemDef(delegate(IShopItemDef itemDef)
		{
			IShopItemElement element = itemDef.GetElement(EShopItemType.ChatMessage);
			if (element == null)
			{
				return true;
			}
			if (!itemDef.CheckOpened(nowTime))
			{
				return true;
			}
			IChatMessageDef chatMessageDef2 = ResMan.DB.GetChatMessageDef(element.ItemId);
			if (chatMessageDef2 == null)
			{
				return true;
			}
			if (userData.Def.CharaType != chatMessageDef2.Character)
			{
				return true;
			}
			if (IsHave(chatMessageDef2.Id))
			{
				return true;
			}
			dataList.Add(new SelectChatListData(chatMessageDef2, itemDef));
			return true;
		});
		dataListController.SetDataList(dataList);
	}

	private bool IsHave(int i_ChatMessageId)
	{
		int result;
		if (CMonoSingleton<CSaveDataManager>.Instance.UserData.GetChatMessageData(i_ChatMessageId) == null)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	public void UpdateChatList()
	{
		if (dataListController.IsSetuped)
		{
			dataListController.UpdateAllListNode();
		}
	}

	/// <summary>
	/// Clears the pick flag on every entry before setting it on the node's data, so at most one
	/// list entry stays picked.
	/// </summary>
	public void SelectNodePickUp(SelectChatListNode node)
	{
		foreach (SelectChatListData data in dataList)
		{
			data.isPickuped = false;
		}
		node.CacheData.isPickuped = true;
		dataListController.UpdateAllListNode();
	}
}
