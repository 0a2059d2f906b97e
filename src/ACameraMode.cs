/*
 * Base for camera modes that each keep their own CCameraTransform, which a controller reads after
 * calling the mode's LateUpdate. InitCameraMode stores the camera and seeds that transform from
 * the camera's current position, rotation and field of view, so it runs before anything that reads
 * CameraRef. TermCameraMode clears the id and camera but leaves the transform as it was.
 * OnBecomeActive and OnBecomeInActive are hooks for mode switches, and GetResetYaw gives
 * subclasses a yaw in degrees from 0 up to 360.
 */
using UnityEngine;

public abstract partial class ACameraMode {
    private int m_CameraModeId;
    private Camera m_Camera;
    /// <summary>
    /// Created with the object, so CameraTransform is never null, even before InitCameraMode.
    /// </summary>
    private CCameraTransform m_CameraTransform = new CCameraTransform();

    protected float m_CameraExtraPitch;

    protected ACameraMode()
    {
    }

    public int CameraModeId
    {
        get { return m_CameraModeId; }
    }

    public Camera CameraRef
    {
        get { return m_Camera; }
    }

    public CCameraTransform CameraTransform
    {
        get { return m_CameraTransform; }
    }

    #region Property
    /// <summary>
    /// CameraModifier real time test
    /// </summary>
    public virtual bool IsDisableModifier
    {
        get { return false; }
    }
    #endregion

    /// <summary>
    /// CCameraController.AddCameraMode calls this before storing the mode; GetResetYaw and
    /// CameraRef depend on the camera set here.
    /// </summary>
    public virtual void InitCameraMode(int i_CameraModeId, Camera i_Camera, IInitParams i_Params)
    {
        m_CameraModeId = i_CameraModeId;
        m_Camera = i_Camera;
        
        m_CameraTransform.Position = m_Camera.transform.position;
        m_CameraTransform.Rotation = m_Camera.transform.rotation;
        m_CameraTransform.FieldOfView = m_Camera.fieldOfView;
    }

    public void TermCameraMode()
    {
        m_CameraModeId = 0;
        m_Camera = null;
    }

    public virtual void OnBecomeActive(ACameraMode i_PrevMode, IActivateParams i_Params = null)
    {

    }

    public virtual void OnBecomeInActive(ACameraMode i_NextMode)
    {
    }

    /// <summary>
    /// 리셋 카메라 방향
    /// </summary>
    /// <returns>Direction.</returns>
    protected float GetResetYaw(Transform pawnTransform)
    {
        var controller = m_Camera.GetComponent<CCameraController>();

        var resetDirection = Vector3.forward;
        var yaw = 0f;
        if (controller != null && controller.HasResetLookAtLocation)
        {
            resetDirection = (controller.ResetLookAtLocation - pawnTransform.position);
            resetDirection = resetDirection.normalized;

            // yaw
            yaw = Vector3.Angle(Vector3.forward, resetDirection);
            // A pawn east of the look-at point means the direction's x is negative, the same
            // mirroring case as the else branch.
            if (pawnTransform.position.x > controller.ResetLookAtLocation.x)
                yaw = 360 - yaw;
        }
        else
        {
            resetDirection = pawnTransform.forward;
            yaw = Vector3.Angle(Vector3.forward, resetDirection);
            if (resetDirection.x < 0)
                yaw = 360 - yaw;
        }
        return yaw;
    }

    public virtual void LateUpdate()
    {
    }

    public virtual void LookBehind(){
    }

    /// <summary>
    /// Only stores the value; nothing in this class reads m_CameraExtraPitch.
    /// </summary>
    public void setExtraPitch(float pitch)
    {
        m_CameraExtraPitch = pitch;
    }
}
