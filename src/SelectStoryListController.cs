/*
 * Scroll list controller for story entries; all of its behaviour is inherited from the generic
 * base.
 */
using UnityEngine;
public class SelectStoryListController : AUIScrollController<SelectStoryListData> { }
