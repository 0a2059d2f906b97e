/// <summary>
/// Quarter turns about the up axis; values run 0..3 in order (CFieldRotation.ShiftRotation).
/// </summary>
public enum EFieldRotation
{
	None = 0,
	Clockwise90,
	Clockwise180,
	Clockwise270,
}
