/*
 * Acts as the debug battle menu scene. The UI callback wired in Awake writes the chosen story or
 * rule into the global game settings and picks a next scene. MatchInProgressCoroutine waits until
 * a scene has been picked, then SetupNextLoadScene turns that choice into the list of scenes to
 * load.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// @brief: 디버깅용 배틀 메뉴
/// </summary>
public class CGameInfo_DebugBattleMenu : AGameInfoOutGame
{
    /// <summary>배틀 메뉴 UI</summary>
    [SerializeField]
    CUIDebugBattleMenu m_UI = null;


    /// <summary>다음 씬</summary>
    enum ENextScene { None, DebugHome, SingleGame, OfflineTutorial };

    /// <summary>캐릭터 레벨을 변경할 수 있도록 public 으로 뺌</summary>
    public static int CharaLv = 1;

    /// <summary>게임 모드</summary>
    EGameMode m_eGameMode;

    /// <summary>다음 씬</summary>
    ENextScene m_eNextScene;


    /// <summary>
    /// @brief: 데버깅 홈으로 이동
    /// </summary>
    public void GotoDebugHome()
    {
        // Requests are ignored unless the match is in progress, which is while
        // MatchInProgressCoroutine is waiting.
        if (IsMatchInProgress == false)
        {
            return;
        }

        m_eNextScene = ENextScene.DebugHome;
    }

    /// <summary>
    /// @brief: 게임 시작
    /// @param i_eNetType : 네트워크 타입
    /// @param i_RuleDef : 원하는 게임 룰
    /// </summary>
    void OnGameStartClick(CUIDebugBattleMenu.ENetType i_eNetType, CGameRuleDef i_RuleDef)
    {
        if (IsMatchInProgress == false)
        {
            return;
        }

        CGameConfig.CGameSettings gameSettings = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings;
        {
            gameSettings.isTestMode = true;

            // A selected story id takes precedence and brings the selected rule id with it.
            // Otherwise a selected rule id is used on its own. If neither is selected, both ids
            // are zeroed and the passed rule definition is stored as the custom rule.
            if (m_UI.GetSelectStoryID() != 0)
            {
                gameSettings.storyId = m_UI.GetSelectStoryID();
                gameSettings.gameRuleId = m_UI.GetSelectGameRuleId();
            }
            else if (m_UI.GetSelectGameRuleId() != 0)
            {
                gameSettings.storyId = 0;
                gameSettings.gameRuleId = m_UI.GetSelectGameRuleId();
            }
            else
            {
                gameSettings.storyId = 0;
                gameSettings.gameRuleId = 0;
                gameSettings.customGameRuleDef = i_RuleDef;
            }
        }

        // The mode always comes from i_RuleDef, even when a story or rule id was selected instead.
        m_eGameMode = i_RuleDef.GameRuleData.GameMode;

        // Only Offline picks a scene. Any other net type leaves m_eNextScene unchanged, so the
        // coroutine keeps waiting.
        switch (i_eNetType)
        {
            case CUIDebugBattleMenu.ENetType.Offline:
                {
                    if (m_eGameMode != EGameMode.Tutorial)
                    {
                        m_eNextScene = ENextScene.SingleGame;
                    }
                    else
                    {
                        m_eNextScene = ENextScene.OfflineTutorial;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// @brief: 다음 로드 씬 설정
    /// @return: 로드 씬
    /// </summary>
    protected override System.Collections.Generic.List<string> SetupNextLoadScene()
    {
        switch (m_eNextScene)
        {
            case ENextScene.DebugHome:
                {
                    var container = new System.Collections.Generic.List<string>();
                    container.Add("DebugHome");
                    return container;
                }
            case ENextScene.SingleGame:
                {
                    // This static flag is set before the scene list is built, so the game scenes
                    // loaded next can read it.
                    CGameInfoOnline.DEBUG_MENU_TEST = true;
                    var container = new System.Collections.Generic.List<string>();
                    // The field scene goes first and the game-mode scene second.
                    container.Add(GameDef.GetGameFieldSceneName_OrDebugGameFieldSceneName(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.gameFieldId));
                    container.Add(GameDef.GetGameModeSceneName(m_eGameMode, false));
                    return container;
                }
            case ENextScene.OfflineTutorial:
                {               
                    System.Collections.Generic.List<string> scenes;
                    CGameInfoOffline_Tutorial.SetupInGameTutorial(out scenes);
                    return scenes;
                }
        }

        // None, or any value not handled above, falls back to loading DebugHome.
        var DebugHome = new System.Collections.Generic.List<string>();
        DebugHome.Add("DebugHome");
        return DebugHome;
    }


    /// <summary>
    /// @brief: 매칭 진행 코루틴
    /// </summary>
    protected override IEnumerator MatchInProgressCoroutine()
    {
        // The choice is reset on entry so an earlier pick cannot end the wait at once.
        m_eNextScene = ENextScene.None;

        while (m_eNextScene == ENextScene.None)
        {
            yield return null;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // The start callback is wired only when the UI is assigned; without it, no game start can
        // be requested.
        if (m_UI != null)
        {
            m_UI.OnGameStartClickCallback = OnGameStartClick;
        }
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }
}
