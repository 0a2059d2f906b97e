/*
 * Shows a headshot banner for a fixed time. showHeadShotEffect restarts the animation and timer
 * and activates the object, and a coroutine hides it again once the timer passes showPeriod. The
 * static instance points to the live component between Awake and OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUIHeadShot : MonoBehaviour
{
    public static string HeadShotAnimationName = "HeadShot";
    public static CUIHeadShot instance;

    [SerializeField]
    private Animator HeadShotUIAnimator;

    [SerializeField]
    private float showPeriod = 2.0f;
    private float currentCountTime;
    private bool isShowing = false;

    private void Awake()
    {
        instance = this;
    }
    private void OnDestroy()
    {
        instance = null;
    }

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void showHeadShotEffect(bool isHeadShot)
    {
        if (!isHeadShot)
        {
            return;
        }

        currentCountTime = 0;

        HeadShotUIAnimator.Play(HeadShotAnimationName, 0, 0);

        gameObject.SetActive(true);

        StartCoroutine(headShotEffectRoutine());
    }

    IEnumerator headShotEffectRoutine()
    {
        // A second call while the banner is showing only resets the timer. That lengthens the
        // running display instead of starting another loop.
        if (isShowing)
        {
            yield break;
        }

        isShowing = true;

        while (currentCountTime <= showPeriod)
        {
            currentCountTime += Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);

        }

        gameObject.SetActive(false);
        isShowing = false;
    }
}
