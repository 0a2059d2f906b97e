/*
 * When its state is entered, plays the Animator state named after the expression enum value, on
 * layer 1.
 */
using UnityEngine;

public class ForcePlayExpressionStateBehavior : StateMachineBehaviour
{
    public CEventPlayerAnimator.EExpression expression;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.Play(expression.ToString(), 1);
    }
}
