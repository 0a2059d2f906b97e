using UnityEngine;

/// <summary>
/// マッチングのブーストアイテム一覧のコントローラー
/// </summary>
public class MatchingBoostItemListController : AUIScrollController<MatchingBoostItemListData>
{
}
