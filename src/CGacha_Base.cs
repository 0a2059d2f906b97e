/*
 * Abstract base that gives gacha screens one shared message window. OpenCommonWindowInternal fills
 * in the window and hooks a click handler that pops the back-history entry, closes the window and
 * then notifies. It also registers a back action that closes the window and reports a default
 * button id, and it yields until the window reaches Opened. The Ok and OkCancel wrappers start it
 * as a coroutine and turn ids into callbacks. OpenOnlyWindow and ClosedWindow show and close a
 * buttonless window without any back-history entry.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public abstract class CGacha_Base : MonoBehaviour
{

    [SerializeField]
    private CUICmnMessageWin m_CommonWindow; //今回はガチャでしか呼び出さないので

    #region ウィンドウ呼び出し
    // -------------------------
    // ウィンドウ呼び出し
    // -------------------------	

    protected IEnumerator OpenCommonWindowInternal(string title, string message, CUICmnMessageWin.EButtonSet buttonset, System.Action<int> callback)
    {
        if (!m_CommonWindow)
        {
            // With no window assigned, the coroutine ends at once and the callback is never
            // called.
            yield break;
        }

        m_CommonWindow.IsVisible = true;
        m_CommonWindow.TitleText = title;
        m_CommonWindow.SetMessageText(0, message);
        // The second line is cleared so text from an earlier use does not remain.
        m_CommonWindow.SetMessageText(1, string.Empty);
        m_CommonWindow.ButtonSet = buttonset;
        // A click pops the back action registered below; the caller's callback runs only after
        // Close has finished.
        m_CommonWindow.OnButtonClickCallback = (buttonId) =>
        {
            // 履歴から削除
            BackHistoryManager.Instance.PopAction();
            //　クリックで消す
            m_CommonWindow.Close(() =>
            {
                // 通知
                callback(buttonId);
                // 可視状態を戻しておく
                m_CommonWindow.IsVisible = false;
            });
        };

        m_CommonWindow.Open(null, -1f, null);

        //	戻るボタンを追加
        BackHistoryManager.Instance.AddAction(delegate ()
        {
            //　クリックで消す
            m_CommonWindow.Close(() =>
            {
                // 通知
                callback((buttonset == CUICmnMessageWin.EButtonSet.Ok) ? 0 : 1);
                // 可視状態を戻しておく
                m_CommonWindow.IsVisible = false;
            });
        });

        // StartCoroutine callers do not wait on this loop; it only keeps the coroutine alive until
        // the window is Opened.
        while (m_CommonWindow.WindowState != CUICmnMessageWin.EWindowState.Opened)
        {
            yield return null;
        }
    }

    public void OpenCommonWindowOk(string title, string message, System.Action okCallback)
    {
        StartCoroutine(OpenCommonWindowInternal(title, message, CUICmnMessageWin.EButtonSet.Ok, (buttonId) => { okCallback(); }));
    }

    public void OpenCommonWindowOkCancel(string title, string message, System.Action yesCallback, System.Action noCallback)
    {
        StartCoroutine(OpenCommonWindowInternal(title, message, CUICmnMessageWin.EButtonSet.OkCancel, (buttonId) =>
        {
            // Id 0 means yes, and every other id, including back's 1, means no.
            if (buttonId == 0) { yesCallback(); }
            else { noCallback(); }
        }));
    }

    //---ガチャ専用済み追加

    public void OpenOnlyWindow(string inTitle = "",string inDetaile = "")
    {
        // Unlike the callback path, this needs an assigned window and adds no back action; with
        // ButtonSet None it is closed through ClosedWindow.
        m_CommonWindow.IsVisible = true;
        m_CommonWindow.TitleText = inTitle;
        m_CommonWindow.SetMessageText(0, inDetaile);
        m_CommonWindow.SetMessageText(1, string.Empty);
        m_CommonWindow.ButtonSet = CUICmnMessageWin.EButtonSet.None;
        m_CommonWindow.Open(null, 0f, null);
    }

    public void ClosedWindow()
    {
        // Close gets no callback here, so IsVisible is left as OpenOnlyWindow set it.
        m_CommonWindow.Close(null);
    }

    #endregion
}
