/*
 * Reads or toggles the current EventSystem; with none present, reading gives false and setting
 * does nothing.
 */
using UnityEngine.EventSystems;

// UI入力(EventSystem)の一括ON/OFF
public static class EventSystemController
{
	public static bool enabled {
		get { return EventSystem.current != null && EventSystem.current.enabled; }
		set { if(EventSystem.current != null) { EventSystem.current.enabled = value; } }
	}
}
