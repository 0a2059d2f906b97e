/*
 * Top story menu with main story, character story and party list buttons. On Start it builds the
 * page settings and keeps the buttons hidden until the server answers whether any character story
 * chapter is open, then plays the open animation; the character story button is clickable only
 * when such a chapter exists. Opening a story window or the party list closes this panel and
 * registers a back action that undoes those steps.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class StoryTopPanel : MonoBehaviour {
    [SerializeField]
    private TemplateButtonController mainStoryButton;
    [SerializeField]
    private TemplateButtonController charaStoryButton;
    [SerializeField]
    private TemplateButtonController partyListButton;
    [SerializeField]
    private HomeSceneState partyListState;
    [SerializeField]
    private SelectStoryWindow selectStoryWindow;
    [SerializeField]
    private CUIPartyList partyList;

    private Animator animator;

    /// <summary>
    /// Seconds the open and close animations are given before the buttons change state.
    /// </summary>
    private const float openTime = 0.5f;
    private const float closeTime = 0.25f;
    /// <summary>
    /// Set by the chapter check in Start and read when the open animation ends.
    /// </summary>
    private bool isCharacterStoryOpen = false;

    public UnityEvent moveScene;

    private void Awake() {
        animator = GetComponent<Animator>();
    }

    private void Start() {
        // Must run before PageSettings is read below, since InitPageSettings creates it.
        StoryDataManager.Instance.InitPageSettings();
        mainStoryButton.gameObject.SetActive(false);
        charaStoryButton.gameObject.SetActive(false);
        partyListButton.gameObject.SetActive(false);
        isCharacterStoryOpen = false;
        // キャラストが解放されているかチェック
        StoryDataManager.Instance.PageSettings[EStoryType.Character].GetOpenChapterList(this, (list) => {
            // A null or empty chapter list leaves the character story button unclickable.
            isCharacterStoryOpen = (list != null && list.Count > 0);
            TopPanelSetActive(true);
        }, null);

        // The party list's entry button raises this panel's moveScene event.
        partyList.OnEntryPartyButtonClick = this.moveScene.Invoke;
        CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.Story, null, null);
    }

    /// <summary>
    /// ストーリーボタンを押されたときの処理
    /// </summary>
    /// <param name="node"></param>
    public void OnClickOpenStoryButton(StoryTopPanelNode node) {
        
        CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.MainStory, null, null);
        TopPanelSetActive(false);
        // The back action is registered before the window opens and reverses this click.
        BackHistoryManager.Instance.AddAction(() => {
            selectStoryWindow.CloseWindow();
            TopPanelSetActive(true);
            HomeSceneManager.instance.SetHeaderTitle("モード選択");
        });
        selectStoryWindow.Open(node);
    }

    /// <summary>
    /// パーティー一覧ボタンを押されたときの処理
    /// </summary>
    public void OnClickPartyList() {
        CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.PartyList, null, null);
        TopPanelSetActive(false);
        HomeSceneManager.instance.TryChangeState(partyListState);
        BackHistoryManager.Instance.AddAction(() => {
            // Going back from the party list turns on offline mode when IsPhoton is set.
            if (CMonoSingleton<CNetworkManager>.Instance.IsPhoton) {
                CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true;
            }
            partyList.gameObject.SetActive(false);
            TopPanelSetActive(true);
            HomeSceneManager.instance.TryChangeStateBack();
            HomeSceneManager.instance.SetHeaderTitle("モード選択");
        });
        partyList.gameObject.SetActive(true);
        partyList.Initialize();
        HomeSceneManager.instance.SetHeaderTitle("パーティー選択");
    }

    private void TopPanelSetActive(bool isActive) {
        // Buttons are locked at once in both directions and unlocked only when the open animation
        // ends, so clicks during a transition are ignored.
        mainStoryButton.interactable = false;
        charaStoryButton.interactable = false;
        partyListButton.interactable = false;
        // isOpen records the latest request, so a close coroutine that finishes after a reopen
        // leaves the buttons visible.
        isOpen = isActive;
        if (isActive) {
            StartCoroutine(openCoroutine());
        } else {
            StartCoroutine(closeCoroutine());
        }
    }
    private IEnumerator openCoroutine() {
        mainStoryButton.gameObject.SetActive(true);
        charaStoryButton.gameObject.SetActive(true);
        partyListButton.gameObject.SetActive(true);
        animator.Play(GameDef.IntroSubSceneAnimationName);
        yield return new WaitForSeconds(openTime);
        mainStoryButton.interactable = true;
        charaStoryButton.interactable = isCharacterStoryOpen;
        partyListButton.interactable = true;
    }
    private bool isOpen;
    private IEnumerator closeCoroutine() {
        animator.Play(GameDef.ExitSubSceneAnimationName);
        yield return new WaitForSeconds(closeTime);
        // If the panel was reopened during the 0.25 second close wait, the buttons are not hidden.
        if (!isOpen) {
            mainStoryButton.gameObject.SetActive(false);
            charaStoryButton.gameObject.SetActive(false);
            partyListButton.gameObject.SetActive(false);
        }
    }
}
