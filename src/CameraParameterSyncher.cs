/*
 * Every frame, including in the editor, copies lens and background settings from one camera to
 * another and mirrors three image-effect components from this object onto the destination object
 * by reflection. Update returns early while either camera is unassigned, and the effect copy needs
 * this object and the destination to carry each of the three effects.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using System;
using System.Reflection;

[ExecuteInEditMode]
public class CameraParameterSyncher : MonoBehaviour
{
    [SerializeField] private Camera original;
    [SerializeField] private Camera target;
    [SerializeField] private GameObject destination;

    private void Update()
    {
        if (original == null || target == null)
            return;

        target.fov = original.fov;
        target.backgroundColor = original.backgroundColor;
        target.orthographic = original.orthographic;
        target.orthographicSize = original.orthographicSize;

        CopyComponent<Bloom>();
        CopyComponent<ContrastEnhance>();
        CopyComponent<ScreenOverlay>();
    }

    /// <summary>
    /// Type.GetFields returns only public fields, so private state is not copied; enabled is a
    /// property, not a field, which is why it is copied separately afterwards.
    /// </summary>
    private void CopyComponent<T>() where T : MonoBehaviour
    {
        T monoBehaviour = gameObject.GetComponent<T>();
        Type type = monoBehaviour.GetType();
        T monoBehaviour_copy = destination.GetComponent<T>();

        FieldInfo[] fieldInfos = type.GetFields();
        foreach (FieldInfo fieldInfo in fieldInfos)
            fieldInfo.SetValue(monoBehaviour_copy, (fieldInfo.GetValue(monoBehaviour)));
        monoBehaviour_copy.enabled = monoBehaviour.enabled;
    }
}
