/*
 * Shows a timed out-of-ammo notice on the HUD. ShowOutOfAmmoMessage starts a coroutine that sets
 * the text, activates the information object, plays a sound cue and then waits one second per unit
 * of duration. When the wait ends, the coroutine calls ClearMessage. ClearMessage stops any
 * coroutine it holds, empties the text and hides the object. Setting IgnoreRequest to true makes
 * new requests return without showing anything.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CUIHudInformation : CMonoBehaviour {
	[SerializeField] RectTransform m_RootRT = null;
	[SerializeField] RectTransform m_BaseRT = null;
	[SerializeField] Text m_InformationText = null;
	[SerializeField] GameObject informationGameObject;

    private const string outOfAmmo_message = "弾切れになりました。\n補給ボックスに行くか、他の武器に変えてください。";
    private const int CueId_InformationOpen = 10006;


    private bool m_bIgnoreRequest;
    /// <summary>
    /// Holds the last started coroutine so that ClearMessage can stop it before its wait ends.
    /// </summary>
    private IEnumerator currentCoroutine = null;
    private readonly int outOfAmmo_message_duration = 5;

    public bool IgnoreRequest {
        set { m_bIgnoreRequest = value; }
    }

    protected override void Awake() {
        base.Awake();
        m_bIgnoreRequest = false;
    }

    protected virtual void Start() {
        if( m_BaseRT != null ) {
            // The base starts hidden.
            m_BaseRT.gameObject.SetActive( false );
        }
    }

    public void ShowOutOfAmmoMessage() {
        if (m_bIgnoreRequest) return;

        currentCoroutine = ShowMessage(outOfAmmo_message, outOfAmmo_message_duration);
        StartCoroutine(currentCoroutine);
    }

    public void ClearMessage() {
        if (currentCoroutine != null) {
            StopCoroutine(currentCoroutine);
            currentCoroutine = null;
        }
        m_InformationText.text = string.Empty;
        informationGameObject.SetActive(false);
    }

    private IEnumerator ShowMessage(string message, int duration) {
        m_InformationText.text = message;
        informationGameObject.SetActive(true);

        CMonoSingleton<CAdxManager>.Instance.PlaySE(CueId_InformationOpen, null, null);

        // With duration 5, the loop yields five one-second waits, so the message stays up for
        // about five seconds.
        float counter = duration;
        while (counter > 0) {
            counter--;
            yield return new WaitForSeconds(1);
        }
        ClearMessage();
    }
}
