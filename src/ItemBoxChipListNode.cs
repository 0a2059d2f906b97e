/*
 * Draws one chip row with stepper buttons: the remaining count, the number picked, the icon and
 * stars, and greys out the row and each button that can't be used. Remaining is the owned count
 * minus the picked count, and both buttons are limited by those two numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBoxChipListNode : AUIScrollNodeBase<ItemBoxChipListData> {
    /// <summary>
    /// 現在の所持数
    /// </summary>
    [SerializeField]
    private Text Count;
    /// <summary>
    /// 選択中のチップ数
    /// </summary>
    [SerializeField]
    private Text NowSelectCount;
    /// <summary>
    /// チップのアイコン
    /// </summary>
    [SerializeField]
    private Image Icon;
    /// <summary>
    /// 画面上に表示するレア度
    /// </summary>
    [SerializeField]
    private Text levelText;

    /// <summary>
    /// 加算ボタン
    /// </summary>
    [SerializeField]
    private Button AddButton;

    /// <summary>
    /// 減算ボタン
    /// </summary>
    [SerializeField]
    private Button DecreaseButton;

    /// <summary>
    /// メインのグレイスケールコントローラー
    /// </summary>
    [SerializeField]
    private UIGrayScaleController ScaleContoroller;

    /// <summary>
    /// 加算ボタンのグレイスケールコントローラー
    /// </summary>
    [SerializeField]
    private UIGrayScaleController AddScaleContoroller;

    /// <summary>
    /// 減算ボタンのグレイスケールコントローラー
    /// </summary>
    [SerializeField]
    private UIGrayScaleController DecScaleContoroller;

    public override void ChangeData(int dataId, ItemBoxChipListData data) {
        base.ChangeData(dataId, data);
        UpdateData();
    }

    public override void UpdateData() {
        if (CacheData == null || CacheData.Def == null) {
            this.gameObject.SetActive(false);
            return;
        }
        IChipDef def = CacheData.Def;
        // With 5 owned and 2 picked this is 3, shown as "×3".
        int NowCount = (CacheData.Count - CacheData.NowSelectCount);
        if(Count != null) {
            Count.text = "×" + NowCount.ToString();
        }
        if(NowSelectCount != null) {
            NowSelectCount.text = CacheData.NowSelectCount.ToString();
        }
        CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(def.IconResPath, Icon, false);
        levelText.text = "★" + ((int)def.Rarety).ToString();
        // Decrease works only above 0 picked and Add only while chips remain, so as long as clicks
        // go through these buttons the picked count stays between 0 and the owned count.
        DecreaseButton.interactable = CacheData.NowSelectCount > 0;
        AddButton.interactable = NowCount > 0;

        ScaleContoroller.ValidAction((scaler) => {
            // The whole row turns grey only when none are owned, even when both buttons are off
            // for other reasons.
            scaler.grayScale = CacheData.Count > 0 ? 0 : 1;
        });

        AddScaleContoroller.ValidAction((addScaler) => {
            // Each button's grey scale follows the interactable flag set just above, so these
            // lines must stay after those assignments.
            addScaler.grayScale = AddButton.interactable ? 0 : 1;
        });

        DecScaleContoroller.ValidAction((decScaler) => {
            decScaler.grayScale = DecreaseButton.interactable ? 0 : 1;
        });
        base.UpdateData();
    }
}
