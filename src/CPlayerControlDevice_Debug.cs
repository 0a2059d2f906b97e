/*
 * Keyboard and mouse player control device, used when no in-game HUD exists. PreUpdate turns WASD
 * into a ramped analog stick and copies the first valid touch slot's normalized delta into the
 * camera input. The Read overrides return those values, or map each button to a key or mouse
 * button.
 */
using UnityEngine;

public class CPlayerControlDevice_Debug : APlayerControlDevice
{
	// ADのようなアナログ入力システムを定義
	private Vector2 m_vCameraMoveAnalog = Vector2.zero;
	private Vector2 m_vPlayerMoveAnalog = Vector2.zero;
	
	// 基底クラス オーバーライド
	public override bool IsCameraControlling {
		get {
			// True whenever the first valid touch slot reported movement in the last PreUpdate.
			return m_vCameraMoveAnalog != Vector2.zero;
		}
	}
	
	// アナログ入力値をポーリングして更新
	protected override void PreUpdate()
	{
		// Player平行移動用の入力値を作成
		const float speed = 2.0f;
		// Held keys ramp at 2 per second, so going from 0 to full takes 0.5 s. With no key held,
		// the value returns toward 0 at 3 per second, so going from full to 0 takes about 0.33 s.
		const float intertia = 3.0f;
		
		// 上下
		if (Input.GetKey(KeyCode.W)){
			// W takes precedence over S when both are held, and the result stays within -1 to 1.
			m_vPlayerMoveAnalog.y = Mathf.Clamp(m_vPlayerMoveAnalog.y +  speed * Time.deltaTime, -1.0f, 1.0f);
		}
		else if (Input.GetKey(KeyCode.S)){
			m_vPlayerMoveAnalog.y = Mathf.Clamp(m_vPlayerMoveAnalog.y - speed * Time.deltaTime, -1.0f, 1.0f);
		}
		// ない場合はゼロに漸近
		else if (0 < m_vPlayerMoveAnalog.y){
			// Max and Min stop the decay at exactly zero instead of letting it overshoot.
			m_vPlayerMoveAnalog.y = Mathf.Max(m_vPlayerMoveAnalog.y - intertia * Time.deltaTime, 0);
		} else if (m_vPlayerMoveAnalog.y < 0) {
			m_vPlayerMoveAnalog.y = Mathf.Min(m_vPlayerMoveAnalog.y + intertia * Time.deltaTime, 0);
		}
		
		// 左右
		if (Input.GetKey(KeyCode.D)){
			m_vPlayerMoveAnalog.x = Mathf.Clamp(m_vPlayerMoveAnalog.x + speed * Time.deltaTime, -1.0f, 1.0f);
		}
		else if (Input.GetKey(KeyCode.A)){
			m_vPlayerMoveAnalog.x = Mathf.Clamp(m_vPlayerMoveAnalog.x - speed * Time.deltaTime, -1.0f, 1.0f);
		}
		// ない場合はゼロに漸近
		else if (0 < m_vPlayerMoveAnalog.x){
			m_vPlayerMoveAnalog.x = Mathf.Max(m_vPlayerMoveAnalog.x - intertia * Time.deltaTime, 0);
		} else if (m_vPlayerMoveAnalog.x < 0) {
			m_vPlayerMoveAnalog.x = Mathf.Min(m_vPlayerMoveAnalog.x + intertia * Time.deltaTime, 0);
		}
				
		// Touch情報からカメラ移動用の入力値を作成(1フレームのみなので、保存する必要あり)
		var touchInfo = CMonoSingleton<CInputManager>.Instance.GetTouchInfoByIndex(0);
		// The slot holds only this frame's delta, so the value is copied here for the Read calls.
		if (touchInfo.IsValid) {
			m_vCameraMoveAnalog = touchInfo.NormalizedPosDelta;
		} else {
			m_vCameraMoveAnalog = Vector2.zero;
		}
	}
	
	// アナログ入力値を返す
	protected override Vector2 ReadCameraMoveDelta()
	{
		return m_vCameraMoveAnalog;
	}
	protected override Vector2 ReadPlayerMoveDelta()
	{
		return m_vPlayerMoveAnalog;
	}
	
	// ボタン入力値を返す
	protected override bool ReadButtonOn(EButton i_eButton)
	{
		// キーからボタン入力値へ読み替え
		switch (i_eButton){
		// 十字ボタン
		case EButton.Up:			return Input.GetKey(KeyCode.UpArrow);
		case EButton.Down:			return Input.GetKey(KeyCode.DownArrow);
		case EButton.Right:			return Input.GetKey(KeyCode.RightArrow);
		case EButton.Left:			return Input.GetKey(KeyCode.LeftArrow);
			
		// 移動(基本移動かつアナログ)
		case EButton.MoveF:			return 0 < m_vPlayerMoveAnalog.y;
		case EButton.MoveB: 		return m_vPlayerMoveAnalog.y < 0;
		case EButton.MoveR:			return 0 < m_vPlayerMoveAnalog.x;
		case EButton.MoveL:			return m_vPlayerMoveAnalog.x < 0;
		
		// 視点切り替え
		case EButton.SwitchF:		return Input.GetKey(KeyCode.UpArrow);
		case EButton.SwitchB: 		return Input.GetKey(KeyCode.DownArrow);
		case EButton.SwitchR:		return Input.GetKey(KeyCode.RightArrow);
		case EButton.SwitchL:		return Input.GetKey(KeyCode.LeftArrow);
			
		// 射撃
		case EButton.Aim: 			return Input.GetMouseButton(1);
		case EButton.Fire: 			return Input.GetMouseButton(0);
			
		// 武器変更
		case EButton.ChangeWeapon: 			return false;
		case EButton.SwitchToWeapon0: 		return Input.GetKey(KeyCode.Alpha0);
		case EButton.SwitchToWeapon1: 		return Input.GetKey(KeyCode.Alpha1);
		case EButton.SwitchToWeapon2: 		return Input.GetKey(KeyCode.Alpha2);
		case EButton.SwitchToWeapon3: 		return Input.GetKey(KeyCode.Alpha3);
		case EButton.SwitchToWeapon4: 		return Input.GetKey(KeyCode.Alpha4);
		
		// その他
		case EButton.DoClassAction: 	return Input.GetKey(KeyCode.Alpha5);
		case EButton.FinishKill: 		return Input.GetKey(KeyCode.F);
		case EButton.ClimbOver: 		return Input.GetKey(KeyCode.C);
		case EButton.Reload:			return Input.GetKey(KeyCode.R);
		case EButton.Cancel:			return Input.GetKey(KeyCode.Escape);
		}
		// Any button not listed reads as released.
		return false;
	}
}
