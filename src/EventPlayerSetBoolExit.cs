/*
 * Writes state to the named Animator bool on every update while its state runs, not only at exit.
 */
using UnityEngine;

public class EventPlayerSetBoolExit : StateMachineBehaviour
{

    public string parameterName;
    
    public bool state;

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool(parameterName, state);
    }


}
