/*
 * Runs the home screen. Two stacks stay paired: one holds screen states and the other holds each
 * state's visible-component flags. The top of the flag stack is written into the main, bot,
 * details and background animators, and the character and ring are moved to the positions of the
 * top state. Start runs startProgress once, which syncs server time, tutorial, save data and
 * purchases, then pushes the initial state and calls HomeInfoSync. HomeInfoSync fetches home data
 * and opens its popups one after another. Sub scenes sit on a separate stack, and closing one pops
 * one screen state. homeSycnFlag makes the next switch into the initial state fetch home data
 * again.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using Pb;

public class HomeSceneManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so callers that reach it before Awake or after the
    /// object is destroyed get null.
    /// </summary>
    public static HomeSceneManager instance;

    /// <summary>
    /// Only the Bot component flag is forwarded to these animators, under the enum value's name.
    /// </summary>
    [SerializeField] List<Animator> botAnimatorList = new List<Animator>();
    public Animator animator;
    [SerializeField] Animator characterDetailsAnimator;
    [SerializeField] Animator backgroundFogAnimator;
    [SerializeField] Animator BattleRoyalButtonAnimator;
    [SerializeField] Animator TicketAnimator;

    [SerializeField] CUIHome m_Home;
    [SerializeField] HomeSceneCharacterController characterController;
    public HomeSceneCharacterController CharacterController
    {
        get { return characterController; }
    }
    [SerializeField]
    public MoveToTargetController characterPositionController;
    [SerializeField] MoveToTargetController ringPositionController;
    [SerializeField] Animator HomeSceneBGPannel;

    [Space]
    [SerializeField] GameObject prologueMovieWindow;
    
    [Space]
    [SerializeField] CharacterUnlockPanel characterUnlockPanel;
    [SerializeField] StoryUnlockPanel storyUnlockPanel;

    [SerializeField] GameObject movieSelectionPanel;
    [SerializeField] GameObject menuPanel;

    [SerializeField] HeaderTitle headerTitle;

    [SerializeField] CUIHome home;
    [SerializeField] CUICmnMessageWin opendTreasureWindow;

    [SerializeField] RankRankingManager rankRankingWindowManager;

    [SerializeField] WeeklyRankRewardWindow rankRewardWindow;

    [SerializeField] GameObject homeRankChangeWindow;

    /// <summary>
    /// Set by returnToHomeScene and when the app resumes from pause, and cleared at the end of a
    /// successful HomeInfoSync. While it is set, ApplyState entering the initial state starts a new
    /// HomeInfoSync.
    /// </summary>
    private bool homeSycnFlag = false;
    /// <summary>
    /// True from Start until startProgress finishes. It stops ApplyState from starting a second
    /// HomeInfoSync or the auto-sleep coroutine while the first load is still running.
    /// </summary>
    private bool initSycnFlag = false;

    /// <summary>
    /// Created in Start, so addSubScene or UnLoadSubSceneDelay called before Start would hit a null
    /// stack.
    /// </summary>
    private Stack<HomeSubScene> subScene;
    private Scene homeScene;

    //ログインボーナスの表示Window
    private LoginBonusManager LoginBonusWindow;
    //ログインボーナスの表示枚数
    private int ShowBonusCount;

    /// <summary>
    /// Cleared and refilled from the response on each successful HomeInfoSync. GetBattleSchedule
    /// and InitNotification read from it.
    /// </summary>
    private List<PBPlayerInfoHomeResp.BattleSchedule> BattleSchedule = new List<PBPlayerInfoHomeResp.BattleSchedule>();

    private Transform _transform;
    /// <summary>
    /// Caches base.transform on first access and hides the inherited property, so later reads skip
    /// the engine lookup.
    /// </summary>
    public Transform transform
    {
        get
        {
            if (_transform == null)
            {
                _transform = base.transform;
            }
            return _transform;
        }
    }

    /// <summary>
    /// The two stacks are pushed and popped together, so the flags at the top of componentStack
    /// always belong to the state at the top of stateStack.
    /// </summary>
    private Stack<HomeSceneState> stateStack = new Stack<HomeSceneState>();
    private Stack<HomeSceneComponent> componentStack = new Stack<HomeSceneComponent>();

    /// <summary>
    /// Null until cachCurrentStatus first runs. Each call replaces it with a fresh list.
    /// </summary>
    public List<HomeSceneUIStatus> HomeStatusBeforeChange { get; private set; }
    
    public PBPlayerInfoHomeResp.BattleSchedule GetBattleSchedule(int index)
    {
        // Uses the same order as the latest server response. An index outside
        // 0..GetBattleScheduleCount()-1 makes the list indexer throw.
        return BattleSchedule[index];
    }

    public int GetBattleScheduleCount()
    {
        return BattleSchedule.Count;
    }

    [SerializeField] HomeSceneState _initial;
    public HomeSceneState initial { get { return _initial; } }

    [SerializeField] HomeSceneState _sleep;
    public HomeSceneState sleep { get { return _sleep; } }

    [SerializeField] HomeSceneState _gacha;
    public HomeSceneState gacha { get { return _gacha; } }
    

    /// <summary>
    /// Applies the top state to the scene: animator flags, sleep controller, an optional resync,
    /// character and ring positions, character visibility and the top background. It calls Peek on
    /// both stacks, so at least one state must already be pushed. immediate is passed only to the
    /// character visibility change.
    /// </summary>
    void ApplyState(bool immediate = false)
    {
        var state = stateStack.Peek();

        var topLeftOn = false;
        var topRightOn = false;
        
        // パラメータに反映
        Enum.GetValues(typeof(HomeSceneComponent)).Cast<HomeSceneComponent>().ToList().ForEach(x =>
        {
            // For each enum value, the animator bool with the same name as the value is set to
            // whether the top flag set contains that value. The Animator Controller therefore
            // needs one parameter per enum name.
            var name = x.ToString();
            var value = componentStack.Peek().HasFlag(x);
            animator.SetBool(name, value);

            // Bot
            if (x == HomeSceneComponent.Bot)
            {
                botAnimatorList.ForEach(y => y.SetBool(name, value));
            }

            // キャラクター詳細
            if (x == HomeSceneComponent.Details || x == HomeSceneComponent.DetailsVisible)
            {
                characterDetailsAnimator.SetBool(name, value);
            }

            if (x == HomeSceneComponent.HeaderTitle)
            {
                headerTitle.SetTitleVisible(value);
            }

            if (x == HomeSceneComponent.TopLeft)
            {
                topLeftOn = value;
            }

            if (x == HomeSceneComponent.TopRight)
            {
                topRightOn = value;
            }

            if (x == HomeSceneComponent.HomeButton)
            {
                if (CUIFundagePanel.instance != null)
                {
                    CUIFundagePanel.instance.SetButtonEnable(CUIFundagePanel.EButton.Home, value);
                }
            }
        });

        // Auto-sleep is allowed only while the top state is initial or sleep. Any pushed sub state
        // turns it off until a pop brings initial or sleep back.
        CMonoSingleton<HomeSceneSleepController>.Instance.enabled = (state == initial || state == sleep);

        // HomeSceneで状態が変更された場合の処理
        if (state == initial)
        {
            // A resync runs only after a return to home or a resume (homeSycnFlag), and never
            // during the first load, which already calls HomeInfoSync itself.
            if (homeSycnFlag && !initSycnFlag)
            {
                StartCoroutine(HomeInfoSync());
            }

            if (!initSycnFlag)
            {
                CMonoSingleton<HomeSceneSleepController>.Instance.StartCoroutine_AutoSleep();
            }
        }

        // Moves the character before its visibility is set, so the standby position is reached
        // whether or not the character is shown.
        applyCharacterPosition(state);

        // キャラクタースタンバイ表示
        characterController.setCharacterVisibility(state.characterVisible, immediate);
        // The top background panel stays on if either top corner group is visible. It turns off
        // only when both are hidden.
        HomeSceneBGPannel.SetBool(GameDef.HomeSceneTopBGParameter, topLeftOn || topRightOn);
    }

    /// <summary>
    /// When the state does not use positions, the character snaps to the standby offset and the
    /// ring snaps to zero. Otherwise both move toward targets, and the character's target is
    /// shifted by the standby offset. For example, state position (1,0,0) with offset (0,-0.5,0)
    /// gives a target of (1,-0.5,0).
    /// </summary>
    void applyCharacterPosition(HomeSceneState state)
    {
        var characterOffset = characterController.CharacterStandbyPosition;
        if (!state.UseCharacterPosition)
        {
            characterPositionController.ResetPosition(characterOffset);
            ringPositionController.ResetPosition(Vector3.zero);
            return;
        }

        if (null != characterController.currentCharacter)
        {
            // Raises the sway strength to 2 for the length of the move. It is restored after
            // MovingPeriod seconds by the delayed call below.
            characterController.currentCharacter.SetYureStrength(2f);
        }

        characterPositionController.moveToTarget(state.CharacterPosition + characterOffset);    // キャラクターとオブジェクトの図の位置関係が異なるため調整追加
        if (null != characterController.currentCharacter)
        {
            // The reset is bound to the character that is current now. If the character is
            // replaced before the delay ends, the reset still targets the old one.
            this.DelayAction(characterPositionController.MovingPeriod, characterController.currentCharacter.ResetYureStrength);
        }

        ringPositionController.moveToTarget(state.RingPosition);
    }

    /// <summary>
    /// Pushes the state and its showComponent flags as a pair, then applies them. The pushed flags
    /// are the state's own set and are not combined with the flags below.
    /// </summary>
    void ChangeState(HomeSceneState state)
    {
        var component = componentStack.Count > 0 ? componentStack.Peek() : HomeSceneComponent.None;
        var backGround = state.showComponent;
        component |= backGround;
        componentStack.Push(state.showComponent);
        stateStack.Push(state);
        ApplyState();
    }

    /// <summary>
    /// With clearStack, both stacks are emptied and the state becomes the only entry, whatever was
    /// there before. Without it, the change is refused only when going from sleep to sleep. Any
    /// other request made while sleep is on top pops the sleep state instead of pushing the new
    /// one, so sleep never has another state stacked over it.
    /// </summary>
    public bool TryChangeState(HomeSceneState state, bool clearStack = false)
    {
        if (clearStack)
        {
            // スタックを破棄して、状態を変更する
            stateStack.Clear();
            // Both stacks must be cleared together so the pairing between states and flags holds.
            componentStack.Clear();

            ChangeState(state);

            return true;
        }
        else
        {
            // 現在のスタックが変更できない状態
            if (!CanChangeState(state))
            {
                // Only the case of sleep on top with sleep requested ends here, leaving the stacks
                // unchanged.
                return false;
            }

            // スリープからステートの変更は、スリープのステートを戻す（重ならない様に）
            if (stateStack.Peek() == sleep)
            {
                // Returns the result of the pop. The requested state is not pushed, so a second
                // call is needed to enter it.
                return TryChangeStateBack();
            }

            // 状態を変更する
            ChangeState(state);

            return true;
        }
    }

    /// <summary>
    /// Returns false only when all three conditions hold: there is a state, the top is sleep, and
    /// the target is sleep. For example, top sleep with target initial gives true from the third
    /// condition.
    /// </summary>
    bool CanChangeState(HomeSceneState state)
    {
        return stateStack.Count == 0 ||     // 状態が一度も変更してない
            stateStack.Peek() != sleep ||   // 現在のスタックがスリープではない
            state != sleep;                 // 変更先の状態がスリープではない
    }

    /// <summary>
    /// Never removes the bottom state. With one entry or none it returns false and leaves the
    /// stacks as they are, so the screen always keeps a base state to apply.
    /// </summary>
    public bool TryChangeStateBack(bool Immeditate = false)
    {
        if (stateStack.Count <= 1)
        {
            return false;
        }

        stateStack.Pop();
        componentStack.Pop();

        ApplyState(Immeditate);

        return true;
    }

    void Awake()
    {
        CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true; //ホームに来る画面で必ずオフラインにしよう
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }
    /// <summary>
    /// Reads the home scene handle so the active scene can return to it after sub scenes close.
    /// Initial sync is marked as running before the load coroutine starts.
    /// </summary>
    void Start()
    {
        homeScene = SceneManager.GetSceneByName(GameDef.HomeSceneName);

        subScene = new Stack<HomeSubScene>();
        
        // Saves the object's starting position, which RefreshInitPosition later gives to the
        // initial and sleep states as their character position.
        startPosition = transform.position;
        
        Input.multiTouchEnabled = false;

        initSycnFlag = true;
        
        StartCoroutine(startProgress());
    }

    public void BackStackReset()
    {
        m_Home.InitBackKeyHistory();
    }

    /// <summary>
    /// Takes a snapshot of the main animator's bools, one per HomeSceneAnimationProperty value,
    /// read by the value's name. Each name must exist as an animator parameter.
    /// </summary>
    public void cachCurrentStatus()
    {
        HomeStatusBeforeChange = new List<HomeSceneUIStatus>();
        var enumValues = Enum.GetValues(typeof(HomeSceneAnimationProperty));
        for (int i = 0; i < enumValues.Length; i++)
        {
            HomeSceneAnimationProperty enumProperty = (HomeSceneAnimationProperty)enumValues.GetValue(i);
            HomeSceneUIStatus statusData = new HomeSceneUIStatus(enumProperty, animator.GetBool(enumProperty.ToString()));
            HomeStatusBeforeChange.Add(statusData);
        }
    }

    /// <summary>
    /// Each step waits for the one before it: cache clear, server time, tutorial (which may play a
    /// movie and a weapon choice), save data, viewed-list sync and pawn creation. After that, the
    /// initial state is pushed and the rest of the load runs.
    /// </summary>
    private IEnumerator startProgress()
    {
        CMonoSingleton<CNetworkManager>.Instance.ClearCache();

        yield return CMonoSingleton<CWebRequestManager>.Instance.ServerTimeSync();

        yield return StartCoroutine(TutorialCheckSync());
        yield return StartCoroutine(CMonoSingleton<CSaveDataManager>.Instance.ServerSyncC());

        yield return StartCoroutine(CMonoSingleton<CSaveDataManager>.Instance.UserData.ViewedListSync());

        yield return StartCoroutine(characterController.InstantiateEventPlayerPawnCoroutine());
        // Positions are refreshed after the pawn exists and before the initial state is pushed, so
        // applyCharacterPosition uses the saved start position.
        RefreshInitPosition();
        yield return null;

        // 状態を初期化する
        ChangeState(initial);
        // The push just before this enabled the sleep controller because the state is initial. It
        // is switched off here until HomeInfoSync finishes and switches it back on.
        CMonoSingleton<HomeSceneSleepController>.Instance.enabled = false;

        //サウンド
        CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.OutGame_Menu);

        yield return StartCoroutine(IAPInitCroutine());
        yield return StartCoroutine(HomeInfoSync());

        CMonoSingleton<CNetworkManager>.Instance.ClearInviteInfo();
        // After this point, ApplyState entering the initial state may start resyncs and
        // auto-sleep.
        initSycnFlag = false;
    }

    /// <summary>
    /// Polls once per frame until the purchaser callback moves the state out of Initializing. A
    /// failure is only logged, and the pending-purchase check still runs.
    /// </summary>
    private IEnumerator IAPInitCroutine()
    {
        var purchaserState = Purchaser.InitializeState.Initializing;
        CMonoSingleton<Purchaser>.Instance.Initialize((state)=>
        {
            Debug.Log("Initialize finish == " + state);
            purchaserState = state;
        });

        while (purchaserState == Purchaser.InitializeState.Initializing)
        {
            yield return null;
        }

        if (purchaserState == Purchaser.InitializeState.Failure)
        {
            Debug.LogError("purchaserState ==== "+ purchaserState);
        }

        Debug.Log("Check Pending == ");
        UnityEngine.Purchasing.Product[] list = CMonoSingleton<Purchaser>.Instance.GetPendingProducts();
        // Pending purchases are handled only when the list is non-null and non-empty. The fundage
        // panel resyncs with the server once they are processed.
        if (list != null && list.Length > 0)
        {
            yield return CMonoSingleton<Purchaser>.Instance.CheckPendingItems(() =>
            {
                CUIFundagePanel.instance.ServerSync(false);
            });
        }
    }

    /// <summary>
    /// Rebuilds the event player pawn. When the coroutine finishes, it applies the requested
    /// visibility at once, with no fade.
    /// </summary>
    public void ReInstantiateEventPlayerPawn(bool visible = true)
    {
        StartCoroutine(characterController.InstantiateEventPlayerPawnCoroutine(() => 
        {
            characterController.setCharacterVisibility(visible, true);
        }));
    }

    Vector3 startPosition;
    /// <summary>
    /// Both the initial and sleep states place the character at the saved start position.
    /// </summary>
    public void RefreshInitPosition()
    {
        _initial.SetCharacterPosition(startPosition);
        _sleep.SetCharacterPosition(startPosition);
    }

    public void addSubScene(HomeSubScene subs)
    {
        subScene.Push(subs);
    }

    /// <summary>
    /// Disables the back key and the event system first, so no input reaches the closing scene
    /// during the delay. unloadSubScene and its coroutine turn them back on.
    /// </summary>
    public void UnLoadSubSceneDelay(float delay)
    {
        if (subScene.Count <= 0)
        {
            return;
        }
        BackKeyContoroller.Instance.DisableBackKey();
        EventSystemController.enabled = false;
        this.DelayAction(delay, unloadSubScene);
    }

    /// <summary>
    /// Pops the closing scene, makes the sub scene below it active (or the home scene if none is
    /// left), pops one screen state, destroys the closing scene's objects, and then unloads the
    /// scene itself.
    /// </summary>
    private void unloadSubScene()
    {
        if (subScene.Count <= 0)
        {
            return;
        }

        var closing = subScene.Pop();

        var current = homeScene;
        // Reads the next sub scene by popping it and pushing it back, so the stack is unchanged.
        if (0 < subScene.Count)
        {
            var prev = subScene.Pop();
            current = SceneManager.GetSceneByName(prev.SceneName);
            subScene.Push(prev);
        }
        SceneManager.SetActiveScene(current);

        BackKeyContoroller.Instance.EnableBackKey();

        var name = closing.SceneName;

        // One state is popped per closed sub scene. The state stack stays in step with the sub
        // scene stack only if each sub scene pushed exactly one state.
        TryChangeStateBack();
        closing.destroySceneObjects();

        StartCoroutine(unloadSceneCoroutine(name));
    }

    /// <summary>
    /// The event system comes back only after the unload call, so taps cannot land on half-removed
    /// objects.
    /// </summary>
    private IEnumerator unloadSceneCoroutine(string nam)
    {
        yield return 0.3f;
        SceneManager.UnloadScene(nam);
        Resources.UnloadUnusedAssets();
        EventSystemController.enabled = true;
    }

    /// <summary>
    /// The stacks are reset to the initial state right away, while the sub scenes unload after the
    /// delay. Their later TryChangeStateBack calls then find a single entry and do nothing. The
    /// flag is set before the state change, so ApplyState starts HomeInfoSync unless the first load
    /// is still running.
    /// </summary>
    public void returnToHomeScene(float delay = 0f)
    {
        this.DelayAction(delay, unloadAllSubScene);

        homeSycnFlag = true;

        BackStackReset();

        TryChangeState(initial, true);
    }

    /// <summary>
    /// The count is read before the loop because each unloadSubScene call pops from the stack.
    /// </summary>
    private void unloadAllSubScene()
    {
        var loop = subScene.Count;
        for (int c = 0; c < loop; c++)
        {
            unloadSubScene();
        }

        subScene.Clear();
    }
    
    /// <summary>
    /// Returns at once if the tutorial is already complete. Otherwise it clears the stacks to the
    /// gacha state, plays the movie if there is one, waits for a weapon choice, and reports that
    /// choice to the server. It then fades out and resets the stacks to the initial state.
    /// </summary>
    private IEnumerator TutorialCheckSync(UnityEngine.Events.UnityAction i_Action = null)
    {
        CUserTutorialData tutorialData = new CUserTutorialData(CMonoSingleton<CSaveDataManager>.Instance.UserData.GetTutorialData());

        if (tutorialData.IsFinished(ETutorialStep.Complete))
        {
            yield break;
        }

        BackKeyContoroller.Instance.DisableBackKey();

        TryChangeState(instance.gacha, true);

        bool moviePlaying = true;
        // BGM is stopped only when a movie window exists. The waits and fade-in below run in both
        // cases.
        MoviePlayWindow movie = MoviePlayWindow.GetInstance(gameObject.transform);
        if(movie != null)
        {
            CMonoSingleton<CAdxManager>.Instance.StopBGM();
        }
        yield return new WaitForSeconds(2.0f);
        yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(0.25f);

        if (movie != null)
        {
            movie.PlayMovie(() => { moviePlaying = false; }, true);
            while (moviePlaying)
            {
                yield return null;
            }

            yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.Black, 0.25f);
            movie.gameObject.SetActive(false);
            DestroyImmediate(movie.gameObject);

            CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.OutGame_Menu);
            yield return new WaitForSeconds(0.5f);
            yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(0.25f);
        }

        TutorialSelectWeaponWindow win = TutorialSelectWeaponWindow.GetInstance(transform);
        // The server response marks the tutorial complete locally. The window closes only after
        // the follow-up window is confirmed, which ends the wait loop below.
        win.Open((id) =>
            {
                Pb.PBUpdateTutorial request_data = new Pb.PBUpdateTutorial(1000);
                request_data.ServiceWeaponId = id;

                CMonoSingleton<CWebRequestManager>.Instance.Send(request_data, this, (i_Result, i_pbRespObj) =>
                {
                    tutorialData.SetFinish(ETutorialStep.Complete, false);
                    FoxLTVManager.SendLtvEvent(FoxLTVManager.LTVPoint.TutorialComp);
                    win.OpenAfterSelectWindow(() => { win.Close(); });

                }, EWebSockSelect.Request);

                return;
            });

        while (win.isOpen)
        {
            yield return null;
        }

        BackKeyContoroller.Instance.EnableBackKey();
        yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.NowLoading);
        // Clears the stacks again so that nothing pushed during the tutorial stays under the
        // initial state.
        TryChangeState(initial, true);

        yield return null;
    }

    /// <summary>
    /// Sends the home info request and polls every RespWaitTime seconds until the result is no
    /// longer Connecting. It then updates stickers, banners, schedules, rank and notifications,
    /// fades in, and runs its popups one at a time. Each popup waits for its window to close before
    /// the next one starts.
    /// </summary>
    IEnumerator HomeInfoSync(UnityEngine.Events.UnityAction i_Action = null)
    {
        PBPlayerInfoHome request_data = new PBPlayerInfoHome();
        PBPlayerInfoHomeResp respons_data = null;
        EWebSockResult result_data = EWebSockResult.Connecting;

        // ホーム画面の情報取得通信
        CMonoSingleton<CWebSocketManager>.Instance.Send(request_data, this, (i_Result, i_pbRespObj) =>
        {
            // The callback stores the response. A response of any other type becomes null through
            // the as cast, and the failure check below catches it.
            result_data = i_Result;
            respons_data = i_pbRespObj as PBPlayerInfoHomeResp;

        }, EWebSockSelect.Request);

        // 通知欄上書き(nullを設定して変数初期化)
        m_Home.ResetInfomationMessage(string.Empty);

        while (result_data == EWebSockResult.Connecting)
        {
            yield return new WaitForSeconds(CMonoSingleton<CWebSocketManager>.Instance.RespWaitTime);
        }

        // 通信に失敗
        if (result_data != EWebSockResult.Success || respons_data.CheckNull() || respons_data.status == PBPlayerInfoHomeResp.Status.FAILURE)
        {
            // A failed send, a null response or a FAILURE status shows an error window whose OK
            // button loads the title scene. The method then stops before homeSycnFlag is cleared.
            string PopupText = "通信に失敗しました。\nタイトル画面に戻ります。";
            CUICmnMessageWin cmnMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
            // If the shared message window is already visible, no second error is shown and the
            // method still stops.
            if (!cmnMsgWin.IsVisible)
            {
                cmnMsgWin.TitleText = "通信エラー";
                cmnMsgWin.SetMessageText(0, PopupText);

                cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                cmnMsgWin.OnButtonClickCallback = delegate (int buttonId)
                {
                    cmnMsgWin.Close(() =>
                    {
                        cmnMsgWin.IsVisible = false;
                        CMonoSingleton<CSystemManager>.Instance.LoadScenes(new List<string> { "title" });
                    });
                };

                cmnMsgWin.Open();
            }

            yield break;
        }

        // トレジャー、ミッションのステッカー更新
        m_Home.SetTreasureSticker(respons_data.TreasureTotalCount);
        m_Home.SetMissionSticker(respons_data.MissionCount);
        m_Home.SetReceivingBoxSticker(respons_data.RewardCount);

        // Stops the previous information coroutine, so only one started here runs after repeated
        // syncs.
        if(runningTextcourine != null)
        {
            StopCoroutine(runningTextcourine);
        }
        runningTextcourine = StartCoroutine(m_Home.InformationCoroutine(respons_data));

        m_Home.SetBanner(respons_data);

        BattleSchedule.Clear();
        // The list is cleared first, so schedules that are gone from the response do not stay in
        // the list.
        foreach (PBPlayerInfoHomeResp.BattleSchedule battleEvent in respons_data.Schedule)
        {
            BattleSchedule.Add(battleEvent);
        }

        bool isOpen = false;

        if (BattleSchedule.Count > 0)
        {
            for (int i = 0; i < BattleSchedule.Count; i++)
            {
                PBPlayerInfoHomeResp.BattleSchedule scheduleValue = instance.GetBattleSchedule(i);
                DateTime NowDate = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
                // StartDate and EndDate are read as UTC tick counts. A schedule counts as open
                // when start <= now < end. For example, a schedule ending exactly at now is
                // already closed.
                DateTime startDate = new DateTime(scheduleValue.StartDate, DateTimeKind.Utc);
                DateTime endDate = new DateTime(scheduleValue.EndDate, DateTimeKind.Utc);

                if (NowDate >= startDate && NowDate < endDate)
                {
                    isOpen = true;
                    break;
                }
            }
        }

        // The battle royale button shows as enabled if at least one schedule is open now.
        BattleRoyalButtonAnimator.SetBool(anim_matchingEnabled, isOpen);

        CMonoSingleton<NotificationManager>.Instance.InitNotification(BattleSchedule);

        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetPlayerRank(respons_data.PlayerRank);
        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetPlayerRate(respons_data.PlayerRate);

        CUIFundagePanel.instance.SetPlayerRank(respons_data.PlayerRank);

        // 全処理終了後
        yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(); // フェードイン

        // ログインボーナス表示確認
        if (IsInitialState())
        {
            // Each popup below that checks IsInitialState is skipped if the user has moved to
            // another state while earlier popups were open.
            yield return OpenLoginBonusWindow(respons_data);
        }

        // キャラクターロック解除パネル表示
        if (IsInitialState())
        {
            // Shown only when at least one owned character has not been viewed yet.
            yield return OpenCharacterUnlockPanel();
        }

        //順位変動演出
        yield return OpenRankChangeWindow(respons_data);

        //週間ランキング報酬開封
        if (respons_data.RankReward != null)
        {
            // The rank reward runs whenever the response has one, whatever the current state. Its
            // OK button closes it, and CloseCheck waits for that.
            rankRewardWindow.SetData(respons_data.RankReward);
            rankRewardWindow.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
            rankRewardWindow.OnButtonClickCallback = buttonId =>
            {
                rankRewardWindow.Close(null);
            };
            rankRewardWindow.Open();
            yield return rankRewardWindow.CloseCheck();
        }

        // 修理完了ウィンドウ表示確認
        if (IsInitialState())
        {
            yield return OpenRepairedWeaponList(respons_data);
        }

        // レビューウィンドウ
        if (IsInitialState())
        {
            yield return OpenReviewWindow(respons_data);
        }

        // The information sticker is updated even when the information popup itself is skipped.
        home.SetInfomationSticker(respons_data.InfomationCount);

        // お知らせ確認
        if (IsInitialState())
        {
            yield return home.OpenInfomation(respons_data.IsNewInfo);
        }
         
        // 宝箱確認
        bool isOpened = CMonoSingleton<CSaveDataManager>.Instance.UserData.EnableNowOpenTreasureBox();
        // The local open flag is set before the prompt, so later syncs do not prompt again while
        // that flag stays set.
        if (respons_data.TreasureOpenedCount > 0 && !isOpened)
        {
            CMonoSingleton<CSaveDataManager>.Instance.UserData.SetTreasureBoxOpen(true);
            yield return OpenedTreasureBox();
        }

        // The ticket hint is shown only when the gacha first view is not recorded and at least one
        // gacha ticket is held. The error callback does nothing.
        SingletonBase<GachaDataManager>.Instance.InitializeData(
            () =>
            {
                bool isViewed = CMonoSingleton<CSaveDataManager>.Instance.UserData.IsViewedFirstCheckOnly(ETutorialFirstView.Gacha);
                bool showTicket = !isViewed && CMonoSingleton<CSaveDataManager>.Instance.UserData.GetTotalGachaTicketCount() > 0;

                TicketAnimator.SetBool(anim_Gacha, showTicket);
            },
            () => {}, this);

        // Reached only when the sync succeeded. Auto-sleep is allowed again from here on.
        homeSycnFlag = false;
        CMonoSingleton<HomeSceneSleepController>.Instance.enabled = true;
    }

    /// <summary>
    /// Peek throws if no state has been pushed, so this can be called only after the first
    /// ChangeState.
    /// </summary>
    public bool IsInitialState()
    {
        var state = stateStack.Peek();
        return state == initial;
    }

    /// <summary>
    /// Hashes are computed once. The Tutorial parameter drives the gacha ticket hint.
    /// </summary>
    private static readonly int anim_matchingEnabled = Animator.StringToHash("MatchingEnabled");
    private static readonly int anim_Gacha = Animator.StringToHash("Tutorial");

    /// <summary>
    /// Shows a prompt with OK and Cancel. OK (button 0) pushes a temporary state with header, top
    /// right and home button, a hidden character and no repositioning, then opens the treasure
    /// list. The coroutine ends once the window is no longer active and enabled.
    /// </summary>
    public IEnumerator OpenedTreasureBox()
    {
        opendTreasureWindow.TitleText = "開封できる宝箱があります";
        opendTreasureWindow.SetMessageText(0, string.Empty);

        // WindowOnButtonClickCallBack
        opendTreasureWindow.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
        // The back history action closes the window with no callback, so the back key acts like
        // cancel.
        BackHistoryManager.Instance.AddAction(() => { opendTreasureWindow.Close(null); });
        opendTreasureWindow.OnButtonClickCallback = buttonId =>
        {
            opendTreasureWindow.Close(() =>
            {
                if (buttonId == 0)
                {
                    HomeSceneState state = new HomeSceneState();
                    state.characterVisible = false;
                    state.UseCharacterPosition = false;
                    state.SetShowComponentList(HomeSceneComponent.HeaderTitle);
                    state.SetShowComponentList(HomeSceneComponent.TopRight);
                    state.SetShowComponentList(HomeSceneComponent.HomeButton);
                    instance.TryChangeState(state);
                    instance.SetHeaderTitle("宝箱");

                    OpenTreasurePopup();
                }
            });
        };
        opendTreasureWindow.Open();

        while (opendTreasureWindow.isActiveAndEnabled)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Rebuilds all local notifications: one per battle start, stamina if it is below max, one for
    /// each weapon whose repair ends after now, and treasure boxes from a separate server request.
    /// </summary>
    public void InitNotification()
    {
        CMonoSingleton<NotificationManager>.Instance.RemoveAllNotifications();
        //バトルロイヤルのスケジュールごとの通知を登録する
        foreach (PBPlayerInfoHomeResp.BattleSchedule battleSchedule in BattleSchedule)
        {
            CMonoSingleton<NotificationManager>.Instance.SetBattleNotifications(new DateTime(battleSchedule.StartDate, DateTimeKind.Utc));
        }
        //スタミナ通知
        var recoverDate = CMonoSingleton<CSaveDataManager>.Instance.UserData.StaminaRecoverDate;
        var stamina = CMonoSingleton<CSaveDataManager>.Instance.UserData.Stamina;
        var maxStamina = CMonoSingleton<CSaveDataManager>.Instance.UserData.MaxStamina;
        // For example, 5/10 stamina schedules a notification at the recover date, while 10/10
        // schedules none.
        if (stamina < maxStamina)
        {
            CMonoSingleton<NotificationManager>.Instance.SetEnergyNotifications(recoverDate);
        }
        //武器修理通知
        CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachWeaponData((data) =>
        {
            if (CMonoSingleton<CWebRequestManager>.Instance.NowTime < data.RepairEndDate)
            {
                CMonoSingleton<NotificationManager>.Instance.SetRepairNotifications(data.Def.Name, data.RepairEndDate);
            }
            return true;
        });

        // 宝箱 QOL=555
        GetTreasureList();
    }

    /// <summary>
    /// Sends a fire-and-forget request. Error, timeout or a null response leaves the treasure
    /// notifications unset, and FAILURE does nothing.
    /// </summary>
    public void GetTreasureList()
    {
        // 通知の取得
        PBTreasureList request_data = new PBTreasureList();

        CMonoSingleton<CWebSocketManager>.Instance.Send(request_data, this, (i_Result, i_pbRespObj) =>
        {
            PBTreasureListResp respons_data = i_pbRespObj as PBTreasureListResp;

            if (i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout || respons_data.IsNull())
            {
                // エラー
                return;
            }

            switch (respons_data.status)
            {
                case PBTreasureListResp.Status.SUCCESS:
                    for (int i = 0; i < respons_data.TreasureBoxes.Count; i++)
                    {
                        DateTime beginDate = new DateTime(respons_data.TreasureBoxes[i].OpenBeginDate, DateTimeKind.Utc);
                        // The box opens OpenTime seconds after its UTC tick start. For example, a
                        // start at 12:00 with an OpenTime of 3600 gives 13:00, which is scheduled
                        // only if it is still ahead of server time.
                        DateTime endDate = beginDate.AddSeconds(respons_data.TreasureBoxes[i].OpenTime);

                        if (CMonoSingleton<CWebRequestManager>.Instance.NowTime < endDate)
                        {
                            CMonoSingleton<NotificationManager>.Instance.SetTresureNotifications(endDate);
                        }
                    }
                    break;
                case PBTreasureListResp.Status.FAILURE:
                    break;
            }
        }, EWebSockSelect.Request);
    }

    private IEnumerator OpenLoginBonusWindow(PBPlayerInfoHomeResp pbResp)
    {
        if (pbResp.LoginBonusList.Count <= 0)
        {
            yield break;
        }

        // Counts entries with no items and waits one frame for each. If every entry is empty, no
        // window opens.
        int zeroCount = 0;
        for (int i = 0; i < pbResp.LoginBonusList.Count; i++)
        {
            if (pbResp.LoginBonusList[i].ItemList.Count <= 0)
            {
                zeroCount++;
                yield return null;
            }
        }

        if (zeroCount == pbResp.LoginBonusList.Count)
        {
            yield break;
        }

        //ログインボーナスは一括で表示を行う為、Window表示時の引数はありません
        LoginBonusWindow = LoginBonusManager.GetInstance(transform);
        ShowBonusCount = 0;

        // One action per bonus entry, entries with no items included. Each action reads
        // ShowBonusCount rather than the loop index, so every call shows the next entry in order
        // and then advances the counter. For example, with three entries, the first call shows
        // entry 0 and the second shows entry 1.
        for (int colum = 0; colum < pbResp.LoginBonusList.Count; colum++)
        {
            UnityEvent AddItem = new UnityEvent();

            void action()
            {
                List<PBPlayerInfoHomeResp.LoginBonusData.ItemData> pbItemDataList = pbResp.LoginBonusList[ShowBonusCount].ItemList;

                foreach (PBPlayerInfoHomeResp.LoginBonusData.ItemData itemData in pbItemDataList)
                {
                    LoginBonusWindow.SetData(itemData);
                }

                LoginBonusWindow.SetBonusTypeWithTitle(pbResp.LoginBonusList[ShowBonusCount].Type, pbResp.LoginBonusList[ShowBonusCount].BonusTitle);
                LoginBonusWindow.SetDataIntoIcon();
                LoginBonusWindow.OpenWindow();
                ShowBonusCount++;
            }

            AddItem.AddListener(action);
            LoginBonusWindow.SetAction(AddItem);
        }

        bool windowOpen = true;
        UnityEvent closeEvent = new UnityEvent();
        closeEvent.AddListener(() => { windowOpen = false; });
        // The loop below waits until the window's close event runs.
        LoginBonusWindow.FirstOpenWindow(closeEvent);

        while (windowOpen)
        {
            yield return null;
        }
    }

    IEnumerator OpenRankChangeWindow(PBPlayerInfoHomeResp pbResp)
    {
        int prevRank = pbResp.PrevPlayerRank;
        int afterRank = pbResp.PlayerRank;

        // Skipped when there is no previous rank (zero or less) or the rank did not change. For
        // example, a previous rank of 0 and a current rank of 5 shows nothing.
        if (prevRank <= 0 || prevRank == afterRank)
        {
            yield break;
        }

        var obj = GameObject.Instantiate(homeRankChangeWindow, transform);
        obj.SetActive(false);

        HomeRankChangeWindow window = obj.GetComponent<HomeRankChangeWindow>();
        if (window == null)
        {
            yield break;
        }

        bool windowOpen = true;
        window.OpenHomeRankChangeWindow(prevRank, afterRank, () => windowOpen = false);

        while (windowOpen)
        {
            yield return null;
        }
    }

    IEnumerator OpenCharacterUnlockPanel()
    {
        bool windowOpen = true;

        List<ICharacterDef> charaDefList = new List<ICharacterDef>();

        CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachCharacterData(x =>
        {
            if (!CMonoSingleton<CSaveDataManager>.Instance.UserData.IsCharacterViewd(x.Def.Id))
            {
                charaDefList.Add(CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(x.Def.Id));
            }

            return true;
        });

        // The collected list is used only for its count here. If it is not empty, the story panel
        // opens first and then the character unlock panel, whose close ends the wait.
        if (0 < charaDefList.Count)
        {
            List<string> storyList;
            storyList = new List<string>() { GameDef.UnlockCharacter };
            storyUnlockPanel.Open(storyList, delegate ()
            {
                characterUnlockPanel.Open(() => { windowOpen = false; });
            });
        }
        else
        {
            windowOpen = false;
        }
        while (windowOpen)
        {
            yield return null;
        }
    }

    IEnumerator OpenReviewWindow(PBPlayerInfoHomeResp pbResp)
    {
        if (pbResp.ReviewPopup)
        {
            bool windowOpen = true;
            m_Home.OpenReviewPopup(() => windowOpen = false);
            while (windowOpen)
            {
                yield return null;
            }
        }
    }

    IEnumerator OpenRepairedWeaponList(PBPlayerInfoHomeResp pbResp)
    {
        // Opens only for a non-null, non-empty list. Any selection callback from the window ends
        // the wait.
        if (pbResp.RepairedWeaponIds != null && pbResp.RepairedWeaponIds.Count > 0)
        {
            bool windowOpen = true;
            WeaponListWindow win = WeaponListWindow.GetInstance(transform);
            win.OpenWithId(pbResp.RepairedWeaponIds, (id) => windowOpen = false);
            while (windowOpen)
            {
                yield return null;
            }
        }
    }

    private Coroutine runningTextcourine;

    /// <summary>
    /// Sleep is turned off, and the list opens 0.25 seconds later. Both the home return button and
    /// the back key close it. Only the back key path pops the screen state and turns sleep back on.
    /// </summary>
    public void OpenTreasurePopup()
    {
        CMonoSingleton<HomeSceneSleepController>.Instance.enabled = false;

        this.DelayAction(0.25f, () =>
        {
            TreasureBoxList Win = TreasureBoxList.GetInstance(transform);

            if (CUIFundagePanel.instance != null)
            {
                // The home return path closes the list and clears the home button handler. It
                // leaves the screen state and the sleep controller unchanged.
                CUIFundagePanel.instance.HomeReturnButton.RegisterReturnEvent(new UnityAction(() =>
                {
                    Win.Close();
                    ClearHomeButtonEvents();
                }));
            }

            BackHistoryManager.Instance.AddAction(() =>
            {
                CUIFundagePanel.instance.HomeReturnButton.RemoveAllReturnEvent();
                Win.Close();

                TryChangeStateBack();
                CMonoSingleton<HomeSceneSleepController>.Instance.enabled = true;
            });
        });
    }

    /// <summary>
    /// The back key hides the window instead of destroying it, pops the screen state and turns
    /// sleep back on.
    /// </summary>
    public void OpenCooperationWindow()
    {
        CooperationWindow Win = CooperationWindow.GetInstance(transform);

        BackHistoryManager.Instance.AddAction(() =>
        {
            Win.gameObject.SetActive(false);

            TryChangeStateBack();
            CMonoSingleton<HomeSceneSleepController>.Instance.enabled = true;
        });
    }

    public void SetTreasureSticker(int cnt)
    {
        m_Home.SetTreasureSticker(cnt);
    }

    public void SetMissionSticker(int cnt)
    {
        m_Home.SetMissionSticker(cnt);
    }
    public void ChangeMissionSticker(int diff)
    {
        m_Home.ChangeMissionSticker(diff);
    }

    public void SetReceivingBoxSticker(int cnt)
    {
        m_Home.SetReceivingBoxSticker(cnt);
    }

    /// <summary>
    /// Swaps the menu panel for the gallery panel. The back history action reverses the swap.
    /// </summary>
    public void OpenMoviePanel()
    {
        menuPanel.SetActive(false);
        home.SetMenuWindowLabel("ＧＡＬＬＥＲＹ");
        movieSelectionPanel.SetActive(true);

        BackHistoryManager.Instance.AddAction(() =>
        {
            home.SetMenuWindowLabel("ＭＥＮＵ");
            movieSelectionPanel.SetActive(false);
            menuPanel.SetActive(true);
        });
    }
    /// <summary>
    /// Puts the sub menu back to its default: the menu label and menu panel are shown and the
    /// gallery is hidden.
    /// </summary>
    public void SubMenuInit()
    {
        home.SetMenuWindowLabel("ＭＥＮＵ");
        menuPanel.SetActive(true);
        movieSelectionPanel.SetActive(false);
    }

    public void PlayPrologue()
    {
        StartCoroutine(MovieCoroutine(true));
    }
    public void PlayOpening()
    {
        StartCoroutine(MovieCoroutine(false));
    }

    /// <summary>
    /// Runs the latest back history action, which for the gallery is the reverse swap added by
    /// OpenMoviePanel.
    /// </summary>
    public void CloseMoviePanel()
    {
        BackHistoryManager.Instance.InvokeAction();
    }

    void ClearHomeButtonEvents()
    {
        if (CUIFundagePanel.instance != null)
        {
            CUIFundagePanel.instance.OnHomeButtonClick = null;
        }
    }

    /// <summary>
    /// Fades to black, pushes the gacha state, disables the back key and plays the prologue or the
    /// opening movie. It then restores the BGM, pops the state, fades back in and enables the back
    /// key again.
    /// </summary>
    public IEnumerator MovieCoroutine(bool isPrologue = false)
    {
        yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.Black);
        
        // 状態を一時的に変更する
        TryChangeState(instance.gacha, false);

        BackKeyContoroller.Instance.DisableBackKey();

        if (isPrologue)
        {
            movieSelectionPanel.SetActive(false);
            yield return new WaitForSeconds(2f);
            CMonoSingleton<CAdxManager>.Instance.StopBGM();
            prologueMovieWindow.SetActive(true);
            yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn();

            CGameInfo_Prologue prologueScript = prologueMovieWindow.gameObject.GetComponent<CGameInfo_Prologue>();
            // Waits for the prologue to start and then to end, so a movie that has not started yet
            // is not taken as finished.
            while (!prologueScript.IsMovieStarted)
            {
                yield return null;
            }
            while (!prologueScript.IsMovieEnded)
            {
                yield return null;
            }

            yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.Black);
            prologueMovieWindow.SetActive(false);
            movieSelectionPanel.SetActive(true);
        }
        else //とりあえずムービー表示
        {
            // With no movie window, this branch only waits and fades, then continues to the shared
            // clean-up below.
            MoviePlayWindow movie = MoviePlayWindow.GetInstance(gameObject.transform);
            if (movie != null)
            {
                CMonoSingleton<CAdxManager>.Instance.StopBGM();
            }
            yield return new WaitForSeconds(2f);
            yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn();

            if (movie != null)
            {
                bool moviePlaying = true;
                movie.PlayMovie(() => { moviePlaying = false; }, true);
                while (moviePlaying)
                {
                    yield return null;
                }

                yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.Black);
                movie.gameObject.SetActive(false);
                DestroyImmediate(movie.gameObject);
            }
        }

        CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.OutGame_Menu);

        // Pops the state pushed at the start. When that push was refused or turned into a pop,
        // this call removes a different entry.
        TryChangeStateBack();
        yield return new WaitForSeconds(2f);
        yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn();
        BackKeyContoroller.Instance.EnableBackKey();

    }

    public void SetHeaderTitle(string title)
    {
        headerTitle.SetTitle(title);
    }

    public void SetHeaderTitleReturnButtonEnable(bool inEnable)
    {
        headerTitle.SetEnableBackButton(inEnable);
    }

    void OnApplicationPause(bool i_bPauseStatus)
    {
        // Only a resume (false) sets the flag, so the next switch into the initial state fetches
        // home data again.
        if (!i_bPauseStatus)
        {
            homeSycnFlag = true;
        }
    }

    /// <summary>
    /// The rank ranking opens only from the initial state. From any other state the call does
    /// nothing.
    /// </summary>
    public void OpenRankRankingWindow()
    {
        var state = stateStack.Peek();
        if (state != initial)
        {
            return;
        }

        rankRankingWindowManager.OpenRankRanking();
    }
}
