/*
 * Gives clan screens one shared modal message window. A coroutine shows the window with a message
 * and a button set, then waits until the window is fully closed. It passes the pressed button id
 * to the caller's callback. The public helpers start that coroutine and map the button ids to OK
 * or OK/Cancel actions.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class CClan_Base : MonoBehaviour
{
	[SerializeField]
	private CUICmnMessageWin m_CommonWindow;

	protected IEnumerator OpenCommonWindowInternal(string message, CUICmnMessageWin.EButtonSet buttonset, Action<int> callback)
	{
		// If no window is assigned, nothing is shown and no callback ever fires.
		if (!this.m_CommonWindow)
		{
			yield break;
		}
		this.m_CommonWindow.IsVisible = true;
		this.m_CommonWindow.SetMessageText(0, message);
		this.m_CommonWindow.SetMessageText(1, string.Empty);
		this.m_CommonWindow.ButtonSet = buttonset;
		// The caller's callback runs only after the close animation has finished. The window is
		// hidden after that callback returns.
		this.m_CommonWindow.OnButtonClickCallback = delegate(int buttonId)
		{
			this.m_CommonWindow.Close(delegate
			{
				callback(buttonId);
				this.m_CommonWindow.IsVisible = false;
			});
		};
		this.m_CommonWindow.Open(null, -1f, null);
		// Waits until the window has closed.
		while (this.m_CommonWindow.WindowState != CUICmnMessageWin.EWindowState.Closed)
		{
			yield return null;
		}
		yield break;
	}

	public void OpenCommonWindowOk(string message, Action okCallback)
	{
		base.StartCoroutine(this.OpenCommonWindowInternal(message, CUICmnMessageWin.EButtonSet.Ok, delegate(int buttonId)
		{
			okCallback();
		}));
	}

	public void OpenCommonWindowOkCancel(string message, Action yesCallback, Action noCallback)
	{
		base.StartCoroutine(this.OpenCommonWindowInternal(message, CUICmnMessageWin.EButtonSet.OkCancel, delegate(int buttonId)
		{
			// Button id 0 counts as OK, and any other id counts as cancel.
			if (buttonId == 0)
			{
				yesCallback();
			}
			else
			{
				noCallback();
			}
		}));
	}
}
