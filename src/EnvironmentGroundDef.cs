/*
 * A ScriptableObject naming a ground prefab and its tile size. loadAsyn fetches the prefab through
 * CResourceManager and sets isDoneLoading once one arrives; the environment builder polls that
 * flag before tiling.
 */
using UnityEngine;

public class EnvironmentGroundDef : ScriptableObject
{
	[SerializeField]
	private string groundName;

	[SerializeField]
	private Vector2 groundSize;
	private static string groundResourcePath = "Prefabs/EnvironmentObjects/Grounds/";
	private static string groundDefaultPrefab = "Prefabs/EnvironmentObjects/Grounds/BattleCity";
	private static string defaultGroundResourcePath = "ScriptableObjects/GroundDef/BlackBee";

	private GameObject loadedPrefab;
	public string GroundName
	{
		get
		{
			return groundName;
		}
	}

	public Vector2 GroundSize
	{
		get
		{
			return groundSize;
		}
	}

	public bool isDoneLoading { get; private set; }

	public void loadAsyn()
	{
		isDoneLoading = false;
		// The prefab path is the ground folder plus groundName.
		CResourceManager.Instance.LoadAsync<GameObject>(groundResourcePath + groundName, loadPrefab);
	}

	public void loadPrefab(GameObject g)
	{
		// A null result re-requests the default ground prefab with this same callback, so
		// isDoneLoading stays false until a non-null prefab arrives.
		if (g == null)
		{
			CResourceManager.Instance.LoadAsync<GameObject>(groundDefaultPrefab, loadPrefab);
			return;
		}
		loadedPrefab = g;
		isDoneLoading = true;
	}

	public GameObject getPrefab()
	{
		return loadedPrefab;
	}

	/// <summary>
	/// Loads synchronously through Resources, without the fallback or the loadedPrefab cache.
	/// </summary>
	public GameObject GetLocalPrefab()
	{
		return Resources.Load<GameObject>(groundResourcePath + groundName);
	}

	public static EnvironmentGroundDef defaultHorizontalDef()
	{
		return CResourceManager.Instance.Load<EnvironmentGroundDef>(defaultGroundResourcePath);
	}
}
