/*
 * Runs the character-upgrade screen inside the out-game flow. MatchInProgressCoroutine first drops
 * any game-server connection, turns on offline mode and waits until connected and in a room; it
 * then clears the destination and waits until one is chosen. The home and back buttons choose Home
 * only while IsMatchInProgress is true, and GotoNextScene can set any destination.
 * SetupNextLoadScene turns the chosen destination into the scene-name list for the next load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CGameInfo_CharacterUpgrade : AGameInfoOutGame
{
    #region 定数
    /// <summary>
    /// 次に遷移するシーン
    /// </summary>
    public enum ENextScene
    {
        /// <summary>
        /// None means no destination yet; MatchInProgressCoroutine keeps waiting while it holds.
        /// </summary>
        None,

        Home,
        UpgradeRoom,    // パーツ強化一覧
        Reload,         // 新規キャラのパーツ触って、再読み込み求めれる場合
        
    }
    #endregion // 定数

    #region メンバ変数
    [SerializeField]
    private CUIFundagePanel m_UIFundagePanel;
    [SerializeField]
    private Button m_BackButton;
    #endregion // メンバ変数

    #region フィールド定数
    /// <summary>
    /// 次遷移先
    /// </summary>
    private ENextScene m_eNextScene = ENextScene.None;
    #endregion // フィールド定数

    #region プロパティ
    private CNetworkManager NetMan
    {
        get { return CMonoSingleton<CNetworkManager>.Instance; }
    }

    private CSystemManager SysMan
    {
        get { return CMonoSingleton<CSystemManager>.Instance; }
    }
    #endregion // プロパティ

    /// <summary>
    /// 画面遷移入力 -> ホーム
    /// </summary>
    private void OnHomeButtonClick()
    {
        // Clicks are ignored unless IsMatchInProgress is exactly true.
        if (this.IsMatchInProgress != true)
            return;

        m_eNextScene = ENextScene.Home;
    }

    /// <summary>
    /// 戻る押下時 -> ホーム
    /// </summary>
    private void OnReturnButtonClick()
    {
        if (this.IsMatchInProgress != true)
            return;

        m_eNextScene = ENextScene.Home;
    }

    /// <summary>
    /// 画面遷移入力
    /// </summary>
    public void GotoNextScene(ENextScene nextScene)
    {
        // Any value other than None, set after the connection wait, ends MatchInProgressCoroutine.
        m_eNextScene = nextScene;
    }

    #region Middle-Class Implements 派生クラス向け継承メソッド
    protected override List<string> SetupNextLoadScene()
    {
        switch (m_eNextScene)
        {
            // ホームへ戻る
            case ENextScene.Home:
                return new List<string>() { "home" };

            // パーツ強化に戻る
            case ENextScene.UpgradeRoom:
                return new List<string>() { "UpgradeRoom" };

            // 新規キャラクターのパーツをさわって、戻ってきた時
            case ENextScene.Reload:
                return new List<string>() { "CharacterUpgrade" };
        }

        // None and any unlisted value fall back to the home scene.
        return new List<string>() { "home" };
    }

    protected override IEnumerator MatchInProgressCoroutine()
    {
        yield return StartCoroutine(InstantiateEventPlayerPawnCoroutine());

        // Cleared after the connection wait, so a destination chosen while connecting is
        // discarded.
        m_eNextScene = ENextScene.None;

        // 次遷移先があれば、進む
        while (m_eNextScene == ENextScene.None)
            yield return null;
    }

    /// <summary>
    /// オフラインモードで接続し直し、ルーム入室を待つ
    /// </summary>
    private IEnumerator InstantiateEventPlayerPawnCoroutine()
    {
        // ゲームイベントサーバに接続を切って、つなげなおす
        if (NetMan.IsConnected(EServerSelect.GameServer))
            NetMan.Disconnect(EServerSelect.GameServer);

        // オフラインモードをON
        NetMan.OfflineMode = true;

        // つながるまで
        while(!NetMan.IsConnected(EServerSelect.GameServer) || !NetMan.IsInRoom)
        {
            // Polls once per frame until the network manager reports both a game-server connection
            // and a room.
            yield return null;
        }
    }
    #endregion // MiddleClass Implements

    #region Unity lifecycle

    protected override void Awake()
	{
        base.Awake();

        // Both references are optional; a missing one leaves that route unbound.
        if (m_UIFundagePanel != null)
        {
            m_UIFundagePanel.OnHomeButtonClick = OnHomeButtonClick;
        }

        if (m_BackButton != null)
        {
            m_BackButton.onClick.AddListener(() => { OnReturnButtonClick(); });
        }
    }
    #endregion // Unity lifecycle
}
