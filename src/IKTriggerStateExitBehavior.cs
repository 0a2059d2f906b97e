/*
 * When its state exits, sets the chosen IK goal's position and rotation weights straight to 1 if
 * useIK is set, otherwise 0, with no blending.
 */
using UnityEngine;

public class IKTriggerStateExitBehavior : StateMachineBehaviour
{
    public AvatarIKGoal ikGoal;
    public bool useIK;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        activeIKState(animator);
    }

    private void activeIKState(Animator animator)
    {
        float weight = useIK ? 1.0f : 0.0f;
        animator.SetIKPositionWeight(ikGoal, weight);
        animator.SetIKRotationWeight(ikGoal, weight);
    }

}
