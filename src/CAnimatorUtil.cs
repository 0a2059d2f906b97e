/*
 * Turns CAnimatorChecker polling into coroutines. Each method builds a fresh checker for
 * AnimatorRef, starts the matching check and yields once per frame while Check returns true. It
 * ends at once when there is no Animator or the check cannot start.
 */
using System.Collections;
using UnityEngine;

public class CAnimatorUtil
{
    /// <summary>
    /// variables
    /// </summary>
    protected Animator m_Animator;

    public CAnimatorUtil()
    {
    }
    /// <summary>
    /// Must be set before a coroutine starts running, because each method reads it only at its
    /// start.
    /// </summary>
    public virtual Animator AnimatorRef
    {
        get { return m_Animator; }
        set { m_Animator = value; }
    }
    // animator state 변화 체크
    public IEnumerator WaitForTransition(int i_LayerIndex, bool i_bStart, bool i_bEnd)
    {
        if (m_Animator == null)
            yield break;

        // A new checker per call lets several waits on the same Animator run side by side.
        CAnimatorChecker animChekc = new CAnimatorChecker(m_Animator);
        if (animChekc.StartCheckTransition(i_LayerIndex, i_bStart, i_bEnd) == false)
            yield break;

        // normalized time check
        while (animChekc.Check()) yield return null;
    }


    // animator state 변화 체크
    public IEnumerator WaitForTransitionByUserNameHash(int i_LayerIndex, int i_UserNameHash, bool i_bEnd)
    {
        if (m_Animator == null)
            yield break;

        CAnimatorChecker animCheck = new CAnimatorChecker(m_Animator);
        if (animCheck.StartCheckTransitionByUserName(i_LayerIndex, i_UserNameHash, i_bEnd) == false)
            yield break;

        // normalized time check
        while (animCheck.Check()) yield return null;
    }


    /// <summary>
    /// With both flags false the check does not start, so the coroutine ends immediately.
    /// </summary>
    public IEnumerator WaitForStateByTagHash(int i_LayerIndex, int i_TagHash, bool i_bStart, bool i_bEnd)
    {
        if (m_Animator == null)
            yield break;


        CAnimatorChecker animCheck = new CAnimatorChecker(m_Animator);
        if (animCheck.StartCheckStateByTag(i_LayerIndex, i_TagHash, i_bStart, i_bEnd) == false)
            yield break;

        // state hash check
        while (animCheck.Check()) yield return null;
    }


    public IEnumerator WaitForStateByFullPathHash(int i_LayerIndex, int i_FullPathHash, bool i_bStart, bool i_bEnd)
    {
        if (m_Animator == null)
            yield break;


        CAnimatorChecker animCheck = new CAnimatorChecker(m_Animator);
        if (animCheck.StartCheckStateByFullPath(i_LayerIndex, i_FullPathHash, i_bStart, i_bEnd) == false)
            yield break;

        // state hash check
        while (animCheck.Check()) yield return null;
    }
}
