/*
 * Watches an InputField on the same object and runs CInputStringCheckUtil.CheckInput_3byte on it
 * whenever its text changes. When the check fails, it calls an error delegate built in Awake by
 * reflection from a component and a method name. If there is no such delegate but a message window
 * is set, it opens the window with a single OK button, through a coroutine that waits until the
 * window reports Closed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

internal class CommonWindowWrapper
{
	public CUICmnMessageWin m_Window = null;
	public string m_Message = "使用できない文字が入力されました";
}

[AddComponentMenu("UI/InputFieldCharCode")]	// メニュー
[RequireComponent(typeof(InputField))]	// InputFieldを必須で表示
public class CInputFieldCharCode : MonoBehaviour 
{
	public delegate void ButtonCallbackInternal(int button_id);
	public delegate void OnErrorCode();

	private InputField m_MyInputField = null;
	private CommonWindowWrapper m_CommonWindowWrapper = new CommonWindowWrapper();
	private MonoBehaviour m_OnErrorCodeClass = null;
	private string m_OnErrorCodeMethod = null;

	private OnErrorCode m_Callback = null;
	void Awake()
	{
		m_MyInputField = GetComponent<InputField>();

		if( m_OnErrorCodeClass != null && m_OnErrorCodeMethod != null )
		{
			// GetMethod finds a public method by name. The method must take no arguments and
			// return void to match OnErrorCode, or CreateDelegate throws.
			m_Callback = Delegate.CreateDelegate (typeof(OnErrorCode), m_OnErrorCodeClass, m_OnErrorCodeClass.GetType ().GetMethod (m_OnErrorCodeMethod)) as OnErrorCode;
		}
		else
		{
			m_Callback = null;
		}
	}

	void Start()
	{
		// The default check is attached only when the field has no listeners wired up in the
		// Inspector, so a persistent listener replaces it.
		if( m_MyInputField.onValueChange.GetPersistentEventCount() == 0 )
		{
			m_MyInputField.onValueChange.AddListener ((string text)=>
			{
				DefaultValueChangeCheck();
			});
		}
	}

	protected IEnumerator	OpenCommonWindowInternal( string message, CUICmnMessageWin.EButtonSet buttonset, ButtonCallbackInternal callback )
	{
		if( m_CommonWindowWrapper.m_Window == false )
		{
			yield break;
		}
		m_CommonWindowWrapper.m_Window.IsVisible = true;
		m_CommonWindowWrapper.m_Window.SetMessageText(0, message );
		m_CommonWindowWrapper.m_Window.SetMessageText(1, "" );
		m_CommonWindowWrapper.m_Window.ButtonSet = buttonset;
		// A click closes the window first. The callback and the hiding run only in Close's
		// completion handler.
		m_CommonWindowWrapper.m_Window.OnButtonClickCallback = ( int buttonId ) => {m_CommonWindowWrapper.m_Window.Close( () => {callback.Invoke(buttonId);m_CommonWindowWrapper.m_Window.IsVisible = false;} );};
		m_CommonWindowWrapper.m_Window.Open();
		
		while( m_CommonWindowWrapper.m_Window.WindowState != CUICmnMessageWin.EWindowState.Closed ) {
			yield return null;
		}
	}


	public void DefaultValueChangeCheck ()
	{
		if (CInputStringCheckUtil.CheckInput_3byte (m_MyInputField) == false)
		{
			if (m_Callback != null)
			{
				m_Callback ();
			}
			else
			{
				if (m_CommonWindowWrapper.m_Window != null)
				{
					StartCoroutine(OpenCommonWindowInternal(m_CommonWindowWrapper.m_Message,CUICmnMessageWin.EButtonSet.Ok,(int buttonId)=>{}));
				}
			}
		}
	}
}
