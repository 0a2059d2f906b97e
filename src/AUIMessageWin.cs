/*
 * Drives a message window through a Closed, Opening, Opened, Closing cycle, animating its vertical
 * scale and background fade from Update. Open and Close only set the state and store callbacks.
 * Update then advances the open ratio and fires the one-shot opened or closed callback when the
 * animation ends. While the window is Opened, Update also checks for a timeout and reports
 * BUTTONID_NONE as if a button were pressed. Each stored callback is moved to a local and cleared
 * before it runs, so it runs at most once and may install a new one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/*===========================================================================*/
/*! メッセージ表示ウインドウの抽象クラス */
public abstract class AUIMessageWin : MonoBehaviour
{
	/*=======================================================================*/
	/*  定数.                                                                */
	/*=======================================================================*/
	//! ウインドウの状態
	public enum EWindowState
	{
		Closed,																	//!< 閉じた.
		Opening,																//!< 開いている途中.
		Opened,																	//!< 開いた.
		Closing,																//!< 閉じている途中.
	}

	public const int	BUTTONID_NONE	= -1;									//!< ボタンIDがないにの場合のID.

	/*=======================================================================*/
	/*  参照.                                                                */
	/*=======================================================================*/
	[SerializeField] private RectTransform	m_ScaleRootRT			= null;		//!< 伸縮計算のルート.
	[SerializeField] private Image			m_FadeImage				= null;		//!< フェード用イメージ.

	/*! タイトルテキスト */
	[SerializeField] private Text			m_TitleText				= null;

	/*! メッセージテキスト */
	[SerializeField] private Text[]			m_aMessageTexts			= null;

	/*=======================================================================*/
	/*  変数.                                                                */
	/*=======================================================================*/
	/*! ウインドウの状態 */
	private EWindowState	m_eWinState		= EWindowState.Closed;

	/*! ウインドウの開き具合 */
	private float			m_OpenRatio		= 0.0f;

	//!< 開ききったらコールするコールバック.
	private Action			m_OpenedCallback;

	//!< 閉じきったらコールするコールバック.
	private Action			m_ClosedCallback;

	//!< ボタンが押された時のコールバック.
	protected Action<int>	m_OnButtonClickCallback;

	/*! タイムアウトする時間(単位は秒、0なら永遠に開いておく) */
	private float			m_TimeoutTime	= 0.0f;

	/*! タイムアウトするか調べる関数(null可) */
	private Func<bool>		m_TimeoutFunc	= null;

	/*! 開いている時間(タイムアウト計測用) */
	private float			m_OpeningTime;

	/*! フェード背景の元の色 */
	private Color			m_FadeBaseColor;

	/// <summary>
	/// Seconds left to pause in Closing before the shrink starts; Close sets it to 0.2 and Update
	/// counts it down, clamping at zero.
	/// </summary>
	private float			m_WaitCloseTime = 0.0f;

	/// <summary>
	/// Read in Awake, so it must be set before then: when true the fade uses opaque black instead
	/// of the fade image's own colour.
	/// </summary>
	public bool		BackgroundFadeToBlack = false;		// 背景を真っ黒にする？

	/*=======================================================================*/
	/*  公開.                                                                */
	/*=======================================================================*/
	//! ウインドウを表示中か否か
	public bool IsVisible
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			gameObject.SetActive( value );
		}
	}

	//! ボタンが押された時のコールバック.
	public Action<int> OnButtonClickCallback
	{
		set
		{
			m_OnButtonClickCallback = value;
		}
	}

	//! ウインドウの状態
	public EWindowState WindowState
	{
		get
		{
			return m_eWinState;
		}
	}

	//! 表示具合(1.0なら開ききった状態)
	public float OpenRatio
	{
		get
		{
			return m_OpenRatio;
		}
	}

	//! タイトルテキスト
	public string TitleText
	{
		get
		{
			return ( m_TitleText != null ) ? m_TitleText.text : string.Empty;
		}
		set
		{
			if( m_TitleText != null ) { m_TitleText.text = value; }
		}
	}

	//! メッセージテキストの数
	public int MessageTextCount
	{
		get
		{
			return ( m_aMessageTexts != null ) ? m_aMessageTexts.Length : 0;
		}
	}

	//! メッセージテキストを設定する.
	public bool SetMessageText( int i_Index, string i_Text )
	{
		// Returns false for an index outside the array, including any index when the array is null
		// (count 0), or for an empty slot.
		if( i_Index < 0 || MessageTextCount <= i_Index ) { return false; }
		Text txt = m_aMessageTexts[ i_Index ];
		if( txt == null ) { return false; }
		txt.text = i_Text;
		return true;
	}

	//! 当ウインドウ表示時に発生させるサウンド.
	protected virtual void OnOpen()
	{
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE( CAdxManager.SeId_Popup );
	}

	//! 当ウインドウ非表示時に発生させるサウンド.
	protected virtual void OnClose()
	{
	}

	public void Open( Action i_Callback = null , float i_TimeoutTime = 0.0f , Func<bool> i_TimeoutFunc = null )
	{
		gameObject.SetActive( true );

		var cg = this.GetOrAddComponent< CanvasGroup >();
		if( cg ) { cg.interactable = true; }

		// Reopening while a close is pending fires the pending closed callback now, since that
		// close will not finish.
		if( m_ClosedCallback != null )
		{
			var tmp = m_ClosedCallback;
			m_ClosedCallback = null;
			tmp();
		}

		m_OpenRatio			= 0.0f;
		// A timeout of zero or less turns the time check off, since Update only counts time when
		// it is positive.
		m_TimeoutTime		= i_TimeoutTime;
		m_TimeoutFunc		= i_TimeoutFunc;
		m_OpeningTime		= 0.0f;
		m_eWinState			= EWindowState.Opening;
		m_OpenedCallback	= i_Callback;
		OnOpen();
	}

	public void Close( Action i_Callback = null )
	{
		var cg = this.GetOrAddComponent< CanvasGroup >();
		if( cg ) { cg.interactable = false; }

		// 開く前に「閉じる」命令が来たので無視.
		if( m_eWinState == EWindowState.Closed )
		{
			// The callback still runs, so a caller waiting on the close is notified even though
			// there is nothing to close.
			if( i_Callback != null ) { i_Callback(); }
			return;
		}

		// Closing before the open finished fires the opened callback first, so the opener hears of
		// the open before the closed callback runs.
		if( m_OpenedCallback != null )
		{
			var tmp = m_OpenedCallback;
			m_OpenedCallback = null;
			tmp();
		}

		// Snaps to fully open so the shrink starts from full height, even if Close came mid-open.
		m_OpenRatio		= 1.0f;
		m_eWinState		= EWindowState.Closing;
		// += chains callbacks, so repeated Close calls during one close each get called when it
		// finishes.
		m_ClosedCallback	+= i_Callback;
		m_WaitCloseTime	= 0.2f;

		OnClose();
	}

	//! ウィンドウのサイズを変更する
	public void SetWindowSize( Vector2 i_v2Size )
	{
		m_ScaleRootRT.sizeDelta	= i_v2Size;
	}
	/*=======================================================================*/
	/*  継承.                                                                */
	/*=======================================================================*/
	protected virtual void SetWindowOpenRatio( float i_Ratio )
	{
		// Only the Y scale follows the ratio, so the window unfolds vertically; the fade alpha is
		// the base alpha times the ratio, e.g. base 0.8 at ratio 0.5 gives 0.4.
		m_OpenRatio = Mathf.Clamp01( i_Ratio );

		if( m_ScaleRootRT != null )
		{
			m_ScaleRootRT.localScale = new Vector3( 1.0f , m_OpenRatio , 1.0f );
		}

		if( m_FadeImage != null )
		{
			// フェードのアルファを調整.
			Color	col	= m_FadeBaseColor;
					col.a *= m_OpenRatio;
			m_FadeImage.color = col;
		}
	}

	/*!
	 * @brief オーバーライド専用
	 * ボタンが押されたかタイムアウトした時に呼ばれる
	 * @param i_ButtonId ボタンのID
	 */
	protected virtual void OnButtonClickedOrTimeouted( int i_ButtonId ) {}

	/*!
	 * @brief オーバーライド専用
	 * ボタンが押された時に呼ばれる
	 * @param i_ButtonId ボタンのID
	 */
	protected virtual void OnButtonClick( int i_ButtonId )
	{
		// Presses while opening or closing are ignored, so a click after Close starts cannot fire
		// the callback again.
		if( WindowState != EWindowState.Opened ) { return; }

		if( m_OnButtonClickCallback != null )
		{
			var tmp = m_OnButtonClickCallback;
			m_OnButtonClickCallback = null;
			tmp( i_ButtonId );
		}
	}

	protected virtual void Awake()
	{
		// The base colour is captured before SetWindowOpenRatio(0) below writes the image's
		// colour; in the reverse order the captured alpha would be zero.
		if( m_FadeImage != null )
		{
			if (BackgroundFadeToBlack)
			{
				// 暗転用の背景
				m_FadeBaseColor = Color.black;
			}
			else
			{
				// 暗転用の背景
				m_FadeBaseColor = m_FadeImage.color;
			}
		}
		m_eWinState = EWindowState.Closed;
		SetWindowOpenRatio( 0.0f );
	}

	protected virtual void Update()
	{
		switch( m_eWinState )
		{
		case EWindowState.Opening:
			// The ratio grows by 10 per second, so opening takes about 0.1 s; at 60 fps each frame
			// adds about 0.167, reaching 1 around the sixth frame.
			SetWindowOpenRatio( m_OpenRatio + ( 10.0f * Time.deltaTime ) );
			if( 1.0f <= m_OpenRatio )
			{
				m_eWinState = EWindowState.Opened;
				if( m_OpenedCallback != null )
				{
					var tmp = m_OpenedCallback;
					m_OpenedCallback = null;
					tmp();
				}
			}
			break;
		case EWindowState.Opened:
			// タイムアウト計測.
			{
				var isTimeout = false;
				// 関数のチェック.
				if( m_TimeoutFunc != null )
				{
					if( m_TimeoutFunc() ) { isTimeout = true; }
				}
				// 時間のチェック.
				if( 0.0f < m_TimeoutTime )
				{
					m_OpeningTime += Time.deltaTime;
					if( m_TimeoutTime <= m_OpeningTime ) { isTimeout = true; }
				}
				// タイムアウトしているなら「マイナスボタン」が押されたとする.
				if( isTimeout )
				{
					OnButtonClickedOrTimeouted( BUTTONID_NONE );
					if( m_OnButtonClickCallback != null )
					{
						var tmp = m_OnButtonClickCallback;
						m_OnButtonClickCallback = null;
						tmp( BUTTONID_NONE );
					}
					// Clearing the timeout settings keeps it from firing again on later frames
					// while the window stays open.
					m_TimeoutTime	= 0.0f;
					m_TimeoutFunc	= null;
					m_OpeningTime	= 0.0f;
				}
			}
			break;
		case EWindowState.Closing:
			// 少し待ってから閉じる
			if( m_WaitCloseTime > 0.0f )
			{
				m_WaitCloseTime -= Time.deltaTime;
				if( m_WaitCloseTime < 0.0f )
				{
					m_WaitCloseTime	= 0.0f;
				}
			}
			else
			{
				// After the 0.2 s pause, shrinking at the same 10 per second takes about 0.1 s.
				SetWindowOpenRatio( m_OpenRatio - ( 10.0f * Time.deltaTime ) );
				if( m_OpenRatio <= 0.0f )
				{
					m_eWinState = EWindowState.Closed;
					// The object is deactivated before the closed callback runs, so the callback
					// may reactivate or reopen it.
					gameObject.SetActive( false );
					if( m_ClosedCallback != null )
					{
						var tmp = m_ClosedCallback;
						m_ClosedCallback = null;
						tmp();
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// With setParent true the parent GameObject of the text is toggled instead of the text's own.
	/// </summary>
	public void SetMessageTextActive( int index , bool active ,bool setParent = false)
	{
		if( setParent )
		{
			m_aMessageTexts[index].transform.parent.gameObject.SetActive( active );
			return;
		}
		m_aMessageTexts[index].gameObject.SetActive( active );
	}
}
