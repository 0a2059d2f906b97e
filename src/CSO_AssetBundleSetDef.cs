/*
 * Maps base map IDs to the name of the asset bundle that contains them. The asset itself is loaded
 * from a fixed Resources path.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "ScriptableObject/AssetBundleSet", fileName = "AssetBundleSet")]
public class CSO_AssetBundleSetDef : ScriptableObject
{
    private const string AssetBundleSetPath = "ScriptableObjects/AssetBundleSet/AssetBundleSet";
    [System.Serializable]
    public class AssetBundleSetGroup
    {
        public string AssetBundleName;
        public List<int> BaseMapIDList;
    }

    public List<AssetBundleSetGroup> AssetBundleSetGroupList;

    public string GetAssetBundleName(int baseMapID)
    {
        for (int i = 0; i < AssetBundleSetGroupList.Count; ++i)
        {
            // Groups are checked in list order, so an ID listed in several groups resolves to the
            // first one. An ID in no group returns an empty string.
            if (AssetBundleSetGroupList[i].BaseMapIDList.Contains(baseMapID))
                return AssetBundleSetGroupList[i].AssetBundleName;
        }

        return string.Empty;
    }

    public static CSO_AssetBundleSetDef LoadAssetbundleSet()
    {
        // Resources.Load returns null when no asset of this type exists at the path.
        return Resources.Load<CSO_AssetBundleSetDef>(AssetBundleSetPath);
    }
}
