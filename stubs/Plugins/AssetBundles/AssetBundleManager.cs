// Stand-in for Unity's AssetBundle Manager sample (namespace AssetBundles): no bundle server, every load fails as not found
using System.Collections;
using UnityEngine;

namespace AssetBundles
{
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public object Current { get { return null; } }
		public bool MoveNext() { return !IsDone(); }
		public void Reset() { }
		public abstract bool IsDone();
	}

	public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
	{
		public AsyncOperation ASyncOp { get; protected set; }
		public override bool IsDone() { return true; }
	}

	public class AssetBundleManager : MonoBehaviour
	{
		static string s_BaseDownloadingURL = string.Empty;

		public static void Log(string text) { Debug.Log("[AssetBundleManager] " + text); }

		public static void SetSourceAssetBundleURL(string absolutePath) { s_BaseDownloadingURL = absolutePath; }

		// No manifest to load
		public static AssetBundleLoadOperation Initialize()
		{
			Debug.LogWarning("[AssetBundleManager] no AssetBundleManifest at " + s_BaseDownloadingURL);
			// Returns null where the sample returns an operation that loads the manifest, so a
			// caller yielding on it does not wait.
			return null;
		}

		public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
		{
			Debug.LogError("[AssetBundleManager] asset bundle not found: " + assetBundleName + " (" + levelName + ")");
			return null;
		}
	}
}
