/*
 * Lets a single touch drag the possessed pawn on a character animation check screen, and lets the
 * space key drive lip sync on an event player pawn for testing. OnPossess seeds the target height
 * and yaw from the pawn, and Update then runs the touch control and the lip sync each frame. A new
 * touch is claimed only if it begins inside the control area of whichever of the two check UIs
 * exist. After 3 pixels of drag it locks to one axis: horizontal drag turns the pawn, vertical
 * drag raises it. The pawn then eases toward those targets every frame.
 */
using UnityEngine;

public class CPawnController_CharaAnimCheck : CMenuPawnController
{
    private int m_CharaCtrlFingerId;
    private Vector2 m_vLockCheckVec;
    private bool m_bLockPosition;
    private bool m_bLockRotation;
    private Vector3 m_vDesiredPos;
    private float m_DesiredAngleY;

    protected override void OnPossess(APawn i_Pawn)
    {
        base.OnPossess(i_Pawn);

        //キャラクタ操作の初期化
        m_CharaCtrlFingerId = -1;
        m_vLockCheckVec = Vector2.zero;
        m_bLockPosition = true;
        m_bLockRotation = true;
        m_vDesiredPos = i_Pawn.transform.position;
        m_DesiredAngleY = Vector3.Angle(Vector3.forward, i_Pawn.transform.forward);
    }

    protected override void OnUnPossess()
    {
        base.OnUnPossess();
    }

    /// <summary>
    /// キャラクタの高さと向きをタッチ操作で動かす
    /// </summary>
    private void UpdatePawnTransformControl()
    {
        if (Pawn == null)
        {
            return;
        }

        CInputManager Input = CInputManager.Instance;
        CInputManager.ITouchInfo toucInfo = null;
        if (m_CharaCtrlFingerId < 0)
        {
            // The loop does not stop at a match, so the last qualifying touch in index order is
            // the one claimed.
            for (int i = 0; i < Input.TouchCount; ++i)
            {
                toucInfo = Input.GetTouchInfoByIndex(i);
                if (TouchPhase.Began != toucInfo.eTouchPhase)
                {
                    continue;
                }
                if (CUICharaAnimCheck.Current != null)
                {
                    if (!CUICharaAnimCheck.Current.CheckCharacterControlArea(toucInfo.Pos))
                    {
                        continue;
                    }
                }
                if (CUIEvcCustomTest.Current != null)
                {
                    if (!CUIEvcCustomTest.Current.CheckCharacterControlArea(toucInfo.Pos))
                    {
                        continue;
                    }
                }
                m_CharaCtrlFingerId = toucInfo.FingerId;
                m_vLockCheckVec = Vector2.zero;
                m_bLockPosition = true;
                m_bLockRotation = true;
            }
        }
        else
        {
            toucInfo = Input.GetTouchInfoByFingerId(m_CharaCtrlFingerId);
            // The owning finger has lifted, so control is released and both axes lock again.
            if (!toucInfo.IsValid)
            {
                m_CharaCtrlFingerId = -1;
                m_bLockPosition = true;
                m_bLockRotation = true;
            }
        }

        // Only Moved frames change the targets; a touch claimed this frame is still in its Began
        // phase.
        toucInfo = Input.GetTouchInfoByFingerId(m_CharaCtrlFingerId);
        if (toucInfo.IsValid && TouchPhase.Moved == toucInfo.eTouchPhase)
        {
            if (m_bLockPosition && m_bLockRotation)
            {
                m_vLockCheckVec += toucInfo.PosDelta;
                // Drag is summed until one axis reaches 3 pixels, and x is tested first. For
                // example, (2,-1) then (2,4) gives (4,3), so rotation wins.
                if (Mathf.Abs(m_vLockCheckVec.x) >= 3.0f)
                {
                    m_bLockPosition = true;
                    m_bLockRotation = false;
                }
                else if (Mathf.Abs(m_vLockCheckVec.y) >= 3.0f)
                {
                    m_bLockPosition = false;
                    m_bLockRotation = true;
                }
            }
            Vector2 delta = toucInfo.PosDelta;
            if (!m_bLockPosition)
            {
                // Moves 0.001 units per pixel, so a 100 pixel drag upward raises the pawn 0.1,
                // kept within -0.5 to 1.0.
                m_vDesiredPos.y += delta.y * 0.001f;
                if (m_vDesiredPos.y < -0.5f)
                {
                    m_vDesiredPos.y = -0.5f;
                }
                else if (m_vDesiredPos.y > 1.0f)
                {
                    m_vDesiredPos.y = 1.0f;
                }
            }
            if (!m_bLockRotation)
            {
                // Turns half a degree per pixel, negated, so a 20 pixel drag to the right changes
                // the yaw by -10 degrees.
                m_DesiredAngleY += delta.x * -0.5f;
            }
        }

        // Lerp clamps t, so at 60 fps each frame closes about a third of the gap, and at 20 fps or
        // slower it snaps straight to the target.
        Vector3 vPos = Vector3.Lerp(Pawn.transform.position, m_vDesiredPos, 20.0f * Time.deltaTime);
        Quaternion qRot = Quaternion.AngleAxis(m_DesiredAngleY, Vector3.up);
        Quaternion qSlerp = Quaternion.Lerp(Pawn.transform.rotation, qRot, 20.0f * Time.deltaTime);
        Pawn.transform.position = vPos;
        Pawn.transform.rotation = qSlerp;
    }

    /// <summary>
    /// テスト用
    /// スペースキー押下中にリップシンクを実行
    /// </summary>
    private void UpdateLipSync()
    {
        if (EventPlayerPawn.IsNull())
        {
            return;
        }

        // Lip sync starts on the frame the key goes down and stops on the frame it comes up.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            EventPlayerPawn.StartLipSync(false);
        }
        else if (Input.GetKeyUp(KeyCode.Space))
        {
            EventPlayerPawn.StopLipSync(false);
        }
    }

    protected override void Update()
    {
        base.Update();

        UpdatePawnTransformControl();
        UpdateLipSync();
    }
}
