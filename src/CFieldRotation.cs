/*
 * Converts between the four EFieldRotation steps and quaternions about the world up axis, and
 * steps a rotation forward or backward with wrap-around.
 */
using UnityEngine;

public static class CFieldRotation
{
	public static Quaternion GetQuaternion(EFieldRotation i_eRot)
	{
		switch(i_eRot)
		{
		case EFieldRotation.None:			return Quaternion.identity;
		case EFieldRotation.Clockwise90:	return Quaternion.AngleAxis(90.0f, Vector3.up);
		case EFieldRotation.Clockwise180:	return Quaternion.AngleAxis(180.0f, Vector3.up);
		case EFieldRotation.Clockwise270:	return Quaternion.AngleAxis(270.0f, Vector3.up);
		}
		return Quaternion.identity;
	}

	/// <summary>
	/// Uses Unity's quaternion == operator, which compares approximately, so only a rotation close
	/// to 90, 180 or 270 degrees about up is recognised; any other rotation yields None.
	/// </summary>
	public static EFieldRotation GetFieldRotation( Quaternion i_eRot )
	{
		EFieldRotation rot = EFieldRotation.None;
		if ( i_eRot == Quaternion.AngleAxis( 90.0f, Vector3.up ) ) rot = EFieldRotation.Clockwise90;
		if ( i_eRot == Quaternion.AngleAxis( 180.0f, Vector3.up ) ) rot = EFieldRotation.Clockwise180;
		if ( i_eRot == Quaternion.AngleAxis( 270.0f, Vector3.up ) ) rot = EFieldRotation.Clockwise270;

		return rot;
	}

	public static EFieldRotation ShiftRotation(this EFieldRotation rotation, int i)
	{
		int rotationCount = System.Enum.GetValues(typeof(EFieldRotation)).Length;
		// Relies on the enum values running 0 to count-1; with four values, 3 shifted by 1 gives 4
		// % 4 = 0.
		int newRotation = ((int)rotation + i) % rotationCount;
		// C# % keeps the sign of the dividend, so 0 shifted by -1 gives -1, which this step turns
		// into 3.
		if(newRotation < 0) { newRotation += rotationCount; }
		return (EFieldRotation)newRotation;
	}
}
