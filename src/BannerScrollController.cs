/*
 * Ties the generic scroll-controller base to banner node data and adds no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class BannerScrollController : AUIScrollController<BannerScrollNodeBase>
{
}
