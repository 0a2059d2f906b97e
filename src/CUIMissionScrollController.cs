/*
 * Scroll list controller for mission entries, adding no members.
 */
using UnityEngine;

public class CUIMissionScrollController : AUIScrollController<CUIMissionScrollData>
{
}
