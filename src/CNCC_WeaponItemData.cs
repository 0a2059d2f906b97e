/// <summary>
/// Holds one weapon entry's definition, belonging and shop ids; IsHave reports owned exactly when
/// the shop id is -1.
/// </summary>
public class CNCC_WeaponItemData
{
	public int m_DefId;
	public long m_BelongingId = -1;
	public int m_ShopId = -1;	

	public CNCC_WeaponItemData(int i_DefId= 0, int i_BelongingId=-1, int i_ShopItemId= -1)
	{
        this.m_DefId = i_DefId;
        this.m_BelongingId = i_BelongingId;
        this.m_ShopId = i_ShopItemId;
	}

	public bool IsHave()
	{
		return m_ShopId != -1 ? false: true;
	}
}
