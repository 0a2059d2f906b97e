/*
 * Drives a data-transfer screen where the player enters a password twice, the pair is checked
 * locally, and a code-generation request is sent over the web socket. OnGenerate checks the length
 * (8 to 12 characters) and that both entries match, then starts RequestMigrationCodeGenerate. That
 * coroutine disables the back key and polls until the response callback has gone through
 * ServerAccessReceive and ReceiveMigrationCodeGenerate. On success the returned code is shown in
 * m_CodeText and the success window opens; on each error path a common OK window reports the
 * problem and the back key is enabled again. Popups push a close action onto BackHistoryManager
 * and pop it on OK, so back closes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Pb;

public class CGameInfo_DataConvert : AGameInfoOutGame
{
	[SerializeField] private CUICmnMessageWin m_SuccessWindow;
	[SerializeField] private CUICmnMessageWin m_CommonWindow;

	[SerializeField] private InputField m_PasswordField;
	[SerializeField] private InputField m_PasswordResnter;

	[SerializeField] private Text m_CodeText;

	/// <summary>
	/// Target scene name. Null means stay on this screen, and MatchInProgressCoroutine keeps
	/// looping while it is null.
	/// </summary>
	private string m_NextScene = null;

	/// <summary>
	/// チュートリアルメッセージ用アドベンチャー
	/// </summary>
	private CUITutorialAdventure m_TutoAdv = null;

	protected override void Awake()
	{
		base.Awake ();
	}

	protected override void Start()
	{
		base.Start();
		// The leave action registered here is the base entry of the back history. Popup close
		// actions are pushed above it and popped again, so this entry remains underneath as the
		// fallback.
		BackKeyContoroller.Instance.EnableBackKey();
		// the back action leaves the screen, as the item box's does
		BackHistoryManager.Instance.AddAction(() => { m_NextScene = GetLastScene(); });
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	/// <summary>
	/// Holds a single entry, m_NextScene, which stays null until the back action (or a missing
	/// success window) sets it.
	/// </summary>
	protected override List<string> SetupNextLoadScene()
	{
		var scenes = new List<string>( 2 );
		scenes.Add( m_NextScene );
		return scenes;
	}
	
	/// <summary>
	/// Keeps the scene alive until a next scene is chosen (the back action, which the success
	/// window's OK also invokes).
	/// </summary>
	protected override IEnumerator MatchInProgressCoroutine()
	{
		while( m_NextScene == null ){
			yield return null;
		}
	}

	/// <summary>
	/// ブラウザの戻るボタン時に呼ばれる
	/// </summary>
	public void OnBackScene()
	{
		// Passes the browser back button to the back-history actions this class registers: the
		// popup-close actions and the leave action from Start.
		BackHistoryManager.Instance.InvokeAction();
	}

	public void OnGenerate()
	{
		// Without both input fields there is nothing to compare, so the button does nothing.
		if (m_PasswordField == null || m_PasswordResnter == null) {
			return;
		}

		// This is pushed before the checks so that back closes an error popup. Each error popup
		// pops it on OK, and the valid path pops it straight away before sending, so the stack
		// ends as it began.
		BackHistoryManager.Instance.AddAction (() => {
			m_CommonWindow.Close (null);
		});

		// Length counts UTF-16 chars: 7 fails here, 8 through 12 pass, and 13 fails at the next
		// check.
		if (m_PasswordField.text.Length < 8) {
			OpenCommonWindowOk ("パスワードが短すぎます。\nパスワードは半角英数8～12文字で入力してください。", () => {
				BackHistoryManager.Instance.PopAction ();
			});
			return;
		}
		if (m_PasswordField.text.Length > 12) {
			OpenCommonWindowOk ("パスワードが長すぎます。\nパスワードは半角英数8～12文字で入力してください。", () => {
				BackHistoryManager.Instance.PopAction ();
			});
			return;
		}
		// string != compares ordinally, so entries that differ only in case count as a mismatch.
		if (m_PasswordField.text != m_PasswordResnter.text) {
			OpenCommonWindowOk ("パスワードが違っています。\nパスワードとパスワード（再入力）で\n同じパスワードを入力してください。", () => {
				BackHistoryManager.Instance.PopAction ();
			});
			return;
		}

		BackHistoryManager.Instance.PopAction ();
		// The first field's text is sent; after the equality check both fields hold the same text.
		StartCoroutine (RequestMigrationCodeGenerate (m_PasswordField.text));
	}

	/// <summary>
	/// Sends the request and polls every 0.1 seconds until the callback sets recv. The coroutine
	/// therefore ends only after ServerAccessReceive has handled the reply.
	/// </summary>
	public IEnumerator RequestMigrationCodeGenerate (string password)
	{
		// サーバに通知
		var pb = new PBMigrationCodeGenerate ();

		bool recv = false;
		// Disabled so back cannot leave the screen during the request. The failure branches turn
		// it back on, and so does the success window.
		BackKeyContoroller.Instance.DisableBackKey();
		pb.Password = password;
		CMonoSingleton<CWebSocketManager>.Instance.Send( pb, this, delegate( EWebSockResult i_Result, object i_pbRespObj )
		{
			ServerAccessReceive( i_Result, i_pbRespObj );
			// Set after handling so the waiting loop sees a response that has been fully
			// processed.
			recv = true;
		});

		while (!recv) {
			yield return new WaitForSeconds (0.1f);
		}

		yield break;
	}

	public void ServerAccessReceive( EWebSockResult i_Result, object i_pbRespObj )
	{
		// Error and any unrecognized result share one message, and Timeout gets its own. Their OK
		// callbacks are empty because no back-history action was pushed for these popups.
		switch( i_Result ){
		case EWebSockResult.Success:
			ReceiveMigrationCodeGenerate( i_pbRespObj );
			break;
		case EWebSockResult.Error:
		default:
			BackKeyContoroller.Instance.EnableBackKey();
			OpenCommonWindowOk( "通信中にエラーが発生しました", delegate( ) {} );
			break;
		case EWebSockResult.Timeout:
			BackKeyContoroller.Instance.EnableBackKey();
			OpenCommonWindowOk( "通信がタイムアウトしました", delegate( ) {} );
			break;
		}
	}

	public void ReceiveMigrationCodeGenerate(object i_pbRespObj)
	{
		// The status picks the branch; a status other than SUCCESS, ERROR_PASSWORD or FAILURE
		// matches no case and nothing happens.
		var resp = i_pbRespObj as PBMigrationCodeGenerateResp;
		switch (resp.status) {
		case PBMigrationCodeGenerateResp.Status.SUCCESS:
			if (m_CodeText != null) {
				m_CodeText.text = resp.MigrationCode;
			}
			// The back key is not enabled here. OpenSuccessWindow does that, or it leaves the
			// screen directly when no success window is set.
			StartCoroutine (OpenSuccessWindow ());
			break;
		case PBMigrationCodeGenerateResp.Status.ERROR_PASSWORD:
			BackKeyContoroller.Instance.EnableBackKey();
			// Same push/pop pairing as OnGenerate: back closes this popup, and OK restores the
			// stack.
			BackHistoryManager.Instance.AddAction (() => {
				m_CommonWindow.Close (null);
			});
			OpenCommonWindowOk ("入力されたパスワードは使用できません。\n違うパスワードを入力してください。", () => {
				BackHistoryManager.Instance.PopAction ();
			});
			break;
		case PBMigrationCodeGenerateResp.Status.FAILURE:
			BackKeyContoroller.Instance.EnableBackKey();
			BackHistoryManager.Instance.AddAction (() => {
				m_CommonWindow.Close (null);
			});
			OpenCommonWindowOk ("不明なエラー", () => {
				BackHistoryManager.Instance.PopAction ();
			});
			break;
		}
	}

	/// <summary>
	/// Upper-cases the field's text in place and assigns only when it changed; for example "ab1"
	/// becomes "AB1", and "AB1" is left untouched. ToUpper uses the current culture.
	/// </summary>
	public void InputToUpper(InputField field)
	{
		if (field == null) {
			return;
		}
		var old = field.text;
		var upper =  old.ToUpper ();
		if (old != upper) {
			field.text = upper;
		}
	}

	/// <summary>
	/// Fills and opens the shared message window, then waits until its state reaches Closed. A
	/// button click closes the window first, and only when the close completes is the callback
	/// called with the clicked id and the window hidden. If m_CommonWindow is unset, nothing opens
	/// and the callback is never called.
	/// </summary>
	protected IEnumerator OpenCommonWindowInternal(
		string message,
		CUICmnMessageWin.EButtonSet buttonset,
		Action<int> callback)
	{
		if(!m_CommonWindow){
			yield break;
		}
		m_CommonWindow.IsVisible = true;
		// The title and second message line are cleared so text from an earlier popup does not
		// remain.
		m_CommonWindow.TitleText = string.Empty;
		m_CommonWindow.SetMessageText(0, message);
		m_CommonWindow.SetMessageText(1, string.Empty);
		m_CommonWindow.ButtonSet = buttonset;
		m_CommonWindow.OnButtonClickCallback = delegate(int buttonId){
			m_CommonWindow.Close(
				delegate(){
					callback(buttonId);
					m_CommonWindow.IsVisible = false;
				});
		};
		m_CommonWindow.Open();
		
		while(m_CommonWindow.WindowState != CUICmnMessageWin.EWindowState.Closed){
			yield return null;
		}
	}
	public void OpenCommonWindowOk(string message, Action okCallback)
	{
		StartCoroutine(OpenCommonWindowInternal(message, CUICmnMessageWin.EButtonSet.Ok, delegate(int buttonId){
			okCallback();
		}));
	}
	public void OpenCommonWindowOkCancel(string message, Action yesCallback, Action noCallback)
	{
		StartCoroutine(OpenCommonWindowInternal(message, CUICmnMessageWin.EButtonSet.OkCancel, delegate(int buttonId){
			// Button id 0 counts as OK; any other id counts as Cancel.
			if(0 == buttonId){
				yesCallback();
			}else{
				noCallback();
			}
		}));
	}

	/// <summary>
	/// Shows the success popup and waits for it to close. The OK button and the back action both
	/// close the window and then call BackHistoryManager.InvokeAction, so the screen is left
	/// through the registered back actions rather than by setting m_NextScene here.
	/// </summary>
	public IEnumerator OpenSuccessWindow()
	{
		// With no success window there is no popup for the code, so the screen goes straight back
		// to the last scene.
		if (m_SuccessWindow == null) {
			m_NextScene = GetLastScene();
			yield break;
		}

		BackKeyContoroller.Instance.EnableBackKey();
		BackHistoryManager.Instance.AddAction (() => {
			m_SuccessWindow.Close(null);
			BackHistoryManager.Instance.InvokeAction();
		});

		m_SuccessWindow.IsVisible = true;
		m_SuccessWindow.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
		m_SuccessWindow.OnButtonClickCallback = delegate( int buttonId )
		{
			m_SuccessWindow.Close(()=>{
				BackHistoryManager.Instance.InvokeAction();
			});
		};
		m_SuccessWindow.Open();

		while(m_SuccessWindow.WindowState != CUICmnMessageWin.EWindowState.Closed)
		{
			yield return null;
		}
	}
}
