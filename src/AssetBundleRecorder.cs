using UnityEngine;

/// <summary>
/// Remembers, across sessions (PlayerPrefs), which on-demand AssetBundles were downloaded, so
/// they are kept up to date at start-up from then on.
/// </summary>
public static class AssetBundleRecorder
{
    const string KEY_PREFIX = "AssetBundleDownloaded_";

    public static bool IsDownloaded(string i_BundleName)
    {
        return PlayerPrefs.GetInt(KEY_PREFIX + i_BundleName, 0) == 1;
    }

    public static void SaveDownloadedName(string i_BundleName)
    {
        PlayerPrefs.SetInt(KEY_PREFIX + i_BundleName, 1);
        PlayerPrefs.Save();
    }
}
