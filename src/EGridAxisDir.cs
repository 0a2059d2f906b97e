/// <summary>
/// The four grid directions, 0..3 (map editor arrows are indexed by it).
/// </summary>
public enum EGridAxisDir
{
	PZ = 0,
	MZ,
	PX,
	MX,
}
