/*
 * Scroll list controller for chapter entries; all of its behaviour is inherited from the generic
 * base.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectChapterListController : AUIScrollController<SelectChapterListData> { }
