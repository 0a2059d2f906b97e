/*
 * Shop list that passes a clicked item's IShopItemDef to the outside action. A click is dropped
 * when no action is set, the item isn't an IUIListItem_Shop, or its def is null.
 */
using UnityEngine;
using System;

public abstract class AUIItemList_Shop : AUIItemList
{
	private Action<IShopItemDef> m_OnItemClickCallback;

	public Action<IShopItemDef> OnItemClickCallback { set { m_OnItemClickCallback = value; } }

	protected override void OnItemClick(AUIListItem i_Item)
	{
		if(m_OnItemClickCallback == null)
			return;
		var shopItem = i_Item as IUIListItem_Shop;
		if(shopItem == null)
			return;
		if(shopItem.ShopItemDef == null)
			return;
		m_OnItemClickCallback(shopItem.ShopItemDef);
	}
}
