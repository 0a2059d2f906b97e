/*
 * Keeps the option screen open until a scene name is chosen. The home button picks the home scene,
 * and the back-history action picks the scene returned by GetLastScene. MatchInProgressCoroutine
 * waits frame by frame while the name is null, and SetupNextLoadScene wraps that same name in a
 * one-item list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// オプションのゲーム管理を担当するクラス
/// </summary>
public class CGameInfo_Option : AGameInfoOutGame
{
    private string m_NextScene = null;

    [SerializeField]
    private Button m_HomeButton;
	private CUITutorialAdventure m_TutoAdv = null;
	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// 開始時に呼ばれる
	/// </summary>
	protected override void Start()
    {
        base.Start();

        m_HomeButton.onClick.AddListener(() =>
        {
            m_NextScene = "home";
        });
        // the back action leaves the screen, as the item box's does
        BackHistoryManager.Instance.AddAction(OnBackScene);
    }

    /// <summary>
    /// フレーム毎に呼ばれる
    /// </summary>
    protected override void Update()
    {
        base.Update();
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
    protected override IEnumerator MatchInProgressCoroutine()
    {
        // Polls once per frame; any non-null name, even an empty string, ends the wait.
        while(m_NextScene == null)
        {
            yield return null;
        }
    }
    /// <summary>
    /// X押された時に呼ばれる
    /// </summary>
    public void OnBackScene()
    {
        m_NextScene = GetLastScene();
    }

}
