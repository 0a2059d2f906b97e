/*
 * Merges the meshes of this object's active child renderers into one mesh on this object and
 * replaces their colliders with copies. CombineMeshes first calls Clear to undo an earlier
 * combine. It gathers the renderers, optionally drops every subtree under a Rigidbody, builds the
 * mesh and material list through MeshExtension.CombineMeshes, copies colliders under a holder
 * child and then hides the source objects. Clear reverses this by reactivating the hidden objects
 * and destroying the holder and this object's own filter and renderer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MeshCombiner : MonoBehaviour
{
	/// <summary>
	/// Name of the child that holds the collider copies; Clear and CombineMeshes look it up with
	/// the same literal.
	/// </summary>
	private const string COMBINED_MESH_COLL = "MeshCombinerColliders";

	/// <summary>
	/// Passed unchanged to MeshExtension.CombineMeshes; the inspector limits it to 0.008–0.012.
	/// </summary>
	[SerializeField]
	[Range(0.008f, 0.012f)]
	private float m_UVDistance = 0.008f;

	/// <summary>
	/// When set, renderers on or below any object with a Rigidbody are left out of the combine.
	/// </summary>
	[SerializeField]
	private bool m_IgnoreRigidbody = true;

	private void Awake()
	{
		// The component removes itself when play starts, so the combined result stays but this
		// component does not.
		Object.Destroy(this);
	}

	private T GetOrAddComponent<T>() where T : Component
	{
		T comp = GetComponent<T>();
		if (comp == null)
		{
			comp = base.gameObject.AddComponent<T>();
		}
		return comp;
	}

	/// <summary>
	/// Draws the second UV set of each submesh in turn for three seconds each, scaled by ten so the
	/// unit UV square spans ten world units; the white lines outline that square.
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
			int v0 = triangles[i];
			int v1 = triangles[i + 1];
			int v2 = triangles[i + 2];
			Debug.DrawLine(uv[v0] * 10f, uv[v1] * 10f, Color.green, duration);
			Debug.DrawLine(uv[v1] * 10f, uv[v2] * 10f, Color.green, duration);
			Debug.DrawLine(uv[v2] * 10f, uv[v0] * 10f, Color.green, duration);
		}
		Debug.DrawLine(new Vector2(0f, 0f), new Vector2(10f, 0f), Color.white, duration);
		Debug.DrawLine(new Vector2(10f, 0f), new Vector2(10f, 10f), Color.white, duration);
		Debug.DrawLine(new Vector2(10f, 10f), new Vector2(0f, 10f), Color.white, duration);
		Debug.DrawLine(new Vector2(0f, 10f), new Vector2(0f, 0f), Color.white, duration);
	}

	private bool isClamped(Vector2 v)
	{
		// Both bounds are inclusive, so 0 and 1 count as clamped.
		return v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f;
	}

	public void Clear()
	{
		MeshFilter ownFilter = GetComponent<MeshFilter>();
		MeshFilter[] childFilters = GetComponentsInChildren<MeshFilter>(includeInactive: true);
		foreach (MeshFilter meshFilter in childFilters)
		{
			// Skips this object's own filter, which holds the combined mesh.
			if (!(meshFilter == ownFilter))
			{
				meshFilter.gameObject.SetActive(true);
			}
		}
		// Destroying the holder removes the collider copies made by CopyColliders.
		Transform colliderHolder = base.transform.Find("MeshCombinerColliders");
		if ((bool)colliderHolder)
		{
			Object.DestroyImmediate(colliderHolder.gameObject);
		}
		Collider[] childColliders = GetComponentsInChildren<Collider>(includeInactive: true);
		foreach (Collider collider in childColliders)
		{
			// Only colliders without a Rigidbody are reactivated, matching CopyColliders, which
			// turns off only those.
			if (!(collider.attachedRigidbody != null))
			{
				collider.gameObject.SetActive(true);
			}
		}
		if (ownFilter != null)
		{
			Object.DestroyImmediate(ownFilter);
		}
		MeshRenderer ownRenderer = GetComponent<MeshRenderer>();
		if (ownRenderer != null)
		{
			Object.DestroyImmediate(ownRenderer);
		}
	}

	public void SaveMesh()
	{
		if (!Application.isPlaying)
		{
			MeshFilter meshFilter = GetOrAddComponent<MeshFilter>();
			// A mesh that is already assigned is kept; a rebuild needs a direct CombineMeshes
			// call.
			if (meshFilter.sharedMesh == null)
			{
				CombineMeshes();
			}
		}
	}

	/// <summary>
	/// Removes the T found on t and on each of its descendants from the list, depth-first;
	/// components not in the list are ignored.
	/// </summary>
	private static void RemoveAllChildrensFromList<T>(List<T> list, Transform t) where T : Component
	{
		T comp = t.GetComponent(typeof(T)) as T;
		if (comp != null)
		{
			list.Remove(comp);
		}
		for (int i = 0; i < t.childCount; i++)
		{
			RemoveAllChildrensFromList(list, t.GetChild(i));
		}
	}

	private static void RemoveAllRigidBodiesFromHierachy<T>(List<T> list, Transform obj) where T : Component
	{
		// A Rigidbody on obj drops its whole subtree and stops the descent there.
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
		// Clear reactivates objects hidden by an earlier combine, so the search below, which skips
		// inactive objects, finds them again.
		Clear();
		MeshFilter meshFilter = GetOrAddComponent<MeshFilter>();
		MeshRenderer meshRenderer = GetOrAddComponent<MeshRenderer>();
		List<MeshRenderer> renderers = new List<MeshRenderer>(GetComponentsInChildren<MeshRenderer>(includeInactive: false));
		// Drops this object's own renderer so it does not feed its own mesh back in.
		renderers.Remove(meshRenderer);
		if (m_IgnoreRigidbody)
		{
			RemoveAllRigidBodiesFromHierachy(renderers, base.transform);
		}
		meshFilter.sharedMesh = MeshExtension.CombineMeshes(renderers, out var materials, base.transform, m_UVDistance);
		meshRenderer.sharedMaterials = materials.ToArray();
		// A Rigidbody on this object keeps it non-static.
		base.gameObject.isStatic = GetComponent<Rigidbody>() == null;
		Transform colliderHolder = base.transform.Find("MeshCombinerColliders");
		if (!colliderHolder)
		{
			colliderHolder = new GameObject("MeshCombinerColliders").transform;
			colliderHolder.SetParent(base.transform, worldPositionStays: false);
		}
		// Colliders on this object itself are neither copied nor turned off.
		CopyColliders(base.gameObject, colliderHolder, turnOffColl: true, ignoreCollOnSrc: true);
		// Hiding comes last, after the colliders on these objects were copied.
		foreach (MeshRenderer childRenderer in renderers)
		{
			childRenderer.gameObject.SetActive(false);
		}
	}

	public static void CopyColliders(GameObject src, Transform parent, bool turnOffColl = true, bool ignoreCollOnSrc = false)
	{
		List<Collider> colliders = new List<Collider>(src.GetComponentsInChildren<Collider>(includeInactive: false));
		RemoveAllRigidBodiesFromHierachy(colliders, src.transform);
		Collider[] srcColliders = new Collider[0];
		if (ignoreCollOnSrc)
		{
			srcColliders = src.GetComponents<Collider>();
		}
		// Walks backwards; j stops where a collider of src itself matches, and such a match is
		// skipped.
		for (int i = colliders.Count - 1; i >= 0; i--)
		{
			int j;
			for (j = 0; j < srcColliders.Length && !(srcColliders[j] == colliders[i]); j++)
			{
			}
			if (j < srcColliders.Length)
			{
				continue;
			}
			// Colliders under a Rigidbody were removed above; any that still report one are logged
			// and skipped.
			if (colliders[i].attachedRigidbody != null)
			{
				Debug.LogError("Not possible.");
				continue;
			}
			GameObject colliderObject = colliders[i].gameObject;
			GameObject copyObject = new GameObject(colliderObject.name + "_Collider");
			Transform oldParent = colliderObject.transform.parent;
			// Unparenting keeps the world transform, so localScale briefly holds the world scale.
			// The copy takes it and keeps it when parented under parent, and then the source goes
			// back under its old parent.
			colliderObject.transform.parent = null;
			copyObject.transform.localScale = colliderObject.transform.localScale;
			copyObject.transform.SetParent(parent, worldPositionStays: true);
			colliderObject.transform.SetParent(oldParent, worldPositionStays: true);
			copyObject.transform.position = colliderObject.transform.position;
			copyObject.transform.rotation = colliderObject.transform.rotation;
			if (colliders[i] is BoxCollider)
			{
				// Only box, sphere and mesh colliders get a component on the copy, through an
				// AddComponent overload that takes the source collider.
				copyObject.AddComponent<BoxCollider>((BoxCollider)colliders[i]);
			}
			else if (colliders[i] is SphereCollider)
			{
				copyObject.AddComponent<SphereCollider>((SphereCollider)colliders[i]);
			}
			else if (colliders[i] is MeshCollider)
			{
				copyObject.AddComponent<MeshCollider>((MeshCollider)colliders[i]);
			}
			copyObject.layer = colliderObject.layer;
			copyObject.tag = colliderObject.tag;
			// This turns off the source's whole GameObject, not just its collider.
			if (turnOffColl)
			{
				colliderObject.SetActive(false);
			}
		}
	}
}
