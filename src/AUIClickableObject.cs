/*
 * Base class for UI elements that can look enabled or disabled and can test whether a screen point
 * hits one of their rect transforms. m_bButtonState drives the CanvasGroup alpha and also gates
 * hit tests. The owner canvas supplies the camera for those tests. If no canvas was assigned,
 * Start finds one by walking up the parents.
 */
using UnityEngine;

public abstract class AUIClickableObject : MonoBehaviour {
    protected Canvas m_OwnerCanvas;
    public bool SpecialDisable = false;
    public Canvas OwnerCanvas
    {
        get {
            return m_OwnerCanvas;
        }
        set {
            m_OwnerCanvas = value;
        }
    }
    public bool IsVisible {
        get {
            return m_bButtonState;
        }
        set {
            SetVisible(value);
        }
    }
    protected bool m_bButtonState;

    public virtual void SetButtonState(bool i_bState, bool i_bImmediate = false) {
        // SpecialDisable overrides every request, so a specially disabled object stays dimmed and
        // cannot be hit.
        if (SpecialDisable) i_bState = false;
        m_bButtonState = i_bState;
        SetVisible(i_bState);
    }

    protected virtual void SetVisible(bool val) {
        m_bButtonState = val;
        CanvasGroup cg = transform.GetOrAddComponent<CanvasGroup>();
        // Disabled objects are drawn at 10% opacity rather than hidden.
        cg.alpha = (val) ? 1f : .1f;
    }

    protected bool CheckHitRectTransform(RectTransform i_RT, Vector2 i_vScreenPos, bool i_bCheckActive) {
        if (!m_bButtonState) {
            return false;
        }

        if ((null == m_OwnerCanvas) || (null == i_RT)) {
            return false;
        }

        if (i_bCheckActive && !i_RT.gameObject.activeInHierarchy) {
            return false;
        }

        // The owner canvas's worldCamera maps the screen point into the rect's space.
        return RectTransformUtility.RectangleContainsScreenPoint(i_RT, i_vScreenPos, m_OwnerCanvas.worldCamera);
    }

    protected virtual void Awake() {

    }
    // Use this for initialization
    protected virtual void Start() {
        // Takes the nearest ancestor Canvas. If none exists, m_OwnerCanvas stays null and every
        // hit test returns false.
        if (m_OwnerCanvas == null) {
            Transform tr = this.transform.parent;
            while (null != tr) {
                m_OwnerCanvas = tr.GetComponent<Canvas>();
                if (null != m_OwnerCanvas) {
                    break;
                }

                tr = tr.parent;
            }
        }
    }
}
