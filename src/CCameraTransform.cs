/*
 * Plain holder for a camera pose, position, rotation and field of view, that modes and modifiers
 * edit and ApplyTo finally writes onto a Camera. The copy constructor and both CopyFrom overloads
 * copy the three fields directly, and a new instance starts at the origin, unrotated, with a field
 * of view of 60.
 */
using UnityEngine;

public class CCameraTransform {
    private Vector3 m_vPosition;
    private Quaternion m_qRotation;
    private float m_Fov;

    public CCameraTransform()
    {
        m_vPosition = Vector3.zero;
        m_qRotation = Quaternion.identity;
        m_Fov = 60;
    }

    public CCameraTransform(CCameraTransform i_Src)
    {
        m_vPosition = i_Src.m_vPosition;
        m_qRotation = i_Src.m_qRotation;
        m_Fov = i_Src.m_Fov;
    }

    public Vector3 Position
    {
        get { return m_vPosition; }
        set { m_vPosition = value; }
    }

    public Quaternion Rotation
    {
        get { return m_qRotation; }
        set { m_qRotation = value; }
    }

    public float FieldOfView
    {
        get { return m_Fov; }
        // Example: 0 becomes 1 and 200 becomes 180; the copy paths write the field directly and
        // skip this clamp.
        set { m_Fov = Mathf.Clamp(value, 1.0f, 180.0f); }
    }

    public Vector3 Forward
    {
        // Local axes of the rotation, used by modes to place points relative to the camera.
        get { return m_qRotation * Vector3.forward; }
    }
    public Vector3 Right
    {
        get { return m_qRotation * Vector3.right; }
    }
    public Vector3 Up
    {
        get { return m_qRotation * Vector3.up; }
    }

    public void CopyFrom(CCameraTransform i_Src)
    {
        m_vPosition = i_Src.m_vPosition;
        m_qRotation = i_Src.m_qRotation;
        m_Fov = i_Src.m_Fov;
    }

    public void CopyFrom(Camera i_Src)
    {
        m_vPosition = i_Src.transform.position;
        m_qRotation = i_Src.transform.rotation;
        m_Fov = i_Src.fieldOfView;
    }

    public void ApplyTo(Camera io_Camera)
    {
        // With no camera nothing is written.
        if (io_Camera == null)
            return;
        io_Camera.transform.position = m_vPosition;
        io_Camera.transform.rotation = m_qRotation;
        io_Camera.fieldOfView = m_Fov; 
    }
}
