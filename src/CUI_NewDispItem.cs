using UnityEngine;

/// <summary>
/// 一覧に並ぶアイテム表示の基底: the NEW / sale mark in the corner
/// </summary>
public class CUI_NewDispItem : CMonoBehaviour
{
	public enum NEW_MARK_TYPES
	{
		NONE = 0,
		GET_ITEM,	// 入手したばかり
		ADD_ITEM,	// 新しく買えるようになった
		SALE,		// 販売中
	}

	[SerializeField]
	protected GameObject m_NewIcon;			// NEW
	[SerializeField]
	protected GameObject m_AddItemIcon;		// 追加
	[SerializeField]
	protected GameObject m_SaleIcon;		// SALE

	protected NEW_MARK_TYPES m_NewMarkType = NEW_MARK_TYPES.NONE;

	/// <summary>
	/// Shows the mark of i_Type when i_Active, hides all marks otherwise.
	/// </summary>
	public void SetActiveNewIcon( bool i_Active, NEW_MARK_TYPES i_Type )
	{
		m_NewMarkType = i_Active ? i_Type : NEW_MARK_TYPES.NONE;
		if( m_NewIcon != null )		m_NewIcon.SetActive( m_NewMarkType == NEW_MARK_TYPES.GET_ITEM );
		if( m_AddItemIcon != null )	m_AddItemIcon.SetActive( m_NewMarkType == NEW_MARK_TYPES.ADD_ITEM );
		if( m_SaleIcon != null )	m_SaleIcon.SetActive( m_NewMarkType == NEW_MARK_TYPES.SALE );
	}

	protected virtual void Update()
	{
	}
}
