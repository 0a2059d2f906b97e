/*
 * Turns the input manager's touches into events each frame. Update snapshots all touches and fires
 * a pre-process event. It then sorts valid touches by phase into pressed, held and released
 * groups, and fires one event per nonempty group followed by a post-process event. Every event
 * receives the same CParam instance with TouchInfos swapped per event, so a handler that keeps the
 * CParam sees later frames' values.
 */
using System.Collections.Generic;
using UnityEngine;

//! Base class of Pointer Intepreter
public class CInputInterpreter
{
    // Constructors
    //================================================================================
    public CInputInterpreter()
    {
    }

    // Parameter of interpret method
    //================================================================================
    public class CParam
    {
        /// <summary>
        /// Raw count from the input manager, including touches that later fail IsValid.
        /// </summary>
        public int TouchCount { get; set; } = 0;
        /// <summary>
        /// Starts equal to TouchCount and drops by one for each valid ended or canceled touch; for
        /// example, 3 touches with one ended give 2.
        /// </summary>
        public int ActiveTouchCount { get; set; } = 0;
        public CInputManager.ITouchInfo[] TouchInfos { get; set; } = null;
        public CInputManager.ITouchInfo[] AllTouchInfos { get; set; } = null;

        /// <summary>
        /// Leaves ActiveTouchCount as is; Update overwrites it right after clearing.
        /// </summary>
        public void Clear()
        {
            this.TouchCount = 0;
            this.TouchInfos = null;
            this.AllTouchInfos = null;
        }
    }
    private CParam m_Param = new CParam();

    // Events
    //================================================================================
    public CGameEvent<CParam> m_EvtPreProcessInterpret = new CGameEvent<CParam>();
    public CGameEvent<CParam> m_EvtOnPressTouch = new CGameEvent<CParam>();
    public CGameEvent<CParam> m_EvtOnHoldTouch = new CGameEvent<CParam>();
    public CGameEvent<CParam> m_EvtOnReleaseTouch = new CGameEvent<CParam>();
    public CGameEvent<CParam> m_EvtPostProcessInput = new CGameEvent<CParam>();

    /// <summary>
    /// Reused every frame and emptied before the phase loop, so each list holds only this frame's
    /// touches.
    /// </summary>
    private List<CInputManager.ITouchInfo> m_PressTouchInfos = new List<CInputManager.ITouchInfo>();
    private List<CInputManager.ITouchInfo> m_HoldTouchInfos = new List<CInputManager.ITouchInfo>();
    private List<CInputManager.ITouchInfo> m_ReleaseTouchInfos = new List<CInputManager.ITouchInfo>();
     
    // Event invoker
    //================================================================================
    protected virtual void PreProcessInput(CParam i_InterpreterInfo)
    {
        // Each invoker is virtual so a subclass can act around or instead of the listeners; the
        // null check covers a public event field set to null from outside.
        if (this.m_EvtPreProcessInterpret != null) this.m_EvtPreProcessInterpret.Invoke(i_InterpreterInfo);
    }
    protected virtual void OnPressTouch(CParam i_InterpreterInfo)
    {
        if (this.m_EvtOnPressTouch != null) this.m_EvtOnPressTouch.Invoke(i_InterpreterInfo);
    }
    protected virtual void OnHoldTouch(CParam i_InterpreterInfo)
    {
        if (this.m_EvtOnHoldTouch != null) this.m_EvtOnHoldTouch.Invoke(i_InterpreterInfo);
    }
    protected virtual void OnReleaseTouch(CParam i_InterpreterInfo)
    {
        if (this.m_EvtOnReleaseTouch != null) this.m_EvtOnReleaseTouch.Invoke(i_InterpreterInfo);
    }
    protected virtual void PostProcessInput(CParam i_InterpreterInfo)
    {
        if (this.m_EvtPostProcessInput != null) this.m_EvtPostProcessInput.Invoke(i_InterpreterInfo);
    }

    // Simple operations
    //================================================================================
    public virtual void
    Update()
    {
        var cInputMgr = CInputManager.Instance;

        // Acquire pointer infos
        m_Param.Clear();
        m_Param.TouchCount = cInputMgr.TouchCount;
        m_Param.ActiveTouchCount = cInputMgr.TouchCount;
        m_Param.AllTouchInfos = cInputMgr.TouchInfos;
        this.PreProcessInput(m_Param);

        var bPressTouch = false;
        var bHoldTouch = false;
        var bReleaseTouch = false;
        m_PressTouchInfos.Clear();
        m_HoldTouchInfos.Clear();
        m_ReleaseTouchInfos.Clear();
        for (int iTouch = 0; iTouch < cInputMgr.TouchCount; ++iTouch)
        {
            var cTouchInfo = cInputMgr.GetTouchInfoByIndex(iTouch);
            // Skipped touches still count in TouchCount and are never subtracted from
            // ActiveTouchCount.
            if (cTouchInfo.IsValid == false) continue;

            switch (cTouchInfo.eTouchPhase)
            {
                // Phases other than those listed below produce no event.
                default:
                    break;
                case TouchPhase.Began:
                    {
                        m_PressTouchInfos.Add(cTouchInfo);
                        bPressTouch = true;
                    }
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    {
                        m_HoldTouchInfos.Add(cTouchInfo);
                        bHoldTouch = true;
                    }
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    {
                        m_ReleaseTouchInfos.Add(cTouchInfo);
                        m_Param.ActiveTouchCount -= 1;
                        bReleaseTouch = true;
                    }
                    break;
            }
        }

        // Events fire in the order press, release, hold, regardless of loop order. For example,
        // one touch that began and one that moved give OnPressTouch with one entry, then
        // OnHoldTouch with one. ToArray gives each event its own array, so clearing the lists next
        // frame does not change arrays that handlers kept.
        if (bPressTouch)
        {
            m_Param.TouchInfos = m_PressTouchInfos.ToArray();
            this.OnPressTouch(m_Param);
        }
        if (bReleaseTouch)
        {
            m_Param.TouchInfos = m_ReleaseTouchInfos.ToArray();
            this.OnReleaseTouch(m_Param);
        }
        if (bHoldTouch)
        {
            m_Param.TouchInfos = m_HoldTouchInfos.ToArray();
            this.OnHoldTouch(m_Param);
        }
        // Post-process handlers get no per-phase list but still see AllTouchInfos and the final
        // ActiveTouchCount.
        m_Param.TouchInfos = null;
        this.PostProcessInput(m_Param);
    }
}
