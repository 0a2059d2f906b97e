/*
 * Drives a debug battle-setup screen that moves between a root menu, game settings, player
 * settings and a wave settings panel, with the CurrentMenu setter showing one panel at a time.
 * Awake wires every button, dropdown and input field once, and Start then resets the visuals and
 * opens the offline game settings. The offline or online mode is not stored on its own but derived
 * from which menu is shown; the wave panel remembers the mode it was opened from. When the start
 * button is pressed, a copy of a base game rule is filled from the dropdown and field values,
 * given the waves of the selected rule, and passed with the net type to the callback set through
 * OnGameStartClickCallback. Room name, user name and preset weapons are written into the save data
 * as they change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using DebugMenu;
using System.Linq;

/// <summary>
/// テスト用戦闘シーン用メニュー.
/// </summary>
public class CUIDebugBattleMenu : AUIScene
{
	//=========================================================================
	// 定数.
	//=========================================================================
	/// <summary>
	/// メニュー種別.
	/// </summary>
	public enum EMenu
	{
		Root = 0,			// ルートメニュー.
		OfflineGameSettings,	// ローカルゲーム設定.
		OfflinePlayerSettings,	// ローカルプレイヤー設定.
		OnlineGameSettings,		// ネットゲーム設定.
		OnlinePlayerSettings,	// ネットプレイヤー設定.

        /// <summary>
        /// This value is shown through the separate CDebugWaveSettings component rather than a root
        /// object held here, and CurrentNetType reads m_eWaveNetType for it.
        /// </summary>
        WaveSettings,//waveの設定.
	}

	/// <summary>
	/// ネット種別.
	/// </summary>
	public enum ENetType
	{
		/// <summary>
		/// None is what CurrentNetType reports on the root menu; the Next and Back handlers have no
		/// case for it, so they do nothing then.
		/// </summary>
		None = 0,
		Offline,
		Online,
	}

	//=============================================================================
	// 内部クラス.
	//=============================================================================
	/// <summary>
	/// ルートメニュー.
	/// </summary>
	[Serializable]
	private class CRootMenu
	{
		/// <summary>
		/// Activated only while CurrentMenu is Root; when unassigned, the setter skips it.
		/// </summary>
		public GameObject 	root = null;
        public Button		buttonOffline = null;	// ローカルプレイのボタン.
		public Button		buttonOnline = null;	// ネットプレイのボタン.
	}

	/// <summary>
	/// ゲーム設定.
	/// </summary>
	[Serializable]
	private class CGameSettings
	{
		/// <summary>
		/// One panel serves both the offline and the online game settings; the CurrentMenu setter
		/// activates it for either value.
		/// </summary>
		public GameObject root = null;//各ドロップダウン群.
		/// <summary>
		/// Team 0 has one slot fewer than team 1 because GetGameSettingPlayerCountFromUI always
		/// adds the local player to team 0's count.
		/// </summary>
		public Dropdown[] aDropdownTeam0 = new Dropdown[3];	// チーム0のキャラID選択.
		public Dropdown[] aDropdownTeam1 = new Dropdown[4];	// チーム1のキャラID選択.
		public Dropdown dropdownGameMode = null;		// ゲームモード.
		public Dropdown dropdownUseMapTeam0 = null;	// チーム0のマップID.
		public Dropdown dropdownUseMapTeam1 = null;	// チーム1のマップID.
		public InputField fieldMaxScore = null;			// 最大スコア.
		public InputField fieldTimeLimit = null;		// 制限時間.

		/// <summary>
		/// Shown only for online play; ResetGameSettingsVisual toggles it from the net type it is
		/// given.
		/// </summary>
		public GameObject roomNameRoot = null;
		public InputField fieldRoomName = null;		// 部屋名.

		public Button buttonBack = null;					// 戻るボタン.
		public Button buttonNext = null;					// 次へボタン.
        /// <summary>
        /// Starts disabled and is enabled only by setGameRuleId, for rules whose mode is neither
        /// AllOutWar nor Tutorial.
        /// </summary>
        public Button buttonWave = null;                    // wave設定画面へ

		/// <summary>
		/// Item 0 means no rule. Choosing a defined rule copies its values into the other fields
		/// and locks them.
		/// </summary>
		public Dropdown dropdownGameRuleDefID;
        public Dropdown dropdownStoryDefID;
        /// <summary>
        /// Filled by setGameRuleId with the selected rule's bot definition IDs for each team, and
        /// cleared on reset.
        /// </summary>
        public Text RandomBotText0;
		public Text RandomBotText1;
        
		/// <summary>
		/// The wrappers below are built in SetupUIGameSettings from the serialized Dropdowns above,
		/// and stay null when the matching Dropdown is not assigned.
		/// </summary>
		[NonSerialized]
		public CDropdown ddGameMode = null;			// ゲームモード.
		[NonSerialized]
		public CUseMapDropdown ddUseMapTeam0 = null;	// チーム0のマップID.
		[NonSerialized]
		public CUseMapDropdown ddUseMapTeam1 = null;	// チーム1のマップID.

		/// <summary>
		/// Item IDs in the team dropdowns: 0 is none, -1 is auto, -2 is bot auto, and any positive
		/// ID is a bot definition ID. Slots whose Dropdown is missing stay null.
		/// </summary>
		[NonSerialized]
		public CPlayerDropdown[] aDdTeam0 = new CPlayerDropdown[3];	// チーム0のキャラID選択.
		[NonSerialized]
		public CPlayerDropdown[] aDdTeam1 = new CPlayerDropdown[4];	// チーム1のキャラID選択.

		[NonSerialized]
		public CDropdown ddGameRuleID;
		[NonSerialized]
		public CDropdown ddStoryId;
    }

	/// <summary>
	/// プレイヤー設定.
	/// </summary>
	[Serializable]
	private class CPlayerSettings
	{
		/// <summary>
		/// Shared by the offline and online player settings, in the same way as the game settings
		/// root.
		/// </summary>
		public GameObject root = null;
		public Dropdown dropdownChara = null;			// キャラ選択.
		/// <summary>
		/// Its text is parsed into CGameInfo_DebugBattleMenu.CharaLv, which sets the weight limit
		/// shown in textTotalWeaponWeight. SetupUIPlayerSettings adds its listener without a null
		/// check, so it must be assigned.
		/// </summary>
		public InputField fieldCharaLv = null;			// キャラレベル設定.
		public Button buttonWeaponPreset = null;		// 武器プリセット読み込み.
		public Dropdown[] aDropdownWeapons = new Dropdown[4];	// 武器（4枠分）
		public Dropdown dropdownClothesA = null;		// アクセサリー.
		public Dropdown dropdownClothesT = null;		// トップス.
		public Dropdown dropdownClothesB = null;		// ボトムス.
		public InputField fieldUserName = null;			// ユーザー名.
		public Button buttonBack = null;				// 戻るボタン.
		public Button buttonNext = null;				// 次へボタン.
		/// <summary>
		/// Shows the current total weight against the limit, in red when the total is over the
		/// limit.
		/// </summary>
		public Text textTotalWeaponWeight = null;		// 現在選択されている武器の総重量.

		/// <summary>
		/// Changing the character reloads the weapon selections from the save data and rebuilds the
		/// three clothes lists.
		/// </summary>
		[NonSerialized]
		public CCharaDropdown ddChara = null;					// キャラ選択.
		[NonSerialized]
		public CWeaponDropdown[] aDdWeapons = new CWeaponDropdown[4];	// 武器（4枠分）
		[NonSerialized]
		public CClothesDropdown ddClothesA = null;				// アクセサリー.
		[NonSerialized]
		public CClothesDropdown ddClothesT = null;				// トップス.
		[NonSerialized]
		public CClothesDropdown ddClothesB = null;				// ボトムス.
	}


	//=========================================================================
	// public キー.
	//=========================================================================
	public EMenu CurrentMenu
	{
		get { return m_eCurrentMenu; }

		// Switching panels happens only through this setter: each root is activated exactly when
		// the new value belongs to it, so only the matching panel stays visible. Roots that are
		// not assigned are skipped.
		private set
		{
			m_eCurrentMenu = value;

			if(m_RootMenu.root != null)
			{
				m_RootMenu.root.SetActive(value == EMenu.Root);
			}

			if(m_GameSettings.root != null)
			{
				m_GameSettings.root.SetActive(value == EMenu.OfflineGameSettings
					|| value == EMenu.OnlineGameSettings);
			}

			if(m_PlayerSettings.root != null)
			{
				m_PlayerSettings.root.SetActive(value == EMenu.OfflinePlayerSettings
					|| value == EMenu.OnlinePlayerSettings);
			}

            // Unity's overloaded equality makes a destroyed component compare equal to null here
            // too.
            if (m_WaveSettings != null)
            {
                m_WaveSettings.gameObject.SetActive(value == EMenu.WaveSettings);
            }
        }
	}

	/// <summary>
	/// ネットタイプ.
	/// </summary>
	public ENetType CurrentNetType
	{
		get
		{
			// The net type follows the current menu, so it changes only as a side effect of the
			// Show methods. For example, after ShowRootMenu it becomes None.
			switch(m_eCurrentMenu)
			{
				case EMenu.OfflineGameSettings:
				case EMenu.OfflinePlayerSettings:
					return ENetType.Offline;

				case EMenu.OnlineGameSettings:
				case EMenu.OnlinePlayerSettings:
					return ENetType.Online;

                // The wave screen reports the net type it was opened from, so its back button
                // returns to those game settings.
                case EMenu.WaveSettings:
					return m_eWaveNetType;

				default:
					return ENetType.None;
			}
		}
	}

	/// <summary>
	/// [ゲームスタート]ボタンが押された時のコールバックを設定.
	/// </summary>
	public Action<ENetType, CGameRuleDef> OnGameStartClickCallback
	{
		// Write-only; the start button invokes it only when it is non-null, so without a callback
		// that button does nothing.
		set{ m_OnGameStartClickCallback = value; }
	}

    /// <summary>
    /// Wave editing panel; SetupUIWaveSettings uses it in Awake without a null check, so it must be
    /// assigned in the Inspector.
    /// </summary>
    [SerializeField]
    private CDebugWaveSettings m_WaveSettings;
    //=========================================================================
    // protected メソッド.
    //=========================================================================
    /// <summary>
    /// 初回実行.
    /// </summary>
    protected override void Awake()
	{
		// The base scene setup runs before any of this class's own initialization.
		base.Awake();

		// 各種初期化.
		if(string.IsNullOrEmpty(CMonoSingleton<CSaveDataManager>.Instance.RoomName))
		{
			// Gives the room name a default so that the room name field, which
			// ResetGameSettingsVisual fills from the save data, never starts empty.
			CMonoSingleton<CSaveDataManager>.Instance.RoomName = "BattleDebug";
		}
		
		// Every listener and dropdown wrapper is created here. Start and the Show methods then
		// depend on them, so these calls must run before any menu is shown.
		SetupUIRootMenu();
		SetupUIGameSettings();
		SetupUIPlayerSettings();
        SetupUIWaveSettings();
	}

	/// <summary></summary>
	protected virtual void Start()
	{
		// Start runs after every Awake, so the wrappers exist by now.
		// ShowOfflineGameSettings(true) runs the game settings reset once more after the player
		// settings have been reset.
		ResetGameSettingsVisual(ENetType.Offline);
		ResetPlayerSettingsVisual(ENetType.Offline);

		ShowOfflineGameSettings(true);
	}

	/// <summary></summary>
	protected override void OnDestroy()
	{
		//システム側で保持しているので破棄はしない.
		base.OnDestroy();
	}

	//=========================================================================
	// private メソッド.
	//=========================================================================
	
	// 各種リセット.

	/// <summary>
	/// ゲーム設定を初期状態にリセット.
	/// </summary>
	private void ResetGameSettingsVisual(ENetType i_eNetType)
	{
        // いったん設定読み込み
        IGameRuleDef gameRule = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(100000001);

        // チームごとの人数.
        SetGameSettingPlayerCountToUI(0, gameRule.GameRuleData.GetMaxPlayerCount(0));
        // The counts become dropdown choices in SetGameSettingPlayerCountToUI. For example, a team
        // 0 count of 3 sets slots 0 and 1 to auto (-1) and slot 2 to none (0). The rule fetched
        // above with a fixed ID is used without a null check, so it must exist in the database.
        SetGameSettingPlayerCountToUI(1, gameRule.GameRuleData.GetMaxPlayerCount(1));

        // ゲームモード.
        SetGameSettingGameModeToUI(gameRule.GameRuleData.GameMode);

        // スコア.
        SetGameSettingMaxScoreToUI(gameRule.GameRuleData.MaxScore);

		// 時間.
        SetGameSettingTimeLimitToUI((int)gameRule.GameRuleData.TimeLimit);

		// マップ.
		{
			// The map lists are rebuilt on every reset because the user-map entry depends on the
			// net type.
			CResourceManager resMan = CMonoSingleton<CResourceManager>.Instance;

			// Both map wrappers are used without a null check, so both map Dropdowns must be
			// assigned.
			CUseMapDropdown[] aDdMap = new CUseMapDropdown[] { m_GameSettings.ddUseMapTeam0, m_GameSettings.ddUseMapTeam1 };
			// Holds the first base map ID seen for each team; 0 means none has been seen yet.
			int[] aMapId = new int[] { 0, 0 };

			// ドロップダウン要素を追加.
			for(int indx = 0; indx < aDdMap.Length; ++indx)
			{
				// The list is cleared first, so repeated resets from the Show methods never
				// duplicate items.
				aDdMap[indx].Clear();

				// ネット対戦のときは、ローカルのユーザーマップ使えないので除外する
				if (i_eNetType == ENetType.Offline)
				{
					// The -2 entry is offered only offline. GetGameSettingUseMapFromUI also
					// returns -2 when a map dropdown is missing.
					aDdMap[indx].AddItem("ユーザーマップ使用", -2);
				}

                // Every base map is appended, and the first one seen becomes that team's default
                // selection. The user-map entry is never the default.
                resMan.DB.ForEachBaseMapDef((def) =>
				{
					if (aMapId[indx] == 0)
					{
                        aMapId[indx] = def.Id;
					}

					aDdMap[indx].AddItem(def.Name, def.Id);
					return true;
				});
			}

			// 選択状態に.
			SetGameSettingUseMapToUI(0, aMapId[0]);
			// If the database has no base maps, the ID stays 0 and that is what gets selected.
			SetGameSettingUseMapToUI(1, aMapId[1]);
		}
		
		
		// BOT候補
		m_GameSettings.RandomBotText0.ValidAction((txt) => { txt.text = ""; });
		// Both bot candidate labels are cleared through ValidAction; setGameRuleId writes them
		// again when a rule is chosen.
		m_GameSettings.RandomBotText1.ValidAction((txt) => { txt.text = ""; });

		// 部屋名に関して
		if(m_GameSettings.roomNameRoot != null)
		{
			// ネットプレイのときのみ入力フィールドを表示.
			m_GameSettings.roomNameRoot.SetActive(i_eNetType == ENetType.Online);
		}

		// The field is refilled from the saved room name, so edits made earlier survive a reset.
		SetGameSettingRoomNameToUI(CMonoSingleton<CSaveDataManager>.Instance.RoomName);

		// ここではデータ反映まで.
		// オフラインゲームはここで.
		// ネットパートナーはかけて反映されるためここでは対象外.
	}

	/// <summary>
	/// プレイヤー設定を初期状態にリセット.
	/// </summary>
	private void ResetPlayerSettingsVisual(ENetType i_eNetType)
	{
		// キャラ.
		SetPlayerSettingPlayCharacterIdToUI(CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayCharacterId);

		// ユーザー名.
		SetPlayerSettingUserNameToUI(CMonoSingleton<CSaveDataManager>.Instance.UserData.UserName);

		// ここではデータ反映まで.
		// オフラインゲームはここで.
		// ネットパートナーはかけて反映されるためここでは対象外.
	}

	// メニューに出入り.
	/// <summary>
	/// ルートメニューの表示へ.
	/// </summary>
	private void ShowRootMenu()
	{
		// Setting the menu first makes CurrentNetType return None. With Photon, leaving to the
		// root also disconnects from both servers and hides room info.
		CurrentMenu = EMenu.Root;

		CNetworkManager networkMan = CMonoSingleton<CNetworkManager>.Instance;
		if(networkMan.Subsystem == CNetworkManager.ESubsystem.Photon)
		{
			networkMan.Disconnect( EServerSelect.Both, false);
			networkMan.IsShowRoomInfo = false;
		}
	}

	/// <summary>
	/// ローカルゲーム設定の表示へ.
	/// </summary>
	private void ShowOfflineGameSettings(bool i_bReset)
	{
		// Offline game settings hide the room info but leave any connection open; only
		// ShowRootMenu disconnects.
		CurrentMenu = EMenu.OfflineGameSettings;

		// Pass false when coming back from the player or wave settings, so the values the user has
		// entered are kept.
		if(i_bReset)
		{
			ResetGameSettingsVisual(ENetType.Offline);
		}

		CNetworkManager networkMan = CMonoSingleton<CNetworkManager>.Instance;
		if(networkMan.Subsystem == CNetworkManager.ESubsystem.Photon)
		{
			networkMan.IsShowRoomInfo = false;
		}
	}

	/// <summary>
	/// ローカルプレイヤー設定の表示へ.
	/// </summary>
	private void ShowOfflinePlayerSettings()
	{
		// The player settings are always reloaded from the save data when this panel opens, unlike
		// the game settings.
		CurrentMenu = EMenu.OfflinePlayerSettings;

		ResetPlayerSettingsVisual(ENetType.Offline);

		CNetworkManager networkMan = CMonoSingleton<CNetworkManager>.Instance;
		if(networkMan.Subsystem == CNetworkManager.ESubsystem.Photon)
		{
			networkMan.IsShowRoomInfo = false;
		}
	}

	/// <summary>
	/// ネットゲーム設定の表示へ.
	/// </summary>
	private void ShowOnlineGameSettings(bool i_bReset)
	{
		// Online mode uses the same game settings panel; the reset hides the user-map choice and
		// shows the room name field.
		CurrentMenu = EMenu.OnlineGameSettings;

		if(i_bReset)
		{
			ResetGameSettingsVisual(ENetType.Online);
		}

		// ネットワーク.
		CNetworkManager networkMan = CMonoSingleton<CNetworkManager>.Instance;
		if(networkMan.Subsystem == CNetworkManager.ESubsystem.Photon)
		{

			// Every entry to the online game settings, including Back navigation with i_bReset
			// false, turns offline mode off, asks to join the lobby, connects to the master server
			// and shows room info.
			networkMan.OfflineMode = false;
			networkMan.IsJoinLobby = true;
			networkMan.ConnectToMasterServer();
			networkMan.IsShowRoomInfo = true;
		}
	}

	/// <summary>
	/// ネットプレイヤー設定の表示へ.
	/// </summary>
	private void ShowOnlinePlayerSettings()
	{
		// No connection is started here; this panel is reached only from the online game settings,
		// which start it.
		CurrentMenu = EMenu.OnlinePlayerSettings;

		ResetPlayerSettingsVisual(ENetType.Online);

		CNetworkManager networkMan = CMonoSingleton<CNetworkManager>.Instance;
		if(networkMan.Subsystem == CNetworkManager.ESubsystem.Photon)
		{
			networkMan.IsShowRoomInfo = true;
		}
	}

    private void ShowWaveSettings()
    {
        // The net type must be captured before the menu changes, because afterwards CurrentNetType
        // reads it back from m_eWaveNetType. For example, opened from OnlineGameSettings, the wave
        // screen then reports Online.
        m_eWaveNetType = CurrentNetType;
        CurrentMenu = EMenu.WaveSettings;
        // Passes the selected story and rule IDs. Both wrappers exist only when their Dropdowns
        // are assigned, so those Dropdowns are required here.
        m_WaveSettings.OpenWaveSettings(m_GameSettings.ddStoryId.SelectedId, m_GameSettings.ddGameRuleID.SelectedId);
    }

    // UI初期化.
    /// <summary>
    /// ルートメニューUIの初期化.
    /// </summary>
    private void SetupUIRootMenu()
	{
		// ローカルプレイ.
		// ネットプレイ.
		if(m_RootMenu.buttonOffline != null)
		{
			// Both root buttons open their game settings with a full reset, so values from a
			// previous visit are discarded.
			m_RootMenu.buttonOffline.onClick.AddListener(() =>
			{
				ShowOfflineGameSettings(true);
			});
		}

		if(m_RootMenu.buttonOnline != null)
		{
			m_RootMenu.buttonOnline.onClick.AddListener(() =>
			{
				ShowOnlineGameSettings(true);
			});
		}
	}

	/// <summary>
	/// ゲーム設定UIの初期化.
	/// </summary>
	private void SetupUIGameSettings()
	{
		// 戻る.
		if(m_GameSettings.buttonBack != null)
		{
			// Back returns to the root, which with Photon also disconnects.
			m_GameSettings.buttonBack.onClick.AddListener(() =>
			{
				ShowRootMenu();
			});
		}

		// 次へ.
		if(m_GameSettings.buttonNext != null)
		{
			m_GameSettings.buttonNext.onClick.AddListener(() =>
			{
				// Routes by the current net type; on None no panel is opened.
				switch(CurrentNetType)
				{
					case ENetType.Offline:
						ShowOfflinePlayerSettings();
						break;

					case ENetType.Online:
						ShowOnlinePlayerSettings();
						break;
				}
			});
		}

        //次へ(Wave設定へ
        if (m_GameSettings.buttonWave != null)
        {
            // The button is disabled in Awake, so this handler runs only after setGameRuleId has
            // enabled it.
            m_GameSettings.buttonWave.onClick.AddListener(() =>
            {
                ShowWaveSettings();
            });
        }

        // Shared by the team, rule and story lists below, which all read definitions from this
        // database.
        CResourceManager resMan = CMonoSingleton<CResourceManager>.Instance;

        // 各チームのキャラID選択.
        for (int indxTeam = 0; indxTeam < 2; ++indxTeam)
        {
            // Team 0 uses three Dropdown/wrapper slots and team 1 uses four, chosen in pairs by
            // team index.
            Dropdown[] aDropdown = (indxTeam == 0) ? m_GameSettings.aDropdownTeam0 : m_GameSettings.aDropdownTeam1;
            CPlayerDropdown[] aDd = (indxTeam == 0) ? m_GameSettings.aDdTeam0 : m_GameSettings.aDdTeam1;
            for (int indx = 0; indx < aDropdown.Length; ++indx)
            {
                // A missing Dropdown leaves its wrapper slot null; the player count, bot reserve
                // and bot list readers skip null entries.
                if (aDropdown[indx] == null) continue;
                CPlayerDropdown dd = new CPlayerDropdown(aDropdown[indx]);
                aDd[indx] = dd;

                // 内容設定.
                dd.Clear();

                // なしをいれる
                dd.AddItem("なし", 0);
                // 自動をかえす.
                dd.AddItem("自動", -1);
                //BOT自動
                dd.AddItem("BOT自動", -2);
                // キャラクター.
                resMan.DB.ForEachBotDef((def) =>
                {
                    // Bot definitions follow the three reserved IDs 0, -1 and -2, so only positive
                    // IDs name a specific bot.
                    dd.AddItem(def.Name, def.Id);
                    return true;
                });
            }
        }
        

        // ゲームモード.
        if (m_GameSettings.dropdownGameMode != null)
		{
			// Selecting a mode presets the max score through
			// OnSelectedGameSettingGameModeCallback.
			CDropdown dd = new CDropdown(m_GameSettings.dropdownGameMode);
			m_GameSettings.ddGameMode = dd;

			// 内容設定.
			dd.Clear();
			dd.OnItemSelected += OnSelectedGameSettingGameModeCallback;

			// Lists every EGameMode value except UnInitialized.
			foreach(EGameMode eMode in Enum.GetValues(typeof(EGameMode)))
			{
				if (eMode == EGameMode.UnInitialized)
				{
					continue;
				}

				// Onlineバトルの場合チュートリアルを除外
				if (CurrentNetType == ENetType.Online)
				{
					if (eMode == EGameMode.Tutorial)
					{
						continue;
					}
				}

				// The item ID is the enum's integer value, so GetGameSettingGameModeFromUI can
				// cast it back.
				dd.AddItem(eMode.ToString(), (int)eMode);
			}
		}

		// チーム0のマップ.
		if(m_GameSettings.dropdownUseMapTeam0 != null)
		{
			// The map wrappers start empty; ResetGameSettingsVisual fills them according to the
			// net type.
			CUseMapDropdown dd = new CUseMapDropdown(m_GameSettings.dropdownUseMapTeam0);
			m_GameSettings.ddUseMapTeam0 = dd;

			// 内容設定.
			dd.Clear();
		}

		// チーム1のマップ.
		if(m_GameSettings.dropdownUseMapTeam1 != null)
		{
			CUseMapDropdown dd = new CUseMapDropdown(m_GameSettings.dropdownUseMapTeam1);
			m_GameSettings.ddUseMapTeam1 = dd;

			// 内容設定.
			dd.Clear();
		}

		// 部屋名.
		if(m_GameSettings.fieldRoomName != null)
		{
			// Every change to the field is stored as the room name and saved at once.
			m_GameSettings.fieldRoomName.onValueChanged.AddListener((str)=>
			{
				CMonoSingleton<CSaveDataManager>.Instance.RoomName = str;
				CMonoSingleton<CSaveDataManager>.Instance.SaveUserData();
			});
		}

		if (m_GameSettings.dropdownGameRuleDefID != null)
		{
			// Item 0 stands for no rule. Selecting any item runs setGameRuleId, which unlocks the
			// fields when no definition exists for the ID.
			CDropdown dd = new CDropdown(m_GameSettings.dropdownGameRuleDefID);
			m_GameSettings.ddGameRuleID = dd;

			dd.AddItem("未設定", 0);
            resMan.DB.ForEachGameRuleDef((def) =>
            {
                // Labels include the ID, so rules that share a name can still be told apart.
                dd.AddItem(def.Name + " id = " + def.Id, def.Id);
                return true;
            });
			
			// The handler is attached only after all items have been added.
			dd.OnItemSelected += setGameRuleId;
		}

        //storyリストの作成
        if(m_GameSettings.dropdownStoryDefID != null)
        {
            // Like the rule list, the story list starts with an unset item 0 followed by every
            // story definition.
            CDropdown dd = new CDropdown(m_GameSettings.dropdownStoryDefID);
            m_GameSettings.ddStoryId = dd;
            dd.AddItem("未設定", 0);
            resMan.DB.ForEachDef<CStoryDef>((def) => {
                dd.AddItem(def.Name + " id = " + def.Id, def.Id);
                return true;
            });

            // setStoryId copies the story's map IDs and rule ID into the other dropdowns and locks
            // them.
            dd.OnItemSelected += setStoryId;
        }
        // The wave button starts disabled. It is used without a null check, so buttonWave must be
        // assigned.
        m_GameSettings.buttonWave.interactable = false;
    }

    /// <summary>
    /// プレイヤー設定UIの初期化.
    /// </summary>
    private void SetupUIPlayerSettings()
	{
		// The save data manager read here is the one that the preset button and the name listener
		// write to.
		CResourceManager resMan = CMonoSingleton<CResourceManager>.Instance;
		CSaveDataManager saveMan = CMonoSingleton<CSaveDataManager>.Instance;

		// 武器プリセット読み込み.
		if(m_PlayerSettings.buttonWeaponPreset != null)
		{
			// Order matters: EquipPresetWeapons writes the preset into the save data, then
			// RefleshWeaponDropdowns reads the slots back from it into the dropdowns.
			m_PlayerSettings.buttonWeaponPreset.onClick.AddListener(()=>
			{
				// 選択中のキャラのデフォルト装備を読み込んで、ユーザーデータに反映する
				int characterId =  GetPlayerSettingPlayCharacterIdFromUI();
				EquipPresetWeapons(characterId);
				RefleshWeaponDropdowns(characterId);
			});
		}

		// 戻る.
		if(m_PlayerSettings.buttonBack != null)
		{
			// Goes back without a reset, so the game settings keep their edited values.
			m_PlayerSettings.buttonBack.onClick.AddListener(() =>
			{
				switch(CurrentNetType)
				{
					case ENetType.Offline:
						ShowOfflineGameSettings(false);
						break;

					case ENetType.Online:
						ShowOnlineGameSettings(false);
						break;
				}
			});
		}

		// ゲームスタート.
		if(m_PlayerSettings.buttonNext != null)
		{
			// Builds the game rule from the current UI state and hands it to the callback; nothing
			// is saved here.
			m_PlayerSettings.buttonNext.onClick.AddListener(() =>
			{
				if(m_OnGameStartClickCallback != null)
				{
					// ゲームルールをゲーム設定から設定して作る
					
					IGameRuleDef gameRuleDef = resMan.DB.GetGameRuleDef(1);
                    
					// ゲームルールにゲーム設定を入れる
					CGameRuleDef newGameRule = new CGameRuleDef( gameRuleDef );
					// The new rule is built from the definition fetched above with ID 1, then
					// renamed and overwritten field by field from the UI.
					newGameRule.name = "CustomSetting";
					newGameRule.description = "Debug game setting";
					
					// The getters apply defaults: a max score of zero or less becomes 100, and a
					// time limit of zero or less becomes 180.
					newGameRule.gameRuleData.eGameMode = GetGameSettingGameModeFromUI();
					newGameRule.gameRuleData.maxScore = GetGameSettingMaxScoreFromUI();
					newGameRule.gameRuleData.timeLimit = GetGameSettingTimeLimitFromUI();

					// Team 0 includes the local player. For example, team 0 slots [auto, none,
					// bot] give 2 + 1 = 3, and team 1 slots [auto, auto, none, none] give 2.
					newGameRule.gameRuleData.maxPlayerCountTeam0 = GetGameSettingPlayerCountFromUI(0);
					newGameRule.gameRuleData.maxPlayerCountTeam1 = GetGameSettingPlayerCountFromUI(1);

					// BOT予約数.
					newGameRule.gameRuleData.botPlayerReserveCountTeam0 = GetGameSettingBotReserveCountFromUI(0);
					// The reserve counts use the same non-zero test without the local player, so
					// in the example above team 0 reserves 2 while its player count is 3.
					newGameRule.gameRuleData.botPlayerReserveCountTeam1 = GetGameSettingBotReserveCountFromUI(1);

					// BOT候補選択.
					newGameRule.botDefIdListTeam0 = GetGameSettingBotDefIdListFromUI(0);
					// Only positive IDs, meaning explicitly chosen bots, go into these lists.
					newGameRule.botDefIdListTeam1 = GetGameSettingBotDefIdListFromUI(1);
                    
					// ウエーブの登録
					int id = GetSelectGameRuleId();
					// Waves come from the rule selected in the dropdown, and only when that rule
					// resolves to a CGameRuleDef with waves; otherwise Waves stays as the copy
					// constructor left it.
					CGameRuleDef gameRule = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(id) as CGameRuleDef;
					if(gameRule != null && gameRule.Waves != null)
					{
						newGameRule.Waves = gameRule.Waves;
					}

					// In these three modes, team 1's bot reserve is set to its full player count.
					if(newGameRule.gameRuleData.eGameMode == EGameMode.Annihilation
						|| newGameRule.gameRuleData.eGameMode == EGameMode.Demolition
						|| newGameRule.gameRuleData.eGameMode == EGameMode.Defense)
					{
						newGameRule.gameRuleData.botPlayerReserveCountTeam1 = newGameRule.gameRuleData.maxPlayerCountTeam1;
					}

					// 設定からマップIDを取得してゲームコンフィグ情報に挿し込む　ここではデータに反映するまで
					CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.baseMapIdTeam0 = GetGameSettingUseMapFromUI(0);
					// The map IDs go into the system game config rather than into the rule; -2
					// selects the user map or reflects a missing dropdown.
					CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.baseMapIdTeam1 = GetGameSettingUseMapFromUI(1);
					
					// コールバック.
					m_OnGameStartClickCallback.Invoke(CurrentNetType, newGameRule);
				}
			});
		}


		// キャラレベル.
		m_PlayerSettings.fieldCharaLv.onValueChanged.AddListener((val) =>
		{
			int lv = 1;
			int.TryParse(val, out lv);

			// The level is kept in the static debug setting rather than in the save data. The
			// weight display is refreshed because the limit depends on the level.
			CGameInfo_DebugBattleMenu.CharaLv = lv;

			// 武器の総重量を計算して表示
			RefleshTotalWeaponWeight();
		});


		// プレイヤーキャラ選択.
		if (m_PlayerSettings.dropdownChara != null)
		{
			// The character list has every character definition, identified by its ID.
			CCharaDropdown dd = new CCharaDropdown(m_PlayerSettings.dropdownChara);
			m_PlayerSettings.ddChara = dd;

			// 内容設定.
			dd.Clear();

			// キャラクター
			CMonoSingleton<CResourceManager>.Instance.DB.ForEachCharacterDef((def) =>
			{
				dd.AddItem(def.Name, def.Id);
				return true;
			});

			// When no character exists, a single item with ID 0 keeps the list usable;
			// EquipPresetWeapons then returns early for ID 0.
			if (dd.ItemCount == 0)
			{
				dd.AddItem("選択不可", 0);
			}

			// 選択が変更されたら武器のドロップダウンリストを再構成する.
			dd.OnItemSelected += RefleshWeaponDropdowns;
			// Both handlers receive the selected character ID. Weapons are refilled from the save
			// data, and clothes lists are rebuilt with that character's equipment filter.
			dd.OnItemSelected += SetupClothesDropdowns;
		}

		// 武器選択.
		for(int indx = 0; indx < m_PlayerSettings.aDropdownWeapons.Length; ++indx)
		{
			if(m_PlayerSettings.aDropdownWeapons[indx] != null)
			{
				// The slot index is given to the wrapper along with its Dropdown.
				CWeaponDropdown dd = new CWeaponDropdown(m_PlayerSettings.aDropdownWeapons[indx], indx);
				m_PlayerSettings.aDdWeapons[indx] = dd;

				// 内容設定.
				dd.Clear();
				
				// ID 0 means no weapon, matching the default that RefleshWeaponDropdowns uses for
				// empty slots.
				dd.AddItem("武器選択（未選択）", 0);

				// Each slot lists every equippable weapon. The list is not limited to weapons the
				// user owns, but RefleshWeaponDropdowns selects owned ones.
				resMan.DB.ForEachEquippableWeaponDef((def) =>
				{
					dd.AddItem(def.Name, def.Id);
					return true;
				});

				// 選択が変更されたら武器の総重量を計算して表示する.
				dd.OnItemSelected += RefleshTotalWeaponWeight;
			}
		}

		// アクセサリー選択.
		if (m_PlayerSettings.dropdownClothesA != null)
		{
			// Starts with only the default item; SetupClothesDropdowns adds the matching clothes
			// once a character is selected.
			CClothesDropdown dd = new CClothesDropdown(m_PlayerSettings.dropdownClothesA, CClothesDropdown.EPosition.Accessory);
			m_PlayerSettings.ddClothesA = dd;

			// 内容設定.
			dd.Clear();

			dd.AddItem("デフォルト", 0);
		}

		// トップス選択.
		if (m_PlayerSettings.dropdownClothesT != null)
		{
			CClothesDropdown dd = new CClothesDropdown(m_PlayerSettings.dropdownClothesT, CClothesDropdown.EPosition.Tops);
			m_PlayerSettings.ddClothesT = dd;

			// 内容設定.
			dd.Clear();
			// Choosing a top that covers the bottoms, or a full outfit, clears the conflicting
			// slots through OnClothesTopsSelected.
			dd.AddItem("デフォルト", 0);

			// トップス＆ボトムスが選択されたらボトムスの選択を外す
			dd.OnItemSelected += OnClothesTopsSelected;
		}

		// ボトムス選択.
		if (m_PlayerSettings.dropdownClothesB != null)
		{
			CClothesDropdown dd = new CClothesDropdown(m_PlayerSettings.dropdownClothesB, CClothesDropdown.EPosition.Bottoms);
			m_PlayerSettings.ddClothesB = dd;

			// 内容設定.
			dd.Clear();
			// Choosing a bottom clears a top that already covers the bottoms, through
			// OnClothesBottomsSelected.
			dd.AddItem("デフォルト", 0);

			// ボトムスが選択されたらトップスがボトムスの場合ならトップスの選択を外す
			dd.OnItemSelected += OnClothesBottomsSelected;
		}

		// ユーザー名.
		if (m_PlayerSettings.fieldUserName != null)
		{
			// Every change to the field is stored as the user name and saved at once.
			m_PlayerSettings.fieldUserName.onValueChanged.AddListener((str) =>
			{
				CMonoSingleton<CSaveDataManager>.Instance.UserData.UserName = str;
				CMonoSingleton<CSaveDataManager>.Instance.SaveUserData();
			});
		}
	}

    /// <summary>
    /// ウエーブ設定UIの初期化
    /// </summary>
    private void SetupUIWaveSettings()
    {
        // The wave panel's game rule is saved before leaving. The return target comes from
        // m_eWaveNetType through CurrentNetType, so it is the panel the wave screen was opened
        // from.
        if (m_WaveSettings.m_BackButton != null)
        {
            m_WaveSettings.m_BackButton.onClick.AddListener(() =>
            {
                //戻るボタンが押されたら、設定を保存する
                m_WaveSettings.SaveGameRule();
                switch (CurrentNetType)
                {
                    case ENetType.Offline:
                        ShowOfflineGameSettings(false);
                        break;

                    case ENetType.Online:
                        ShowOnlineGameSettings(false);
                        break;
                }
            });
        }

        // The panel is initialized after its Back listener has been attached.
        m_WaveSettings.Init();
    }


	/// <summary>
	/// 衣装のdropdownListをセットアップ.
	/// </summary>
	private void SetupClothesDropdowns(int i_CharaId)
	{
		// Character ID 0 skips the definition lookup, so no equipment filter applies and every
		// item for each position is listed.
		CClothesDropdown dd;
		CDataBase dataBase = CMonoSingleton<CResourceManager>.Instance.DB;


		// キャラクター選択から情報を引っ張る
		ICharacterDef characterDef = (i_CharaId == 0) ? null : dataBase.GetCharacterDef(i_CharaId);
		// ユーザーデータから情報を引っ張る
		IUserCharacterData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(i_CharaId);


		// アクセサリー選択.
		if (m_PlayerSettings.ddClothesA != null)
		{
			// Accessories match by a bitwise test against AccessoryAll, so any definition with an
			// accessory flag qualifies. Tops and bottoms below use exact comparisons.
			dd = m_PlayerSettings.ddClothesA;

			// 内容設定.
			dd.Clear();

			dd.AddItem("デフォルト", 0);

			// 衣装定義リスト
			dataBase.ForEachClothesDef((def) =>
			{
				// アクセサリー以外は飛ばす.
				if ((def.ClothesPosition & EClothesPosition.AccessoryAll) == 0) {
					return true;
				}

				// パーツタイプが一致しなければ以後の処理は必要ないのでスキップ
				if (characterDef != null)
				{
					// A definition is dropped when CheckEquipment rejects it for the character's
					// type.
					if (!CMonoSingleton<CResourceManager>.Instance.DB.CheckEquipment((int)characterDef.CharaType, def))
						return true;
				}

				dd.AddItem(def.Name, def.Id);
				return true;
			});

			// ユーザーデータの衣装を変更する
			if(userData != null)
			{
				// When the user owns the character, the saved face clothes are selected; for a
				// character without save data, nothing is selected explicitly.
				dd.SetSelectedItemById(userData.ClothesIdFace);
			}
		}
		
		// トップス選択.
		if (m_PlayerSettings.ddClothesT != null)
		{
			// Tops lists Tops, TopsAndBottoms and All items, so a full outfit is always chosen
			// through the tops dropdown.
			dd = m_PlayerSettings.ddClothesT;

			// 内容設定.
			dd.Clear();
			dd.AddItem("デフォルト", 0);

			dataBase.ForEachClothesDef((def) =>
			{
				// トップス以外は飛ばす.
				if (def.ClothesPosition != EClothesPosition.Tops
					&& def.ClothesPosition != EClothesPosition.TopsAndBottoms
					&& def.ClothesPosition != EClothesPosition.All) {
					return true;
				}

				// パーツタイプが一致しなければ以後の処理は必要ないのでスキップ
				if (characterDef != null)
				{
					if (!CMonoSingleton<CResourceManager>.Instance.DB.CheckEquipment((int)characterDef.CharaType, def))
						return true;
				}

				dd.AddItem(def.Name, def.Id);
				return true;
			});

			// ユーザーデータの衣装を変更する
			if(userData != null)
			{
				dd.SetSelectedItemById(userData.ClothesIdTops);
			}
		}
		
		// ボトムス選択.
		if (m_PlayerSettings.ddClothesB != null)
		{
			// The bottoms list takes only items whose position is exactly Bottoms.
			dd = m_PlayerSettings.ddClothesB;

			// 内容設定.
			dd.Clear();
			dd.AddItem("デフォルト", 0);

			dataBase.ForEachClothesDef((def) =>
			{
				// ボトムス以外は飛ばす.
				if (def.ClothesPosition != EClothesPosition.Bottoms) {
					return true;
				}

				// パーツタイプが一致しなければ以後の処理は必要ないのでスキップ
				if (characterDef != null)
				{
					if (!CMonoSingleton<CResourceManager>.Instance.DB.CheckEquipment((int)characterDef.CharaType, def))
						return true;
				}

				dd.AddItem(def.Name, def.Id);
				return true;
			});

			// ユーザーデータの衣装を変更する
			if(userData != null)
			{
				// The saved bottoms selection is restored in the same way as the tops.
				dd.SetSelectedItemById(userData.ClothesIdBottoms);
			}
		}
	}
		
	/// <summary>
	/// トップス&ボトムスの衣装が選択されたときにボトムスに関しての処理
	/// </summary>
	/// <param name="i_ClothesId"></param>
	private void OnClothesTopsSelected(int i_ClothesId)
	{
		// 衣装定義取得
		IClothesDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(i_ClothesId);
		// IDs with no definition leave the other slots unchanged.
		if (def == null)
		{
			return;
		}

		// トップス＆ボトムスでない場合もしくは全身
		if (def.ClothesPosition != EClothesPosition.TopsAndBottoms
			&& def.ClothesPosition != EClothesPosition.All)
		{
			return;
		}

		// 選択されているものがあれば除外する
		if (m_PlayerSettings.ddClothesB != null)
		{
			// Both TopsAndBottoms and All clear a chosen bottom. For example, picking an All
			// outfit resets bottoms and accessory to 0, while a TopsAndBottoms item keeps the
			// accessory.
			if (m_PlayerSettings.ddClothesB.SelectedId != 0)
			{
				// Item 0 is the default entry added when the list was built.
				m_PlayerSettings.ddClothesB.SetSelectedItemById(0);
			}
		}

		// 全身の場合はアクセサリーも除外する
		if (def.ClothesPosition != EClothesPosition.All)
		{
			// Only a full outfit also clears the accessory.
			return;
		}

		if (m_PlayerSettings.ddClothesA != null)
		{
			if (m_PlayerSettings.ddClothesA.SelectedId != 0)
			{
				m_PlayerSettings.ddClothesA.SetSelectedItemById(0);
			}
		}
	}

	/// <summary>
	/// ボトムスが選択されたときにトップス&ボトムスの衣装に関しての処理
	/// </summary>
	/// <param name="i_ClothesId"></param>
	private void OnClothesBottomsSelected(int i_ClothesId)
	{
		// 衣装定義取得
		IClothesDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(i_ClothesId);
		// Any defined bottom can trigger the check on the tops below.
		if (def == null)
		{
			return;
		}

		// ドロップダウンが存在しない場合
		if (m_PlayerSettings.ddClothesT == null)
		{
			return;
		}

		// トップス側の定義を取得
		IClothesDef topsDef = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(m_PlayerSettings.ddClothesT.SelectedId);
		// トップスが定義されていないもしくはトップス&ボトムスでない場合もしくは全身
		if (topsDef == null || (topsDef.ClothesPosition != EClothesPosition.TopsAndBottoms
			&& topsDef.ClothesPosition != EClothesPosition.All))
		{
			// Only a top that covers the bottoms is reset to the default. This keeps a bottom and
			// a full outfit from being selected together.
			return;
		}

		// トップス側を選択状態から解除する
		m_PlayerSettings.ddClothesT.SetSelectedItemById(0);
	}

	/// <summary>
	/// 武器選択の選択肢を再構成する.
	/// </summary>
	private void RefleshWeaponDropdowns(int i_CharaId)
	{
		// ユーザーデータを参照し、キャラが本当に持っている武器で選択肢を再構成する.

		CSaveDataManager sMan = CMonoSingleton<CSaveDataManager>.Instance;

		// When the user does not own the character, the lookup fails and every slot is set to 0.
		IUserCharacterData userChara = sMan.UserData.GetCharacterData(i_CharaId);

		for(int indx = 0; indx < m_PlayerSettings.aDdWeapons.Length; ++indx)
		{
			int weaponId = 0; // 0は装備なし.

			if(userChara != null)
			{
				// Two steps: the slot gives a belonging ID, and that owned weapon record gives the
				// weapon definition ID that the dropdown uses.
				IUserWeaponData userWeapon = sMan.UserData.GetWeaponData( userChara.GetWeaponBelongingId(indx) );
				weaponId = (userWeapon == null)? 0 : userWeapon.WeaponId;
			}
			
			SetPlayerSettingWeaponIdToUI(indx, weaponId);
		}
	}

	/// <summary>
	/// 選択されている）武器の総重量.
	/// </summary>
	private float CalcCurrentTotalWeaponWeight()
	{
		CResourceManager resMan = CMonoSingleton<CResourceManager>.Instance;

		// Sums the weights of the selected weapon definitions. Missing slots and IDs with no
		// definition add nothing; for example, 12.5 + 30 + none + 7.5 gives 50.
		float totalWeight = 0.0f;

		for (int i = 0; i < m_PlayerSettings.aDdWeapons.Length; i++)
		{
			// スロット.
			CWeaponDropdown dd = m_PlayerSettings.aDdWeapons[i];
			if(dd == null) continue;

			IWeaponDef weaponDef = resMan.DB.GetWeaponDef(dd.SelectedId);
			if (weaponDef != null)
			{
				totalWeight += weaponDef.Weight;
			}
		}

		return totalWeight;
	}

	/// <summary>
	/// 現在選択されているキャラの武器携行制限.
	/// </summary>
	private float GetCurrentTotalWeaponWeightLimit()
	{
		// The limit comes from the character's parameters at the debug level, not from the saved
		// level.
		int charaId = GetPlayerSettingPlayCharacterIdFromUI();
		IUserCharacterData charaData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(charaId);
		ICharacterDef charaDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(charaId);

		//debugはレベルを設定できるので，charaDataは使わなくて良い
		int lv = CGameInfo_DebugBattleMenu.CharaLv;

		// A limit of 0 means any selected weapon with a positive weight counts as over.
		if (charaDef == null)
		{
			return 0.0f;
		}

		// キャラパラメーターから取得する
		ICharacterPerfParams perfParams = charaDef.GetPerfParams(lv);
		if (perfParams == null)
		{
			return 0.0f;
		}

		return perfParams.MaxWeaponWeight;
	}

	/// <summary>
	/// 選択されている武器の総重量を反映する.
	/// </summary>
	private void RefleshTotalWeaponWeight(int i_Id = -1)
	{
		// The parameter is ignored, which lets this method be used as an OnItemSelected handler
		// and also be called directly.
		float totalWeight = CalcCurrentTotalWeaponWeight();
		float weightLimit = GetCurrentTotalWeaponWeightLimit();

		bool overWeight = (weightLimit < totalWeight);

		// UIへ反映.
		if (m_PlayerSettings.textTotalWeaponWeight != null)
		{
			// Both numbers are truncated for display while the red test compares floats. For
			// example, 50.5 against a limit of 50 shows 50/50 in red.
			m_PlayerSettings.textTotalWeaponWeight.text = string.Format("武器の総重量:" + (int)totalWeight + "/" + (int)weightLimit);

			// 制限値を超えていたら文字を赤くする.
			if (overWeight)
			{
				m_PlayerSettings.textTotalWeaponWeight.color = Color.red;
			}
			else
			{
				m_PlayerSettings.textTotalWeaponWeight.color = Color.white;
			}
		}
	}

	/// <summary>
	/// 現在のキャラのプリセット武器を装備する.
	/// </summary>
	private void EquipPresetWeapons(int i_CharaId)
	{
		// ID 0 is the empty choice from the character list, so there is no preset to apply.
		if (i_CharaId == 0)
		{
			return;
		}

		//ユーザーデータに反映する
		CSaveDataManager saveDataMaager = CMonoSingleton<CSaveDataManager>.Instance;
		CResourceManager resourceManager = CMonoSingleton<CResourceManager>.Instance;

		//ユーザーキャラクター情報の変更に使用する
		IUserCharacterData userCharacterDataFromSaveData = saveDataMaager.UserData.GetCharacterData(i_CharaId);
		// A character with no save entry is treated as locked and left unchanged.
		if (userCharacterDataFromSaveData == null)
		{
			Debug.Log("Character " + i_CharaId + " is locked.");
			return;
		}
		// The slot changes go into a new CUserCharacterData built from the saved one, which
		// SetCharacterData then writes back.
		CUserCharacterData userCharacterData = new CUserCharacterData( userCharacterDataFromSaveData );

		// デフォルト武器は、武器プリセットを参考にしても良い
		ICharacterDef characterDef = resourceManager.DB.GetCharacterDef(i_CharaId);


		// デフォルト武器を取得して、ゲーム用インスタンスを作成する
		for (int iSlot = 0; iSlot < 5; ++iSlot)
		{
			//default.xmlのpreset武器を読み取って、保持している武器データか検索し、一致したらその所有IDを取得する
			// IDがなければユーザーデータの武器IDを変更する
			//然る後にユーザーデータでもCharacterDataを変更し、default.xmlの武器を選択した状態にする

			//playerのdefaultの武器Idを取得する
			int setWeaponId = characterDef.GetPresetWeaponId((CPlayerPawn.EWeaponSlot)iSlot);

			// A preset ID of 0 empties the slot. Otherwise the first owned weapon with that ID
			// supplies its belonging ID; the callback returns false on a match.
			if (setWeaponId != 0)
			{
				//そのdefault.xmlのpreset武器を保持しているか検索
				long belongingId = 0;
				// ゲーム用データの作成.
				saveDataMaager.UserData.ForEachWeaponData((weaponData) =>
				{
					// 一致する武器Idがなければ何もしない
					if (weaponData.WeaponId != setWeaponId)
					{
						return true;
					}

					belongingId = weaponData.BelongingId;
					return false;
				});

				//見つからない場合には新しく登録してしまう
				if (belongingId == 0)
				{
					//ユーザーデータの武器データを作る
					CUserWeaponData newData = new CUserWeaponData();
					// A belonging ID of 0 means no owned copy was found, so a new weapon record is
					// registered and SetWeaponData returns its belonging ID.
					newData.weaponId = setWeaponId;

					//ユーザーデータに武器データを登録して所有IDを取得する
					belongingId = saveDataMaager.UserData.SetWeaponData( newData );
				}
				
				//詰め替えたユーザーデータをキャラクターデータの武器IDスロットに登録する
				//所有IDがなければ新しくUserDataに登録して所有IDをい精製する
				userCharacterData.weaponSlotTable[iSlot] = belongingId;
			}
			else
			{
				//デフォルトで設定されている武器がなければ取り外す
				userCharacterData.weaponSlotTable[iSlot] = 0;
			}
		}

		
		//ユーザーデータを保存する
		saveDataMaager.UserData.SetCharacterData( userCharacterData );
		// The save data is saved only once, after all slots have been written.
		saveDataMaager.SaveUserData();
	}

	//=========================================================================
	// 設定UIからゲーム設定用データへの取得・設定
	//=========================================================================
	/// <summary>
	/// キャラクターの数.
	/// </summary>
	private int GetGameSettingPlayerCountFromUI(int i_TeamId)
	{
		// Counts every non-null slot whose selection is not 0 (auto, bot auto or a specific bot).
		int count = 0;

		foreach( CPlayerDropdown dd in (i_TeamId!=0)? m_GameSettings.aDdTeam1 : m_GameSettings.aDdTeam0 )
		{
			if(dd != null)
			{
				int selected = dd.SelectedId;
				if(selected != 0)
				{
					++count;
				}
			}
		}

		// プレイヤーがいるなら自らをいれる
		if (i_TeamId == 0)
		{
			// The local player adds one to team 0. For example, with all team 0 slots set to none,
			// the count is 1.
			++count;
		}

		return count;
	}

    /// <summary>
    /// Unity's ContextMenu attribute runs this from the component's Inspector menu. It sets every
    /// team slot to none, selects fixed map IDs and sets a long time limit, with no null checks.
    /// </summary>
    [ContextMenu("SingleGame")]
    private void SinglePlayTest()
    {
        foreach(var player in m_GameSettings.aDdTeam0)
        {
            // This assumes every team wrapper exists; a null slot would throw here.
            player.SetSelectedItemById(0);
        }

        foreach(var player in m_GameSettings.aDdTeam1)
        {
            player.SetSelectedItemById(0);
        }

        m_GameSettings.ddUseMapTeam0.SetSelectedItemById(101001);
        m_GameSettings.ddUseMapTeam1.SetSelectedItemById(101901);
        // The time limit is set as text and read back by GetGameSettingTimeLimitFromUI when the
        // game starts.
        m_GameSettings.fieldTimeLimit.text = "999";
    }

    /// <summary>
    /// Same as SinglePlayTest, but with a short time limit.
    /// </summary>
    [ContextMenu("Single Short Game")]
    private void SingleShortPlayTest()
    {
        foreach (var player in m_GameSettings.aDdTeam0)
        {
            player.SetSelectedItemById(0);
        }

        foreach (var player in m_GameSettings.aDdTeam1)
        {
            player.SetSelectedItemById(0);
        }

        m_GameSettings.ddUseMapTeam0.SetSelectedItemById(101001);
        m_GameSettings.ddUseMapTeam1.SetSelectedItemById(101901);
        m_GameSettings.fieldTimeLimit.text = "5";
    }

    /// <summary>
    /// Fills every slot with bot auto (-2), so both teams count as full when the game starts.
    /// </summary>
    [ContextMenu("Multi Short Game")]
    private void MultiShortPlayTest()
    {
        foreach (var player in m_GameSettings.aDdTeam0)
        {
            player.SetSelectedItemById(-2);
        }

        foreach (var player in m_GameSettings.aDdTeam1)
        {
            player.SetSelectedItemById(-2);
        }

        m_GameSettings.ddUseMapTeam0.SetSelectedItemById(101001);
        m_GameSettings.ddUseMapTeam1.SetSelectedItemById(101901);
        m_GameSettings.fieldTimeLimit.text = "5";
    }

	/// <summary>
	/// Public and without a ContextMenu entry. It clears both teams and selects the same map for
	/// both.
	/// </summary>
	public void ButtleRoyalTest()
	{
		foreach (var player in m_GameSettings.aDdTeam0)
		{
			player.SetSelectedItemById(0);
		}

		foreach (var player in m_GameSettings.aDdTeam1)
		{
			player.SetSelectedItemById(0);
		}

		m_GameSettings.ddUseMapTeam0.SetSelectedItemById(100020109);
		m_GameSettings.ddUseMapTeam1.SetSelectedItemById(100020109);
		m_GameSettings.fieldTimeLimit.text = "999";
	}

    /// <summary>
    /// UIへのキャラクターの数のセット.
    /// </summary>
    private void SetGameSettingPlayerCountToUI(int i_TeamId, int i_Count)
	{
		// Team 0 slot k becomes auto when the count is at least k + 2, because the local player
		// takes one place; team 1 slot k becomes auto when it is at least k + 1. For example, a
		// team 1 count of 2 gives [auto, auto, none, none]. Other team IDs are ignored.
		switch(i_TeamId)
		{
			case 0:
				{
					if(m_GameSettings.aDdTeam0[0] != null){m_GameSettings.aDdTeam0[0].SetSelectedItemById( (2>i_Count)? 0 : -1 );}
					if(m_GameSettings.aDdTeam0[1] != null){m_GameSettings.aDdTeam0[1].SetSelectedItemById( (3>i_Count)? 0 : -1 );}
					if(m_GameSettings.aDdTeam0[2] != null){m_GameSettings.aDdTeam0[2].SetSelectedItemById( (4>i_Count)? 0 : -1 );}
				}
				break;

			case 1:
				{
					if(m_GameSettings.aDdTeam1[0] != null){m_GameSettings.aDdTeam1[0].SetSelectedItemById( (1>i_Count)? 0 : -1 );}
					if(m_GameSettings.aDdTeam1[1] != null){m_GameSettings.aDdTeam1[1].SetSelectedItemById( (2>i_Count)? 0 : -1 );}
					if(m_GameSettings.aDdTeam1[2] != null){m_GameSettings.aDdTeam1[2].SetSelectedItemById( (3>i_Count)? 0 : -1 );}
					if(m_GameSettings.aDdTeam1[3] != null){m_GameSettings.aDdTeam1[3].SetSelectedItemById( (4>i_Count)? 0 : -1 );}
				}
				break;
		}
	}

	/// <summary>
	/// BOT予約数.
	/// </summary>
	private int GetGameSettingBotReserveCountFromUI(int i_TeamId)
	{
		// Any non-zero selection counts as a reserved bot place, including auto.
		int count = 0;

		foreach( CPlayerDropdown dd in (i_TeamId!=0)? m_GameSettings.aDdTeam1 : m_GameSettings.aDdTeam0 )
		{
			if(dd != null)
			{
				int selected = dd.SelectedId;
				if(selected != 0)
				{
					++count;
				}
			}
		}

		return count;
	}

	/// <summary>
	/// BOT一覧取得.
	/// </summary>
	private List<int> GetGameSettingBotDefIdListFromUI(int i_TeamId)
	{
		List<int> aBotDefId = new List<int>();

		foreach(CPlayerDropdown dd in (i_TeamId!=0)? m_GameSettings.aDdTeam1 : m_GameSettings.aDdTeam0)
		{
			if(dd == null) continue;

			int selected = dd.SelectedId;

			// 0は何もなし.
			// -1は自動.
			if(selected > 0)
			{
				// Both auto values, -1 and -2, are left out. For example, selections [-1, 7, -2,
				// 0] give [7].
				aBotDefId.Add(selected);
			}
		}

		return aBotDefId;
	}

	/// <summary>
	/// ゲームモードのUIから設定を取得.
	/// </summary>
	private EGameMode GetGameSettingGameModeFromUI()
	{
		if(m_GameSettings.ddGameMode == null)
		{
			// When there is no mode dropdown, AllOutWar is used.
			return EGameMode.AllOutWar;
		}

		// The selected item ID is the integer value of the enum, as it was added in
		// SetupUIGameSettings.
		return (EGameMode)m_GameSettings.ddGameMode.SelectedId;
	}

	/// <summary>
	/// UIへのゲームモードの設定.
	/// </summary>
	private void SetGameSettingGameModeToUI(EGameMode i_eGameMode)
	{
		if(m_GameSettings.ddGameMode == null)
		{
			return;
		}

		// The mode is selected by its integer value, which is also the item's ID.
		m_GameSettings.ddGameMode.SetSelectedItemById((int)i_eGameMode);
	}

	/// <summary>
	/// ゲームモードが変更された時のコールバック.
	/// </summary>
	private void OnSelectedGameSettingGameModeCallback(int i_iGameMode)
	{
		// AllOutWar presets the score to 300 and Annihilation to 5; the other modes leave the
		// field as it is. setGameRuleId and ResetGameSettingsVisual set the mode before the score,
		// so the rule's own score is what stays in the field.
		switch((EGameMode)i_iGameMode)
		{
			// オールアウトウォー.
			case EGameMode.AllOutWar:
			{
				SetGameSettingMaxScoreToUI(300);
			}
			break;
			//アナニヒレーション
			case EGameMode.Annihilation:
			{
				SetGameSettingMaxScoreToUI(5);
			}
			break;

			case EGameMode.Demolition:
			{
				
			}
			break;

			case EGameMode.Defense:
			{
				
			}
			break;
		}
	}

	/// <summary>
	/// マップをUIから取得.
	/// </summary>
	private int GetGameSettingUseMapFromUI(int i_TeamId)
	{
		CUseMapDropdown dropdown = (i_TeamId != 0) ? m_GameSettings.ddUseMapTeam1 : m_GameSettings.ddUseMapTeam0;
		if( dropdown == null)
		{
			// -2 is also the ID of the offline user-map entry.
			return -2;
		}

		return dropdown.SelectedId;
	}
	
	/// <summary>
	/// UIへマップを設定.
	/// </summary>
	private void SetGameSettingUseMapToUI(int i_TeamId, int i_Id)
	{
		CUseMapDropdown dd = (i_TeamId != 0)? m_GameSettings.ddUseMapTeam1 : m_GameSettings.ddUseMapTeam0;
		if(dd == null) return;

		// The chosen ID is selected in the matching team's map wrapper.
		dd.SetSelectedItemById(i_Id);
	}

	/// <summary>
	/// 最大スコアをUIから取得.
	/// </summary>
	private int GetGameSettingMaxScoreFromUI()
	{
		// A result of zero or less, including the 0 used when the field is missing, becomes 100.
		// For example, "-5" gives 100.
		int ret = (m_GameSettings.fieldMaxScore != null) ? m_GameSettings.fieldMaxScore.text.ToInt(0) : 0;
		if(ret <= 0)
		{
			ret = 100;
		}

		return ret;
	}

	/// <summary>
	/// UIへ最大スコアを設定.
	/// </summary>
	private void SetGameSettingMaxScoreToUI(int i_MaxScore)
	{
		if(m_GameSettings.fieldMaxScore == null) return;

		m_GameSettings.fieldMaxScore.text = i_MaxScore.ToString();
	}

	/// <summary>
	/// 制限時間をUIから取得.
	/// </summary>
	private int GetGameSettingTimeLimitFromUI()
	{
		// Handled like the max score: a value of zero or less falls back to 180.
		int ret = (m_GameSettings.fieldTimeLimit != null) ? m_GameSettings.fieldTimeLimit.text.ToInt(0) : 0;
		if(ret <= 0)
		{
			// 180秒 = 3分.
			ret = 180;
		}

		return ret;
	}

	/// <summary>
	/// UIへ制限時間を設定.
	/// </summary>
	private void SetGameSettingTimeLimitToUI(int i_TimeLimit)
	{
		if(m_GameSettings.fieldTimeLimit == null) return;

		// The field shows the limit as whole seconds.
		m_GameSettings.fieldTimeLimit.text = i_TimeLimit.ToString();
	}

	/// <summary>
	/// 部屋名.
	/// </summary>
	private string GetGameSettingRoomNameFromUI()
	{
		if(m_GameSettings.fieldRoomName == null)
		{
			return string.Empty;
		}

		// そのまま名称を返す.
		return m_GameSettings.fieldRoomName.text;
	}
	/// <summary>
	/// Writing the text can also fire the field's change listener, which stores and saves the room
	/// name.
	/// </summary>
	private void SetGameSettingRoomNameToUI(string i_Name)
	{
		if(m_GameSettings.fieldRoomName == null) return;

		m_GameSettings.fieldRoomName.text = i_Name;
	}

	//=========================================================================
	// プレイヤー設定UIからプレイヤー設定用データへの取得・設定
	//=========================================================================
	private int GetPlayerSettingPlayCharacterIdFromUI()
	{
		if(m_PlayerSettings.ddChara == null)
		{
			return 0;
		}

		// Returns 0 when there is no character dropdown, the same ID as the empty fallback item.
		return m_PlayerSettings.ddChara.SelectedId;
	}
	private void SetPlayerSettingPlayCharacterIdToUI(int i_CharaId)
	{
		if(m_PlayerSettings.ddChara == null) return;

		// ID 0, for example a save with no play character, selects the first item in the list
		// instead of looking up an ID.
		if( i_CharaId == 0)
		{
			// リストの先頭を設定する.
			m_PlayerSettings.ddChara.SetSelectedItemByIndex(0);
		}
		else
		{
			m_PlayerSettings.ddChara.SetSelectedItemById(i_CharaId);
		}
	}


	private int GetPlayerSettingWeaponIdFromUI(int i_Slot)
	{
		// Out-of-range or missing slots read as 0, the empty-weapon ID; with four dropdowns, slot
		// 4 returns 0.
		if(i_Slot < 0 || m_PlayerSettings.aDdWeapons.Length <= i_Slot || m_PlayerSettings.aDdWeapons[i_Slot] == null)
		{
			return 0;
		}

		return m_PlayerSettings.aDdWeapons[i_Slot].SelectedId;
	}
	private void SetPlayerSettingWeaponIdToUI(int i_Slot, int i_WeaponId)
	{
		// Invalid slots are ignored, so RefleshWeaponDropdowns can loop over every wrapper without
		// its own checks.
		if(i_Slot < 0 || m_PlayerSettings.aDdWeapons.Length <= i_Slot || m_PlayerSettings.aDdWeapons[i_Slot] == null)
		{
			return;
		}

		m_PlayerSettings.aDdWeapons[i_Slot].SetSelectedItemById(i_WeaponId);
	}

	/// <summary>
	/// 衣装IDを取得する.
	/// </summary>
	/// <param name="i_ePosition">アクセサリーか上半身か下半身か</param>
	/// <returns></returns>
	private int GetPlayerSettingClothesIdFromUI(CClothesDropdown.EPosition i_ePosition)
	{
		CClothesDropdown dd = null;
		// Maps a position to its wrapper; an unknown position or a missing wrapper gives 0.
		switch(i_ePosition)
		{
			case CClothesDropdown.EPosition.Accessory:
				dd = m_PlayerSettings.ddClothesA;
				break;
			case CClothesDropdown.EPosition.Tops:
				dd = m_PlayerSettings.ddClothesT;
				break;
			case CClothesDropdown.EPosition.Bottoms:
				dd = m_PlayerSettings.ddClothesB;
				break;
		}

		if (dd == null)
		{
			return 0;
		}

		return dd.SelectedId;
	}

	/// <summary>
	/// 衣装IDを設定する.
	/// </summary>
	/// <param name="i_ePosition">アクセサリーか上半身下半身か</param>
	/// <param name="i_ClothesId">衣装ID</param>
	private void SetPlayerSettingClothesIdToUI(CClothesDropdown.EPosition i_ePosition, int i_ClothesId)
	{
		CClothesDropdown dd = null;
		// Uses the same position-to-wrapper mapping as the getter, and does nothing when no
		// wrapper matches.
		switch (i_ePosition)
		{
			case CClothesDropdown.EPosition.Accessory:
				dd = m_PlayerSettings.ddClothesA;
				break;
			case CClothesDropdown.EPosition.Tops:
				dd = m_PlayerSettings.ddClothesT;
				break;
			case CClothesDropdown.EPosition.Bottoms:
				dd = m_PlayerSettings.ddClothesB;
				break;
		}

		if(dd == null)
		{
			return;
		}

		dd.SetSelectedItemById(i_ClothesId);
	}


	private string GetPlayerSettingUserNameFromUI()
	{
		// Returns an empty string when the field is missing.
		if (m_PlayerSettings.fieldUserName == null)
		{
			return string.Empty;
		}

		// そのまま返す.
		return m_PlayerSettings.fieldUserName.text;
	}
	private void SetPlayerSettingUserNameToUI(string i_Name)
	{
		if(m_PlayerSettings.fieldUserName == null) return;

		// Like the room name, this write can fire the field's listener, which saves the name to
		// the user data.
		m_PlayerSettings.fieldUserName.text = i_Name;
	}

	//=========================================================================
	//ゲーム設定：ゲームルールのIDを解析してUIを変更する
	private void setGameRuleId(int ruleId)
	{
		// 指定したidが存在しない場合には、総てのUIを操作可能にする
		IGameRuleDef gameRuleDef = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(ruleId);
		// No definition for the ID, for example the unset item, clears the bot labels, disables
		// the wave button and unlocks the fields.
		if( gameRuleDef == null)
		{
			m_GameSettings.RandomBotText0.text = "";
			m_GameSettings.RandomBotText1.text = "";
			m_GameSettings.buttonWave.interactable = false;
			setGameRuleInteractable(true);
			return;
		}
		
		//ゲームルールの変更
        
        // チームごとの人数.
        SetGameSettingPlayerCountToUI(0, gameRuleDef.GameRuleData.GetMaxPlayerCount(0));
        // The rule's values are applied in the same order as in ResetGameSettingsVisual, so its
        // score replaces any mode preset.
        SetGameSettingPlayerCountToUI(1, gameRuleDef.GameRuleData.GetMaxPlayerCount(1));

        // ゲームモード.
        SetGameSettingGameModeToUI(gameRuleDef.GameRuleData.GameMode);

		// スコア.
		SetGameSettingMaxScoreToUI(gameRuleDef.GameRuleData.MaxScore);

		// 時間.
		SetGameSettingTimeLimitToUI((int)gameRuleDef.GameRuleData.TimeLimit);
		
		// Each bot definition ID is appended as eight hexadecimal digits, each followed by a
		// comma.
		m_GameSettings.RandomBotText0.text = "Team0 Random BotID : ";
		m_GameSettings.RandomBotText1.text = "Team1 Random BotID : ";

		for (int i = 0; i < gameRuleDef.GetBotDefCount(0); i++)
		{
			m_GameSettings.RandomBotText0.text += " " + gameRuleDef.GetBotDefId(0, i).ToString("x8") + ",";
		}

		for (int i = 0; i < gameRuleDef.GetBotDefCount(1); i++)
		{
			m_GameSettings.RandomBotText1.text += " " + gameRuleDef.GetBotDefId(1, i).ToString("x8") + ",";
		}

        // Only rules whose mode is neither AllOutWar nor Tutorial enable the wave editor.
        m_GameSettings.buttonWave.interactable = (gameRuleDef.GameRuleData.GameMode == EGameMode.AllOutWar || gameRuleDef.GameRuleData.GameMode == EGameMode.Tutorial) ? false : true;

        //値をけして編集できないようにする
        setGameRuleInteractable(false);
	}

	//ゲームルールを選択したときに編集できない用にする.
	private void setGameRuleInteractable(bool isInteractable)
	{
		//0チーム.Storyならtrueだけど、変えられないようにしておく
		foreach(Dropdown dd in m_GameSettings.aDropdownTeam0) { dd.interactable = isInteractable; }
		// The team slots, mode, score and time limit are locked or unlocked together. The rule and
		// map dropdowns are handled separately by setStoryId. None of these is null-checked, so
		// all must be assigned.
		foreach(Dropdown dd in m_GameSettings.aDropdownTeam1) { dd.interactable = isInteractable; }
		m_GameSettings.dropdownGameMode.interactable = isInteractable;
		m_GameSettings.fieldMaxScore.interactable = isInteractable;
		m_GameSettings.fieldTimeLimit.interactable = isInteractable;
	}
	
	//現在のルールのidを取得する
	public int GetSelectGameRuleId()
	{
		// Also read when the game starts, to pick the waves; ddGameRuleID must exist.
		return m_GameSettings.ddGameRuleID.SelectedId;
	}

	//選択したstoryの情報を反映する
	private void setStoryId(int storyId)
    {
        //現在選択されているStoryのIDから情報を引っ張る
        CStoryDef storyDef = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(storyId);

        // With no story definition, only the rule and map dropdowns are unlocked; fields locked by
        // a rule stay as setGameRuleId left them.
        if(storyDef == null)
        {
            //変更できるように戻しておく
            m_GameSettings.dropdownGameRuleDefID.interactable = true;
            m_GameSettings.dropdownUseMapTeam0.interactable = true;
            m_GameSettings.dropdownUseMapTeam1.interactable = true;
            return;
        }
        
        //ステージの情報から,マップのIDを指定する
        SetGameSettingUseMapToUI(0, storyDef.InGameSettings.PlayerMapID);
        // The story decides the map for each team: the player map for team 0 and the enemy map for
        // team 1.
        SetGameSettingUseMapToUI(1, storyDef.InGameSettings.EnemyMapID);

        //ステージの情報から,ゲームルールのIDを指定する
        if (m_GameSettings.ddGameRuleID != null)
        {
            // The story's rule is selected by ID in the rule dropdown.
            m_GameSettings.ddGameRuleID.SetSelectedItemById(storyDef.InGameSettings.GameRuleId);
        }

        //変えられないように制限する
        m_GameSettings.dropdownGameRuleDefID.interactable = false;
        // Locked so the maps and rule stay consistent with the chosen story until the story is
        // unset.
        m_GameSettings.dropdownUseMapTeam0.interactable = false;
        m_GameSettings.dropdownUseMapTeam1.interactable = false;
    }

    //現在のStoryのIDを取得する
    public int GetSelectStoryID()
    {
        // Returns the story ID; the wave panel receives the same value when it opens.
        return m_GameSettings.ddStoryId.SelectedId;
    }


    //=========================================================================
    // member.
    //=========================================================================
    [SerializeField]
	private CRootMenu m_RootMenu = new CRootMenu();
	/// <summary>
	/// Like the root menu, these panel groups are filled in the Inspector, and their wrappers are
	/// built in Awake.
	/// </summary>
	[SerializeField]
	private CGameSettings m_GameSettings = new CGameSettings();
	[SerializeField]
	private CPlayerSettings m_PlayerSettings = new CPlayerSettings();

	/// <summary>
	/// Starts at Root, so the net type is None until Start opens the offline game settings.
	/// </summary>
	private EMenu m_eCurrentMenu = EMenu.Root;
	/// <summary>
	/// Set only by ShowWaveSettings and read only while the wave panel is shown.
	/// </summary>
	private ENetType m_eWaveNetType = ENetType.None;

	/// <summary>
	/// Set through OnGameStartClickCallback; null means the start button does nothing.
	/// </summary>
	private Action<ENetType, CGameRuleDef> m_OnGameStartClickCallback = null;
}
