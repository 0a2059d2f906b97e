/*
 * Component that reads a camera pose from its own animated transform: local position with Z
 * negated, local rotation, and the local scale's x, y and z as near clip, far clip and field of
 * view. InstantiateCameraAnimation loads a prefab through CResourceManager, instantiates it and
 * returns its CCameraAnimation, or null when loading fails or the new object lacks the component,
 * in which case that object is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class CCameraAnimation : MonoBehaviour {
    private Animation m_Animation;

    public Animation AnimationRef
    {
        get { return m_Animation; }
    }

    public Vector3 CameraPosition
    {
        get
        {
            Vector3 ret = transform.localPosition;
            // Example: local position (1, 2, 5) yields (1, 2, -5).
            ret.z = -ret.z;
            return ret;
        }
    }

    public Quaternion CameraRotation
    {
        get { return transform.localRotation; }
    }

    public float NearClipPlane
    {
        get { return transform.localScale.x; }
    }

    public float FarClipPlane
    {
        get { return transform.localScale.y; }
    }

    public float Fov
    {
        get { return transform.localScale.z; }
    }

    public static CCameraAnimation InstantiateCameraAnimation(string i_ResPath)
    {
        GameObject prefab = CMonoSingleton<CResourceManager>.Instance.Load<GameObject>(i_ResPath);
        if (prefab == null)
            return null;

        GameObject newGo = GameObject.Instantiate<GameObject>(prefab);
        CCameraAnimation newCameraAnim = (newGo != null) ? newGo.GetComponent<CCameraAnimation>() : null;
        if (newCameraAnim == null) 
        {
            if (newGo != null)
                Destroy(newGo);
            return null;
        }

        return newCameraAnim;
    }

    protected virtual void Awake()
    {
        m_Animation = GetComponent<Animation>();
    }
}
