/*
 * Collects touch input into four fixed slots each frame and exposes it through ITouchInfo. Update
 * maps each Unity touch to a slot by finger id, or to the first free slot. It then zeroes small
 * deltas, scales them by the shorter screen side, runs flick analysis and clears every slot not
 * seen this frame. After that it lets the active player control device refresh its button state.
 * Queries find slots by position among valid slots or by finger id, and return a shared cleared
 * info instead of null. m_eCurrentTouchDevice makes each of the touch and mouse update methods
 * return early while the other device holds the slots.
 */
using UnityEngine;

/////////////////////////////////////////////////////////////////////////
//!	@brief		TouchやMouseによる入力情報を提供するクラス
/////////////////////////////////////////////////////////////////////////
public class CInputManager : CMonoSingleton<CInputManager>
{
	/////////////////////////////////////////////////////////////////////////
    //! 接続中のインターフェイス
    /////////////////////////////////////////////////////////////////////////
    private enum ETouchDevice
    {
        None,
        TouchPanel,
        Mouse
    };

	/////////////////////////////////////////////////////////////////////////
    //! Flick判定
    /////////////////////////////////////////////////////////////////////////
    public enum EFlickDir
    {
        None,
        Up,
        Right,
        Down,
        Left
    }

    /// <summary>
    /// Device that currently owns the slots; it drops back to None once no contact remains, which
    /// lets either source take over.
    /// </summary>
    private ETouchDevice m_eCurrentTouchDevice = ETouchDevice.None;		//! 外部インターフェイス

    //! TouchInfor
    private const int MAX_TOUCH_COUNT = 4;
    /// <summary>
    /// Fixed pool of slots; a slot whose FingerId is below zero is free.
    /// </summary>
    private CTouchInfo[] m_aTouchInfos = null;
    private int m_TouchCount = 0;

    /// <summary>
    /// Shorter screen side in pixels once OnInitialize runs, and 1080 until then. A delta divided
    /// by it is in screen-side units: for example, 54 px on a 1920x1080 screen is 0.05.
    /// </summary>
    private float m_TouchScreenBaseSize = 1080f;		//! 平行移動の速度に反映させるための基準とする画面サイズ
    /// <summary>
    /// Cleared slot returned by lookups that find nothing, so callers test IsValid instead of null.
    /// </summary>
    private CTouchInfo m_InvalidTouchInfo;

    /// <summary>
    /// Average speed, in normalized units per second, that a movement must keep to count as a
    /// flick.
    /// </summary>
    private float m_FlickSpeedThreshold;		//! Flick入力時の感度
    /// <summary>
    /// Shortest measured time a flick needs before release for its direction to survive the Ended
    /// frame.
    /// </summary>
    private float m_FlickCheckDuration;	//! Flick入力とする時間
    /////////////////////////////////////////////////////////////////////////
    //! Accessor
    /////////////////////////////////////////////////////////////////////////
    public int TouchCount { get { return m_TouchCount; } }
    public float TouchScreenBaseSize { get { return m_TouchScreenBaseSize; } }

	/// <summary>
	/// Uses the HUD's device while an in-game HUD exists, and the keyboard debug device otherwise.
	/// </summary>
	public APlayerControlDevice PlayerControlDevice {
		get {
			if(CUIInGameHud.Current != null) {
				return CUIInGameHud.Current.PlayerControlDevice;
			}
			return m_PlayerControlDevice_Debug;
		}
	}

    /// <summary>
    /// Live slot array, free slots included; each entry must be checked with IsValid.
    /// </summary>
    public ITouchInfo[] TouchInfos { get { return m_aTouchInfos; } }

    #region ITouchInfo
	/////////////////////////////////////////////////////////////////////////
    //!	@brief	タッチ情報インターフェイス
    /////////////////////////////////////////////////////////////////////////
    public interface ITouchInfo
    {
        bool IsValid { get; }                       //!< 有効か
        int FingerId { get; }                      //!< 指ID      
        TouchPhase eTouchPhase { get; }            //!< タッチ状態
        Vector2 Pos { get; }                  //!< タッチした位置
        Vector2 PosDelta { get; }             //!< 前フレームからの移動量
        Vector2 NormalizedPosDelta { get; }   //!< ディスプレイサイズ（正規化）
        bool IsMoved { get; }                       //!< タッチフェイズがMovedになったことがあるか
        bool IsMoving { get; }                       //!< タッチフェイズがMovedになっているか
        float TouchDuration { get; }                 //!< タッチ状態を継続している時間

        Vector2 FlickDir { get; }             //!< Flickの方向
        /// <summary>
        /// Write-only. While it is true, the update pass suppresses movement for that slot until
        /// Clear resets the slot.
        /// </summary>
        bool IsMoveDisable { set; }                 //!< メンバ変数の更新禁止(Begin以外)
    }
    #endregion

    #region	FingerTouchInfo
	/////////////////////////////////////////////////////////////////////////
    //!	@brief	Input情報
    /////////////////////////////////////////////////////////////////////////
    private class CTouchInfo : ITouchInfo
    {
        public int m_FingerId;
        public TouchPhase m_eTouchPhase;                              //!< タッチの状態
        public Vector2 m_vPos;                                   //!< タッチ座標
        public Vector2 m_vPosDelta;                              //!< 前フレームからの移動量
        public Vector2 m_vNormalizedPosDelta;                    //!< ディスプレイサイズ（正規化）
        public bool m_bMoved;                                          //!< タッチフェイズが移動状態になって推移したか
        public float m_TouchDuration;                                  //!< タッチ状態を継続している時

        //! -------------------------------------
        //! Flick判定
        //! -------------------------------------
        public Vector2 m_vFlickDir;                              //!< Flickによる方向
        /// <summary>
        /// -1 means no measurement is running; otherwise it holds the seconds accumulated since the
        /// current fast movement began.
        /// </summary>
        public float m_FlickCheckDuration;                             //!< Flick判定に使用する時間
        /// <summary>
        /// Sum of the normalized per-frame distances divided by the measured time.
        /// </summary>
        public float m_FlickAvgSpeed;                                  //!< 判定時間中の平均速度

        public	bool m_bMoveDisable;	// 平行移動禁止

        //-------------------------------------------------------
        //! @brief	タッチ情報をデフォルト値で初期化
        //-------------------------------------------------------
        public void Clear()
        {
            // FingerId -1 marks the slot free and makes IsValid false. The NaN position shows that
            // no real coordinate exists yet.
            m_FingerId = -1;
            m_eTouchPhase = TouchPhase.Began;
            m_vPos = new Vector2(float.NaN, float.NaN);
            m_vPosDelta = new Vector2(float.NaN, float.NaN);
            m_vNormalizedPosDelta = new Vector2(float.NaN, float.NaN);

            m_bMoved = false;
            m_TouchDuration = 0;
            m_vFlickDir = Vector2.zero;
            m_FlickCheckDuration = -1;
            m_FlickAvgSpeed = 0;
            m_bMoveDisable = false;
        }

        //-------------------------------------------------------
        //! @brief	有効か
        //-------------------------------------------------------
        public bool IsValid { get { return (0 <= m_FingerId); } }

        //-------------------------------------------------------
        //! @brief	指ID
        //-------------------------------------------------------
        public int FingerId { get { return m_FingerId; } }

        //-------------------------------------------------------
        //! @brief	タッチの状態
        //-------------------------------------------------------
        public TouchPhase eTouchPhase { get { return m_eTouchPhase; } }

        //-------------------------------------------------------
        //! @brief	タッチ中の座標
        //-------------------------------------------------------
        public Vector2 Pos { get { return m_vPos; } }

        //-------------------------------------------------------
        //! @brief	前フレームからの移動量
        //-------------------------------------------------------
        public Vector2 PosDelta { get { return m_vPosDelta; } }

        //-------------------------------------------------------
        //! @brief	前フレームからの移動量(正規化)
        //-------------------------------------------------------
        public Vector2 NormalizedPosDelta { get { return m_vNormalizedPosDelta; } }

        //-------------------------------------------------------
        //! @brief	タッチフェイズが移動状態になって推移したか
        //-------------------------------------------------------
        public bool IsMoved { get { return m_bMoved; } }
		
        //-------------------------------------------------------
        //! @brief  タッチフェイズが移動状態かどうか
        //-------------------------------------------------------
        public bool IsMoving { get { return (m_eTouchPhase == TouchPhase.Moved); } }
		
        //-------------------------------------------------------
        //! @brief	タッチ状態を継続している時間
        //-------------------------------------------------------
        public float TouchDuration { get { return m_TouchDuration; } }

        //-------------------------------------------------------
        //! @brief	Flick判定
        //-------------------------------------------------------
        public Vector2 FlickDir { get { return (m_eTouchPhase == TouchPhase.Ended) ? m_vFlickDir : Vector2.zero; } }

        //-------------------------------------------------------
        //! @brief	タッチ平行移動禁止
        //-------------------------------------------------------
        public bool IsMoveDisable { set { m_bMoveDisable = value; } }
    }
    #endregion
    
    /////////////////////////////////////////////////////////////////////////
    //! Init
    /////////////////////////////////////////////////////////////////////////
    // 初期化
    protected override void OnInitialize()
    {
        //! 正規化用（短い方を使用)
        m_TouchScreenBaseSize = (Screen.width >= Screen.height) ? Screen.height : Screen.width;

        //! タッチ情報
        m_aTouchInfos = new CTouchInfo[MAX_TOUCH_COUNT];
        // Every slot starts cleared, so both the finger-id match and the free-slot search see -1.
        for (int i = 0; i < MAX_TOUCH_COUNT; ++i)
        {
            m_aTouchInfos[i] = new CTouchInfo();
            m_aTouchInfos[i].Clear();
        }
        m_TouchCount = 0;
        m_InvalidTouchInfo = new CTouchInfo();
        m_InvalidTouchInfo.Clear();

        //! FlickCheck
        m_FlickSpeedThreshold = 4.0f;
        // 1/30 s, which is two frames at 60 fps.
        m_FlickCheckDuration = (1f / 30f);

    }
    protected override void OnFinalize()
    {
    }

	private CPlayerControlDevice_Debug m_PlayerControlDevice_Debug = new CPlayerControlDevice_Debug();
    private void Update()
    {
        // Touches are refreshed before UpdateButtonStats, so the device reads this frame's slots.
        UpdateTouchInput();
		
		var playerControlDevice = this.PlayerControlDevice;
		if(playerControlDevice != null) {
			playerControlDevice.UpdateButtonStats();
		}
    }

    /////////////////////////////////////////////////////////////////////////
    //! Update(Touch)
    /////////////////////////////////////////////////////////////////////////
    //! タッチによる更新
    //-------------------------------------------------------
    //! @brief	Touch更新
    //-------------------------------------------------------
    private void UpdateTouchInput()
    {
        //! 操作の切り替え調整
        if (m_eCurrentTouchDevice != ETouchDevice.None &&
            m_eCurrentTouchDevice != ETouchDevice.TouchPanel)
        {
            // Mouse input still owns the slots, so touch waits until they are released.
            return;
        }

        //! 更新中かチェック用
        bool[] bUpdating = new bool[MAX_TOUCH_COUNT];

        // 指数をそのまま使用
        m_TouchCount = Mathf.Min(Input.touchCount, MAX_TOUCH_COUNT);

        // 最大数の指でタッチしたらデバッグコマンドを開く
        if (MAX_TOUCH_COUNT <= Input.touchCount)
        {
            // Runs on every frame in which four or more fingers are down.
            CDebugManager.Instance.OpenDebugCommandKeyboard();
        }

        // 入力情報の更新
        for (int unity_touch_cnt = 0; unity_touch_cnt < Input.touchCount; ++unity_touch_cnt)
        {
            int touch_info_index = -1;
            Touch touch = Input.GetTouch(unity_touch_cnt);

            // 更新中の指に対応するものだったら登録
            for (int j = 0; j < MAX_TOUCH_COUNT; ++j)
            {
                // A finger that is already tracked keeps its slot across frames.
                if (m_aTouchInfos[j].m_FingerId == touch.fingerId)
                {
                    touch_info_index = j;
                    break;
                }
            }

            if (touch_info_index < 0)
            {
                // 空き情報に登録
                for (int j = 0; j < MAX_TOUCH_COUNT; ++j)
                {
                    // A new finger takes the first free slot.
                    if (m_aTouchInfos[j].m_FingerId < 0)
                    {
                        touch_info_index = j;
                        break;
                    }
                }
            }

            // 対象の入力情報が見つからなかった場合は
            // この指は無視
            if (touch_info_index < 0)
            {
                // All slots are taken, so this finger is dropped for this frame.
                continue;
            }

            // Marks the slot as seen; slots left unmarked are cleared after the loop.
            bUpdating[touch_info_index] = true;

            // 入力情報更新
            CTouchInfo touch_info = m_aTouchInfos[touch_info_index];
            // Saved before it is overwritten, so a move-disabled slot can be put back.
            Vector2 posOld = touch_info.m_vPos;

            //! 指(IDNumber)
            touch_info.m_FingerId = touch.fingerId;

            //! タッチの状態
            touch_info.m_eTouchPhase = touch.phase;

            //! タッチ座標
            touch_info.m_vPos = touch.position;

            //! 前フレームからの移動量
            touch_info.m_vPosDelta = GetTouchDeltaPosition(ref touch);
			
            //! 時間経過
            touch_info.m_TouchDuration += Time.deltaTime;
            const float envelopeDistance = 0.75f;
            const float envelopeDistanceByFirstTouch = 2.0f;
            // Dead zone: a per-axis delta of up to 2 px in the first 1/12 s of a touch, and up to
            // 0.75 px after that, is zeroed. The duration was already increased, so the current
            // frame counts. For example, a delta of (1.5, 3) at 0.05 s becomes (0, 3).
            float distance = (touch_info.m_TouchDuration <= (1f/12f))
                           ? envelopeDistanceByFirstTouch
                           : envelopeDistance;

            if (Mathf.Abs(touch_info.m_vPosDelta.x) <= distance)
            { touch_info.m_vPosDelta.x = 0; }
            if (Mathf.Abs(touch_info.m_vPosDelta.y) <= distance)
            { touch_info.m_vPosDelta.y = 0; }

            // A Moved frame whose whole delta fell inside the dead zone is reported as Stationary,
            // which also stops flick measurement.
            if (touch_info.m_vPosDelta.sqrMagnitude == 0 && touch_info.m_eTouchPhase == TouchPhase.Moved)
            {//! DeltaがZero時は、Stationaryとして扱う
                touch_info.m_eTouchPhase = TouchPhase.Stationary;
            }
            
            //! 画面サイズで正規化
            touch_info.m_vNormalizedPosDelta = touch_info.m_vPosDelta / m_TouchScreenBaseSize;

            //! タッチフェイズが移動状態になって推移したかのチェック
            if (touch_info.m_eTouchPhase == TouchPhase.Moved)
            {
                // Stays set for the life of the touch; only Clear or the move-disable block resets
                // it.
                touch_info.m_bMoved = true;
            }

            //! Flick解析
            UpdateTouchInfoFlick(ref touch_info);

            //! このマネージャとしてはメンバ変数を外部のセットから触らないようにしてもらうが、
            //! ボタンの押下フラグからの判断でDisableにしたり、
            //! ゲーム中のスワイプ操作や、UIでのドラッグが禁止されている場合もあるので、一応作成
            if (touch_info.m_bMoveDisable)
            {
                // 他では何かに利用しているかもしれないので、Beganだけは残す
                if (touch_info.m_eTouchPhase == TouchPhase.Moved)
                {
                    // Only Moved is downgraded; Began and Ended pass through unchanged.
                    touch_info.m_eTouchPhase = TouchPhase.Stationary;
                }

                // Began以外は元の座標に戻しておく
                if(touch_info.m_eTouchPhase != TouchPhase.Began)
                {
                    // On Began, posOld is NaN from Clear, which is why the fresh position is kept.
                    touch_info.m_vPos = posOld;
                }

                //! 無視するので、一応ZERO情報
                touch_info.m_vPosDelta = Vector2.zero;
                touch_info.m_vNormalizedPosDelta = Vector2.zero;

                //! 移動状態フラグ
                touch_info.m_bMoved = false;
            }
        }

        // 更新されなかった入力情報の取り扱い
        for (int i = 0; i < MAX_TOUCH_COUNT; ++i)
        {
            if (!bUpdating[i])
            {
                // Frees slots whose finger vanished. An Ended touch stays for one frame with phase
                // Ended and is cleared on the next frame.
                m_aTouchInfos[i].Clear();
            }
        }

        // 外部インターフェース
        if (m_TouchCount == 0)
        {
            // With no contacts the device lock is released.
            m_eCurrentTouchDevice = ETouchDevice.None;
        }
        else
        {
            m_eCurrentTouchDevice = ETouchDevice.TouchPanel;
        }
    }

    /////////////////////////////////////////////////////////////////////////
    //! Update(Mouse)
    /////////////////////////////////////////////////////////////////////////
    //! マウスによる更新
    //-------------------------------------------------------
    //! @brief	Mouse更新
    //-------------------------------------------------------
    private void UpdateMouseInput()
    {
        //! 操作の切り替え調整
        if (m_eCurrentTouchDevice != ETouchDevice.None &&
            m_eCurrentTouchDevice != ETouchDevice.Mouse)
        {
            // Touch input owns the slots.
            return;
        }

        //! 入力情報の更新
        bool bMouseButtonDown = Input.GetMouseButton(0);
        bool bMouseButtonDownFH = Input.GetMouseButtonDown(0);
        bool bMouseButtonUpFH = Input.GetMouseButtonUp(0);
        if (bMouseButtonDownFH)
        {
            // A press and a release in the same frame are treated as a release only.
            if (bMouseButtonUpFH) { bMouseButtonDownFH = false; }
        }

        //! 対象となる状態が無いか
        if (bMouseButtonDown || bMouseButtonDownFH || bMouseButtonUpFH)
        {
            // 更新
            m_TouchCount = 1;
        }
        else
        {
            // 更新
            m_TouchCount = 0;
        }

        // 入力情報の更新
        if (1 == m_TouchCount)
        {
                // 入力情報更新
                CTouchInfo touch_info = m_aTouchInfos[0];
                // The mouse always uses slot 0 with finger id 0.
                Vector2 posOld = touch_info.m_vPos;

                //! 指(IDNumber)
                touch_info.m_FingerId = 0;

                //! タッチ座標
                touch_info.m_vPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

                //! 前フレームからの移動量
                touch_info.m_vPosDelta = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));

            	//! 画面サイズで正規化
            	touch_info.m_vNormalizedPosDelta = touch_info.m_vPosDelta / m_TouchScreenBaseSize;

                //! 押下無->押下有のみを Began, 押下を維持 Moved or Stationary ... 押下有->押下無のみを Ended
                if (bMouseButtonDownFH)
                {
                    touch_info.m_eTouchPhase = TouchPhase.Began;
                }
                else if (bMouseButtonUpFH)
                {
                    touch_info.m_eTouchPhase = TouchPhase.Ended;
                }
                else if (bMouseButtonDown)
                {
                    // While the button is held, the phase becomes Moved only when the previous
                    // phase was not Moved and the axis delta is nonzero; otherwise it is
                    // Stationary.
                    if (touch_info.m_eTouchPhase != TouchPhase.Moved && touch_info.m_vPosDelta.sqrMagnitude != 0)
                    {
                        touch_info.m_eTouchPhase = TouchPhase.Moved;
                    }
                    else
                    {
                        touch_info.m_eTouchPhase = TouchPhase.Stationary;
                    }
                }

                //! タッチフェイズが移動状態になって推移したかのチェック
                if (touch_info.m_eTouchPhase == TouchPhase.Moved)
                {
                    touch_info.m_bMoved = true;
                }

                //! 時間経過
                touch_info.m_TouchDuration += Time.deltaTime;

                //! Flick解析
                UpdateTouchInfoFlick(ref touch_info);

                //! このマネージャとしてはメンバ変数を外部のセットから触らないようにしてもらうが、
                //! ボタンの押下フラグからの判断でDisableにしたり、
                //! ゲーム中のスワイプ操作や、UIでのドラッグが禁止されている場合もあるので、一応作成
                if (touch_info.m_bMoveDisable)
                {
                    //! 他では何かに利用しているかもしれないので、Beganだけは残す
                    if (touch_info.m_eTouchPhase == TouchPhase.Moved)
                    {
                        touch_info.m_eTouchPhase = TouchPhase.Stationary;
                    }

                    //! Began以外は元の座標に戻しておく
                    if(touch_info.m_eTouchPhase != TouchPhase.Began)
                    {
                        touch_info.m_vPos = posOld;
                    }

                    //! 無視するので、一応ZERO情報
                    touch_info.m_vPosDelta = Vector2.zero;
                    touch_info.m_vNormalizedPosDelta = Vector2.zero;

                    //! 移動状態フラグ
                    touch_info.m_bMoved = false;
                }
        }

        //! 更新されなかった入力情報の取り扱い
        for (int i = m_TouchCount; i < MAX_TOUCH_COUNT; ++i)
        {
           // On the release frame the count is still 1 and the phase is Ended. On the next frame
           // the count is 0 and slot 0 is cleared here.
           m_aTouchInfos[i].Clear();
        }

        // 外部インターフェース
        if (m_TouchCount == 0)
        {
            m_eCurrentTouchDevice = ETouchDevice.None;
        }
        else
        {
            m_eCurrentTouchDevice = ETouchDevice.Mouse;
        }
    }

    //-------------------------------------------------------
    //! @brief	フレーム時間で補正した移動量
    //-------------------------------------------------------
    static private Vector2 GetTouchDeltaPosition(ref Touch i_Touch)
    {
        // 分数を実数に変換の為のサンプル数増減比として利用
        float deltaResolution = Time.deltaTime / i_Touch.deltaTime;
        // Scales Unity's per-touch delta to the frame time. With a 1/30 s frame and a
        // touch.deltaTime of 1/60 s the factor is 2, so (5, 0) becomes (10, 0). A zero, NaN or
        // infinite ratio, such as one caused by a touch.deltaTime of 0, falls back to 1.
        if (deltaResolution == 0 || float.IsNaN(deltaResolution) || float.IsInfinity(deltaResolution)) deltaResolution = 1f;
        return i_Touch.deltaPosition * deltaResolution;
    }

    //-------------------------------------------------------
    //! @brief	Flick解析
    //-------------------------------------------------------
    private void UpdateTouchInfoFlick(ref CTouchInfo io_Info)
    {
        if (io_Info.m_eTouchPhase == TouchPhase.Moved || io_Info.m_eTouchPhase == TouchPhase.Stationary)
        {
            // Starts a measurement by moving the -1 sentinel to 0.
            if (io_Info.m_FlickCheckDuration < 0) io_Info.m_FlickCheckDuration = 0;
            // Turns the running average back into the accumulated distance.
            float prev_speed = io_Info.m_FlickAvgSpeed * io_Info.m_FlickCheckDuration;

            io_Info.m_FlickCheckDuration += Time.deltaTime;
            float curr_speed = io_Info.m_vNormalizedPosDelta.magnitude;

            // Example: a first Moved frame with dt 1/60 and a normalized delta of 0.1 gives 0.1 /
            // (1/60) = 6. That is above the threshold of 4, so the direction is taken from this
            // delta.
            io_Info.m_FlickAvgSpeed = (0 < io_Info.m_FlickCheckDuration) 
                                    ? ((prev_speed + curr_speed) / io_Info.m_FlickCheckDuration)
                                    : 0;
            // A slow average, or any Stationary frame, drops the measurement.
            if (io_Info.m_FlickAvgSpeed < m_FlickSpeedThreshold ||
                io_Info.m_eTouchPhase == TouchPhase.Stationary)
            {
                io_Info.m_vFlickDir = Vector2.zero;
                io_Info.m_FlickCheckDuration = -1;
                io_Info.m_FlickAvgSpeed = 0;
            }
            else if (!io_Info.m_vNormalizedPosDelta.IsInvalid() && io_Info.m_vNormalizedPosDelta != Vector2.zero)
            {
                // The direction follows the latest frame's delta, normalized.
                io_Info.m_vFlickDir = io_Info.m_vNormalizedPosDelta.normalized;
            }
        }
        else if (io_Info.eTouchPhase == TouchPhase.Ended && io_Info.m_FlickCheckDuration < m_FlickCheckDuration)
        {
            // A release after less than 1/30 s of measurement, or with none running (-1), discards
            // the direction. At 60 fps, one fast frame is therefore not enough, while two are.
            io_Info.m_vFlickDir = Vector2.zero;
            io_Info.m_FlickCheckDuration = -1;
            io_Info.m_FlickAvgSpeed = 0;
        }
    }

    /////////////////////////////////////////////////////////////////////////
    //! Update(Keyboard)
    /////////////////////////////////////////////////////////////////////////
    private void UpdateKeyboardInput()
    {
    }


    /////////////////////////////////////////////////////////////////////////
    //! 接続中のインターフェイスに関する
    /////////////////////////////////////////////////////////////////////////
    //-------------------------------------------------------
    //! @brief	TouchState
    //-------------------------------------------------------
    public ITouchInfo GetTouchInfoByIndex(int i_Index)
    {
        // The index counts valid slots only, in slot order. With finger ids [-1, 3, -1, 7], index
        // 1 returns the slot for finger 7.
        int current_index = 0;
        foreach (var info in m_aTouchInfos)
        {
            if (0 <= info.m_FingerId)
            {
                if (current_index == i_Index) 
                {
                    return info;
                }
                ++current_index;
            }
        }
        // An index out of range gives the shared invalid info, never null.
        return m_InvalidTouchInfo;
    }
    //-------------------------------------------------------
    //! @brief	TouchState
    //-------------------------------------------------------
    public ITouchInfo GetTouchInfoByFingerId(int i_FingerId)
    {
        // Free slots hold -1, so a negative id would otherwise match one of them.
        if (i_FingerId < 0)	// どっちにしろ見つからない
		{
			return m_InvalidTouchInfo;
		}
        foreach (var info in m_aTouchInfos)
        {
            if (info.m_FingerId == i_FingerId)
            {
                return info;
            }
        }
        return m_InvalidTouchInfo;
    }

    //-------------------------------------------------------
    //! @brief	タッチ開始を行った指IDを返す
    //-------------------------------------------------------
    public int GetTouchBeganFingerId()
    {
        foreach (var info in m_aTouchInfos)
        {
            // Returns the first slot in Began phase, in slot order, or -1 when there is none.
            if (info.IsValid && info.m_eTouchPhase == TouchPhase.Began)
            {
                return info.m_FingerId;
            }
        }
        return -1;
    }

    //-------------------------------------------------------
    //! @brief	タッチ終了を行った指IDを返す
    //-------------------------------------------------------
    public int GetTouchEndedFingerId(bool i_bEnableMoveEnded)
    {
        foreach (var info in m_aTouchInfos)
        {
            if (info.IsValid && info.m_eTouchPhase == TouchPhase.Ended)
            {
                // タッチ平行移動要素を嫌う場合は移動したものを除外
                if (!i_bEnableMoveEnded && info.m_bMoved)
                { continue; }

                // When i_bEnableMoveEnded is false, touches that ever moved are skipped, so only
                // taps are reported.
                return info.m_FingerId;
            }
        }
        return -1;
    }

    //-------------------------------------------------------
    //! @brief	取得したFlick情報をもとに判別
    //-------------------------------------------------------
    static public EFlickDir CheckFlickDir(Vector2 i_vDir)
    {
        // A zero vector, which is what FlickDir returns outside the Ended phase, maps to None.
        if (i_vDir == Vector2.zero) return EFlickDir.None;

        float angle = CVectorExtension.GetAngle(i_vDir, Vector2.up);
        // The angle from up is split into four 90-degree sectors: below 45 or from 315 is Up, then
        // Right, Down and Left. For example, 100 is Right.
        if (angle      < 45 || 315 <= angle) return EFlickDir.Up;
        else if (angle < 135)                return EFlickDir.Right;
        else if (angle < 225)                return EFlickDir.Down;
        else                                 return EFlickDir.Left;
    }
}
