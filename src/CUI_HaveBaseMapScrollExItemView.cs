/*
 * Scroll adapter for the owned-map list. The menu supplies the row count and, for each row index,
 * up to two map entries. These entries are written into the first two CUI_NCC_MyMapItem plates
 * found under the reused row object.
 */
using UnityEngine;

/// <summary>
/// アイテムBOXのマップ一覧: two maps a row, from CUI_NewItemBoxBaseMap
/// </summary>
public class CUI_HaveBaseMapScrollExItemView : CMonoBehaviour, IScrollExItemView
{
	private CUI_NewItemBoxBaseMap m_Menu;

	public void SetMenu( CUI_NewItemBoxBaseMap i_Menu )
	{
		m_Menu = i_Menu;
	}

	public int GetReuseItemLen()
	{
		// Fixed count handed to the scroll view as its reuse length.
		return 16;
	}

	public int GetMaxItemLen()
	{
		return ( m_Menu == null ) ? 0 : m_Menu.GetNowScrollDataCount();
	}

	public void OnUpdateItem( int index, RectTransform item )
	{
		// With no menu the count is 0, so every row returns here before m_Menu is touched.
		if( index >= GetMaxItemLen() ) return;

		CUI_NewItemBoxBaseMap.CHaveBaseMapData data1, data2;
		m_Menu.GetScrollItemData( index, out data1, out data2 );
		// Passing true also finds plates on inactive objects, so a plate hidden on an earlier use
		// can be filled again.
		CUI_NCC_MyMapItem[] plates = item.GetComponentsInChildren<CUI_NCC_MyMapItem>( true );
		SetPlate( plates, 0, data1 );
		SetPlate( plates, 1, data2 );
	}

	private static void SetPlate( CUI_NCC_MyMapItem[] i_Plates, int i_Index, CUI_NewItemBoxBaseMap.CHaveBaseMapData i_Data )
	{
		if( i_Plates.Length <= i_Index ) return;
		// A null entry hides its plate instead of leaving data from the row's previous use.
		i_Plates[i_Index].gameObject.SetActive( i_Data != null );
		if( i_Data != null ) i_Plates[i_Index].Set_ItemBoxScrollItem( i_Data.Data, false, i_Data.Equiped );
	}
}
