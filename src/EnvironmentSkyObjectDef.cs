/*
 * Holds one map's sky settings: the skybox prefab name, the directional light rotation, color and
 * intensity, the fog color and range, a brightness value, and three CustomLight entries that the
 * builder turns into global shader lights. Loading follows the same async pattern as the other
 * defs, falling back to a default skybox prefab.
 */
using UnityEngine;

[System.Serializable]
public class CustomLight
{
	/// <summary>
	/// Position, color and radius of one field light; the builder multiplies the position by the
	/// map size before using it.
	/// </summary>
	public Vector3 position;
	public Color color;
	public float radius;

	/// <summary>
	/// Parameterless default: a light at (16,5,16) with radius 10.
	/// </summary>
	public CustomLight()
	{
		position = new Vector3(16, 5, 16);
		color = new Color(0.2509804f, 0.2509804f, 0.2509804f);
		radius = 10;
	}

	public CustomLight(Vector3 pos, Color col, float r)
	{
		position = pos;
		color = col;
		radius = r;
	}
}

public class EnvironmentSkyObjectDef : ScriptableObject {
	private static string defaultLightResourcePath = "ScriptableObjects/LightDef/light";

	private static string skyResourcePath = "Prefabs/EnvironmentObjects/Skybox/";
	private static string defaultSkyPrefab = "Prefabs/EnvironmentObjects/Skybox/BattleCity";
	private static string defaultSkyResourcePath = "ScriptableObjects/SkyDef/BattleCity";

	[SerializeField]
	private string skyName;

	/// <summary>
	/// These initial values apply to a newly created asset; values saved in the asset replace them
	/// when it loads.
	/// </summary>
	[SerializeField]
	private Color lightColor = Color.white;

	[SerializeField]
	private Quaternion lightForward = new Quaternion(0.2692668f, 0.327335f, -0.3070969f, 0.852079f);

	[SerializeField]
	private float lightIntensity = 1;

	[SerializeField]
	private Color fogColor = new Color(0.1882353f, 0.22352941f, 0.2509804f);

	[SerializeField]
	private float fogStart = -60;

	[SerializeField]
	private float fogEnd = 680;

	[SerializeField]
	private float brightness = 0.38f;

	/// <summary>
	/// Public fields, so Unity serializes them with the asset; initValue overwrites all three.
	/// </summary>
	public CustomLight customLight1;
	public CustomLight customLight2;
	public CustomLight customLight3;

	private GameObject loadedPrefab;

	public string SkyName {
		get {
			return skyName;
		}
	}

	public Color LightColor {
		get {
			return lightColor;
		}
	}

	public Quaternion LightForward {
		get {
			return lightForward;
		}
	}

	public float LightIntensity {
		get {
			return lightIntensity;
		}
	}

	public Color FogColor {
		get {
			return fogColor;
		}
	}

	public float FogStart {
		get {
			return fogStart;
		}
	}

	public float FogEnd {
		get {
			return fogEnd;
		}
	}

	public float Brightness {
		get {
			return brightness;
		}
	}

	public bool isDoneLoading { get; private set; }

	public void loadAsyn() {
		isDoneLoading = false;
		CResourceManager.Instance.LoadAsync<GameObject>(skyResourcePath + skyName, loadPrefab);
	}

	public void loadPrefab(GameObject g) {
		if (g == null) {
			CResourceManager.Instance.LoadAsync<GameObject>(defaultSkyPrefab, loadPrefab);
			return;
		}
		loadedPrefab = g;
		isDoneLoading = true;
	}

	public GameObject getPrefab() {
		return loadedPrefab;
	}

	public static EnvironmentSkyObjectDef defaultSkyObject() {
		return CResourceManager.Instance.Load<EnvironmentSkyObjectDef>(defaultSkyResourcePath);
	}

	/// <summary>
	/// Resets the three lights: the first to the CustomLight defaults, and the other two to
	/// (28,5,32) and (28,5,16), both with radius 10.
	/// </summary>
	public void initValue() {
		customLight1 = new CustomLight();
		customLight2 = new CustomLight(new Vector3(28, 5, 32), new Color(0.1254902f, 0.1254902f, 0.1254902f), 10);
		customLight3 = new CustomLight(new Vector3(28, 5, 16), new Color(0.1254902f, 0.1254902f, 0.1254902f), 10);
	}
}
