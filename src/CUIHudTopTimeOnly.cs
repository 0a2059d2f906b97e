/*
 * Formats a remaining time in seconds as minutes:seconds text, showing "--:--" for negative input.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIHudTopTimeOnly : MonoBehaviour {

    [SerializeField] private Text m_TimeLimitText;

    public bool IsVisible {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public void SetTimeLimit(float i_TimeSec) {
        if(m_TimeLimitText == null) {
            return;
        }

        if(i_TimeSec < 0) {
            m_TimeLimitText.text = "--:--";
        }
        else {
            // Rounds up and caps at 5999 (99:59). For example, 75.2 becomes 76, which shows as
            // "1:16".
            int iSec = Mathf.CeilToInt(i_TimeSec);
            if(5999 < iSec) iSec = 5999;
            int Min = iSec / 60;
            int Sec = iSec - Min * 60;
            m_TimeLimitText.text = Min.ToString()+":"+Sec.ToString("00");
        }
    }
    
    protected virtual void Awake() {
    }

    protected virtual void Start() {
    }
}
