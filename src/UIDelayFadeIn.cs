/*
 * Hides a CanvasGroup at Awake, counts down waitFrames frames after Start, then fades the object
 * in and re-enables EventSystemController when the fade finishes.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// UIをフェードインさせるクラス
/// </summary>
public class UIDelayFadeIn : MonoBehaviour
{

    /// <summary> 開始までの猶予(フレーム) </summary>
    public int waitFrames;

    private void Awake()
    {
        // A CanvasGroup must be on this object; it stays invisible and non-interactive until the
        // fade.
        CanvasGroup cg = this.GetComponent<CanvasGroup>();
        cg.interactable = false;
        cg.alpha = 0;
    }

    private void Start()
    {
        StartCoroutine(this.IEWait());
    }

    private IEnumerator IEWait()
    {
        // Example: waitFrames 3 yields 3 frames; 0 or less starts the fade in the same frame. The
        // field is consumed down to 0.
        while (this.waitFrames > 0)
        {
            this.waitFrames--;
            yield return null;
        }

        this.transform.FadeIn(() =>
        {
            EventSystemController.enabled = true;
        });
    }
}
