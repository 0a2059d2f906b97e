using UnityEngine;

/// <summary>
/// 所持アイテムを1行に2つ並べるスクロールの各行の更新 (data from an IUI_ScrollExTwoItemManager)
/// </summary>
public class CUI_HaveTwoItemScrollExItemView : CMonoBehaviour, IScrollExItemView
{
	private IUI_ScrollExTwoItemManager m_Menu;

	public void SetMenu( IUI_ScrollExTwoItemManager i_Menu )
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

	/// <summary>
	/// Rows past the data count are left as they are.
	/// </summary>
	public void OnUpdateItem( int index, RectTransform item )
	{
		if( index >= GetMaxItemLen() ) return;

		CHaveBasicItemData data1, data2;
		m_Menu.GetScrollItemData( index, out data1, out data2 );
		CUI_HaveBasicItem[] plates = item.GetComponentsInChildren<CUI_HaveBasicItem>( true );
		if( plates.Length > 0 ) plates[0].Set( data1 );
		if( plates.Length > 1 ) plates[1].Set( data2 );
	}
}
