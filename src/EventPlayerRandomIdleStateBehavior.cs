/*
 * When its sub-state machine is entered, draws a random delay between minDuration and maxDuration.
 * The delay counts down on each state update; once it runs out, idleStatus is written to the
 * IsIdle bool.
 */
using UnityEngine;

public class EventPlayerRandomIdleStateBehavior : StateMachineBehaviour
{
    private static string idleParameter = "IsIdle";

    public float minDuration;
    public float maxDuration;

    public bool idleStatus;

    private float countTime;

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        countTime = Random.Range(minDuration, maxDuration);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        countTime -= Time.deltaTime;
        if( countTime > 0.0f )
        {
            return;
        }

        // Reached on every update after the delay expires, not just once, so the bool is written
        // again each frame.
        animator.SetBool(idleParameter, idleStatus);
    }

}
