/*
 * Holds a shop item's definition id, shop id and new flag; an item counts as owned exactly when
 * its shop id is -1, which ToHave sets.
 */
using UnityEngine;

/// <summary>
/// 表示・装備用のショップアイテムデータクラス
/// </summary>
public class CNCC_ItemData_Base
{
	public int m_DefId = 0;
	public bool m_NewFlag = false;
	public int m_ShopId = -1;

    public CNCC_ItemData_Base(int i_DefId = CCharacterDef.InvalidId, int i_ShopItemId = -1, bool i_NewFlag = false)
	{
		m_DefId = i_DefId;
		m_ShopId = i_ShopItemId;
		m_NewFlag = i_NewFlag;
	}

    public virtual bool IsHave()
    {
		return (m_ShopId != -1) == false;
    }

	public virtual void ToHave()
    {
		m_ShopId = -1;
	}
}
