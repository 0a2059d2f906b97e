// Stand-in for the Unity engine: the object registry, message dispatch and instantiation behind GameObject/MonoBehaviour
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> s_gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_deferred = new List<MonoBehaviour>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> s_timedDestroy = new List<KeyValuePair<Object, float>>();
		internal static int s_deferDepth;
		const BindingFlags kAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static void Clear()
		{
			s_gameObjects.Clear(); s_behaviours.Clear(); s_startQueue.Clear(); s_deferred.Clear();
			s_destroyQueue.Clear(); s_timedDestroy.Clear(); s_deferDepth = 0;
		}

		internal static IEnumerable<GameObject> LiveGameObjects() => s_gameObjects.Where(g => !g.m_destroyed).ToArray();

		internal static void Register(GameObject go, bool rect)
		{
			var t = rect ? new RectTransform() : new Transform();
			t.m_gameObject = go; go.m_transform = t; go.m_components.Add(t);
			go.m_scene = SceneManagement.SceneManager.CreationScene();
			s_gameObjects.Add(go);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
			{
				Debug.LogError("AddComponent asking for invalid type " + type); return null;
			}
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(go.m_transform is RectTransform)) ToRect(go);
				return go.m_transform;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (rt != null && go.GetComponent(rt) == null) AddComponent(go, rt);
			var c = CreateComponent(go, type);
			if (c is MonoBehaviour mb)
			{
				if (s_deferDepth > 0) s_deferred.Add(mb); else Awaken(mb);
			}
			return c;
		}

		static void ToRect(GameObject go)
		{
			var o = go.m_transform; var r = new RectTransform();
			r.m_gameObject = go; r.m_localPosition = o.m_localPosition; r.m_localRotation = o.m_localRotation; r.m_localScale = o.m_localScale;
			r.m_parent = o.m_parent; r.m_children = o.m_children;
			foreach (var c in r.m_children) c.m_parent = r;
			if (o.m_parent != null) o.m_parent.m_children[o.m_parent.m_children.IndexOf(o)] = r;
			go.m_components[go.m_components.IndexOf(o)] = r; go.m_transform = r; o.m_destroyed = true;
		}

		static Component CreateComponent(GameObject go, Type type)
		{
			var c = (Component)RuntimeHelpers.GetUninitializedObject(type);
			c.m_gameObject = go;
			var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try { ctor?.Invoke(c, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			c.m_gameObject = go;
			go.m_components.Add(c);
			if (c is MonoBehaviour mb) s_behaviours.Add(mb);
			return c;
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			if (mb.m_awoken || mb.m_destroyed || mb.m_gameObject == null || !mb.m_gameObject.activeInHierarchy) return;
			mb.m_awoken = true;
			Message(mb, "Awake");
			if (!mb.m_destroyed && mb.enabled && mb.m_gameObject.activeInHierarchy && !mb.m_enableCalled) CallEnable(mb);
		}
		static void CallEnable(MonoBehaviour mb)
		{
			mb.m_enableCalled = true;
			Message(mb, "OnEnable");
			if (!mb.m_started && !s_startQueue.Contains(mb)) s_startQueue.Add(mb);
		}
		static void CallDisable(MonoBehaviour mb)
		{
			mb.m_enableCalled = false;
			Message(mb, "OnDisable");
		}

		internal static void BeginDefer() => s_deferDepth++;
		internal static void EndDefer()
		{
			if (--s_deferDepth > 0) return;
			while (s_deferred.Count > 0)
			{
				var l = s_deferred.ToArray(); s_deferred.Clear();
				foreach (var mb in l) Awaken(mb);
			}
		}

		internal static void ChangeActive(GameObject go, Action change)
		{
			var tree = Tree(go).ToArray();
			var before = tree.Select(g => g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < tree.Length; i++)
			{
				var g = tree[i]; bool now = g.activeInHierarchy;
				if (now == before[i] || g.m_destroyed) continue;
				foreach (var c in g.m_components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
					if (now)
					{
						if (!mb.m_awoken) { if (s_deferDepth == 0) Awaken(mb); }
						else if (mb.enabled && !mb.m_enableCalled) CallEnable(mb);
					}
					else
					{
						if (mb.m_enableCalled) CallDisable(mb);
						Coroutines.StopAll(mb);
					}
				}
			}
		}
		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (var c in go.m_transform.m_children.ToArray()) foreach (var g in Tree(c.m_gameObject)) yield return g;
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.m_awoken || mb.m_destroyed || !mb.m_gameObject.activeInHierarchy) return;
			if (mb.enabled && !mb.m_enableCalled) CallEnable(mb);
			else if (!mb.enabled && mb.m_enableCalled) CallDisable(mb);
		}

		internal static void SetSceneRecursive(Transform t, SceneManagement.SceneData s)
		{
			t.m_gameObject.m_scene = s;
			foreach (var c in t.m_children) SetSceneRecursive(c, s);
		}
		internal static void MarkDontDestroy(GameObject root)
		{
			if (root.m_transform.m_parent == null) SetSceneRecursive(root.m_transform, SceneManagement.SceneManager.DontDestroyScene);
		}
		internal static int RootIndex(Transform t)
		{
			int i = 0;
			foreach (var g in s_gameObjects)
			{
				if (g.m_destroyed || g.m_transform.m_parent != null || g.m_scene != t.m_gameObject.m_scene) continue;
				if (g == t.m_gameObject) return i;
				i++;
			}
			return -1;
		}

		// destroy
		internal static void QueueDestroy(Object o)
		{
			if (o.m_pendingDestroy) return;
			o.m_pendingDestroy = true; s_destroyQueue.Add(o);
		}
		internal static void ScheduleDestroy(Object o, float at) => s_timedDestroy.Add(new KeyValuePair<Object, float>(o, at));
		internal static void ProcessTimedDestroy()
		{
			if (s_timedDestroy.Count == 0) return;
			var due = s_timedDestroy.Where(p => p.Value <= Time.time).ToArray();
			foreach (var p in due) { s_timedDestroy.Remove(p); if (Object.IsAlive(p.Key)) QueueDestroy(p.Key); }
		}
		internal static void Sweep()
		{
			while (s_destroyQueue.Count > 0)
			{
				var l = s_destroyQueue.ToArray(); s_destroyQueue.Clear();
				foreach (var o in l) DestroyNow(o);
			}
			s_behaviours.RemoveAll(b => b.m_destroyed);
			s_gameObjects.RemoveAll(g => g.m_destroyed);
		}
		internal static void DestroyNow(Object o)
		{
			if (o.m_destroyed) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) ChangeActive(go, () => go.m_activeSelf = false);
				DestroyTree(go);
				go.m_transform.m_parent?.m_children.Remove(go.m_transform);
			}
			else if (o is Transform tr)
			{
				if (tr.m_gameObject != null && !tr.m_gameObject.m_destroyed) Debug.LogError("Can't destroy Transform component of '" + tr.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
				else o.m_destroyed = true;
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.m_enableCalled) CallDisable(mb);
					if (mb.m_awoken) Message(mb, "OnDestroy");
					Coroutines.StopAll(mb); Invokes.Cancel(mb, null);
				}
				c.m_gameObject?.m_components.Remove(c);
				c.m_destroyed = true;
			}
			else
			{
				if (o is ScriptableObject) { Message(o, "OnDisable"); Message(o, "OnDestroy"); }
				o.m_destroyed = true;
			}
		}
		static void DestroyTree(GameObject go)
		{
			foreach (var c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_destroyed)
				{
					if (mb.m_enableCalled) CallDisable(mb);
					if (mb.m_awoken) Message(mb, "OnDestroy");
					Coroutines.StopAll(mb); Invokes.Cancel(mb, null);
				}
			}
			foreach (var ch in go.m_transform.m_children.ToArray()) DestroyTree(ch.m_gameObject);
			foreach (var c in go.m_components) c.m_destroyed = true;
			go.m_destroyed = true;
		}

		// find
		internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
		{
			var gos = LiveGameObjects().Where(g => includeInactive || g.activeInHierarchy);
			if (typeof(GameObject).IsAssignableFrom(type)) return gos.Cast<Object>().ToArray();
			return gos.SelectMany(g => g.m_components.Where(c => type.IsInstanceOfType(c) && !c.m_destroyed)).Cast<Object>().ToArray();
		}
		internal static GameObject FindGameObject(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				bool rooted = name.StartsWith("/");
				var parts = name.Trim('/').Split(new[] { '/' }, 2);
				foreach (var g in LiveGameObjects())
				{
					if (!g.activeInHierarchy || g.name != parts[0] || (rooted && g.m_transform.m_parent != null)) continue;
					var t = parts.Length > 1 ? g.m_transform.Find(parts[1]) : g.m_transform;
					if (t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
				}
				return null;
			}
			return LiveGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		// messages
		static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
		static MethodInfo[] Methods(Type t, string name)
		{
			lock (s_methods)
			{
				if (s_methods.TryGetValue((t, name), out var r)) return r;
				var l = new List<MethodInfo>();
				for (var b = t; b != null && b != typeof(Object); b = b.BaseType)
					foreach (var m in b.GetMethods(kAll))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !l.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())) l.Add(m);
				return s_methods[(t, name)] = l.ToArray();
			}
		}
		internal static MethodInfo FindMethod(Type t, string name, object arg)
		{
			var ms = Methods(t, name);
			if (arg != null)
				foreach (var m in ms) { var p = m.GetParameters(); if (p.Length == 1 && p[0].ParameterType.IsInstanceOfType(arg)) return m; }
			foreach (var m in ms) if (m.GetParameters().Length == 0) return m;
			if (arg == null) foreach (var m in ms) return m;
			return null;
		}
		internal static bool HasMessage(Type t, string name) => Methods(t, name).Any(m => m.GetParameters().Length == 0);
		internal static object Invoke(object target, MethodInfo m, object arg)
		{
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1) args = new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); return null; }
		}
		// Calls a message method (no or one argument); an exception is logged, as the engine does.
		internal static object Message(object target, string name, object arg = null)
		{
			var m = FindMethod(target.GetType(), name, arg);
			if (m == null || (arg == null && m.GetParameters().Length != 0)) return null;
			try
			{
				var r = Invoke(target, m, arg);
				// Any message whose method returns IEnumerator starts a coroutine here, Awake
				// included, whereas Unity cannot run Awake as a coroutine.
				if (r is IEnumerator e && target is MonoBehaviour mb && !mb.m_destroyed) Coroutines.Start(mb, e, null);
				return r;
			}
			catch (Exception e) { Debug.LogException(e, target as Object); return null; }
		}
		internal static void SendMessage(GameObject[] targets, string name, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (var g in targets)
			{
				// Only destroyed objects are skipped, so inactive game objects still receive the
				// message here, while Unity sends no messages to inactive objects.
				if (g.m_destroyed) continue;
				foreach (var c in g.m_components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
					var m = FindMethod(mb.GetType(), name, value);
					if (m == null) continue;
					found = true;
					var r = Invoke(mb, m, value);
					if (r is IEnumerator e) Coroutines.Start(mb, e, null);
				}
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// instantiate
		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var srcGo = original as GameObject ?? (original as Component)?.m_gameObject;
			if (srcGo == null)
			{
				var fresh = NewRaw(original.GetType());
				map[original] = fresh;
				CopyFields(original, fresh, map, 0);
				fresh.name = original.name + "(Clone)";
				if (fresh is ScriptableObject) { Message(fresh, "Awake"); Message(fresh, "OnEnable"); }
				return fresh;
			}
			BeginDefer();
			GameObject root;
			try
			{
				root = CloneTree(srcGo, map);
				// A clone of an asset root is always made active here, whereas Unity keeps the
				// prefab's own active state, so an inactive prefab gives an inactive instance.
				if (srcGo.m_isAsset) root.m_activeSelf = true;
				foreach (var p in map.ToArray()) if (p.Key is Component) CopyFields(p.Key, p.Value, map, 0);
				root.name = srcGo.name + "(Clone)";
				var st = srcGo.m_transform; var rt = root.m_transform;
				if (st.m_parent != null && (parent == null || worldStays)) { rt.m_localPosition = st.position; rt.m_localRotation = st.rotation; rt.m_localScale = st.lossyScale; }
				if (parent != null) rt.SetParent(parent, worldStays);
				if (pos.HasValue) rt.position = pos.Value;
				if (rot.HasValue) rt.rotation = rot.Value;
			}
			finally { EndDefer(); }
			return original is GameObject ? root : map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, src.m_transform is RectTransform, true);
			go.m_activeSelf = src.m_activeSelf; go.layer = src.layer; go.tag = src.tag; go.isStatic = src.isStatic;
			map[src] = go; map[src.m_transform] = go.m_transform;
			foreach (var c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				var nc = CreateComponent(go, c.GetType());
				map[c] = nc;
				if (nc is MonoBehaviour mb) s_deferred.Add(mb);
			}
			foreach (var ch in src.m_transform.m_children)
			{
				var cg = CloneTree(ch.m_gameObject, map);
				cg.m_transform.m_parent = go.m_transform; go.m_transform.m_children.Add(cg.m_transform);
			}
			return go;
		}
		static Object NewRaw(Type t)
		{
			try { return (Object)Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { var o = (Object)RuntimeHelpers.GetUninitializedObject(t); o.m_id = Object.NextId(); return o; }
		}

		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
		static bool IsStub(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
		static FieldInfo[] CopyFieldsOf(Type type)
		{
			lock (s_fields)
			{
				if (s_fields.TryGetValue(type, out var r)) return r;
				var l = new List<FieldInfo>();
				for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(kAll))
					{
						if (f.IsNotSerialized || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
						if (IsStub(t) || ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && Serializable(f.FieldType, 0))) l.Add(f);
					}
				return s_fields[type] = l.ToArray();
			}
		}
		static bool Serializable(Type t, int depth)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (depth > 1) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType(), depth + 1);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], depth + 1);
			if (IsStub(t)) return true;
			return t.IsSerializable && !t.IsAbstract && !t.IsInterface && !typeof(IDictionary).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
		}
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in CopyFieldsOf(src.GetType())) f.SetValue(dst, CloneValue(f.GetValue(src), map, depth + 1));
		}
		static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal || v is Delegate || depth > 8) return v;
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var x in (IList)v) nl.Add(CloneValue(x, map, depth + 1));
				return nl;
			}
			if (v is IDictionary d && t.GetConstructor(Type.EmptyTypes) != null)
			{
				var nd = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in d) nd[e.Key] = CloneValue(e.Value, map, depth + 1);
				return nd;
			}
			if (t.IsValueType)
			{
				if (!IsStub(t) && !t.IsSerializable) return v;
				CopyFields(v, v, map, depth);
				return v;
			}
			if (!IsStub(t) && !t.IsSerializable) return v;
			object n;
			try { n = Activator.CreateInstance(t, true); } catch (MissingMethodException) { n = RuntimeHelpers.GetUninitializedObject(t); }
			CopyFields(v, n, map, depth);
			return n;
		}
	}
}
