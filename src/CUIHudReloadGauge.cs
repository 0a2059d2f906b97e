/*
 * Shows the reload progress gauge and a countdown label, and ties the reload sound cue to the
 * gauge's visibility.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIHudReloadGauge : MonoBehaviour {
    [SerializeField]
    private Image m_GaugeImage = null;
    [SerializeField]
    private Text m_TimeText = null;

    public bool IsVisible {
        get { return base.gameObject.activeSelf; }
        set { bool isVisible = base.gameObject.activeSelf;
            // The cue starts only on a hidden-to-shown change and stops only on a shown-to-hidden
            // change, so setting the same value twice neither restarts nor stops it.
            if (!isVisible && value != false){
                CMonoSingleton<CAdxManager>.Instance.PlaySE(CueId_Reload, null);
            }else if ( isVisible && value == false ){
                CMonoSingleton<CAdxManager>.Instance.StopSE(CueId_Reload);
            }
            base.gameObject.SetActive(value); }
    }

    public void SetTime(float i_Time) {
        if(this.m_TimeText == null) {
            return;
        }

        // Clamped to 0–9.9 so the one-decimal format keeps a single leading digit; 3.14 shows as
        // 3.1 and 12 shows as 9.9.
        if(i_Time < 0.0f) {
            i_Time = 0.0f;
        } else if(9.9f < i_Time) {
            i_Time = 9.9f;
        }
        this.m_TimeText.text = i_Time.ToString("0.0");
    }

    public void SetGaugeRatio(float i_Ratio) {
        if(this.m_GaugeImage == null) {
            return;
        }

        this.m_GaugeImage.fillAmount = Mathf.Clamp01(i_Ratio);
    }

    public const int CueId_Reload = 10000;  //Reload中

}
