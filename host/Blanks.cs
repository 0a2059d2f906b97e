// The table's one rule for what a scene or prefab file would hold beyond what the table names: every serialized
// reference that nothing set gets a blank of its type, before Awake, as a deserialized scene leaves none unset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Blanks
	{
		// how deep blanks get blanks of their own
		const int kDepth = 5;
		const BindingFlags kFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly s_game = typeof(CSerializeUtility).Assembly;
		// a field of an abstract type gets the plainest concrete one
		static readonly Dictionary<Type, Type> s_concrete = new Dictionary<Type, Type>
		{
			{ typeof(Component), typeof(Transform) },
			{ typeof(UnityEngine.UI.Graphic), typeof(UnityEngine.UI.Image) }, { typeof(UnityEngine.UI.MaskableGraphic), typeof(UnityEngine.UI.Image) },
			{ typeof(UnityEngine.UI.Selectable), typeof(UnityEngine.UI.Button) }, { typeof(Renderer), typeof(MeshRenderer) },
			{ typeof(Collider), typeof(BoxCollider) },
		};

		// explicit shapes: what a component of a type (or of a type derived from it) holds beyond blanks, such as
		// the children its code finds or the items of an array; a shape sets its fields before the rule fills the rest
		static readonly Dictionary<Type, Action<Component>> s_shapes = new Dictionary<Type, Action<Component>>();
		public static void Shape<T>(Action<T> shape) where T : Component => s_shapes[typeof(T)] = c => shape((T)c);

		// fields of one component that its shape leaves empty, as a scene file leaves an inspector reference unset
		static readonly HashSet<(object, string)> s_kept = new HashSet<(object, string)>();
		public static void Keep(Component c, params string[] fields) { foreach (string f in fields) s_kept.Add((c, f)); }

		// the roots being filled: a reference to a game class that one of them holds is to that one, as in a scene file
		static GameObject[] s_roots;

		// fills the serialized references of every component in the trees under roots; the game's own
		// components only (the engine's components keep what the engine gives them)
		public static void Fill(params GameObject[] roots)
		{
			SceneTable.Extend();
			// a shape may fill a part of its own (nested): the outer roots stay
			var outer = s_roots;
			s_roots = roots;
			try { foreach (var root in roots) Fill(root, 0); }
			finally { s_roots = outer; }
		}

		static void Fill(GameObject root, int depth)
		{
			foreach (var c in root.GetComponentsInChildren<Component>(true).ToArray())
			{
				var chain = new List<Type>();
				for (var t = c.GetType(); t != null && t.Assembly == s_game; t = t.BaseType) chain.Insert(0, t);
				foreach (var t in chain) if (s_shapes.TryGetValue(t, out var shape)) shape(c);
				FillFields(c, c.gameObject, depth);
			}
		}

		static void FillFields(object o, GameObject owner, int depth)
		{
			for (var t = o.GetType(); t != null && t.Assembly == s_game; t = t.BaseType)
				foreach (var f in t.GetFields(kFields))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || s_kept.Contains((o, f.Name))) continue;
					object cur = f.GetValue(o);
					// a serializable class the code made itself gets its fields as a deserialized one would
					if (cur != null && IsSerializable(cur.GetType()) && depth < kDepth) FillFields(cur, Group(owner, Name(f.Name)), depth + 1);
					if (!(cur is null)) continue;
					var v = Blank(f.FieldType, Name(f.Name), owner, depth);
					if (v != null) f.SetValue(o, v);
				}
		}

		// the object's name for a field: m_StartButton, mStartButton, _StartButton -> StartButton
		static string Name(string field)
		{
			if (field.StartsWith("m_")) return field.Substring(2);
			if (field.Length > 1 && field[0] == 'm' && char.IsUpper(field[1])) return field.Substring(1);
			return field.TrimStart('_');
		}

		static object Blank(Type type, string name, GameObject owner, int depth)
		{
			if (type == typeof(string)) return "";
			if (type.IsArray) return type.GetArrayRank() == 1 ? Array.CreateInstance(type.GetElementType(), 0) : null;
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				if (type.IsAbstract || depth >= kDepth) return null;
				var so = ScriptableObject.CreateInstance(type);
				so.name = name;
				FillFields(so, null, depth + 1);
				return so;
			}
			if (type == typeof(GameObject)) return owner != null && depth < kDepth ? Child(owner, name, IsUi(owner, type)).gameObject : null;
			if (typeof(Component).IsAssignableFrom(type))
			{
				var root = type.Assembly == s_game ? s_roots?.Select(r => r.GetComponent(type)).FirstOrDefault(c => c != null) : null;
				if (root != null) return root;
				if (type.IsAbstract && !s_concrete.TryGetValue(type, out type)) return null;
				if (owner == null || depth >= kDepth) return null;
				var go = Child(owner, name, IsUi(owner, type)).gameObject;
				var c = go.GetComponent(type) ?? go.AddComponent(type);
				// a dropdown as the engine makes one shows its choice in a label
				if (c is UnityEngine.UI.Dropdown d && d.captionText == null) d.captionText = Add<UnityEngine.UI.Text>(go, "Label");
				// and an input field its placeholder
				if (c is UnityEngine.UI.InputField f && f.placeholder == null) f.placeholder = Add<UnityEngine.UI.Text>(go, "Placeholder");
				Fill(go, depth + 1);
				// a message window starts hidden; its Open shows it
				if (c is AUIMessageWin) go.SetActive(false);
				return c;
			}
			// a serializable class of the game's: a deserialized scene holds one, with its own fields
			if (IsSerializable(type) && type.GetConstructor(Type.EmptyTypes) != null && depth < kDepth)
			{
				var o = Activator.CreateInstance(type);
				FillFields(o, Group(owner, name), depth + 1);
				return o;
			}
			return null;
		}

		// a serializable class's objects under a child named for its field, so that two of them share none
		static GameObject Group(GameObject owner, string name) => owner != null ? Child(owner, name, owner.transform is RectTransform).gameObject : null;

		static bool IsSerializable(Type type) => type.IsClass && type.Assembly == s_game && type.IsSerializable && !type.IsAbstract && !typeof(UnityEngine.Object).IsAssignableFrom(type)
			&& !typeof(Delegate).IsAssignableFrom(type) && !typeof(IDictionary).IsAssignableFrom(type);

		static bool IsUi(GameObject owner, Type type) => owner.transform is RectTransform || IsUi(type);
		public static bool IsUi(Type type) =>
			typeof(RectTransform).IsAssignableFrom(type) || typeof(UnityEngine.EventSystems.UIBehaviour).IsAssignableFrom(type)
			|| type == typeof(Canvas) || type == typeof(CanvasGroup) || type.Name.StartsWith("CUI") || typeof(AUIMessageWin).IsAssignableFrom(type);

		// a child at path holding T
		public static T Add<T>(GameObject parent, string path) where T : Component
		{
			var go = Child(parent, path, true).gameObject;
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		// a serialized field by name, also private and inherited
		public static FieldInfo Field(Type type, string name)
		{
			for (var t = type; t != null; t = t.BaseType)
				if (t.GetField(name, kFields) is FieldInfo f) return f;
			throw new MissingFieldException(type.Name, name);
		}
		public static void Set(object o, string field, object value) => Field(o.GetType(), field).SetValue(o, value);
		public static void SetIfNull(object o, string field, object value)
		{
			var f = Field(o.GetType(), field);
			if (f.GetValue(o) is null) f.SetValue(o, value);
		}

		// a child object named name (a path "a/b" makes the missing steps), with a RectTransform when ui
		public static Transform Child(GameObject parent, string name, bool ui = true)
		{
			Transform t = parent.transform;
			foreach (string step in name.Split('/'))
			{
				Transform next = t.Find(step);
				if (next == null)
				{
					var go = ui ? new GameObject(step, typeof(RectTransform)) : new GameObject(step);
					go.transform.SetParent(t, false);
					next = go.transform;
				}
				t = next;
			}
			return t;
		}
	}
}
