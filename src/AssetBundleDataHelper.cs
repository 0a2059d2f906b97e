using System.Collections.Generic;

/// <summary>
/// Name rules of the downloaded AssetBundles for CResourceManager.
/// </summary>
public class AssetBundleDataHelper : SingletonBase<AssetBundleDataHelper>
{
    /// <summary>
    /// Bundles built from the Data/AssetBundles folder carry master data (ScriptableObject defs)
    /// and are named under this prefix.
    /// </summary>
    const string DATA_BUNDLE_PREFIX = "data/";

    /// <summary>
    /// Bundle name keywords left out of the start-up download: the per-map bundle sets of
    /// CSO_AssetBundleSetDef, fetched on demand by DownloadAssetbundleSet.
    /// </summary>
    public List<string> ignoreKeywordList { get; private set; }

    public AssetBundleDataHelper()
    {
        ignoreKeywordList = new List<string>();
    }

    public void PreloadIgnoreList()
    {
        ignoreKeywordList.Clear();
        CSO_AssetBundleSetDef setDef = CSO_AssetBundleSetDef.LoadAssetbundleSet();
        if (setDef == null || setDef.AssetBundleSetGroupList == null)
        {
            return;
        }
        foreach (var group in setDef.AssetBundleSetGroupList)
        {
            if (!string.IsNullOrEmpty(group.AssetBundleName) && !ignoreKeywordList.Contains(group.AssetBundleName))
            {
                ignoreKeywordList.Add(group.AssetBundleName);
            }
        }
    }

    /// <summary>
    /// Whether the bundle's assets overwrite master data instead of being loaded by path.
    /// </summary>
    public bool IsOverwriteDataBundle(string i_BundleName)
    {
        return !string.IsNullOrEmpty(i_BundleName) && i_BundleName.ToLower().StartsWith(DATA_BUNDLE_PREFIX);
    }

    /// <summary>
    /// The key CResourceManager.Load looks an asset up by: its path as given to Resources.Load,
    /// lower case, e.g. "assets/resources/prefab/ui/a.prefab" becomes "prefab/ui/a".
    /// </summary>
    public static string GetKeyName(string i_AssetName)
    {
        string key = i_AssetName.ToLower().Replace('\\', '/');
        const string RESOURCES = "resources/";
        int index = key.LastIndexOf("/" + RESOURCES);
        if (index >= 0)
        {
            key = key.Substring(index + 1 + RESOURCES.Length);
        }
        else if (key.StartsWith("assets/"))
        {
            key = key.Substring("assets/".Length);
        }
        int dot = key.LastIndexOf('.');
        if (dot > key.LastIndexOf('/'))
        {
            key = key.Substring(0, dot);
        }
        return key;
    }
}
