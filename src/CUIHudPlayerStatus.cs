/*
 * Drives a HUD panel of up to four player status slots, each a serialized CPlayerData bundle of
 * optional widgets for face, number, name, health, class and a death mark. Callers address a slot
 * by index 0–3 through the public setters, which resolve it with GetPlayerData and do nothing for
 * any other index. Health is drawn as two gauges. SetHealthRatio moves the main gauge at once and,
 * on a loss, leaves the damage gauge at the old level. Update then calls UpdateHealthGauge every
 * frame on each visible slot, draining that damage gauge down toward the main one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CUIHudPlayerStatus : MonoBehaviour {
    /// <summary>
    /// The four slots are separate serialized fields, not an array; GetPlayerData maps indices 0–3
    /// onto them.
    /// </summary>
    [SerializeField]
    private CPlayerData m_PlayerData0 = null;
    [SerializeField]
    private CPlayerData m_PlayerData1 = null;
    [SerializeField]
    private CPlayerData m_PlayerData2 = null;
    [SerializeField]
    private CPlayerData m_PlayerData3 = null;

    public bool IsVisible {
        get { return this.gameObject.activeSelf; }
        set { this.gameObject.SetActive(value); }
    }

    public const int MaxPlayerCount = 4;

    public enum EPlayerState {
        Alive,
        Die,
    };

    [Serializable]
    private class CPlayerData {
        public GameObject root = null;
        public Image faceImage = null;
        public Text numberText = null;
        public Text healthText = null;
        public Text nameText = null;
        public Image healthGaugeImage = null;
        public Image healthDamageGaugeImage = null;
        public Image shieldGaugeImage = null;
        public GameObject attackerIcon = null;
        public GameObject defenderIcon = null;
        public GameObject medicIcon = null;
        public GameObject engineerIcon = null;
        public GameObject dieMark = null;

        /// <summary>
        /// Last sprite path requested, so SetFaceIcon starts a new async load only when the path
        /// changes.
        /// </summary>
        private string m_FaceIconPath;

        public bool IsVisible {
            get { return (this.root != null) && this.root.activeSelf; }
            set { if (this.root != null ) { this.root.SetActive(value); } }
        }

        public void SetFaceIcon(string i_Path) {
            if (this.faceImage == null) { return; }
            // A null or empty path hides the image but keeps m_FaceIconPath, so showing that same
            // path again later does not reload it.
            if (string.IsNullOrEmpty(i_Path)) {
                this.faceImage.gameObject.SetActive(false);
                return;
            }
            this.faceImage.gameObject.SetActive(true);
            if (this.m_FaceIconPath != i_Path) {
                CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(i_Path, this.faceImage, false);
                this.m_FaceIconPath = i_Path;
            }
        }

        public void SetName(string i_Name) {
            if (this.nameText == null) { return; }
            // Null or empty hides the label instead of showing a blank name.
            if (string.IsNullOrEmpty(i_Name)) {
                this.nameText.gameObject.SetActive(false);
                return;
            }
            this.nameText.gameObject.SetActive(true);
            this.nameText.text = i_Name;
        }

        public void SetNumber(int i_Num) {
            if (this.numberText == null) { return; }
            // Negative numbers blank the label. Others are capped at 99 and zero-padded to two
            // digits, so 7 gives "07" and 150 gives "99".
            if (i_Num < 0) {
                this.numberText.text = string.Empty;
            } else {
                this.numberText.text = Mathf.Min(i_Num, 99).ToString("00");
            }
        }

        public void SetHealthText(int i_current, int i_max) {
            if(this.healthText != null) {
                this.healthText.text = i_current + "/" + i_max;
            }
        }

        public void SetHealthRatio(float i_Ratio) {
            float ratio = Mathf.Clamp01(i_Ratio);
            float oldRatio = 0.0f;
            if(this.healthGaugeImage != null) {
                oldRatio = this.healthGaugeImage.fillAmount;
                // An unchanged value returns early, so neither the gauge colour nor the damage
                // gauge is touched.
                if(oldRatio == ratio) {
                    return;
                }
                this.healthGaugeImage.fillAmount = ratio;
                this.healthGaugeImage.color = AUIHudObjectInfo.GetHealthGaugeColor(ratio);
            } else {
                // Without a main gauge, the old ratio equals the new one, so the damage gauge
                // below simply follows the ratio.
                oldRatio = ratio;
            }
            if(this.healthDamageGaugeImage != null) {
                // On a loss, the damage gauge holds the previous level so the lost part stays
                // visible; going from 0.8 to 0.5 leaves it at 0.8. On a gain, it snaps to the new
                // ratio.
                if(ratio < oldRatio) {
                    this.healthDamageGaugeImage.fillAmount = oldRatio;
                } else {
                    this.healthDamageGaugeImage.fillAmount = ratio;
                }
            }
        }

        public void SetClass(EClass i_eClass) {
            // Each icon is shown only for its matching class, so any class other than these four
            // hides all of them.
            if(this.attackerIcon != null) {
                this.attackerIcon.SetActive(i_eClass == EClass.Attacker);
            }
            if(this.defenderIcon != null) {
                this.defenderIcon.SetActive(i_eClass == EClass.Defender);
            }
            if(this.medicIcon != null) {
                this.medicIcon.SetActive(i_eClass == EClass.Medic);
            }
            if(this.engineerIcon != null) {
                this.engineerIcon.SetActive(i_eClass == EClass.Engineer);
            }
        }

        public void SetState(EPlayerState i_eState) {
            if(this.dieMark != null) {
                this.dieMark.SetActive(i_eState == EPlayerState.Die);
            }
        }

        /// <summary>
        /// Runs every frame from Update. It drains the damage gauge toward the main gauge's fill
        /// and stops once the two meet.
        /// </summary>
        public void UpdateHealthGauge() {
            if(this.healthDamageGaugeImage == null) {
                return;
            }
            float maxRatio = this.healthDamageGaugeImage.fillAmount;
            float minRatio = (this.healthGaugeImage != null) ? this.healthGaugeImage.fillAmount : maxRatio;
            if(maxRatio <= minRatio) {
                return;
            }
            // The drain rate is 0.1 fill per second, and Mathf.Max keeps it from going below the
            // main gauge; dropping from 0.8 to 0.5 takes about three seconds.
            float newRatio = Mathf.Max(minRatio, maxRatio - ((1.0f / 10.0f) * Time.deltaTime));
            this.healthDamageGaugeImage.fillAmount = newRatio;
        }
    };

    /// <summary>
    /// Any index outside 0–3 returns null, which every public setter treats as a no-op.
    /// </summary>
    private CPlayerData GetPlayerData(int i_Index) {
        switch(i_Index) {
            case 0: return this.m_PlayerData0;
            case 1: return this.m_PlayerData1;
            case 2: return this.m_PlayerData2;
            case 3: return this.m_PlayerData3;
        }
        return null;
    }

    public void SetStatusVisible(int i_Index, bool i_bVisible) {
        CPlayerData plData = this.GetPlayerData(i_Index);
        if(plData == null) { return; }
        if(plData.root != null) {
            plData.root.SetActive(i_bVisible);
        }
    }

    public void SetFaceIcon(int i_Index, string i_Path) {
        CPlayerData plData = this.GetPlayerData(i_Index);
        if(plData == null) { return; }
        plData.SetFaceIcon(i_Path);
    }

    public void SetName(int i_Index, string i_Name) {
        CPlayerData plData = this.GetPlayerData(i_Index);
        if(plData == null) { return; }
        plData.SetName(i_Name);
    }

    public void SetNumber(int i_Index, int i_Num) {
        CPlayerData plData = this.GetPlayerData(i_Index);
        if(plData == null) { return; }
        plData.SetNumber(i_Num);
    }

    public void SetHealthRatio(int i_Index, float i_Ratio) {
        CPlayerData plData = this.GetPlayerData(i_Index);
        if(plData == null) { return; }
        plData.SetHealthRatio(i_Ratio);
    }

    public void SetHealthText(int i_Index, int i_current, int i_max) {
        CPlayerData plData = this.GetPlayerData(i_Index);
        if(plData == null) { return; }
        plData.SetHealthText(i_current, i_max);
    }

    public void SetClass(int i_Index, EClass i_eClass) {
        CPlayerData plData = this.GetPlayerData(i_Index);
        if(plData == null) { return; }
        plData.SetClass(i_eClass);
    }

    public void SetState(int i_Index, EPlayerState i_eState) {
        CPlayerData plData = this.GetPlayerData(i_Index);
        if(plData == null) { return; }
        plData.SetState(i_eState);
    }

    protected virtual void Awake() {
    }

    // Use this for initialization
    protected virtual void Start() {
        for(int i = 0; i < MaxPlayerCount; ++i) {
            CPlayerData plData = this.GetPlayerData(i);
            if(plData == null) { return; }
        }
    }

    // Update is called once per frame
    protected virtual void Update() {
	    // Hidden slots are skipped, so their damage gauges stay frozen until the slot is shown
	    // again.
	    for(int i = 0; i < MaxPlayerCount; ++i) {
	        CPlayerData plData = this.GetPlayerData(i);
	        if(!plData.IsVisible) { continue; }
            plData.UpdateHealthGauge();
        }
    }
}
