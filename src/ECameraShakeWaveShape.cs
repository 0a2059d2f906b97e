/// <summary>
/// Camera shake wave shapes; Sine is the zero default.
/// </summary>
public enum ECameraShakeWaveShape
{
	Sine = 0,
	Triangle,
	Square,
}
