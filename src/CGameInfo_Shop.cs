/*
 * Keeps the shop screen open until a next scene name is set. The fundage panel's home button sets
 * home only while IsMatchInProgress is true, GoHome sets it unconditionally, and the back button
 * takes the scene from GetLastScene. The coroutine waits each frame while the name is null, and
 * SetupNextLoadScene returns it as a one-item list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ショップのゲーム管理を担当するクラス
/// </summary>
public class CGameInfo_Shop : AGameInfoOutGame
{
    [SerializeField]
    private CUIFundagePanel m_UIFundagePanel = null;

    private string m_NextScene = null;

    [SerializeField]
    private Button m_BackButton = null;

    private CUITutorialAdventure m_TutoAdv = null;

    /// <summary>
    /// ホームボタンを押したときに呼ばれる
    /// </summary>
    private void OnHomeButtonClick()
    {
        // 通信中じゃなかったらなにもしない
        if (!this.IsMatchInProgress)
        {
            return;
        }

        m_NextScene = "home";
    }

    /// <summary>
    /// ロードするシーンを配列に追加して返す
    /// </summary>
    /// <returns></returns>
    protected override List<string> SetupNextLoadScene()
    {
        List<string> vSceneNames = new List<string>();

        vSceneNames.Add(m_NextScene);
        return vSceneNames;
    }

    /// <summary>
    /// ホームに戻る
    /// </summary>
    public void GoHome()
    {
        m_NextScene = "home";
    }

    /// <summary>
    /// X押された時に呼ばれる
    /// </summary>
    public void OnBackScene()
    {
        m_NextScene = GetLastScene();
    }

    protected override IEnumerator MatchInProgressCoroutine()
    {
        while (m_NextScene == null)
        {
            yield return null;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Each hookup is skipped when its reference is unassigned, so the screen still runs
        // without it.
        if (this.m_UIFundagePanel != null)
        {
            this.m_UIFundagePanel.OnHomeButtonClick = () => { this.OnHomeButtonClick(); };
        }

        if (this.m_BackButton != null)
        {
            this.m_BackButton.onClick.AddListener(() => {
                this.OnBackScene();
            });
        }
    }
}
