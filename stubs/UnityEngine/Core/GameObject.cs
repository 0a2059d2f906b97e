// Stand-in for the Unity engine: GameObject, Component, Behaviour, MonoBehaviour
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> m_components = new List<Component>();
		[NonSerialized] internal Transform m_transform;
		[NonSerialized] internal bool m_activeSelf = true;
		[NonSerialized] internal bool m_isAsset;
		[NonSerialized] internal SceneData m_scene;
		string m_tag = "Untagged";

		public GameObject() : this(null, null) { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name ?? "New Game Object";
			bool rect = components != null && components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
			Engine.Register(this, rect);
			if (components != null)
				foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		internal GameObject(string name, bool rect, bool register)
		{
			this.name = name;
			if (register) Engine.Register(this, rect);
		}

		public GameObject gameObject => this;
		public Transform transform => m_transform;
		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and reports an error
		/// otherwise.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any tag string is accepted in this stub, whereas Unity reports an error for a tag that
		/// is not defined in its tag manager.
		/// </summary>
		public string tag { get => m_tag; set => m_tag = value ?? "Untagged"; }
		public bool isStatic { get; set; }
		public Scene scene => new Scene(transform.root.gameObject.m_scene);
		public bool activeSelf => m_activeSelf;
		public bool activeInHierarchy => m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy);
		[Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value) { if (value != m_activeSelf) Engine.ChangeActive(this, () => m_activeSelf = value); }
		public bool CompareTag(string t) => m_tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => Engine.AddComponent(this, type);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) { foreach (var c in m_components) if (type.IsInstanceOfType(c) && Object.IsAlive(c)) return c; return null; }
		public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
		public Component[] GetComponents(Type type) => m_components.Where(c => type.IsInstanceOfType(c) && Object.IsAlive(c)).ToArray();

		internal IEnumerable<GameObject> Descendants(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var ch in m_transform.m_children.ToArray())
				foreach (var g in ch.m_gameObject.Descendants(includeInactive)) yield return g;
		}
		internal IEnumerable<GameObject> Ancestors()
		{
			for (var t = m_transform; t != null; t = t.m_parent) yield return t.m_gameObject;
		}
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		// the object itself is searched even when inactive, its children only when active (unless includeInactive)
		public Component GetComponentInChildren(Type type, bool includeInactive) { foreach (var g in Descendants(includeInactive).Prepend(this)) { var c = g.GetComponent(type); if (c != null) return c; } return null; }
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Descendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
		public Component GetComponentInParent(Type type, bool includeInactive = false) { foreach (var g in Ancestors()) { if (!includeInactive && !g.activeInHierarchy) continue; var c = g.GetComponent(type); if (c != null) return c; } return null; }
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.SendMessage(new[] { this }, methodName, value, options);

		public static GameObject Find(string name) => Engine.FindGameObject(name);
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>(); go.AddComponent<MeshRenderer>();
			// Capsule and Cylinder get a MeshCollider in this stub, whereas Unity gives both of
			// them a CapsuleCollider.
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>(); else if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>(); else go.AddComponent<MeshCollider>();
			return go;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_gameObject;
		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject?.m_transform;
		public override string name { get => m_gameObject != null ? m_gameObject.name : base.name; set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; } }
		public T GetComponent<T>() => m_gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
		public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => m_gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		[NonSerialized] internal bool m_awoken, m_started, m_enableCalled;
		public bool enabled
		{
			get => m_Enabled;
			set { if (value != m_Enabled) { m_Enabled = value; Engine.EnabledChanged(this); } }
		}
		public bool isActiveAndEnabled => m_Enabled && m_gameObject != null && m_gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout { get; set; } = true;

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
		public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);
		public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine);
		public void StopAllCoroutines() => Coroutines.StopAll(this);
	}
}
