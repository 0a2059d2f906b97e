/*
 * Radio chat entry that is filled in one of two ways. Set_SlotEquip makes it a character slot: it
 * stores the slot number, hides the frame and the price button, and sets whether it can be
 * pressed. Set_ScrollItem makes it a list row backed by shared item data and shows shop prices
 * when the message is not owned. Both end in SetCommon, which stores the def id in m_ItemData and
 * shows the message name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ラジオチャットの項目 (a character's slot or a row of the select list); m_ItemData holds the shown message
/// </summary>
public class CUI_NCC_RadioChatItem : CUI_NewDispItem
{
	[SerializeField] Text m_MessageText;
	[SerializeField] int m_Slot;
	[SerializeField] Button m_ThisButton;
	[SerializeField] Button m_SalePriceButton;
	[SerializeField] Image m_ActiveFrame;
	[SerializeField] CUIPriceObject m_SaleRMoneyText;
	[SerializeField] CUIPriceObject m_SaleGMoneyText;

	public CNCC_ItemData_Base m_ItemData = new CNCC_ItemData_Base();

	CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }

	/// <summary>
	/// Returns the slot last stored by Set_SlotEquip, or the inspector value if it was never
	/// called.
	/// </summary>
	public int GetSotIndex()
	{
		return m_Slot;
	}

	/// <summary>
	/// A null message shows "---" with def id -1.
	/// </summary>
	public void SetCommon( IChatMessageDef i_ChatMessageDef )
	{
		m_ItemData.m_DefId = ( i_ChatMessageDef == null ) ? -1 : i_ChatMessageDef.Id;
		if( m_MessageText != null ) m_MessageText.text = ( i_ChatMessageDef == null ) ? "---" : i_ChatMessageDef.Name;
	}

	public void Set_SlotEquip( int i_Slot, IChatMessageDef i_ChatMessageDef, bool i_ButtonEffective = true )
	{
		m_Slot = i_Slot;
		SetActiveFrame( false );
		if( m_SalePriceButton != null ) m_SalePriceButton.gameObject.SetActive( false );
		if( m_ThisButton != null ) m_ThisButton.enabled = i_ButtonEffective;
		SetCommon( i_ChatMessageDef );
	}

	/// <summary>
	/// The item data is kept by reference; messages not owned show their shop prices.
	/// </summary>
	public void Set_ScrollItem( CNCC_ItemData_Base i_ItemData, bool i_ActiveFrameFlag )
	{
		// This assigns the caller's object, so SetCommon below writes into that same shared data.
		m_ItemData = i_ItemData;

		bool bHave = m_ItemData.IsHave();
		if( m_SalePriceButton != null ) m_SalePriceButton.gameObject.SetActive( !bHave );
		if( !bHave )
		{
			IShopItemDef Sdef = ResMan.DB.GetShopItemDef( i_ItemData.m_ShopId );
			// With no shop def found, the price button is still shown but its prices are not
			// updated.
			if( Sdef != null )
			{
				m_SaleGMoneyText.ValidAction( ( obj ) => { obj.SetPrice( Sdef.CellingPriceGMoney ); } );
				m_SaleRMoneyText.ValidAction( ( obj ) => { obj.SetPrice( Sdef.CellingPriceRMoney ); } );
			}
		}

		// The id is saved and written back after SetCommon: a def missing from the database would
		// make SetCommon store -1, and restoring it keeps the shared item data's real id.
		int defId = i_ItemData.m_DefId;
		SetCommon( ResMan.DB.GetChatMessageDef( defId ) );
		m_ItemData.m_DefId = defId;

		// Owned messages show no mark; unowned ones may show the sale mark, depending on the new
		// flag.
		SetActiveNewIcon( i_ItemData.m_NewFlag, bHave ? NEW_MARK_TYPES.NONE : NEW_MARK_TYPES.SALE );
		SetActiveFrame( i_ActiveFrameFlag );
	}

	public void SetActiveFrame( bool i_Active )
	{
		if( m_ActiveFrame != null ) m_ActiveFrame.gameObject.SetActive( i_Active );
	}
}
