/*
 * Scroll adapter for the owned-costume list. The menu supplies the row count and, for each row
 * index, up to two costume entries. These entries go into the first two CUI_NCC_CostumeItem plates
 * under the reused row object.
 */
using UnityEngine;

/// <summary>
/// アイテムBOXの衣装一覧: two costumes a row, from CUI_NewItemBoxCostume
/// </summary>
public class CUI_HaveCostumeScrollExItemView : CMonoBehaviour, IScrollExItemView
{
	private CUI_NewItemBoxCostume m_Menu;

	public void SetSelectCostumeMenu( CUI_NewItemBoxCostume i_Menu )
	{
		m_Menu = i_Menu;
	}

	public int GetReuseItemLen()
	{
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

		CUI_NewItemBoxCostume.CHaveClothesData data1, data2;
		m_Menu.GetScrollItemData( index, out data1, out data2 );
		// Passing true includes inactive plates, so a plate hidden on an earlier use is found and
		// reused.
		CUI_NCC_CostumeItem[] plates = item.GetComponentsInChildren<CUI_NCC_CostumeItem>( true );
		SetPlate( plates, 0, data1 );
		SetPlate( plates, 1, data2 );
	}

	private static void SetPlate( CUI_NCC_CostumeItem[] i_Plates, int i_Index, CUI_NewItemBoxCostume.CHaveClothesData i_Data )
	{
		if( i_Plates.Length <= i_Index ) return;
		// A null entry hides its plate instead of leaving data from the row's previous use.
		i_Plates[i_Index].gameObject.SetActive( i_Data != null );
		// The equipped character id is passed through unchanged, with false as the second
		// argument.
		if( i_Data != null ) i_Plates[i_Index].Set_ScrollItem( i_Data.Data, false, i_Data.EquipedCharacterid );
	}
}
