/*
 * Small static helpers for wrapping numbers, layer-mask tests, depth-first child lookup by name
 * and counting enum values.
 */
using System;
using UnityEngine;

public static class ToolBox
{
	public static int mod(int x, int m)
	{
		// For positive m the result lies in [0, m) even when x is negative; mod(-1, 3) is (-1 + 3)
		// % 3 = 2.
		return (x % m + m) % m;
	}

	public static float repeat(float x, float m)
	{
		return Mathf.Repeat(Mathf.Repeat(x, m) + m, m);
	}

	public static bool isLayerInMask(this int layer, int mask)
	{
		return (mask & (1 << layer)) != 0;
	}

	public static Transform FindChildInHierarchy(string name, Transform parent)
	{
		int childCount = parent.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
			{
				return child;
			}
			Transform transform = FindChildInHierarchy(name, child);
			if (transform != null)
			{
				return transform;
			}
		}
		return null;
	}

	public static int GetEnumLength(Type enumType)
	{
		return Enum.GetValues(enumType).Length;
	}
}
