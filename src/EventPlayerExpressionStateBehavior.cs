/*
 * When its state is entered, applies the configured expression, with mouth, to the
 * CEventPlayerPawn on the animator's GameObject. Objects without that component are left alone.
 */
using UnityEngine;

public class EventPlayerExpressionStateBehavior : StateMachineBehaviour
{
    public CEventPlayerAnimator.EExpression expression;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        setCharacterLookAtStatus(animator);
    }

    private void setCharacterLookAtStatus(Animator animator)
    {
        CEventPlayerPawn eventPlayerPawn = animator.gameObject.GetComponent<CEventPlayerPawn>();
        if (eventPlayerPawn == null)
        {
            return;
        }
        
        eventPlayerPawn.ChangeExpressionWithMouth(expression, true);
    }
}
