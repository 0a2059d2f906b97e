/*
 * Extension helpers for GameObjects and Components. The Component overloads forward to their
 * gameObject. The name search works by recursion, and copying a component's settings works by
 * reflection.
 */
using System.Reflection;
using UnityEngine;

public static class CGameObjectExtension
{
	public static T GetOrAddComponent<T>(this GameObject i_GameObj) where T : Component
	{
		T comp = i_GameObj.GetComponent<T>();
		return (comp != null) ? comp : i_GameObj.AddComponent<T>();
	}

	public static T GetOrAddComponent<T>(this Component i_Comp) where T : Component
	{
		return i_Comp.gameObject.GetOrAddComponent<T>();
	}

	public static CNetworkView GetNetworkView(this GameObject i_GameObj)
	{
		return i_GameObj.GetComponent<CNetworkView>();
	}

	// ネットワークID(ビューが無ければ無効値)
	public static int GetNetworkID(this GameObject i_GameObj)
	{
		CNetworkView view = (i_GameObj != null) ? i_GameObj.GetComponent<CNetworkView>() : null;
		// A null object or one without a view gives CNetworkView.InvalidNetworkID instead of
		// throwing.
		return (view != null) ? view.viewID : CNetworkView.InvalidNetworkID;
	}

	// 子(自身は含まない)から名前で探す。i_bRecursiveなら孫以下も深さ優先で探す
	public static GameObject FindInChildren(this GameObject i_GameObj, string i_Name, bool i_bRecursive = true)
	{
		if(i_GameObj == null) { return null; }
		Transform trans = i_GameObj.transform;
		// The search is pre-order depth-first: a child's name is tested before its subtree, and
		// its subtree before the next sibling, so the first match in that order wins.
		for(int i = 0; i < trans.childCount; ++i) {
			Transform child = trans.GetChild(i);
			if(child.name == i_Name) { return child.gameObject; }
			if(i_bRecursive) {
				GameObject found = child.gameObject.FindInChildren(i_Name, true);
				if(found != null) { return found; }
			}
		}
		return null;
	}

	// インターフェースで部品を探す
	public static T GetInterfaceComponent<T>(this GameObject i_GameObj) where T : class
	{
		return i_GameObj.GetComponent<T>();
	}

	public static T GetInterfaceComponent<T>(this Component i_Comp) where T : class
	{
		return i_Comp.GetComponent<T>();
	}

	public static void DestroyChildren(this Transform i_Trans)
	{
		// Object.Destroy takes effect at the end of the frame, so childCount does not drop while
		// this loop runs.
		for(int i = i_Trans.childCount - 1; i >= 0; --i) {
			Object.Destroy(i_Trans.GetChild(i).gameObject);
		}
	}

	// 部品を追加し、i_Sourceの設定(シリアライズされる値)を写す
	public static T AddComponent<T>(this GameObject i_GameObj, T i_Source) where T : Component
	{
		T comp = i_GameObj.AddComponent<T>();
		if(i_Source == null) { return comp; }
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		// Walks from the source's runtime type toward its bases, copying the public and
		// SerializeField fields declared at each level. It stops at the first type from Unity's
		// own Component assembly.
		for(System.Type type = i_Source.GetType(); type != null && type.Assembly != typeof(Component).Assembly; type = type.BaseType) {
			foreach(FieldInfo field in type.GetFields(flags)) {
				if(field.IsPublic || field.IsDefined(typeof(SerializeField), false)) { field.SetValue(comp, field.GetValue(i_Source)); }
			}
		}
		// Next, for engine types from T up to but not including Behaviour and Component, copies
		// every readable, writable, non-indexed public property.
		for(System.Type type = typeof(T); type != null && type.Assembly == typeof(Component).Assembly && type != typeof(Component) && type != typeof(Behaviour); type = type.BaseType) {
			foreach(PropertyInfo prop in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
				if(prop.CanRead && prop.CanWrite && prop.GetIndexParameters().Length == 0) { prop.SetValue(comp, prop.GetValue(i_Source)); }
			}
		}
		return comp;
	}

	public static GameObject FindInChildren(this Component i_Comp, string i_Name, bool i_bRecursive = true)
	{
		return i_Comp.gameObject.FindInChildren(i_Name, i_bRecursive);
	}

	public static T FindInChildrenAndGetComponent<T>(this GameObject i_GameObj, string i_Name, bool i_bRecursive) where T : Component
	{
		GameObject found = i_GameObj.FindInChildren(i_Name, i_bRecursive);
		return (found != null) ? found.GetComponent<T>() : null;
	}
}
