/*
 * Scroll list of chip entries with no behaviour beyond the base controller.
 */
using UnityEngine;

public class ItemBoxChipListController : AUIScrollController<ItemBoxChipListData> {

}
