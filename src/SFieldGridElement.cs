using System;
using UnityEngine;

/// <summary>
/// One cell of a CFieldGrid: its attributes and its floor height (world units above the grid base).
/// </summary>
[Serializable]
public struct SFieldGridElement
{
	[Flags]
	public enum EElementAttr
	{
		None = 0,
		Enable = 1 << 0,		// part of the field
		NonPlaceable = 1 << 1,	// no object may be placed here
		Object = 1 << 2,		// an object stands here
	}

	/// <summary>
	/// What lies between a cell and its neighbour.
	/// </summary>
	[Flags]
	public enum EGapAttr
	{
		None = 0,
		CoverLow = 1 << 0,	// the neighbour rises up to kLowCoverMaxHeight: crouching cover, can be climbed over
		CoverHigh = 1 << 1,	// the neighbour rises higher: standing cover
		Wall = 1 << 2,		// the neighbour is not part of the field
	}

	// a rise below this is a step, not cover
	public const float kMinCoverHeight = 0.5f;
	public const float kLowCoverMaxHeight = 1.0f;

	public EElementAttr eElemAttr;
	public float height;

	public static SFieldGridElement InvalidElement { get { return new SFieldGridElement() { eElemAttr = EElementAttr.None, height = 0.0f }; } }
	public static SFieldGridElement ValidEmptyElement { get { return new SFieldGridElement() { eElemAttr = EElementAttr.Enable, height = 0.0f }; } }

	public bool Enable { get { return (eElemAttr & EElementAttr.Enable) != 0; } }
	public bool Object { get { return (eElemAttr & EElementAttr.Object) != 0; } }
	public bool Placeable { get { return Enable && (eElemAttr & (EElementAttr.NonPlaceable | EElementAttr.Object)) == 0; } }

	/// <summary>
	/// A cell holds no direction of its own, so turning it leaves it as it is.
	/// </summary>
	public void Rotate(EFieldRotation i_eRot)
	{
	}

	/// <summary>
	/// The gap from i_Elem to its neighbour i_Rel in direction i_eDir.
	/// </summary>
	public static EGapAttr CheckGapAttr(ref SFieldGridElement i_Elem, ref SFieldGridElement i_Rel, EGridAxisDir i_eDir)
	{
		if (!i_Elem.Enable) {
			return EGapAttr.None;
		}
		if (!i_Rel.Enable) {
			return EGapAttr.Wall;
		}
		float fRise = i_Rel.height - i_Elem.height;
		if (fRise < kMinCoverHeight) {
			return EGapAttr.None;
		}
		return (fRise <= kLowCoverMaxHeight) ? EGapAttr.CoverLow : EGapAttr.CoverHigh;
	}

	public static bool CheckCoverAttr(EGapAttr i_eGap)
	{
		return (i_eGap & (EGapAttr.CoverLow | EGapAttr.CoverHigh)) != 0;
	}

	/// <summary>
	/// A pawn can walk from i_Elem to i_Rel when both are in the field and the rise is only a step.
	/// </summary>
	public static bool CheckMovable(ref SFieldGridElement i_Elem, ref SFieldGridElement i_Rel)
	{
		return i_Elem.Enable && i_Rel.Enable && Mathf.Abs(i_Rel.height - i_Elem.height) < kMinCoverHeight;
	}
}
