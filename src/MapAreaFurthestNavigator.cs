/*
 * Navigator that makes the shared search loops pick the farthest candidate: the best starts at 0
 * and a candidate wins only when strictly farther.
 */
using UnityEngine;

public class MapAreaFurthestNavigator : MapAreaNavigator
{
    public MapAreaFurthestNavigator()
    {
    }

    public float initDistance()
    {
        return 0.0f;
    }

    public bool distanceCondition(float pawnDistance, float currentDistance)
    {
        return currentDistance < pawnDistance;
    }
}
