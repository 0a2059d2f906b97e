/*
 * Test component that puts the singleton asset bundle manager into its test mode and, at start,
 * requests the bundle named gamerule. The load-complete callback does nothing.
 */
using UnityEngine;

public class sak_test : MonoBehaviour
{
    CAssetBundleManager m_AssetBundleManager;

    // Start is called before the first frame update
    void Start()
    {
        m_AssetBundleManager = CMonoSingleton<CAssetBundleManager>.Instance;
        m_AssetBundleManager.TestMode();
        m_AssetBundleManager.LoadAssetBundleFromWWW("gamerule", CompleteLoadAssetBundle, null, null);
    }

    void CompleteLoadAssetBundle(AssetBundle obj)
    {
    }

    void CompleteLoadAsset(UnityEngine.Object param)
    {
        var ruleDef = (CSO_GameRuleDef)Instantiate(param);
        Debug.Log(ruleDef.m_Def.id);

    }
}
