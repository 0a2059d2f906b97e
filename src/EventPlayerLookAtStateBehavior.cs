/*
 * When its state is entered, aims the eyes of the CEventPlayerPawn on the animator's GameObject.
 * The target is nothing, the left-hand grip or the default transform, chosen by lookatTarget.
 * Objects without the pawn are skipped.
 */
using UnityEngine;

public class EventPlayerLookAtStateBehavior : StateMachineBehaviour
{
    public enum LookAtTargetType
    {
        NOTHING,
        WEAPONGRIP,
        CAMERA,
    }

    public LookAtTargetType lookatTarget;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        setCharacterLookAtStatus(animator);
    }

    private void setCharacterLookAtStatus(Animator animator)
    {
        CEventPlayerPawn eventPlayerPawn = animator.gameObject.GetComponent<CEventPlayerPawn>();
        if( eventPlayerPawn == null )
        {
            return;
        }

        switch (lookatTarget)
        {
            case LookAtTargetType.NOTHING:
                eventPlayerPawn.eyesLookAtNothing();
                break;
            case LookAtTargetType.WEAPONGRIP:
                eventPlayerPawn.eyesLookAtLeftHandGrib();
                break;
            case LookAtTargetType.CAMERA:
                // CAMERA is served by the pawn's default look-at transform; no camera is looked up
                // here.
                eventPlayerPawn.eyesLookAtDefaultTransform();
                break;
        }
    }
}
