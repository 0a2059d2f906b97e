/*
 * In non-debug builds, deactivates and destroys its GameObject during Awake, so the object only
 * survives in debug builds.
 */
using UnityEngine;

public class DebugOnly : MonoBehaviour {
    protected void Awake()
    {
        if (Debug.isDebugBuild == false)
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }
}
