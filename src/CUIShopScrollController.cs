using UnityEngine;

/// <summary>
/// Scroll list controller bound to shop product data.
/// </summary>
public class CUIShopScrollController : AUIScrollController<CUIShopScrollData>
{
}
