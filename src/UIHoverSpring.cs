/*
 * Spring variant that lowers its target by y_offset while the pointer hovers and resets it to zero
 * on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIHoverSpring : UISpring,
    IPointerEnterHandler,
    IPointerExitHandler
{
	public void OnPointerExit (PointerEventData eventData)
    {
        target = 0;
    }

	public void OnPointerEnter (PointerEventData eventData)
    {
        target -= UISpring.y_offset;
    }
}
