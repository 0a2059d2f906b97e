/*
 * Holds game-wide settings in one static class: version numbers, timings in seconds, team sizes,
 * Unity layer indices and bit masks, animator parameter and scene names, and UI strings. Layer
 * indices are looked up by name through LayerMask.NameToLayer when the class's statics first
 * initialize, and each mask is built from one of those indices. A few static methods and
 * properties map a game mode to a scene name or read the current settings from CSystemManager and
 * the rule table from CResourceManager to tell which kind of game is running. Many string and
 * float fields are static but not readonly, so any code can reassign them at runtime.
 */
using UnityEngine;

public static class GameDef
{
	/// <summary>
	/// ゲームのバージョンです。
	/// Major : サーバーとのプロトコルバージョンが変わった時などに上げる。
	/// Mimor 	: 次の正式リリースのバージョン
	/// Point   : 緊急パッチ、テストビルドのバージョン
	/// </summary>
	public const int AppVer_Major	= 0;
	public const int AppVer_Minor	= 7;
	public const int AppVer_Point	= 0;

	/// <summary>
	/// Built once when the class initializes by joining the three parts with '.' characters, so the
	/// current values give "0.7.0"; changing a part needs a rebuild because the parts are const.
	/// </summary>
	public static readonly string AppVer_String = AppVer_Major.ToString() + '.' + AppVer_Minor.ToString() + '.' + AppVer_Point.ToString();


	public const string CharacterBustName = "bust"; //キャラクター画面に出るキャラを上半身モデルに変更した時のため。

    //バトルロイヤルの開始時演出に使います
    public const string BattleRoyalBeginAnimationName = "battlestart_BR";

    //バトルロイヤルの開始時演出に使うCamera
    public const string BattleRoyalCamerAnimation = "BattleroyalCamera";

	//ゲーム中に表示される情報を消すまでの時間
	public const float ShowLogoTime = 1.0f;
	public const float LogoFadeTime = 1.0f;
	public const float InfomationTime	= 15.0f;

	//ゲーム開始時の部屋が閉まる時間(単位：秒)
	public const int RoomKillTime = 420; // 7 min * 60 sec

	// 抜けたプレイヤーの枠に誰を入れるか再探索する時間
	public const int AfterTeamMatchingAllowQuick = 30;

    // 「Escキーを押した」「はやおしクリック」 が行われた場合のスキップ倍率。
    public const float FadeSkipSpeedMultiplyer = 4f;


    //:- Result関連
    /// <summary>
    /// 順位表示演出の次のNPC表示までの待ち時間（秒）
    /// </summary>
    public const float ResultRankListDelayTime = 0.03f;

    /// <summary>
    /// ポイント表示用のTweenAnimationの演出周期（秒）
    /// </summary>
    public const float PointAnimationPeriod = 1.2f;

    /// <summary>
    /// Kill数表示用のTweenAnimationの演出周期（秒）
    /// </summary>
    public const float KillAnimationPeriod = 2.5f;

    /// <summary>
    /// Both money caps have eight digits, so they fit in uint as well as in int.
    /// </summary>
    public const uint MaxGMoney = 99999999;
    public const uint MaxRMoney = 99999999;

	#region 定数

	// プレイヤー
	public const int TeamPlayerNumMax	= 4;
	public const int TeamNum			= 2;
	/// <summary>
	/// Folded at compile time from the two values above, so 4 players times 2 teams gives 8, and
	/// changing either factor updates it.
	/// </summary>
	public const int AllPlayerNumMax	= TeamPlayerNumMax * TeamNum;
	/// <summary>
	/// -1 lies outside the valid IDs 0 to TeamNum-1, which BLUE_TEAM_ID and RED_TEAM_ID fill.
	/// </summary>
	public const int InvalidTeamId		= -1;
	public const int BLUE_TEAM_ID		= 0;
	public const int RED_TEAM_ID			= 1;
	
	#endregion

    // ニアマップとニアマップ2
    public const float MapAreaGroupDistance = 1.1f;
    public const float shieldDistance = 0.5f;

    /// <summary>
    /// NameToLayer returns -1 for a name not defined in the project's layer settings, so every
    /// index here depends on those names existing.
    /// </summary>
    public static readonly int LayerIndex_Default = LayerMask.NameToLayer("Default");
    public static readonly int LayerIndex_Transparentfx = LayerMask.NameToLayer("TransparentFX");
    public static readonly int LayerIndex_IgnoreLaycast = LayerMask.NameToLayer("Ignore Raycast");
    public static readonly int LayerIndex_UI = LayerMask.NameToLayer("UI");
    public static readonly int LayerIndex_FieldObject = LayerMask.NameToLayer("FieldObject");
    public static readonly int LayerIndex_Character = LayerMask.NameToLayer("Character");
    public static readonly int LayerIndex_FieldObjectCover = LayerMask.NameToLayer("FieldObjectCover");

    /// <summary>
    /// Each mask has one bit set at its layer's index; for example a layer at index 9 gives 1
    /// &lt;&lt; 9 = 512, and masks can be combined with | for raycasts.
    /// </summary>
    public static readonly int LayerMask_Default = (1 << LayerIndex_Default);
    public static readonly int LayerMask_IgnoreLaycast = (1 << LayerIndex_IgnoreLaycast);
    public static readonly int LayerMask_UI = (1 << LayerIndex_UI);
    public static readonly int LayerMask_FieldObject = (1 << LayerIndex_FieldObject);
    public static readonly int LayerMask_Character = (1 << LayerIndex_Character);
    public static readonly int LayerMask_FieldObjectCover = (1 << LayerIndex_FieldObjectCover);

    // フェードの通常の時間・ゲーム中での時間
    public const float DefaultFadeTime = 0.25f;
    public const float InGameFadeTime = 0.5f;

	//リポジトリに保存できるマップの最大数
	public const int 	MapSaveSlotMax 	= 76;
	//武器スロットの最大数
	public const int MaxWeaponSlot = 4;
	//ユーザーネームの最大文字数
	public const int	MaxUserNameLength = 10;

	// マッチングで使用する時間
	public const float MatchingOpenTime = 120.0f;
	public const float MatchingWaitTime = 120.0f;
	public const float MatchingSelectMapTime = 10.0f;
	public const float MatchingReadyToStartTime = 3.0f;
	public const int MinTeamMatch = 2; // 最低集まって欲しいチーム数
    public const float MatchingTutorialWaitTime = 1.0f;

    /// <summary>
    /// These names are static fields rather than const, so any caller can replace them, and the
    /// change is seen by every later reader.
    /// </summary>
    public static string reloadAnimationName = "reload";
    public static string HomeSceneTopBGParameter = "Top";
    public static string weaponIdleActionParameter = "IdleAction";
    public static string UserGripAnimationParameter = "UseGrip";
    public static string ActionIndexParamName = "ActionIndex";
    public static string IntroSubSceneAnimationName = "intro";
    public static string HideSubSceneAnimationName = "hideItem";
    public static string ShowSubSceneAnimationName = "showItem";
    public static string ExitSubSceneAnimationName = "exit";

    public static string CharacterWinPose = "WIN";
    public static string CharacterLosePose = "Lose";
    public static string CharacterDrawPose = "Draw";

    //ユーザーマップの最大サイズ
    public static readonly SIVectorXZ USERMAP_GRID_SIZE = new SIVectorXZ(30, 120);

    //ユーザーマップのHQの首位
    public static readonly SIVectorXZ HQDefaultPos = new SIVectorXZ(19, 0);

    //ユーザーマップのスクリーンショットのサイズ
    public static readonly SIVectorXZ UserMapScreenShotSize = new SIVectorXZ(128, 128);


    public static string hurtAnimationName = "TakeDamage";
    public static string hurtByRocketLauncherAnimationName = "TakeRocketLauncherDamage";
    public static float pitchHealthRate = 0.12f;
    public static string HomeSceneName = "home";

    /// <summary>
    /// クランの購入可能なレベルを表記する時のテキスト
    /// </summary>
    public static string requiredClanLevelMessage = "クランの購入可能なレベル：";
    /// <summary>
    /// ユーザーのクランレベルを表記する時のテキスト
    /// </summary>
    public static string playerClanLevelMessage = "ユーザーのクランレベル：";

    //UIのリッチテキストの色
    public static string richTextStyleNotEnough = "<color=#ff0000ff>";
    /// <summary>
    /// Opening rich-text color tags in RRGGBBAA form; the text using them must add the closing
    /// color tag itself, and the enough and search-keyword styles share the same color value.
    /// </summary>
    public static string richTextStyleEnough = "<color=#ffff00ff>";
    public static string richTextStyleSearchKeyword = "<color=#ffff00ff>";


    //最終結果発表時の待機時間
    public const float ShowResultTime = 10.0f;
    public const float ShowEntireResultTime = 50.0f;
    public const float ShowIndivisualResultTime = 50.0f;

    /// <summary>
    /// マッチングで待つ時間
    /// プレイヤー全員検知遅延時間
    /// </summary>
    public const float WaitForPlayersTimeOut = 20;

    /// <summary>
    /// クライアントが持つカメラにかかる遅延ノイズ
    /// </summary>
    public static float ExtraCameraNoise     = 1.2f;

    public const int hurtAnimationLayer = 8;
    /// <summary>
    /// A pixel count is multiplied by this factor to get the offset, so a 20-pixel difference gives
    /// 20 * 0.05 = 1.0.
    /// </summary>
    public static float PixelToMuzzleUnit   = 0.05f;    // 銃口OFFSET計算用 画素*PixelToMuzzleUnit = 誤差
    public static float PixelToTargetUnit   = 4.5f;     // ターゲットOFFSET計算用

    // リロード周りの設定をやめて、アニメ再生時間で調整するように変更
    public static float CharacterReloadAnimationLength = 2.5f;

	public const float homeYureWeight = 2f;

    public static float ProjectorHeight = 2.3f;
    // HomeのResultの素材が表示されるまで待つ時間的ななにか
    public const float ResultFirstRankAnimationDelay = 2f;

	// 重力(m/s)
	public const float worldGravity = 9.8f;

    /// <summary>
    /// プレイヤーが最大値まで回復する秒数
    /// </summary>
    public static float staminaRecoveryTime = 600;


	public const float DedicatedServerReadyGoWaitTimeAOW = 4.7f;
	public const float DedicatedServerReadyGoWaitTimeSingle = 4.3f;
	// バトルリザルトの最初にかけるアニメーション
	public const float BattleResultAnimTime = 2f;

    public const float MaxRunningTimeMargin = 20.0f;
	
	//t敵の視界に入った時の色変更用パラメータ
	public static string materialFrame = "_Frame";
	public static string materialFrameRange = "_FrameRange";

    public static string survivalUntilTimeout = "時間切れまで生存";


    #region Wave
    public const int UpgradeSoundID = 10009;
    public const float UpgradeAnimationPeriod = 2f;

    /// <summary>
    /// A shared mutable flag that starts false; nothing in this class sets it, so it is true only
    /// after other code assigns it.
    /// </summary>
    public static bool IsInGame = false;

    public static readonly string NoSkillText = "-------------";

	public static string UnlockCharacter = "新しいキャラクターが解放されました。";
    #endregion

    #region スタティックのシーンの名前
    /// <summary>
    /// The online flag matters only for Tutorial and for the default branch, so Wave with i_bOnline
    /// false still returns the online Wave scene; Tutorial with i_bOnline true returns null, which
    /// callers must handle.
    /// </summary>
    public static string GetGameModeSceneName( EGameMode i_eGameMode, bool i_bOnline = false )
	{
		switch (i_eGameMode)
		{
        case EGameMode.Annihilation:    return "Proto_GameSystem_OnlineAnnihilation" ;
        case EGameMode.Demolition:      return "Proto_GameSystem_OnlineDemolition" ;
        case EGameMode.Defense:         return "Proto_GameSystem_OnlineDefense" ;
        case EGameMode.Tutorial:        return ( i_bOnline ? null : "Proto_GameSystem_OfflineTutorial" );
        case EGameMode.Wave:			return "Proto_GameSystem_OnlineWave";
		case EGameMode.BattleRoyal:		return "Proto_GameSystem_BattleRoyal";
			
		default:
			{
				// Any mode not listed above falls here and picks between the online scene and the
				// map test scene by the flag alone.
				return (i_bOnline ? "Proto_GameSystem_OnlineAOW" : "Proto_GameSystem_MapTest" );
			}
		}
	}

	//ScriptableObjects/IgnorePreDownload/IgnorePredownloadData
    public const string AssetbundleIgnoreDefPath = "ScriptableObjects/IgnorePreDownload/IgnorePredownloadData";

    //シーンファイルの名前のフォーマット
    public const string StaticSceneStoryBunndle = "story/stage_";
	public const string StaticSceneBattleRoyalBundle = "battleroyal/stage_";
    public const string StaticSceneMultiplayer = "multiplayer/stage_";

    //プロトタイプシーンの名前から戦闘シーンに移行する時の名前変換
    public static string GetGameFieldSceneName( EGameFieldType i_GameFieldId )
	{
        // Every field type maps to this one scene name, so the argument does not change the
        // result.
        return "GameField_Stage01" ;
	}

    //Debugなら・・・
    public static string GetGameFieldSceneName_OrDebugGameFieldSceneName(EGameFieldType i_GameFieldId)
    {
        // Forwards to GetGameFieldSceneName, so both methods always return the same name.
        return GetGameFieldSceneName(i_GameFieldId);
    }

    #endregion

    public static Vector3 TeamDirection(int teamID)
    {
        // Only team 0 faces forward; any other ID, including RED_TEAM_ID and InvalidTeamId, gets
        // Vector3.back.
        return (teamID == 0) ? (Vector3.forward) : (Vector3.back);
    }

    public static bool IsOnlineGame
    {
        get
        {
            // Each read looks up the current settings and rule definition again, so
            // CSystemManager.Instance and CResourceManager.Instance must be ready whenever this
            // property is used.
            CGameConfig.CGameSettings Settings = CSystemManager.Instance.GameConfig.m_GameSettings;
            CGameRuleDef GameRule = (CGameRuleDef)CResourceManager.Instance.DB.GetGameRuleDef(Settings.gameRuleId);
            // True only when no story is set (storyId 0 or less), a rule definition was found, and
            // its mode is not Tutorial; a missing rule gives false.
            return Settings.storyId <= 0 && GameRule != null && GameRule.gameRuleData.eGameMode != EGameMode.Tutorial;
        }
    }
    public static bool IsStoryMode
    {
        get
        {

            CGameConfig.CGameSettings Settings = CSystemManager.Instance.GameConfig.m_GameSettings;
            CGameRuleDef GameRule = (CGameRuleDef)CResourceManager.Instance.DB.GetGameRuleDef(Settings.gameRuleId);
            // The result depends only on storyId, so any positive story ID counts as story mode
            // whatever the rule says.
            return Settings.storyId > 0;
        }
    }

    public static bool IsBattleRoyal
    {
        get
        {
            CGameConfig.CGameSettings Settings = CSystemManager.Instance.GameConfig.m_GameSettings;
            // The explicit cast gives null when the lookup returns null but throws if it returns
            // an object of another type.
            CGameRuleDef GameRule = (CGameRuleDef)CResourceManager.Instance.DB.GetGameRuleDef(Settings.gameRuleId);
            // A missing rule definition gives false rather than an exception.
            return GameRule != null && GameRule.gameRuleData.GameMode == EGameMode.BattleRoyal;
        }
    }

    public static bool IsClanBattle
    {
        get
        {
			// 現在はクランバトルがないので常にfalse
			return false;
        }
    }
	
}
