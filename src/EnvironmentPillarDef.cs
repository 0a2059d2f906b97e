/*
 * A ScriptableObject naming a pillar prefab. loadAsyn fetches the prefab through CResourceManager,
 * falls back to a default pillar prefab on a null result, and sets isDoneLoading once a prefab is
 * held for getPrefab.
 */
using UnityEngine;

public class EnvironmentPillarDef : ScriptableObject {
	private static string pillarResourcePath = "Prefabs/EnvironmentObjects/Pillars/";
	private static string defaultpillarPrefab = "Prefabs/EnvironmentObjects/Pillars/BattleCity";
	private static string defaultPillarResourcePath = "ScriptableObjects/PillarDef/BlackBee";

	[SerializeField]
	private string pillarName;

	[SerializeField]
	private Vector2 pillarSize;

	private GameObject loadedPrefab;
	public string PillarName {
		get {
			return pillarName;
		}
	}

	public Vector2 PillarSize {
		get {
			return pillarSize;
		}
	}

	public bool isDoneLoading { get; private set; }

	public void loadAsyn() {
		isDoneLoading = false;
		CResourceManager.Instance.LoadAsync<GameObject>(pillarResourcePath + pillarName, loadPrefab);
	}

	/// <summary>
	/// On null, it retries the default path with itself as the callback; loadedPrefab is only ever
	/// set from a non-null object.
	/// </summary>
	public void loadPrefab(GameObject g) {
		if (g == null) {
			CResourceManager.Instance.LoadAsync<GameObject>(defaultpillarPrefab, loadPrefab);
			return;
		}
		loadedPrefab = g;
		isDoneLoading = true;
	}

	public GameObject getPrefab() {
		return loadedPrefab;
	}

	public static EnvironmentPillarDef defaultPillar() {
		return CResourceManager.Instance.Load<EnvironmentPillarDef>(defaultPillarResourcePath);
	}
}
