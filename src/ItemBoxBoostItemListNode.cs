/*
 * Draws one boost item row from its cached data: name, owned count, icon and a highlight shown
 * while the item is picked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBoxBoostItemListNode : AUIScrollNodeBase<ItemBoxBoostItemListData> {
    /// <summary>
    /// 名前
    /// </summary>
    [SerializeField]
    private Text Name;
    /// <summary>
    /// 所持数
    /// </summary>
    [SerializeField]
    private Text Count;
    /// <summary>
    /// アイコン
    /// </summary>
    [SerializeField]
    private Image Icon;

    [SerializeField]
    private GameObject pickupObj;

    public override void ChangeData(int dataId, ItemBoxBoostItemListData data) {
        base.ChangeData(dataId, data);
        // The base call stores the new data first, so UpdateData reads the new entry and not the
        // previous one.
        UpdateData();
    }

    public override void UpdateData() {
        // A row with no data or no definition is hidden instead of drawn.
        if (CacheData == null || CacheData.Def == null) {
            this.gameObject.SetActive(false);
            return;
        }
        IBoostItemDef def = CacheData.Def;
        Name.text = def.Name;
        Count.text = CacheData.Count.ToString();
        CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(def.IconResPath, Icon, true);
        pickupObj.gameObject.SetActive(CacheData.IsPickup);
        base.UpdateData();
    }
}
