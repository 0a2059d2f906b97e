/*
 * Drives a character-viewer camera from touch and mouse-wheel input. One finger rotates a center
 * object, two fingers pinch-zoom the camera along its local Z and slide the center up or down
 * between foot and head height, and the mouse wheel zooms as well. Two-finger state (entry
 * spacing, entry distance, previous midpoint) is captured on the first frame a second finger
 * arrives and is cleared once fewer than two remain. A reset button restores the camera and center
 * positions recorded in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
public class CCharacterViewCamera : CMonoBehaviour
{
    #region MemberVariable
    /// <summary>
    /// Taken once from the input manager in Start; touchRotate iterates it and also indexes it by
    /// each touch's FingerId.
    /// </summary>
    private CInputManager.ITouchInfo[] m_thouchInfo;
    private Camera _cam = null;
    private Vector3 m_firstCamPos;
    private Vector3 m_firstCenterPos;
    /// <summary>
    /// Distances are negative local Z values: -1 is the closest allowed position and -8 the
    /// farthest, and the distance setter clamps into this range.
    /// </summary>
    private float m_minDistance = -1f;
    private float m_maxDistance = -8f;
    /// <summary>
    /// Finger midpoint from the previous frame; Vector2.zero marks that there is none yet, so the
    /// first slide frame of a gesture moves nothing.
    /// </summary>
    private Vector2 m_PreviousFrameTouchPos = Vector2.zero;
    [SerializeField]
    private GameObject m_camCenter;
    [SerializeField]
    private Button m_CamResetBtn;
    /// <summary>
    /// True while a two-finger gesture is active, so Update captures entry values only on its first
    /// frame and runs TwoFingerEnd once when it ends.
    /// </summary>
    private bool m_TouchTowFinger;
    /// <summary>
    /// Spacing and distance captured at gesture start; pinch scales against these instead of the
    /// previous frame, so repeated frames do not compound.
    /// </summary>
    private float m_EntryFingerDistance;
    private float m_EntryCamDistance;
    private Transform m_CurrentCamTrans;
    public Animator m_anime;
    #endregion

    #region Manager
    private CResourceManager resMan
    {
        get { return CMonoSingleton<CResourceManager>.Instance; }
    }

    private CInputManager m_inputManager
    {
        get { return CMonoSingleton<CInputManager>.Instance; }
    }
    #endregion

    #region Accesser
    private Camera m_cam
    {
        get
        {
            // Looked up from the same GameObject on first use and cached.
            if (_cam == null)
            {
                _cam = GetComponent<Camera>();
            }
            return _cam;
        }
    }

    private Vector3 m_HeadPos
    {
        get { return m_anime.GetBoneTransform(HumanBodyBones.Head).position; }
    }
    private Vector3 m_FootPos
    {
        // The foot is always taken as the world origin; it is the lower bound for slide and the
        // foot point in the off-screen test.
        get { return Vector3.zero; }
    }

    private float m_CamCurrentDistance
    {
        get
        {
            return m_cam.transform.localPosition.z;
        }
        // Clamps and also forces local X and Y to zero. Example: -0.5 is at or above -1, so Z
        // becomes -1; -9 becomes -8; -4 is kept.
        set
        {
            if (m_minDistance <= value)
            {
                m_cam.transform.localPosition = new Vector3(0f, 0f, m_minDistance);
            }
            else if (m_maxDistance >= value)
            {
                m_cam.transform.localPosition = new Vector3(0f, 0f, m_maxDistance);
            }
            else
            {
                m_cam.transform.localPosition = new Vector3(0f, 0f, value);
            }
        }
    }
    #endregion

    #region MainProcess
    protected override void Awake()
    {
        // Recorded once so CamReset can restore them.
        m_firstCamPos = gameObject.transform.localPosition;
        m_firstCenterPos = m_camCenter.transform.position;
        m_CamResetBtn.onClick.AddListener(CamReset);
    }
    // Use this for initialization
    void Start ()
    {
        m_thouchInfo = m_inputManager.TouchInfos;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Cached for LateUpdate, which writes this transform back to the camera.
        m_CurrentCamTrans = m_cam.transform;
        mouseMonitoring();

        if(m_inputManager.TouchCount >= 1)
        {
            // Exactly one touch rotates; two or more touches run the two-finger gesture instead.
            if (m_inputManager.TouchCount == 1)
            {
                touchRotate();
            }
            if (m_inputManager.TouchCount >= 2)
            {
                if (!m_TouchTowFinger)
                {
                    // Entry spacing and distance are captured before the flag is set, so this runs
                    // once per gesture.
                    EnterTwoFingerFrame();
                    m_TouchTowFinger = true;
                }
                TwoFingerFrame();
            }
        }

        if (m_inputManager.TouchCount < 2)
        {
            // When touches drop below two, the gesture ends once and the stored midpoint is
            // cleared, so the next gesture starts with no jump.
            if (m_TouchTowFinger)
            {
                m_TouchTowFinger = false;
                TwoFingerEnd();
            }
        }
    }

    public void LateUpdate()
    {
        // The camera transform is written back only while neither the head nor the foot is judged
        // off screen.
        if(!CharacterisOutOfScreen())
        {
            m_cam.transform.position = m_CurrentCamTrans.position;
            m_cam.transform.rotation = m_CurrentCamTrans.rotation;
        }
    }
    #endregion

    #region Process
    void EnterTwoFingerFrame()
    {
        Vector3 fingerZeroAt = m_inputManager.GetTouchInfoByIndex(0).Pos;
        Vector3 fingerOneAt = m_inputManager.GetTouchInfoByIndex(1).Pos;

        m_EntryFingerDistance = Vector3.Distance(fingerZeroAt, fingerOneAt);
        // Stored as the negative local Z, so pinch scales a negative number.
        m_EntryCamDistance = m_CamCurrentDistance;
    }

    public void CamReset()
    {
        this.gameObject.transform.localPosition = m_firstCamPos;
        // Reset also puts the center's rotation back to identity, not just the two recorded
        // positions.
        m_camCenter.transform.rotation = Quaternion.identity;
        m_camCenter.transform.position = m_firstCenterPos;
    }
    
    void TwoFingerFrame()
    {
        // Pinch and slide both read fingers 0 and 1 from the input manager each frame.
        pinch();
        slide();
    }

    void TwoFingerEnd()
    {
        m_PreviousFrameTouchPos = Vector2.zero;
    }

    void touchRotate()
    {
        foreach (CInputManager.ITouchInfo touch in m_thouchInfo)
        {
            // Only Began or Moved touches with a FingerId other than -1 rotate; the dominant axis
            // of the delta picks a single rotation.
            if (touch.eTouchPhase == TouchPhase.Moved || touch.eTouchPhase == TouchPhase.Began)
            {
                if (touch.FingerId != -1)
                {
                    int zero = touch.FingerId;
                    // x,yどっちが大きいか取得する
                    Vector2 touchPosDelta = m_thouchInfo[zero].PosDelta;
                    // Horizontal drags spin the center about the world Y axis by delta.x degrees;
                    // otherwise it tilts about its own X axis by -delta.y degrees.
                    if (Mathf.Abs(touchPosDelta.x) > Mathf.Abs(m_thouchInfo[zero].PosDelta.y))
                    {
                        m_camCenter.transform.Rotate(new Vector3(0, m_thouchInfo[zero].PosDelta.x, 0), Space.World);
                    }
                    else
                    {
                        m_camCenter.transform.Rotate(new Vector3(m_thouchInfo[zero].PosDelta.y * -1f, 0, 0));
                    }
                }
            }
        }
    }

    void slide()
    {
        Vector2 fingerZeroAt = m_inputManager.GetTouchInfoByIndex(0).Pos;
        Vector2 fingerOneAt = m_inputManager.GetTouchInfoByIndex(1).Pos;

        Vector2 fingerCenterAt = (fingerZeroAt + fingerOneAt) / 2f;
        // First frame of a gesture: the previous midpoint becomes the current one, so the delta is
        // zero.
        if(m_PreviousFrameTouchPos == Vector2.zero)
        {
            m_PreviousFrameTouchPos = fingerCenterAt;
        }
        // Screen Y change scaled by 0.01. Example: the midpoint moves from y 500 to 520, giving
        // (500 - 520) * 0.01 = -0.2, so the center drops by 0.2.
        float yAxisAxelation = m_PreviousFrameTouchPos.y - fingerCenterAt.y;

        yAxisAxelation *= 0.01f;

        // The new height is clamped between the foot height (0) and the head bone height, and the
        // center's X and Z are set to 0 in every branch.
        if (m_HeadPos.y <= (m_camCenter.transform.position.y + yAxisAxelation))
        {
            m_camCenter.transform.position = new Vector3(0f, m_HeadPos.y, 0f);
        }
        else if (m_FootPos.y >= (m_camCenter.transform.position.y + yAxisAxelation))
        {
            m_camCenter.transform.position = new Vector3(0f, m_FootPos.y, 0f);
        }
        else
        {
            m_camCenter.transform.position = new Vector3(0f, m_camCenter.transform.position.y + yAxisAxelation, 0f);
        }
        m_PreviousFrameTouchPos = fingerCenterAt;
    }

    /// <summary>
    /// ２本指の中間地点を取得する
    /// </summary>
    /// <returns>中間地点</returns>
    Vector2 GetTwoFingerCenterPos()
    {
        Vector2 fingerZeroAt = m_inputManager.GetTouchInfoByIndex(0).Pos;
        Vector2 fingerOneAt = m_inputManager.GetTouchInfoByIndex(1).Pos;

        // Lerp at 0.5 gives the same midpoint that slide computes by averaging.
        return Vector2.Lerp(fingerZeroAt, fingerOneAt, 0.5f);
    }

    /// <summary>
    /// 頭または足の位置が画面右上の外側にあるか
    /// </summary>
    /// <returns>結果</returns>
    bool CharacterisOutOfScreen()
    {
        Vector3 headPosInScreen = m_cam.WorldToScreenPoint(m_HeadPos);
        Vector3 footPosInScreen = m_cam.WorldToScreenPoint(m_FootPos);
        Rect rectInCam = m_cam.pixelRect;

        // True only when the head or the foot projects at or beyond both the pixel rect's width
        // and its height, i.e. past the top-right corner.
        if (headPosInScreen.x >= 0 && headPosInScreen.x >= rectInCam.width && headPosInScreen.y >= 0 && headPosInScreen.y >= rectInCam.height
            || footPosInScreen.x >= 0 && footPosInScreen.x >= rectInCam.width && footPosInScreen.y >= 0 && footPosInScreen.y >= rectInCam.height)
        {
            return true;
        }
        return false;
    }

    void mouseMonitoring()
    {
        float mouseWheelScroll = Input.GetAxis("Mouse ScrollWheel");
        // A zero axis value means no scroll this frame, so zoom is skipped.
        if (mouseWheelScroll != 0f)
        {
            zoomInMouse(mouseWheelScroll);
        }
    }

    void zoomInMouse(float delta)
    {
        // The wheel delta is doubled and added to the negative Z: a scroll of 0.1 moves -4 to
        // -3.8, closer; the setter clamps the result.
        m_CamCurrentDistance += delta * 2f;
    }

    void pinch()
    {
        Vector2 fingerZeroAt = m_inputManager.GetTouchInfoByIndex(0).Pos;
        Vector2 fingerOneAt = m_inputManager.GetTouchInfoByIndex(1).Pos;
        float tempFingersDistance = Vector2.Distance(fingerZeroAt, fingerOneAt);
        // Distance = entry spacing / current spacing * entry distance. Example: fingers spreading
        // from 100 to 200 pixels with an entry distance of -4 give -2, closer.
        m_CamCurrentDistance = (m_EntryFingerDistance / tempFingersDistance * m_EntryCamDistance);
    }
    

    #endregion
}
