/// <summary>
/// How MapAreaFinder picks the next area or point: the start distance and whether a candidate
/// distance beats the current best (closest, furthest ...).
/// </summary>
public interface MapAreaNavigator
{
	float initDistance();
	bool distanceCondition(float pawnDistance, float currentDistance);
}
