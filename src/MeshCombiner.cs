using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Removes itself when play starts. Combining happens through CombineMeshes or SaveMesh.
/// </summary>
public class MeshCombiner : MonoBehaviour
{
	private const string COMBINED_MESH_COLL = "MeshCombinerColliders";

	[SerializeField]
	[Range(0.008f, 0.012f)]
	private float m_UVDistance = 0.008f;

	[SerializeField]
	private bool m_IgnoreRigidbody = true;

	private void Awake()
	{
		Object.Destroy(this);
	}

	private T GetOrAddComponent<T>() where T : Component
	{
		T val = GetComponent<T>();
		if (val == null)
		{
			val = base.gameObject.AddComponent<T>();
		}
		return val;
	}

	/// <summary>
	/// Debug aid: draws each submesh's uv2 scaled by 10 inside a 10×10 square, showing one submesh
	/// every 3 seconds.
	/// </summary>
	private IEnumerator DrawAllUV()
	{
		MeshFilter mf = GetOrAddComponent<MeshFilter>();
		for (int m = 0; m < mf.mesh.subMeshCount; m++)
		{
			Mesh mesh = mf.mesh.GetSubmesh(m);
			DrawMeshUV2(mesh, 3f, m);
			yield return new WaitForSeconds(3f);
		}
	}

	private void DrawMeshUV2(Mesh mesh, float duration, int index)
	{
		Vector2[] uv = mesh.uv2;
		int[] triangles = mesh.triangles;
		for (int i = 0; i < triangles.Length; i += 3)
		{
			int num = triangles[i];
			int num2 = triangles[i + 1];
			int num3 = triangles[i + 2];
			Debug.DrawLine(uv[num] * 10f, uv[num2] * 10f, Color.green, duration);
			Debug.DrawLine(uv[num2] * 10f, uv[num3] * 10f, Color.green, duration);
			Debug.DrawLine(uv[num3] * 10f, uv[num] * 10f, Color.green, duration);
		}
		Debug.DrawLine(new Vector2(0f, 0f), new Vector2(10f, 0f), Color.white, duration);
		Debug.DrawLine(new Vector2(10f, 0f), new Vector2(10f, 10f), Color.white, duration);
		Debug.DrawLine(new Vector2(10f, 10f), new Vector2(0f, 10f), Color.white, duration);
		Debug.DrawLine(new Vector2(0f, 10f), new Vector2(0f, 0f), Color.white, duration);
	}

	private bool isClamped(Vector2 v)
	{
		return v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f;
	}

	/// <summary>
	/// Undoes CombineMeshes. It reactivates child meshes, deletes the collider holder and removes
	/// this object's own filter and renderer.
	/// </summary>
	public void Clear()
	{
		MeshFilter component = GetComponent<MeshFilter>();
		MeshFilter[] componentsInChildren = GetComponentsInChildren<MeshFilter>(includeInactive: true);
		foreach (MeshFilter meshFilter in componentsInChildren)
		{
			if (!(meshFilter == component))
			{
				meshFilter.gameObject.SetActive(true);
			}
		}
		Transform transform = base.transform.Find("MeshCombinerColliders");
		if ((bool)transform)
		{
			Object.DestroyImmediate(transform.gameObject);
		}
		Collider[] componentsInChildren2 = GetComponentsInChildren<Collider>(includeInactive: true);
		foreach (Collider collider in componentsInChildren2)
		{
			// Colliders under a Rigidbody are skipped, because CopyColliders never deactivated
			// them.
			if (!(collider.attachedRigidbody != null))
			{
				collider.gameObject.SetActive(true);
			}
		}
		if (component != null)
		{
			Object.DestroyImmediate(component);
		}
		MeshRenderer component2 = GetComponent<MeshRenderer>();
		if (component2 != null)
		{
			Object.DestroyImmediate(component2);
		}
	}

	/// <summary>
	/// Runs only outside play mode and only while no mesh is assigned, so an existing combined mesh
	/// is kept.
	/// </summary>
	public void SaveMesh()
	{
		if (!Application.isPlaying)
		{
			MeshFilter orAddComponent = GetOrAddComponent<MeshFilter>();
			if (orAddComponent.sharedMesh == null)
			{
				CombineMeshes();
			}
		}
	}

	private static void RemoveAllChildrensFromList<T>(List<T> list, Transform t) where T : Component
	{
		T val = t.GetComponent(typeof(T)) as T;
		if (val != null)
		{
			list.Remove(val);
		}
		for (int i = 0; i < t.childCount; i++)
		{
			RemoveAllChildrensFromList(list, t.GetChild(i));
		}
	}

	/// <summary>
	/// Once a Rigidbody is found, the whole subtree below it, including obj itself, is pruned from
	/// the list.
	/// </summary>
	private static void RemoveAllRigidBodiesFromHierachy<T>(List<T> list, Transform obj) where T : Component
	{
		if ((bool)obj.GetComponent<Rigidbody>())
		{
			RemoveAllChildrensFromList(list, obj);
			return;
		}
		for (int i = 0; i < obj.childCount; i++)
		{
			RemoveAllRigidBodiesFromHierachy(list, obj.GetChild(i));
		}
	}

	public void CombineMeshes()
	{
		Clear();
		MeshFilter orAddComponent = GetOrAddComponent<MeshFilter>();
		MeshRenderer orAddComponent2 = GetOrAddComponent<MeshRenderer>();
		// Only active renderers are merged. This object's own renderer is removed so the merge
		// never includes its own output.
		List<MeshRenderer> list = new List<MeshRenderer>(GetComponentsInChildren<MeshRenderer>(includeInactive: false));
		list.Remove(orAddComponent2);
		if (m_IgnoreRigidbody)
		{
			RemoveAllRigidBodiesFromHierachy(list, base.transform);
		}
		orAddComponent.sharedMesh = MeshExtension.CombineMeshes(list, out var materials, base.transform, m_UVDistance);
		orAddComponent2.sharedMaterials = materials.ToArray();
		// The root is marked static only when it has no Rigidbody.
		base.gameObject.isStatic = GetComponent<Rigidbody>() == null;
		Transform transform = base.transform.Find("MeshCombinerColliders");
		if (!transform)
		{
			transform = new GameObject("MeshCombinerColliders").transform;
			transform.SetParent(base.transform, worldPositionStays: false);
		}
		// Colliders must be copied before the sources are deactivated.
		// GetComponentsInChildren(false) skips inactive objects, so reversing the order would miss
		// them.
		CopyColliders(base.gameObject, transform, turnOffColl: true, ignoreCollOnSrc: true);
		foreach (MeshRenderer item in list)
		{
			item.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Copies each active collider outside Rigidbody subtrees onto a new object under parent, at
	/// the same world pose. Only Box, Sphere and Mesh colliders get a component.
	/// </summary>
	public static void CopyColliders(GameObject src, Transform parent, bool turnOffColl = true, bool ignoreCollOnSrc = false)
	{
		List<Collider> list = new List<Collider>(src.GetComponentsInChildren<Collider>(includeInactive: false));
		RemoveAllRigidBodiesFromHierachy(list, src.transform);
		Collider[] array = new Collider[0];
		if (ignoreCollOnSrc)
		{
			array = src.GetComponents<Collider>();
		}
		for (int num = list.Count - 1; num >= 0; num--)
		{
			int num2;
			// Linear search. A collider found on src itself is skipped.
			for (num2 = 0; num2 < array.Length && !(array[num2] == list[num]); num2++)
			{
			}
			if (num2 < array.Length)
			{
				continue;
			}
			if (list[num].attachedRigidbody != null)
			{
				Debug.LogError("Not possible.");
				continue;
			}
			GameObject gameObject = list[num].gameObject;
			GameObject gameObject2 = new GameObject(gameObject.name + "_Collider");
			Transform parent2 = gameObject.transform.parent;
			// Detaching makes localScale equal the world scale. The copy takes it and then keeps
			// it when reparented with worldPositionStays, after which the source goes back to its
			// old parent.
			gameObject.transform.parent = null;
			gameObject2.transform.localScale = gameObject.transform.localScale;
			gameObject2.transform.SetParent(parent, worldPositionStays: true);
			gameObject.transform.SetParent(parent2, worldPositionStays: true);
			gameObject2.transform.position = gameObject.transform.position;
			gameObject2.transform.rotation = gameObject.transform.rotation;
			if (list[num] is BoxCollider)
			{
				gameObject2.AddComponent<BoxCollider>((BoxCollider)list[num]);
			}
			else if (list[num] is SphereCollider)
			{
				gameObject2.AddComponent<SphereCollider>((SphereCollider)list[num]);
			}
			else if (list[num] is MeshCollider)
			{
				gameObject2.AddComponent<MeshCollider>((MeshCollider)list[num]);
			}
			gameObject2.layer = gameObject.layer;
			gameObject2.tag = gameObject.tag;
			if (turnOffColl)
			{
				// Deactivating hides the whole GameObject, including its renderer and children.
				gameObject.SetActive(false);
			}
		}
	}
}
