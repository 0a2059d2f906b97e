/*
 * Shop costume page that filters the base column's data by body position. Awake initialises each
 * tab with its index and the click callback, then highlights the starting tab. A tab click moves
 * the highlight from the old tab to the new one and reloads the page. GetDataList keeps only
 * entries that include the chosen position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ショップの衣装ページ
/// </summary>
public class CUIShopColumnClothes : AUIShopColumnBase
{
	/// <summary>
	/// 衣装ページの絞り込み部位
	/// </summary>
	public enum ShopClothePosition
	{
		Tops = 0,
		Bottoms,
		Set,
		Accessory,
	}

	/// <summary>
	/// 部位のタブ, in the order of ShopClothePosition
	/// </summary>
	[SerializeField]
	private List<CUI_NewItemBox.CTabBasic> m_PositionTabList = new List<CUI_NewItemBox.CTabBasic>();

	private ShopClothePosition m_Position = ShopClothePosition.Tops;

	void Awake()
	{
		for( int i = 0 ; i < m_PositionTabList.Count ; i++ )
		{
			m_PositionTabList[i].Init( i , OnClick_PositionTab );
		}
		// The list must hold a tab at the index of the start position, Tops (0), or this indexing
		// throws.
		m_PositionTabList[(int)m_Position].SetOnEnable( true );
	}

	/// <summary>
	/// 部位のタブから呼び出されるコールバック
	/// </summary>
	public void OnClick_PositionTab( int i_Position )
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE( CAdxManager.SeId_Tab );

		m_PositionTabList[(int)m_Position].SetOnEnable( false );
		// The tab index is cast straight to the enum, so tab 2 selects Set.
		m_Position = (ShopClothePosition)i_Position;
		m_PositionTabList[(int)m_Position].SetOnEnable( true );

		// PageInit runs after m_Position is updated, so anything it reads sees the new position.
		PageInit();
	}

	/// <summary>
	/// 選んだ部位を含む衣装だけ
	/// </summary>
	protected override List<CUIShopScrollData> GetDataList()
	{
		return base.GetDataList().FindAll( data => data.isIncludeTargetClothesPosition( m_Position ) );
	}
}
