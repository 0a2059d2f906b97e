/*
 * Draws one picked chip: how many are picked, its icon, its rarity label in place of a name, and a
 * remove button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBoxChipSelectListNode : AUIScrollNodeBase<ItemBoxChipListData> {
    /// <summary>
    /// 現在の選択数
    /// </summary>
    [SerializeField]
    private Text CountText;
    /// <summary>
    /// チップのアイコン
    /// </summary>
    [SerializeField]
    private Image Icon;
    /// <summary>
    /// 名前
    /// </summary>
    [SerializeField]
    private Text NameText;
    /// <summary>
    /// 外すボタン
    /// </summary>
    [SerializeField]
    private Button RemoveButton;

    public override void ChangeData(int dataId, ItemBoxChipListData data) {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    public override void UpdateData() {
        if (CacheData == null || CacheData.Def == null) {
            this.gameObject.SetActive(false);
            return;
        }
        CountText.text = "×" + CacheData.NowSelectCount.ToString();
        // Removing sets the picked count to 0, so the button is only usable while at least one is
        // picked.
        RemoveButton.interactable = CacheData.NowSelectCount > 0;
        CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(CacheData.Def.IconResPath, Icon, false);
        // The name text shows the rarity label, for example "強化素材 ★2", not a chip name.
        NameText.text = CacheData.LevelText;
        base.UpdateData();
    }
}
