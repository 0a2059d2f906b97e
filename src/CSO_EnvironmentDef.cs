/*
 * Describes one environment setup: a skydome prefab, a color lookup texture, an additive
 * background scene and character light settings. GenerateEnvironment is a coroutine that spawns
 * the skydome and loads the background scene additively. It waits until loading finishes, then
 * shifts that scene's root objects by the given offset.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

[CreateAssetMenu(menuName = "ScriptableObject/EnvironmentDef", fileName = "NewEnvironmentDef")]
public class CSO_EnvironmentDef : ScriptableObject
{
    public const string SKYDOME_PATH = "Prefabs/Skydome/";
    public const string BACKGROUND_PATH = "/TALLERIA/Scenes/Environment/";
    
    [SerializeField]
    [HideInInspector]
    private GameObject m_SkydomePrefab;
    [SerializeField]
    [HideInInspector]
    private Texture2D m_LUT;

    [SerializeField]
    [HideInInspector]
    private string m_BackgroundScene = string.Empty;

    [SerializeField]
    [HideInInspector]
    private Color m_LightColor = Color.white;

    [SerializeField]
    [HideInInspector]
    [Range(0f, 8f)]
    private float m_Intensity = 1f;

    [SerializeField]
    [HideInInspector]
    [Range(0f, 8f)]
    private float m_BounceIntensity = 1f;

    /// <summary>
    /// Rotation that points the character light straight down.
    /// </summary>
    readonly Vector3 LIGHT_ROTATION = new Vector3(90f, 0f, 0f);

    public string sceneName { get { return m_BackgroundScene; } }

    void AddCharacterLight()
    {
        GameObject go = new GameObject("CharacterDirectionalLight");
        var light = go.AddComponent<Light>();
        light.type = LightType.Directional;
        light.color = m_LightColor;
        light.intensity = m_Intensity;
        light.bounceIntensity = m_BounceIntensity;
        // Only objects on the layer named Character receive this light.
        light.cullingMask = (1 << LayerMask.NameToLayer("Character"));
        go.transform.rotation = Quaternion.Euler(LIGHT_ROTATION);
    }

    /// <summary>
    /// Coroutine that adds or reuses a ColorCorrectionLookup on the main camera and converts m_LUT
    /// into it. It stops early when there is no LUT or no main camera.
    /// </summary>
    System.Collections.IEnumerator ApplyColorCorrection()
    {
        if(m_LUT == null)
        {
            Debug.Log("LUT is null.");
            yield break;
        }
        
        var cam = Camera.main;
        if(cam == null)
        {
            yield break;
        }
        
        Debug.Log("SetupLUT");
        var corr = cam.GetComponent<ColorCorrectionLookup>();
        if(corr == null)
        {
            corr = cam.gameObject.AddComponent<ColorCorrectionLookup>();
        }
        // Waits one frame after the component may have been added, then converts the texture.
        yield return null;
        corr.Convert(m_LUT, string.Empty);
    }

    public System.Collections.IEnumerator GenerateEnvironment(Vector3 environmentOffset)
    {
        Debug.Log("SetupEnvironment");
        InstantiateSkydome();

        //강화상점에서는 캐릭터 화면 전환 방향을 아크 부드래이드
        //딸깍하고 했던 것을 1020이상에서 변경. AddCharacterLight제거
        Debug.Log("Load Scene " + sceneName);
        // Additive mode keeps the current scene loaded. The scene is found by name, so
        // m_BackgroundScene must name a scene that can be loaded.
        var asyncLoad = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        if(asyncLoad == null)
        {
            yield break;
        }
        // Polls each frame until loading completes, so a caller yielding on this coroutine resumes
        // only after the scene exists.
        while(!asyncLoad.isDone)
            yield return null;

        //현재 Scene을 땡겨와서 Environment를 이동하는 방식이었지만
        //현재는 Scene을 불러올 때 environmentOffset으로 위치를 정하여 불러온다.
        
        var scene = SceneManager.GetSceneByName(sceneName);
        if(scene.IsValid())
        {
            var rootObjs = scene.GetRootGameObjects();
            foreach(var r in rootObjs)
            {
                // Only root objects are moved; their children follow through their parent
                // transforms.
                r.transform.position += environmentOffset;
            }
            Debug.Log("moved " + rootObjs.Length + " object of " + environmentOffset);
        }
    }

    void InstantiateSkydome()
    {
        if(m_SkydomePrefab == null)
        {
            return;
        }
        var skydomeTransform = Instantiate(m_SkydomePrefab).transform;
        // The skydome stays at the world origin and ignores environmentOffset.
        skydomeTransform.position = Vector3.zero;
        skydomeTransform.rotation = Quaternion.identity;    
    }
}
