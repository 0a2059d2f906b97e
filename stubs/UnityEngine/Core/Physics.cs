// Stand-in for the Unity engine: physics (bodies and colliders keep their values; a ray hits the box colliders that the
// loaded scenes hold, by their bounds, nearest first, but not one that holds its origin; other queries hit nothing)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4, CollidedNone = 0 }

	public struct LayerMask
	{
		int m_Mask;
		public static implicit operator int(LayerMask m) => m.m_Mask;
		public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };
		static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		static readonly Dictionary<string, int> s_custom = new Dictionary<string, int>();
		public static int NameToLayer(string name)
		{
			if (name == null) return -1;
			int i = Array.IndexOf(s_names, name);
			if (i >= 0 && name.Length > 0) return i;
			// An unknown name gets the next free layer from 8 upward in this stub, so it is
			// registered rather than rejected, unlike Unity, which gives -1 for a layer name that
			// is not defined.
			lock (s_custom) { if (!s_custom.TryGetValue(name, out i)) s_custom[name] = i = 8 + s_custom.Count; }
			return i < 32 ? i : -1;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider collider { get; set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static class Physics
	{
		/// <summary>
		/// These overloads pass -1, so the Ignore Raycast layer is hit too, unlike Unity, whose
		/// default mask leaves that layer out.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(new Ray(origin, direction), out _, maxDistance, -1);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q) => Cast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, q);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, -1);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Cast(ray, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);

		// the nearest enabled box collider of an active object on the mask whose bounds the ray enters within maxDistance;
		// as in the engine, a collider that holds the ray's origin is not hit
		static bool Cast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q)
		{
			hitInfo = default;
			float nearest = maxDistance;
			foreach (var box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0 || (box.isTrigger && q == QueryTriggerInteraction.Ignore)) continue;
				if (!Enter(box.bounds, ray, out float d) || d <= 0f || d > nearest) continue;
				nearest = d;
				// normal stays zero in this stub, unlike Unity, which gives the surface normal of
				// the hit.
				hitInfo = new RaycastHit { point = ray.GetPoint(d), collider = box };
			}
			return hitInfo.collider != null;
		}

		// the slab test: the distance along the ray at which it enters the box (0 from inside)
		static bool Enter(Bounds b, Ray ray, out float enter)
		{
			float near = 0f, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = At(ray.origin, i), d = At(ray.direction, i), min = At(b.min, i), max = At(b.max, i);
				if (Mathf.Abs(d) < 1e-8f) { if (o < min || o > max) { enter = 0f; return false; } continue; }
				float t1 = (min - o) / d, t2 = (max - o) / d;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			enter = near;
			return near <= far;
		}
		static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) => false;
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { hitInfo = default; return false; }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask, QueryTriggerInteraction q) { hitInfo = default; return false; }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) => new Collider[0];
	}

	public class Rigidbody : Component
	{
	}

	public class Collider : Component
	{
		bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		/// <summary>
		/// Rotation is ignored here: the box is kept axis-aligned and only scaled, unlike Unity,
		/// whose bounds enclose the rotated box in world space.
		/// </summary>
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
	}
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2f);
	}
	public class MeshCollider : Collider
	{
	}
	public class CharacterController : Collider
	{
	}
	public class Collider2D : Behaviour
	{
	}
}
