// Stand-in for the Unity engine: physics (bodies and colliders keep their values; queries hit nothing)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum ForceMode2D { Force = 0, Impulse = 1 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4, CollidedNone = 0 }

	public struct LayerMask
	{
		int m_Mask;
		public int value { get => m_Mask; set => m_Mask = value; }
		public static implicit operator int(LayerMask m) => m.m_Mask;
		public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };
		static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		static readonly Dictionary<string, int> s_custom = new Dictionary<string, int>();
		public static int NameToLayer(string name)
		{
			if (name == null) return -1;
			int i = Array.IndexOf(s_names, name);
			if (i >= 0 && name.Length > 0) return i;
			lock (s_custom) { if (!s_custom.TryGetValue(name, out i)) s_custom[name] = i = 8 + s_custom.Count; }
			return i < 32 ? i : -1;
		}
		public static string LayerToName(int layer)
		{
			if (layer >= 0 && layer < s_names.Length) return s_names[layer];
			lock (s_custom) foreach (var p in s_custom) if (p.Value == layer) return p.Key;
			return "";
		}
		public static int GetMask(params string[] names) { int m = 0; foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Vector3 barycentricCoordinate { get; set; }
		public Vector2 textureCoord => Vector2.zero;
		public Vector2 textureCoord2 => Vector2.zero;
		public int triangleIndex => -1;
		public Collider collider { get; set; }
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
	}
	public struct RaycastHit2D
	{
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public float distance { get; set; }
		public Collider2D collider { get; set; }
		public Transform transform => collider != null ? collider.transform : null;
		public static implicit operator bool(RaycastHit2D h) => h.collider != null;
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public static bool queriesHitTriggers { get; set; } = true;
		public static bool autoSimulation { get; set; } = true;
		public static bool Raycast(Vector3 origin, Vector3 direction) => false;
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => false;
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => false;
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction q) => false;
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = default; return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q) { hitInfo = default; return false; }
		public static bool Raycast(Ray ray) => false;
		public static bool Raycast(Ray ray, float maxDistance) => false;
		public static bool Raycast(Ray ray, float maxDistance, int layerMask) => false;
		public static bool Raycast(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction q) => false;
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q) { hitInfo = default; return false; }
		public static RaycastHit[] RaycastAll(Ray ray) => new RaycastHit[0];
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => new RaycastHit[0];
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => new RaycastHit[0];
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) => new RaycastHit[0];
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => new RaycastHit[0];
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction q) => new RaycastHit[0];
		public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance, int layerMask) => 0;
		public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance, int layerMask) => 0;
		public static bool Linecast(Vector3 start, Vector3 end) => false;
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) => false;
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask, QueryTriggerInteraction q) => false;
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { hitInfo = default; return false; }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { hitInfo = default; return false; }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask, QueryTriggerInteraction q) { hitInfo = default; return false; }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask) => new RaycastHit[0];
		public static bool CapsuleCast(Vector3 p1, Vector3 p2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
		public static Collider[] OverlapSphere(Vector3 position, float radius) => new Collider[0];
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) => new Collider[0];
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction q) => new Collider[0];
		public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask) => 0;
		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) => new Collider[0];
		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) => new Collider[0];
		public static Collider[] OverlapCapsule(Vector3 p0, Vector3 p1, float radius, int layerMask) => new Collider[0];
		public static bool CheckSphere(Vector3 position, float radius) => false;
		public static bool CheckSphere(Vector3 position, float radius, int layerMask) => false;
		public static void IgnoreCollision(Collider a, Collider b) { }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
		public static void IgnoreLayerCollision(int a, int b) { }
		public static void IgnoreLayerCollision(int a, int b, bool ignore) { }
		public static bool GetIgnoreLayerCollision(int a, int b) => false;
		public static void SyncTransforms() { }
	}
	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => default;
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => default;
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default;
		public static Collider2D OverlapPoint(Vector2 point) => null;
		public static Collider2D OverlapPoint(Vector2 point, int layerMask) => null;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool detectCollisions { get; set; } = true;
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public Vector3 centerOfMass { get; set; }
		public float maxAngularVelocity { get; set; } = 7f;
		public float sleepThreshold { get; set; } = 0.005f;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void MovePosition(Vector3 p) => transform.position = p;
		public void MoveRotation(Quaternion r) => transform.rotation = r;
		public void AddForce(Vector3 f) { }
		public void AddForce(Vector3 f, ForceMode mode) { if (mode == ForceMode.VelocityChange) velocity += f; else if (mode == ForceMode.Impulse && mass > 0) velocity += f / mass; }
		public void AddForce(float x, float y, float z) { }
		public void AddRelativeForce(Vector3 f) { }
		public void AddRelativeForce(Vector3 f, ForceMode mode) { }
		public void AddTorque(Vector3 t) { }
		public void AddTorque(Vector3 t, ForceMode mode) { }
		public void AddExplosionForce(float force, Vector3 pos, float radius) { }
		public void AddExplosionForce(float force, Vector3 pos, float radius, float up) { }
		public void AddExplosionForce(float force, Vector3 pos, float radius, float up, ForceMode mode) { }
		public void Sleep() { }
		public void WakeUp() { }
		public bool IsSleeping() => false;
	}
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool simulated { get; set; } = true;
		public void AddForce(Vector2 f) { }
		public void AddForce(Vector2 f, ForceMode2D mode) { }
		public void MovePosition(Vector2 p) => transform.position = p;
	}

	public class PhysicMaterial : Object
	{
		public float bounciness { get; set; }
		public float dynamicFriction { get; set; } = 0.6f;
		public float staticFriction { get; set; } = 0.6f;
	}

	public class Collider : Component
	{
		bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger { get; set; }
		public float contactOffset { get; set; } = 0.01f;
		public PhysicMaterial material { get; set; }
		public PhysicMaterial sharedMaterial { get; set; }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public Vector3 ClosestPoint(Vector3 p) => transform.position;
		public Vector3 ClosestPointOnBounds(Vector3 p) => bounds.ClosestPoint(p);
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
	}
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2f);
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }
	}
	public class TerrainCollider : Collider { }
	public class CharacterController : Collider
	{
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public Vector3 center { get; set; }
		public float slopeLimit { get; set; } = 45f;
		public float stepOffset { get; set; } = 0.3f;
		public float skinWidth { get; set; } = 0.08f;
		public bool detectCollisions { get; set; } = true;
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			return collisionFlags = CollisionFlags.None;
		}
		public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); return false; }
	}
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public bool OverlapPoint(Vector2 p) => false;
	}
	public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }
	public class CircleCollider2D : Collider2D { public float radius { get; set; } = 0.5f; }
	public class PolygonCollider2D : Collider2D { public Vector2[] points { get; set; } = new Vector2[0]; }

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}
	public class Collision
	{
		public Collider collider { get; set; }
		public GameObject gameObject => collider != null ? collider.gameObject : null;
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
	}
	public class Collision2D
	{
		public Collider2D collider { get; set; }
		public GameObject gameObject => collider != null ? collider.gameObject : null;
	}
	public class ControllerColliderHit
	{
		public CharacterController controller { get; set; }
		public Collider collider { get; set; }
		public GameObject gameObject => collider != null ? collider.gameObject : null;
		public Transform transform => collider != null ? collider.transform : null;
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Vector3 moveDirection { get; set; }
		public float moveLength { get; set; }
	}
}
