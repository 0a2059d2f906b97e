/*
 * Collects a birth year and month, asks the user to confirm them, and sends an age registration
 * request to the server. OnButtonClickedOrTimeouted leaves the scene for button ids -1 and 1; for
 * other ids it validates the fields and asks for confirmation in the secondary comonWindow.
 * Confirming runs CheckAgeC, which sends the request and polls for a result. On success, and after
 * the user acknowledges, it marks the save data as age-registered and saves it. Every message goes
 * through OpenCommonWindowInternal, which replaces the window's single button callback each time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUIAgeVericationWindow : CUICmnMessageWin
{
    [SerializeField]
    InputField inputAnNoDomini;
    [SerializeField]
    InputField inputMonth;

    [SerializeField]
    CUICmnMessageWin comonWindow;

    [SerializeField]
    CGameInfo_ShopGold gameInfo;

    // Use this for initialization
    void Start ()
    {
		
	}
	

    protected override void OnButtonClickedOrTimeouted(int i_ButtonId)
    {
        if (i_ButtonId == -1 || i_ButtonId == 1)
        {
            gameInfo.OnBackScene();
            return;
        }

        // The year is checked first, so when both fields are empty only the year message appears.
        bool weried = string.IsNullOrEmpty(inputAnNoDomini.text);
        bool weriem = string.IsNullOrEmpty(inputMonth.text);
        if(weried == true)
        {
            OpenCommonWindowOk("西暦を入力してください", CloseSubWindow);
            return;
        }
        if(weriem == true)
        {
            OpenCommonWindowOk("月を入力してください", CloseSubWindow);
            return;
        }

        // Only the month is range-checked; the year text is shown back to the user unchanged in
        // the confirmation.
        int month = int.Parse(inputMonth.text);
        int year = int.Parse(inputAnNoDomini.text);
        if(month <= 0 || month > 12)
        {
            OpenCommonWindowOk("1～１２月の正確な数値で入力してください", CloseSubWindow);
            return;
        }

        string s = string.Format("{0}年{1}月で登録します\nよろしいでしょうか？", inputAnNoDomini.text, month.ToString());
        OpenCommonWindowOkCancel(s, SendData, CloseSubWindow);
    }
    

    public void CloseSubWindow()
    {
        comonWindow.Close(null);
    }

    public void SendData()
    {
        StartCoroutine(CheckAgeC());
    }

    IEnumerator CheckAgeC()
    {
        Pb.PBAgeInput pbReq = new Pb.PBAgeInput();
        Pb.PBAgeInputResp pbResp = null;
        EWebSockResult eResult = EWebSockResult.Connecting;
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbReq, this, delegate (EWebSockResult i_Result, object i_pbRespObj)
        {
            eResult = i_Result;
            pbResp = i_pbRespObj as Pb.PBAgeInputResp;
        }, EWebSockSelect.Request);

        // The delegate sets eResult when the send finishes; the loop re-checks it every
        // RespWaitTime seconds.
        while (eResult == EWebSockResult.Connecting)
        {
            yield return new WaitForSeconds(CMonoSingleton<CWebSocketManager>.Instance.RespWaitTime);
        }

        // A failed send or an empty response ends the coroutine without showing any message.
        if (eResult != EWebSockResult.Success)
        {
            yield break;
        }
        if (pbResp.CheckNull())
        {
            yield break;
        }

        switch (pbResp.status)
        {
        case Pb.PBAgeInputResp.Status.SUCCESS:
            // The flag is set and saved inside the OK callback, so it is written only after the
            // user dismisses this message.
            StartCoroutine(OpenCommonWindowInternal("登録完了しました。", EButtonSet.Ok, delegate (int buttonId)
            {
                CloseSubWindow();
                Close(null);
                CMonoSingleton<CSaveDataManager>.Instance.UserData.IsAgeRegistered = true;
                CMonoSingleton<CSaveDataManager>.Instance.Save();
            }));
            break;
        case Pb.PBAgeInputResp.Status.FAILURE:
            OpenCommonWindowOk("登録に失敗しました\n再度登録を行ってください", CloseSubWindow);
            break;
        default:
            break;
        }

        yield break;
    }


    protected IEnumerator OpenCommonWindowInternal(string message, EButtonSet buttonset, System.Action<int> callback)
    {
        // Unity's bool conversion is false for a missing or destroyed window, and in that case
        // nothing opens.
        if (comonWindow == false) yield break;

        comonWindow.IsVisible = true;
        comonWindow.SetMessageText(0, message);
        comonWindow.SetMessageText(1, string.Empty);
        comonWindow.ButtonSet = buttonset;
        // The callback is assigned rather than added, so only the latest message's callback runs.
        // The caller's callback runs from Close's completion delegate, and the window is hidden
        // after it.
        comonWindow.OnButtonClickCallback = delegate(int buttonId)
        {
            comonWindow.Close(delegate()
            {
                callback(buttonId);
                comonWindow.IsVisible = false;
            });
        };

        comonWindow.Open();

        // Keeps the coroutine alive, one frame at a time, until the window reports Opened.
        while (comonWindow.WindowState != EWindowState.Opened)
        {
            yield return null;
        }
    }

    public void OpenCommonWindowOkCancel(string message, System.Action yesCallback, System.Action noCallback)
    {
        StartCoroutine(OpenCommonWindowInternal(message, EButtonSet.OkCancel, delegate(int buttonId)
        {
            // Any button id other than BUTTONID_OK runs noCallback.
            if(buttonId == CUICmnMessageWin.BUTTONID_OK) yesCallback();
            else noCallback();
        }));
    }

    public void OpenCommonWindowOk(string message, System.Action okCallback)
    {
        StartCoroutine(OpenCommonWindowInternal(message, EButtonSet.Ok, delegate(int buttonId)
        {
            okCallback();
        }));
    }
}
