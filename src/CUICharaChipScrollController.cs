using UnityEngine;

/// <summary>
/// Characterチップ用スクロール
/// </summary>
public class CUICharaChipScrollController : AUIScrollController<CUICharaChipScrollData>
{
}
