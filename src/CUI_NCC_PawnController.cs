/*
 * Drives the possessed menu pawn from touch input. One finger, picked when it begins inside the
 * allowed area, turns the pawn with a horizontal drag or raises and lowers it with a vertical
 * drag. A drag must first travel 3 pixels on one axis to choose which of the two it controls, and
 * that choice lasts while the finger is still reported. Input only changes target values, and each
 * Update eases the pawn toward them. OnPossess records the starting targets that
 * ReSetInputControll restores.
 */
using UnityEngine;

/// <summary>
/// メニューで操作対象の Pawn を操作するコンポーネント
/// </summary>
public class CUI_NCC_PawnController : CMenuPawnController
{
	public delegate bool CheckCharacterControlAreaDelegate(Vector2 i_vScreenPos);
	public delegate bool IsMoveY_EffectiveDelegate();

	// 押した指のid
	int m_CharaCtrlFingerId = -1;
	// ロック確認値格納
	Vector2 m_vLockCheckVec;
	// 移動のロックフラグ
	bool m_bLockPosition;
	// ローテーションのロックフラグ
	bool m_bLockRotation;
	// 目標指定を格納（この場所にいるように指定するのが目的）
	Vector3 m_vDesiredPos;
	Vector3 m_Init_vDesiredPos;
	// ローテーションをどれだけかけるか
	float m_DesiredAngleY;
	float m_Init_DesiredAngleY;
	// キャラ操作できるエリアのチェックデリゲート
	CheckCharacterControlAreaDelegate m_CheckCharacterControlAreaDelegate = null;
	// 上下移動可能かのデリゲート
	IsMoveY_EffectiveDelegate m_IsMoveY_EffectiveDelegate = null;
	// カメラ移動量
	[SerializeField] float m_AddCameraMoveValue = 0.004f;
	// 高さ制限
	[SerializeField] float m_Max_y = 0.5f;
	[SerializeField] float m_Min_y = -0.5f;
	
	protected override void OnPossess(APawn i_Pawn)
	{
		base.OnPossess(i_Pawn);
		// タッチ情報取得用のid
		m_CharaCtrlFingerId = -1;
		// ロック確認値格納
		m_vLockCheckVec = Vector2.zero;
		// 移動のロックフラグ
		m_bLockPosition = true;
		// ローテーションのロックフラグ
		m_bLockRotation = true;
		// 目標位置
		m_vDesiredPos = i_Pawn.transform.position;
		// ローテーションをどれだけかけるか
		m_DesiredAngleY = i_Pawn.transform.eulerAngles.y;
		m_Init_DesiredAngleY = m_DesiredAngleY;
		m_Init_vDesiredPos = this.m_vDesiredPos;
	}

	protected override void OnUnPossess()
	{
		base.OnUnPossess();
	}

	public void SetCheckCharacterControlAreaDelegate(CheckCharacterControlAreaDelegate i_CheckCharacterControlAreaDelegate)
	{
		m_CheckCharacterControlAreaDelegate = i_CheckCharacterControlAreaDelegate;
	}

	public void SetIsMoveY_EffectiveDelegate(IsMoveY_EffectiveDelegate i_IsMoveY_EffectiveDelegate)
	{
		this.m_IsMoveY_EffectiveDelegate = i_IsMoveY_EffectiveDelegate;
	}

	private void UpdatePawnTransformControl()
	{
		if (null == Pawn) { return; }
		CInputManager inputManager = CMonoSingleton<CInputManager>.Instance;

		CInputManager.ITouchInfo TouchInfo = null;

		// YとXの移動制限する為、移動しない指を取得する
		if (m_CharaCtrlFingerId < 0)
		{
			// Scans touches that began this frame and skips those outside the control area; when
			// several touches qualify, the last one in the list is kept.
			for (int i = 0; i < inputManager.TouchCount; ++i)
			{
				TouchInfo = inputManager.GetTouchInfoByIndex(i);
				if (TouchInfo.eTouchPhase == TouchPhase.Began)
				{
					if (m_CheckCharacterControlAreaDelegate.IsValid()) {
                        if (!m_CheckCharacterControlAreaDelegate(TouchInfo.Pos)) { continue; }
                    }
					m_CharaCtrlFingerId = TouchInfo.FingerId;
					m_vLockCheckVec = Vector2.zero;
					m_bLockPosition = true;
					m_bLockRotation = true;
				}
			}
		}
		else
		{
			TouchInfo = inputManager.GetTouchInfoByFingerId(m_CharaCtrlFingerId);
			if (!TouchInfo.IsValid)
			{
				m_CharaCtrlFingerId = -1;
				m_bLockPosition = true;
				m_bLockRotation = true;
			}
		}

		// ロックを解除する為のロジック
		TouchInfo = inputManager.GetTouchInfoByFingerId(m_CharaCtrlFingerId);
		if (TouchInfo.IsValid && TouchInfo.eTouchPhase == TouchPhase.Moved)
		{
			if (m_bLockPosition && m_bLockRotation)
			{
				m_vLockCheckVec += TouchInfo.PosDelta;
				// X is tested first, so an accumulated move of (3, 5) unlocks rotation. A vertical
				// unlock also needs the move-Y delegate, if set, to agree; otherwise both stay
				// locked and the movement keeps adding up.
				if (3.0f <= Mathf.Abs(m_vLockCheckVec.x))
				{
					// Rotate
					m_bLockPosition = true;
					m_bLockRotation = false;
				}
				else if (3.0f <= Mathf.Abs(m_vLockCheckVec.y))
				{
					// 上下移動する場合
					bool isEffectiveMoveVert = true;
					if (m_IsMoveY_EffectiveDelegate.IsValid()) {
                        isEffectiveMoveVert = m_IsMoveY_EffectiveDelegate();
                    }
					if (isEffectiveMoveVert == true)
					{
						m_bLockPosition = false;
						m_bLockRotation = true;
					}
				}
			}

			// ムーブ値の修正
			Vector2 touchDelta = TouchInfo.PosDelta;
			float moveY = touchDelta.y;
			if (!m_bLockPosition) {
                // At the default step of 0.004, a 100 pixel upward move raises the target by 0.4,
                // kept within m_Min_y and m_Max_y (-0.5 to 0.5 by default).
                m_vDesiredPos.y += moveY * m_AddCameraMoveValue;

                if ( m_vDesiredPos.y < m_Min_y )
                {
					m_vDesiredPos.y = m_Min_y;
                }
				else if ( m_vDesiredPos.y >  m_Max_y )
                {
					m_vDesiredPos.y = m_Max_y;
                }
            }
			// ローテートの値の修正
			if (!m_bLockRotation) {
                // Turns half a degree per pixel, opposite to the drag, so 20 pixels to the right
                // turns the target -10 degrees.
                m_DesiredAngleY += touchDelta.x * -0.5f;
            }
		}

		// 移動
		Vector3 pos = Vector3.Lerp(Pawn.transform.position, m_vDesiredPos, 20.0f * Time.deltaTime);

		// 回転
		Quaternion qTarget = Quaternion.AngleAxis(m_DesiredAngleY, Vector3.up);
		// The blend factor 20 * deltaTime is about 0.33 at 60 frames per second; Lerp clamps it at
		// 1, so at 20 frames per second or slower the pawn snaps straight to the target.
		Quaternion rot = Quaternion.Lerp(Pawn.transform.rotation, qTarget, 20.0f * Time.deltaTime);

		Pawn.transform.position = pos;
		Pawn.transform.rotation = rot;
	}

	// アクティブ切った時用
	public void SetEnable(bool i_Active)
	{
		Vector3 activeTransPos = new Vector3(0.0f, 0.0f, 0.0f);
		if(false == i_Active)
		{
			// Disabling shifts the pawn 1000 units along local x; enabling puts it at the local
			// origin, not back where it was shifted from.
			activeTransPos = Pawn.transform.localPosition;
			activeTransPos.x = activeTransPos.x + 1000;
		}
		Pawn.transform.localPosition = activeTransPos;
		this.enabled = i_Active;
	}

	// アクティブ切った時用
	// カメラ引いたりした時用
	public void ReSetInputControll ( Transform setTrans )
	{
		if ( Pawn.CheckValid() )
		{
			Pawn.transform.rotation = setTrans.rotation;
			this.m_vDesiredPos	= new Vector3( m_Init_vDesiredPos.x , m_Init_vDesiredPos.y , m_Init_vDesiredPos.z );
			this.m_DesiredAngleY = m_Init_DesiredAngleY;
			// 移動
			Vector3 pos = Vector3.Lerp(Pawn.transform.position, m_vDesiredPos, 20.0f);

			// 回転
			Quaternion qTarget	= Quaternion.AngleAxis( m_DesiredAngleY , Vector3.up );
			// With t = 20 clamped to 1, both Lerps return their targets, so the pawn lands on the
			// recorded start position and angle, which replaces the rotation taken from setTrans.
			Quaternion rot		= Quaternion.Lerp(Pawn.transform.rotation, qTarget, 20.0f );

			Pawn.transform.position = pos;
			Pawn.transform.rotation	= rot;
		}
	}

	private void UpdateLipSync()
	{
		if (this.EventPlayerPawn.IsNull()) return;
		// Pressing Space starts lip sync and releasing it stops lip sync; both calls pass false.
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
		// Transform control runs every enabled frame, so the pawn keeps easing toward its targets
		// even when there is no touch.
		UpdatePawnTransformControl();

		// リップシンク
		UpdateLipSync();
	}
}
