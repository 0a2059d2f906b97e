/*
 * Reports pointer hover to the nearest DragSelect parent. Entering makes this item the selection,
 * and leaving clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragSelectItem : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler{
    private DragSelect dragSelect;
    public int id;

    void Awake () {
        dragSelect = GetComponentInParent<DragSelect>();
    }

    public void OnPointerExit (PointerEventData eventData) {
        // The check stops an exit from clearing another item that was entered in the meantime.
        if (dragSelect.selectedItem ==  this)
        {
            dragSelect.selectedItem = null;
        }
    }

    public void OnPointerEnter (PointerEventData eventData) {
        dragSelect.selectedItem = this;
    }
}
