/*
 * Static search helpers that pick one cover area, cover point or sub-area from a list. Each search
 * seeds a best distance from a MapAreaNavigator and lets its distanceCondition decide whether a
 * candidate beats the best so far. The same loop therefore finds the nearest or the farthest
 * match, depending on the navigator passed. Candidates are also filtered by occupancy, by enemy
 * presence and, in some searches, by line of sight checked with Physics.Linecast.
 * FindClosestSubArea and the supply-box search chain these helpers.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MapAreaFinder
{

	#region RAYCAST
	public static bool RaycastHitNothing(Vector3 start, Vector3 end, bool ignoreRayCast = false)
	{
        return RaycastHitNothing(start, end, GameDef.LayerMask_FieldObject, ignoreRayCast);
	}

	public static bool RaycastHitNothing(Vector3 start, Vector3 end, int layerMask, bool ignoreRayCast = false)
	{
		// True when the check is skipped or no collider in layerMask lies on the segment; e.g. a
		// wall between the two points gives false.
		return ignoreRayCast || !Physics.Linecast(start, end, layerMask);
	}
	#endregion

	public static CoverArea FindCoverArea(Transform pawn, List<CoverArea> coverArea, MapAreaNavigator navigator)
	{
		CoverArea closestCA = null;
		float distance = navigator.initDistance();
		for (int i = 0; i < coverArea.Count; i++) {
			float pawnDistance = coverArea[i].getDistance (pawn);
			// A candidate wins only when the navigator accepts it against the best so far; with
			// MapAreaFurthestNavigator's strict comparison, ties keep the earlier entry. Full
			// areas are excluded, and null is returned when nothing qualifies or the list is
			// empty.
			bool isClosestCoverArea = navigator.distanceCondition (pawnDistance, distance);
			isClosestCoverArea &= !coverArea[i].isFull ();
			if (isClosestCoverArea) {
				distance = pawnDistance;
				closestCA = coverArea[i];
			}
		}
		return closestCA;
	}

	public static CoverArea FindCoverAreaVec(Vector3 pawn, List<CoverArea> coverArea, MapAreaNavigator navigator)
	{
		CoverArea closestCA = null;
		// Same search as FindCoverArea, measured from a world position instead of a Transform.
		float distance = navigator.initDistance();
		for (int i = 0; i < coverArea.Count; i++) {
			float pawnDistance = coverArea[i].getDistance (pawn);
			bool isClosestCoverArea = navigator.distanceCondition (pawnDistance, distance);
			isClosestCoverArea &= !coverArea[i].isFull ();
			if (isClosestCoverArea) {
				distance = pawnDistance;
				closestCA = coverArea[i];
			}
		}
		return closestCA;
	}

	public static CoverPoint FindPoint(CPlayerPawn pawn, bool ignoreRaycast, List<CoverPoint> cp, MapAreaNavigator navigator)
	{
		CoverPoint closestCA = null;
		float distance = navigator.initDistance();
		for (int i = 0; i < cp.Count; i++) {
			float pawnDistance = cp[i].getDistance (pawn);
			bool isClosestPoint = navigator.distanceCondition (pawnDistance, distance);

			var gridPoint = cp[i].gridPoint.getWorldPosition ();
			// The target is lifted to the pawn's standing head height, so line of sight is tested
			// horizontally at eye level.
			gridPoint.y = pawn.BaseStandHeadPosition.y;
			// &= does not short-circuit, so the linecast runs for every point, even one already
			// rejected by distance.
			isClosestPoint &= RaycastHitNothing(pawn.BaseStandHeadPosition, gridPoint, ignoreRaycast);
			isClosestPoint &= !cp[i].isUsing ();
			isClosestPoint &= !cp[i].cover.hasEnemy (pawn);

			if (isClosestPoint) {
				distance = pawnDistance;
				closestCA = cp[i];
			}
		}
		return closestCA;
	}

    public static CoverPoint FindTargetPoint(CPlayerPawn player, APawn targetPawn, bool ignoreRaycast, List<CoverPoint> cp, MapAreaNavigator navigator, CheckType checkType)
    {
        CoverPoint closestCA = null;
        float distance = navigator.initDistance();
        for (int i = 0; i < cp.Count; i++)
        {
            // Distance is measured from the target pawn, while the enemy check uses the searching
            // player.
            float pawnDistance = cp[i].getDistance(targetPawn);
            bool isClosestPoint = navigator.distanceCondition(pawnDistance, distance);

            isClosestPoint &= RaycastHitNothingCheckType(targetPawn, cp[i].gridPoint, checkType, ignoreRaycast);
            isClosestPoint &= !cp[i].isUsing();
            isClosestPoint &= !cp[i].cover.hasEnemy(player);

            if (isClosestPoint)
            {
                distance = pawnDistance;
                closestCA = cp[i];
            }
        }
        return closestCA;
    }

    public enum CheckType
    {
        ClosestForwardPoint,
        AttackAblePoint,
        CounterAblePoint,
    }
    public static bool RaycastHitNothingCheckType(APawn targetPawn, SIVectorXZ gritPoint, CheckType checkType, bool ignoreRaycast)
    {
        // Tests rays between the target's head and the grid point: ClosestForwardPoint needs only
        // the standing-height ray, and the other types also require it to be clear.
        if (ignoreRaycast) { return true; }
        bool standRay = RaycastHitNothing(targetPawn.BaseStandHeadPosition, gritPoint.getRayCastBasePosition(targetPawn.BaseStandHeadPosition.y), false);
        if (checkType == CheckType.ClosestForwardPoint)
        {
            return standRay;
        }
        else if (!standRay)
        {
            return false;
        }
        else
        {
            // coverRay runs from the target's standing head to the point at the target's
            // cover-head height; enemyCoverRay runs from the point at standing height to the
            // target's cover head.
            bool coverRay = RaycastHitNothing(targetPawn.BaseStandHeadPosition, gritPoint.getRayCastBasePosition(targetPawn.BaseCoverHeadPosition.y), false);
            bool enemyCoverRay = RaycastHitNothing(gritPoint.getRayCastBasePosition(targetPawn.BaseStandHeadPosition.y), targetPawn.BaseCoverHeadPosition, false);
            if (checkType == CheckType.AttackAblePoint)
            {
                // AttackAblePoint needs both rays clear; CounterAblePoint, the remaining type,
                // needs coverRay blocked.
                return coverRay ? enemyCoverRay : false;
            }
            else
            {
                return !coverRay;
            }
        }

    }

    /// <summary>
    /// Picks among unused points with no enemy or line-of-sight filter.
    /// </summary>
    public static CoverPoint FindPoint(Transform pawn, List<CoverPoint> cp, MapAreaNavigator navigator)
    {
        CoverPoint closestCA = null;
        float distance = navigator.initDistance();
        for (int i = 0; i < cp.Count; i++)
        {
            float pawnDistance = cp[i].getDistance(pawn);
            bool isClosestPoint = navigator.distanceCondition(pawnDistance, distance);
            isClosestPoint &= !cp[i].isUsing();

            if (isClosestPoint)
            {
                distance = pawnDistance;
                closestCA = cp[i];
            }
        }
        return closestCA;
    }

    public static CoverPoint FindTargetPoint(CPlayerPawn player, Transform pawn, List<CoverPoint> cp, MapAreaNavigator navigator)
    {
        CoverPoint closestCA = null;
        float distance = navigator.initDistance();
        for (int i = 0; i < cp.Count; i++)
        {
            float pawnDistance = cp[i].getDistance(pawn);
            bool isClosestPoint = navigator.distanceCondition(pawnDistance, distance);
            isClosestPoint &= !cp[i].isUsing();
            isClosestPoint &= !cp[i].cover.hasEnemy(player);

            if (isClosestPoint)
            {
                distance = pawnDistance;
                closestCA = cp[i];
            }
        }
        return closestCA;
    }

	public static MapSubArea FindSubArea(Transform trans, List<MapSubArea> cp, MapAreaNavigator navigator, CPlayerPawn pawn)
	{
		MapSubArea closestCA = null;
		float distance = navigator.initDistance();
		for (int i = 0; i < cp.Count; i++) {
			float pawnDistance = cp [i].getDistance (trans);
			bool isClosestPoint = navigator.distanceCondition (pawnDistance, distance);
			// Without a pawn the fullness and enemy filters are skipped and only distance decides.
			if (pawn != null) {
				isClosestPoint &= !cp [i].isFull (pawn);
				isClosestPoint &= !cp [i].hasEnemy (pawn);
			}
			if (isClosestPoint) {
				distance = pawnDistance;
				closestCA = cp [i];
			}
		}
		return closestCA;
	}

	public static MapSubArea FindSubAreaVec(Vector3 trans, List<MapSubArea> cp, MapAreaNavigator navigator, CPlayerPawn pawn)
	{
		MapSubArea closestCA = null;
		float distance = navigator.initDistance();
		for (int i = 0; i < cp.Count; i++) {
			float pawnDistance = cp [i].getDistance (trans);
			bool isClosestPoint = navigator.distanceCondition (pawnDistance, distance);
			if (pawn != null) {
				isClosestPoint &= !cp [i].isFull (pawn);
				isClosestPoint &= !cp [i].hasEnemy (pawn);
			}
			if (isClosestPoint) {
				distance = pawnDistance;
				closestCA = cp [i];
			}
		}
		return closestCA;
	}

	public static List<CoverArea> FindClosestSubArea(List<MapSubArea> mapSubAreaList, CPlayerPawn pawn, Vector3 forwardDirection, int depth)
	{
		
		MapSubArea closestSA = null;
		var list = MapAreaFilter.forwardSubAreaFilter(mapSubAreaList,pawn.getStayingCoverPoint(),forwardDirection);
		var result = new List<CoverArea>();

		// depth counts cover areas, not sub-areas: each round adds every forward cover area of the
		// nearest remaining sub-area, so the result can exceed depth; e.g. depth 2 and a first
		// sub-area with 3 forward areas stop with 3. A sub-area adding none is still removed, and
		// the next one is tried.
		while (result.Count < depth)
		{
			closestSA = MapAreaFinder.FindSubArea (pawn.getStayingCoverPoint (), list, new MapAreaClosestNavigator(), pawn);
			if (closestSA == null)
			{
				break;
			}
			var foward = MapAreaFilter.forwardCoverAreaFilter (closestSA.coverAreaList, pawn, forwardDirection);
			result.AddRange (foward);
			// Remove uses MapSubArea.Equals, which compares centers, so the first entry with the
			// same center is removed.
			list.Remove (closestSA);
		}
		return result;
	}

    public static CoverPoint findClosesActiveSupplyBoxUnitCoverPoint(List<CSupplyBoxUnit> units, CPlayerPawn pawn, MapAreaNavigator nav)
    {
        List<CSupplyBoxUnit> activeSupplyBoxUnits = new List<CSupplyBoxUnit>();

        for (int i = 0; i < units.Count; i++)
        {
            // Only active supply box units of the pawn's team are considered.
            bool isValidUnit = (units[i].TeamId == pawn.TeamId);
            isValidUnit &= units[i].IsActive;
            if (isValidUnit)
            {
                activeSupplyBoxUnits.Add(units[i]);
            }
        }

        if (activeSupplyBoxUnits.Count <= 0)
        {
            return null;
        }

        CoverPoint closestCoverpoint = null;
        float distance = nav.initDistance();

        for (int i = 0; i < activeSupplyBoxUnits.Count; i++)
        {
            float distanceToPawn = (pawn.trans.position - activeSupplyBoxUnits[i].transform.position).magnitude;

            // Units are ranked by straight-line distance from the pawn to the unit itself.
            bool updateClosestCoverPoint = nav.distanceCondition(distanceToPawn, distance);

            if (updateClosestCoverPoint)
            {
                CoverArea coverarea = activeSupplyBoxUnits[i].gameObject.GetComponent<CoverArea>();
                // A unit without a CoverArea, or with a full one, is skipped without updating the
                // best distance, so another unit can still win.
                if (coverarea == null || coverarea.isFull())
                {
                    continue;
                }
                // Inside the winning unit's area the unused point farthest from the pawn is taken;
                // this can be null even though the unit's distance becomes the new best.
                closestCoverpoint = MapAreaFinder.FindPoint(pawn.trans, coverarea.coverPointList, new MapAreaFurthestNavigator());

                distance = distanceToPawn;
            }
        }

        return closestCoverpoint;
    }
}
