/*
 * Clips polygons against a set of planes with the Sutherland–Hodgman method, working on plain
 * points, on mesh vertices by position, or on one UV channel of those vertices. Each plane keeps
 * the half-space where the dot of its normal with a point is at most its distance. Vertice carries
 * a position with its normal, tangent, color and four UV channels. Its interpolating constructors
 * build the new corner where a clipped edge crosses a plane, so every attribute follows the cut,
 * and AddTo writes a result back into a MeshExtension.Vertices buffer.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClipPlane
{
	public class Vertice
	{
		private Vector3 m_Vertex;

		/// <summary>
		/// Always four entries, one per UV channel; channels the source mesh lacks stay zero.
		/// </summary>
		private Vector2[] m_UV;

		private Vector3 m_Normal;

		private Vector4 m_Tangent;

		private Color32 m_Color;

		public Vector2[] uv => m_UV;

		public Vector3 vertex => m_Vertex;

		public Vector3 normal => m_Normal;

		/// <summary>
		/// Builds a crossing point for ClipUV. The given uv lies on channel uvIndex of edge v1→v2,
		/// and its projection onto that edge, clamped to the edge, gives the fraction that blends
		/// every other attribute. Example: channel (0,0) to (2,0) with uv (0.5,0) gives fraction
		/// 0.5/2 = 0.25.
		/// </summary>
		public Vertice(Vector2 uv, Vertice v1, Vertice v2, int uvIndex = 0)
		{
			m_UV = new Vector2[4];
			Vector2 edge = v2.m_UV[uvIndex] - v1.m_UV[uvIndex];
			float edgeLength = edge.magnitude;
			Vector2 edgeDirection = edge / edgeLength;
			float fraction = Mathf.Clamp(Vector3.Dot(uv - v1.m_UV[uvIndex], edgeDirection), 0f, edgeLength) / edgeLength;
			for (int i = 0; i < 4; i++)
			{
				if (uvIndex == i)
				{
					// The clipped channel takes the exact intersection instead of a lerp.
					m_UV[i] = uv;
				}
				else
				{
					m_UV[i] = Vector2.Lerp(v1.m_UV[i], v2.m_UV[i], fraction);
				}
			}
			m_Vertex = Vector3.Lerp(v1.vertex, v2.vertex, fraction);
			// Renormalized because a lerp between two unit vectors is shorter than one.
			m_Normal = Vector3.Lerp(v1.m_Normal, v2.m_Normal, fraction).normalized;
			m_Tangent = Vector4.Lerp(v1.m_Tangent, v2.m_Tangent, fraction);
			m_Color = Color32.Lerp(v1.m_Color, v2.m_Color, fraction);
		}

		/// <summary>
		/// Reads one vertex; channels the mesh lacks keep their default zero values.
		/// </summary>
		public Vertice(MeshExtension.Vertices vertices, int index)
		{
			m_Vertex = vertices.vertex(index);
			m_UV = new Vector2[4];
			for (int i = 0; i < 4; i++)
			{
				if (vertices.hasUVs(i))
				{
					m_UV[i] = vertices.uv(i, index);
				}
			}
			if (vertices.hasNormals())
			{
				m_Normal = vertices.normal(index);
			}
			if (vertices.hasTangents())
			{
				m_Tangent = vertices.tangent(index);
			}
			if (vertices.hasColors())
			{
				m_Color = vertices.color(index);
			}
		}

		/// <summary>
		/// Same blending as the UV constructor, but the fraction comes from projecting the position
		/// onto v1→v2; ClipTriangle uses it.
		/// </summary>
		public Vertice(Vector3 vert, Vertice v1, Vertice v2)
		{
			m_Vertex = vert;
			Vector3 edge = v2.m_Vertex - v1.m_Vertex;
			float edgeLength = edge.magnitude;
			Vector3 edgeDirection = edge / edgeLength;
			float fraction = Mathf.Clamp(Vector3.Dot(vert - v1.m_Vertex, edgeDirection), 0f, edgeLength) / edgeLength;
			m_UV = new Vector2[4];
			for (int i = 0; i < 4; i++)
			{
				m_UV[i] = Vector2.Lerp(v1.m_UV[i], v2.m_UV[i], fraction);
			}
			m_Normal = Vector3.Lerp(v1.m_Normal, v2.m_Normal, fraction).normalized;
			m_Tangent = Vector4.Lerp(v1.m_Tangent, v2.m_Tangent, fraction);
			m_Color = Color32.Lerp(v1.m_Color, v2.m_Color, fraction);
		}

		/// <summary>
		/// Normal, tangent, color and UVs stay zero until the setters fill them.
		/// </summary>
		public Vertice(Vector3 vert)
		{
			m_Vertex = vert;
			m_UV = new Vector2[4];
		}

		public void SetNormal(Vector3 normal)
		{
			m_Normal = normal;
		}

		public void SetTangent(Vector4 tangent)
		{
			m_Tangent = tangent;
		}

		public void SetColor(Color32 color)
		{
			m_Color = color;
		}

		public void SetUV(Vector2 uv, int uvIndex)
		{
			m_UV[uvIndex] = uv;
		}

		/// <summary>
		/// Appends only the channels srcMesh has, so with the same srcMesh on every call each
		/// written array gains one entry per added vertex.
		/// </summary>
		public void AddTo(ref MeshExtension.Vertices vertices, MeshExtension.Vertices srcMesh)
		{
			vertices.AddVertex(m_Vertex);
			for (int i = 0; i < 4; i++)
			{
				if (srcMesh.hasUVs(i))
				{
					vertices.AddUV(m_UV[i], i);
				}
			}
			if (srcMesh.hasNormals())
			{
				vertices.AddNormal(m_Normal);
			}
			if (srcMesh.hasTangents())
			{
				vertices.AddTangent(m_Tangent);
			}
			if (srcMesh.hasColors())
			{
				vertices.AddColor(m_Color);
			}
		}
	}

	private Vector3 m_Normal;

	private float m_Distance;

	public ClipPlane(Vector3 planeNormal, float distanceFromOrigin)
	{
		m_Normal = planeNormal;
		m_Distance = distanceFromOrigin;
	}

	public bool isInside(Vector3 p)
	{
		// Points exactly on the plane count as inside.
		return Vector3.Dot(m_Normal, p) <= m_Distance;
	}

	/// <summary>
	/// Solves n·(a + t(b − a)) = d for t. Example: normal (1,0,0), distance 1, a at the origin, b =
	/// (2,0,0) gives t = 1/2 and the point (1,0,0). The clip loops call it only with one point
	/// inside and one outside, so segmentDot is not zero there.
	/// </summary>
	public Vector3 ComputerIntersection(Vector3 a, Vector3 b)
	{
		Vector3 segment = b - a;
		float startDot = Vector3.Dot(m_Normal, a);
		float segmentDot = Vector3.Dot(m_Normal, segment);
		return a + (m_Distance - startDot) / segmentDot * segment;
	}

	public static List<Vector3> ClipPolygon(Vector3[] subjectPolygon, ClipPlane[] boxPlanes)
	{
		List<Vector3> outputList = new List<Vector3>(subjectPolygon);
		foreach (ClipPlane clipPlane in boxPlanes)
		{
			List<Vector3> inputList = new List<Vector3>(outputList);
			outputList.Clear();
			// Starting with the last vertex makes the first step handle the closing edge from last
			// to first.
			Vector3 p = inputList[inputList.Count - 1];
			foreach (Vector3 item in inputList)
			{
				// Outside→inside adds the crossing then the point, inside→inside adds the point,
				// inside→outside adds only the crossing, and outside→outside adds nothing.
				if (clipPlane.isInside(item))
				{
					if (!clipPlane.isInside(p))
					{
						outputList.Add(clipPlane.ComputerIntersection(p, item));
					}
					outputList.Add(item);
				}
				else if (clipPlane.isInside(p))
				{
					outputList.Add(clipPlane.ComputerIntersection(p, item));
				}
				p = item;
			}
			// Stop once nothing is left. The next pass would index inputList[-1] on an empty list.
			if (outputList.Count == 0)
			{
				break;
			}
		}
		return outputList;
	}

	public static List<Vertice> ClipTriangle(Vertice[] subjectTriangle, ClipPlane[] boxPlanes)
	{
		List<Vertice> outputList = new List<Vertice>(subjectTriangle);
		foreach (ClipPlane clipPlane in boxPlanes)
		{
			List<Vertice> inputList = new List<Vertice>(outputList);
			outputList.Clear();
			Vertice p = inputList[inputList.Count - 1];
			foreach (Vertice item in inputList)
			{
				if (clipPlane.isInside(item.vertex))
				{
					if (!clipPlane.isInside(p.vertex))
					{
						Vector3 vert = clipPlane.ComputerIntersection(p.vertex, item.vertex);
						// The new corner blends the attributes of both edge ends at the crossing.
						outputList.Add(new Vertice(vert, p, item));
					}
					outputList.Add(item);
				}
				else if (clipPlane.isInside(p.vertex))
				{
					Vector3 vert = clipPlane.ComputerIntersection(p.vertex, item.vertex);
					outputList.Add(new Vertice(vert, p, item));
				}
				p = item;
			}
			if (outputList.Count == 0)
			{
				break;
			}
		}
		return outputList;
	}

	public static List<Vertice> ClipUV(Vertice[] subjectTriangle, ClipPlane[] boxPlanes, int uvIndex)
	{
		List<Vertice> outputList = new List<Vertice>(subjectTriangle);
		foreach (ClipPlane clipPlane in boxPlanes)
		{
			List<Vertice> inputList = new List<Vertice>(outputList);
			outputList.Clear();
			Vertice p = inputList[inputList.Count - 1];
			foreach (Vertice item in inputList)
			{
				// The Vector2 converts to a Vector3 with z zero, so only the x and y of the plane
				// normal matter here.
				if (clipPlane.isInside(item.uv[uvIndex]))
				{
					if (!clipPlane.isInside(p.uv[uvIndex]))
					{
						Vector2 uv = clipPlane.ComputerIntersection(p.uv[uvIndex], item.uv[uvIndex]);
						outputList.Add(new Vertice(uv, p, item, uvIndex));
					}
					outputList.Add(item);
				}
				else if (clipPlane.isInside(p.uv[uvIndex]))
				{
					Vector2 uv = clipPlane.ComputerIntersection(p.uv[uvIndex], item.uv[uvIndex]);
					outputList.Add(new Vertice(uv, p, item, uvIndex));
				}
				p = item;
			}
			if (outputList.Count == 0)
			{
				break;
			}
		}
		return outputList;
	}
}
