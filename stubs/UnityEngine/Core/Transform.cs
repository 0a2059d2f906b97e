// Stand-in for the Unity engine: Transform and RectTransform (hierarchy and real TRS math)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;

		public bool hasChanged { get; set; }
		public Vector3 localPosition { get => m_localPosition; set { m_localPosition = value; hasChanged = true; } }
		public Quaternion localRotation { get => m_localRotation; set { m_localRotation = value.normalized; hasChanged = true; } }
		public Vector3 localScale { get => m_localScale; set { m_localScale = value; hasChanged = true; } }
		public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				var m = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
				return m_parent == null ? m : m_parent.localToWorldMatrix * m;
			}
		}
		public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;
		public Vector3 position
		{
			get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
			set => localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
			set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale
		{
			get
			{
				// Each axis is multiplied by the parent's lossyScale with rotation ignored, so
				// under a rotated parent this differs from Unity, which derives lossyScale from
				// the whole world matrix.
				if (m_parent == null) return m_localScale;
				var p = m_parent.lossyScale;
				return new Vector3(p.x * m_localScale.x, p.y * m_localScale.y, p.z * m_localScale.z);
			}
		}
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

		public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
		public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 TransformVector(Vector3 v) => localToWorldMatrix.MultiplyVector(v);
		public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
		public void Rotate(Vector3 euler, Space space)
		{
			var q = Quaternion.Euler(euler);
			if (space == Space.Self) localRotation = m_localRotation * q;
			else rotation = q * rotation;
		}
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		// hierarchy
		public Transform parent { get => m_parent; set => SetParent(value, true); }
		public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount => m_children.Count;
		public Transform GetChild(int index) => m_children[index];
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_parent) return;
			if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot parent a transform to one of its children"); return; }
			Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
			Engine.ChangeActive(m_gameObject, () =>
			{
				m_parent?.m_children.Remove(this);
				m_parent = p;
				if (p != null) { p.m_children.Add(this); Engine.SetSceneRecursive(this, p.root.m_gameObject.m_scene); }
			});
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				if (p != null) { var ps = p.lossyScale; m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z)); }
				else m_localScale = ws;
			}
			hasChanged = true;
		}
		static float Div(float a, float b) => b == 0f ? 0f : a / b;
		public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.m_parent) if (t == p) return true; return false; }
		public Transform Find(string n)
		{
			if (n == null) return null;
			Transform cur = this;
			foreach (var part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (var c in cur.m_children) if (c.m_gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}
		public int GetSiblingIndex() => m_parent == null ? Engine.RootIndex(this) : m_parent.m_children.IndexOf(this);
		public void SetSiblingIndex(int index)
		{
			// A root transform keeps its place here because the call returns at once; Unity
			// reorders the root objects of the scene instead.
			if (m_parent == null) return;
			var l = m_parent.m_children; l.Remove(this); l.Insert(Mathf.Clamp(index, 0, l.Count), this);
		}
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public void DetachChildren() { foreach (var c in m_children.ToArray()) c.SetParent(null, true); }
		public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
	}

	public sealed class RectTransform : Transform
	{
		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f), m_SizeDelta = new Vector2(100f, 100f), m_Pivot = new Vector2(0.5f, 0.5f);

		/// <summary>
		/// The anchors and pivot are only stored while localPosition stays fixed, so changing them
		/// shifts anchoredPosition; Unity keeps anchoredPosition and moves the object.
		/// </summary>
		public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
		public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
		public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
		public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
		Rect ParentRect => m_parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
		Vector2 AnchorRef
		{
			get
			{
				var pr = ParentRect;
				return new Vector2(pr.x + pr.width * Mathf.LerpUnclamped(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x), pr.y + pr.height * Mathf.LerpUnclamped(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
			}
		}
		public Vector2 anchoredPosition
		{
			get => (Vector2)localPosition - AnchorRef;
			set { var a = AnchorRef; localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z); }
		}
		public Rect rect
		{
			get
			{
				var pr = ParentRect;
				var size = new Vector2(pr.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x, pr.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y);
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}
		public Vector2 offsetMin
		{
			get => anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot);
			set { var d = value - offsetMin; m_SizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - m_Pivot); }
		}
		public Vector2 offsetMax
		{
			get => anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot);
			set { var d = value - offsetMax; m_SizeDelta += d; anchoredPosition += Vector2.Scale(d, m_Pivot); }
		}
		public void GetLocalCorners(Vector3[] corners)
		{
			// An array shorter than four throws IndexOutOfRangeException here, while Unity logs an
			// error and returns.
			var r = rect;
			corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax);
			corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
		}
		public void GetWorldCorners(Vector3[] corners)
		{
			GetLocalCorners(corners);
			var m = localToWorldMatrix;
			for (int i = 0; i < 4; i++) corners[i] = m.MultiplyPoint(corners[i]);
		}
	}
}
