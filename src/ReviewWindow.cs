/*
 * Message window that asks whether the player is satisfied and then branches. A satisfied answer
 * leads to an offer to write a store review; a dissatisfied one leads to an offer to send a
 * request. Each step swaps the text and shows one entry of buttonSet. Every final choice goes
 * through SendResult, which sends the choice, closes the window, then runs the matching follow-up
 * and closeAction.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class ReviewWindow : AUIMessageWin
{
    [SerializeField]
    Text MessageText;

    [SerializeField]
    List<GameObject> buttonSet;

    [SerializeField]
    HomeSceneEventBannerController eventcontroller;

    Action closeAction;
    readonly string packageName = "com.example.app";

    public void SetCloseAction(Action action)
    {
        closeAction = action;
    }

    /// <summary>
    /// Shows only the button group at the given index and hides the rest. Null entries are skipped,
    /// so an index past the list hides every group.
    /// </summary>
    void SetButtonSet(int index)
    {
        for (int i = 0; i < buttonSet.Count; i++)
        {
            if (buttonSet[i] == null)
            {
                continue;
            }

            buttonSet[i].SetActive(i == index);
        }
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        MessageText.text = "厳しい任務、ご苦労だった。\n今から少し質問に答えて欲しい。\n「無人戦争2099」に満足しているか？";
        // Each step has its own group: 0 for the first question, 1 after a satisfied answer, and 2
        // after a dissatisfied one.
        SetButtonSet(0);
    }

    /// <summary>
    /// 満足しているボタン
    /// </summary>
    public void OnClickSatisfiedButton()
    {
        MessageText.text = "ありがとう。引き続き任務に励んで欲しい。\nもしよければ「無人戦争2099」のレビュー\nを書いてもらえないだろうか？";
        SetButtonSet(1);
    }

    /// <summary>
    /// 満足していないボタン
    /// </summary>
    public void OnClickDissatisfiedButton()
    {
        MessageText.text = "それは申し訳ない。改善に努めたいので、\n「無人戦争2099」についての要望を書い\nてもらえないだろうか？";
        SetButtonSet(2);
    }


    /// <summary>
    /// レビューを書くボタン
    /// </summary>
    public void OnClickReviewButton()
    {
        SendResult(Pb.PBReviewResult.Result.SATISFIED_REVIEW);//AppStoreに遷移
    }

    /// <summary>
    /// 後でボタン
    /// </summary>
    public void OnClickAfterButton()
    {
        SendResult(Pb.PBReviewResult.Result.SATISFIED_AFTER);
    }

    /// <summary>
    /// 要望を書くボタン
    /// </summary>
    public void OnClickRequestButton()
    {
        SendResult(Pb.PBReviewResult.Result.DISSATISFIED_REQUEST);//お問い合わせに遷移
    }

    public void OnClickSatisfiedCloseButton()
    {
        SendResult(Pb.PBReviewResult.Result.SATISFIED_NOACTION);
    }

    public void OnClickDissatisfiedCloseButton()
    {
        SendResult(Pb.PBReviewResult.Result.DISSATISFIED_NOACTION);
    }

    private void SendResult( Pb.PBReviewResult.Result result )
    {
        var req = new Pb.PBReviewResult();
        req.result = result;

        // The choice is sent before the window starts closing. The actions below run in Close's
        // callback.
        CWebRequestManager.Instance.Send(req, null, null, EWebSockSelect.Request, true);

        Close(() =>
        {
            switch(result)
            {

            // Opens the store page built from packageName with the platform's URL handler.
            case Pb.PBReviewResult.Result.SATISFIED_REVIEW:
                string url = "http://play.google.com/store/apps/details?id=" + packageName;
                Application.OpenURL(url);
            break;

            // Opens the request view with CWebRequestManager's ContactUsUrl.
            case Pb.PBReviewResult.Result.DISSATISFIED_REQUEST:
                    eventcontroller.openRequestView(CWebRequestManager.Instance.ContactUsUrl);
                break;

            default :
                break;
            }
        
            // Runs after any follow-up above, for every result, including the no-action ones.
            if( closeAction != null )
            {
                //レビュー導線を出した後に開く画面処理を入れるために
                closeAction();
            }
        });
    }
}
