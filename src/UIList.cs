/*
 * Creates list items by cloning a template GameObject under a root transform.
 */
using UnityEngine;

/// <summary>
/// ゴリゴリのUIColumnスクリプトの簡易化バージョン
/// リストのアイテムの位置があまり変わらないしこっちで十分だと思う
/// </summary>
public class UIList : MonoBehaviour
{
    public Transform InstantiateRoot;
    public GameObject Prefab;

    private void Awake()
    {
        if (InstantiateRoot == null)
        {
            InstantiateRoot = transform;
        }
        // The template is hidden so it does not show as an item itself; its clones start inactive
        // too.
        if (Prefab != null)
        {
            Prefab.SetActive(false);
        }
    }

    /// <summary>
    /// プレファブからインスタンスして呉出すだけ
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T Instantiate<T>() where T : MonoBehaviour
    {
        T script = null;
        if (Prefab != null)
        {
            GameObject go = Instantiate(Prefab);
            // Passing false keeps the clone's local position, rotation and scale under the new
            // parent.
            go.transform.SetParent(InstantiateRoot, false);
            go.SetActive(true);
            // Returns null when no template is set or when no T exists on the clone or its
            // children.
            script = go.GetComponentInChildren<T>();
        }
        else
        {
            Debug.LogError("Need a list item prefab to instantiate");
        }
        return script;
    }

}
