/*
 * One scroll row that hands each entry of its ShopMultiScrollData to the child node slot at the
 * same position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopMultiScrollNode: AUIScrollNodeBase<ShopMultiScrollData>
{
	[SerializeField]
	private List<AUIShopDataNodeBase> setNodeList;

	//スクロールビューコントローラに設定されるデータが変更されたアクション
	public override void ChangeData(int dataId,ShopMultiScrollData data)
	{
		base.ChangeData(dataId,data);
		UpdateData();
	}
	
	public override void UpdateData()
	{
		if (CacheData == null) {
			return;
		}
		
		// Every slot is updated, including slots past the row's entry count. Those slots get null
		// from GetData, and the shop node types here hide themselves on null.
		for ( int i = 0 ; i < setNodeList.Count ; i++ ) {
			setNodeList[i].ChangeData(i,CacheData.GetData(i));
		}
		
		base.UpdateData();
	}
}
