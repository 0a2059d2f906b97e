/*
 * Feeds rows from the radio chat menu's display list into a pooled scroll view. Each row holds
 * several variants: the one at ActiveResIndex is shown only on the previewed message, and the
 * others are shown on every other row.
 */
using UnityEngine;

public class CUI_NCC_SelectRadioChatScrollExItemView : CMonoBehaviour, IScrollExItemView
{
	private CUI_NCC_SelectRadioChatMenu m_SelectRadioChatMenu;

	//画面に収めるアイテム数である
	public int GetReuseItemLen()
	{
		// Size of the pool of row objects the scroll view reuses.
		return 16;
	}

	public int GetMaxItemLen()
	{
		return m_SelectRadioChatMenu.GetNowScrollDataCount();
	}

	void Start()
	{
	}
	
	public void SetSelectRadioChatMenu(CUI_NCC_SelectRadioChatMenu i_SelectRadioChatMenu)
	{
		m_SelectRadioChatMenu = i_SelectRadioChatMenu;
	}

	CResourceManager ResMan
	{
		get { return CMonoSingleton<CResourceManager>.Instance; }
	}

	public void OnUpdateItem(int index, RectTransform item)
	{
		// Pooled rows past the data count are left as they were.
		if(index < GetMaxItemLen())
		{
			var itemDate = m_SelectRadioChatMenu.GetScrollItemData(index);
			var listItemParent = item.GetComponent<CUI_NCC_ListItemParent>();
			var previewItemDate = m_SelectRadioChatMenu.GetPreviewItemDate();
			for (int i = 0; i < listItemParent.Items.Length; i++)
			{
				listItemParent.Items[i].GetComponent<CUI_NCC_RadioChatItem>().Set_ScrollItem(itemDate, false);
				int activeIndex = listItemParent.ActiveResIndex;
				// Compares message ids, so after the preview changes only a full redraw moves the
				// highlight.
				if (previewItemDate.m_DefId == itemDate.m_DefId)
				{
					listItemParent.Items[i].gameObject.SetActive(i == activeIndex);
				}
				else
				{
					listItemParent.Items[i].gameObject.SetActive(i != activeIndex);
				}
			}
		}
	}
}
