/*
 * Holds a battlefield grid cell, world position and team, defaulting to invalid.
 */
using UnityEngine;

public class CBattleFieldLocation 
{
	public SIVectorXZ gridXZ = SIVectorXZ.Invalid;
	public Vector3 vPos = CVectorExtension.InvalidVector3;
	public int teamId = -1;
}
