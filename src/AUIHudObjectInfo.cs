/*
 * Base class for a HUD info panel with a health gauge, a trailing damage gauge and an optional
 * attack mark. SetHealthRatio moves the main gauge at once. When health drops, it leaves the
 * damage gauge at the old value. Update then shrinks the damage gauge toward the main gauge each
 * frame, so the lost amount shows for a moment.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AUIHudObjectInfo : MonoBehaviour {
    private static readonly Color GAUGECOLOR_0 = new Color(120f / byte.MaxValue, 200f / byte.MaxValue, 45f / byte.MaxValue);
    private static readonly Color GAUGECOLOR_1 = new Color(246f / byte.MaxValue, 204f / byte.MaxValue, 0f / byte.MaxValue);
    private static readonly Color GAUGECOLOR_2 = new Color(255f / byte.MaxValue, 121f / byte.MaxValue, 45f / byte.MaxValue);

    [SerializeField]
    protected Image m_HealthGaugeImage;
    [SerializeField]
    private Image m_HealthDamageGaugeImage;
    [SerializeField]
    protected GameObject m_AttackMark;
    [SerializeField]
    protected Sprite m_EnemyGaugeSprite;
    [SerializeField]
    protected Sprite m_FriendGaugeSprite;
    public bool ManualMode = false;

    public bool IsVisible {
        get {
            return gameObject.activeSelf;
        }
        set {
            gameObject.SetActive(value);
        }
    }

    public virtual bool IsAttackMarkVisible {
        get {
            return (null != m_AttackMark) && m_AttackMark.activeSelf;
        }
        set {
            if (null == m_AttackMark) {
                return;
            }
            m_AttackMark.SetActive(value);
        }
    }

    /// <summary>
    /// Thresholds are inclusive. A ratio of 0.5 or more gets the first colour, 0.2 up to 0.5 gets
    /// the second, and anything lower gets the third; for example, 0.2 gives the second and 0.19
    /// the third.
    /// </summary>
    public static Color GetHealthGaugeColor(float i_Ratio) {
        if (0.50f <= i_Ratio) {
            return GAUGECOLOR_0;
        }

        if (0.20f <= i_Ratio) {
            return GAUGECOLOR_1;
        }

        return GAUGECOLOR_2;
    }

    public virtual void SetHealthRatio(float i_Ratio) {
        float fRatio = Mathf.Clamp01(i_Ratio);
        float fPrevRatio = 0f;

        if (null != m_HealthGaugeImage) {
            fPrevRatio = m_HealthGaugeImage.fillAmount;
            // An unchanged ratio returns early, so the trailing damage gauge is not reset.
            if (fPrevRatio == fRatio) {
                return;
            }

            m_HealthGaugeImage.fillAmount = fRatio;
        } else {
            // Without a main gauge, the previous ratio counts as equal to the new one, so the
            // damage gauge simply follows the new ratio.
            fPrevRatio = fRatio;
        }
        
        if (null != m_HealthDamageGaugeImage) {
            // On damage, for example 0.8 to 0.5, the damage gauge is set to 0.8 so it trails. On
            // healing it jumps to the new ratio so it is not drawn below the main gauge.
            if (fRatio < fPrevRatio) {
                m_HealthDamageGaugeImage.fillAmount = fPrevRatio;
            } else {
                m_HealthDamageGaugeImage.fillAmount = fRatio;
            }
        }
    }

    private void UpdateHealthGauge() {
        if (null == m_HealthDamageGaugeImage) {
            return;
        }

        float fDamageRatio = m_HealthDamageGaugeImage.fillAmount;
        float fPresentRatio = (null != m_HealthGaugeImage) ? m_HealthGaugeImage.fillAmount : fDamageRatio;
        if (fDamageRatio <= fPresentRatio) {
            return;
        }

        // Drains at 0.1 fill per second and stops at the present ratio; for example, going from
        // 0.8 to 0.5 takes 3 seconds.
        float fNewDamageRatio = Mathf.Max(fPresentRatio, fDamageRatio - (0.10f * Time.deltaTime));

        m_HealthDamageGaugeImage.fillAmount = fNewDamageRatio;
    }

    protected virtual void Awake() {
    }

    // Use this for initialization
    protected virtual void Start() {
    }

    protected virtual void Update() {
        UpdateHealthGauge();
    }
}
