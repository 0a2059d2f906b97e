/*
 * A ScriptableObject wall definition: loadAsyn starts an asynchronous load of the named prefab,
 * and loadPrefab is the callback that stores it and sets isDoneLoading. Callers poll isDoneLoading
 * before calling getPrefab, which returns null before the first load completes. The two static
 * helpers load the stock vertical and horizontal definitions.
 */
using UnityEngine;

/// <summary>
/// Wall definition: one wall piece's length along the map edge and its depth. Loading falls back
/// to a default prefab when the named one is missing (as EnvironmentPillarDef).
/// </summary>
public class EnvironmentWallDef : ScriptableObject {
	private static string wallResourcePath = "Prefabs/EnvironmentObjects/Walls/";
	private static string defaultWallPrefab = "Prefabs/EnvironmentObjects/Walls/BattleCity";
	private static string defaultVerticalResourcePath = "ScriptableObjects/WallDef/BlackBeeVertical";
	private static string defaultHorizontalResourcePath = "ScriptableObjects/WallDef/BlackBeeHorizontal";

	[SerializeField]
	private string wallName;

	[SerializeField]
	private int wallLength = 1;

	[SerializeField]
	private int wallDepth = 1;

	private GameObject loadedPrefab;

	public int WallLength {
		get {
			return wallLength;
		}
	}

	public int WallDepth {
		get {
			return wallDepth;
		}
	}

	public bool isDoneLoading { get; private set; }

	public void loadAsyn() {
		// Reset first, so a finished earlier load is not taken as the new one.
		isDoneLoading = false;
		CResourceManager.Instance.LoadAsync<GameObject>(wallResourcePath + wallName, loadPrefab);
	}

	public void loadPrefab(GameObject g) {
		if (g == null) {
			// A missing prefab requests the default path with this same callback, so isDoneLoading
			// stays false until some prefab arrives.
			CResourceManager.Instance.LoadAsync<GameObject>(defaultWallPrefab, loadPrefab);
			return;
		}
		loadedPrefab = g;
		isDoneLoading = true;
	}

	public GameObject getPrefab() {
		return loadedPrefab;
	}

	public static EnvironmentWallDef defaultVerticalDef() {
		// A synchronous load, unlike the prefab load.
		return CResourceManager.Instance.Load<EnvironmentWallDef>(defaultVerticalResourcePath);
	}

	public static EnvironmentWallDef defaultHorizontalDef() {
		return CResourceManager.Instance.Load<EnvironmentWallDef>(defaultHorizontalResourcePath);
	}
}
