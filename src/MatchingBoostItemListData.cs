/// <summary>
/// マッチングのブーストアイテム一覧のデータ
/// </summary>
public class MatchingBoostItemListData
{
    // ブーストアイテム定義
    public IBoostItemDef Def;
    // 現在装備しているスロット ※装備していなければ-1
    public int nowSlotIndex;
    // PickUpアイテムか
    public bool isPickup;

    /// <summary>
    /// Stores the definition and equipped slot index; -1 marks an unequipped item.
    /// </summary>
    public MatchingBoostItemListData(IBoostItemDef def, int nowEquip, bool isPickup)
    {
        Def = def;
        nowSlotIndex = nowEquip;
    }
}
