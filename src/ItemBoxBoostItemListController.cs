/*
 * Marks every list entry whose id matches the clicked node as picked up, clears all others, then
 * redraws every node so the highlight moves.
 */
using UnityEngine;

public class ItemBoxBoostItemListController : AUIScrollController<ItemBoxBoostItemListData> {

    public void PickUp(ItemBoxBoostItemListNode node) {
        foreach (ItemBoxBoostItemListData d in m_DataList) {
            d.IsPickup = (d.BoostItemId == node.CacheData.BoostItemId);
        }
        UpdateAllListNode();
    }
    
}
