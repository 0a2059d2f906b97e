/*
 * Tracks per-frame player input for one control device. Each UpdateButtonStats call first runs the
 * PreUpdate hook. It then samples the camera and movement deltas and every button through the
 * abstract Read methods that a concrete device supplies. Edge flags come from comparing each
 * button with the previous call. IsOn, IsPressed and IsReleased only reflect the last
 * UpdateButtonStats call, so it must run once per frame before they are read.
 */
using UnityEngine;

//! Base control device of player
public abstract class APlayerControlDevice
{
    // Button
    //================================================================================
    public enum EButton
    {
        Up = 0,        //! Move up
        Down,          //! Move down
        Right,         //! Move right
        Left,          //! Move left
        MoveF,         //! Move forward 
        MoveB,         //! Move backward
        MoveR,         //! Move right
        MoveL,         //! Move left
        SwitchF,       //! Switch forward
        SwitchB,       //! Switch backward
        SwitchL,       //! Switch left
        SwitchR,       //! Switch right
        Aim,           //! Aim
        Fire,          //! Fire
        ChangeWeapon,  //! Weapon change
        SwitchToWeapon0,
        SwitchToWeapon1,
        SwitchToWeapon2,
        SwitchToWeapon3,
        SwitchToWeapon4,
        DoClassAction, //! Player Class Specific Action
        FinishKill,    //! Finish kill
        ClimbOver,     //! Climb over a wall or steep
        Reload,        //! Reload
        Cancel,        //! Just Cancel
        DeadCameraPrev,
        DeadCameraNext,
        RespawnShorteningGold,
        RespawnShorteningTicket,
        /// <summary>
        /// _MAX is the button count: it sizes the state array and bounds the update loop, so a new
        /// button must be added before it.
        /// </summary>
        _MAX,
    }

    //! Button status
    protected struct SButtonState
    {
        public bool bOn;         //! Turn on/off
        public bool bPressed;    //! Pressed
        public bool bReleased;   //! Released
        /// <summary>
        /// Seconds the button has been held, summed from Time.deltaTime over consecutive on frames.
        /// </summary>
        public float onDuration; //! Turn on duration
    }
    /// <summary>
    /// One entry per EButton, indexed by its integer value; it keeps last call's bOn, which edge
    /// detection needs.
    /// </summary>
    private SButtonState[] m_aButtonStats = new SButtonState[(int)EButton._MAX];
    private Vector2 m_vCameraMoveDelta;
    private Vector2 m_vPlayerMoveDelat;

    // Nonvirtual methods (instance method)
    //================================================================================
    public Vector2 CameraMoveDelta => m_vCameraMoveDelta;
    public Vector2 PlayerMoveDelta => m_vPlayerMoveDelat;
    public bool IsOn(EButton i_eButton) { return m_aButtonStats[(int)i_eButton].bOn; }
    public bool IsPressed(EButton i_eButton) { return m_aButtonStats[(int)i_eButton].bPressed; }
    public bool IsReleased(EButton i_eButton) { return m_aButtonStats[(int)i_eButton].bReleased; }

    // Virtual instance methods
    //================================================================================
    virtual protected void PreUpdate(){}
    public void UpdateButtonStats()
    {
        PreUpdate();

        m_vCameraMoveDelta = this.ReadCameraMoveDelta();
        m_vPlayerMoveDelat = this.ReadPlayerMoveDelta();

        for (int i = 0; i < (int)EButton._MAX; ++i)
        {
            var bPrevOn = m_aButtonStats[i].bOn;
            // Reads the current state from the concrete device, in the same pass that overwrites
            // the previous value.
            var bCurrOn = ReadButtonOn((EButton)i);

            m_aButtonStats[i].bOn = bCurrOn;
            // Pressed and Released are true only on the single call where the state flips: off
            // then on gives Pressed once, and a further on call clears it.
            m_aButtonStats[i].bPressed = !bPrevOn &&  bCurrOn;
            m_aButtonStats[i].bReleased = bPrevOn  && !bCurrOn;
            // A held button adds this frame's time; the press frame adds nothing. On the release
            // frame the duration is kept, so the total held time can still be read then. It is
            // zeroed on the next call.
            if (bPrevOn == true && bCurrOn != false)
            {
                m_aButtonStats[i].onDuration += Time.deltaTime;
            }
            else if (m_aButtonStats[i].bReleased == false)
            {
                m_aButtonStats[i].onDuration = 0.0f;
            }
        }
    }
    protected abstract Vector2 ReadCameraMoveDelta();
    protected abstract Vector2 ReadPlayerMoveDelta();
    protected abstract bool ReadButtonOn(EButton i_eButton);

    // Virtaual property methods
    //================================================================================
    public abstract bool IsCameraControlling{ get; }
}
