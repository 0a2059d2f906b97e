// Stand-in for the Unity engine: JsonUtility (public and [SerializeField] fields, real)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static IEnumerable<FieldInfo> Fields(Type t)
		{
			var chain = new List<Type>();
			for (var b = t; b != null && b != typeof(object) && b != typeof(Object) && b != typeof(MonoBehaviour) && b != typeof(ScriptableObject) && b != typeof(Behaviour) && b != typeof(Component); b = b.BaseType) chain.Insert(0, b);
			foreach (var b in chain)
				foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Supported(f.FieldType)) yield return f;
		}
		static bool Supported(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Supported(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Supported(t.GetGenericArguments()[0]);
			if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
			return t.IsSerializable && !typeof(IDictionary).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
		}

		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			var node = ToNode(obj, obj.GetType(), 0);
			return node.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
		}
		static JsonNode ToNode(object v, Type t, int depth)
		{
			if (v == null) return t == typeof(string) ? JsonValue.Create("") : (t.IsArray || IsList(t)) ? new JsonArray() : (typeof(Object).IsAssignableFrom(t) ? new JsonObject { ["instanceID"] = 0 } : (depth < 10 && !t.IsAbstract ? ToNode(New(t), t, depth + 1) : new JsonObject()));
			if (v is string s) return JsonValue.Create(s);
			if (v is bool b) return JsonValue.Create(b);
			if (t.IsEnum || v is Enum) return JsonValue.Create(Convert.ToInt64(v));
			if (v is float f) return JsonValue.Create(f);
			if (v is double d) return JsonValue.Create(d);
			if (t.IsPrimitive) return JsonValue.Create(Convert.ToDecimal(v));
			if (v is Object uo && !(v is ScriptableObject && depth == 0) && !(v is Component && depth == 0)) return new JsonObject { ["instanceID"] = uo.GetInstanceID() };
			if (v is IList l && (t.IsArray || IsList(t)))
			{
				var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var a = new JsonArray(); foreach (var x in l) a.Add(ToNode(x, et, depth + 1)); return a;
			}
			var o = new JsonObject();
			if (depth > 10) return o;
			(v as ISerializationCallbackReceiver)?.OnBeforeSerialize();
			foreach (var fi in Fields(v.GetType())) o[fi.Name] = ToNode(fi.GetValue(v), fi.FieldType, depth + 1);
			return o;
		}
		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		static object New(Type t)
		{
			if (t.IsValueType) return Activator.CreateInstance(t);
			try { return Activator.CreateInstance(t, true); } catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			if (typeof(MonoBehaviour).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			// Malformed text throws System.Text.Json's own exception here, not the
			// ArgumentException that Unity gives.
			var node = JsonNode.Parse(json);
			if (!(node is JsonObject)) throw new ArgumentException("JSON must represent an object type.");
			// A ScriptableObject type is created and filled here, whereas Unity's FromJson rejects
			// types derived from UnityEngine.Object and leaves them to FromJsonOverwrite.
			var obj = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : New(type);
			// as the engine's serializer, a new object's lists and arrays that the text leaves out are empty, not null
			foreach (var f in Fields(type))
				if (f.GetValue(obj) == null && (f.FieldType.IsArray || IsList(f.FieldType))) f.SetValue(obj, FromNode(new JsonArray(), f.FieldType, null));
			Fill(obj, (JsonObject)node);
			return obj;
		}
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
			if (JsonNode.Parse(json) is JsonObject o) Fill(objectToOverwrite, o);
		}
		static void Fill(object obj, JsonObject o)
		{
			foreach (var f in Fields(obj.GetType()))
				if (o.TryGetPropertyValue(f.Name, out var n)) f.SetValue(obj, FromNode(n, f.FieldType, f.GetValue(obj)));
			(obj as ISerializationCallbackReceiver)?.OnAfterDeserialize();
		}
		static object FromNode(JsonNode n, Type t, object existing)
		{
			try
			{
				if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
				if (t == typeof(string)) return n is JsonValue sv && sv.TryGetValue(out string s) ? s : n.ToJsonString();
				if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(Number(n)));
				if (t == typeof(bool)) return n.GetValueKind() == JsonValueKind.True || (n.GetValueKind() == JsonValueKind.Number && Number(n) != 0);
				if (t.IsPrimitive) return Convert.ChangeType(Number(n), t, CultureInfo.InvariantCulture);
				if (typeof(Object).IsAssignableFrom(t)) return existing;
				if (t.IsArray || IsList(t))
				{
					var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
					var items = n is JsonArray a ? a.Select(x => FromNode(x, et, null)).ToList() : new List<object>();
					if (t.IsArray) { var arr = Array.CreateInstance(et, items.Count); for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i); return arr; }
					var l = (IList)Activator.CreateInstance(t); foreach (var x in items) l.Add(x); return l;
				}
				if (n is JsonObject jo) { var obj = existing ?? New(t); Fill(obj, jo); return obj; }
				return existing;
			}
			catch (Exception) { return existing; }
		}
		static double Number(JsonNode n)
		{
			if (n is JsonValue v)
			{
				if (v.TryGetValue(out double d)) return d;
				if (v.TryGetValue(out string s) && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
				if (v.TryGetValue(out bool b)) return b ? 1 : 0;
			}
			return 0;
		}
	}
}
