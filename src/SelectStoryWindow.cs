/*
 * Top-level story selection screen that coordinates the chapter list window, story list window and
 * detail panel. For main stories, Open resumes from the last played story: it jumps to the next
 * story if that one is open and has no positive clear time, and otherwise to the last played
 * story. When no definition matches the last played id, and for character stories, it shows the
 * chapter list. OpenFromStoryId finds the open chapter containing a story, opens the list and
 * detail, and registers a back action that returns to the chapter list. Chapter and story node
 * clicks drive the same windows, and CloseWindow closes all three before deactivating after
 * closeTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectStoryWindow : CMonoSingleton<SelectStoryWindow> {

	[SerializeField]
    SelectChapterListWindow capterListWindow;
    [SerializeField]
    SelectStoryListWindow storyListWindow;
    [SerializeField]
    SelectStoryDetailPanel storyDetailPanel;
    [SerializeField]
    float closeTime = 0.6f;

    bool isClosing;
    IEnumerator closeRoutine;

    [SerializeField] HomeSceneState selectStoryState;

    public void Open(StoryTopPanelNode node)
    {
        HomeSceneManager.instance.SetHeaderTitle("ストーリー選択");

        // Stops a close in progress so it cannot deactivate the window that is reopening.
        if (isClosing)
        {
            StopCoroutine(closeRoutine);
            gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
        if(node.storyType == EStoryType.Main)
        {
            int lastPlayeStoryID = CSaveDataManager.Instance.UserData.GetLastPlayStoryId(node.storyType);
            CStoryDef storyDef = CResourceManager.Instance.DB.GetDef<CStoryDef>(lastPlayeStoryID);
            if (storyDef != null)
            {
                // Switches the home scene to the story-selection state before the asynchronous
                // lookup starts.
                HomeSceneManager.instance.TryChangeState(selectStoryState, false);

                if (storyDef.NextStoryDef != null)
                {
                    SelectStoryListData nextStageData = new SelectStoryListData(storyDef.NextStoryDef.Id);
                    // Clear data for the next story and its prerequisites must be loaded before
                    // IsOpen and ClearHistory are read.
                    StoryDataManager.Instance.GetStoryClearData(nextStageData.GetNeedOpenStoryIds(true), () => {
                        // A ClearTime of zero or less is taken as not yet cleared, so an open but
                        // uncleared next story is chosen.
                        if (nextStageData.IsOpen() && nextStageData.ClearHistory.ClearTime <= 0)
                        {
                            OpenFromStoryId(nextStageData.Def.Id, node.storyType, node.ImageSprite);
                        }
                        else
                        {
                            OpenFromStoryId(lastPlayeStoryID, node.storyType, node.ImageSprite);
                        }
                    }, this,false, ()=> {
                        var cmsg = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
                        cmsg.TitleText = "ネットワークエラー";
                        cmsg.SetMessageText(0, "ストーリーリストの取得に失敗しました。\n通信状態の良いところでやり直してください。");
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
                else
                {
                    // With no next story, only the last played story's clear data is loaded.
                    List<int> defLIst = new List<int>();
                    defLIst.Add(lastPlayeStoryID);
                    StoryDataManager.Instance.GetStoryClearData(defLIst,()=> {
                        OpenFromStoryId(lastPlayeStoryID, node.storyType, node.ImageSprite);
                    },this,false);
                }

                
            }
            else
            {
                // No definition matches the stored id, so the chapter list is shown instead.
                capterListWindow.Open(EStoryType.Main);
            }
        }
        else
        {
            capterListWindow.Open(EStoryType.Character);
        }
    }

    void OpenFromStoryId(int storyId, EStoryType pageType, Sprite categoryImage)
    {
        StoryDataManager.Instance.PageSettings[pageType].GetOpenChapterList(this, (List<SelectChapterListData> list) =>
        {
             SelectChapterListData chapterData = null;
             SelectStoryListData storyData = null;
             // The nested breaks stop at the first chapter containing the story.
             foreach(var data in list)
             {
                 var stotyList= data.StoryDatas;
                 foreach (var story in stotyList)
                 {
                     if (story.StoryId == storyId)
                     {
                         chapterData = data;
                         storyData = story;
                     }
                     if (storyData != null) break;
                 }

                     if (chapterData != null) break;
             }

             if(chapterData != null && storyData != null)
             {
                // The back action undoes the state change, closes the list and detail, and
                // refetches the chapter list.
                BackHistoryManager.Instance.AddAction(new UnityEngine.Events.UnityAction(()=>
                {
                    HomeSceneManager.instance.TryChangeStateBack(false);
                    storyListWindow.Close();
                    storyDetailPanel.Close();
                    capterListWindow.Open(pageType);
                }));
                 // -1 is not used here, so the list picks up exactly this story.
                 storyListWindow.Open(chapterData, categoryImage, storyData.StoryId, Vector3.zero, null);
                 storyDetailPanel.Open(storyData);
                 capterListWindow.Close();
             }
             else
             {
                 // The story is not in any open chapter, so the chapter list is shown.
                 capterListWindow.Open(pageType);
             }
        }, () =>
        {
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

    public void OnClickChapterNode(SelectChapterListNode node)
    {
        capterListWindow.Close();
        HomeSceneManager.instance.TryChangeState(selectStoryState, false);

        // This back action uses ReOpen, which restores the chapter list already loaded instead of
        // fetching it again.
        BackHistoryManager.Instance.AddAction((()=>
        {
            HomeSceneManager.instance.TryChangeStateBack(false);
            storyListWindow.Close();
            storyDetailPanel.Close();
            capterListWindow.ReOpen();
        }));
        // The id -1 picks up the last open story, and its data is passed back to open the detail
        // panel.
        storyListWindow.Open(node.CacheData, node.BackImageSprite, -1, node.gameObject.transform.position, (SelectStoryListData data) => {
            if (data != null)
            {
                storyDetailPanel.Open(data);
            }
        });
    }

    public void OnClickStoryNode(SelectStoryListNode node)
    {
        // The pickup marker moves first, and then the detail panel shows the clicked story.
        storyListWindow.SelectNodePickUp(node);
        storyDetailPanel.Open(node.CacheData);
    }

    public void CloseWindow()
    {
        // Unlike the child windows, this starts without checking whether the object is active.
        closeRoutine = CloseCoroutine();
        StartCoroutine(closeRoutine);
    }

    private IEnumerator CloseCoroutine()
    {
        // Each child window only animates out if it is currently active.
        capterListWindow.Close();
        storyListWindow.Close();
        storyDetailPanel.Close();
        isClosing = true;
        yield return new WaitForSeconds(closeTime);
        isClosing = false;
        gameObject.SetActive(false);
    }
}
