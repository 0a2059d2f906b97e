using System.Collections.Generic;
using UnityEngine;

public static class ProjectilHelper
{
	/// <summary>
	/// Points of a quadratic Bezier arc from i_Start to i_End whose control point is raised
	/// i_Height above their middle; i_Count segments give i_Count + 1 points, both ends included.
	/// </summary>
	public static List<Vector3> CreateBelzierPath(Vector3 i_Start, Vector3 i_End, float i_Height, int i_Count)
	{
		int nCount = Mathf.Max(1, i_Count);
		Vector3 vControl = (i_Start + i_End) * 0.5f + Vector3.up * i_Height;
		List<Vector3> path = new List<Vector3>(nCount + 1);
		for (int i = 0; i <= nCount; ++i) {
			float t = (float)i / nCount;
			float u = 1.0f - t;
			path.Add(u * u * i_Start + 2.0f * u * t * vControl + t * t * i_End);
		}
		return path;
	}
}
