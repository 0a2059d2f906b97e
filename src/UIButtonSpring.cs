/*
 * Spring variant that raises its target by y_offset on pointer down and resets it to zero on
 * pointer up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonSpring : UISpring,
	IPointerDownHandler,
	IPointerUpHandler
{
	public void OnPointerUp (PointerEventData eventData)
	{
		target = 0;
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		target += UISpring.y_offset;
	}
}
