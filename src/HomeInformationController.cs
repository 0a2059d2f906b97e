/*
 * Slides a message banner in and then lets it drift. resetMessage sets the text, snaps the banner
 * back to the position captured in Start and restarts the coroutine. The coroutine lerps to
 * moveInPosition over moveInTime, pauses for waitPeriod, then moves the banner by speed per second
 * until the next reset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HomeInformationController : MonoBehaviour
{
    [SerializeField]
    private RectTransform trans;

    [SerializeField]
    private Text message;

    [SerializeField]
    private Vector2 speed;

    [SerializeField]
    private Vector2 moveInPosition;

    private Vector2 startPosition;

    [SerializeField]
    private float moveInTime = 0.3f;

    [SerializeField]
    private float waitPeriod = 2;

    private void Start()
    {
        // Captured once; every reset returns the banner here, so it must run before the first
        // resetMessage call.
        startPosition = trans.anchoredPosition;
    }

    /// <summary> move in </summary>
    private IEnumerator moveInCoroutine()
    {
        float t = 0;
        while (t < moveInTime)
        {
            Vector3 pos = Vector3.Lerp(startPosition, moveInPosition, t / moveInTime);
            trans.anchoredPosition = pos;
            yield return null;
            t += Time.deltaTime;
        }
        yield return new WaitForSeconds(waitPeriod);
        // This drift never ends by itself; only StopAllCoroutines in the next resetMessage halts
        // it.
        while (true)
        {
            updatePositionWIthSpeed();
            yield return null;
        }
    }

    /// <summary> continue to move horizontally</summary>
    private void updatePositionWIthSpeed()
    {
        trans.anchoredPosition += speed * Time.deltaTime;
    }

    /// <summary> reset message and start the coroutine to move in the message </summary>
    public void resetMessage(string text)
    {
        message.text = text;
        trans.anchoredPosition = startPosition;
        // Stops any earlier move-in or drift so two coroutines never move the banner at once.
        StopAllCoroutines();
        StartCoroutine(moveInCoroutine());
    }
}
