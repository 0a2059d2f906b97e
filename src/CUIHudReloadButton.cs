/*
 * A clickable HUD reload button whose hit test checks a screen position against m_ButtonRootRT
 * through the base class's CheckHitRectTransform.
 */
using UnityEngine;

public class CUIHudReloadButton : AUIClickableObject {
    [SerializeField]
    private RectTransform m_ButtonRootRT = null;

    public bool CheckHitPanel(Vector2 i_vScreenPos) {
        return this.CheckHitRectTransform(this.m_ButtonRootRT, i_vScreenPos, true);
    }

    protected override void Awake() {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start() {
        base.Start();
    }
}
