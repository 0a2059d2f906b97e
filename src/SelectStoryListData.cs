/*
 * One story entry, identified by its story id. The definition, clear flag and clear history are
 * read from the shared managers on every access rather than stored. The owning chapter sets the
 * numbering through SetChapterNumberText. IsOpen treats a cleared story as open. Otherwise it
 * requires every previous-story condition to be cleared and every character-level condition to be
 * met. GetNeedOpenStoryIds lists the stories whose clear data must be loaded before IsOpen is
 * reliable.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectStoryListData {

    public SelectStoryListData(int id)
    {
        StoryId = id;
    }

    /// <summary>
    /// Marks the highlighted entry; the story list window sets it so that only one entry in a
    /// chapter is true.
    /// </summary>
    public bool isPickuped
    {
        get;
        set;
    }

    public string ChapterNumberText { get; private set; }
    public string ChapterName { get; private set; }

    public int StoryId { get; private set; }

    public bool IsClear { get {
            return StoryDataManager.Instance.IsStoryClear(StoryId);
    } }

    public CStoryDef Def { get { return CResourceManager.Instance.DB.GetDef<CStoryDef>(StoryId); } }

    public Pb.PBStoryClearDataResp.StoryHistory ClearHistory
    {
        get
        {
             return StoryDataManager.Instance.GetStoryHistory(StoryId);
        }
    }

    public int PageIndex { get; private set; }
    public int ChapterIndex { get; private set; }

    public List<int> GetNeedOpenStoryIds(bool inclued = false)
    {
        List<int> ids = new List<int>();

        foreach(var unlock in Def.UnlockParamList)
        {
            if(unlock.Condition == EUnlockCondition.PrevStory)
            {
                ids.Add(unlock.Value);
            }
        }
        // With inclued set, the story's own id is added so that its own clear state is loaded as
        // well.
        if (inclued)
            ids.Add(StoryId);
        return ids;
    }

    public void SetChapterNumberText(SelectChapterListData data,int index)
    {
        PageIndex = data.PageId;
        ChapterIndex = index;
        // Index 3 gives "第3話"; the name joins the chapter title and subtitle with a space.
        ChapterNumberText = "第" + index.ToString() + "話";
        ChapterName = data.ChapterName + " " + data.SubTitle;
    }

    public bool IsOpen()
    {
        bool result = true;

        // A cleared story stays open even if its unlock conditions are no longer met.
        if(StoryDataManager.Instance.IsStoryClear(StoryId))
        {
            return true;
        }

        foreach (var unlock in Def.UnlockParamList)
        {
            if(unlock.Condition == EUnlockCondition.PrevStory)
            {
                if (!StoryDataManager.Instance.IsStoryClear(unlock.Value))
                {
                    result = false;
                    break;
                }
            }
            else if(unlock.Condition == EUnlockCondition.CharacterLevel)
            {
                // キャラクターレベル開放
                IUserCharacterData userCharacter = CSaveDataManager.Instance.UserData.GetCharacterData(unlock.Value);
                // Value is the character id and Value2 the required level; for example, a
                // requirement of 10 with level 9 stays locked, and a missing character also counts
                // as locked.
                if (userCharacter == null || userCharacter.Level < unlock.Value2)
                {
                    result = false;
                    break;
                }
            }
        }

        return result;
    }

}
