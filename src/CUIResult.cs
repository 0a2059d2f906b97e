/*
 * Builds the post-battle result screen and steps the player through its pages: team scores and
 * per-player rankings, then experience and weapon condition, then money and reward windows. Awake
 * runs Setup, which wires the Next and Matching buttons, blanks every player panel and shows only
 * the team page. UpdateResultOnline fills the team page from replicated network data, and
 * UpdateResultSingle jumps straight to the experience page. Each Next click then moves
 * m_DialogState forward one page. Experience and weapon bars are animated with iTween, which calls
 * the update methods on this object back by name with the current tweened value.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/*
 * クラス定義
 */
public class CUIResult : CMonoBehaviour
{
    /// <summary>
    /// Source of the win and lose bonus experience and the base game money values. Awake replaces
    /// the inspector value with the resource manager's copy when that copy is not null.
    /// </summary>
    [SerializeField]
    CSO_OnlineBattleResultSettings m_SOOnlineBattleResultSettings = null;
    /// <summary>
    /// Category icons for the weapon slots: UpdateWeaponPanel shows this one for Material weapons
    /// and m_SPAntiHuman for Human weapons.
    /// </summary>
    [SerializeField]
    Sprite m_SPAntiObj = null;
    [SerializeField]
    Sprite m_SPAntiHuman = null;

    /* チーム結果変数 */
    [SerializeField]
    Text m_TXTTeamResult;
    [SerializeField]
    Text m_TXTFriendScore;
    [SerializeField]
    Text m_TXTEnemyScore;
    [SerializeField]
    Text m_TXTTimeRemain;
    [SerializeField]
    Image m_IMGTimeRemain;

    /* ボタン変数 */
    [SerializeField]
    Button m_BtnNext;
    [SerializeField]
    Button m_BtnMatching;

    /// <summary>
    /// Pages in the order OnClick_Next walks them. A field of this type starts at its first value,
    /// so a fresh screen begins at TeamResult.
    /// </summary>
    enum EDialogState
    {
        TeamResult,
        PlayerResult,
        MoneyResult,
        RewardResult,
        AchivementResult,
    }
    EDialogState m_DialogState;
    /// <summary>
    /// Length in seconds of every tween on this screen: the player bar, the character bar and all
    /// four weapon condition bars.
    /// </summary>
    const float m_cBarAnimationTime = 2f; // バーの上昇にかかる時間

    /* ダイアログ */
    [SerializeField]
    GameObject m_GOTeamResult;
    [SerializeField]
    GameObject m_GOPlayerResult;

    /// <summary>
    /// One row of the team ranking. UpdatePlayerPanel fills rows in score order, so the row index
    /// is the rank within the team.
    /// </summary>
    [Serializable]
    class CPlayerPanel
    {
        public Image m_IMGIcon;
        public Image m_IMGRankBadge;    // 2017/3/29 高得点で表示
        public Image m_IMGPlayerPanel;
        public Text m_TXTTeamIdx;
        public Text m_TXTPlayerName;
        public Text m_TXTPlayerKillCount;
        public Text m_TXTFieldObjKillCount;
        public Text m_TXTScore;
        public GameObject m_GORankBadge;
        public GameObject m_GOMapUsed;

        public void ChangeIcon(string i_IconPath )
        {
            // The sprite is set asynchronously, so the icon can still show the previous sprite for
            // a short time after this returns.
            CResourceManager ResMan = CMonoSingleton<CResourceManager>.Instance;
            ResMan.SetSpriteAsync( i_IconPath, m_IMGIcon );
        }
        public void SetToDefault()
        {
            // Resets the row to the empty icon and blank texts. The badge and map marker are
            // hidden here because UpdateEachPlayerPanel only ever turns them on, never off.
            ChangeIcon("Textures/CharacterIcons/icon_Empty");
            m_TXTTeamIdx.text = string.Empty;
            m_TXTPlayerName.text = string.Empty;
            m_TXTPlayerKillCount.text = string.Empty;
            m_TXTFieldObjKillCount.text = string.Empty;
            m_TXTScore.text = string.Empty;
            m_GORankBadge.SetActive( false );
            m_GOMapUsed.SetActive( false );
        }
    }

    /// <summary>
    /// Both lists are indexed by a running count of players placed, so each needs at least as many
    /// entries as the largest team shown.
    /// </summary>
    [SerializeField]
    List<CPlayerPanel> m_FriendPanels;
    [SerializeField]
    List<CPlayerPanel> m_EnemyPanels;

    [Serializable]
    class CPlayerResultPanel
    {
        public Text m_TXTPlayerLevel;
        public Text m_TXTBattleExp;
        public Text m_TXTTotalExp;
        public Image m_IMGExpGauge;
    }
    [SerializeField]
    CPlayerResultPanel m_PlayerResultPanels;
    [Serializable]
    class CCharacterResultPanel
    {
        public Text m_TXTCharacterName;
        public Text m_TXTCharacterLevel;
        public Text m_TXTBattleExp;
        public Text m_TXTTotalExp;
        public Image m_IMGExpGauge;
    }
    [SerializeField]
    CCharacterResultPanel m_CharacterResultPanels;
    /// <summary>
    /// One weapon slot on the experience page. UpdateWeaponPanel uses entries 0 to 3, and the four
    /// WeaponDurabillityUpdate methods address the same indices.
    /// </summary>
    [Serializable]
    class CWeaponPanel
    {
        public GameObject m_GORoot;
        public Image m_IMGIcon;
        public Image m_IMGObjCategory;
        public Image m_IMGConditionGauge;
        public Image m_IMGConditionGaugeRed;
        public Text m_TXTName;
        public Text m_TXTObjCategory;
        public Text m_TXTWeaponSlot;

        public void ChangeIcon(string i_IconPath)
        {
            CResourceManager ResMan = CMonoSingleton<CResourceManager>.Instance;
            // Loads the sprite synchronously, unlike CPlayerPanel.ChangeIcon. If the loaded sprite
            // fails CheckValid, the slot keeps its previous icon.
            Sprite sp = ResMan.Load< Sprite >(i_IconPath);
            if( sp.CheckValid() )
            {
                m_IMGIcon.sprite = sp;
            }
        }
        public void ChangeObjCategoryIcon(Sprite i_Sprite)
        {
            if (i_Sprite.CheckValid())
            {
                m_IMGObjCategory.sprite = i_Sprite;
            }
        }
    }
    [SerializeField]
    List<CWeaponPanel> m_WeaponPanels;

    [SerializeField]
    CUICmnMessageWin m_CommonWindow;        // モーダル時のみ表示する共通ウィンドウ
    [SerializeField]
    CUICmnMessageBGWin m_CommonBGWindow;    // モードレス時のみ表示する共通ウィンドウ

    [SerializeField]
    Text m_CmnWindowText = null;

    /// <summary>
    /// Shown in place of m_CmnWindowText while the money window is open. m_EffectText receives a
    /// copy of that text, and OnClick_MoneyResult swaps the two back.
    /// </summary>
    [SerializeField]
    GameObject m_TextWithEffectObj = null;
    [SerializeField]
    Text m_EffectText = null;

    [SerializeField]
    Text m_CmonWindowBGText = null;

    /// <summary>
    /// Reward counterpart of m_TextWithEffectObj. It is switched on in OpenRewardGetWindow and off
    /// again in OnClick_RewardResult.
    /// </summary>
    [SerializeField]
    GameObject m_RewardWithEffectObj = null;
    [SerializeField]
    Text m_RewardEffectText = null;

    [SerializeField]
    Image m_RewardImage = null;

    /// <summary>
    /// Size applied to the reward window on every OpenRewardGetWindow call.
    /// </summary>
    public Vector2 m_RewardWindowSize = new Vector2(1600.0f, 800.0f);

    /// <summary>
    /// Text colour for the local player's row in the friend ranking. Every other friend row gets
    /// m_TeamRankingOtherPlayerColor.
    /// </summary>
    public Color m_TeamRankingLocalPlayerColor = Color.white;
    public Color m_TeamRankingOtherPlayerColor;

    //
    // 初期化相当。
    //
    protected override void Awake()
    {
        base.Awake();

        var RS = CMonoSingleton<CResourceManager>.Instance.SO_OnlineBattleResultSettings;
        if (RS != null)
        {
            m_SOOnlineBattleResultSettings = RS;
        }

        // Setup comes after the settings swap and wires the buttons exactly once per Awake.
        // Calling it again would add the listeners a second time.
        Setup();
    }

    //----------------------------------------
    //
    // オブジェクトプロパティー。
    //
    //----------------------------------------
    CNetworkManager NetMan
    {
        // Each property looks the singleton up again on every access instead of caching it.
        get { return CMonoSingleton<CNetworkManager>.Instance; }
    }
    CSaveDataManager SaveMan
    {
        get { return CMonoSingleton<CSaveDataManager>.Instance; }
    }
    CResourceManager ResMan
    {
        get { return CMonoSingleton<CResourceManager>.Instance; }
    }

    /*
     * パブリック変数
     */
    // ダイアログ外観更新
    public void UpdateResultOnline()
    {
        var MyURD = NetMan.GetMyUserReplicationInfo();
        // Stops before anything is drawn when the local user has no replication data yet or is not
        // on a team (TeamId -1).
        if (MyURD.IsNull() || MyURD.URD.CheckNull() || MyURD.URD.TeamId == -1) return;
        UpdateScore();
        UpdatePlayerPanel();
    }

    // カウントダウンタイマー
    // 毎フレーム呼びます
    public void UpdateTimeCounter(float i_TimeRemain, float i_TimeLimit)
    {
        // "f0" rounds to a whole number. For example, 7.6 seconds left of 10 shows "8" and fills
        // the image to 0.76.
        m_TXTTimeRemain.text = string.Format("{0:f0}", i_TimeRemain);
        m_IMGTimeRemain.fillAmount = i_TimeRemain / i_TimeLimit;
    }

    public static bool IsPlayerHighscore(IPawnReplicationData i_PRD)
    {
        // チーム内プレイヤーをスコア順にソート
        int[] sortedScores;
        SUserId[] SortedUserIDs;
        GetRankSortedScoreAndUserID(out sortedScores, out SortedUserIDs);

        // The top score is taken across every player pawn found in the scene objects, so a player
        // whose score equals the best score overall returns true, and so does each tied player.
        int topScore = sortedScores[0];

        if (i_PRD.Score == topScore)
        {
            return true;
        }

        return false;
    }

    public static void GetRankSortedScoreAndUserID(out int[] o_sortedScores, out SUserId[] o_SortedUserIDs)
    {
        // Collects the score and user ID of each CPlayerPawn that has both replication info and
        // data. The two lists stay parallel: index i of one matches index i of the other.
        List<int> sortedScores = new List<int>();
        List<SUserId> SortedUserIDs = new List<SUserId>();

        foreach (var SO in AGameInfo.Current.SceneObjects)
        {
            var pp = SO as CPlayerPawn;
            if (pp == null)
            {
                continue;
            }
            CPawnReplicationInfo PRI = pp.PRI;
            if (PRI.CheckNull())
            {
                continue;
            }
            IPawnReplicationData PRD = PRI.PRD;
            if (PRD.CheckNull())
            {
                continue;
            }
            sortedScores.Add(PRD.Score);
            SortedUserIDs.Add(PRD.UserId);
        }

        // Reverses both lists the same way, which keeps the pairs aligned and changes only the
        // order in which pawns enter the sort.
        sortedScores.Reverse();
        SortedUserIDs.Reverse();

        // スコア順にソート
        o_sortedScores = new int[sortedScores.Count];
        o_SortedUserIDs = new SUserId[SortedUserIDs.Count];
        sortedScores.CopyTo(o_sortedScores, 0);
        SortedUserIDs.CopyTo(o_SortedUserIDs, 0);
        // Sorts the scores ascending and moves each user ID along with its score. For example,
        // scores [30, 90, 50] become [30, 50, 90], with the IDs in the same order.
        Array.Sort(o_sortedScores, o_SortedUserIDs);

        // Reversing both arrays gives descending order, so index 0 holds the highest score and its
        // user. The example above becomes [90, 50, 30].
        Array.Reverse(o_sortedScores);
        Array.Reverse(o_SortedUserIDs);
    }

    public void UpdateResultSingle()
    {
        // Single-player results skip the team page entirely and show experience and weapons
        // straight away.
        m_GOTeamResult.SetActive(false);
        UpdatePlayerResult();
        UpdateCharacterResult();
        UpdateWeaponPanel();

        m_GOPlayerResult.SetActive(true);

        // Setting the state to PlayerResult means the next Next click opens the money window, just
        // as in the online flow.
        m_DialogState = EDialogState.PlayerResult;
    }

    /* 
     * プライベート変数
     */
    // 初期化
    void Setup()
    {
        // These listeners stay in place until OnClick_RewardResult may replace the Next listener
        // with OnClick_Home.
        m_BtnNext.onClick.AddListener   (OnClick_Next    );
        m_BtnMatching.onClick.AddListener( OnClick_Matching );

        foreach ( CPlayerPanel pnl in m_FriendPanels )
        {
            pnl.SetToDefault();
        }
        foreach (CPlayerPanel pnl in m_EnemyPanels)
        {
            pnl.SetToDefault();
        }
        // Equal time and limit show the timer full: "10" with a fill of 1.
        UpdateTimeCounter(10, 10);

        // Only the team page and the Next button start visible. The player page and the Matching
        // button are revealed later by the page flow.
        m_GOTeamResult.SetActive(true);
        m_BtnNext      .gameObject.SetActive(true);

        m_GOPlayerResult.SetActive(false);
        m_BtnMatching.gameObject.SetActive(false);
    }

    // チーム内のプレイヤー更新
    void UpdatePlayerPanel()
    {
        // Fills the friend and enemy rows in descending score order, so each team's rows come out
        // ranked.
        CNetworkManager NetMan = CMonoSingleton<CNetworkManager>.Instance;
        CUserReplicationInfo MyURI = NetMan.GetMyUserReplicationInfo();
        if (MyURI.IsNull())
        {
            return;
        }
        // チーム内プレイヤーをスコア順にソート
        int[] sortedScores;
        SUserId[] SortedUserIDs;
        GetRankSortedScoreAndUserID( out sortedScores, out SortedUserIDs );

        // Every player whose score reaches this value gets the rank badge, so ties for first all
        // show it.
        int topScore = sortedScores[0];
        // Separate cursors into m_FriendPanels and m_EnemyPanels. Each one advances only when a
        // row is filled on its side.
        int FIdx = 0;
        int EIdx = 0;
        foreach (var userId in SortedUserIDs)
        {
            // The lookup is tried with false first and retried with true only if no pawn comes
            // back.
            CPlayerPawn pp = AGameInfo.Current.FindPawn(userId, false) as CPlayerPawn;
            if( pp.IsNull() )
            {
                pp = AGameInfo.Current.FindPawn(userId, true) as CPlayerPawn;
            }
            if (pp.CheckNull())
            {
                continue;
            }
            CPawnReplicationInfo PRI = pp.PRI;
            if (PRI.CheckNull())
            {
                continue;
            }
            IPawnReplicationData PRD = PRI.PRD;
            if (PRD.CheckNull())
            {
                continue;
            }

            SUserId UserId = userId;    // ref渡しになるのでコピーして値渡しに
            IUserReplicationData URD = NetMan.FindCachedURD(ref UserId, PRD.IsBot);
            if (URD.CheckNull())
            {
                continue;
            }

            // Users who are offline or no longer in game are left out and take no row, so later
            // players move up a rank.
            if ( !URD.IsOnline || URD.UserState != EUserState.InGame )
            {
                continue;
            }

            bool bHighScore = PRD.Score >= topScore;

            // A user on the local player's team fills a friend row, in whatever order the sorted
            // IDs give.
            if (URD.TeamId == MyURI.URD.TeamId)
            {
                CPlayerPanel FPlayer = m_FriendPanels[FIdx];
                // The local player is recognised by comparing the pawn's user ID with the one in
                // save data.
                if ( PRD.UserId == CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId )
                {
                    FPlayer.m_TXTTeamIdx        .color = m_TeamRankingLocalPlayerColor;
                    FPlayer.m_TXTPlayerName     .color = m_TeamRankingLocalPlayerColor;
                    FPlayer.m_TXTPlayerKillCount.color = m_TeamRankingLocalPlayerColor;
                    FPlayer.m_TXTFieldObjKillCount.color = m_TeamRankingLocalPlayerColor;
                }
                else
                {
                    FPlayer.m_TXTTeamIdx        .color = m_TeamRankingOtherPlayerColor;
                    FPlayer.m_TXTPlayerName     .color = m_TeamRankingOtherPlayerColor;
                    FPlayer.m_TXTPlayerKillCount.color = m_TeamRankingOtherPlayerColor;
                    FPlayer.m_TXTFieldObjKillCount.color = m_TeamRankingOtherPlayerColor;
                }

                UpdateEachPlayerPanel(FPlayer, PRD, URD, bHighScore);
                FIdx++;
            }
            else if (URD.TeamId != -1)
            {
                // Users on any other team except -1 fill enemy rows. Users with TeamId -1 are left
                // out entirely.
                UpdateEachPlayerPanel(m_EnemyPanels[EIdx], PRD, URD, bHighScore);
                EIdx++;
            }
        }
    }
    // プレイヤーパネル個別更新処理
    void UpdateEachPlayerPanel(CPlayerPanel i_PlayerPanel, IPawnReplicationData i_PRD, IUserReplicationData i_URD, bool i_bHighScore)
    {
        // Returns before changing the row if any input is null, so a row skipped here keeps its
        // Setup defaults.
        if (i_PlayerPanel.CheckNull() ||
            i_PRD.CheckNull() ||
              i_URD.CheckNull() )
        {
            return;
        }
        CResourceManager RM = CMonoSingleton<CResourceManager>.Instance;
        // If the character cannot be found, the row is left untouched, not even with the name or
        // score.
        ICharacterDef charaDef = RM.DB.GetCharacterDef(i_URD.InstantiateData.CharacterId);
        if (charaDef.CheckNull())
        {
            return;
        }
        i_PlayerPanel.ChangeIcon( charaDef.IconResPath );

        i_PlayerPanel.m_TXTPlayerName     .text = i_URD.UserName;
        // The team index is zero-based and shown one-based with two digits. For example, 0 becomes
        // "01" and 11 becomes "12".
        i_PlayerPanel.m_TXTTeamIdx        .text = string.Format("{0:00}", i_URD.TeamPlayerIndex + 1);
        i_PlayerPanel.m_TXTScore          .text = i_PRD.Score.ToString();
        i_PlayerPanel.m_TXTPlayerKillCount.text = i_PRD.PlayerKillCount.ToString();
        i_PlayerPanel.m_TXTFieldObjKillCount.text = i_PRD.FieldObjectKillCount.ToString();
        if ( i_bHighScore )
        {
            i_PlayerPanel.m_GORankBadge.SetActive(true);
        }
        if ( i_URD.IsMapOwner )
        {
            i_PlayerPanel.m_GOMapUsed.SetActive(true);
        }
    }
    // スコア更新
    void UpdateScore()
    {
        CNetworkManager NetMan = CMonoSingleton<CNetworkManager>.Instance;
        CUserReplicationInfo pri = NetMan.GetMyUserReplicationInfo();
        // Team IDs are treated as 0 and 1, so 1 minus the local team gives the opponent. For
        // example, team 0 faces team 1.
        int FScore = AGameInfo.Current.GRI.GRD.GetScore( pri.URD.TeamId );
        int EScore = AGameInfo.Current.GRI.GRD.GetScore( 1 - pri.URD.TeamId );
        m_TXTFriendScore.text = FScore.ToString();
        m_TXTEnemyScore .text = EScore.ToString();

        // The headline comes from GetBattleResult, which reads the team from LocalPlayerTeamId
        // rather than from the replication data used just above.
        var result = GetBattleResult();
        switch( result )
        {
            case EBattleResult.Win:
                m_TXTTeamResult.text = "Win";
                break;
            case EBattleResult.Lose:
                m_TXTTeamResult.text = "Lose";
                break;
            case EBattleResult.Draw:
                m_TXTTeamResult.text = "Draw";
                break;
        }
    }

    EBattleResult GetBattleResult()
    {
        // Equal scores are a Draw, a higher local score is a Win and anything else is a Lose. For
        // example, 3 against 2 is a Win.
        int PlayerTeamId = AGameInfo.Current.LocalPlayerTeamId;
        int PlayerScore = AGameInfo.Current.GRI.GRD.GetScore(PlayerTeamId);
        int EnemyScore = AGameInfo.Current.GRI.GRD.GetScore(1 - PlayerTeamId);

        if (PlayerScore == EnemyScore)
        {
            return EBattleResult.Draw;
        }
        else if (PlayerScore > EnemyScore)
        {
            return EBattleResult.Win;
        }
        else
        {
            return EBattleResult.Lose;
        }
    }

    // プレイヤーリザルト更新
    void UpdatePlayerResult()
    {
        // 初期値は現在値
        ulong playerExp = SaveMan.UserData.Exp;
        // Starts the level and total from the saved experience before this battle, so the tween
        // below counts up from the old value.
        int playerMaxLevel = ResMan.DB.CalcUserLevel(playerExp);

        m_PlayerResultPanels.m_TXTPlayerLevel.text = (playerMaxLevel+1).ToString();

        // 今回の試合で得られた経験値を算出して
        ulong battleExp = CalcBattleExpPlayer();
        // If the local pawn is missing, this returns after the level text is set but before the
        // battle experience is shown or saved.
        CPlayerPawn pp = AGameInfo.Current.LocalPlayerController.Pawn as CPlayerPawn;
        if (pp.CheckNull())
        {
            return;
        }
        // ブーストアイテム効果を適用
        if (pp.CheckBoostItemActive(EBoostEffect.PlayerExp))
        {
            // The boosted value is truncated to a whole number. For example, 170 × 1.5 gives 255,
            // and 171 × 1.5 = 256.5 gives 256.
            battleExp = (ulong)(battleExp * pp.GetBoostEffectFactor(EBoostEffect.PlayerExp));
        }

        m_PlayerResultPanels.m_TXTBattleExp.text = battleExp.ToString();
        // 現在値を更新
        m_PlayerResultPanels.m_TXTTotalExp.text = playerExp.ToString();
        // ゲージ設定
        m_PlayerResultPanels.m_IMGExpGauge.fillAmount = ResMan.DB.CalcLevelRatio(playerExp);
        // Save data is credited at once, before the bar animation. The on-screen count only
        // catches up over m_cBarAnimationTime.
        CMonoSingleton<CSaveDataManager>.Instance.UserData.Exp += battleExp;

        float from, to;
        from = playerExp;
        to   = playerExp + battleExp;
        // iTween tweens a float from "from" to "to" linearly. On each update it calls the method
        // named by "onupdate" on "onupdatetarget", so renaming PlayerExpUpdate breaks this without
        // a compile error.
        Hashtable args = new Hashtable();
        args.Add("from", from);
        args.Add("to", to);
        args.Add("time", m_cBarAnimationTime);
        args.Add("easetype", iTween.EaseType.linear);
        args.Add("onupdate", "PlayerExpUpdate");	// 値を更新する時に実行するメソッド名
        args.Add("onupdatetarget", this.gameObject);// 上記メソッドが存在するGameObject
        iTween.ValueTo(m_PlayerResultPanels.m_TXTTotalExp.gameObject, args);
    }
    // イージングアップデート処理
    // プレイヤーの経験値テキスト、レベルゲージの値を変更し続けます
    void PlayerExpUpdate(float stepvalue)
    {
        // The tweened float is floored before conversion. The level shown is one above what
        // CalcUserLevel returns, matching UpdatePlayerResult.
        int playerMaxLevel = ResMan.DB.CalcUserLevel((ulong)Mathf.FloorToInt(stepvalue));
        m_PlayerResultPanels.m_TXTPlayerLevel.text = (playerMaxLevel + 1).ToString();
        m_PlayerResultPanels.m_TXTTotalExp.text = Mathf.FloorToInt(stepvalue).ToString();
        // Uses the float overload, so the gauge moves smoothly within a level instead of in
        // whole-point steps.
        m_PlayerResultPanels.m_IMGExpGauge.fillAmount = ResMan.DB.CalcLevelRatioF(stepvalue);
    }
    // キャラクターリザルト更新
    void UpdateCharacterResult()
    {
        // 使用キャラクターのデータを取得
        IUserCharacterData userCharaData = GetCurrentUserCharaData();
        // キャラクター定義取得
        ICharacterDef charaDef = GetCurrentCharaDef();

        // The character's name is built from LastName followed by FirstName here. The reward
        // window joins the same two fields in the opposite order.
        m_CharacterResultPanels.m_TXTCharacterName.text = ( charaDef.LastName + charaDef.FirstName );

        // 今回の試合で得られた経験値を算出して
        ulong battleExp = CalcBattleExpCharacter();

        CPlayerPawn pp = AGameInfo.Current.LocalPlayerController.Pawn as CPlayerPawn;
        if (pp.CheckNull())
        {
            return;
        }
        // ブーストアイテム効果を適用
        if (pp.CheckBoostItemActive(EBoostEffect.CharacterExp))
        {
            // Character experience gets its own boost type, separate from the player experience
            // boost.
            battleExp = (ulong)(battleExp * pp.GetBoostEffectFactor(EBoostEffect.CharacterExp));
        }

        m_CharacterResultPanels.m_TXTBattleExp.text = battleExp.ToString();

        float from, to;
        // The animation range runs from the stored experience to the stored value plus the battle
        // gain. Both are taken before save data changes.
        from = userCharaData.Exp;
        to   = userCharaData.Exp + battleExp;
        // Builds a copy of the current character data with the added experience and stores that
        // copy in save data. The userCharaData read above is not changed in place.
        CUserCharacterData newCharaData = new CUserCharacterData(userCharaData);
        newCharaData.exp += (uint)battleExp;
        CMonoSingleton<CSaveDataManager>.Instance.UserData.SetCharacterData(newCharaData);
        // Draws the starting level, text and gauge immediately, so the panel is correct before the
        // tween's first update arrives.
        CharacterExpUpdate(from);
        Hashtable args = new Hashtable();
        args.Add("from", from);
        args.Add("to", to);
        args.Add("time", m_cBarAnimationTime);
        args.Add("easetype", iTween.EaseType.linear);
        args.Add("onupdate", "CharacterExpUpdate");	// 値を更新する時に実行するメソッド名
        args.Add("onupdatetarget", this.gameObject);// 上記メソッドが存在するGameObject
        iTween.ValueTo(m_CharacterResultPanels.m_TXTTotalExp.gameObject, args);
    }
    // イージングアップデート処理
    // キャラクターの経験値テキスト、レベルゲージの値を変更し続けます
    void CharacterExpUpdate(float stepvalue)
    {
        ICharacterDef charaDef = GetCurrentCharaDef();
        // 整数値に変換
        int intval = Mathf.FloorToInt(stepvalue);
        // Floored to whole points before CalcLevel. For example, a stepvalue of 350.7 is looked up
        // as 350.
        int charaLevel = charaDef.CalcLevel((uint)intval);

        m_CharacterResultPanels.m_TXTCharacterLevel.text = (charaLevel+1).ToString();
        m_CharacterResultPanels.m_TXTTotalExp.text = Mathf.FloorToInt(stepvalue).ToString();

        // キャラパラメータ定義取得
        ICharacterPerfParams nextCharaParam = charaDef.GetPerfParams(charaLevel + 2);
        // The fill is taken against the experience required by the parameters at level charaLevel
        // + 2.
        float nextExpThreshold = nextCharaParam.NecessaryExp;
        // A threshold below 1 is clamped to 1, so the division below cannot be by zero.
        if (nextExpThreshold < 1)
        {
            nextExpThreshold = 1;
        }
        // Divides the raw tweened total by the threshold. For example, 350 against a threshold of
        // 1000 gives 0.35. The gauge clamps values above 1.
        m_CharacterResultPanels.m_IMGExpGauge.fillAmount = (float)(stepvalue) / nextExpThreshold;
    }

    /*
     * 経験値計算
     */
    ulong CalcBattleExpPlayer()
    {
        // Reads the local controller's pawn score directly, without the null checks used by the
        // callers.
        IPawnReplicationData PRD = AGameInfo.Current.LocalPlayerController.Pawn.PRI.PRD;

        int BattleBonusExp = 0;

        var result = GetBattleResult();
        switch( result )
        {
            case EBattleResult.Win:
                BattleBonusExp = m_SOOnlineBattleResultSettings.WinTeamBonusExp;
                break;
            case EBattleResult.Lose:
                BattleBonusExp = m_SOOnlineBattleResultSettings.LoseTeamBonusExp;
                break;
            // A Draw pays the same bonus as a Lose.
            case EBattleResult.Draw:
                BattleBonusExp = m_SOOnlineBattleResultSettings.LoseTeamBonusExp;
                break;
        }

        // The gain is the battle score plus the result bonus. For example, a score of 120 with a
        // win bonus of 50 gives 170.
        ulong getExp = (ulong)(PRD.Score + BattleBonusExp);
        return getExp;
    }
    // キャラクター経験値取得処理
    ulong CalcBattleExpCharacter()
    {
        // Character experience equals player experience before boosts. Only the boost applied by
        // each caller can make them differ.
        return CalcBattleExpPlayer();
    }
    // 対戦結果に応じたゲームマネーの算出
    uint CalcBattleMoney()
    {
        // Base money comes from the result, with a Draw paid at the Lose rate. It stays 0 if the
        // result matches no case.
        uint getGMoney = 0;

        var result = GetBattleResult();
        switch (result)
        {
            case EBattleResult.Win:
                getGMoney = m_SOOnlineBattleResultSettings.WinTeamBaseGMoney;
                break;
            case EBattleResult.Lose:
                getGMoney = m_SOOnlineBattleResultSettings.LoseTeamBaseGMoney;
                break;
            case EBattleResult.Draw:
                getGMoney = m_SOOnlineBattleResultSettings.LoseTeamBaseGMoney;
                break;
        }

        // エフェクト効果Game Moneyを適用
        CPlayerPawn pp = AGameInfo.Current.LocalPlayerController.Pawn as CPlayerPawn;
        // Without a player pawn, the base amount is returned with no boost applied.
        if (pp.CheckNull())
        {
            return getGMoney;
        }
        // ブーストアイテム効果を適用
        if (pp.CheckBoostItemActive(EBoostEffect.GMoney))
        {
            // The boosted amount is truncated to a whole number. For example, 100 × 1.25 gives
            // 125.
            getGMoney = (uint)(getGMoney * pp.GetBoostEffectFactor(EBoostEffect.GMoney));
        }

        return getGMoney;
    }
    //
    //
    // 共通処理。今後調整を行う想定
    //
    // 現在のキャラクター定義取得
    ICharacterDef GetCurrentCharaDef()
    {
        // The character is the save data's PlayCharacterId, not the character replicated for the
        // battle.
        return ResMan.DB.GetCharacterDef(CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayCharacterId);
    }
    // 現在利用中のキャラクターのデータ取得
    IUserCharacterData GetCurrentUserCharaData()
    {
        return SaveMan.UserData.GetCharacterData(CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayCharacterId);
    }

    // 武器情報更新
    void UpdateWeaponPanel()
    {
        var sdm = CMonoSingleton<CSaveDataManager>.Instance;
        var rm = CMonoSingleton<CResourceManager>.Instance;
        // 使用キャラクターのデータを取得
        IUserCharacterData userCharaData = GetCurrentUserCharaData();

        // Walks the fixed four weapon slots. This bound has to match the four
        // WeaponDurabillityUpdate methods and the size of m_WeaponPanels.
        for (int idx = 0; idx < 4; ++idx)
        {
            long bid = userCharaData.GetWeaponBelongingId(idx);
            // A belonging ID of 0 marks an empty slot. Empty slots, and slots whose data or
            // definition is missing, are hidden instead of shown blank.
            if (bid == 0)
            {
                m_WeaponPanels[idx].m_GORoot.SetActive(false);
                continue;
            }
            IUserWeaponData uwd = sdm.UserData.GetWeaponData(bid);
            if (uwd.CheckNull())
            {
                m_WeaponPanels[idx].m_GORoot.SetActive(false);
                continue;
            }
            IWeaponDef wDef = rm.DB.GetWeaponDef(uwd.WeaponId);
            if (wDef.CheckNull())
            {
                m_WeaponPanels[idx].m_GORoot.SetActive(false);
                continue;
            }

            // Slot labels are one-based with two digits. For example, slot index 0 shows "Weapon
            // Slot 01".
            m_WeaponPanels[idx].m_TXTWeaponSlot.text = "Weapon Slot " + string.Format("{0:00}", idx + 1);
            m_WeaponPanels[idx].m_TXTName.text = wDef.Name;

            // Only the Human and Material categories update the label and icon. Any other category
            // leaves both as they were.
            switch (wDef.AntiObjCat)
            {
                case EObjectCategory.Human:
                    m_WeaponPanels[idx].m_TXTObjCategory.text = "Anti Human";
                    m_WeaponPanels[idx].ChangeObjCategoryIcon(m_SPAntiHuman);
                    break;
                case EObjectCategory.Material:
                    m_WeaponPanels[idx].m_TXTObjCategory.text = "Anti Object";
                    m_WeaponPanels[idx].ChangeObjCategoryIcon(m_SPAntiObj);
                    break;
            }

            m_WeaponPanels[idx].ChangeIcon(wDef.PicResPath);

            // Performance parameters are taken at the weapon's current level.
            IWeaponPerfParams wp = wDef.GetPerfParams(uwd.Level);

            float beforeCondition = 1.0f;
            // Condition is remaining durability as a share of full durability. For example,
            // durability 100 with fatigue 30 gives 0.7, and fatigue 150 gives 0. Durability 0
            // counts as full.
            float afterCondition = (0.0f < wp.Durability) ? Mathf.Max(wp.Durability - uwd.Fatigue, 0) / wp.Durability : 1.0f;
            // Both bars start full. Only the main gauge is tweened down, so the red gauge stays at
            // the starting value behind it.
            m_WeaponPanels[idx].m_IMGConditionGauge.fillAmount =
            m_WeaponPanels[idx].m_IMGConditionGaugeRed.fillAmount = beforeCondition;
            m_WeaponPanels[idx].m_GORoot.SetActive(true);

            Hashtable args = new Hashtable();
            args.Add("from", beforeCondition);
            args.Add("to", afterCondition);
            args.Add("time", m_cBarAnimationTime);
            // The callback name carries the slot index. For example, slot 2 calls
            // WeaponDurabillityUpdate2, so each bar is driven by its own method.
            args.Add("onupdate", "WeaponDurabillityUpdate" + idx.ToString());	// 値を更新する時に実行するメソッド名
            args.Add("onupdatetarget", this.gameObject);// 上記メソッドが存在するGameObject
            iTween.ValueTo(m_WeaponPanels[idx].m_IMGConditionGauge.gameObject, args);
        }
    }
    // 武器耐久値バーアニメーション
    void WeaponDurabillityUpdate0(float stepvalue)
    {
        // Each of these callbacks writes the tweened value into one fixed slot's main gauge.
        m_WeaponPanels[0].m_IMGConditionGauge.fillAmount = stepvalue;
    }
    void WeaponDurabillityUpdate1(float stepvalue)
    {
        m_WeaponPanels[1].m_IMGConditionGauge.fillAmount = stepvalue;
    }
    void WeaponDurabillityUpdate2(float stepvalue)
    {
        m_WeaponPanels[2].m_IMGConditionGauge.fillAmount = stepvalue;
    }
    void WeaponDurabillityUpdate3(float stepvalue)
    {
        m_WeaponPanels[3].m_IMGConditionGauge.fillAmount = stepvalue;
    }
    void WeaponDurabillityComplete(int i)
    {
        // Hides the red gauge of slot i.
        m_WeaponPanels[i].m_IMGConditionGaugeRed.gameObject.SetActive(false);
    }

    //----------------------------------------
    //
    // リワード獲得ウィンドウを開く。
    //
    //----------------------------------------
    protected bool OpenRewardGetWindow(
        CUICmnMessageBGWin i_MsgBGWin,
        IReward i_Reward,
        float i_TimeoutTime)   // 秒単位、負数は時間切れ無し
    {
        // Returns false without showing anything when either argument is null. A negative timeout,
        // as the parameter comment says, keeps the window open until it is closed.
        if (i_MsgBGWin == null || i_Reward == null)
        {
            return false;
        }

        // 報酬獲得サウンド
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_IG_RewardGet);

        // アイコンパス
        string itemIconPath = null;

        // 獲得品目の名前
        CDataBase db = CMonoSingleton<CResourceManager>.Instance.DB;
        string itemName = null;
        switch (i_Reward.ItemType)
        {
            case ERewardItemType.MEDAL:
                {
                    int param = i_Reward.Count;
                    // Money rewards are named by their count followed by the currency word. For
                    // example, a count of 500 puts 500 at the front of the name.
                    itemName = param + "ゲームマネー";
                }
                break;
            case ERewardItemType.MATERIAL:
                {
                    // 合成用素材は種別が混合しているので、IDで検索しなくてはならない。
                    IMaterialDef materialDef = db.GetMaterialDef(i_Reward.ItemId);
                    // Materials and chips share one reward type, so the ID is tried as a material
                    // first, then as a chip, and falls back to a fixed name.
                    if ( materialDef != null )
                    {
                        itemName = materialDef.Name;
                    }
                    else
                    {
                        IChipDef chipDef = CMonoSingleton<CResourceManager>.Instance.DB.GetChipDef(i_Reward.ItemId);
                        if (chipDef != null)
                        {
                            itemName = chipDef.Name;
                        }
                        else
                        {
                            itemName = "不明な合成素材";
                        }
                    }
                }
                break;
            case ERewardItemType.WEAPON:
                {
                    IWeaponDef weaponDef = db.GetWeaponDef(i_Reward.ItemId);
                    if (weaponDef != null)
                    {
                        itemName = weaponDef.Name;
                        // Only weapon rewards set an icon path, so only they get a picture in the
                        // window.
                        itemIconPath = weaponDef.PicResPath;
                    }
                    else
                    {
                        itemName = "不明な武器";
                    }
                }
                break;
            case ERewardItemType.FieldObject:
                {
                    IFieldObjectDef fieldObjDef = db.GetFieldObjectDef(i_Reward.ItemId);
                    if (fieldObjDef != null)
                    {
                        itemName = fieldObjDef.Name;
                    }
                    else
                    {
                        itemName = "不明なフィールドオブジェクト";
                    }
                }
                break;
            case ERewardItemType.MAP:
                {
                    IBaseMapDef baseMapDef = db.GetBaseMapDef(i_Reward.ItemId);
                    if (baseMapDef != null)
                    {
                        itemName = baseMapDef.Name;
                    }
                    else
                    {
                        itemName = "不明なベースマップ";
                    }
                }
                break;
            case ERewardItemType.CHARACTER:
                {
                    ICharacterDef charaDef = db.GetCharacterDef(i_Reward.ItemId);
                    if (charaDef != null)
                    {
                        itemName = charaDef.FirstName + charaDef.LastName;
                    }
                    else
                    {
                        itemName = "不明なキャラクター";
                    }
                }
                break;
            case ERewardItemType.COSTUME:
                {
                    IClothesDef clothesDef = db.GetClothesDef(i_Reward.ItemId);
                    if (clothesDef != null)
                    {
                        itemName = clothesDef.Name;
                    }
                    else
                    {
                        itemName = "不明な衣装";
                    }
                }
                break;
            case ERewardItemType.BOOST:
                {
                    IBoostItemDef itemDef = db.GetBoostItemDef(i_Reward.ItemId);
                    if (itemDef != null)
                    {
                        itemName = itemDef.Name;
                    }
                    else
                    {
                        itemName = "不明なブーストアイテム";
                    }
                    // Boost and limit rewards append a space, the count and a unit word to the
                    // name.
                    int param = i_Reward.Count;
                    itemName = itemName + " " + param + "個";
                }
                break;
            case ERewardItemType.LimitIncreaser:
                {
                    ILimitIncreaserDef itemDef = db.GetLimitIncreaserDef(i_Reward.ItemId);
                    if (itemDef != null)
                    {
                        itemName = itemDef.Name;
                    }
                    else
                    {
                        itemName = "不明な制限アップ";
                    }
                    int param = i_Reward.Count;
                    itemName = itemName + " " + param + "個";
                }
                break;
        }

        // An item type that matches no case leaves the name null, and the window is not opened.
        if (string.IsNullOrEmpty(itemName))
        {
            return false;
        }

        // モーダルウィンドウ設定
        i_MsgBGWin.IsVisible = true;
        i_MsgBGWin.TitleText = "リワード獲得";
        i_MsgBGWin.SetMessageText(0, itemName + "を獲得しました。");
        i_MsgBGWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
        // The default OK action only closes the window. GiveRewardToPlayer replaces this callback
        // after the window opens so that closing it also moves on.
        i_MsgBGWin.OnButtonClickCallback = (buttonId) =>
        {
            i_MsgBGWin.Close(() =>
            {
                i_MsgBGWin.IsVisible = false;
            });
        };

        // アイコン画像が取得できた場合は背景に表示する
        // ※さしあたり、アイコンが取得できた場合は武器報酬と決め打ち。
        Sprite bgSprite = null;
        if (!string.IsNullOrEmpty(itemIconPath))
        {
            bgSprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(itemIconPath);
            if (bgSprite.IsValid())
            {
                i_MsgBGWin.SetBG(bgSprite);
            }
        }

        // The window's own background image is hidden. The sprite is shown through m_RewardImage
        // instead, and that image receives null when no icon was loaded.
        i_MsgBGWin.BGImage.gameObject.SetActive(false);
        i_MsgBGWin.SetWindowSize(m_RewardWindowSize);
        m_CmonWindowBGText.gameObject.SetActive(false);
        m_RewardWithEffectObj.SetActive(true);
        // Copies the current plain text into the effect text before the reward window opens.
        // OnClick_RewardResult restores the plain text afterwards.
        m_RewardEffectText.text = m_CmonWindowBGText.text;
        m_RewardImage.sprite = bgSprite;

        // モーダルウィンドウ開く
        i_MsgBGWin.Open(null, i_TimeoutTime);

        return true;
    }

    /* 
     * コールバック
     */
    // 各種ダイアログ次へ進む処理
    void OnClick_Next()
    {
        // Each click advances one page. The money step moves on through its window callback rather
        // than through a later click.
        switch (m_DialogState)
        {
            // Leaving the team page computes and saves experience here, so this branch must run
            // only once per result.
            case EDialogState.TeamResult:
                m_GOTeamResult.SetActive(false);

                UpdatePlayerResult();
                UpdateCharacterResult();
                UpdateWeaponPanel();

                m_GOPlayerResult.SetActive(true);

                m_DialogState = EDialogState.PlayerResult;
                break;

            case EDialogState.PlayerResult:

                // メッセージウィンドウ
                string window_Txt = CalcBattleMoney() + "ゲームマネー";

                // モーダルウィンドウ設定
                m_CommonWindow.IsVisible = true;
                // Shows the money amount from CalcBattleMoney.
                m_CommonWindow.TitleText = "獲得ゲームマネー";
                m_CommonWindow.SetMessageText(0, window_Txt);
                m_CommonWindow.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
                // Closing the window calls OnClick_MoneyResult, which also sets the state to
                // RewardResult.
                m_CommonWindow.OnButtonClickCallback = (buttonId) =>
                {
                    m_CommonWindow.Close(() =>
                    {
                        m_CommonWindow.IsVisible = false;
                        OnClick_MoneyResult();
                    });
                };

                // Hides the plain window text and shows its effect copy. OnClick_MoneyResult swaps
                // them back.
                m_CmnWindowText.gameObject.SetActive( false );
                m_TextWithEffectObj.SetActive(true);
                m_EffectText.text = m_CmnWindowText.text;

                // モーダルウィンドウ開く
                m_CommonWindow.Open(null, -1);

                // The state is set right after the window opens. A Next click while the window is
                // still open takes the MoneyResult branch below.
                m_DialogState = EDialogState.MoneyResult;
                break;

            // RewardResult and AchivementResult only advance the state. Nothing is shown until the
            // last page reveals the Matching button.
            case EDialogState.MoneyResult:

                m_DialogState = EDialogState.RewardResult;
                break;

            case EDialogState.RewardResult:

                m_DialogState = EDialogState.AchivementResult;
                break;

            case EDialogState.AchivementResult:

                m_BtnMatching.gameObject.SetActive(true);
                break;
        }
    }


    bool CheckGiveRewardToPlayer()
    {
        var NetMan = CMonoSingleton<CNetworkManager>.Instance;
        CUserReplicationInfo MyURM = NetMan.GetMyUserReplicationInfo();

        int PlayerScore = AGameInfo.Current.GRI.GRD.GetScore( MyURM.URD.TeamId );
        int OpponentScore = AGameInfo.Current.GRI.GRD.GetScore(1 - MyURM.URD.TeamId);

        // Returns true on a win or a draw, and false only when the local team scored less.
        if( PlayerScore < OpponentScore )
        {
            return false;
        }
        return true;

    }

    void GiveRewardToPlayer()
    {
        var NetMan = CMonoSingleton<CNetworkManager>.Instance;
        CUserReplicationInfo MyURM = NetMan.GetMyUserReplicationInfo();

        IReward rewardData = null;
        // Only the first entry of the reward list is used.
        if (MyURM != null && MyURM.URD.RewardList != null && MyURM.URD.RewardList.Count > 0)
        {
            rewardData = MyURM.URD.RewardList[0];
        }
        Debug.LogError("TODO  報酬をリスト全てチェックするようにする");

        // When there is no reward, the flow moves straight on as if the reward window had been
        // closed.
        if (rewardData.IsNull())
        {
            OnClick_RewardResult();
            return;
        }

        // Normalising the reward supplies the display name and the receive box item type used
        // below.
        CDBNormalizer.RewardItem RewardItem = CDBNormalizer.RewardItem.Normalize(rewardData);

        // 報酬はボックスに格納する
        {
            CUserReceiveBoxData receiveBoxData = new CUserReceiveBoxData();
            receiveBoxData.receiveDate = CMonoSingleton<CWebRequestManager>.Instance.NowTime;
            // The reward is placed in the receive box with a timestamp from the web request
            // manager's clock and an expiry 7 days later.
            receiveBoxData.expireDate = receiveBoxData.receiveDate.AddDays(7);
            receiveBoxData.title = RewardItem.Name;
            receiveBoxData.message = "対戦報酬";

            CReceiveBoxItem item = new CReceiveBoxItem();
            item.eItemType = RewardItem.ReceiveBoxItemType;
            item.itemId = rewardData.ItemId;
            item.count = rewardData.Count;
            receiveBoxData.itemList.Add(item);

            // The entry is stored before any window is shown, so it is kept even if the window
            // cannot open.
            CMonoSingleton<CSaveDataManager>.Instance.UserData.SetReceiveBoxData(receiveBoxData);
            // ボックスへ格納
        }

        OpenRewardGetWindow(m_CommonBGWindow, rewardData, -1);

        // Replaces the callback set inside OpenRewardGetWindow so that closing the window also
        // runs OnClick_RewardResult. This has to follow the open call, or the open call would
        // overwrite it.
        m_CommonBGWindow.OnButtonClickCallback = (buttonId) =>
        {
            m_CommonBGWindow.Close(() =>
            {
                m_CommonBGWindow.IsVisible = false;
                OnClick_RewardResult();
            });
        };

    }

    void OnClick_MoneyResult()
    {
        // Reverses the text swap made when the money window opened.
        m_CmnWindowText.gameObject.SetActive(true);
        m_TextWithEffectObj.SetActive(false);

        m_DialogState = EDialogState.RewardResult;
    }

    void OnClick_RewardResult()
    {
        m_CmonWindowBGText.gameObject.SetActive(true);
        m_RewardWithEffectObj.SetActive(false);

        // Online versus play offers Matching. Co-op and offline games instead rebind Next to
        // OnClick_Home, which removes the OnClick_Next listener.
        if (AGameInfo.Current.IsOnlineGame && !AGameInfo.Current.IsCoopGame)
        {
            m_BtnMatching.gameObject.SetActive(true);
        }
        else
        {
            m_BtnNext.onClick.RemoveAllListeners();
            m_BtnNext.onClick.AddListener(OnClick_Home);
        }
    }
    void OnClick_Matching()
    {
        // オンライン対戦ならば、もう一度対戦したい
        var online = AGameInfo.Current as CGameInfoOnline;
        // The cast gives null when the current game is not an online one, so the request is made
        // only for online games.
        if (online.CheckValid())
        {
            online.OnClickResultToMatching();
        }
    }
    void OnClick_Home()
    {
        // Co-op games leave through the online matching request. All other games go home through
        // the offline game info, if the current game is one.
        if (AGameInfo.Current.IsCoopGame)
        {
            var coop = AGameInfo.Current as CGameInfoOnline;
            if (coop.CheckValid())
            {
                coop.OnClickResultToMatching();
            }
            return;
        }

        var scene = AGameInfo.Current as CGameInfoOffline;
        if (scene.CheckValid())
        {
            scene.OnClickResultToHome();
        }
    }
}
