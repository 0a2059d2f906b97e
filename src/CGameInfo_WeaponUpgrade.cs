/*
 * Holds the weapon upgrade screen until a destination is chosen, then names the scene to load. The
 * home and back callbacks set m_eNextScene to Home only while IsMatchInProgress is true, and the
 * public GotoNextScene sets any value with no such check. MatchInProgressCoroutine clears the
 * choice and waits each frame until it leaves None. SetupNextLoadScene then maps the choice to a
 * one-item list of scene names, where Reload names the scene this screen is loaded from.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// ゲーム情報.武器画面
/// ロード等,ゲームの流れを管理する
/// </summary>
/// <remarks>
/// 強化画面における遷移を以下に示す
/// [ホーム]→[強化画面] (家に帰る,強化画面へ進む)
///          ↓
///    [武器強化(ソート選択)]    ←[武器分解(ソート選択)]
///        ↓
///    [武器強化(武器選択,詳細)] ←[武器分解(武器選択,詳細)]→[武器分解(材料選択)]
///        ↓
///    [武器強化(部位選択)]
///        ↓        ↓
/// [武器強化(素材選択)] [武器強化(設計図選択)]
/// </remarks>
public class CGameInfo_WeaponUpgrade : AGameInfoOutGame
{
    /// <summary>
    /// 次の画面遷移
    /// </summary>
    public enum ENextScene
    {
        /// <summary>none設定</summary>
        None,
        /// <summary>ホーム設定</summary>
        Home,
        /// <summary>強化画面</summary>
        UpgradeRoom,
        /// <summary>リロード</summary>
        Reload,
    }
	
	/// <summary>
    /// 現在表示している画面
    /// </summary>
    [SerializeField]
    private CUIFundagePanel m_UIFundagePanel;

    /// <summary>指定のシーンに遷移</summary>
    private ENextScene m_eNextScene = ENextScene.None;
	
	/// <summary>
    /// 画面右上の戻るボタン
    /// </summary>
    [SerializeField]
    private Button m_BackButton;

//-------------------------------------------------
// private method
//-------------------------------------------------
    /// <summary>
    /// ホーム画面押下コールバック
    /// </summary>
    private void OnHomeButtonClick()
    {
        // Ignored while IsMatchInProgress is false.
        if (IsMatchInProgress == false)
        {
            return;
        }
        m_eNextScene = ENextScene.Home;
    }

    /// <summary>
    /// 戻るボタン押下コールバック
    /// </summary>
    private void OnReturnButtonClick()
    {
        // Same guard and result as the home callback, so going back leads home.
        if (IsMatchInProgress == false)
        {
            return;
        }
        m_eNextScene = ENextScene.Home;
    }
	
//-------------------------------------------------
// public method
//-------------------------------------------------
	/// <summary>
	/// 次のシーンに切り替える
	/// </summary>
	/// <param name="nextScene">必須。切り替え先のシーン</param>
	public void GotoNextScene(ENextScene nextScene)
	{
		// This method has no IsMatchInProgress check. A call with None leaves the wait loop
		// running, and any other value ends it on the next frame. Example:
		// GotoNextScene(ENextScene.Reload) makes SetupNextLoadScene return ["WeaponUpgrade"].
		m_eNextScene = nextScene;
	}
	
//-------------------------------------------------
// override method
//-------------------------------------------------
    /// <summary>
    /// 次のロードする先のシーン名のリストを指定する
    /// </summary>
    /// <returns>The next load scene.</returns>
    protected override List<string> SetupNextLoadScene() 
    {
        // Only Home, UpgradeRoom and Reload have cases, and each returns its own new list.
        switch (m_eNextScene) {
		case ENextScene.Home:
		{
			List<string> nextLoadSceneList = new List<string>();
			nextLoadSceneList.Add("home");
			return nextLoadSceneList;
		}
		
		case ENextScene.UpgradeRoom: 
		{
			List<string> nextLoadSceneList = new List<string>();
			nextLoadSceneList.Add("UpgradeRoom");
			return nextLoadSceneList;
		}
		
		// Reload maps to "WeaponUpgrade", the same scene name the upgrade room loads for its
		// weapon upgrade choice, so this screen's scene is loaded again.
		case ENextScene.Reload: 
		{
			List<string> nextLoadSceneList = new List<string>();
			nextLoadSceneList.Add("WeaponUpgrade");
			return nextLoadSceneList;
		}
		}
		
        // None has no case and ends up here, so home is the fallback.
        List<string> nextLoadSceneListDefault = new List<string>();
        nextLoadSceneListDefault.Add("home");
        return nextLoadSceneListDefault;
    }

    /// <summary>
    /// ゲーム進行コルーチンを取得する
    /// </summary>
    /// <returns>ゲーム進行コルーチンのIEnumerator</returns>
    protected override IEnumerator MatchInProgressCoroutine()
    {
        // Cleared on each run so a leftover value cannot end the wait at once.
        m_eNextScene = ENextScene.None;

        // Yields one frame per pass until a callback or GotoNextScene writes a value other than
        // None.
        while (m_eNextScene == ENextScene.None) {
			yield return null;
		}
    }

	/// <summary>
	/// Awakeのオーバーライドメソッド
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		/***********************************************************************
		*                           UI設定
		***********************************************************************/
		//-------------------------------------------------
        // CUIFundagePanel
		//-------------------------------------------------
        if(m_UIFundagePanel != null)
        {
            // Skipped when no panel is set. The assignment replaces any earlier handler.
            m_UIFundagePanel.OnHomeButtonClick = OnHomeButtonClick;
        }
        
        //-------------------------------------------------
        // 戻るボタン
        //-------------------------------------------------
        if (m_BackButton != null)
        {
            // Each click runs the return callback through the lambda.
            m_BackButton.onClick.AddListener(
                () => {
                    OnReturnButtonClick();
                }
            );
        }
	}
}
