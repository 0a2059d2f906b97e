/*
 * Holds one candidate target: a pawn, a TargetColor, a specialty flag, a distance, and whether the
 * head can be aimed at, all fixed by the constructor.
 */
using UnityEngine;

public class TargetPawn
{
	public TargetPawn(APawn iPawn, TargetColor iColor, bool iIsSpeciality, float iDistance, bool iCanAimHead)
	{
		pawn = iPawn;
		color = iColor;
		isSpecialty = iIsSpeciality;
		distance = iDistance;
		canAimHead = iCanAimHead;
	}


	public APawn		pawn		{ get; private set; }
	public TargetColor 	color		{ get; private set; }
	public bool			isSpecialty	{ get; private set; }
	public float		distance	{ get; private set; }
	public bool			canAimHead	{ get; private set; }

	/// <summary>
	/// Returns "Name:Color", or just ":Color" when the pawn is null.
	/// </summary>
	public string GetText()
	{
		string ret = string.Empty;
		if ( pawn != null ) {
			ret += pawn.DisplayName;
		}
		ret += ":" + color.ToString();
		return ret;
	}
}
