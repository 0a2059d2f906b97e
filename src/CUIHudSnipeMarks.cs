/*
 * Shows up to m_MaxMarkCount markers, one per registered player pawn, at the muzzle of that pawn's
 * gun while the pawn is in an aim action with its sniper laser visible. Awake builds the pool of
 * marks. RegisterPlayerPawn and UnregisterPlayerPawn bind pawns to slots and release them. Update
 * sets a shared scope flag and then lets each mark reposition and fade. A mark follows the muzzle
 * projected onto the canvas given through CanvasRef, or jumps to the reticle centre when a scope
 * reticle is fully shown. A mark drops its own pawn once that pawn dies or leaves the aim action.
 */
using UnityEngine;
using UnityEngine.UI;


public class CUIHudSnipeMarks : MonoBehaviour {
    [SerializeField] private GameObject m_MarkSrc;
    [SerializeField] private int m_MaxMarkCount = 4;

    private CSnipeMark[] m_aMarks;
    public Canvas CanvasRef { set { m_Canvas = value; } }
    private Canvas m_Canvas;

    /// <summary>
    /// Holds the state of one pooled marker: its UI objects, the pawn it tracks and its fade level.
    /// </summary>
    private class CSnipeMark {
        public CSnipeMark(GameObject i_MarkRoot) {
            m_Root = i_MarkRoot;
            if(m_Root != null) {
                m_RootRT = (RectTransform)m_Root.transform;
                m_Image = m_Root.GetComponent<Image>();
            } else {
                m_RootRT = null;
                m_Image = null;
            }

            m_FadeRatio = 0.0f;
            IsVisible = false;
            // Going through the setter makes the image transparent, sets the scale to 0.2 and
            // deactivates the root before first use.
            FadeRatio = 0.0f;
        }

        bool IsVisible {
            get {
                return m_Root != null && m_Root.activeSelf;
            }
            set {
                if(m_Root != null) {
                    m_Root.SetActive(value);
                }
            }
        }
        GameObject m_Root;
        RectTransform m_RootRT;
        Image m_Image;

        /// <summary>
        /// Alpha and scale follow one value. For example, 0.5 gives alpha 0.5 and scale 0.6. The
        /// root is active exactly while the value is above 0. Only the mark's own Update can change
        /// it.
        /// </summary>
        public float FadeRatio {
            get { return m_FadeRatio; }
            private set {
                m_FadeRatio = Mathf.Clamp01(value);
                if(m_Image != null) {
                    Color vNewColor = m_Image.color;
                    vNewColor.a = m_FadeRatio;
                    m_Image.color = vNewColor;
                }
                if(m_RootRT != null) {
                    Vector3 vNewScale = m_RootRT.localScale;
                    vNewScale.x = Mathf.Lerp(0.2f, 1.0f, m_FadeRatio);
                    vNewScale.y = vNewScale.x;
                    m_RootRT.localScale = vNewScale;
                }

                if(!IsVisible && 0.0f < m_FadeRatio) {
                    IsVisible = true;
                }
                else if(IsVisible && m_FadeRatio <= 0.0f) {
                    IsVisible = false;
                }
            }
        }
        float m_FadeRatio;

        public CPlayerPawn PlayerPawn {
            get { return m_PlayerPawn; }
            set { m_PlayerPawn = value; }
        }
        CPlayerPawn m_PlayerPawn;

        public bool InScopeMode {
            get { return m_bInScopeMode; }
            set { m_bInScopeMode = value; }
        }
        bool m_bInScopeMode;

        /// <summary>
        /// Returns false in four cases: no canvas or main camera; the point is behind the camera (z
        /// &lt;= 0); any collider lies on the line from the camera; or the screen point cannot be
        /// placed on the canvas plane. The ray stops at 99% of the distance so that a surface right
        /// at the muzzle does not count.
        /// </summary>
        bool SetRTAnchoredPosByWorldPos(Vector3 i_vWorldPos, Canvas i_Canvas) {
            if(i_Canvas == null || Camera.main == null) {
                return false;
            }

            Vector3 screenPoint = Camera.main.WorldToScreenPoint(i_vWorldPos);
            if(screenPoint.z <= 0) {
                return false;
            }

            Vector3 vWorldPosToMainCam = i_vWorldPos - Camera.main.transform.position;
            if(Physics.Raycast(Camera.main.transform.position, vWorldPosToMainCam.normalized, vWorldPosToMainCam.magnitude * 0.99f)) {
                return false;
            }

            var parentRect = (RectTransform)i_Canvas.transform;
            Vector3 vWorldPos;
            if(!RectTransformUtility.ScreenPointToWorldPointInRectangle(parentRect, screenPoint, i_Canvas.worldCamera, out vWorldPos)) {
                return false;
            }

            // Sets the world position, which is where the canvas plane is hit, rather than an
            // anchored position.
            m_RootRT.position = vWorldPos;            
            return true;
        }

        /// <summary>
        /// Copies only x and y from the reticle and keeps the mark's own z. Without a reticle the
        /// mark stays where it is.
        /// </summary>
        void SetRTAnchoredPosToReticleCenter(Canvas i_Canvas) {
            CUIHudReticle uiReticle = CUIInGameHud.Current == null ? null : CUIInGameHud.Current.SubCanvas.UIReticle;
            if(uiReticle == null) {
                return;
            }

            Vector3 vReticlePos = uiReticle.AimReticleCanvasWorldPos;
            Vector3 vMarkPos = m_RootRT.position;
            vMarkPos.x = vReticlePos.x;
            vMarkPos.y = vReticlePos.y;
            m_RootRT.position = vMarkPos;
        }

        /// <summary>
        /// The pawn is released when it is missing, not alive, or not running an APPA_Aim action.
        /// After that the mark can only fade out.
        /// </summary>
        public void Update(Canvas i_SubCanvas) {
            APPA_Aim paSnipe = null;
            if(!m_PlayerPawn.IsNull() && m_PlayerPawn.AliveState == EAliveState.Alive) {
                paSnipe = m_PlayerPawn.GetAction(m_PlayerPawn.CurrentActionId) as APPA_Aim;
                if(paSnipe.IsNull()) {
                    m_PlayerPawn = null;
                }
            }
            else {
                m_PlayerPawn = null;
            }

            Vector3 vWorldPos = CVectorExtension.InvalidVector3;
            if(!paSnipe.IsNull() && paSnipe.IsSniperLaserModelVisible) {
                AGun cGun = m_PlayerPawn.CurrentWeapon as AGun;
                if(cGun != null) {
                    vWorldPos = cGun.MuzzlePosition;
                }
            }
            // In scope mode the position comes from the reticle and no visibility checks run, so
            // the mark keeps fading in.
            if(!vWorldPos.IsInvalid()) {
                if(m_bInScopeMode) {
                    SetRTAnchoredPosToReticleCenter(i_SubCanvas);
                }
                else if(!SetRTAnchoredPosByWorldPos(vWorldPos, i_SubCanvas)) {
                    vWorldPos = CVectorExtension.InvalidVector3;
                }
            }

            // A rate of 5 per second takes about 0.2 s from hidden to full. At 60 fps each frame
            // adds about 0.083, and the setter clamps any overshoot.
            if(!vWorldPos.IsInvalid()) {
                if(FadeRatio < 1.0f) {
                    FadeRatio += Time.deltaTime * 5.0f;
                }
            }
            else {
                if(0.0f < FadeRatio) {
                    FadeRatio -= Time.deltaTime * 5.0f;
                }
            }
        }
    }

    /// <summary>
    /// First looks for a fully faded slot with no pawn. Failing that, it takes a fully faded slot
    /// still bound to a pawn, and that pawn gets replaced. Returns null while every slot is shown
    /// or fading.
    /// </summary>
    CSnipeMark FindInactiveMark() {
        foreach(var vMark in m_aMarks) {
            if(vMark.PlayerPawn.IsNull() && vMark.FadeRatio <= 0) {
                return vMark;
            }
        }

        foreach(var vMark in m_aMarks) {
            if(vMark.FadeRatio <= 0) {
                return vMark;
            }
        }

        return null;
    }

    /// <summary>
    /// A null pawn maps to an inactive slot. Otherwise the pawn is matched by reference.
    /// </summary>
    CSnipeMark FindMark(CPlayerPawn i_TargetPawn) {
        if(i_TargetPawn.IsNull()) return FindInactiveMark();

        foreach(var vMark in m_aMarks) {
            if(object.ReferenceEquals(i_TargetPawn, vMark.PlayerPawn)) {
                return vMark;
            }
        }
        return null;
    }

    /// <summary>
    /// A pawn already bound is ignored. When no slot is free the pawn is simply not tracked. A null
    /// pawn finds an inactive slot and returns without change.
    /// </summary>
    public void RegisterPlayerPawn(CPlayerPawn i_TargetPawn) {
        var vMark = FindMark(i_TargetPawn);
        if(vMark != null) return;

        vMark = FindInactiveMark();
        if(vMark != null) {
            vMark.PlayerPawn = i_TargetPawn;
        }
    }

    public void UnregisterPlayerPawn(CPlayerPawn i_TargetPawn) {
        var vMark = FindMark(i_TargetPawn);
        if(vMark != null) {
            // Clearing the pawn makes the mark fade out over the next frames.
            vMark.PlayerPawn = null;
        }
    }

    /// <summary>
    /// m_MarkSrc itself is slot 0. Every other slot is a clone placed under this transform with
    /// local position, rotation and scale reset.
    /// </summary>
    protected virtual void Awake() {
        m_aMarks = new CSnipeMark[m_MaxMarkCount];
        for(int i=0; i<m_aMarks.Length; ++i) {
            GameObject vMarkObj = null;
            if(i == 0) {
                vMarkObj = m_MarkSrc;
            }
            else {
                vMarkObj =  Instantiate(m_MarkSrc);
                RectTransform vMarkObjRT = (RectTransform)vMarkObj.transform;
                vMarkObjRT.SetParent(transform);
                vMarkObjRT.localPosition = Vector3.zero;
                vMarkObjRT.localRotation = Quaternion.identity;
                vMarkObjRT.localScale = Vector3.one;
            }

            var vMark = new CSnipeMark(vMarkObj);
            m_aMarks[i] = vMark;
        }
    }

    protected virtual void Update() {
        bool bInScopeMode = false;
        CUIHudReticle uiReticle = CUIInGameHud.Current == null ? null : CUIInGameHud.Current.SubCanvas.UIReticle;
        if(uiReticle != null) {
            // Scope mode needs the AimScope reticle at full alpha. One flag is shared by all
            // marks.
            bInScopeMode = (uiReticle.ReticleType == CUIHudReticle.EReticleType.AimScope) && (1.0f <= uiReticle.ScopeAlpha);
        }

        foreach(var vMark in m_aMarks) {
            vMark.InScopeMode = bInScopeMode;
            vMark.Update(m_Canvas);
        }
    }
}
