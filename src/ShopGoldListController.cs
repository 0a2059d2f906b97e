/*
 * Scroll list controller typed to paid gold items, with all behaviour inherited from its base
 * class.
 */
using UnityEngine;
using Pb;

public class ShopGoldListController : AUIScrollController<PBShopListResp.PaidItem>
{
}
