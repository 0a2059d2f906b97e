/*
 * Pool hooks that spawn a prefab by id at a position and rotation, and destroy a GameObject.
 */
using UnityEngine;

/// <summary>
/// IPunPrefabPool.cs のコピー
/// </summary>
public interface IPunPrefabPool
{
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
    void Destroy(GameObject gameObject);
}
