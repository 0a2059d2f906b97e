/*
 * Holds the DragSelectItem that the pointer is currently over, as set by its child items.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragSelect : MonoBehaviour {

    public DragSelectItem selectedItem;
}
