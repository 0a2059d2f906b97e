/*
 * Shows either the main-story chapter list or the character chapter list, each with its own
 * controller and root object. Open hides both roots and fetches the open chapters for the given
 * type asynchronously. It then shows the matching root and fills its controller, or shows a
 * network-error dialog on failure. ReOpen shows the last type again without fetching. Close plays
 * the exit animation and deactivates the object after closeTime; an Open or ReOpen during that
 * delay stops the pending close first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectChapterListWindow : MonoBehaviour {

    [SerializeField]
    private Animator ChapterListAnimator;
    [SerializeField]
    float closeTime = 0.6f;
    [SerializeField]
    SelectChapterListController capterListController;
    [SerializeField]
    GameObject capterListRoot;
    [SerializeField]
    SelectChapterListController charaListController;
    [SerializeField]
    GameObject charaListRoot;

    /// <summary>
    /// Remembered so ReOpen can restore the same root without a new fetch.
    /// </summary>
    EStoryType nowOpenType;
    bool isClosing;
    IEnumerator closeRoutine;

    public void Open(EStoryType pageType)
    {
        HomeSceneManager.instance.SetHeaderTitle("チャプター選択");
        // Stops a close still in progress so its delayed SetActive(false) cannot hide the window
        // that is being reopened.
        if (isClosing)
        {
            StopCoroutine(closeRoutine);
            gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
        // Both roots stay hidden until the chapter data arrives, so a stale list is not shown
        // during the fetch.
        capterListRoot.SetActive(false);
        charaListRoot.SetActive(false);

        nowOpenType = pageType;

        StoryDataManager.Instance.PageSettings[pageType].GetOpenChapterList(this, (List<SelectChapterListData> list) => {
            capterListRoot.SetActive(pageType == EStoryType.Main);
            charaListRoot.SetActive(pageType == EStoryType.Character);
            if (pageType == EStoryType.Main)
                capterListController.SetDataList(list);
            else
                charaListController.SetDataList(list);
        }, ()=> {
            var cmsg = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
            cmsg.TitleText = "ネットワークエラー";
            cmsg.SetMessageText(0, "チャプターリストの取得に失敗しました。\n通信状態の良いところでやり直してください。");
            cmsg.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            cmsg.OnButtonClickCallback = (buttonId) => {
                cmsg.Close(() => {
                    cmsg.IsVisible = false;
                    BackHistoryManager.Instance.InvokeAction();
                    });
            };
            cmsg.Open();
        });
    }

    public void ReOpen()
    {
        HomeSceneManager.instance.SetHeaderTitle("チャプター選択");
        if (isClosing)
        {
            StopCoroutine(closeRoutine);
            gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
        capterListRoot.SetActive(nowOpenType == EStoryType.Main);
        charaListRoot.SetActive(nowOpenType == EStoryType.Character);
    }

    public void Close()
    {
        // Unity cannot start a coroutine on an inactive object, so an already hidden window is
        // left as is.
        if (gameObject.activeSelf)
        {
            closeRoutine = CloseCoroutine();
            StartCoroutine(closeRoutine);
        }
    }

    private IEnumerator CloseCoroutine()
    {
        ChapterListAnimator.Play(GameDef.ExitSubSceneAnimationName);
        capterListRoot.SetActive(false);
        charaListRoot.SetActive(false);
        // The coroutine runs synchronously up to its first yield, so isClosing is already true
        // when StartCoroutine returns.
        isClosing = true;
        yield return new WaitForSeconds(closeTime);
        isClosing = false;

        gameObject.SetActive(false);
    }
}
