/*
 * A serializable bundle of the five scenery defs one map uses: two wall kinds, a pillar, a ground
 * and a sky. The environment builder reads and loads each of them.
 */
using UnityEngine;

[System.Serializable]
public class EnvironmentObjectInfo
{
	[SerializeField]
	private EnvironmentWallDef verticalWallInfo;

	[SerializeField]
	private EnvironmentWallDef horizontalWallInfo;

	[SerializeField]
	private EnvironmentPillarDef pillarInfo;

	[SerializeField]
	private EnvironmentGroundDef groundInfo;

	[SerializeField]
	private EnvironmentSkyObjectDef skyInfo;
	
	public EnvironmentWallDef VerticalWallInfo
	{
		get
		{
			return verticalWallInfo;
		}
		set
		{
			verticalWallInfo = value;
		}
	}

	public EnvironmentWallDef HorizontalWallInfo
	{
		get
		{
			return horizontalWallInfo;
		}
		set
		{
			horizontalWallInfo = value;
		}
	}

	public EnvironmentPillarDef PillarInfo
	{
		get
		{
			return pillarInfo;
		}
		set
		{
			pillarInfo = value;
		}
	}

	public EnvironmentGroundDef GroundInfo
	{
		get
		{
			return groundInfo;
		}
		set
		{
			groundInfo = value;
		}
	}

	public EnvironmentSkyObjectDef SkyInfo {
		get {
			return skyInfo;
		}
		set {
			skyInfo = value;
		}
	}

	//get environment size
	public Vector3 getEnvironmentSize(CUserMapInfo info)
	{
		// Rounds each map side up to whole wall pieces and returns the length they cover, x from
		// the horizontal walls and z from the vertical ones; for example, 4 walls of length 8 give
		// 32. Both wall defs must be set.
		int x = Mathf.CeilToInt(info.mapSize.x / horizontalWallInfo.WallLength);
		int z = Mathf.CeilToInt(info.mapSize.z / verticalWallInfo.WallLength);
		float xLength = x * horizontalWallInfo.WallLength;
		float zLength = z * verticalWallInfo.WallLength;
		return new Vector3(xLength, 0, zLength);
	}

	/// <summary>
	/// Replaces the walls, pillar and ground, but leaves skyInfo as it was.
	/// </summary>
	public void setEnvironmentConceptInfo(EnvironmentWallDef v, EnvironmentWallDef h, EnvironmentPillarDef p, EnvironmentGroundDef g)
	{
		verticalWallInfo = v;
		horizontalWallInfo = h;
		pillarInfo = p;
		groundInfo = g;
	}
	public void generateDefaultMap()
	{
		// Swaps in all five default defs, the sky included, each loaded from a fixed asset path.
		VerticalWallInfo = EnvironmentWallDef.defaultVerticalDef();
		horizontalWallInfo = EnvironmentWallDef.defaultHorizontalDef();
		pillarInfo = EnvironmentPillarDef.defaultPillar();
		groundInfo = EnvironmentGroundDef.defaultHorizontalDef();
		skyInfo = EnvironmentSkyObjectDef.defaultSkyObject();
	}
}
