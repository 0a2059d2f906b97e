/*
 * Collects a birth year and month, confirms them with the user and sends them to the server. The
 * window closes itself and runs the OK callback only after the server reports success. OpenWindow
 * stores the two callbacks that the close button and the success path later run. Input errors,
 * network failures and a failure status each show a message and leave the window open so the user
 * can try again.
 */
using UnityEngine;
using UnityEngine.UI;
using Pb;
using System;

public class ShopGoldAgeCheckWindow : AUIMessageWin
{
    [SerializeField] InputField inputAnNoDomini;//年
    [SerializeField] InputField inputMonth;//月
    [SerializeField] CUICmnMessageWin m_MessageWin;
    Action okCallback;
    Action closeCallback;

    /// <summary>
    /// The callbacks are kept in fields and replaced on every call, so only the latest pair runs.
    /// </summary>
    public void OpenWindow(Action i_OkCallback, Action i_CloseCallback)
    {
        okCallback = i_OkCallback;
        closeCallback = i_CloseCallback;
        this.Open(null, 0f, null);
    }

    public void OnClickCloseButton()
    {
        Close(() => {
            IsVisible = false;
            if (closeCallback != null)
                closeCallback();
        });
    }

    public void OnClickDecideButton()
    {
        // Checks run in a fixed order: empty year, empty month, month range, then year range. Each
        // failure shows one error box and stops, so only the first problem is reported.
        if (string.IsNullOrEmpty(inputAnNoDomini.text))
        {
            m_MessageWin.OpenCommonWindowOk("入力エラー", "西暦を入力してください", null, string.Empty);
            return;
        }

        if (string.IsNullOrEmpty(inputMonth.text))
        {
            m_MessageWin.OpenCommonWindowOk("入力エラー", "月を入力してください", null, string.Empty);
            return;
        }

        int month = 0;
        int year = 0;
        if (!int.TryParse(inputMonth.text, out month) || month < 1 || month > 12)
        {
            m_MessageWin.OpenCommonWindowOk("入力エラー", "1～１２月の正確な数値で入力してください", null, string.Empty);
            return;
        }

        // The year must be from 1800 through 3000 inclusive. Both 1799 and a non-number such as
        // 19a0 show the same error.
        if (!int.TryParse(inputAnNoDomini.text, out year) || year < 1800 || year > 3000)
        {
            m_MessageWin.OpenCommonWindowOk("入力エラー", "西暦を正確な数値で入力してください", null, string.Empty);
            return;
        }

        // The message uses the raw year text but the parsed month, so a month entered as 07 is
        // shown as 7.
        string messageText = $"{inputAnNoDomini.text}年{month.ToString()}月で登録します\nよろしいでしょうか？";

        m_MessageWin.OpenCommonWindowOkCancel("入力確認", messageText,
            () =>
            {
                CheckAgeC(year, month);
            },
            null);
    }

    /// <summary>
    /// The back key is disabled while the request runs. It is enabled again on network failure or a
    /// failure status, but is not re-enabled on the success path here.
    /// </summary>
    private void CheckAgeC(int year,int month)
    {
        BackKeyContoroller.Instance.DisableBackKey();

        var pbAge = new PBAgeInput { Year = year, Month = month };

        m_MessageWin.OpenCommonWindowNoButton("通信中", "サーバと通信しています・・・・");
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbAge, this,
            (EWebSockResult i_Result, object i_pbRespObj) =>
            {
                var resp = i_pbRespObj as PBAgeInputResp;
                if (resp.IsNull() || i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout)
                {
                    m_MessageWin.CloseCmnWindow(() =>
                    {
                        BackKeyContoroller.Instance.EnableBackKey();
                        m_MessageWin.OpenCommonWindowOk("通信エラー", "通信に失敗しました。\n通信状態の良い場所で再度お試しください。", null, string.Empty);
                    });
                    return;
                }

                switch (resp.status)
                {
                    case PBAgeInputResp.Status.SUCCESS:
                        {
                            // On success the progress box closes and a completion message appears.
                            // Only after the user dismisses it does this window close and
                            // okCallback run.
                            m_MessageWin.CloseCmnWindow(() =>
                            {
                                m_MessageWin.OpenCommonWindowOk("登録完了", "年齢の登録が完了しました。\n引き続き購入処理を行います", () =>
                                {
                                    Close(() => {
                                        IsVisible = false;
                                        if (okCallback != null)
                                            okCallback();
                                    });
                                }, string.Empty);
                            });
                        }
                        break;

                    case PBAgeInputResp.Status.FAILURE:
                        m_MessageWin.CloseCmnWindow(() =>
                        {
                            BackKeyContoroller.Instance.EnableBackKey();
                            m_MessageWin.OpenCommonWindowOk("登録エラー", "年齢の登録に失敗しました。\n入力情報を確認してください", null, string.Empty);
                        });
                        break;
                }
            }, EWebSockSelect.Request);
    }
}
