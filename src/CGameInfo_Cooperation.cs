/*
 * Runs the cooperation screen. Start takes a Photon connection out of offline mode, then hooks the
 * fundage panel's home button and the cooperation UI's back and party entry buttons to
 * SetSceneString. SetSceneString turns an ENextScene into a scene name. MatchInProgressCoroutine
 * waits for a non-null name, and SetupNextLoadScene returns it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CGameInfo_Cooperation : AGameInfoOutGame
{
    public enum ENextScene
    {
        None,           // 未設定状態
        Home,           // ホーム
        Coop,           // 共闘
        Matching,       // マッチング
    }

    //======================================================================================
    // Inspector

    [SerializeField]
    private CUIFundagePanel m_UIFundagePanel;
    [SerializeField]
    private CUICooperation m_UICooperation;
    private string m_NextScene;

    //======================================================================================

    /// <summary>
    /// 次のシーンを指定(Enum用)
    /// </summary>
    /// <param name="nextScene"></param>
    public void SetSceneString(ENextScene nextScene)
    {
        // None leaves m_NextScene unchanged; Coop and Matching both lead to "MatchingScene".
        switch (nextScene)
        {
            case ENextScene.Home:
                this.m_NextScene = "home";
                break;
            case ENextScene.Coop:
                this.m_NextScene = "MatchingScene";
                break;
            case ENextScene.Matching:
                this.m_NextScene = "MatchingScene";
                break;
        }
    }

    //======================================================================================

    protected override void Start()
    {
        // Offline mode is cleared before base.Start runs.
        if (CMonoSingleton<CNetworkManager>.Instance.IsPhoton)
        {
            // Photon接続の場合、オフラインモードを解除
            CMonoSingleton<CNetworkManager>.Instance.OfflineMode = false;
        }

        base.Start();

        m_UIFundagePanel.OnHomeButtonClick = () =>
        {
            //　ホーム画面へ遷移するのでOK
            SetSceneString(ENextScene.Home);
        };

        m_UICooperation.OnBackButtonClick = () =>
        {
            //　ホーム画面へ遷移するのでOK
            SetSceneString(ENextScene.Home);
        };

        // The party entry callback passes its ENextScene straight into SetSceneString.
        m_UICooperation.OnEntryPartyButtonClick = SetSceneString;
    }

    //======================================================================================

    protected override List<string> SetupNextLoadScene()
    {
        // A null or empty name yields null instead of a list.
        if (!string.IsNullOrEmpty(m_NextScene))
        {
            return new List<string>() { this.m_NextScene };
        }

        return null;
    }

    protected override IEnumerator MatchInProgressCoroutine()
    {
        while(this.m_NextScene == null)
        {
            yield return null;
        }
    }

}
