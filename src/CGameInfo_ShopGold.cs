/*
 * Keeps the gold shop screen open until a scene name is chosen. The home button sets home and
 * OnBackScene sets the result of GetLastScene. The coroutine waits each frame while the name is
 * null, and SetupNextLoadScene returns the name as a one-item list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CGameInfo_ShopGold : AGameInfoOutGame
{
    private string m_NextScene = null;

    [SerializeField]
    private Button m_HomeButton;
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

        // m_HomeButton must be assigned in the inspector, because the listener is added without a
        // null check.
        m_HomeButton.onClick.AddListener(() =>
        {
            m_NextScene = "home";
        });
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
        while (m_NextScene == null)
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
