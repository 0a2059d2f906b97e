/*
 * Detail panel for one story. It shows the name, description, stamina, rule description, time
 * limit, recommended level, and, from the clear history, the best clear time and the reward rows.
 * Open can interrupt a close in progress, and Close plays the exit animation before deactivating
 * after closeTime. OnClickStageTitle opens a summary dialog showing either the detail text or an
 * icon image. It also registers a back-history action that closes the dialog; the OK button pops
 * that action before closing, so the back stack stays balanced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SelectStoryDetailPanel : MonoBehaviour {
    [SerializeField]
    private Text NameText;
    [SerializeField]
    private Text DetailText;
    [SerializeField]
    private Text StaminaValue;
    [SerializeField]
    private Text ConditionText;
    [SerializeField]
    private Text TimeText;
    [SerializeField]
    private Text recommendedLevel;
    [SerializeField]
    private List<CUIWeaponDecomposeNode> rewardNodes;
    [SerializeField]
    private Text LimitTimeText;
    [SerializeField]
    private Animator PanelAnimator;

    private bool isClosing;

    private IEnumerator closeRoutine;

    [SerializeField] CUICmnMessageWin storySummaryWindow;
    [SerializeField] GameObject textObject;
    [SerializeField] GameObject imageObject;
    [SerializeField] Image missionImage;

    [SerializeField]
    float closeTime = 0.6f;

    public SelectStoryListData NowOpenStoryListData
    {
        get;
        private set;
    }

    public void Open(SelectStoryListData data)
    {
        if (isClosing)
        {
            StopCoroutine(closeRoutine);
            gameObject.SetActive(false);
        }
        gameObject.SetActive(true);

        // Kept so that OnClickStageTitle can show the summary of the story opened here.
        NowOpenStoryListData = data;
        NameText.text = data.Def.Name;
        DetailText.text = data.Def.DetailText;
        StaminaValue.text = data.Def.Stamina.ToString();
        ConditionText.text = data.Def.InGameSettings.GameRuleDef.Description;

        float seconds = data.Def.InGameSettings.GameRuleDef.GameRuleData.TimeLimit;
        // The cast applies to seconds before dividing: for example, 125.7 becomes 125, giving
        // minutes 2 and remainder 5, shown as "2:05".
        int minutes = (int)seconds / 60;
        int Remainder = (int)seconds % 60;

        LimitTimeText.text = minutes.ToString() + ":"+ Remainder.ToString("00");

        recommendedLevel.text = data.Def.recommendedLevel.ToString();

        // With no clear history the best time shows a placeholder and the reward rows are cleared.
        if(data.ClearHistory != null)
        {
            // A clear time of zero or less shows the placeholder; for example, 12.5 is shown as
            // "12.50".
            if(data.ClearHistory.ClearTime > 0)
            {
                TimeText.text = string.Format("{0:0.00}", data.ClearHistory.ClearTime);
            }
            else
            {
                TimeText.text = "--.--";
            }

            // Only the first min(Rewards.Count, rewardNodes.Count) nodes are written here; nodes
            // past the reward count keep whatever they showed before.
            for(int i=0; i < data.ClearHistory.Rewards.Count; i++)
            {
                if(rewardNodes.Count <= i)
                {
                    break;
                }

                var reward = data.ClearHistory.Rewards[i];
                // Rewards not yet obtained show a masked name with no icon.
                if (reward.IsUnacquire)
                {
                    rewardNodes[i].SetData(string.Empty, 0, "？？？？？？", string.Empty);
                }
                else
                {
                    ERewardItemType rewardItemType = (ERewardItemType)reward.ItemType;
                    string spritePath = RewardUtility.GetSpritIconPath(rewardItemType, reward.ItemId);
                    string text = RewardUtility.GetRewardItemName(rewardItemType, reward.ItemId);
                    string lvText = RewardUtility.GetRewardLevelText(rewardItemType, reward.ItemId);

                    Sprite sprite = null;
                    // Only material rewards get an in-memory sprite from IconPool; other types are
                    // drawn from the sprite path alone.
                    if (rewardItemType == ERewardItemType.MATERIAL)
                    {
                        sprite = IconPool.instance.ConvertItemIDToIcon(reward.ItemId);
                    }

                    rewardNodes[i].SetData(spritePath, 0, text, lvText, sprite);
                }
            }
        }
        else
        {
            TimeText.text = "--.--";
            for (int i = 0; i < rewardNodes.Count; i++)
            {
                rewardNodes[i].SetData(string.Empty, 0, string.Empty, string.Empty);
            }
        }
    }

    public void Close()
    {
        // Nothing is animated when the panel is already hidden.
        if (gameObject.activeSelf)
        {
            closeRoutine = CloseCoroutine();
            StartCoroutine(CloseCoroutine());
        }
    }

    private IEnumerator CloseCoroutine()
    {
        
        PanelAnimator.Play(GameDef.ExitSubSceneAnimationName);
        // Open checks this flag to decide whether a pending close must be stopped.
        isClosing = true;
        yield return new WaitForSeconds(closeTime);
        isClosing = false;

        gameObject.SetActive(false);
    }

    public void OnClickStageTitle()
    {
        // Ignored until a story has been opened.
        if (NowOpenStoryListData == null) { return; }

        CStoryDef def = NowOpenStoryListData.Def;

        string msg = def.DetailText;
        storySummaryWindow.SetMessageText(0, msg);

        // Both are hidden first, and then exactly one is shown: text when IconResPath is empty,
        // otherwise the icon loaded asynchronously into missionImage.
        imageObject.SetActive(false);
        textObject.SetActive(false);

        string iconImagePath = def.IconResPath;

        if (iconImagePath.Equals(string.Empty))
        {
            textObject.SetActive(true);
        }
        else
        {
            imageObject.SetActive(true);
            CResourceManager.Instance.SetSpriteAsync(iconImagePath, missionImage, false);
        }

        // Lets the back action close the summary dialog while it is open.
        BackHistoryManager.Instance.AddAction(new UnityEngine.Events.UnityAction(()=> {
            storySummaryWindow.Close();
        }));


        storySummaryWindow.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        storySummaryWindow.OnButtonClickCallback = (int buttonID) => {
            // The OK path removes the back action it added, so no stale close action stays on the
            // back stack.
            BackHistoryManager.Instance.PopAction();
            storySummaryWindow.Close();
        };
        storySummaryWindow.Open();

    }
}
