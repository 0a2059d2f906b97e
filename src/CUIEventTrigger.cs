/*
 * Turns Unity pointer and drag callbacks on a UI object into press, long-press, release and exit
 * events that listeners subscribe to. OnPointerDown records the press and arms a long-press timer,
 * which Update polls against real time since startup. OnPointerUp then raises either the
 * long-press release or the ordinary release, depending on whether the long press fired. Leaving
 * the object while pressed sets Exited, which cancels the pending long press and blocks the
 * ordinary release. Drag and drop callbacks pass straight to their events, and a subclass supplies
 * indexed integers from a serialized list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public partial class CUIEventTrigger : CMonoBehaviour, 
    IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, 
    IDragHandler, IDropHandler, IBeginDragHandler, IEndDragHandler
{
    public CGameEvent<CUIEventTrigger, PointerEventData> OnPress = new CGameEvent<CUIEventTrigger, PointerEventData>();
    public CGameEvent<CUIEventTrigger, PointerEventData> OnLongPress = new CGameEvent<CUIEventTrigger, PointerEventData>();
    public CGameEvent<CUIEventTrigger, PointerEventData> OnRelease = new CGameEvent<CUIEventTrigger, PointerEventData>();
    public CGameEvent<CUIEventTrigger, PointerEventData> OnLongPressRelease = new CGameEvent<CUIEventTrigger, PointerEventData>();
    public CGameEvent<CUIEventTrigger, PointerEventData> OnExit = new CGameEvent<CUIEventTrigger, PointerEventData>();

    public CGameEvent<CUIEventTrigger, PointerEventData> OnBeginDragEvent = new CGameEvent<CUIEventTrigger, PointerEventData>();
    public CGameEvent<CUIEventTrigger, PointerEventData> OnDragEvent = new CGameEvent<CUIEventTrigger, PointerEventData>();
    public CGameEvent<CUIEventTrigger, PointerEventData> OnEndDragEvent = new CGameEvent<CUIEventTrigger, PointerEventData>();
    public CGameEvent<CUIEventTrigger, PointerEventData> OnDropEvent = new CGameEvent<CUIEventTrigger, PointerEventData>();

    public bool Pressed { get; private set; } = false;
    public bool Exited { get; private set; } = false;

    /// <summary>
    /// Seconds from press to long press, and with m_Repeat also the interval between repeats; zero
    /// or less turns long-press tracking off.
    /// </summary>
    public float m_LongPressTime = 0.4f;
    /// <summary>
    /// Largest distance between press position and current position at which the long press still
    /// fires.
    /// </summary>
    public float m_LongPressAllowDistance = 150.0f;
    public float m_ReleaseAllowDistance = 150.0f;
    public bool m_Repeat = false;
    public ICallbackData m_CallbackData = null;

    /// <summary>
    /// The base class has no parameters, so it always yields 0 and false.
    /// </summary>
    public virtual bool GetIntParam(int i_Idx, out int o_Val) { o_Val = 0; return false; }

    float m_NextCheckTime = 0.0f;
    bool m_NeedLongPressCheck = false;
    bool m_CalledLongPress = false;
    /// <summary>
    /// Kept from the press so Update can compare its press and current positions when the timer
    /// expires.
    /// </summary>
    PointerEventData m_LongPressEventData = null;

    protected override void Awake()
    {
        base.Awake();
    }
    void Update()
    {
        if (m_NeedLongPressCheck)
        {
            if (m_NextCheckTime < Time.realtimeSinceStartup)
            {
                // Example: a press at time 10.0 with the default 0.4 fires on the first frame
                // after 10.4, unless the pointer has exited or moved more than 150 units;
                // otherwise the check ends without firing.
                if (!Exited && Vector2.Distance(m_LongPressEventData.pressPosition,
                    m_LongPressEventData.position) <= m_LongPressAllowDistance)
                {
                    OnLongPress.ValidAction(d => d.Invoke(this, m_LongPressEventData));
                    m_CalledLongPress = true;

                    // With repeat on, the event fires again every m_LongPressTime seconds until
                    // release, exit or moving too far.
                    if (m_Repeat)
                        m_NextCheckTime = Time.realtimeSinceStartup + m_LongPressTime;
                    else
                        m_NeedLongPressCheck = false;
                }
                else
                    m_NeedLongPressCheck = false;
            }
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        Pressed = true;
        Exited = false;
        // Cleared so that a long press from an earlier touch cannot turn this release into a
        // long-press release.
        m_CalledLongPress = false;

        OnPress.ValidAction(d => d.Invoke(this, eventData));

        if (m_LongPressTime > 0)
        {
            m_NextCheckTime = Time.realtimeSinceStartup + m_LongPressTime;
            m_NeedLongPressCheck = true;
            m_LongPressEventData = eventData;
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        Pressed = false;
        // Stops the timer so no long press can fire after release.
        m_NeedLongPressCheck = false;
        // A release after a long press raises only OnLongPressRelease, never OnRelease.
        if (m_CalledLongPress)
        {
            OnLongPressRelease.ValidAction(d => d.Invoke(this, eventData));
        }
        else if (!Exited && (Vector2.Distance(eventData.pressPosition,
            eventData.position) <= m_ReleaseAllowDistance))
        {
            OnRelease.ValidAction(d => d.Invoke(this, eventData));
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Pointer exits while not pressed are ignored, so plain hovering never sets Exited.
        if (Pressed == false)
            return;

        m_NeedLongPressCheck = false;
        Exited = true;
        OnExit.ValidAction(d => d.Invoke(this, eventData));
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (Pressed == false)
            return;
        // Coming back in makes OnRelease possible again, but the cancelled long press stays off.
        Exited = false;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        OnBeginDragEvent.ValidAction(d => d.Invoke(this, eventData));
    }
    public virtual void OnDrag(PointerEventData eventData)
    {
        OnDragEvent.ValidAction(d => d.Invoke(this, eventData));
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        OnEndDragEvent.ValidAction(d => d.Invoke(this, eventData));
    }
    public void OnDrop(PointerEventData eventData)
    {
        OnDropEvent.ValidAction(d => d.Invoke(this, eventData));
    }
}
public class CUIEventTriggerInt : CUIEventTrigger
{
    [SerializeField]
    List<int> m_IntParams;

    public override bool GetIntParam(int i_Idx, out int o_Val)
    {
        if (m_IntParams.CheckNull() == true)
        {
            o_Val = 0; return false;
        }
        // An index at or past Count gives 0 and false.
        if (i_Idx >= m_IntParams.Count)
        {
            o_Val = 0; return false;
        }
        o_Val = m_IntParams[i_Idx];
        return true;
    }
}
