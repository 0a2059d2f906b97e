/*
 * Adds a selection count for this screen, starting at 0, and a rarity label to a user chip entry.
 */
using UnityEngine;

public class ItemBoxChipListData : CUserChipData {
    public ItemBoxChipListData(IUserChipData data) : base(data) {
        NowSelectCount = 0;
    }

    public int NowSelectCount { get; set; }

    /// <summary>
    /// 画面上に表示するレア度テキスト
    /// </summary>
    public string LevelText {
        get {
            // A Rarety of 3 gives "強化素材 ★3".
            return "強化素材 ★" + ((int) Def.Rarety).ToString();
        }
    }
}
