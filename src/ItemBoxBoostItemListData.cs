/*
 * Adds a selection flag to a user boost item; a map definition can also seed an entry with count
 * 1.
 */
using UnityEngine;

public class ItemBoxBoostItemListData : CUserBoostItemData {
    public ItemBoxBoostItemListData(IUserBoostItemData data) : base(data) {
        IsPickup = false;
    }

    public ItemBoxBoostItemListData(IBaseMapDef def) {
        boostItemId = def.Id;
        count = 1;
    }

    /// <summary>
    /// 現在選択中か
    /// </summary>
    public bool IsPickup { get; set; }
}
