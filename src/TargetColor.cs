/// <summary>
/// Threat rank of an enemy for the bots: a higher value is a higher threat.
/// </summary>
public enum TargetColor
{
	White = 0,
	Pink,
	Green,
	Yellow,
	Blue,
	Orange,
	Red,
}
