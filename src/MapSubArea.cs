/*
 * Groups cover areas into one sub-area and derives a rounded center, the z range they cover and a
 * combined cover-point list. initSubAreaData must run after the cover areas are added, since the
 * distance, forward and point queries read the values it sets. The search helpers use it for
 * distance, fullness and enemy checks, and two sub-areas count as equal when their centers match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapSubArea
{
	public SIVectorXZ centerPosiiton{ private set; get;} 
	public int minDepth{ private set; get;}
	public int maxDepth{ private set; get; }
	public List<CoverPoint> coverPointList = null;
	public List<CoverArea> coverAreaList = null;

	public MapSubArea()
	{
		this.coverAreaList = new List<CoverArea>();
		this.coverPointList = new List<CoverPoint>();
	}

    /// <summary>
    /// Equality is by center alone, and List.Contains and List.Remove rely on it, so two sub-areas
    /// with the same center are treated as the same.
    /// </summary>
    public bool Equals(MapSubArea c)
    {
        return this.centerPosiiton.Equals(c.centerPosiiton);
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return (false);

        MapSubArea fc = obj as MapSubArea;
        if (fc == null) return (false);

        return this.centerPosiiton.Equals(fc.centerPosiiton);
    }

	public void addCoverArea(CoverArea coverArea)
	{
		this.coverAreaList.Add (coverArea);
	}

	public void initSubAreaData()
	{
		this.centerPosiiton = SIVectorXZ.Zero;
		// Min starts high and max at 0, so the first cover area sets the range.
		this.minDepth = 100000;
		this.maxDepth = 0;
		for (int i = 0; i < this.coverAreaList.Count; i++) {

			this.coverAreaList[i].initCoverAreaData ();
			var pos = coverAreaList [i].transform.position;
			// Positions are rounded to integers on x and z; e.g. areas at z 2.6 and 5.2 give
			// depths 3 and 5.
			var vec = new SIVectorXZ (Mathf.RoundToInt (pos.x), Mathf.RoundToInt (pos.z));
			this.centerPosiiton += vec;
			this.minDepth = Mathf.Min (this.minDepth, vec.z);
			this.maxDepth = Mathf.Max (this.maxDepth, vec.z);
			// initCoverAreaData runs first, so each area's point list is prepared before it is
			// appended here.
			this.coverPointList.AddRange (this.coverAreaList [i].coverPointList);
		}
		this.centerPosiiton /= this.coverAreaList.Count;
	}

	public bool hasPoint(CoverPoint p)
	{
		return this.coverPointList.Contains (p);
	}

	public bool hasForwardPoint(Transform p, Vector3 forwardDirection)
	{
		// An invalid direction accepts every sub-area.
		if (forwardDirection.IsInvalid()) { return true; }
		float v1 = this.maxDepth - p.position.z;
		float v2 = p.position.z - this.minDepth;
		// Uses maxDepth - z when facing +z and z - minDepth otherwise; e.g. maxDepth 10, p.z 7 and
		// forward z 1 give 3, so the result is true.
		float val = ((0.0f < forwardDirection.z) ? 1 : 0) * v1
		            + ((0.0f < forwardDirection.z) ? 0 : 1) * v2;
		return 0 < val;
	}

	public float getDistance(CPlayerPawn pawn)
	{
		return (this.centerPosiiton - pawn.trans.position).magnitude;
	}

	public float getDistance(Vector3 pos)
	{
		return (this.centerPosiiton - pos).magnitude;
	}

	public float getDistance(Transform trans)
	{
		return (this.centerPosiiton - trans.position).magnitude;
	}

	public bool containPoint(CoverPoint point)
	{
		return coverPointList.Contains (point);
	}

	public bool hasEnemy(CPlayerPawn pawn)
	{
		for (int i = 0; i < this.coverAreaList.Count; i++) {
			if (this.coverAreaList [i].hasEnemy (pawn)) {
				return true;
			}
		}
		return false;
	}

	public bool isFull(CPlayerPawn pawn)
	{
		float maxPlayer = 0;
		int nowPlayer = 0;
		for (int i = 0; i < coverAreaList.Count; i++) {
			maxPlayer += this.coverAreaList [i].MaxPlayerNumber;
			nowPlayer += this.coverAreaList [i].NowPlayerCount(pawn);
		}
		// Capacities are summed as floats and rounded up; e.g. 1.5 + 1 = 2.5 needs 3 players
		// before the sub-area is full.
		return Mathf.CeilToInt (maxPlayer) <= nowPlayer;
	}

	public float minCoverDistance(CoverArea cover)
	{
		// Returns 100000 when the cover-area list is empty.
		float minDistance = 100000;
		for (int i = 0; i < this.coverAreaList.Count; i++) {
			var d = (this.coverAreaList[i].transform.position - cover.transform.position).magnitude;
			minDistance = Mathf.Min (minDistance, d);
		}
		return minDistance;
	}

	public float minCoverDistance(MapSubArea targetSubArea)
	{
		float minDistance = 100000;
		for (int i = 0; i < this.coverAreaList.Count; i++) {
			for (int j = 0; j < targetSubArea.coverAreaList.Count; j++) {
				var d = (this.coverAreaList [i].transform.position - targetSubArea.coverAreaList [j].transform.position).magnitude;
				minDistance = Mathf.Min (minDistance, d);
			}
		}
		return minDistance;
	}

	public CoverPoint getClosestPoint(CoverPoint point)
	{
		var distance = float.MaxValue;
		CoverPoint targetPoint = null;
		for (int i = 0; i < coverPointList.Count; i++) {
			if (coverPointList [i].Equals (point)) {
				continue;
			}
			// Skips the point itself, its opposite point and any point in use; returns null when
			// none remain.
			if ((point.getOppositeOpoint () != null) && (coverPointList [i].Equals (point.getOppositeOpoint ()))) {
				continue;
			}
			if (coverPointList [i].isUsing ()) {
				continue;
			}
			var distanceTemp = Vector3.Distance (point.gridPoint.getWorldPosition (), coverPointList [i].gridPoint.getWorldPosition ());
			if (distanceTemp < distance) {
				targetPoint = coverPointList [i];
				distance = distanceTemp;
			}
		}
		return targetPoint;
	}

	public void ChangeFieldObjectColorMode(CFieldObject.EColorMode mode)
	{
		for (int i = 0; i < this.coverAreaList.Count; ++i) {
			if (coverAreaList [i].fieldObj != null) {
				coverAreaList [i].fieldObj.ChangeColorMode (mode);
			}
		}
	}

    public void MergeArea(MapSubArea target)
    {
        // Only the lists grow; the center and depth range keep their previous values.
        this.coverAreaList.AddRange(target.coverAreaList);
        this.coverPointList.AddRange(target.coverPointList);
    }

}
