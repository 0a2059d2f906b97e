/*
 * Drives a HUD skill button. A charge ratio passed to SetGaugeRatio fills the gauge image, toggles
 * the ready mark and decides whether the button is clickable. SetSubTimer starts a countdown that
 * replaces that ratio until it runs out. Visibility lives in two flags: m_bButtonState, set
 * through SetVisible, and m_PartialVisible, which is true once the gauge reaches fillMax. Each
 * change to either flag re-applies alpha to the gauge image and to every other child image and
 * text, which are collected on first use. isSkillAnimation, raised by the timer path, holds all of
 * them at full alpha.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;


public class CUIHudSkillButton : AUIReleaseClickableObject {
    [SerializeField]
    private Text m_NameText;
    [SerializeField]
    private Image m_GaugeImage;

    [SerializeField]
    private Image m_SubGaugeImage;

    [SerializeField]
    private GameObject m_AttackerIcon;
    [SerializeField]
    private GameObject m_DefenderIcon;
    [SerializeField]
    private GameObject m_MedicIcon;
    [SerializeField]
    private GameObject m_EngineerIcon;

    [SerializeField]
    private GameObject m_EnableMark;

    [SerializeField]
    private Animator skill_button_anim;

    [SerializeField]
    private UIGrayScaleController grayController;

    [SerializeField]
    private Button button;

    bool isSkillAnimation;

    /// <summary>
    /// The immediate flag has no effect here. The state goes straight to SetVisible, which returns
    /// early when it already matches.
    /// </summary>
    public override void SetButtonState(bool i_bState, bool i_bImmediate = false) {
        SetVisible(i_bState);
    }

    public override bool GetHitState() {
        return m_bButtonState;
    }


    /// <summary>
    /// Shows the localized class-action string and activates only the icon whose class matches. A
    /// class outside these four leaves all four icons inactive. Unassigned fields are skipped.
    /// </summary>
    public void SetClass(EClass i_eClas) {
        if (m_NameText != null) {
            m_NameText.text = CMonoSingleton<CResourceManager>.Instance.GetString_ClassAction(CResourceManager.ELanguage.Localized, i_eClas);
        }
        if (m_AttackerIcon != null) {
            m_AttackerIcon.SetActive(i_eClas == EClass.Attacker);
        }
        if (m_DefenderIcon != null) {
            m_DefenderIcon.SetActive(i_eClas == EClass.Defender);
        }
        if (m_MedicIcon != null) {
            m_MedicIcon.SetActive(i_eClas == EClass.Medic);
        }
        if (m_EngineerIcon != null) {
            m_EngineerIcon.SetActive(i_eClas == EClass.Engineer);
        }
    }
    
    /// <summary>
    /// The active state of m_SubTimerObj is what marks a sub timer as running. SetGaugeRatio and
    /// SetSubTimer use it without a null check, so it must be assigned.
    /// </summary>
    public GameObject m_SubTimerObj;
    public Text m_SubTimerTxt;
    float m_subTimerEndTime;
    float m_subTimerTotalTime;



    /// <summary>
    /// While the sub timer runs, the passed ratio is replaced by the fraction of time left. For
    /// example, a 10 s timer with 4 s remaining gives 0.4. On the call where Time.time reaches the
    /// end time, the timer object is hidden but the caller's ratio is used for that frame.
    /// </summary>
    public void SetGaugeRatio(float i_Ratio) {
        if (m_SubTimerObj.activeSelf) {
            if (Time.time < m_subTimerEndTime) {
                var time_remaining = m_subTimerEndTime - Time.time;
                i_Ratio = time_remaining / m_subTimerTotalTime;
            } else {
                m_SubTimerObj.SetActive(false);
            }

            // During the timer the animator's "isOn" flag is raised and gray is removed whatever
            // the charge.
            skill_button_anim.SetBool("isOn", true);
            
            grayController.grayScale = 0;
            isSkillAnimation = true;
        } else if(!m_SubTimerObj.activeSelf) {
            skill_button_anim.SetBool("isOn", false);
            // Without a timer the button is gray unless it is visible and fully charged.
            grayController.grayScale = m_bButtonState && 1 <= i_Ratio ? 0 : 1;
            isSkillAnimation = false;
        }

        // A ratio of 1.3 clamps to 1, so the button can be clicked only when it is visible and the
        // clamped ratio is at least 1.
        float clampRatio = Mathf.Clamp01(i_Ratio);
        button.interactable = m_bButtonState && clampRatio >= 1;

        if (m_GaugeImage != null) {
            m_GaugeImage.fillAmount = GetFillAmt(clampRatio);
        }
        if (m_EnableMark != null) {
            m_EnableMark.SetActive(1 <= i_Ratio);
        }

        // GetFillAmt maps a clamped ratio of 1 to exactly fillMax, so the partial flag turns true
        // only at full charge.
        SetPartialVisible(m_GaugeImage.fillAmount >= fillMax);
    }

    #region Enable
    float m_EnableRatio = 0.0f;
    float m_EnablePosX;
    float m_DisablePosX;
    /// <summary>
    /// Returns early when the clamped ratio equals the stored one, unless i_bForce is set.
    /// </summary>
    void SetEnableRatio(float i_Ratio, bool i_bForce) {
        i_Ratio = Mathf.Clamp01(i_Ratio);
        if (!i_bForce && m_EnableRatio == i_Ratio) return;

        m_EnableRatio = i_Ratio;
        if (m_ButtonRT != null) {
            Vector3 vNewPos = m_ButtonRT.localPosition;
            vNewPos.x = Mathf.Lerp(m_DisablePosX, m_EnableRatio, m_EnableRatio);
            m_ButtonRT.localPosition = vNewPos;
        }
    }
    #endregion

    #region Unity
    protected override void Awake() {
        base.Awake();

        if (m_ButtonRT != null) {
            // The x of the RectTransform at Awake is the enabled position, and that x plus its
            // width is the disabled position.
            m_EnablePosX = m_ButtonRT.localPosition.x;
            m_DisablePosX = m_EnablePosX + m_ButtonRT.sizeDelta.x;
        }

        // Starts hidden. SetVisible does nothing if the base state is already false.
        SetButtonState(false, true);
    }

    protected override void Start() {
        base.Start();
    }
    #endregion

    /// <summary>
    /// Maps 0..1 linearly onto fillMin..fillMax. For example, with fillMin 0.1 and fillMax 0.9, f =
    /// 0.25 gives 0.25 * 0.8 + 0.1 = 0.3.
    /// </summary>
    float GetFillAmt(float f) {
        return f * (fillMax - fillMin) + fillMin;
    }

    public float fillMin;
    public float fillMax;

    /// <summary>
    /// A zero or negative duration leaves isSkillAnimation false. The next SetGaugeRatio then hides
    /// the timer at once and never divides by the zero total, because Time.time is not below the
    /// end time. Forcing the partial flag off dims the non-gauge graphics.
    /// </summary>
    public void SetSubTimer(float time_remaining) {
        m_SubTimerObj.SetActive(true);
        m_subTimerTotalTime = time_remaining;
        m_subTimerEndTime = Time.time + time_remaining;
        isSkillAnimation = 0 < time_remaining;
        SetPartialVisible(false);
    }

    /// <summary>
    /// The partial set is only the gauge image. partialTexts starts empty, so every child text
    /// falls into the non-partial set.
    /// </summary>
    List<Image> partialImages;
    List<Text> partialTexts = new List<Text>();

    List<Image> nonPartialImages;
    List<Text> nonPartialTexts;

    /// <summary>
    /// Starts true, so the first SetPartialVisible(false) counts as a change and re-applies the
    /// alphas.
    /// </summary>
    bool m_PartialVisible = true;

    protected override void SetVisible(bool val) {
        if (val == m_bButtonState) return;
        m_bButtonState = val;
        
        SetVisibleAndPartialVisible();
    }

    void SetPartialVisible(bool val) {
        if(val == m_PartialVisible)return;

        m_PartialVisible = val;
        SetVisibleAndPartialVisible();
    }
    
    /// <summary>
    /// SpecialDisable overrides both flags on every pass, so the button stays hidden and dimmed
    /// while it holds.
    /// </summary>
    void SetVisibleAndPartialVisible() {
        if (SpecialDisable) {
            m_PartialVisible = false;
            m_bButtonState = false;
        }

        partialImages = partialImages ?? new List<Image>() {
            m_GaugeImage
        };
        
        partialTexts = partialTexts ?? new List<Text>();

        // GetComponentsInChildren with true includes inactive children and this object. The lists
        // are filled only once, so graphics added later are never faded.
        if (nonPartialImages == null) {
            nonPartialImages = new List<Image>();
            var imgs = GetComponentsInChildren<Image>(true);
            foreach (var v in imgs) {
                if(partialImages.Contains(v))continue;

                nonPartialImages.Add(v);
            }
        }
        if (nonPartialTexts == null) {
            nonPartialTexts = new List<Text>();
            var txts = GetComponentsInChildren<Text>(true);
            foreach (var v in txts) {
                if(partialTexts.Contains(v))continue;

                nonPartialTexts.Add(v);
            }
        }

        // Gauge alpha is 0.1 when hidden, 1 when visible and full, and 0.8 when visible but still
        // charging.
        foreach (var v in partialImages) {
            var newColor = v.color;
            if (!isSkillAnimation) {
                newColor.a = !m_bButtonState ? 0.1f : m_PartialVisible ? 1f : 0.8f;
            } else {
                newColor.a = 1;
            }
            v.color = newColor;
        }

        // Every other graphic is 0.1 unless the button is both visible and full.
        foreach (var v in nonPartialImages) {
            var newColor = v.color;
            if (!isSkillAnimation) {
                newColor.a = !m_bButtonState || !m_PartialVisible ? 0.1f : 1f;
            } else {
                newColor.a = 1;
            }
            v.color = newColor;
        } 
        
        foreach (var v in partialTexts) {
            var newColor = v.color;
            if (!isSkillAnimation) {
                newColor.a = !m_bButtonState ? 0.1f : m_PartialVisible ? 1f : 0.8f;
            } else {
                newColor.a = 1;
            }
            v.color = newColor;
        }

        foreach (var v in nonPartialTexts) {
            var newColor = v.color;
            if (!isSkillAnimation) {
                newColor.a = !m_bButtonState || !m_PartialVisible ? 0.1f  : 1f;
            } else {
                newColor.a = 1;
            }
            v.color = newColor;
        } 
    }
}
