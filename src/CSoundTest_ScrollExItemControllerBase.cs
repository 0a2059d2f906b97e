/*
 * Backs a reusable scrolling list of the cues in one cue sheet, chosen by the sheet type. The cue
 * info is read into two lists that share the same item objects: a full list, and one without cues
 * of length -1. A flag stored by ItemDataSort picks which list the sort, count, lookup and row
 * fill use, and the stored sort mode picks the row text layout. In compact mode a row holds
 * several cues, so row counts and positions are scaled by horizontalNum.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CSoundTest_ScrollExItemControllerBase : MonoBehaviour, IScrollExItemView
{
	private static string[] m_sortTypeNames = new string[]{ "ID順", "長さ順" };

	[SerializeField] private int				m_sheetType			= 0;
	[SerializeField] private bool 				m_simpleDispFlag	= false;
	/// <summary>
	/// Both lists hold the same item objects, so a play flag set through one is seen in the other.
	/// </summary>
	private List<CSoundTest_ItemData>			m_fullItemDataList;
	private List<CSoundTest_ItemData>			m_onShotItemDataList;
	private SortTypes							m_sortType;
	
	//simpleの時しか使えない
	private int									m_horizontalNum		= 1;
	/// <summary>
	/// True selects the full list; false selects the list without length -1 cues.
	/// </summary>
	private bool								m_loopFilterOn		= true;
	
	
	public CSoundTest_ScrollExItemControllerBase( int sheetType, bool simpleDisp = false )
	{
		m_sheetType = sheetType;
		m_simpleDispFlag = simpleDisp;
	}
	
	public int SheetType { get { return m_sheetType; } set { m_sheetType = value; } }
	public bool simpleDisp { get { return m_simpleDispFlag; } set { m_simpleDispFlag = value; } }
	public int horizontalNum { get { return ( ! m_simpleDispFlag ) ? 1 : m_horizontalNum; } set { m_horizontalNum = value; } }

	
	public enum SortTypes
	{
		ID = 0,
		PLAY_LENGTH,
		
		_NUM,
	}
	
	private List<CSoundTest_ItemData> GetUseItemDataList()
	{
		return ( m_loopFilterOn == false ) ?
						m_onShotItemDataList :
						m_fullItemDataList;
	}

	/// <summary>
	/// With reInitFlag true, both lists are emptied and refilled, so they must already exist from
	/// an earlier call with false, as Init and Start make. With false, the lists are built only
	/// while they are still null.
	/// </summary>
	public void SetItemData( bool reInitFlag = false )
	{
		if( reInitFlag == true )
		{
			CriAtomCueSheet cueSheet = CMonoSingleton<CAdxManager>.Instance.atom.GetCueSheetInternal( CMonoSingleton<CAdxManager>.Instance.GetDefineCueSheetName( m_sheetType, true ) );
			CriAtomEx.CueInfo[] cueInfoList = cueSheet.acb.GetCueInfoList();
			m_fullItemDataList.Clear();
			m_onShotItemDataList.Clear();
			foreach( var cueInfo in cueInfoList )
			{
				CSoundTest_ItemData newData = new CSoundTest_ItemData( cueInfo.id, cueInfo.name, cueInfo.length );
				
				m_fullItemDataList.Add( newData );
				
				if( cueInfo.length != -1 )
				{
					m_onShotItemDataList.Add( newData );
				}
			}
		}
		else
		{
			if( m_fullItemDataList == null )
			{
				m_fullItemDataList = new List<CSoundTest_ItemData>();
				m_fullItemDataList.Clear();
				
				m_onShotItemDataList = new List<CSoundTest_ItemData>();
				m_onShotItemDataList.Clear();

				CriAtomCueSheet cueSheet = CMonoSingleton<CAdxManager>.Instance.atom.GetCueSheetInternal( CMonoSingleton<CAdxManager>.Instance.GetDefineCueSheetName( m_sheetType, true ) );
				// Without an acb the lists stay empty but non-null, so later calls with false do
				// not try again.
				if( cueSheet.acb == null )
				{
					return;
				}
				CriAtomEx.CueInfo[] cueInfoList = cueSheet.acb.GetCueInfoList();
				foreach( var cueInfo in cueInfoList )
				{
					CSoundTest_ItemData newData = new CSoundTest_ItemData( cueInfo.id, cueInfo.name, cueInfo.length );

					m_fullItemDataList.Add( newData );
					
					if( cueInfo.length != -1 )
					{
						m_onShotItemDataList.Add( newData );
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only ID and PLAY_LENGTH have entries in the name array; _NUM has none.
	/// </summary>
	public static string GetSortTypeName( SortTypes sortType )
	{
		return m_sortTypeNames[( int )sortType];
	}
	
	/// <summary>
	/// Sorts the selected list in place, and the other list keeps its order. The stored mode and
	/// filter also steer later row fills.
	/// </summary>
	public void ItemDataSort( SortTypes nowSortType, bool ascending, bool loopFilterOn )
	{
		m_sortType = nowSortType;
		m_loopFilterOn = loopFilterOn;
		
		List<CSoundTest_ItemData> useDataList = GetUseItemDataList();
		switch( nowSortType )
		{
			case SortTypes.ID:
				useDataList.Sort( ( a, b ) =>
				{
					return ( ascending == false ) ?
										b.m_CueId - a.m_CueId :
										a.m_CueId - b.m_CueId;
				} );
				break;

			case SortTypes.PLAY_LENGTH:
				useDataList.Sort( ( a, b ) =>
				{
					// Equal lengths fall back to ascending cue id in either direction. Lengths 500
					// and 500 with ids 7 and 3 put id 3 first even when descending.
					if( a.m_Length == b.m_Length )
					{
						return a.m_CueId - b.m_CueId;
					}
					
					return ( int )( ( ascending == false ) ?
											b.m_Length - a.m_Length :
											a.m_Length - b.m_Length );
				} );
				break;
		}
	}
	
	/// <summary>
	/// The index is a position in the searched list, not a row. With autoGetDataSelect false the
	/// full list is searched whatever the filter, and a missing id gives null and -1.
	/// </summary>
	public CSoundTest_ItemData GetItemData( int cueId, out int index, bool autoGetDataSelect = true )
	{
		index = 0;
		foreach( CSoundTest_ItemData itemData in ( ( autoGetDataSelect == false ) ? m_fullItemDataList : GetUseItemDataList() ) )
		{
			if( cueId == itemData.m_CueId )
			{
				return itemData;
			}
			index++;
		}
		index = -1;
		return null;
	}
	
	private Text GetTextComponentForName( Text[] textList, string searchName )
	{
		foreach( Text text in textList )
		{
			if( text.name == searchName )
			{
				return text;
			}
		}
		return null;
	}
	
	public void Init()
	{
		SetItemData( false );
	}
	
	void Start()
	{
		SetItemData( false );
	}

	public int GetReuseItemLen()
	{
		return 10;
	}
	
	public int GetMaxItemLen()
	{
		// Rounds up to whole rows: 23 cues with four per row gives (23 + 3) / 4 = 6.
		return ( ( GetUseItemDataList().Count + this.horizontalNum - 1 ) / this.horizontalNum );
	}
	
	public void OnUpdateItem( int index, RectTransform item )
	{
		List<CSoundTest_ItemData> itemDataList = GetUseItemDataList();
		if( ( index * this.horizontalNum ) < itemDataList.Count )
		{
			if( m_simpleDispFlag == false )
			{
				CSoundTest_ScrollItem scrItem = item.GetComponent<CSoundTest_ScrollItem>();
				if( scrItem != null )
				{
					switch( m_sortType )
					{
						case SortTypes.ID:
							scrItem.SetText_CueInfo_SortId( itemDataList[index].m_CueId,
															itemDataList[index].m_CueName,
															itemDataList[index].m_Length );
							break;

						case SortTypes.PLAY_LENGTH:
							scrItem.SetText_CueInfo_SortLength( itemDataList[index].m_CueId,
																itemDataList[index].m_CueName,
																itemDataList[index].m_Length );
							break;
					}
					
					scrItem.SetText_PlayFlag( itemDataList[index].m_PlayFlag );
				}
			}
			else
			{
				// Picks the variant at position horizontalNum - 1 and hides the rest, so each row
				// width has its own entry in the manager's list.
				int wideIndex = this.horizontalNum - 1;
				CSoundTest_ScrollItemWideUseMng valueMng = item.GetComponent<CSoundTest_ScrollItemWideUseMng>();
				CSoundTest_ScrollItemWideUse    value = valueMng.GetToSetActive( wideIndex );
				List<CSoundTest_ItemData>		listItemData = new List<CSoundTest_ItemData>();
				List<bool>						listPlayFlag = new List<bool>();
				
				// With 23 cues and four per row, row 5 copies items 20, 21 and 22. The leftover
				// slot is hidden by the setters.
				int itemDataPos = ( index * this.horizontalNum );
				for( int i = itemDataPos; i < itemDataPos + this.horizontalNum; i++ )
				{
					if( i >= itemDataList.Count )
					{
						break;
					}
					
					// The copies start with the play flag false, so the flags travel in their own
					// list.
					listItemData.Add( new CSoundTest_ItemData( itemDataList[i].m_CueId,
																itemDataList[i].m_CueName,
																itemDataList[i].m_Length ) );
					listPlayFlag.Add( itemDataList[i].m_PlayFlag );
				}
				
				if( this.horizontalNum == 1 )
				{
					switch( m_sortType )
					{
						case SortTypes.ID:
							value.SetText_CueInfo_SortId( listItemData );
							break;

						case SortTypes.PLAY_LENGTH:
							value.SetText_CueInfo_SortLength( listItemData );
							break;
					}
				}
				else
				{
					value.SetText_CueInfo_Simple( listItemData );
				}
				value.SetText_PlayFlag( listPlayFlag );
			}
		}
	}
}
