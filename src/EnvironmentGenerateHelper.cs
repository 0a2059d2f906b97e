/*
 * Builds the scenery for two maps joined along z, with map 1 starting at the origin and map 2
 * placed beyond it. The coroutine starts loading every pillar, wall, ground and sky prefab of both
 * maps and waits until all of them report loaded. It then walks one position clockwise round the
 * border, seen from above with +z as north and +x as east, placing pillars and wall runs; each run
 * returns the point where the next one starts. Ground tiles are laid on each map's side of the
 * seam and merged into one mesh per map, both skies are placed at the seam, and the lights go to
 * the sky controller and to global shader values. Every getPrefab call here relies on those loads
 * having finished, because instantiation uses whatever prefab each def holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class EnvironmentGenerateHelper
{
	/// <summary>
	/// Takes the environment and size from each map definition and runs the shared coroutine. info1
	/// becomes the southern map at the origin, and info2 the map stacked beyond it on z.
	/// </summary>
	public static IEnumerator generateEnvironment(CSO_BaseMapDef info1, CSO_BaseMapDef info2)
	{
		yield return generateEnvironmentCoroutine(info1.m_Def.EnvironmentInfo, info2.m_Def.EnvironmentInfo, info1.m_Def.MapSize, info2.m_Def.MapSize);
	}

	/// <summary>
	/// Does the same as the overload above, but takes CUserMapInfo inputs.
	/// </summary>
	public static IEnumerator generateEnvironment(CUserMapInfo info1, CUserMapInfo info2)
	{
		Debug.Log("Generate environment from info... ");
		yield return generateEnvironmentCoroutine(info1.EnvironmentObject, info2.EnvironmentObject, info1.mapSize, info2.mapSize);
	}

	public static IEnumerator generateEnvironmentCoroutine(EnvironmentObjectInfo en1, EnvironmentObjectInfo en2, SIVectorXZ size1, SIVectorXZ size2)
	{
		// If either environment lacks its walls, nullProtection fills in defaults (when the info
		// exists) but still returns false, so nothing is built in this run.
		if (!nullProtection(en1) || !nullProtection(en2))
		{
			yield break;
		}
		// totalSize.x is the width the north and south wall runs must span, while each map keeps
		// its own z depth in size1.z and size2.z.
		SIVectorXZ totalSize = SIVectorXZ.AddXBond(size1, size2);
		// Wall count per side is the side's extent over one wall's length, rounded up by
		// CeilToInt; a 32-long west side with 8-long walls takes 4 pieces. Vertical walls cover z,
		// and horizontal walls cover the shared x width.
		int y1Number = Mathf.CeilToInt(size1.z / en1.VerticalWallInfo.WallLength);
		int y2Number = Mathf.CeilToInt(size2.z / en2.VerticalWallInfo.WallLength);
		int x1Number = Mathf.CeilToInt(totalSize.x / en1.HorizontalWallInfo.WallLength);
		int x2Number = Mathf.CeilToInt(totalSize.x / en2.HorizontalWallInfo.WallLength);
		// These group objects parent each map's border pieces and ground tiles; the two ground
		// groups are later replaced by merged meshes.
		GameObject wall1 = new GameObject("wall1");
		GameObject wall2 = new GameObject("wall2");
		GameObject ground1 = new GameObject("ground");
		GameObject ground2 = new GameObject("ground2");
		wall1.transform.position = Vector3.zero;
		// Offsets push each run outward by a wall depth: the north and south runs shift in z by
		// the horizontal wall depth, and the west and east runs shift in x by the vertical wall
		// depth. The offsets are negated on the west and south sides.
		Vector3 y1Offset = new Vector3(0, 0, en1.HorizontalWallInfo.WallDepth);
		Vector3 y2Offset = new Vector3(0, 0, en2.HorizontalWallInfo.WallDepth);
		Vector3 x1Offset = new Vector3(en1.VerticalWallInfo.WallDepth, 0, 0);
		Vector3 x2Offset = new Vector3(en2.VerticalWallInfo.WallDepth, 0, 0);
		Vector3 currentPosition = Vector3.zero;

		// All ten loads start before any waiting, so they can run together; each def's callback
		// sets its isDoneLoading flag.
		en1.PillarInfo.loadAsyn();
		en1.VerticalWallInfo.loadAsyn();
		en1.HorizontalWallInfo.loadAsyn();
		// A missing sky is replaced by the default sky asset and written back into the shared
		// info, so it stays on that object after this call.
		if (en1.SkyInfo == null)
		{
			en1.SkyInfo = EnvironmentSkyObjectDef.defaultSkyObject();
		}
		en1.SkyInfo.loadAsyn();
		en1.GroundInfo.loadAsyn();
		en2.PillarInfo.loadAsyn();
		en2.VerticalWallInfo.loadAsyn();
		en2.HorizontalWallInfo.loadAsyn();
		if (en2.SkyInfo == null)
		{
			en2.SkyInfo = EnvironmentSkyObjectDef.defaultSkyObject();
		}
		en2.SkyInfo.loadAsyn();
		en2.GroundInfo.loadAsyn();

		bool isContinue = false;
		// Polls all ten flags about once a frame, with no time limit. Because the wait comes after
		// the check, one extra wait passes once everything has loaded.
		while (!isContinue)
		{
			isContinue = true;
			isContinue &= en1.PillarInfo.isDoneLoading;
			isContinue &= en1.SkyInfo.isDoneLoading;
			isContinue &= en1.VerticalWallInfo.isDoneLoading;
			isContinue &= en1.HorizontalWallInfo.isDoneLoading;
			isContinue &= en1.GroundInfo.isDoneLoading;
			isContinue &= en2.PillarInfo.isDoneLoading;
			isContinue &= en2.SkyInfo.isDoneLoading;
			isContinue &= en2.VerticalWallInfo.isDoneLoading;
			isContinue &= en2.HorizontalWallInfo.isDoneLoading;
			isContinue &= en2.GroundInfo.isDoneLoading;
			yield return new WaitForSeconds(Time.deltaTime);
		}

		// The southwest pillar goes at the origin, then map 1's west run goes +z. Its end z
		// becomes WallLenght1, the seam between the maps; for example, 4 walls of length 8 end at
		// z 32.
		generatePillar(en1.PillarInfo, currentPosition, Vector3.back, wall1.transform);
		currentPosition = generateWall(en1.VerticalWallInfo, currentPosition, wallForwardDirection(EnvironmentBorderName.West), Vector3.forward * en1.VerticalWallInfo.WallLength, y1Number, -x1Offset, wall1.transform);
		float WallLenght1 = currentPosition.z;
		// Map 2's west run continues from the seam, so WallLenght2 is only map 2's share of the z
		// extent.
		currentPosition = generateWall(en2.VerticalWallInfo, currentPosition, wallForwardDirection(EnvironmentBorderName.West), Vector3.forward * en2.VerticalWallInfo.WallLength, y2Number, -x2Offset, wall2.transform);
		float WallLenght2 = currentPosition.z - WallLenght1;
		generatePillar(en2.PillarInfo, currentPosition, Vector3.left, wall2.transform); //generate pillar 2
		// The north run goes +x from the northwest corner, using map 2's horizontal walls facing
		// north.
		currentPosition = generateWall(en2.HorizontalWallInfo, currentPosition, wallForwardDirection(EnvironmentBorderName.North), Vector3.right * en2.HorizontalWallInfo.WallLength, x2Number, y2Offset, wall2.transform);
		generatePillar(en2.PillarInfo, currentPosition, Vector3.forward, wall2.transform); //generate pillar 3

		// The east side runs back down in -z, map 2 first and then map 1, so the position returns
		// to z 0 at the southeast corner, where the pillar faces east.
		currentPosition = generateWall(en2.VerticalWallInfo, currentPosition, wallForwardDirection(EnvironmentBorderName.East), Vector3.back * en2.VerticalWallInfo.WallLength, y2Number, x2Offset, wall2.transform);
		currentPosition = generateWall(en1.VerticalWallInfo, currentPosition, wallForwardDirection(EnvironmentBorderName.East), Vector3.back * en1.VerticalWallInfo.WallLength, y1Number, x1Offset, wall1.transform);
		generatePillar(en1.PillarInfo, currentPosition, Vector3.right, wall1.transform);
		// The south run goes -x with map 1's horizontal walls, back towards the origin.
		currentPosition = generateWall(en1.HorizontalWallInfo, currentPosition, wallForwardDirection(EnvironmentBorderName.South), Vector3.left * en1.HorizontalWallInfo.WallLength, x1Number, -y1Offset, wall1.transform);

		//-------------field----------//
		Vector3 groundStartPoint1 = new Vector3(-en1.VerticalWallInfo.WallDepth * 2, 0, WallLenght1 - en1.GroundInfo.GroundSize.y);
		// Both ground grids start two wall depths west of x 0. Map 1's first row sits one tile
		// below the seam, and groundDirection1 has a negative z, so its rows step south from the
		// seam. Map 2's rows start at the seam and step north.
		Vector3 groundStartPoint2 = new Vector3(-en2.VerticalWallInfo.WallDepth * 2, 0, WallLenght1);
		Vector2 groundSize1 = en1.GroundInfo.GroundSize;
		Vector2 groundSize2 = en2.GroundInfo.GroundSize;
		Vector3 groundDirection1 = new Vector3(groundSize1.x, 0, -groundSize1.y);
		Vector3 groundDirection2 = new Vector3(groundSize2.x, 0, groundSize2.y);
		// Columns cover the full width plus four wall depths and one spare tile, rounded up: width
		// 40, depth 1 and tile 8 give (4+40)/8+1 = 6.5, so 7 columns. Rows cover the map's z
		// extent plus one wall depth: depth 1, WallLenght1 32 and tile 8 give 33/8, so 5 rows.
		int ground1XNumbers = (int)Mathf.Ceil((en1.VerticalWallInfo.WallDepth * 4 + totalSize.x) / groundSize1.x + 1);
		int ground2XNumbers = (int)Mathf.Ceil((en2.VerticalWallInfo.WallDepth * 4 + totalSize.x) / groundSize2.x + 1);
		int ground1ZNumbers = (int)Mathf.Ceil((en1.VerticalWallInfo.WallDepth + WallLenght1) / groundSize1.y);
		int ground2ZNumbers = (int)Mathf.Ceil((en2.VerticalWallInfo.WallDepth + WallLenght2) / groundSize2.y);
		generateGround(en1.GroundInfo, groundStartPoint1, groundDirection1, ground1XNumbers, ground1ZNumbers, ground1.transform);
		generateGround(en2.GroundInfo, groundStartPoint2, groundDirection2, ground2XNumbers, ground2ZNumbers, ground2.transform);
		// The sky goes at half the combined width and at the seam z. The half is integer-divided
		// because generateSky takes ints, so 40 gives 20.
		generateSky(en1.SkyInfo, en2.SkyInfo, totalSize.x / 2, size1.z);
		// Merging has to follow tile placement, because it collects the group's children and then
		// destroys the group.
		combineMeshInChildren(ground1);
		combineMeshInChildren(ground2);
		// Global light and fog come only from map 1's sky, while the field lights use both skies.
		illuminateWorldLight(en1.SkyInfo);
		illuminateFieldLight(en1.SkyInfo, en2.SkyInfo, totalSize, size1, size2);
	}

	/// <summary>
	/// Returns true only when the info and both of its wall defs exist; pillar, ground and sky are
	/// not checked. Otherwise it logs an error and, for a non-null info, swaps in the full default
	/// set, but still returns false.
	/// </summary>
	private static bool nullProtection(EnvironmentObjectInfo mapInfo)
	{
		if (mapInfo != null && mapInfo.VerticalWallInfo != null && mapInfo.HorizontalWallInfo != null)
		{
			return true;
		}

		Debug.LogError("===================mapがnullのため、デフォルトが入るように設定==================");
		if (mapInfo != null)
		{
			mapInfo.generateDefaultMap();
		}
		return false;
	}

	/// <summary>
	/// Lays an xNumbers by zNumbers grid of the loaded ground prefab without rotation. It steps
	/// direction.x per column and direction.z per row from startPoint, so a negative direction.z
	/// lays the rows backwards. A null def places nothing, and so do zero or negative counts.
	/// </summary>
	public static void generateGround(EnvironmentGroundDef ground, Vector3 startPoint, Vector3 direction, int xNumbers, int zNumbers, Transform parent)
	{
		if (ground == null)
		{
			return;
		}

		GameObject groundPrefab = ground.getPrefab();
		for (int i = 0;i < xNumbers;i++) {
			for (int j = 0;j < zNumbers;j++) {
				Vector3 obPosition = startPoint + new Vector3(direction.x * i, 0, direction.z * j);
				GameObject ob = GameObject.Instantiate(groundPrefab, obPosition, Quaternion.identity);
				ob.transform.SetParent(parent);
			}
		}
	}

	/// <summary>
	/// Replaces g with one object of the same name that holds all its children's meshes, baked into
	/// world space through each child's localToWorldMatrix, so the new object stays at the origin.
	/// Every child needs a MeshFilter, and the first child's MeshRenderer supplies the only
	/// material, so g needs at least one child. The box collider is added after the merged mesh,
	/// and then the old group and its tiles are destroyed.
	/// </summary>
	private static void combineMeshInChildren(GameObject g)
	{
		List<CombineInstance> combineList = new List<CombineInstance>();
		GameObject combinedObject = new GameObject(g.name);
		int childCount = g.transform.childCount;
		for (int i = 0;i < childCount;i++)
		{
			GameObject child = g.transform.GetChild(i).gameObject;
			MeshFilter childFilter = child.GetComponent<MeshFilter>();
			CombineInstance combine = new CombineInstance();
			combine.mesh = childFilter.sharedMesh;
			combine.transform = child.transform.localToWorldMatrix;
			combineList.Add(combine);
		}
		Material material = g.transform.GetChild(0).GetComponent<MeshRenderer>().material;
		MeshFilter meshFilter = combinedObject.AddComponent<MeshFilter>();
		MeshRenderer meshRenderer = combinedObject.AddComponent<MeshRenderer>();
		meshRenderer.material = material;
		meshFilter.mesh = new Mesh();
		meshFilter.mesh.CombineMeshes(combineList.ToArray());
		combinedObject.AddComponent<BoxCollider>();
		combinedObject.isStatic = true;
		GameObject.Destroy(g);
	}

	//------------pillar-----------//
	private static void generatePillar(EnvironmentPillarDef pillar1, EnvironmentPillarDef pillar2, Vector3 totoalSize, Transform parent)
	{
		// Places four pillars at the corners of the rectangle from the origin to totoalSize.
		// pillar1's prefab goes at the two z 0 corners and pillar2's at the two far corners, each
		// facing a different axis, made static and put under parent.
		GameObject pillarPrefab1 = pillar1.getPrefab();
		GameObject pillarPrefab2 = pillar2.getPrefab();
		GameObject pillar1Object1 = GameObject.Instantiate(pillarPrefab1, Vector3.zero, Quaternion.identity);
		GameObject pillar1Object2 = GameObject.Instantiate(pillarPrefab1, Vector3.right * totoalSize.x, Quaternion.identity);
		GameObject pillar2Object1 = GameObject.Instantiate(pillarPrefab2, totoalSize, Quaternion.identity);
		GameObject pillar2Object2 = GameObject.Instantiate(pillarPrefab2, Vector3.forward * totoalSize.z, Quaternion.identity);
		pillar1Object1.transform.forward = Vector3.back;
		pillar1Object2.transform.forward = Vector3.right;
		pillar2Object1.transform.forward = Vector3.forward;
		pillar2Object2.transform.forward = Vector3.left;
		pillar1Object1.transform.SetParent(parent);
		pillar1Object2.transform.SetParent(parent);
		pillar2Object1.transform.SetParent(parent);
		pillar2Object2.transform.SetParent(parent);
		pillar1Object1.isStatic = true;
		pillar1Object2.isStatic = true;
		pillar2Object1.isStatic = true;
		pillar2Object2.isStatic = true;
	}

	/// <summary>
	/// Places one static pillar at position, facing forward, under parent.
	/// </summary>
	private static void generatePillar(EnvironmentPillarDef pillar1, Vector3 position, Vector3 forward, Transform parent)
	{
		GameObject pillarPrefab = pillar1.getPrefab();
		GameObject pillarObject1 = GameObject.Instantiate(pillarPrefab, position, Quaternion.identity);
		pillarObject1.transform.forward = forward;
		pillarObject1.transform.SetParent(parent);
		pillarObject1.isStatic = true;
	}

	//------------wall-----------//
	private static Vector3 generateWall(EnvironmentWallDef wall, Vector3 startPosition, Vector3 farwardDirection, Vector3 generateDirection, int numbers, Vector3 wallOffset, Transform parent)
	{
		// Instantiates numbers copies of the wall prefab, the i-th at startPosition plus i steps
		// of generateDirection plus wallOffset, with the forward assignment setting its facing.
		// The returned end point leaves out wallOffset, so the next run starts on the border line:
		// start 0, step (0,0,8) and 4 walls return (0,0,32).
		GameObject wallPrefab = wall.getPrefab();
		for (int i = 0;i < numbers;i++)
		{
			Vector3 obPosition = startPosition + i * generateDirection + wallOffset;
			GameObject pillarObject1 = GameObject.Instantiate(wallPrefab, obPosition, Quaternion.Euler(farwardDirection));
			pillarObject1.transform.forward = farwardDirection;
			pillarObject1.transform.SetParent(parent);
			pillarObject1.isStatic = true;
		}
		return startPosition + generateDirection * numbers;
	}

	//------------sky-----------//
	private static void generateSky(EnvironmentSkyObjectDef s1, EnvironmentSkyObjectDef s2, int x, int z)
	{
		// Both sky prefabs go to the same point, and the second is turned to face -z, so the two
		// face opposite ways across the seam. Neither one is parented or merged.
		GameObject prefab1 = s1.getPrefab();
		GameObject prefab2 = s2.getPrefab();
		Vector3 position = new Vector3(x, 0, z);
		GameObject go1 = GameObject.Instantiate(prefab1, position, Quaternion.identity);
		GameObject go2 = GameObject.Instantiate(prefab2, position, Quaternion.Euler(Vector3.back));
		go2.transform.forward = Vector3.back;
		go1.isStatic = true;
		go2.isStatic = true;
	}

	/// <summary>
	/// Maps a border to the facing of its wall pieces: North gives +z, East +x and West -x. South,
	/// or any other value, gives -z.
	/// </summary>
	public static Vector3 wallForwardDirection(EnvironmentBorderName border)
	{
		Vector3 direction = Vector3.back;
		switch (border)
		{
			case EnvironmentBorderName.North:
				direction = Vector3.forward;
				break;
			case EnvironmentBorderName.East:
				direction = Vector3.right;
				break;
			case EnvironmentBorderName.West:
				direction = Vector3.left;
				break;
		}
		return direction;
	}

	//------------light-----------//
	public static void illuminateWorldLight(EnvironmentSkyObjectDef sky1)
	{
		// Pushes map 1's light rotation, color and intensity, plus its fog range, to the sky
		// controller singleton, which has to exist when this runs.
		EnvironmentSkyController.instance.setLightInfo(sky1.LightForward, sky1.LightColor, sky1.LightIntensity);
		EnvironmentSkyController.instance.setSkyFog(sky1.FogColor, sky1.FogStart, sky1.FogEnd);
	}

	public static void illuminateFieldLight(EnvironmentSkyObjectDef l1, EnvironmentSkyObjectDef l2, SIVectorXZ rightUp, SIVectorXZ size1, SIVectorXZ size2)
	{
		// Fills six global shader light slots. Slots 0 to 2 take l1's positions multiplied by
		// offset1; slots 3 to 5 take l2's positions multiplied by offset2 and subtracted from the
		// far corner center, so map 2's layout is mirrored from that corner. Each position gets w
		// set to 1 after this.
		Vector3 center = new Vector3(rightUp.x, 0, rightUp.z);
		SIVectorXZ offset1 = new SIVectorXZ(rightUp.x, size1.z);
		SIVectorXZ offset2 = new SIVectorXZ(rightUp.x, size2.z);
		Vector4 Light1Position1 = l1.customLight1.position * offset1;
		Vector4 Light1Position2 = l1.customLight2.position * offset1;
		Vector4 Light1Position3 = l1.customLight3.position * offset1;
		Vector4 Light2Position1 = center - (l2.customLight1.position * offset2);
		Vector4 Light2Position2 = center - (l2.customLight2.position * offset2);
		Vector4 Light2Position3 = center - (l2.customLight3.position * offset2);
		Light1Position1.w = 1;
		Light1Position2.w = 1;
		Light1Position3.w = 1;
		Light2Position1.w = 1;
		Light2Position2.w = 1;
		Light2Position3.w = 1;
		Shader.SetGlobalVector("_CustomLight0", Light1Position1);
		Shader.SetGlobalVector("_CustomLight1", Light1Position2);
		Shader.SetGlobalVector("_CustomLight2", Light1Position3);
		Shader.SetGlobalVector("_CustomLight3", Light2Position1);
		Shader.SetGlobalVector("_CustomLight4", Light2Position2);
		Shader.SetGlobalVector("_CustomLight5", Light2Position3);
		Shader.SetGlobalFloat("_CustomLightRadius0", l1.customLight1.radius);
		Shader.SetGlobalFloat("_CustomLightRadius1", l1.customLight2.radius);
		Shader.SetGlobalFloat("_CustomLightRadius2", l1.customLight3.radius);
		Shader.SetGlobalFloat("_CustomLightRadius3", l2.customLight1.radius);
		Shader.SetGlobalFloat("_CustomLightRadius4", l2.customLight2.radius);
		Shader.SetGlobalFloat("_CustomLightRadius5", l2.customLight3.radius);
		Shader.SetGlobalColor("_CustomLightColor0", l1.customLight1.color);
		Shader.SetGlobalColor("_CustomLightColor1", l1.customLight2.color);
		Shader.SetGlobalColor("_CustomLightColor2", l1.customLight3.color);
		Shader.SetGlobalColor("_CustomLightColor3", l2.customLight1.color);
		Shader.SetGlobalColor("_CustomLightColor4", l2.customLight2.color);
		Shader.SetGlobalColor("_CustomLightColor5", l2.customLight3.color);
		// _Brightness comes from l1 only.
		Shader.SetGlobalFloat("_Brightness", l1.Brightness);
	}

	/// <summary>
	/// Single-map version: slots 0 to 2 use l1's lights multiplied by size1, and slots 3 to 5 are
	/// parked at (1000,1000,1000) in white. Radius slots 3 to 5 are not written, so they keep
	/// whatever value was set last.
	/// </summary>
	public static void illuminateFieldLight(EnvironmentSkyObjectDef l1, SIVectorXZ size1)
	{
		SIVectorXZ offset1 = size1;
		Vector4 Light1Position1 = l1.customLight1.position * offset1;
		Vector4 Light1Position2 = l1.customLight2.position * offset1;
		Vector4 Light1Position3 = l1.customLight3.position * offset1;
		Vector4 Light2Position1 = Vector4.one * 1000;
		Vector4 Light2Position2 = Vector4.one * 1000;
		Vector4 Light2Position3 = Vector4.one * 1000;
		Light1Position1.w = 1;
		Light1Position2.w = 1;
		Light1Position3.w = 1;
		Light2Position1.w = 1;
		Light2Position2.w = 1;
		Light2Position3.w = 1;
		Shader.SetGlobalVector("_CustomLight0", Light1Position1);
		Shader.SetGlobalVector("_CustomLight1", Light1Position2);
		Shader.SetGlobalVector("_CustomLight2", Light1Position3);
		Shader.SetGlobalVector("_CustomLight3", Light2Position1);
		Shader.SetGlobalVector("_CustomLight4", Light2Position2);
		Shader.SetGlobalVector("_CustomLight5", Light2Position3);
		Shader.SetGlobalFloat("_CustomLightRadius0", l1.customLight1.radius);
		Shader.SetGlobalFloat("_CustomLightRadius1", l1.customLight2.radius);
		Shader.SetGlobalFloat("_CustomLightRadius2", l1.customLight3.radius);
		Shader.SetGlobalColor("_CustomLightColor0", l1.customLight1.color);
		Shader.SetGlobalColor("_CustomLightColor1", l1.customLight2.color);
		Shader.SetGlobalColor("_CustomLightColor2", l1.customLight3.color);
		Shader.SetGlobalColor("_CustomLightColor3", Color.white);
		Shader.SetGlobalColor("_CustomLightColor4", Color.white);
		Shader.SetGlobalColor("_CustomLightColor5", Color.white);
		Shader.SetGlobalFloat("_Brightness", l1.Brightness);
	}
}
