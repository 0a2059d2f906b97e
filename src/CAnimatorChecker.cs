/*
 * Polls one Animator layer, one call at a time, to tell a caller when a transition or a state has
 * started, ended, or both. A StartCheck method picks a private step function and stores it in
 * m_CheckDelegate, along with the layer, the hash to match and a step counter reset to 0. Check
 * then runs that function and returns true while the awaited condition has not been reached yet.
 * Once a step function passes its last step, it returns false on every later call until another
 * StartCheck call resets the counter. EndCheck clears everything, so Check returns false.
 */
using UnityEngine;

public class CAnimatorChecker
{
    /// <summary>
    /// Being private, this keeps code outside the class from creating a checker without an
    /// Animator.
    /// </summary>
    private CAnimatorChecker()
    {
    }

    public CAnimatorChecker(Animator i_Animator)
    {
        m_Animator  = i_Animator;
    }

    public Animator AnimatorRef
    {
        get
        {
            return m_Animator;
        }
    }

    /// <summary>
    /// Returns false and clears any running check when there is no Animator or neither flag is set.
    /// Otherwise the two flags pick the start-only, end-only or start-then-end step function; for
    /// example, i_bStart true and i_bEnd true selects Check_TransitionStartEnd.
    /// </summary>
    public bool StartCheckTransition(int i_LayerIndex, bool i_bStart, bool i_bEnd)
    {
        if (m_Animator == null || (i_bStart == false && i_bEnd == false))
        {
            EndCheck();

            return false;
        }


        if (i_bStart == true && i_bEnd == false)
        {
            m_CheckDelegate = Check_TransitionStart;
        }
        else
        if (i_bStart == false && i_bEnd == true)
        {
            m_CheckDelegate = Check_TransitionEnd;
        }
        else
        {
            m_CheckDelegate = Check_TransitionStartEnd;
        }

        m_LayerIndex        = i_LayerIndex;
        // Resetting the step counter lets the same checker be reused after an earlier check has
        // finished.
        m_State             = 0;

        return true;
    }

    /// <summary>
    /// Unlike the other StartCheck methods, this one has no start flag: it always waits for a
    /// transition with the given user name hash to begin. i_bEnd only decides whether it then also
    /// waits for that transition to finish.
    /// </summary>
    public bool StartCheckTransitionByUserName(int i_LayerIndex, int i_UserNameHash, bool i_bEnd)
    {
        if (m_Animator == null)
        {
            EndCheck();

            return false;
        }


        if (i_bEnd == false)
        {
            m_CheckDelegate = Check_TransitionStartByUserNameHash;
        }
        else
        {
            m_CheckDelegate = Check_TransitionStartEndByUserNameHash;
        }

        m_LayerIndex        = i_LayerIndex;
        m_HashValue         = i_UserNameHash;
        m_State             = 0;

        return true;
    }

    /// <summary>
    /// Same flag handling as StartCheckTransition, but it watches the tag hash of the layer's
    /// current state.
    /// </summary>
    public bool StartCheckStateByTag(int i_LayerIndex, int i_TagHash, bool i_bStart, bool i_bEnd)
    {
        if (m_Animator == null || (i_bStart == false && i_bEnd == false))
        {
            EndCheck();

            return false;
        }


        if (i_bStart == true && i_bEnd == false)
        {
            m_CheckDelegate = Check_StateStartByTagHash;
        }
        else
        if (i_bStart == false && i_bEnd == true)
        {
            m_CheckDelegate = Check_StateEndByTagHash;
        }
        else
        {
            m_CheckDelegate = Check_StateStartEndByTagHash;
        }

        m_LayerIndex        = i_LayerIndex;
        m_HashValue         = i_TagHash;
        m_State             = 0;

        return true;
    }


    /// <summary>
    /// Same flag handling, matched on the full path hash of the current state, which identifies one
    /// state rather than every state sharing a tag.
    /// </summary>
    public bool StartCheckStateByFullPath(int i_LayerIndex, int i_FullPathHash, bool i_bStart, bool i_bEnd)
    {
        if (m_Animator == null || (i_bStart == false && i_bEnd == false))
        {
            EndCheck();

            return false;
        }


        if (i_bStart == true && i_bEnd == false)
        {
            m_CheckDelegate = Check_StateStartByFullPathHash;
        }
        else
        if (i_bStart == false && i_bEnd == true)
        {
            m_CheckDelegate = Check_StateEndByFullPathHash;
        }
        else
        {
            m_CheckDelegate = Check_StateStartEndByFullPathHash;
        }

        m_LayerIndex        = i_LayerIndex;
        m_HashValue         = i_FullPathHash;
        m_State             = 0;

        return true;
    }



    /// <summary>
    /// Besides clearing the delegate, this sets layer, hash and counter to 0, so Check returns
    /// false until a new StartCheck call.
    /// </summary>
    public void EndCheck()
    {
        m_CheckDelegate     = null;
        m_LayerIndex        = 0;
        m_HashValue         = 0;
        m_State             = 0;
    }

    /// <summary>
    /// Returns true while still waiting, so callers loop on it. With no check started, or after
    /// EndCheck, it returns false at once.
    /// </summary>
    public bool Check()
    {
        return m_CheckDelegate != null && m_CheckDelegate();
    }

    /// 
    /// private
    /// 
    private delegate bool CheckDelegate();

    /// <summary>
    /// Waits for any transition on the layer to begin: true while none is running, then false from
    /// the first call that sees one, and false on every call after that.
    /// </summary>
    private bool Check_TransitionStart()
    {
        // start
        if (m_State == 0)
        {
            if (m_Animator.IsInTransition(m_LayerIndex) == false)
            {
                return true;
            }
            
            m_State++;
            return false;
        }

        return false;
        
    }

    /// <summary>
    /// Waits while a transition is running. If none is running on the first call, the check
    /// finishes at once.
    /// </summary>
    private bool Check_TransitionEnd()
    {
        // end
        if (m_State == 0)
        {
            if (m_Animator.IsInTransition(m_LayerIndex) == true)
            {
                return true;
            }

            m_State++;
            return false;
        }

        return false;
    }

    /// <summary>
    /// Two steps. Step 0 waits for a transition to begin and still returns true when it does, so
    /// the caller keeps polling. Step 1 then waits for the transition to end, and counter 2 means
    /// done.
    /// </summary>
    private bool Check_TransitionStartEnd()
    {
        //## start
        if (m_State == 0)
        {
            if (m_Animator.IsInTransition(m_LayerIndex) == false)
            {
                return true;
            }

            m_State++;
            return true;
        }

        //## end
        if (m_State == 1)
        {
            if (m_Animator.IsInTransition(m_LayerIndex) == true)
            {
                return true;
            }

            m_State++;
            return false;
        }

        return false;
    }

    /// <summary>
    /// Keeps waiting both when no transition runs and when a transition with a different user name
    /// hash runs. It finishes only on a matching transition.
    /// </summary>
    private bool Check_TransitionStartByUserNameHash()
    {
        // start
        if (m_State == 0)
        {
            if (m_Animator.IsInTransition(m_LayerIndex) == false)
            {
                return true;
            }

            if (m_Animator.GetAnimatorTransitionInfo(m_LayerIndex).userNameHash != m_HashValue)
            {
                return true;
            }

            m_State++;
            return false;
        }

        return false;
    }

    /// <summary>
    /// The end step does not check the hash again: it waits for the layer to leave any transition,
    /// matching or not.
    /// </summary>
    private bool Check_TransitionStartEndByUserNameHash()
    {
        //## start
        if (m_State == 0)
        {
            if (m_Animator.IsInTransition(m_LayerIndex) == false)
            {
                return true;
            }

            if (m_Animator.GetAnimatorTransitionInfo(m_LayerIndex).userNameHash != m_HashValue)
            {
                return true;
            }

            m_State++;
            return true;
        }

        //## end
        if (m_State == 1)
        {
            if (m_Animator.IsInTransition(m_LayerIndex) == true)
            {
                return true;
            }

            m_State++;
            return false;
        }

        return false;
    }

    /// <summary>
    /// Reads the current state, not the next one, so a state being blended into only counts once
    /// the transition makes it current.
    /// </summary>
    private bool Check_StateStartByTagHash()
    {
        // start
        if (m_State == 0)
        {
            AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(m_LayerIndex);
            if (state.tagHash != m_HashValue)
            {
                return true;
            }

            m_State++;
            return false;
        }

        return false;
    }

    private bool Check_StateStartByFullPathHash()
    {
        // start
        if (m_State == 0)
        {
            AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(m_LayerIndex);
            if (state.fullPathHash != m_HashValue)
            {
                return true;
            }

            m_State++;
            return false;
        }

        return false;
    }


    /// <summary>
    /// Finishes on the first call whose current state has a different tag. If the tagged state has
    /// already been left when the check starts, it finishes immediately.
    /// </summary>
    private bool Check_StateEndByTagHash()
    {
        // end
        if (m_State == 0)
        {
            AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(m_LayerIndex);
            if (state.tagHash == m_HashValue)
            {
                return true;
            }

            m_State++;
            return false;
        }

        return false;
    }

    private bool Check_StateEndByFullPathHash()
    {
        // end
        if (m_State == 0)
        {
            AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(m_LayerIndex);
            if (state.fullPathHash == m_HashValue)
            {
                return true;
            }

            m_State++;
            return false;
        }

        return false;
    }

    /// <summary>
    /// Step 0 waits for the tag to appear and step 1 waits for it to disappear. For example, with
    /// hash B and current tags A, B, B, A over four calls, Check returns true, true, true, false.
    /// </summary>
    private bool Check_StateStartEndByTagHash()
    {
        //## start
        if (m_State == 0)
        {
            AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(m_LayerIndex);
            if (state.tagHash != m_HashValue)
            {
                return true;
            }

            m_State++;
            return true;
        }

        //## end
        if (m_State == 1)
        {
            AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(m_LayerIndex);
            if (state.tagHash == m_HashValue)
            {
                return true;
            }

            m_State++;
            return false;
        }

        return false;
    }

    /// <summary>
    /// Same two steps as the tag version, matched on the full path hash.
    /// </summary>
    private bool Check_StateStartEndByFullPathHash()
    {
        //## start
        if (m_State == 0)
        {
            AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(m_LayerIndex);
            if (state.fullPathHash != m_HashValue)
            {
                return true;
            }

            m_State++;
            return true;
        }

        //## end
        if (m_State == 1)
        {
            AnimatorStateInfo state = m_Animator.GetCurrentAnimatorStateInfo(m_LayerIndex);
            if (state.fullPathHash == m_HashValue)
            {
                return true;
            }

            m_State++;
            return false;
        }

        return false;
    }

    /// <summary>
    ///  variables
    /// </summary>
    private Animator            m_Animator;
    /// <summary>
    /// Null means no check is running, and Check then returns false.
    /// </summary>
    private CheckDelegate       m_CheckDelegate;
    private int                 m_LayerIndex;
    private int                 m_HashValue;
    /// <summary>
    /// Step counter for the active step function. It starts at -1, but Check never runs a step
    /// function before a StartCheck call sets it to 0.
    /// </summary>
    private int                 m_State = -1;
}
