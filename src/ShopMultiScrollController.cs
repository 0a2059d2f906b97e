/*
 * Scroll controller for rows of shop entries, together with the row type. A row collects the
 * entries added to it in order and creates its list on the first add.
 */
using System.Collections.Generic;

public class ShopMultiScrollController : AUIScrollController<ShopMultiScrollData>
{
}

public class ShopMultiScrollData
{
	public List<CUIShopScrollData> dataList { get; private set; }

	public void AddData(CUIShopScrollData data)
	{
		if (dataList == null) {
			dataList = new List<CUIShopScrollData> ();
		}
		dataList.Add (data);
	}

	public CUIShopScrollData GetData(int index)
	{
		// An empty row or an out-of-range index returns null instead of throwing. This lets node
		// slots beyond the row's entry count receive null.
		if (dataList == null || dataList.Count <= index || index < 0) {
			return null;
		}

		return dataList [index];
	}
}
