/*
 * Runs player name entry on the login scene with an input window and an error window that take
 * turns. Awake collects bot user names through ForEachBotDef as forbidden names and, if the
 * required serialized references are set, opens the input window. Pressing the input window's
 * button validates the name; a failure stores the warning text, closes the input window and opens
 * the error window, whose button closes it and reopens input. A name that passes is sent for
 * registration through the current login game info.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ログインシーンUI制御クラス.
/// </summary>
public class CUILogin : CMonoBehaviour
{
    /*===== Enum(s) =====*/

    public enum EButton
    {
        Play,
        Back
    };


    /*===== Variables: Serialized In Unity =====*/

    [SerializeField] private InputField m_InputField = null; /* プレイヤー名入力欄.  */

    /// <summary>
    /// Message shown by the error window; SetWarningMsg overwrites it before each error, so the
    /// serialized value is only the initial text.
    /// </summary>
    [SerializeField] private string m_WarningText = null;

    [SerializeField] private CUICmnMessageWin m_CmnWndInput = null; /* プレイヤー名入力画面.  */
    [SerializeField] private CUICmnMessageWin m_CmnWndError = null; /* プレイヤー名入力エラー画面.  */
    /// <summary>
    /// Names registration rejects; filled in Awake from bot definitions.
    /// </summary>
    private List<string> m_NGNames = new List<string>();
    [SerializeField] private GameObject WarningText;

    /*===== Properties =====*/


    /// <summary>
    /// プレイヤー名.
    /// </summary>
    public string TextFieldUserName
    {
        get
        {
            // Returns null when the input field is unassigned.
            if (m_InputField.CheckNull())
            {
                return null;
            }
            return m_InputField.text;
        }
    }


    /*===== Functions: Dialog Control =====*/

    /// <summary>
    /// プレイヤー名入力画面を開く.
    /// </summary>
    public void OpenInputWindow()
    {

        m_CmnWndInput.transform.parent.gameObject.SetActive(true);
        m_CmnWndError.gameObject.SetActive(false);
        m_CmnWndInput.IsVisible = true;
        m_CmnWndError.IsVisible = false;

        // 子の入力コールバックをオーバーライド
        m_CmnWndInput.OnButtonClickCallback = (int buttonId) => {
            OnInputPlayerName();
        };

        this.m_CmnWndInput.Open();
    }

    /// <summary>
    /// プレイヤー名入力でエラーの画面を開く.
    /// </summary>
    public void OpenErrorWindow()
    {
        m_CmnWndInput.transform.parent.gameObject.SetActive(false);
        m_CmnWndError.gameObject.SetActive(true);

        // Reads m_WarningText when the window opens, so SetWarningMsg must run before the input
        // window is closed with OpenErrorWindow as its completion.
        m_CmnWndError.SetMessageText(
            0,
            m_WarningText);

        // エラー表示用ウインドウの設定
        m_CmnWndError.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        m_CmnWndInput.IsVisible = false;
        m_CmnWndError.IsVisible = true;

        // 子の入力コールバックをオーバーライド
        m_CmnWndError.OnButtonClickCallback = (int buttonId) => {
            // Closing the error window hands control to OpenInputWindow, which reinstalls the
            // input callback.
            m_CmnWndError.Close(OpenInputWindow);
        };

        this.m_CmnWndError.Open();
    }

    public void ChangeInputName(string name) {
        // The warning object appears while typing once the name exceeds 10 characters, the same
        // limit checked on submit.
        WarningText.gameObject.SetActive(TextFieldUserName.Length > 10);
    }

    /// <summary>
    /// プレイヤー名入力完了.
    /// </summary>
    private void OnInputPlayerName()
    {
        // Checks run in order: empty, longer than 10 characters, then an exact match against the
        // bot names; the first failure sets the message and swaps to the error window. An
        // 11-character name fails the length check even if it is also a bot name.
        if (string.IsNullOrEmpty(this.TextFieldUserName))
        {
            this.SetWarningMsg("名前が入力されていません。\nもう一度入力してください。");
            this.m_CmnWndInput.Close(OpenErrorWindow);
        }
        else if(TextFieldUserName.Length > 10) {
            this.SetWarningMsg("名前が長すぎます。\nもう一度入力してください。");
            this.m_CmnWndInput.Close(OpenErrorWindow);
        }
        else if (this.m_NGNames.Contains(TextFieldUserName))
        {
            this.SetWarningMsg(CGameInfo_Login.ERR_PLAYERNAME_NGWORD);
            this.m_CmnWndInput.Close(OpenErrorWindow);
        }
        else if (AGameInfo.Current is CGameInfo_Login)
        {
            var login = (CGameInfo_Login)AGameInfo.Current;
            login.SendPlayerRegister(this.TextFieldUserName);
        }
    }

    /*===== Life Cycle =====*/

    /// <summary>
    /// 実行前初期化.
    /// </summary>
    protected override void Awake()
    {
        // 『プレイヤー登録APIで使えない名前配列』を作る
        CMonoSingleton<CResourceManager>.Instance.DB.ForEachBotDef((def) => {
            this.m_NGNames.Add(def.UserName);
            return true;
        });


        // The input window opens only when the input field and both windows are assigned; the
        // check also gives both windows a single OK button.
        if (this.CheckSerializedFields())
        {
            OpenInputWindow();
        }
    }

    /// <summary>
    /// Serialize項目チェック.
    /// </summary>
    private bool CheckSerializedFields()
    {

        if (m_InputField.CheckNull()
            || m_CmnWndInput.CheckNull() || m_CmnWndError.CheckNull())
        {
            return false;
        }

        m_CmnWndInput.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        m_CmnWndError.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        return true;
    }

    public void SetWarningMsg(string i_Msg)
    {
        m_WarningText = i_Msg;
    }
}
