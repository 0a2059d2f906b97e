// Stand-in for the Unity engine UI: EventSystem (current, RaycastAll over the enabled raycasters) and BaseRaycaster
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_Systems = new List<EventSystem>();
		public static EventSystem current
		{
			get { return s_Systems.Count > 0 ? s_Systems[0] : null; }
			// An unknown system is put first here, while Unity logs an error and ignores it.
			set { if (value != null) { s_Systems.Remove(value); s_Systems.Insert(0, value); } }
		}

		protected override void OnEnable() { base.OnEnable(); if (!s_Systems.Contains(this)) s_Systems.Add(this); }
		protected override void OnDisable() { s_Systems.Remove(this); base.OnDisable(); }

		// Every active raycaster adds its hits; nearest first (then by index)
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			foreach (var r in BaseRaycaster.s_Raycasters.ToArray())
			{
				if (r != null && r.IsActive())
					r.Raycast(eventData, raycastResults);
			}
			// Unity sorts by raycaster priority, sorting layer and order before distance; here
			// only distance, then index, decide the order.
			var sorted = raycastResults.OrderBy(h => h.distance).ThenBy(h => h.index).ToList();
			raycastResults.Clear();
			raycastResults.AddRange(sorted);
		}
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
		internal static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();
		public abstract Camera eventCamera { get; }
		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
		protected override void OnEnable() { base.OnEnable(); if (!s_Raycasters.Contains(this)) s_Raycasters.Add(this); }
		protected override void OnDisable() { s_Raycasters.Remove(this); base.OnDisable(); }
	}
}
