// Stand-in for the Unity engine UI: VertexHelper (a vertex/index list) and the mesh effects (Shadow, Outline do not add vertices)
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		readonly List<UIVertex> m_Verts = new List<UIVertex>();
		readonly List<int> m_Indices = new List<int>();

		public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }

		// One vertex per triangle corner
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (int i in m_Indices) stream.Add(m_Verts[i]);
		}

		public void AddUIVertexTriangleStream(List<UIVertex> verts)
		{
			int start = m_Verts.Count;
			m_Verts.AddRange(verts);
			for (int i = 0; i < verts.Count; i++) m_Indices.Add(start + i);
		}
	}

	public interface IMeshModifier
	{
		void ModifyMesh(VertexHelper verts);
	}

	public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
	{
		Graphic m_Graphic;
		protected Graphic graphic { get { if (m_Graphic == null) m_Graphic = GetComponent<Graphic>(); return m_Graphic; } }

		protected override void OnEnable() { base.OnEnable(); if (graphic != null) graphic.SetVerticesDirty(); }
		protected override void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); base.OnDisable(); }

		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect
	{
		[SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; if (graphic != null) graphic.SetVerticesDirty(); } }
		/// <summary>
		/// Unity's Shadow adds an offset, tinted copy of the vertices and Outline adds four, but
		/// this stub leaves the mesh as it is.
		/// </summary>
		public override void ModifyMesh(VertexHelper vh) { }
	}

	public class Outline : Shadow { }
}
