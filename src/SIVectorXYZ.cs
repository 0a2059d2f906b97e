/*
 * Holds an integer x, y, z position with value equality, component-wise addition and subtraction,
 * and an all int.MinValue sentinel meaning no position.
 */
using System;
using UnityEngine;

/// <summary>
/// Integer cell location on the field grid with its height layer y.
/// </summary>
[Serializable]
public struct SIVectorXYZ : IEquatable<SIVectorXYZ>
{
	public int x;
	public int y;
	public int z;

	public SIVectorXYZ(int i_X, int i_Y, int i_Z)
	{
		x = i_X;
		y = i_Y;
		z = i_Z;
	}

	/// <summary>
	/// Builds the 3D value from a 2D x/z pair plus a separately supplied y.
	/// </summary>
	public SIVectorXYZ(SIVectorXZ i_XZ, int i_Y)
	{
		x = i_XZ.x;
		y = i_Y;
		z = i_XZ.z;
	}

	public static SIVectorXYZ Invalid { get { return new SIVectorXYZ(int.MinValue, int.MinValue, int.MinValue); } }

	/// <summary>
	/// Any single component at int.MinValue counts as invalid. The + and - operators do not check
	/// this: Invalid plus (1, 1, 1) gives int.MinValue + 1 in each slot, which IsInvalid no longer
	/// reports.
	/// </summary>
	public bool IsInvalid { get { return x == int.MinValue || y == int.MinValue || z == int.MinValue; } }

	public static SIVectorXYZ operator +(SIVectorXYZ a, SIVectorXYZ b) { return new SIVectorXYZ(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static SIVectorXYZ operator -(SIVectorXYZ a, SIVectorXYZ b) { return new SIVectorXYZ(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static bool operator ==(SIVectorXYZ a, SIVectorXYZ b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
	public static bool operator !=(SIVectorXYZ a, SIVectorXYZ b) { return !(a == b); }

	public bool Equals(SIVectorXYZ other) { return this == other; }
	public override bool Equals(object obj) { return obj is SIVectorXYZ && this == (SIVectorXYZ)obj; }
	/// <summary>
	/// Uses the same three components as ==, so equal values always hash equally.
	/// </summary>
	public override int GetHashCode() { return (x * 73856093) ^ (y * 19349663) ^ (z * 83492791); }
	public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
}
