// Stand-in for Catlike Coding's OctahedronSphereCreator: a sphere mesh made by subdividing an octahedron and pushing its vertices out to the radius
using System.Collections.Generic;
using UnityEngine;

public static class OctahedronSphereCreator
{
	public static Mesh Create(int subdivisions, float radius)
	{
		subdivisions = Mathf.Clamp(subdivisions, 0, 6);
		var vertices = new List<Vector3> { Vector3.up, Vector3.left, Vector3.back, Vector3.right, Vector3.forward, Vector3.down };
		var triangles = new List<int> { 0, 2, 1, 0, 3, 2, 0, 4, 3, 0, 1, 4, 5, 1, 2, 5, 2, 3, 5, 3, 4, 5, 4, 1 };
		for (int s = 0; s < subdivisions; s++)
		{
			var midpoints = new Dictionary<long, int>();
			var next = new List<int>(triangles.Count * 4);
			for (int i = 0; i < triangles.Count; i += 3)
			{
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				int ab = Midpoint(vertices, midpoints, a, b), bc = Midpoint(vertices, midpoints, b, c), ca = Midpoint(vertices, midpoints, c, a);
				next.AddRange(new[] { a, ab, ca, ab, b, bc, ca, bc, c, ab, bc, ca });
			}
			triangles = next;
		}
		var points = new Vector3[vertices.Count];
		for (int i = 0; i < points.Length; i++)
			points[i] = vertices[i].normalized * radius;
		var mesh = new Mesh();
		mesh.name = "Octahedron Sphere";
		mesh.vertices = points;
		// Only vertices and triangles are set in this stub, where the real creator also fills in
		// normals, UVs and tangents.
		mesh.triangles = triangles.ToArray();
		return mesh;
	}

	static int Midpoint(List<Vector3> vertices, Dictionary<long, int> cache, int a, int b)
	{
		long key = a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
		if (!cache.TryGetValue(key, out int index))
		{
			index = vertices.Count;
			vertices.Add((vertices[a] + vertices[b]).normalized);
			cache[key] = index;
		}
		return index;
	}
}
