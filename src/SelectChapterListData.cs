/*
 * Holds one chapter entry, built from a page-settings info and a story type. On first access it
 * builds its story entries by scanning every CStoryDef whose page number and story type match.
 * Each entry is numbered in scan order, and the list is then sorted by story id. The chapter
 * counts as open when its first sorted story is open. GetOpenStoryList first asks StoryDataManager
 * for clear data on every story and its prerequisite stories. It then filters the open entries in
 * the success callback, or shows a network-error dialog whose OK button runs the back-history
 * action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectChapterListData
{
    /// <summary>
    /// Stays null until StoryDatas is first read; after that the same list instance is returned.
    /// </summary>
    List<SelectStoryListData> storyDatas;

    public SelectChapterListData(CStoryPageSettings.CPageSetting.CPageInfo info, EStoryType i_StoryType)
    {
        ChapterName = info.MainTitle;
        SubTitle = info.SubTitle;
        IconPath = info.ImageResPath;
        PageId = info.PageId;
        storyType = i_StoryType;
        CharacterId = info.CharacterId;
    }

    public int PageId { get; private set; }
    public string ChapterName { get; private set; }
    public string SubTitle { get; private set; }

    public List<SelectStoryListData> StoryDatas {
        get
        {
            if (storyDatas == null)
            {
                InitStoryIds();
            }
            return storyDatas;
        }
    }

    public string IconPath { get; private set; }
    public EStoryType storyType { get; private set; }

    public int CharacterId { get; private set; }

    private void InitStoryIds()
    {
        storyDatas = new List<SelectStoryListData>();
        CResourceManager.Instance.DB.ForEachDef<CStoryDef>((CStoryDef def) => {
            if (def.PageNo == PageId && def.StoryType == storyType)
            {
                var data = new SelectStoryListData(def.Id);
                // The number is taken before the Add, so the first match gets 1 and the second
                // gets 2; it follows DB scan order, not story id.
                data.SetChapterNumberText(this, storyDatas.Count + 1);
                storyDatas.Add(data);
            }
            return true;
        });
        // After this sort by ascending id, ChapterIndex still holds the scan-order numbers
        // assigned above.
        storyDatas.Sort((a, b) => { return (a.StoryId - b.StoryId); });
    }

    public SelectStoryListData GetCheckOpenStoryData()
    {
        // An empty chapter yields null, which makes IsOpen return false.
        if (StoryDatas.Count == 0) return null;

        return StoryDatas[0];
    }

    public bool IsOpen()
    {
        if (GetCheckOpenStoryData() == null) return false;
        return GetCheckOpenStoryData().IsOpen();
    }

    public void GetOpenStoryList(System.Action<List<SelectStoryListData>> callback, MonoBehaviour receiveObj)
    {
        // De-duplicated id list: if stories 5 and 6 both require story 4, then 4 is requested
        // once.
        List<int> needStoryIds = new List<int>();

        foreach(var data in StoryDatas)
        {
            var needs = data.GetNeedOpenStoryIds(true);
            foreach(var storyId in needs)
            {
                if (!needStoryIds.Contains(storyId))
                    needStoryIds.Add(storyId);
            }
        }

        // IsOpen reads clear state from StoryDataManager, so filtering waits until this request
        // completes.
        StoryDataManager.Instance.GetStoryClearData(needStoryIds, () =>
        {
            List<SelectStoryListData> openList = new List<SelectStoryListData>();
            foreach (var data in StoryDatas)
            {
                if (data.IsOpen())
                {
                    openList.Add(data);
                }
            }
            // The open list is shown in chapter-number order, which can differ from the id order
            // of StoryDatas.
            openList.Sort((a, b) => { return a.ChapterIndex - b.ChapterIndex; });
            callback(openList);
        }, receiveObj, false, () => {
            var cmsg = CUIManager.Instance.StaticCanvas.CmnMessageWinRef;
            cmsg.TitleText = "ネットワークエラー";
            cmsg.SetMessageText(0, "ストーリーリストの取得に失敗しました。\n通信状態の良いところでやり直してください。");
            cmsg.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            cmsg.OnButtonClickCallback = (buttonId) => {
                cmsg.Close(()=> {
                    cmsg.IsVisible = false;
                    BackHistoryManager.Instance.InvokeAction();
                });
            };
            cmsg.Open();
        });
    }
}
