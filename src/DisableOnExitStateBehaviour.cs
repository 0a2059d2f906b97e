/*
 * When its state exits, turns off the Animator and deactivates its whole GameObject.
 */
using UnityEngine;

public class DisableOnExitStateBehaviour : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.enabled = false;
        animator.gameObject.SetActive(false);
    }
}
