using System;
using UnityEngine;

/// <summary>
/// Integer cell location on the XZ field grid. Invalid (both int.MinValue) marks no location.
/// </summary>
[Serializable]
public struct SIVectorXZ : IEquatable<SIVectorXZ>
{
	public int x;
	public int z;

	public SIVectorXZ(int i_X, int i_Z)
	{
		x = i_X;
		z = i_Z;
	}

	public SIVectorXZ(SIVectorXYZ i_XYZ)
	{
		x = i_XYZ.x;
		z = i_XYZ.z;
	}

	public static SIVectorXZ Invalid { get { return new SIVectorXZ(int.MinValue, int.MinValue); } }
	public static SIVectorXZ Zero { get { return new SIVectorXZ(0, 0); } }
	public static SIVectorXZ Right { get { return new SIVectorXZ(1, 0); } }
	public static SIVectorXZ Left { get { return new SIVectorXZ(-1, 0); } }
	public static SIVectorXZ Forward { get { return new SIVectorXZ(0, 1); } }
	public static SIVectorXZ Back { get { return new SIVectorXZ(0, -1); } }

	public bool IsInvalid { get { return x == int.MinValue || z == int.MinValue; } }

	/// <summary>
	/// Two areas joined side by side along X: widths add, the deeper one sets Z.
	/// </summary>
	public static SIVectorXZ AddXBond(SIVectorXZ i_A, SIVectorXZ i_B)
	{
		return new SIVectorXZ(i_A.x + i_B.x, Mathf.Max(i_A.z, i_B.z));
	}

	/// <summary>
	/// Centre of this cell in world space on the current battle field grid (at the cell's height).
	/// </summary>
	public Vector3 getWorldPosition()
	{
		Vector3 vPos = new Vector3(x, 0.0f, z);
		CGameInfoBase GameInfo = CGameInfoBase.Current;
		if (GameInfo != null && GameInfo.FieldGrid != null) {
			GameInfo.FieldGrid.GetGridLocationCenter(this, CFieldGrid.ECoordSpace.World, out vPos);
		}
		return vPos;
	}

	/// <summary>
	/// World centre of this cell with its height replaced by i_fY, as a ray end.
	/// </summary>
	public Vector3 getRayCastBasePosition(float i_fY)
	{
		Vector3 vPos = getWorldPosition();
		vPos.y = i_fY;
		return vPos;
	}

	public static SIVectorXZ operator +(SIVectorXZ a, SIVectorXZ b) { return new SIVectorXZ(a.x + b.x, a.z + b.z); }
	public static SIVectorXZ operator -(SIVectorXZ a, SIVectorXZ b) { return new SIVectorXZ(a.x - b.x, a.z - b.z); }
	public static SIVectorXZ operator -(SIVectorXZ a) { return new SIVectorXZ(-a.x, -a.z); }
	public static SIVectorXZ operator *(SIVectorXZ a, int s) { return new SIVectorXZ(a.x * s, a.z * s); }
	public static SIVectorXZ operator *(int s, SIVectorXZ a) { return new SIVectorXZ(a.x * s, a.z * s); }
	public static SIVectorXZ operator /(SIVectorXZ a, int s) { return new SIVectorXZ(a.x / s, a.z / s); }
	// scales a world vector's x and z by this size (y kept)
	public static Vector3 operator *(Vector3 v, SIVectorXZ s) { return new Vector3(v.x * s.x, v.y, v.z * s.z); }
	public static bool operator ==(SIVectorXZ a, SIVectorXZ b) { return a.x == b.x && a.z == b.z; }
	public static bool operator !=(SIVectorXZ a, SIVectorXZ b) { return !(a == b); }
	public static explicit operator SIVectorXZ(SIVectorXYZ i_XYZ) { return new SIVectorXZ(i_XYZ); }
	// as a point on the ground plane (y 0), e.g. to measure against world positions
	public static implicit operator Vector3(SIVectorXZ i_XZ) { return new Vector3(i_XZ.x, 0f, i_XZ.z); }

	public bool Equals(SIVectorXZ other) { return this == other; }
	public override bool Equals(object obj) { return obj is SIVectorXZ && this == (SIVectorXZ)obj; }
	public override int GetHashCode() { return x * 73856093 ^ z * 19349663; }
	public override string ToString() { return "(" + x + ", " + z + ")"; }
}
