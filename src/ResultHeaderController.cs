/*
 * Drives the result header: a time counter, two team score counters and a slide-in animation
 * triggered through the Animator. SetTeamScores is a coroutine that ends when both score counters
 * report they are finished. hasSlidingFinished turns true only when SlideInFinished is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultHeaderController : MonoBehaviour
{
    public bool hasSlidingFinished { get; private set; }

    [SerializeField] private UINumberCounter timeCounter;
    [SerializeField] private GameObject selfTeamScore;
    [SerializeField] private UINumberCounter selfTeamScoreCounter;
    [SerializeField] private GameObject enemyTeamScore;
    [SerializeField] private UINumberCounter enemyTeamScoreCounter;

    private Animator animator;
    /// <summary>
    /// The trigger name is hashed once so each SetTrigger call avoids a string lookup.
    /// </summary>
    readonly int anim_SlideIn = Animator.StringToHash("SlideIn");

    private void Awake()
    {
        // Requires an Animator on the same GameObject; PlayScoreSlideInAnimation depends on it.
        animator = GetComponent<Animator>();
    }

    public void SetTime(int time)
    {
        timeCounter.SetTargetNumber(time, 0);
    }

    public IEnumerator SetTeamScores(int selfTeamScore, int enemyTeamScore)
    {
        selfTeamScoreCounter.SetTargetNumber(0, selfTeamScore, " p");
        enemyTeamScoreCounter.SetTargetNumber(0, enemyTeamScore, " p");

        // Waits one frame at a time until both counters are done.
        while (!selfTeamScoreCounter.hasSettingFinished || !enemyTeamScoreCounter.hasSettingFinished)
            yield return null;
    }

    // for animation.
    public void SlideInFinished()
    {
        hasSlidingFinished = true;
    }

    public void PlayScoreSlideInAnimation()
    {
        animator.SetTrigger(anim_SlideIn);
    }

    public void HideTeamScores()
    {
        selfTeamScore.SetActive(false);
        enemyTeamScore.SetActive(false);
    }
}
