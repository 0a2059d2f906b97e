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
		return (view != null) ? view.viewID : CNetworkView.InvalidNetworkID;
	}

	// 子(自身は含まない)から名前で探す。i_bRecursiveなら孫以下も深さ優先で探す
	public static GameObject FindInChildren(this GameObject i_GameObj, string i_Name, bool i_bRecursive)
	{
		if(i_GameObj == null) { return null; }
		Transform trans = i_GameObj.transform;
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

	public static T FindInChildrenAndGetComponent<T>(this GameObject i_GameObj, string i_Name, bool i_bRecursive) where T : Component
	{
		GameObject found = i_GameObj.FindInChildren(i_Name, i_bRecursive);
		return (found != null) ? found.GetComponent<T>() : null;
	}
}
