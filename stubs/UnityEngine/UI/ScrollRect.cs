// Stand-in for the Unity engine UI: ScrollRect (settings and normalized positions kept; a drag moves the content by the pointer delta)
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		[SerializeField] RectTransform m_Content;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		[SerializeField] MovementType m_MovementType = MovementType.Elastic;
		[SerializeField] bool m_Inertia = true;
		Vector2 m_Velocity;
		Vector2 m_NormalizedPosition;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
		public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
		public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }
		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		/// <summary>
		/// Setting a normalized position only stores it here, while Unity moves the content to
		/// match.
		/// </summary>
		public float horizontalNormalizedPosition { get { return m_NormalizedPosition.x; } set { m_NormalizedPosition.x = value; } }
		public float verticalNormalizedPosition { get { return m_NormalizedPosition.y; } set { m_NormalizedPosition.y = value; } }

		public virtual void OnBeginDrag(PointerEventData eventData) { m_Velocity = Vector2.zero; }

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (m_Content == null || !IsActive()) return;
			Vector2 d = eventData.delta;
			if (!m_Horizontal) d.x = 0;
			if (!m_Vertical) d.y = 0;
			// The raw delta is applied with no elastic or clamped limit and no inertia, unlike
			// Unity.
			m_Content.anchoredPosition += d;
		}

		public virtual void OnEndDrag(PointerEventData eventData) { }
	}
}
