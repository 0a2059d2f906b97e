/*
 * Shows a daily login-bonus calendar, highlights today's reward, pops up a receive dialog for it
 * and then marks the next day's reward. A caller gets the shared instance through GetInstance,
 * sets the bonus type and title, queues each day's item with SetData, lays them out with
 * SetDataIntoIcon and then calls OpenWindow. ItemDataList, UseUIDataList and CheckTodayGetItem
 * carry state from layout to the delayed dialog and its click handler. Closing the window, like
 * FirstOpenWindow, pops one queued UnityEvent from the stack, or invokes the close event when the
 * stack is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Pb;

public class LoginBonusManager : MonoBehaviour
{
    /// <summary>
    /// Holds one day's reward copied from the server item data, with its icon sprite path resolved
    /// up front so layout and the dialog don't recompute it.
    /// </summary>
    [Serializable]
    private class ItemDetaile
    {
        public ItemDetaile(PBPlayerInfoHomeResp.LoginBonusData.ItemData inData)
        {
            this.Name = inData.Name;
            this.Path = RewardUtility.GetSpritIconPath((ERewardItemType)inData.ItemType, inData.MasterId);
            this.Count = inData.Num;
            this.IsReceived = inData.IsReceved;
            this.IsSpecial = inData.IsSpecial;
            this.MasterId = inData.MasterId;
            this.ItemType = inData.ItemType;
        }

        public string Name { get; private set; }
        public int Count { get; private set; }
        public string Path { get; private set; }
        public bool IsReceived { get; private set; }
        public bool IsSpecial { get; private set; }
        public int MasterId { get; private set; }
        public int ItemType { get; private set; }
    }

    /// <summary>
    /// Shared instance, created lazily by GetInstance and reused on every later call.
    /// </summary>
    static LoginBonusManager mInstance = null;
    UnityEvent eve = new UnityEvent();
    /// <summary>
    /// Follow-up actions run in last-in, first-out order, one per CloseWindow or FirstOpenWindow
    /// call.
    /// </summary>
    Stack<UnityEvent> stack = new Stack<UnityEvent>();
    UnityEvent closeEvent = new UnityEvent();

    [SerializeField]
    GameObject BaseColum;
    [SerializeField]
    GameObject ScrollContent;
    [SerializeField]
    GameObject MainWindow;
    [SerializeField]
    Button OkButton;
    [SerializeField]
    CUICmnMessageWin RecieveWindow;
    [SerializeField]
    GameObject NextTargetIcon;
    [SerializeField]
    Image previewGetItemIcon;
    [SerializeField]
    Text previewGetItemCount;

    [SerializeField]
    Outline TitleOutLine;
    [SerializeField]
    Text MainWindowTitleText;
    [SerializeField]
    ScrollRect Scroll;
    [SerializeField]
    Text SeriWordText;
    [SerializeField]
    GameObject MainBonusWindow;
    [SerializeField]
    GameObject WeeklyBonusWindow;

    [SerializeField]
    List<LoginBonusItemColum> WeeklyList = new List<LoginBonusItemColum>();

    /// <summary>
    /// Filled by SetData and emptied by CloseWindow, so each opening starts from a fresh batch of
    /// items.
    /// </summary>
    List<ItemDetaile> ItemDataList = new List<ItemDetaile>();
    /// <summary>
    /// The 31 columns built once by InitUIColum and reused across openings for every type except
    /// the weekly pass.
    /// </summary>
    List<LoginBonusItemColum> UIDataList = new List<LoginBonusItemColum>();
    List<LoginBonusItemColum> UseUIDataList = new List<LoginBonusItemColum>();
    PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType BonusType;
    /// <summary>
    /// Zero-based index of today's item, shared by layout, scrolling, the delayed dialog and its
    /// click handler.
    /// </summary>
    int CheckTodayGetItem = 0;
    string LoginBonusName = "";

    bool isClosedGetWindow = false;
    bool isFindGetItem = false;

    public LoginBonusManager()
    {

    }

    public void SetAction(UnityEvent inAction)
    {
        stack.Push(inAction);
    }

    /// <summary>
    /// On the first call this instantiates the prefab and builds the columns; every call re-parents
    /// the window when a parent is given and resets its local position to the origin.
    /// </summary>
    public static LoginBonusManager GetInstance(Transform i_Parent)
    {
        if (mInstance == null)
        {
            GameObject newGameObject = Instantiate(CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/LoginBonusWindow"), new Vector3(0, 0f, 0), Quaternion.identity) as GameObject;
            if (!newGameObject)
            {
                return null;
            }
            mInstance = newGameObject.GetComponent<LoginBonusManager>();
            mInstance.InitUIColum();
        }
        if (i_Parent != null)
        {
            mInstance.gameObject.transform.parent = i_Parent;
        }
        mInstance.gameObject.transform.localPosition = new Vector3(0, 0, 0);


        return mInstance;
    }

    /// <summary>
    /// Special keeps whatever outline colour an earlier call set, because only the other three
    /// cases assign one; the Normal title uses the device clock's current month.
    /// </summary>
    public void SetBonusTypeWithTitle(PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType inType, string inTitle)
    {
        BonusType = inType;
        switch (BonusType)
        {
            case PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType.Normal:
                string NowMonth = DateTime.Now.Month.ToString();
                TitleOutLine.effectColor = new Color(0f, 255f, 244f);
                LoginBonusName = string.Format("{0}月ログインボーナス", NowMonth);
                SeriWordText.text = "本日のログインを確認した。\n獲得したアイテムは受け取りBOXに支給されるぞ。";
                break;
            case PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType.Special:
                LoginBonusName = inTitle;
                SeriWordText.text = "本日のログインを確認した。\n獲得したアイテムは受け取りBOXに支給されるぞ。";
                break;
            case PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType.WeeklyPass:
                TitleOutLine.effectColor = new Color(255f, 255f, 0f);
                LoginBonusName = "ウィークリーパス";
                SeriWordText.text = "特別な資格を持つ者にのみ与えられるログインボーナスだ。\n毎日ログインするとかなりお得だぞ。";
                break;
            case PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType.MonthlyPass:
                TitleOutLine.effectColor = new Color(255f, 255f, 0f);
                LoginBonusName = "マンスリーパス";
                SeriWordText.text = "特別な資格を持つ者にのみ与えられるログインボーナスだ。\n毎日ログインするとかなりお得だぞ。";
                break;
        }
    }
    public void OpenWindow()
    {
        gameObject.SetActive(true);
        MainWindowTitleText.text = LoginBonusName;
        MainWindow.SetActive(true);
        RecieveWindow.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        OkButton.gameObject.SetActive(false);
        NextTargetIcon.SetActive(false);
        isClosedGetWindow = false;
        // The coroutine shows the receive dialog after two seconds, and the callback runs when its
        // button is pressed, so the OK button stays hidden until then.
        StartCoroutine(WaitOpenWindow()); RecieveWindow.OnButtonClickCallback = ((int btn) =>
        {
            isClosedGetWindow = true;
            RecieveWindow.Close(null);
            UseUIDataList[CheckTodayGetItem].SetGetIcon(true);
            if (isFindGetItem)
            {
                NextTargetIcon.SetActive(true);
                SeriWordText.text = "次回ログイン時はこちらを支給する。\nそれでは、任務に励んでくれ。";
                // When an unreceived item was found at index k > 0, today is k - 1, so this marker
                // lands on column k, the first unreceived day.
                NextTargetIcon.transform.SetParent(UseUIDataList[CheckTodayGetItem+1].GetTargetTransform());
                NextTargetIcon.transform.localPosition = Vector3.zero;
            }
            else
            {
                SeriWordText.text = "次回ログイン時はまた新たな報酬を用意しておくぞ。\nそれでは、任務に励んでくれ。";
            }
            OkButton.gameObject.SetActive(true);
        });
        CMonoSingleton<HomeSceneSleepController>.Instance.enabled = false;
    }

    /// <summary>
    /// Until the receive dialog is dismissed, this pins the scroll content to today's row every
    /// frame and cancels scroll inertia; the weekly pass layout is never moved.
    /// </summary>
    void Update()
    {
        if (isClosedGetWindow || BonusType == PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType.WeeklyPass)
        {
            return;
        }
        RectTransform sample = BaseColum.GetComponent<RectTransform>();
        // Integer division gives the row of seven. For example, with a column height of 120 and
        // today at index 9, 9 / 7 = 1, so the content moves up by 120.
        float x = sample.sizeDelta.y * (CheckTodayGetItem / 7);
        ScrollContent.transform.localPosition = new Vector3(ScrollContent.transform.localPosition.x, x, 0f);
        Scroll.velocity = Vector2.zero;
    }

    /// <summary>
    /// The columns are hidden but kept in UIDataList, so the next SetDataIntoIcon can reuse them.
    /// </summary>
    public void CloseWindow()
    {
        gameObject.SetActive(false);
        MainWindow.SetActive(false);
        RecieveWindow.Close(null);
        ItemDataList.Clear();
        foreach (LoginBonusItemColum i in UseUIDataList)
        {
            i.gameObject.SetActive(false);
        }
        if (stack.Count > 0)
        {
            UnityEvent e = stack.Pop();
            e.Invoke();
        }
        else
        {
            if (closeEvent != null)
            {
                closeEvent.Invoke();
            }
        }
    }

    /// <summary>
    /// A non-null argument replaces the stored close event; otherwise the previous one stays in
    /// place.
    /// </summary>
    public void FirstOpenWindow(UnityEvent i_closeEvent = null)
    {
        if (i_closeEvent != null)
        {
            closeEvent = i_closeEvent;
        }
        if (stack.Count > 0)
        {
            UnityEvent e = stack.Pop();
            e.Invoke();
        }
        else
        {
            if (closeEvent != null)
            {
                closeEvent.Invoke();
            }
        }
    }

    public void SetData(PBPlayerInfoHomeResp.LoginBonusData.ItemData data)
    {
        ItemDetaile d = new ItemDetaile(data);
        ItemDataList.Add(d);
    }

    /// <summary>
    /// At least one item must be queued, and there must be at least as many columns as items in the
    /// chosen list.
    /// </summary>
    public void SetDataIntoIcon()
    {
        int ItemDataCounter = 0;
        isFindGetItem = false;
        CheckTodayGetItem = 0;

        WeeklyBonusWindow.SetActive(false);
        MainBonusWindow.SetActive(false);
        // The weekly pass uses its own column list set in the Inspector; every other type uses the
        // 31 generated columns.
        GameObject UseWindow = (BonusType == PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType.WeeklyPass) ? WeeklyBonusWindow : MainBonusWindow;
        UseWindow.SetActive(true);
        List<LoginBonusItemColum> SelectList = (BonusType == PBPlayerInfoHomeResp.LoginBonusData.LoginBonusType.WeeklyPass) ? WeeklyList : UIDataList;
        UseUIDataList = new List<LoginBonusItemColum>(SelectList);
        Debug.Log("::" + UseUIDataList.Count);
        foreach (ItemDetaile item in ItemDataList)
        {
            UseUIDataList[ItemDataCounter].gameObject.SetActive(true);
            if (item.IsSpecial)
            {
                UseUIDataList[ItemDataCounter].WeekLastSetData(item.Path, item.Count, item.IsReceived, item.MasterId, item.ItemType);
            }
            else
            {
                UseUIDataList[ItemDataCounter].SetData(item.Path, item.Count, item.IsReceived, item.MasterId, item.ItemType);
            }

            // Today is the day before the first unreceived item. With received flags [true, true,
            // false, false], the first unreceived item is at index 2, so today is 1; if the first
            // item is already unreceived, today is 0.
            if (!item.IsReceived && !isFindGetItem)
            {
                if (ItemDataCounter != 0)
                {
                    CheckTodayGetItem = ItemDataCounter - 1;
                }
                else
                {
                    CheckTodayGetItem = ItemDataCounter;
                }
                isFindGetItem = true;
            }
            ItemDataCounter++;
        }
        // With every item received, today is the last one. For example, with five items, today is
        // index 4.
        if (!isFindGetItem)
        {
            CheckTodayGetItem = ItemDataList.Count - 1;
        }
        // Special days get the week-end highlight, matching the frame set in the loop above.
        if (ItemDataList[CheckTodayGetItem].IsSpecial)
        {
            UseUIDataList[CheckTodayGetItem].ActiveWeekLastGetItem();
        }
        else
        {
            UseUIDataList[CheckTodayGetItem].ActiveTodayGetItem();
        }
        // Today's "got" icon stays off until the dialog's button is pressed, and the click handler
        // then turns it on.
        UseUIDataList[CheckTodayGetItem].SetGetIcon(false);
    }

    public void InitUIColum()
    {
        // If either reference is missing, no columns are built and UIDataList stays empty.
        if (!BaseColum || !ScrollContent)
        {
            return;
        }

        // Thirty-one columns are enough for one item per day in the longest month.
        for (int i = 0; i < 31; i++)
        {
            GameObject sample = Instantiate(BaseColum);
            sample.transform.SetParent(ScrollContent.transform);
            sample.transform.transform.localPosition = Vector3.zero;
            sample.transform.localScale = new Vector3(1f, 1f, 1f);
            LoginBonusItemColum b = sample.GetComponent<LoginBonusItemColum>();
            b.gameObject.SetActive(false);
            UIDataList.Add(b);
        }
    }

    /// <summary>
    /// The title shows today's day as a one-based number, so index 0 becomes day 1. This reads
    /// ItemDataList after the delay, so CloseWindow must not run before the dialog opens.
    /// </summary>
    IEnumerator WaitOpenWindow()
    {
        yield return new WaitForSeconds(2f);
        RecieveWindow.TitleText = string.Format("{0}{1}日目報酬", LoginBonusName, (CheckTodayGetItem + 1).ToString());
        previewGetItemCount.text = "×" + ItemDataList[CheckTodayGetItem].Count.ToString();
        RecieveWindow.SetMessageText(0, string.Format("{0}を獲得しました", ItemDataList[CheckTodayGetItem].Name));
        previewGetItemIcon.sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(ItemDataList[CheckTodayGetItem].Path);
        RecieveWindow.Open(null, 0f, null);
    }
}
