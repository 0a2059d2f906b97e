/*
 * Singleton that holds the story page settings and a cache of story clear records received from
 * the server, and answers whether stories are cleared or newly opened. InitPageSettings builds one
 * settings object per story type from resource data and empties the cache. GetStoryClearData asks
 * the server only for ids not yet cached and merges the answer into the cache. GetStoryHistory and
 * IsStoryClear read the cache directly, so one of those two must have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ストーリーの情報管理クラス
/// </summary>
public class StoryDataManager : SingletonBase<StoryDataManager> {

    /// <summary>
    /// タイプ別ストーリー情報設定データ
    /// </summary>
    public Dictionary<EStoryType, StoryPageSettingsData> PageSettings;

    /// <summary>
    /// 受信済みのストーリークリア情報
    /// </summary>
    private Dictionary<int, Pb.PBStoryClearDataResp.StoryHistory> storyHistorys;

    /// <summary>
    /// ページ遷移時に読むことでストーリー設定を作れるように設計しているが今は起動直後に読んでいる
    /// </summary>
    public void InitPageSettings() {
        PageSettings = new Dictionary<EStoryType, StoryPageSettingsData>();
        foreach(CStoryPageSettings.CPageSetting setting in CMonoSingleton<CResourceManager>.Instance.SO_StoryPageSettings.m_Def.PageSettings) {
            // Dictionary.Add throws if two settings share a story type, so each type may appear
            // only once.
            PageSettings.Add(setting.StoryType, new StoryPageSettingsData(setting));
        }
        // Resetting the cache here drops any clear records fetched earlier.
        storyHistorys = new Dictionary<int, Pb.PBStoryClearDataResp.StoryHistory>();
    }

    /// <summary>
    /// 受信済みのストーリークリア情報
    /// </summary>
    /// <param name="storyId"></param>
    /// <returns></returns>
    public Pb.PBStoryClearDataResp.StoryHistory GetStoryHistory(int storyId) {
        // Returns null for an id whose record has not been received.
        if (storyHistorys.ContainsKey(storyId)) {
            return storyHistorys[storyId];
        }
        return null;
    }
    /// <summary>
    /// クリア確認
    /// </summary>
    /// <param name="StoryId"></param>
    /// <returns></returns>
    public bool IsStoryClear(int StoryId) {
        // A record with a ClearTime of 0 or less counts as not cleared, the same as a missing
        // record.
        return storyHistorys.ContainsKey(StoryId) && storyHistorys[StoryId].ClearTime > 0;
    }

    /// <summary>
    /// クリアストーリーの情報を取得する
    /// </summary>
    /// <param name="sendIds"></param>
    /// <param name="callback"></param>
    /// <param name="receiveObj"></param>
    /// <param name="allUpdate"></param>
    public void GetStoryClearData(List<int> sendIds, Action callback, MonoBehaviour receiveObj, bool allUpdate = false, System.Action failed = null) {
        // allUpdate throws the whole cache away, so every requested id is sent again.
        if (storyHistorys == null || allUpdate) {
            storyHistorys = new Dictionary<int, Pb.PBStoryClearDataResp.StoryHistory>();
        }
        Pb.PBStoryClearData pbdata = new Pb.PBStoryClearData();
        pbdata.StoryId = new List<int>();
        foreach(int id in sendIds) {
            // Ids are deduplicated and cached ones are skipped: sending [3, 3, 5] with 5 already
            // cached asks only for 3.
            if (!pbdata.StoryId.Contains(id) && !storyHistorys.ContainsKey(id)) {
                pbdata.StoryId.Add(id);
            }
        }
        // When nothing is left to ask for, callback runs at once, before this method returns.
        if(pbdata.StoryId.Count == 0) {
            callback();
            return;
        }
        CMonoSingleton<CWebSocketManager>.Instance.Send(pbdata, receiveObj, (EWebSockResult i_Result, object i_RespPBObj) => {
            Pb.PBStoryClearDataResp resp = i_RespPBObj as Pb.PBStoryClearDataResp;
            // On an error, a timeout or an empty response, only failed runs, if given; callback is
            // not called and the cache stays unchanged.
            if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout || resp.CheckNull()) {
                if (failed != null) failed();
                return;
            }
            if (resp.StoryHistories != null) {
                foreach (Pb.PBStoryClearDataResp.StoryHistory history in resp.StoryHistories) {
                    // A record overwrites any earlier one with the same story id.
                    storyHistorys[history.StoryId] = history;
                }
            }
            callback();
        });
    }

    /// <summary>
    /// ChapterlistDataから次のストーリーを取得する
    /// </summary>
    /// <param name="storyId"></param>
    public void GetNewStoryIds(int storyId , Action<List<CStoryDef>> callback, MonoBehaviour receiveObj) {
        CStoryDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(storyId);
        List<CStoryDef> nextOpenStorys = def.NextOpenStorys;
        List<SelectStoryListData> nextStoryDatas = new List<SelectStoryListData>();
        List<int> storys = new List<int>();
        // For each story this one opens, the ids its opening condition depends on are gathered
        // into one request without duplicates.
        foreach (CStoryDef nextDef in nextOpenStorys) {
            SelectStoryListData nextStoryData = new SelectStoryListData(nextDef.Id);
            List<int> listStoryIds = nextStoryData.GetNeedOpenStoryIds(false);
            foreach (int sieryId in listStoryIds) {
                if (!storys.Contains(sieryId))  storys.Add(sieryId);
            }
            nextStoryDatas.Add(nextStoryData);
        }
        StoryDataManager.Instance.GetStoryClearData(storys, () => {
            List<CStoryDef> openStorys = new List<CStoryDef>();
            foreach (SelectStoryListData storyData in nextStoryDatas) {
                // A next story is returned only if it is now open and its opening effect has not
                // been seen yet.
                if (storyData.IsOpen() && !IsAlreadyNewEffectStoryList(storyData.StoryId)) {
                    openStorys.Add(storyData.Def);
                }
            }
            callback(openStorys);
        }, receiveObj, allUpdate:false, failed: null);
    }

    /// <summary>
    /// 既に開放演出を見たストーリーか判定する
    /// falseで演出見れる、trueで演出しない
    /// </summary>
    /// <param name="storyId"></param>
    /// <returns></returns>
    public bool IsAlreadyNewEffectStoryList(int storyId) {
        return CMonoSingleton<CSaveDataManager>.Instance.UserData.IsStoryOpenViewd(storyId);
    }
    // とりあえず演出が一度表示されたら呼び出し
    public void SetNewEffetStoryId(int storyId) {
        // The save manager takes a list, so the single id is wrapped in one.
        List<int> sendData = new List<int>();
        sendData.Add(storyId);
        CMonoSingleton<CSaveDataManager>.Instance.SetStoryViewd(sendData);
    }

    /// <summary>
    /// キャラIDを指定されたPageID情報から取得する
    /// </summary>
    /// <param name="pageId"></param>
    /// <returns></returns>
    public int GetCharacterIdFromPageId(int pageId) {
        // Returns 0 when no character page has this id, and throws if PageSettings has no
        // Character entry.
        return PageSettings[EStoryType.Character].GetCharacterIdFromPageId(pageId);
    }

}
