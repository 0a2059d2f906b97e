/*
 * Shows a stack of new-story messages, one StoryUnlockMessage per story, played one after another.
 * The entry points without a list look up the last played story id and ask StoryDataManager for
 * the stories it unlocks. They format the story names with the given pattern and pass the list to
 * the list overload. Every path registers a back action with BackHistoryManager that hides the
 * panel and runs the caller's callback; Exit calls BackHistoryManager.InvokeAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StoryUnlockPanel : MonoBehaviour
{
    private Action callback;
    [SerializeField]
    private RectTransform storyUnlockMessageParent;
    [SerializeField]
    private StoryUnlockMessage prototype;
    [SerializeField]
    private Transform image;
    private List<StoryUnlockMessage> storyUnlockMessageList = new List<StoryUnlockMessage>();

    public StoryUnlockPanel()
    {
    }

    public void Open(string format = "新しいストーリー『{0}』が解放されました。")
    {
        this.Open(() => {}, format);
    }

    public void Open(Action callback, string format = "新しいストーリー『{0}』が解放されました。")
    {
        int id = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetLastPlayStoryId(EStoryType.Unknown);
        // Without a positive last-played id there is nothing to announce, so the back action is
        // registered and Exit is called straight away.
        if (id <= 0)
        {
            BackHistoryManager.Instance.AddAction((UnityEngine.Events.UnityAction)(() =>
            {
                this.gameObject.SetActive(false);
                callback();
            }));
            this.callback = callback;
            Exit();
        }
        else
        {
            var lastId = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetLastPlayStoryId(EStoryType.Unknown);
            SingletonBase<StoryDataManager>.Instance.GetNewStoryIds(CMonoSingleton<CSaveDataManager>.Instance.UserData.GetLastPlayStoryId(EStoryType.Unknown), x =>
            {
                // Select is lazy and ToList runs it. Each story is marked for the new effect, and
                // for the two last-played ids checked below an LTV event is sent once per new
                // story.
                var messageList = x.Select(y =>
                {
                    SingletonBase<StoryDataManager>.Instance.SetNewEffetStoryId(y.Id);
                    if (lastId == 101003)
                    {
                        FoxLTVManager.SendLtvEvent(FoxLTVManager.LTVPoint.StageClear3, 0);
                    }
                    else if (lastId == 101012)
                    {
                        FoxLTVManager.SendLtvEvent(FoxLTVManager.LTVPoint.StageClear12, 0);
                    }
                    return string.Format(format, (object) y.Name);
                }).ToList<string>();
                this.Open(messageList, callback);
            }, this);
        }
    }

    public void Open(List<string> messageList)
    {
        this.Open(messageList, () => {});
    }

    public void Open(List<string> messageList, Action callback)
    {
        this.callback = callback;
        BackHistoryManager.Instance.AddAction((UnityEngine.Events.UnityAction)(() =>
        {
            this.gameObject.SetActive(false);
            callback();
        }));

        // A null or empty list closes at once through Exit.
        if (messageList == null)
        {
            this.Exit();
        }
        else if (messageList.Count <= 0)
        {
            this.Exit();
        }
        else
        {
            this.gameObject.SetActive(true);
            // Messages from an earlier Open are destroyed first, so only the current list is
            // shown.
            foreach (GameObject messageObject in this.storyUnlockMessageList.Select(x => x.gameObject).ToArray<GameObject>())
                UnityEngine.Object.Destroy(messageObject);
            this.storyUnlockMessageList.Clear();
            for (int index = 0; index < messageList.Count; ++index)
                this.storyUnlockMessageList.Add(UnityEngine.Object.Instantiate<StoryUnlockMessage>(this.prototype, this.storyUnlockMessageParent));
            // Moving image to the last sibling keeps it drawn above the new message instances.
            this.image.SetAsLastSibling();
            // Each message's callback plays the next one: with three messages, 0 ends and plays 1,
            // 1 plays 2, and 2 runs an empty action. The panel's own callback therefore runs only
            // through the back action.
            for (int index = 0; index < messageList.Count; ++index)
                this.storyUnlockMessageList[index].Initialize(messageList[index], index + 1 >= messageList.Count ? () => {} : new Action(this.storyUnlockMessageList[index + 1].Play));
            this.storyUnlockMessageList[0].Play();
        }
    }

    public void Exit()
    {
        BackHistoryManager.Instance.InvokeAction();
    }
}
