/*
 * Turns pointer and touch input on the character view into pawn rotation, vertical camera moves
 * and zoom. Pointer down, up and cancel events count the held pointers and switch
 * m_InputControllState between NONE, ROTATE_OR_MOVE_Y for one pointer and SCALE for two. Update
 * then acts on that state each frame. Zoom is the camera's local z, set by pinch or mouse wheel
 * through CamCurrentDistance, which clamps it between -2.0 and -0.87. SetCamera must run before
 * any zoom, because both zoom paths read the camera.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// キャラ表示の入力操作
/// </summary>
public class CUI_NCC_InputMoveCharaController : CMonoBehaviour, IPointerDownHandler, IPointerUpHandler, ICancelHandler
{
	EInputControllState m_InputControllState;
	[SerializeField] float m_AddCameraMoveValue = 0.002f;
	CEventPlayerPawn m_Pawn;
	[SerializeField] float m_Max_y = 1.2f;
	[SerializeField] float m_Min_y;
	Vector2 m_DragStartPosition = Vector2.zero;
	bool m_MoveCameraEffectiveFlag = false;
	Camera m_Camera = null;
	CUI_NCC_PawnController.CheckCharacterControlAreaDelegate m_CheckCharacterControlAreaDelegate = null;
	float m_EntryFingerDistance = 0;
	float m_EntryCamDistance = 0;
	/// <summary>
	/// These are the local z limits: values at or above -0.87 become -0.87, and values at or below
	/// -2.0 become -2.0.
	/// </summary>
	const float MIN_CAM_DISTANCE = -0.87f;
	const float MAX_CAM_DISTANCE = -2.0f;
	/// <summary>
	/// Set when a second finger is added; the next Update then records the pinch
	/// baseline.
	/// </summary>
	bool m_TwoFingerInitFlag = false;
	/// <summary>
	/// Counts the pointers held, raised on each press and lowered on each release or cancel.
	/// </summary>
	int m_DownCount = 0;

	/// <summary>
	/// ポーン設定
	/// </summary>
	public void SetPawn(CEventPlayerPawn i_Pawn)
	{
		m_Pawn = i_Pawn;
	}

	/// <summary>
	/// カメラの上下移動有効フラグ設定
	/// </summary>
	public void SetMoveCameraEffectiveFlag(bool i_EffectiveFlag)
	{
		this.m_MoveCameraEffectiveFlag = i_EffectiveFlag;
	}

	/// <summary>
	/// カメラ設定
	/// </summary>
	public void SetCamera(Camera i_Camera)
	{
		this.m_Camera = i_Camera;
	}

	/// <summary>
	/// キャラ操作エリアのチェックデリゲート設定
	/// </summary>
	public void SetCheckCharacterControlAreaDelegate(CUI_NCC_PawnController.CheckCharacterControlAreaDelegate i_CheckCharacterControlAreaDelegate)
	{
		this.m_CheckCharacterControlAreaDelegate = i_CheckCharacterControlAreaDelegate;
	}


	// Use this for initialization
	void Start()
	{
	}

	private void RotatePawn()
	{
		float y = 0;
		// Turns by the horizontal move since the last frame and then moves the reference point, so
		// a 10 pixel drag to the right turns the pawn -10 degrees about Y.
		y = Input.touches[0].position.x - m_DragStartPosition.x;
		m_DragStartPosition.x = Input.touches[0].position.x;
		this.m_Pawn.transform.Rotate(new Vector3(0, -y, 0));
	}

	private void MoveCameraY()
	{
		Vector2 start = new Vector2(Input.touches[0].position.x, Input.touches[0].position.y);

		if (this.m_MoveCameraEffectiveFlag == true && this.m_Camera != null)
		{
			// At the default step of 0.002, a 50 pixel upward drag moves the camera down 0.1, and
			// the height is then held within m_Min_y and m_Max_y.
			float moveValue = (start.y - m_DragStartPosition.y) * this.m_AddCameraMoveValue;
			m_DragStartPosition.y = start.y;
			if (moveValue != 0)
			{
				Vector3 movePos = this.m_Camera.transform.position + new Vector3(0, -moveValue, 0);
				if (movePos.y > this.m_Max_y)
				{
					movePos.y = this.m_Max_y;
				}
				else if (movePos.y < this.m_Min_y)
				{
					movePos.y = this.m_Min_y;
				}
				this.m_Camera.transform.position = movePos;
			}
		}
	}

	/// <summary>
	/// カメラの制限値付きディスタンス指定
	/// </summary>
	private float CamCurrentDistance
	{
        get
        {
			return this.m_Camera.transform.localPosition.z;
        }
        set
        {
			Vector3 resetPos = new Vector3(this.m_Camera.transform.localPosition.x, this.m_Camera.transform.localPosition.y, this.m_Camera.transform.localPosition.z);
			if (MIN_CAM_DISTANCE <= value)
			{
				resetPos.z = MIN_CAM_DISTANCE;
			}
			else if (MAX_CAM_DISTANCE >= value)
			{
				resetPos.z = MAX_CAM_DISTANCE;
			}
			else
			{
				resetPos.z = value;
			}
			this.m_Camera.transform.localPosition = resetPos;
        }
	}

	/// <summary>
	/// ２本指入った初期化
	/// </summary>
	private void EnterTwoFingerFrame()
	{
		// Until two touches are reported, the flag stays set, so this retries each frame while
		// Pinch waits.
		if (this.m_inputManager.TouchCount == 2)
		{
			Vector3 resetPos1 = m_inputManager.GetTouchInfoByIndex(0).Pos;
			Vector3 resetPos2 = m_inputManager.GetTouchInfoByIndex(1).Pos;

			m_EntryFingerDistance = Vector3.Distance(resetPos1, resetPos2);
			m_EntryCamDistance = this.CamCurrentDistance;
			m_TwoFingerInitFlag = false;
		}
	}

	private void MouseMonitoring()
	{
		float mouseScroll = Input.GetAxis("Mouse ScrollWheel");
		if(mouseScroll != 0)
		{
			// The setter clamps the sum, so a wheel value of 0.1 moves z 0.2 toward zero, stopping
			// at -0.87.
			this.CamCurrentDistance += mouseScroll * 2;
		}
	}

	/// <summary>
	/// ピンチアウトの２本指ピンチ
	/// </summary>
	private void Pinch()
	{
		if (this.m_inputManager.TouchCount == 2 && !m_TwoFingerInitFlag)
		{
			var resetPos1 = m_inputManager.GetTouchInfoByIndex(0).Pos;
			var resetPos2 = m_inputManager.GetTouchInfoByIndex(1).Pos;

			float curFingerSqDistance = Vector2.Distance(resetPos1, resetPos2);
			// Multiplies the entry z by entry spread over current finger spread: 100 pixels at z
			// -1.2 spread to 200 gives -0.6, which is clamped to -0.87.
			this.CamCurrentDistance = (m_EntryFingerDistance / curFingerSqDistance) * m_EntryCamDistance;
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (this.m_TwoFingerInitFlag)
		{
			this.EnterTwoFingerFrame();
		}
		
		MouseMonitoring();

		// Rotation and the vertical move read only the first touch, so mouse drags do not reach
		// them.
		if (this.m_InputControllState == EInputControllState.ROTATE_OR_MOVE_Y && Input.touchCount > 0)
		{
			if (m_Pawn != null)
			{
				// 回転
				this.RotatePawn();
			}

			this.MoveCameraY();
		}
		else if (this.m_InputControllState == EInputControllState.SCALE)
		{
			this.Pinch();
		}
	}

	CInputManager m_inputManager
	{
		get
		{
			return CMonoSingleton<CInputManager>.Instance;
		}
	}

	/// <summary>
	/// ポインター押下
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		this.m_DownCount++;
		Debug.Log("OnPointerDown..." + "downCount==" + this.m_DownCount);
		// A press outside the control area is still counted, but it leaves the drag start and
		// state as they were.
		if (m_CheckCharacterControlAreaDelegate.IsValid()) {
            if (!m_CheckCharacterControlAreaDelegate(eventData.position)) { return; }
        }
		// ドラッグ開始時の座標設定
		m_DragStartPosition = eventData.position;

		if(this.m_DownCount == 0)
		{
			this.m_InputControllState = EInputControllState.NONE;
		}
		else if (this.m_DownCount == 2)
		{
			// ２本指の場合
			if (this.m_InputControllState != EInputControllState.SCALE)
			{
				// A new baseline is requested only on entering SCALE, not when already zooming.
				this.m_TwoFingerInitFlag = true;
			}
			this.m_InputControllState = EInputControllState.SCALE;
		}
		else
		{
			// One pointer, or a third, selects rotation and vertical move.
			this.m_InputControllState = EInputControllState.ROTATE_OR_MOVE_Y;
		}
	}

	/// <summary>
	/// ポインター離した
	/// </summary>
	public void OnPointerUp(PointerEventData eventData)
	{
		this.EndRotate();
	}

	/// <summary>
	/// キャンセル
	/// </summary>
	public void OnCancel(BaseEventData eventData)
	{
		this.EndRotate();
	}

	private void EndRotate()
	{
		this.m_DownCount--;
		Debug.Log("EndRotate..." + "downCount==" + this.m_DownCount);

		if (this.m_DownCount == 0)
		{
			this.m_InputControllState = EInputControllState.NONE;
		}
		else if (this.m_DownCount == 2)
		{
			// ２本指の場合
			if (this.m_InputControllState != EInputControllState.SCALE)
			{
				this.m_TwoFingerInitFlag = true;
			}
			this.m_InputControllState = EInputControllState.SCALE;
		}
		else
		{
			// Going from a pinch down to one pointer gives NONE, so rotating needs all pointers
			// lifted and a fresh press.
			this.m_InputControllState = this.m_InputControllState == EInputControllState.SCALE ? EInputControllState.NONE : EInputControllState.ROTATE_OR_MOVE_Y;
		}
	}

	private enum EInputControllState
	{
		NONE = 0,		// 初期値
		ROTATE_OR_MOVE_Y,	// 回転 or 移動
		SCALE			// ズーム
	}
}
