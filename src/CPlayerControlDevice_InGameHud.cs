/*
 * Touch HUD control device whose button flags, camera delta and camera finger are set from
 * outside. The Read overrides return these values unchanged, and player movement is always zero.
 */
using UnityEngine;

public class CPlayerControlDevice_InGameHud : APlayerControlDevice
{
	// 枠(他の処理で反映)
	private	bool[]		m_abButtonTouchStats;
	private Vector2 	m_vCameraMoveTouchDelta;
	private int			m_CameraMoveFingerId;
	
	// コンストラクタ
	public CPlayerControlDevice_InGameHud()
	{
		// One flag per EButton value; casting a value above 28 would index out of range.
		m_abButtonTouchStats = new bool[29];
		// -1 means no finger is steering the camera.
		m_CameraMoveFingerId = -1;
	}
	
	// 入力値を取得
	public override bool IsCameraControlling {
		get {
			return m_CameraMoveFingerId >= 0;
		}
	}
	
	public Vector2	CameraMoveTouchDelta {
		set {
			m_vCameraMoveTouchDelta = value;
		}
	}
	public int CameraMoveFingerId {
		get {
			return m_CameraMoveFingerId;
		}
		set {
			m_CameraMoveFingerId = value;
		}
	}
	
	// ボタン単位でアクセス
	public bool GetButtonTouch(EButton i_eButton) {
		return m_abButtonTouchStats[(int)i_eButton];
	}
	public void SetButtonTouch(EButton i_eButton, bool i_bTouch) {
		m_abButtonTouchStats[(int)i_eButton] = i_bTouch;
	}

	// 入力値を返す
	protected override Vector2 ReadCameraMoveDelta()
	{
		return m_vCameraMoveTouchDelta;
	}
	protected override Vector2 ReadPlayerMoveDelta()
	{
		return Vector2.zero;
	}
	
	// ボタン入力値を返す
	protected override bool ReadButtonOn(EButton i_eButton)
	{
		return m_abButtonTouchStats[(int)i_eButton];
	}
}
