/*
 * Window listing the open stories of one chapter. Open clears the list and sets the title: the
 * subtitle for main stories and the chapter name otherwise. It then requests the open stories and,
 * in the callback, marks one entry as picked up: the one matching selectStoryId, or the last one
 * when the id is -1. That entry is reported through the callback, and the list is focused on it.
 * SelectNodePickUp moves the pickup flag to a clicked node and refreshes every node. Close
 * animates out and deactivates after closeTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectStoryListWindow : MonoBehaviour
{
    [SerializeField]
    SelectStoryListController storyListController;
    [SerializeField]
    float closeTime = 0.6f;
    SelectChapterListData nowOpenChapterData;
    [SerializeField]
    List<Sprite> MainStoryBackImageList;
    [SerializeField]
    private Animator PanelAnimator;
    [SerializeField]
    Text ListTitleText;
    bool isClosing;
    IEnumerator closeRoutine;
    public void Open(SelectChapterListData chapterData,Sprite categoryImage, int selectStoryId = -1, Vector3 pos = new Vector3(), System.Action<SelectStoryListData> callback = null)
    {
        HomeSceneManager.instance.SetHeaderTitle("ストーリー選択");

        if (isClosing)
        {
            StopCoroutine(closeRoutine);
            gameObject.SetActive(false);
        }

        nowOpenChapterData = chapterData;
        // Cleared so the previous chapter's entries are not shown while the new list loads.
        storyListController.SetDataList(null);
        if(chapterData.storyType == EStoryType.Main)
        {
            ListTitleText.text = chapterData.SubTitle;
        }
        else
        {
            ListTitleText.text = chapterData.ChapterName;
        }
        
        gameObject.SetActive(true);

        //各ストーリークリアしているかという情報を取得してオープンにする
        chapterData.GetOpenStoryList((List<SelectStoryListData> list)=> {
            int pickUpIndex = -1;

            for (int i = 0; i < list.Count; i++)
            {
                // With four open entries and selectStoryId -1, index 3 is picked; if no id
                // matches, pickUpIndex stays -1 and the callback is never called.
                if (list[i].StoryId == selectStoryId || (selectStoryId == -1 && i == list.Count - 1))
                {
                    list[i].isPickuped = true;
                    pickUpIndex = i;
                    if(callback != null)
                    {
                        callback(list[i]);
                    }
                }
                else
                {
                    list[i].isPickuped = false;
                }
            }
            // Focuses the list on the picked entry.
            storyListController.SetDataListFocus(list, pickUpIndex);
        }, this);
    }

    public void ReOpen()
    {
        if (isClosing)
        {
            StopCoroutine(closeRoutine);
            gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
    }

    public void Close()
    {
        // Only an active window is closed, since a coroutine cannot start on an inactive object.
        if(gameObject != null && gameObject.activeSelf)
        {
            closeRoutine = CloseCoroutine();
            StartCoroutine(CloseCoroutine());
        }
    }

    private IEnumerator CloseCoroutine()
    {
        PanelAnimator.Play(GameDef.ExitSubSceneAnimationName);
        isClosing = true;
        yield return new WaitForSeconds(closeTime);
        isClosing = false;

        gameObject.SetActive(false);
    }

    public void SelectNodePickUp(SelectStoryListNode node)
    {
        foreach (var storyData in nowOpenChapterData.StoryDatas)
        {
            // The open list holds the same objects as StoryDatas, so setting the flags here also
            // updates what the controller shows.
            storyData.isPickuped = (node.CacheData.StoryId == storyData.StoryId);
        }
        storyListController.UpdateAllListNode();
    }
}
