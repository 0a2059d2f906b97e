/*
 * Blends one IK goal's position and rotation weight while its state runs. The blend starts at the
 * pawn's current weight and ends at 1 when useIK is set, otherwise 0. Entry records the start
 * weight and resets the timers. Each IK pass first waits out blendDelay, then advances a clamped
 * timer and lerps over blendingDuration. Leaving the sub-state machine jumps the timer to the end
 * and stores the end weight on the pawn, so a later blend starts from it.
 */
using UnityEngine;

public class IKTriggerStateBehavior : StateMachineBehaviour
{
    public AvatarIKGoal ikGoal;
    public bool useIK;
    public float blendingDuration;
    public float blendDelay;

    private float startIKWeight;
    private float endIKWeight;
    private float countTime;

    private float delayCount;

    private CEventPlayerPawn pawn;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        pawn = animator.gameObject.GetComponent<CEventPlayerPawn>();
        if( pawn != null )
        {
            startIKWeight = pawn.GetCurrentIKWeight(ikGoal);
        }
        else
            startIKWeight = 0.0f;

        endIKWeight = useIK ? 1.0f : 0.0f;
        countTime = 0.0f;
        delayCount = blendDelay;

        // Raises the public field to at least 0.03 seconds, so the division in activeIKState never
        // divides by zero.
        blendingDuration = Mathf.Max(0.03f, blendingDuration);

        activeIKState(animator);
    }

    public override void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        blendingCaculation();

        activeIKState(animator);
    }

    public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {
        // Puts the blend at its end state, the same value the pawn receives below.
        countTime = blendingDuration;

        if (pawn != null)
        {
            pawn.SetCurrentIKWeight(ikGoal, endIKWeight);
        }
    }

    private void blendingCaculation()
    {
        delayCount -= Time.deltaTime;
        if(delayCount > 0.0f)
        {
            return;
        }

        countTime += Time.deltaTime;
        // Clamping keeps the lerp factor at 1 or below once the blend is done.
        countTime = Mathf.Min(countTime, blendingDuration);
    }

    private void activeIKState(Animator animator)
    {
        // Example: start 0.2, end 1, duration 0.5 and timer 0.25 give a factor of 0.5 and a weight
        // of 0.6.
        float weight = Mathf.Lerp(startIKWeight, endIKWeight, countTime / blendingDuration);
        animator.SetIKPositionWeight(ikGoal, weight);
        animator.SetIKRotationWeight(ikGoal, weight);
    }

}
