/*
 * Runs a character view screen whose only exit is the back button. Pressing it sets m_EnextScene
 * to Back, which ends the wait in MatchInProgressCoroutine, and SetupNextLoadScene then returns
 * "DebugHome". While nothing is chosen, SetupNextLoadScene returns null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CGameInfo_CharacterView : AGameInfoOutGame
{
    //======================================================================================
    // Inspector

    [SerializeField]
    UnityEngine.UI.Button m_BackButton = null;   // 戻るボタン

    //======================================================================================

    private ENextScene m_EnextScene = ENextScene.None;

    private enum ENextScene
    {
        None,       // 未設定状態
        Back,       // 前へ戻る
    }

    //======================================================================================
    
	// Use this for initialization
	protected override void Start ()
    {
        // The base start runs before the back button listener is attached.
        base.Start();

        // ボタン制御を設定
        SetupCallBack();
	}

    //======================================================================================

    /// <summary>
    /// ボタン制御を設定
    /// </summary>
    private void SetupCallBack()
    {
        this.m_BackButton.onClick.AddListener(BackButtonListener);
    }

    /// <summary>
    /// 戻るボタン
    /// </summary>
    private void BackButtonListener()
    {
        this.m_EnextScene = ENextScene.Back;
    }

    //-----

    protected override List<string> SetupNextLoadScene()
    {
        // Only Back maps to a scene; None falls through to null.
        switch(this.m_EnextScene)
        {
            case ENextScene.None:
                break;
            case ENextScene.Back:
                return new List<string>() { "DebugHome" };
        }

        return null;
    }

    //======================================================================================

    /// <summary>
    /// ネットワークを待つ間待機
    /// </summary>
    protected override IEnumerator MatchInProgressCoroutine()
    {
        // Reset on entry, so a back press made before this coroutine starts is discarded and a new
        // press is needed.
        this.m_EnextScene = ENextScene.None;

        while(this.m_EnextScene == ENextScene.None)
        {
            yield return null;
        }

    }
}
