/*
 * Holds the upgrade room screen until the player picks where to go next, then names the scene to
 * load. The click callbacks write a choice into m_eNextScene, MatchInProgressCoroutine waits frame
 * by frame until that field leaves None, and SetupNextLoadScene turns the stored choice into a
 * one-item list of scene names. Awake wires the fund panel's home action and the back button to
 * the same home callback, so both lead to the home scene. Each callback is ignored while
 * IsMatchInProgress is false.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// ゲーム情報.強化画面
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
public class CGameInfo_UpgradeRoom : AGameInfoOutGame
{	
	/// <summary>
    /// 次の画面遷移
    /// </summary>
    private enum ENextScene
    {
        /// <summary>none設定</summary>
        None,
        /// <summary>ホーム設定</summary>
        Home,
        /// <summary>武器強化設定</summary>
        WeaponUpgrade,
        /// <summary>武器分解設定</summary>
        WeaponDecompose,
        /// <summary>キャラクター強化設定</summary>
        CharacterUpgrade,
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
        // A press while IsMatchInProgress is false changes nothing, so only a press during the
        // progress phase picks a scene.
        if (IsMatchInProgress == false)
        {
            return;
        }
        // Any value other than None ends the wait loop in MatchInProgressCoroutine on its next
        // frame.
        m_eNextScene = ENextScene.Home;
    }
	
//-------------------------------------------------
// public method
//-------------------------------------------------
    /// <summary>
    /// 武器強化画面押下コールバック
    /// </summary>
    public void OnWeaponUpgradeButtonClick()
    {
        // Same guard as the home callback. These three public callbacks are not wired in Awake, so
        // whatever calls them must do so while IsMatchInProgress is true for the click to count.
        if (IsMatchInProgress == false)
        {
            return;
        }
        m_eNextScene = ENextScene.WeaponUpgrade;
    }
    
    /// <summary>
    /// 武器分解画面押下コールバック
    /// </summary>
    public void OnWeaponDecomposeButtonClick()
    {
        if (IsMatchInProgress == false)
        {
            return;
        }
        m_eNextScene = ENextScene.WeaponDecompose;
    }

    /// <summary>
    /// キャラクター強化画面押下コールバック
    /// </summary>
    public void OnCharacterUpgradeButtonClick()
    {
        if (IsMatchInProgress == false)
        {
            return;
        }
        m_eNextScene = ENextScene.CharacterUpgrade;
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
        // Each case builds a new list holding one scene name, so a later write to m_eNextScene
        // does not change a list already returned. Example: after OnWeaponDecomposeButtonClick the
        // result is ["WeaponDecompose"].
        switch (m_eNextScene) {
		case ENextScene.Home:
		{
			List<string> nextLoadSceneList = new List<string>();
			nextLoadSceneList.Add("home");
			return nextLoadSceneList;
		}
		
		case ENextScene.WeaponDecompose:
		{
			List<string> nextLoadSceneList = new List<string>();
			nextLoadSceneList.Add("WeaponDecompose");
			return nextLoadSceneList;
		}
		
		case ENextScene.WeaponUpgrade: 
		{
			List<string> nextLoadSceneList = new List<string>();
			nextLoadSceneList.Add("WeaponUpgrade");
			return nextLoadSceneList;
		}

        case ENextScene.CharacterUpgrade:
            {
                List<string> nextLoadSceneList = new List<string>();
                nextLoadSceneList.Add("CharacterUpgrade");
                return nextLoadSceneList;
            }

        // None is the only value with no case of its own and lands here, so a screen left without
        // a choice still loads "home".
        default:
        {
			List<string> nextLoadSceneList = new List<string>();
			nextLoadSceneList.Add("home");
			return nextLoadSceneList;
		}
		}
    }

    /// <summary>
    /// ゲーム進行コルーチンを取得する
    /// </summary>
    /// <returns>ゲーム進行コルーチンのIEnumerator</returns>
    protected override IEnumerator MatchInProgressCoroutine()
    {
        // The choice is cleared on each run, so a value left from an earlier run cannot end the
        // loop at once.
        m_eNextScene = ENextScene.None;

        // Yielding null waits one frame per pass, and the coroutine finishes only after a callback
        // writes a value other than None.
        while (m_eNextScene == ENextScene.None) {
			yield return null;
		}
    }

	/// <summary>
	/// Awakeのオーバーライドメソッド
	/// </summary>
	protected override void Awake()
	{
		// The base setup runs before the UI wiring below.
		base.Awake();

        /***********************************************************************
        *                           UI設定
        ***********************************************************************/
        //-------------------------------------------------
        // CUIFundagePanel
        //-------------------------------------------------
        if(m_UIFundagePanel != null)
        {
            // The null check lets the screen work without a fund panel. The handler is assigned,
            // not added, so it takes the place of any handler set before.
            m_UIFundagePanel.OnHomeButtonClick = OnHomeButtonClick;
        }

        //-------------------------------------------------
        // 戻るボタン
        //-------------------------------------------------
        if (m_BackButton != null)
        {
            // The back button shares the home callback, so on this screen going back and going
            // home both load "home".
            m_BackButton.onClick.AddListener(
                () => {
                    OnHomeButtonClick();
                }
            );
        }
	}
}
