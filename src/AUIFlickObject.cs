/*
 * Turns raw touches into a hold-then-flick gesture on one button rect and reports it to subclasses
 * through OnFlickBegin, OnFlickPoll and OnFlickEnd. UpdateHitState receives the current touches
 * each update and keeps one record per finger ID. A record starts as Polling only if its touch
 * began inside the button while no flick was open; otherwise it starts as Fail. A polling finger
 * held inside the rect for m_KeepSec opens the flick and fails all other fingers. The flick ends
 * as Success when the finger is released beyond m_FlickThreshold from where the flick opened.
 * CheckHitPanel and CheckPolledFingerID read a finger's outcome between updates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

public abstract class AUIFlickObject : AUIClickableObject {
    /// <summary>
    /// Per-finger record. tmpTouchInfo holds the touch seen in the current update and is cleared
    /// after processing, so null on a later pass means the finger was not reported.
    /// </summary>
    private class CHitCheckWork {
        public bool bBeganInRange;
        public EHitState eHitState;
        public CInputManager.ITouchInfo tmpTouchInfo;

        public CHitCheckWork() {
            bBeganInRange = false;
            eHitState = EHitState.Polling;
            tmpTouchInfo = null;
        }
    }

    /// <summary>
    /// Fail stays until the finger is no longer reported. Success is removed on the next update, so
    /// it can be read for only one update.
    /// </summary>
    private enum EHitState {
        Polling = 0,
        Fail,
        Success,
    }

    /// <summary>
    /// True between OnFlickBegin and OnFlickEnd. While it is set, new touches start as Fail, so
    /// only one flick runs at a time.
    /// </summary>
    private bool m_FlickOpened;
    private Dictionary<int, CHitCheckWork> m_HitCheckWorks = new Dictionary<int, CHitCheckWork>();
    private Vector2 m_FlickStartPos;

    [SerializeField]
    protected RectTransform m_ButtonRT;
    [SerializeField]
    protected float m_KeepSec;
    [SerializeField]
    protected float m_FlickThreshold;

    public abstract bool GetHitState();

    public bool CheckHitPanel(CInputManager.ITouchInfo i_Touch) {
        // Gated by the subclass's GetHitState, so a disabled panel reports no hit even for a
        // finger recorded as Success.
        if (!GetHitState()) {
            return false;
        }

        CHitCheckWork work;
        if (!m_HitCheckWorks.TryGetValue(i_Touch.FingerId, out work)) {
            return false;
        }
        
        return (work.eHitState == EHitState.Success);
    }

    /// <summary>
    /// Fails every tracked finger. If a flick is open, its finger is then skipped in the next
    /// update, and the check after the loop closes the flick as not decided.
    /// </summary>
    protected void InvalidateHitCheckWork() {
        foreach (var work in m_HitCheckWorks.Values) {
            work.eHitState = EHitState.Fail;
        }
    }

    public bool CheckPolledFingerID(int iFingerId) {
        CHitCheckWork work;
        if (!m_HitCheckWorks.TryGetValue(iFingerId, out work)) {
            return false;
        }

		Debug.Log("Got a hitstate "+ work.eHitState);
        // True for fingers that are still undecided or successful; false for failed or unknown
        // fingers.
        return ((work.eHitState == EHitState.Polling) || (work.eHitState == EHitState.Success));
    }

    public void UpdateHitState(CInputManager.ITouchInfo[] i_aTouchInfo) {
        foreach (var ti in i_aTouchInfo) {
            CHitCheckWork work;
            // Known fingers only have their latest touch stored here; their state advances in the
            // second loop.
            if (m_HitCheckWorks.TryGetValue(ti.FingerId, out work)) {
                work.tmpTouchInfo = ti;
                continue;
            }

            // A new finger can start a gesture only in its Began phase, with no flick open, on an
            // active button rect.
            bool bBeganInRange = ((ti.eTouchPhase == TouchPhase.Began) && !m_FlickOpened);
            if (bBeganInRange) {
                bBeganInRange = CheckHitRectTransform(m_ButtonRT, ti.Pos, true);
            }

            work = new CHitCheckWork();
            work.bBeganInRange = bBeganInRange;
            work.eHitState = (bBeganInRange ? EHitState.Polling : EHitState.Fail);
            work.tmpTouchInfo = ti;

            m_HitCheckWorks.Add(ti.FingerId, work);
        }

        // IDs are collected and removed after the loop, because removing entries from the
        // dictionary inside its foreach would break the enumeration.
        var removingFingerIds = new List<int>(8);
        {
            // Records whether the open flick's finger was processed in this update. If it was not,
            // that finger is gone and the flick is closed below.
            bool bPolledSomething = false;
            foreach (var pair in m_HitCheckWorks) {
                var work = pair.Value;
                var ti = work.tmpTouchInfo;
                work.tmpTouchInfo = null;

                // No touch in this update means the finger was lifted or lost, so its record is
                // dropped.
                if (null == ti) {
                    removingFingerIds.Add(pair.Key);
                    continue;
                }
                
                if (work.eHitState == EHitState.Success) {
                    removingFingerIds.Add(pair.Key);
                    continue;
                }

                if (work.eHitState == EHitState.Fail) {
                    continue;
                }

                if (!GetHitState()) {
                    work.eHitState = EHitState.Fail;
                    continue;
                }

                if (!m_FlickOpened) {
                    if (!CheckHitRectTransform(m_ButtonRT, ti.Pos, true)) {
                        work.eHitState = EHitState.Fail;
                        continue;
                    }
                    // A release or cancel before the hold completes fails the finger.
                    if ((ti.eTouchPhase == TouchPhase.Ended) || (ti.eTouchPhase == TouchPhase.Canceled)) {
                        work.eHitState = EHitState.Fail;
                        continue;
                    }

                    // Keeps polling until the touch has lasted m_KeepSec. The Began check means
                    // the flick opens no earlier than the update after the touch began, even with
                    // a zero hold time.
                    if ((ti.TouchDuration < m_KeepSec) || (ti.eTouchPhase == TouchPhase.Began)) {
                        continue;
                    }

                    // The distance origin is the position where the hold completed, not where the
                    // touch began.
                    m_FlickStartPos = ti.Pos;
                    m_FlickOpened = true;
                    bPolledSomething = true;

                    // Only one finger may drive the flick, so every other tracked finger is
                    // failed.
                    foreach (var w in m_HitCheckWorks.Values) {
                        if (work == w) {
                            continue;
                        }
                        w.eHitState = EHitState.Fail;
                    }

                    OnFlickBegin();
                } else {
                    var vDiff = ti.Pos - m_FlickStartPos;
                    // Comparing squared lengths avoids a square root. For example, with a
                    // threshold of 50, a drag of (30, 40) gives 2500, which is not above 2500, so
                    // it is no flick; (30, 41) gives 2581, which is a flick.
                    bool bFlicked = (vDiff.SqrMagnitude() > (m_FlickThreshold * m_FlickThreshold));

                    // Any phase other than Ended, including Canceled, only reports progress. If
                    // the finger then disappears, the check after the loop ends the flick.
                    if (ti.eTouchPhase != TouchPhase.Ended) {
                        OnFlickPoll(bFlicked, ref vDiff);
                        bPolledSomething = true;
                        continue;
                    }

                    work.eHitState = (bFlicked ? EHitState.Success : EHitState.Fail);
                    OnFlickEnd(bFlicked, ref vDiff);
                    m_FlickOpened = false;
                }
            }

            // The flick's finger was removed or failed in this update, so the flick is closed as
            // not decided with a zero offset.
            if (m_FlickOpened && !bPolledSomething) {
                var vZero = Vector2.zero;
                OnFlickEnd(false, ref vZero);
                m_FlickOpened = false;
            }

            foreach (var fi in removingFingerIds) {
                m_HitCheckWorks.Remove(fi);
            }
        }
    }

    protected abstract void OnFlickBegin();
    protected abstract void OnFlickPoll(bool bEnable, ref Vector2 vFlickDiff);
    protected abstract void OnFlickEnd(bool bDecided, ref Vector2 vFlickDiff);

    protected override void Awake() {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start() {
        base.Start();
    }
}
