/*
 * Fills a fixed set of row slots from a list of cues. Each setter walks the slots in order, hands
 * entry i to slot i, and deactivates any slot past the end of the list. Text and play flags arrive
 * in separate lists, so a row needs both a text call and a flag call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CSoundTest_ScrollItemWideUse : MonoBehaviour 
{
	[SerializeField] private List<CSoundTest_ScrollItem> m_itemList = new List<CSoundTest_ScrollItem>();
	
	public List<CSoundTest_ScrollItem> itemList { get { return m_itemList; } }
	
	void Start()
	{
	
	}

	void Update()
	{
	
	}
	
	/// <summary>
	/// With four slots and three entries, slots 0 to 2 get text and slot 3 is deactivated.
	/// </summary>
	public void SetText_CueInfo_SortId( List<CSoundTest_ItemData> dataList )
	{
		int index = 0;
		foreach( CSoundTest_ScrollItem item in m_itemList )
		{
			if( index < dataList.Count )
			{
				item.SetText_CueInfo_SortId( dataList[index].m_CueId,
												dataList[index].m_CueName,
												dataList[index].m_Length );
			}
			else
			{
				item.gameObject.SetActive( false );
			}
			index++;
		}
	}


	public void SetText_CueInfo_SortLength( List<CSoundTest_ItemData> dataList )
	{
		int index = 0;
		foreach( CSoundTest_ScrollItem item in m_itemList )
		{
			if( index < dataList.Count )
			{
				item.SetText_CueInfo_SortLength( dataList[index].m_CueId,
													dataList[index].m_CueName,
													dataList[index].m_Length );
			}
			else
			{
				item.gameObject.SetActive( false );
			}
			index++;
		}
	}


	public void SetText_CueInfo_Simple( List<CSoundTest_ItemData> dataList )
	{
		int index = 0;
		foreach( CSoundTest_ScrollItem item in m_itemList )
		{
			if( index < dataList.Count )
			{
				item.SetText_CueInfo_Simple( dataList[index].m_CueId,
												dataList[index].m_CueName,
												dataList[index].m_Length );
			}
			else
			{
				item.gameObject.SetActive( false );
			}
			index++;
		}
	}

	/// <summary>
	/// Flags are matched to slots by position, so this list must keep the same order as the text
	/// list.
	/// </summary>
	public void SetText_PlayFlag( List<bool> playFlagList )
	{
		int index = 0;
		foreach( CSoundTest_ScrollItem item in m_itemList )
		{
			if( index < playFlagList.Count )
			{
				item.SetText_PlayFlag( playFlagList[index] );
			}
			else
			{
				item.gameObject.SetActive( false );
			}
			index++;
		}
	}
}
