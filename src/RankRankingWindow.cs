/*
 * Animates a ranking popup open and closed and fills its panels. Open activates the object and
 * runs a coroutine that scales the window vertically from zero while fading it in over openTime.
 * It then chooses one of two layouts from the rank: 8 shows the about view with tabs and
 * server-fed fields hidden, while any other value shows the ranking view with tabs and re-triggers
 * the self-ranking tab. Public setters let callers fill in the ranking number, change, rating and
 * update time. Close reverses the animation over closeTime and deactivates the object. buttonGroup
 * holds the three bottom buttons in a fixed order, so one index marks the current view.
 * OpenCmnMessageWin shows a shared message window and registers a back-history action for it.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RankRankingWindow : MonoBehaviour
{
    [Header("Window")]
    [SerializeField]
    private RectTransform windowTransform;
    [SerializeField]
    private CanvasGroup windowCanvasGroup;
    [SerializeField]
    private float openTime;
    [SerializeField]
    private float closeTime;
    [Space()][Header("Title")]
    [SerializeField]
    private Image titleRankIcon;
    [Space()][Header("Tabs")]
    [SerializeField]
    private Toggle selfRankingTab;
    [SerializeField]
    private Toggle top10RankingTab;
    [Space()]
    [SerializeField]
    private Text updateTimeText;
    [Space()][Header("RankingInfoPanel")]
    [SerializeField]
    private Image infoRankIcon;
    [SerializeField]
    private Text currentRankingtText;
    [SerializeField]
    private Text rankingDiffText;
    [SerializeField]
    private Image rankingDiffImg;
    [SerializeField]
    private Text currentRatingText;
    [Space()]
    [Header("RightBottomButtons")]
    [SerializeField]
    private TemplateButtonController sRankRankingButton;
    [SerializeField]
    private TemplateButtonController selfRankingButton;
    [SerializeField]
    private TemplateButtonController aboutRankingButton;
    [Space()]
    [SerializeField]
    private Text gRankText;
    [SerializeField]
    private Text noRankingDataText;
    [Space()]
    [SerializeField]
    private GameObject aboutRankingView;
    [SerializeField]
    private GameObject rankingView;
    [Space()]
    [SerializeField]
    private Button closeButton;
    [Space()]
    [SerializeField]
    private CUICmnMessageWin cmnMessageWin;

    [HideInInspector]
    public bool duringTabInit;

    /// <summary>
    /// Filled in Awake in the order sRank, self, about, so indices 0, 1 and 2 are what
    /// SetButtonGroupInteractable receives.
    /// </summary>
    private List<TemplateButtonController> buttonGroup = new List<TemplateButtonController>();

    public bool IsSelfRankingTab => selfRankingTab.isOn;
    public bool IsTop10RankingTab => top10RankingTab.isOn;

    private void Awake()
    {
        buttonGroup.Add(sRankRankingButton);
        buttonGroup.Add(selfRankingButton);
        buttonGroup.Add(aboutRankingButton);
    }

    public void Open(int rank)
    {
        // Activated first because a coroutine cannot start on an inactive object.
        gameObject.SetActive(true);
        StartCoroutine(OpenWindowCoroutine(rank));
    }

    private IEnumerator OpenWindowCoroutine(int rank)
    {
        // Starts collapsed and transparent, and stays non-interactable until the animation ends.
        windowTransform.localScale = new Vector3(1f, 0f, 1f); 
        windowCanvasGroup.alpha = 0f;

        windowCanvasGroup.interactable = false;
        float t = 0f;

        while (t < openTime)
        {
            // Example: openTime 0.2 and t 0.1 give 0.5 for both scale and alpha; if openTime is 0
            // the loop is skipped and the window jumps to full size.
            float delta = Mathf.Lerp(0f, 1f, t / openTime);
            windowTransform.localScale = new Vector3(1f, delta, 1f);
            windowCanvasGroup.alpha = delta;
            t += Time.deltaTime;
            yield return null;
        }

        // Set explicitly because the loop exits on a frame before t exactly reaches openTime.
        windowTransform.localScale = new Vector3(1f, 1f, 1f);
        windowCanvasGroup.alpha = 1f;

        windowCanvasGroup.interactable = true;

        //일반 랭크창 열었는지 G랭크 정보 열었는지 체크
        if (rank == 8)
        {
            // About layout: the about button (index 2) is disabled, the title icon is hidden via
            // -1 and server-fed fields are cleared.
            SetAboutRankingImgActive(true);
            SetButtonGroupInteractable(2);
            SetRankingTabsActive(false); //General, Top10 Tabs및 옆 좌우방향키 비활성화
            SetGRankTextActive(false);
            SetNoRankingDataTextActive(false);
            SetTitleRankIcon(-1);
            DisableServerBasedUI();
        }
        else
        {
            SetAboutRankingImgActive(false);
            SetButtonGroupInteractable(1);
            SetRankingTabsActive(true); //General, Top10 Tabs및 옆 좌우방향키 활성화
            SetGRankTextActive(false);
            SetTitleRankIcon(rank);
            duringTabInit = true;
            // Turning the tab off then on makes the toggle fire its change event even if it was
            // already on.
            selfRankingTab.isOn = false;
            selfRankingTab.isOn = true;
            top10RankingTab.isOn = false;
        }

        SetInfoRankIcon(rank);

        // The rate is truncated to an int for display.
        int rating = (int)CMonoSingleton<CSaveDataManager>.Instance.UserData.Rate;
        SetCurrentRating(rating);
    }

    public void Close()
    {
        // This also turns the ranking view back on, so the next Open starts from it.
        SetAboutRankingImgActive(false);
        SetGRankTextActive(false);
        StartCoroutine(CloseWindowCoroutine());
    }

    private IEnumerator CloseWindowCoroutine()
    {
        windowTransform.localScale = new Vector3(1f, 1f, 1f);
        windowCanvasGroup.alpha = 1f;
        windowCanvasGroup.interactable = false;

        float t = 0f;

        while (t < closeTime)
        {
            float delta = Mathf.Lerp(1f, 0f, t / closeTime);
            windowTransform.localScale = new Vector3(1f, delta, 1f);
            windowCanvasGroup.alpha = delta;
            t += Time.deltaTime;
            yield return null;
        }

        // After the fade the object is deactivated, so Open must be used to show it again.
        windowTransform.localScale = new Vector3(1f, 0f, 1f);
        windowCanvasGroup.alpha = 0f;
        gameObject.SetActive(false);
    }

    public void SetInfoRankIcon(int rank)
    {
        Sprite s = IconPool.instance.GetPlayerRankImage(rank);
        infoRankIcon.sprite = s;
    }

    public void SetTitleRankIcon(int rank)
    {
        // A negative rank hides the title icon; OpenWindowCoroutine passes -1 for the about
        // layout.
        if (rank < 0)
        {
            titleRankIcon.gameObject.SetActive(false);
        }
        else
        {
            titleRankIcon.gameObject.SetActive(true);
            Sprite s = IconPool.instance.GetPlayerRankImage(rank);
            titleRankIcon.sprite = s;
        }
    }

    public void SetCurrentRanking(int ranking)
    {
        currentRankingtText.text = ranking.ToString();
        currentRankingtText.gameObject.SetActive(true);
    }

    public void SetRankingChangeInfo(int rankingDiff)
    {
        if(rankingDiff == 0)
        {
            rankingDiffImg.gameObject.SetActive(false);
            rankingDiffText.gameObject.SetActive(false);
            // 랭킹변화 없으면 표시 안함.
            return;
        }

        // Zero returned above. Positive is shown as up, red and rotated -90; negative as cyan and
        // rotated 90. Example: -3 shows "3" in cyan.
        bool isUp = rankingDiff < 0 ? false : true;
        rankingDiffImg.transform.localRotation = isUp ? Quaternion.Euler(0, 0, -90) : Quaternion.Euler(0, 0, 90);
        rankingDiffImg.color = isUp ? Color.red : Color.cyan;
        rankingDiffText.text = Mathf.Abs(rankingDiff).ToString();
        rankingDiffText.color = isUp ? Color.red : Color.cyan;
        rankingDiffImg.gameObject.SetActive(true);
        rankingDiffText.gameObject.SetActive(true);
    }

    public void SetCurrentRating(int rating)
    {
        currentRatingText.text = rating.ToString();
    }

    public void SetUpdateTime(string time)
    {
        updateTimeText.text = time;
        updateTimeText.gameObject.SetActive(true);
    }

    public void SetButtonGroupInteractable(int buttonID)
    {
        // An index outside 0 to 2 changes nothing; a valid one disables only that button and
        // enables the rest, e.g. 1 disables the self-ranking button.
        if (buttonID > buttonGroup.Count - 1 || buttonID < 0)
        {
            return;
        }

        for (int i = 0; i < buttonGroup.Count; i++)
        {
            if (i == buttonID)
                buttonGroup[i].interactable = false;
            else
                buttonGroup[i].interactable = true;
        }
    }

    public void OpenCmnMessageWin(string Title, string Message, CUICmnMessageWin.EButtonSet buttonSet = CUICmnMessageWin.EButtonSet.None, UnityEngine.Events.UnityAction callback = null)
    {
        cmnMessageWin.TitleText = Title;
        cmnMessageWin.SetMessageText(0, Message);

        // Wraps the callback so a null callback is allowed.
        System.Action systemAction = () =>
        {
            callback?.Invoke();
        };

        // A button click pops the back-history entry added below before closing; the back entry
        // itself only closes. Both pass the callback to Close.
        System.Action<int> buttonAction = (int i) =>
        {
            BackHistoryManager.Instance.PopAction();
            cmnMessageWin.Close(systemAction);
        };

        UnityEngine.Events.UnityAction ba = () => {
            cmnMessageWin.Close(systemAction);
        };

        BackHistoryManager.Instance.AddAction(ba);

        cmnMessageWin.ButtonSet = buttonSet;
        cmnMessageWin.OnButtonClickCallback = buttonAction;
        cmnMessageWin.Open();
    }

    /// <summary>
    /// Hides the fields that the public setters fill from server data.
    /// </summary>
    public void DisableServerBasedUI()
    {
        currentRankingtText.gameObject.SetActive(false);
        rankingDiffImg.gameObject.SetActive(false);
        rankingDiffText.gameObject.SetActive(false);
        updateTimeText.gameObject.SetActive(false);
    }

    public void SetGRankTextActive(bool active)
    {
        gRankText.gameObject.SetActive(active);
    }

    public void SetNoRankingDataTextActive(bool active)
    {
        noRankingDataText.gameObject.SetActive(active);
    }

    public void SetRankingTabsActive(bool active)
    {
        selfRankingTab.gameObject.SetActive(active);
        top10RankingTab.gameObject.SetActive(active);
    }

    public void SetAboutRankingImgActive(bool active)
    {
        // The about and ranking views are mutually exclusive.
        aboutRankingView.SetActive(active);
        rankingView.SetActive(!active);
    }
}
