using UnityEngine;

public class LineRenderBehaviour : StateMachineBehaviour
{
    private int m_EntryId;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (CPlayerController.instance == null)
        {
            return;
        }

        CPlayerPawn pawn = CPlayerController.instance.PlayerPawn;
        if (animator != pawn.AnimController.AnimatorRef)
        {
            return;
        }

        // The lambda captures this entry's number, so a delayed show from an earlier entry sees a
        // mismatch and does nothing.
        int entryId = ++m_EntryId;
        pawn.DelayAction(0.8f, () => { if (entryId == m_EntryId) pawn.RenderLine(true); });
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (CPlayerController.instance == null)
        {
            return;
        }

        CPlayerPawn pawn = CPlayerController.instance.PlayerPawn;
        if (animator != pawn.AnimController.AnimatorRef)
        {
            return;
        }

        // Hidden at once on exit; a pending delayed show from entry is skipped.
        m_EntryId++;
        pawn.RenderLine(false);
    }
}
