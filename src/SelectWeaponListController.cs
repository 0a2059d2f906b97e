/*
 * Scroll controller for weapon list rows; all behaviour is inherited.
 */
using UnityEngine;

public class SelectWeaponListController : AUIScrollController<SelectWeaponListData>
{
}
