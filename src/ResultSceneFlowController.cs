/*
 * Drives the result screen through its stages, with the confirm button as the trigger. StartFlow
 * stores the flags and starts the intro coroutine. The intro plays the character and ranking
 * animations, shows team scores in clan battles and the rating change window in battle royal, then
 * reveals the confirm button. Each click handler removes its listeners and registers the next
 * stage: the first click shows achievements after any unlock panels, and the second shows the
 * online or story final state. SetPlayerRankRating must be called before StartFlow, because the
 * intro reads prevRank and the battle royal window reads all four rank values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ResultSceneFlowController : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> introGameObjectList;

    [SerializeField]
    private GameObject rankingBackground;

    [SerializeField]
    private List<GameObject> achiementStateObjectList;

    [SerializeField]
    private List<GameObject> multiPlayFinalState;

    [SerializeField]
    private TreasureOpenWindowController treasureBoxPannel;

    [SerializeField]
    private List<GameObject> storyHostFinalState;

    [SerializeField]
    private List<GameObject> storyGuestFinalState;

    [SerializeField]
    private GameObject rematchGameObject;

    [SerializeField]
    private GameObject nextStageGameObject;

    [SerializeField]
    private ResultCharacterController characterController;

    [SerializeField]
    private Animator playerRankingAnimator;

    [SerializeField]
    private Text playerRankTitle;

    [SerializeField]
    private TemplateButtonController confirmButton;

    [SerializeField]
    private Animator nextStateButtonAniamtor;

    [SerializeField]
    private Animator achievementStateAnimator;

    [SerializeField]
    private ResultSceneManager resultSceneManager;

    [SerializeField]
    private CharacterUnlockPanel characterUnlockPanel;

    [SerializeField]
    private StoryUnlockPanel storyUnlockPanel;

    [SerializeField]
    private float listDelay = 0.1f;

    [SerializeField]
    private float delayShowLight;

    private string characterPose = string.Empty;

    [SerializeField]
    private GameObject backgroundLightObject;

    private bool isOnlineGame;
    private bool hasTreasure;
    private CIndivisualResultRewardTreasure treasure;
    private bool isShowingChatButton;
    private bool isShowingNextStageButton;
    private bool isTutorial;

    public string CharacterPose
    {
        set{characterPose = value;}
    }

    private int prevRating;
    private int afterRating;
    private int prevRank;
    private int afterRank;
    /// <summary>
    /// Extra seconds waited before the rating change window; only used in battle royal.
    /// </summary>
    private float extraRankDelay = 0f;

    /// <summary>
    /// When set, the intro uses the first-ranked player's voice and the battle royal character
    /// intro instead of the local player's.
    /// </summary>
    public bool UseBattleRoyalIntro = false;

    public void SetPlayerRankRating(int prevRating, int afterRating, int prevRank, int afterRank, float showRankDelayTime = 0f)
    {
        this.prevRating = prevRating;
        this.afterRating = afterRating;
        this.prevRank = prevRank;
        this.afterRank = afterRank;
        this.extraRankDelay = showRankDelayTime;
    }
    /// <summary>
    /// The confirm button is wired here but only activated at the end of IntroFlow, so the
    /// achievement stage cannot start during the intro.
    /// </summary>
    public void StartFlow(bool ownderWin, bool isOnlineGame, bool isShowingChatButton, bool isShowingNextStageButton, bool hasTreasure, bool isTutorial, CIndivisualResultRewardTreasure treasure)
    {
        this.isOnlineGame = isOnlineGame;
        this.hasTreasure = hasTreasure;
        this.isTutorial = isTutorial;
        this.isShowingChatButton = isShowingChatButton;
        this.isShowingNextStageButton = isShowingNextStageButton;
        this.treasure = treasure;


        confirmButton.onClick.AddListener(achievementState);

        StartCoroutine(IntroFlow(ownderWin));
    }

    private IEnumerator IntroFlow(bool ownerWin)
    {
        FadeIn();
        // The rank panel starts at the previous rank; battle royal updates it to afterRank once
        // the rating window closes.
        if (isTutorial)
        {
            CUIFundagePanel.instance.SetPlayerRank(8);
        }
        else
        {
            CUIFundagePanel.instance.SetPlayerRank(prevRank);
        }

        if (GameDef.IsClanBattle)
        {
            resultSceneManager.ShowWinLoseText();
        }
       
        if(UseBattleRoyalIntro)
        {
            resultSceneManager.PlayFirstRankCharacterVoice(characterController.FirstRankPlayerCharacterID);
            yield return characterController.PlayBattleRoalCharacterIntro();
        }
        else
        {
            resultSceneManager.PlayCharacterVoice(isTutorial);
            yield return characterController.PlayCharacterIntro(ownerWin, isOnlineGame);
        }
        // Each step waits for the one before it: the character intro, then the background
        // animation, then the player strip animation.
        rankingBackground.SetActive(true);
        yield return resultSceneManager.WaitForRankingBackgroundAnimation();
        yield return resultSceneManager.WaitForPlayerStripsAnimation();


        if (GameDef.IsClanBattle)
        {
            yield return resultSceneManager.SetTeamScores();
        }

        if (GameDef.IsBattleRoyal )
        {
            // Waits extraRankDelay, then blocks until the rating window reports that it has
            // closed.
            yield return new WaitForSeconds(this.extraRankDelay);
            yield return OpenRankRatingChangeCoroutine();
            CUIFundagePanel.instance.SetPlayerRank(afterRank);
        }
        confirmButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// The fade coroutine is started without being waited on. The background light appears
    /// delayShowLight seconds later through DelayAction.
    /// </summary>
    private void FadeIn()
    {
        StartCoroutine(CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(0.5f));
        foreach (var go in introGameObjectList)
        {
            go.SetActive(true);
        }

        var showLightFunc = new System.Action(()=> 
        {
            backgroundLightObject.SetActive(true);
        });

        BrilatoExtensions.DelayAction(this, delayShowLight, showLightFunc);
    }

    /// <summary>
    /// Polls every frame until the window's close callback clears windowOpen.
    /// </summary>
    private IEnumerator OpenRankRatingChangeCoroutine()
    {
        var windowOpen = true;
        var win = RankChangeWindow.GetInstance(transform);
        StartCoroutine(win.OpenRankRatingWindow(prevRating, afterRating, prevRank, afterRank, () => { windowOpen = false; }));
        while (windowOpen)
            yield return null;
    }

    private void achievementState()
    {
        StartCoroutine(achievementStateCoroutine());
    }

    private IEnumerator achievementStateCoroutine()
    {
        // Listeners are removed first, so further clicks during this stage do nothing until the
        // next handler is added at the end.
        resultSceneManager.HideTeamScores();
        confirmButton.onClick.RemoveAllListeners();

        // Restarts the ranking exit animation from its beginning.
        playerRankingAnimator.Play(GameDef.ExitSubSceneAnimationName, 0, 0f);
        playerRankTitle.text = string.Empty;

        yield return new WaitForSeconds(0.25f);

        // Stays true while unlock panels are open; the next confirm handler is added only after it
        // clears.
        var unclokingcharacter = false;

        // Only offline games that show the next stage button go through the unlock panels. With
        // unlocked characters the chain is the unlock tips, then the character unlock panel, then
        // the story unlock message with its {0} placeholder; without them only the story message
        // opens. The achievement list appears when the last panel closes.
        if (!isOnlineGame && isShowingNextStageButton)
        {
            var charaList = CBattleResult.Instance.openCharacterIdList.Select(x => { return CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(x); }).ToList();
            if (0 < charaList.Count)
            {
                unclokingcharacter = true;
                var tips = new List<string>() { GameDef.UnlockCharacter };
                storyUnlockPanel.Open(tips,()=> 
                {
                    characterUnlockPanel.Open(() => 
                    {
                        storyUnlockPanel.Open(() => 
                        {
                            ActiveAcheivementList();
                            unclokingcharacter = false;
                        }, "新しいストーリー『{0}』が解放されました。");
                    },charaList);
                } );
            }
            else
            {
                unclokingcharacter = true;
                storyUnlockPanel.Open(()=> 
                {
                    ActiveAcheivementList();
                    unclokingcharacter = false;
                }, "新しいストーリー『{0}』が解放されました。");
            }
        }
        else
        {
            ActiveAcheivementList();
        }

        while(unclokingcharacter)
        {
            yield return null;
        }
        // This second click leads to the online or story final state.
        if (isOnlineGame)
        {
            confirmButton.onClick.AddListener(onlineGameFinalState);
        }
        else
        {
            confirmButton.onClick.AddListener(storyGameFinalState);
        }
    }

    /// <summary>
    /// StopAllCoroutines halts any activation still running on this behaviour. The exit animation
    /// is started at normalized time 1, so it jumps straight to its end.
    /// </summary>
    private void onlineGameFinalState()
    {
        removeNextButton();
        StopAllCoroutines();
        achievementStateAnimator.Play(GameDef.ExitSubSceneAnimationName, 0, 1f);
        if (hasTreasure)
        {
            // The final objects appear once the treasure window's callback fires, whatever its
            // success value.
            treasureBoxPannel.OpenFromResult(treasure.treasureDrop, (bool success) =>
            {
                StartCoroutine(DelayActiveHelper.DelayActiveCoroutine(multiPlayFinalState, listDelay));
            });
        }
        else
        {
            StartCoroutine(DelayActiveHelper.DelayActiveCoroutine(multiPlayFinalState, listDelay));
        }
    }

    private void storyGameFinalState()
    {
        removeNextButton();
        StopAllCoroutines();
        achievementStateAnimator.Play(GameDef.ExitSubSceneAnimationName, 0, 1f);
        var user = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationData();
        // Only a user who is found and is not team leader gets the guest state; a missing user
        // record falls through to the host state.
        if (user != null && user.IsTeamLeader == false)
        {
            StartCoroutine(DelayActiveHelper.DelayActiveCoroutine(storyGuestFinalState, listDelay));
        }
        else
        {
            StartCoroutine(DelayActiveHelper.DelayActiveCoroutine(storyHostFinalState, listDelay));
            // The tutorial shows the host state without the rematch or next stage buttons.
            if (isTutorial == true)
            {
                return;
            }
            rematchGameObject.SetActive(true);
            nextStageGameObject.SetActive(isShowingNextStageButton);
        }
    }

    /// <summary>
    /// Clears the listeners and disables the button, so another click cannot run a final state
    /// twice.
    /// </summary>
    private void removeNextButton()
    {
        confirmButton.onClick.RemoveAllListeners();
        nextStateButtonAniamtor.Play(GameDef.ExitSubSceneAnimationName);
        confirmButton.interactable = false;
    }

    private void ActiveAcheivementList()
    {
        StartCoroutine(DelayActiveHelper.DelayActiveCoroutine(achiementStateObjectList, listDelay));
    }
}
