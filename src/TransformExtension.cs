/*
 * Extension helpers that walk a Transform's parent chain to build a local-to-ancestor matrix, test
 * ancestry, find a component on the transform or an ancestor, and find the root.
 */
using UnityEngine;

public static class TransformExtension
{
	public static Matrix4x4 GetTRSMatrix(this Transform children, Transform i_Parent = null)
	{
		Matrix4x4 matrix4x = Matrix4x4.identity;
		Transform transform = children;
		do
		{
			// Each parent's TRS is multiplied on the left, so the product maps the start's local
			// space into i_Parent's space, or into world space when i_Parent is null or not an
			// ancestor.
			matrix4x = Matrix4x4.TRS(transform.localPosition, transform.localRotation, transform.localScale) * matrix4x;
			transform = transform.parent;
		}
		while (transform != null && transform != i_Parent);
		return matrix4x;
	}

	public static bool IsChildren(this Transform t, Transform parent)
	{
		Transform parent2 = t.parent;
		if (parent2 == null)
		{
			return false;
		}
		if (parent2 == parent)
		{
			return true;
		}
		return IsChildren(parent2, parent);
	}

	public static bool HasParentWithComponent<T>(this Transform t) where T : Component
	{
		T component = t.GetComponent<T>();
		if (component != null)
		{
			return true;
		}
		Transform parent = t.parent;
		if (parent == null)
		{
			return false;
		}
		return HasParentWithComponent<T>(parent);
	}

	public static Transform GetRoot(this Transform t)
	{
		if (t == null)
		{
			return t;
		}
		while (true)
		{
			Transform parent = t.parent;
			if (parent == null)
			{
				break;
			}
			t = parent;
		}
		return t;
	}
}
