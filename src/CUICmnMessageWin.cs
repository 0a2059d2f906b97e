/*
 * Concrete message window with OK, OK/Cancel, purchase and close-button layouts on top of the base
 * open/close cycle. Awake wires the OK and close buttons to OnButtonClick with BUTTONID_OK and the
 * cancel button with BUTTONID_CANCEL. The ButtonSet setter shows only the root that matches the
 * layout. The OpenCommonWindow helpers fill the texts and install a one-shot click handler that
 * pops a back-history action, closes the window and then calls the caller's callback. They also
 * push a back action that closes the window the same way. A tutorial mode disables every button
 * except the OK one and points an arrow at it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/*===========================================================================*/
/*! 共通メッセージ表示ウインドウ */
public class CUICmnMessageWin : AUIMessageWin
{
	/*=======================================================================*/
	/*  定数.                                                                */
	/*=======================================================================*/
	public const int	BUTTONID_OK				= 0;	//!< 「OK」のボタンID.

	public const int	BUTTONID_CANCEL			= 1;	//!< 「キャンセル」のボタンID.

	public enum EButtonSet														//!< ボタン配置.
	{
		None,																	//!< なし.
		Ok,																		//!< OKボタンのみを表示する.
		OkCancel,																//!< OKとキャンセルボタンを表示する.
		BuySelect ,																//!< 購入画面用ボタン表示.
		Close																	//!< Close.
	}
	public enum TextContent { Header, MainText, Option01 }						//!< メッセージテキストの番号.

	/*=======================================================================*/
	/*  参照.                                                                */
	/*=======================================================================*/
	[SerializeField] private GameObject	m_ButtonSetA_Root		= null;		//!< ボタン配置Aのルート.
	[SerializeField] private Button		m_ButtonSetA_OkButton	= null;		//!< ボタン配置AのOKボタン.

	[SerializeField] private GameObject	m_ButtonSetB_Root		= null;		//!< ボタン配置Bのルート.
	[SerializeField] private Button		m_ButtonSetB_OkButton	= null;		//!< ボタン配置BのOKボタン.
	[SerializeField] private Button		m_ButtonClose			= null;
	[SerializeField] private Button		m_ButtonSetB_CancelButton=null;		//!< ボタン配置BのCancelボタン.

	[SerializeField] private GameObject	m_ButtonSetC_Root		= null;		//!< ボタン配置Cのルート.

	[SerializeField]
	private Button[] m_ButtonSetC = null; //!< ボタン配置Cのボタン.

	/*=======================================================================*/
	/*  変数.                                                                */
	/*=======================================================================*/
	private EButtonSet			m_eButtonSet				= EButtonSet.None;	//!< 配置中ボタン配置.
	[SerializeField] private Text header;  // ヘッダータイトル
	/// <summary>
	/// ウィンドウ開いたときアニメーションを行うか
	/// </summary>
	public bool AnimateOnEnable;           //!< ウィンドウ開いたときアニメーションを行うか

	/// <summary>
	/// True while TutorialCallback is attached to the OK buttons; it keeps repeated tutorial calls
	/// from adding the listener twice.
	/// </summary>
	private bool setTutorialInit;

	private CUIArrowAnm arrow;           // 矢印
	System.Action m_Callback;            // コールバック

	/*=======================================================================*/
	/*  公開.                                                                */
	/*=======================================================================*/
	public EButtonSet ButtonSet
	{
		get
		{
			return m_eButtonSet;
		}
		set
		{
			// Each root is shown only for its own layout, so None hides them all and Close shows
			// just the close button.
			m_eButtonSet = value;
			if( m_ButtonSetA_Root != null )		{ m_ButtonSetA_Root.SetActive( value == EButtonSet.Ok ); }
			if( m_ButtonSetB_Root != null )		{ m_ButtonSetB_Root.SetActive( value == EButtonSet.OkCancel ); }
			if( m_ButtonSetC_Root != null )		{ m_ButtonSetC_Root.SetActive( value == EButtonSet.BuySelect ); }
			if( m_ButtonClose != null )			{ m_ButtonClose.gameObject.SetActive( value == EButtonSet.Close ); }

		}
	}

	/*=======================================================================*/
	/*  継承.                                                                */
	/*=======================================================================*/
	protected override void Awake()
	{
		base.Awake();

		if( m_ButtonSetA_OkButton != null )			{ m_ButtonSetA_OkButton.onClick.AddListener( () => OnButtonClick( BUTTONID_OK ) ); }
		if( m_ButtonSetB_OkButton != null )			{ m_ButtonSetB_OkButton.onClick.AddListener( () => OnButtonClick( BUTTONID_OK ) ); }
		// The close button reports BUTTONID_OK, the same as an OK press.
		if( m_ButtonClose != null )					{ m_ButtonClose.onClick.AddListener( () => OnButtonClick( BUTTONID_OK ) ); }
		if( m_ButtonSetB_CancelButton != null )		{ m_ButtonSetB_CancelButton.onClick.AddListener( () => OnButtonClick( BUTTONID_CANCEL ) ); }

		// Applies the current layout so the roots match it from the start.
		ButtonSet = m_eButtonSet;

		setTutorialInit = false;
	}
    protected virtual void Start()
    {
    }

    /// <summary>
    /// チュートリアル用矢印表示
    /// </summary>
    public void TutorialArrayView( System.Action callback )
	{
			// The true argument includes buttons on inactive objects, so buttons of hidden layouts
			// are disabled too.
			var btns = gameObject.GetComponentsInChildren<Button>( true );
			foreach( var b in btns )
			{
				b.interactable = false;
			}

			m_Callback = callback;

			// The tutorial listener is added only while none is pending; later calls just swap in the
			// new callback.
			if( !setTutorialInit )
			{
				if( m_ButtonSetA_OkButton != null )			{ m_ButtonSetA_OkButton.onClick.AddListener( TutorialCallback ); }
				if( m_ButtonSetB_OkButton != null )			{ m_ButtonSetB_OkButton.onClick.AddListener( TutorialCallback ); }
				setTutorialInit = true;
			}
			

			// ボタンのやつに矢印動かす

			if( ButtonSet == EButtonSet.Ok )
			{
				if( m_ButtonSetA_OkButton != null )
				{
					ArrowView( m_ButtonSetA_OkButton.gameObject.transform , CUIArrowAnm.ArrowPos.upper );

					m_ButtonSetA_OkButton.interactable = true;
				}
			} else {
				if( m_ButtonSetB_OkButton != null )
				{
					ArrowView( m_ButtonSetB_OkButton.gameObject.transform , CUIArrowAnm.ArrowPos.upper );

					m_ButtonSetB_OkButton.interactable = true;
				}
			}
	}

	/// <summary>
	/// チュートリアル用コールバック
	/// </summary>
	private void TutorialCallback()
	{
		// The Awake listener calling OnButtonClick stays attached, so normal click handling runs
		// alongside this tutorial one.
		if( m_ButtonSetA_OkButton != null )			{ m_ButtonSetA_OkButton.onClick.RemoveListener( TutorialCallback ); }
		if( m_ButtonSetB_OkButton != null )			{ m_ButtonSetB_OkButton.onClick.RemoveListener( TutorialCallback ); }
		setTutorialInit = false;
		System.Action callback = m_Callback;
		m_Callback = null;

		arrow.ValidAction( ( ar )=>{
			ar.gameObject.SetActive( false );
		} );

		callback.ValidAction( ( act )=>{
			act();
		} );
	}


	/// <summary>
	/// 矢印ビュー
	/// </summary>
	private void ArrowView( Transform tr , CUIArrowAnm.ArrowPos dir )
	{
        // 矢印がなければ作成する.
		if( arrow == null )
		{
			// The arrow is created once and afterwards moved to the new target, so one instance is
			// reused.
			arrow = CUIArrowAnm.Instantiate( tr , dir );
		}else
		{
			arrow.ChangeParent( tr , dir );
		}
	}

	/// <summary>
	/// エナジー不足モード
	/// </summary>
	public void NotEnoughStamina()
	{
		TitleText = "エナジー不足";
		SetMessageText( 0, "エナジーが足りません\nエナジーを回復させますか？" );
		// Back navigation here only closes, without running the recovery step.
		BackHistoryManager.Instance.AddAction(() =>
		{
			Close();
		});

		ButtonSet = EButtonSet.OkCancel;
		OnButtonClickCallback = ( int buttonId )=>
		{
			// Removes the back action pushed above so the history stays balanced after a button
			// press.
			BackHistoryManager.Instance.PopAction();

			Close( ()=>{
				// The recovery window opens only after the close finishes and only for OK.
				if ( buttonId == BUTTONID_OK && CUIFundagePanel.instance != null)
				{
					CUIFundagePanel.instance.OpenRecoverStaminaWindow();
				}
			} );
		};
		Open();
	}

	/// <summary>
	/// cancelとokボタンが表示されていない状態
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	public void OpenCommonWindowNoButton( string title, string message )
	{
		// No back action is registered for this layout, so the window stays open until closed in
		// code, such as with CloseCmnWindow.
		OpenCommonWindowInternal( title , message , EButtonSet.None , null );
	}

	public void CloseCmnWindow( System.Action closeCallback )
	{
		Close( ()=>{
			IsVisible = false;
			if( closeCallback != null )
			{
				closeCallback();
			}
		});
	}

	public void OpenCommonWindowOk(string title, string message, System.Action okCallback = null, string headerText = "")
	{
		OpenCommonWindowInternal(title, message, EButtonSet.Ok, (int buttonId) =>
		{
			if ( okCallback != null )
			{
				okCallback();
			}
		}, headerText);
	}

	/// <summary>
	/// 共通のメッセージ表示
	/// </summary>
	public void OpenCommonWindowOkCancel( string title , string message , System.Action yesCallback , System.Action noCallback )
	{
		// Any ID other than OK goes to noCallback, including BUTTONID_CANCEL from a back press.
		OpenCommonWindowInternal( title , message , EButtonSet.OkCancel , ( int buttonId )=>{
			if( buttonId == BUTTONID_OK )
			{
				if( yesCallback != null )
				{
					yesCallback();
				}
			}else if( noCallback != null )
			{
				noCallback();
			}
		} );
	}

	/// <summary>
	///汎用のメッセージ表示
	/// </summary>
	/// <param name="title">タイトル</param>
	/// <param name="message">内容</param>
	/// <param name="callback">ボタンのため分かりにくいが、基本ボタンを押した時に呼ばれ、自動的にウィンドウを閉じる、ウィンドウの閉じるタイミングを変えたい場合BackHistoryManager.Instance.AddActionでオーバーライドしてください</param>
	protected void OpenCommonWindowInternal( string title , string message , EButtonSet buttonset , System.Action<int> callback, string headerText = "")
	{
		if ( header != null)
		{
			header.text = headerText;
		}

		// If AnimateOnEnable is set and the object was inactive, this triggers OnEnable's Open();
		// the Open below then restarts opening with its own arguments.
		IsVisible = true;

		TitleText = title;
		SetMessageText( 0, message );
		SetMessageText( 1, String.Empty );
		ButtonSet = buttonset;
		OnButtonClickCallback = ( int buttonId )=>{
			BackHistoryManager.Instance.PopAction();
			Close( ()=>{
				IsVisible = false;
				if( callback != null )
				{
					callback( buttonId );
				}
			} );
		};
        // A timeout of -1 leaves the time check off, since Update counts only positive timeouts,
        // and no timeout function is given.
        Open(null, -1);

		// ボタンがない場合は戻るボタンで閉じられないようにする
		if( buttonset == EButtonSet.None )
		{
			return;
		}

		// The back action reports BUTTONID_OK for the Ok layout and BUTTONID_CANCEL for any other,
		// so backing out of the Close layout reports cancel while its button reports OK.
		BackHistoryManager.Instance.AddAction(()=> 
		{
			Close(()=> 
			{
				IsVisible = false;

				if(callback != null)	callback(buttonset == EButtonSet.Ok ? BUTTONID_OK : BUTTONID_CANCEL);
			});
		});
	}

	private void OnEnable()
	{
		if(AnimateOnEnable)
		{
			Open();
		}
	}
}
