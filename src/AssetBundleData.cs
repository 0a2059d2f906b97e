/*
 * Defines an editable asset that holds two serializable lists. One lists bundles with download and
 * overwrite flags, and the other maps a key name to a bundle name and an asset name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "ScriptableObject/AssetBundleData", fileName = "AssetBundleData")]
public class AssetBundleData : ScriptableObject
{
    [Serializable]
    public class BundleData
    {
        public string bundleName;
        public bool isFirstDownLoad;
        public bool isOverwriteDef;
    }

    [Serializable]
    public class AssetData
    {
        public string m_KeyName;
        public string m_BundleName;
        public string m_AssetName;
    }

    public List<BundleData> bundleDatas;
    public List<AssetData> assetDatas;
}
