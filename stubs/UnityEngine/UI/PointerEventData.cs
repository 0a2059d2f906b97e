// Stand-in for the Unity engine UI: event data (BaseEventData, PointerEventData) and RaycastResult
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		protected EventSystem m_EventSystem;
		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public InputButton button { get; set; }
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 delta { get; set; }
		public int clickCount { get; set; }
		public GameObject pointerPress { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
		public BaseRaycaster module;
		public float distance;
		public int index;
	}
}
