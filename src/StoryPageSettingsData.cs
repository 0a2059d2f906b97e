/*
 * Chapter list for one story type, built from a page setting with one chapter entry per page info,
 * in order. GetOpenChapterList finds the stories each chapter's opening check needs, fetches their
 * clear records in one request through StoryDataManager, then returns the open chapters sorted by
 * page id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// DBから取得したストーリーページ設定管理クラス
/// </summary>
public class StoryPageSettingsData {

    /// <summary>
    /// どのタイプのstoryかの識別フラグ
    /// </summary>
    public EStoryType type { get; set; }

    /// <summary>
    /// ストーリー章のリスト情報
    /// </summary>
    private List<SelectChapterListData> chapterListData;

    /// <summary>
    /// ストーリー章のリスト情報
    /// </summary>
    public List<SelectChapterListData> ChapterListData {
        get {
            return chapterListData;
        }
    }

    /// <summary>
    /// Do.GMでしているデータの取得をここでしているコンストラクタ
    /// </summary>
    /// <param name="pageSetting"></param>
    public StoryPageSettingsData(CStoryPageSettings.CPageSetting pageSetting) {
        type = pageSetting.StoryType;
        chapterListData = new List<SelectChapterListData> ();
        for (int i = 0; i < pageSetting.PageInfos.Length; ++i) {
            // Each chapter is given the story type of the settings it belongs to.
            SelectChapterListData dt = new SelectChapterListData(pageSetting.PageInfos[i], this.type);
            chapterListData.Add(dt);
        }
    }

    /// <summary>
    /// チェックして開いてる章を一覧で返す
    /// </summary>
    /// <param name="receiveObj"></param>
    /// <param name="callback"></param>
    public void GetOpenChapterList(MonoBehaviour receiveObj, Action<List<SelectChapterListData>> callback, System.Action faild = null) {
        // This is the stored list itself, not a copy.
        List<SelectChapterListData> allList = ChapterListData;
        List<int> sendId = new List<int>();
        // クリア通信するデータがあるか確認
        foreach (SelectChapterListData chapterData in allList) {
            SelectStoryListData checkStory = chapterData.GetCheckOpenStoryData();
            // Chapters with no story to check add no ids but are still tested with IsOpen below.
            if (checkStory == null) continue;
            List<int> listIds = checkStory.GetNeedOpenStoryIds(false);
            foreach (int id in listIds) {
                if (!sendId.Contains(id)) sendId.Add(id);
            }
        }
        // 章が空いているかはチェックした開放ストーリーIdリクエストまで合わせた情報を取得して行われる
        StoryDataManager.Instance.GetStoryClearData(sendId, () => {
            List<SelectChapterListData> openChapter = new List<SelectChapterListData>();
            foreach (SelectChapterListData chapterData in allList) {
                if (chapterData.IsOpen()) openChapter.Add(chapterData);
            }
            // Open chapters come back in ascending PageId order whatever the order of the page
            // infos; pages 3, 1, 2 return as 1, 2, 3.
            openChapter.Sort((a, b) => a.PageId - b.PageId);
            callback(openChapter);
        }, receiveObj, allUpdate: false,failed: faild);
    }

    /// <summary>
    /// キャラストで必要なキャラIDを返す
    /// </summary>
    /// <param name="pageId"></param>
    public int GetCharacterIdFromPageId(int pageId) {
        int characterId = 0;
        foreach(var chapter in ChapterListData) {
            if(chapter.PageId == pageId) {
                characterId = chapter.CharacterId;
                // The first chapter with this page id wins; with no match the result stays 0.
                break;
            }
        }
        return characterId;
    }
}
