/*
 * Runs the debug home screen. While the match-in-progress phase is active, buttons call the Goto
 * methods, and each one records a target in m_eNextScene; some first switch the network manager to
 * offline Photon or dispatch pending web requests. MatchInProgressCoroutine fades in and polls
 * every frame until that target leaves None. It then runs the asset bundle update, once per run,
 * and for ReleaseSequence or Result may clear saved data and fade out. SetupNextLoadScene turns
 * the target into scene names. Start fills the definition lists that GotoResult indexes and closes
 * any master or game server connection.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CGameInfo_DebugHome : AGameInfoOutGame
{
	// internal type
	enum ENextScene
	{
		None,
		ReleaseSequence,
		DebugBattleMenu,
		MapEditor,
		MapTest,
		CharacterViewer,
		Shop,
		ReceivingBox,
		CharaAnimCheck,
		TextAdventure,
		SoundTest,
		EvcCustomTest,
		Test1092,
		CharacterCustom,
		ItemBox,
		WeaponUpgrade,
		Result,
		Migration,
		ShopGold,
		TreasureBox,
		Home,
		Login,
		Matching,
        GachaSimple = 52,
    }

	// static variable
	public static bool m_bAssetBundleLoaded = false;

	// serialized variable
	[SerializeField]
	private Text text;
	[SerializeField]
	private Dropdown characterDropDown;
	[SerializeField]
	private Dropdown weaponDropDown;
	[SerializeField]
	private Dropdown winLoseDropDown;

	// member variable
	private ENextScene m_eNextScene = ENextScene.None;
	/// <summary>
	/// Positions into loadedCharacterDefList and loadedWeaponDefList, read by GotoResult; both
	/// start at 0, which picks the first definition of each.
	/// </summary>
	private int selectedCharacterIndex = 0;
	private int selectedWeaponIndex = 0;
	private EBattleResult battleResult;
	private List<CCharacterDef> loadedCharacterDefList = new List<CCharacterDef> { };
	private List<CWeaponDef> loadedWeaponDefList = new List<CWeaponDef> { };

	// property
	static public CGameInfo_DebugHome Current
	{
		// Yields null when the shared current game info is not a debug home instance, because of
		// the as cast.
		get { return (s_CurrentGameInfo as CGameInfo_DebugHome); }
	}

	// method
	public void GotoReleaseSequence()
	{
		// Like most Goto methods, this acts only while IsMatchInProgress is true and otherwise
		// ignores the press.
		if (IsMatchInProgress) { }
		else { return; }

		// Turns off the debug menu that Awake enabled, before the normal startup flow begins.
		CSystemManager.EnableDebugMenu = false;
		StartCoroutine(CheckFirstPlay());
	}
	private IEnumerator CheckFirstPlay()
	{
		// wsマネージャーのアップデートが1フレーム遅れるのでnullで1フレーム待つ
		yield return null;

		// Holding S or one touch asks for Home, and M or two touches asks for Matching; if both
		// keys are held, Home wins in every branch below.
		var skipToHome = Input.GetKey(KeyCode.S) || CMonoSingleton<CInputManager>.Instance.TouchCount == 1;
		var skipToMatch = Input.GetKey(KeyCode.M) || CMonoSingleton<CInputManager>.Instance.TouchCount == 2;
		var skip = (skipToHome || (skipToMatch == true));
		if (skip == false)
		{
			m_eNextScene = ENextScene.ReleaseSequence;
			yield break;
		}

		// 繋ぐべきサーバがdonutsでない場合、またはwebSockがすでに繋がっている場合は即座にシーン遷移させる
		if (CMonoSingleton<CSaveDataManager>.Instance.DbgUseDonutsSrv == false
			|| CMonoSingleton<CWebSocketManager>.Instance.IsConnectedAndReady(EWebSockSelect.Request))
		{
			// A missing user name overrides the shortcut. With one touch, no saved name and a
			// server other than donuts, the target becomes Login, not Home.
			if (string.IsNullOrEmpty(CMonoSingleton<CSaveDataManager>.Instance.UserData.UserName))
				m_eNextScene = ENextScene.Login;
			else if (skipToHome)
				m_eNextScene = ENextScene.Home;
			else if (skipToMatch)
				m_eNextScene = ENextScene.Matching;
			else
				m_eNextScene = ENextScene.ReleaseSequence;
			yield break;
		}

		// donutsなのでコネクション接続してからシーン遷移させる
		// ログインと違い初回通信がstatusを送る
		CMonoSingleton<CWebSocketManager>.Instance.Connect(EWebSockSelect.Request, this, (EWebSockResult i_Result, object i_pbResp) =>
		{
			// On timeout or error the target stays None, so MatchInProgressCoroutine keeps
			// waiting.
			if (i_Result == EWebSockResult.Timeout)
				return;
			if (i_Result == EWebSockResult.Error)
				return;
			
			// A status other than UNREGISTERED or NORMAL matches no case and also leaves the
			// target at None.
			var pbData = i_pbResp as Pb.PBGameStartResp;
			// 通信成功時 一つ目のステータス
			switch (pbData.status)
			{
			// 未登録状態ならログインシーンに遷移
			case Pb.PBGameStartResp.Status.UNREGISTERED:
				m_eNextScene = ENextScene.Login;
				break;
			// 最初のステータスで成功が返ってきていたなら通信後に初めての通信処理をする
			case Pb.PBGameStartResp.Status.NORMAL:
				if (skipToHome)
					m_eNextScene = ENextScene.Home;
				else if (skipToMatch)
					m_eNextScene = ENextScene.Matching;
				else
					m_eNextScene = ENextScene.ReleaseSequence;
				break;
			}
		});
	}

	public void GotoDebugBattleMenu()
	{
		// Unlike the other Goto methods, this one sets the target without checking
		// IsMatchInProgress.
		m_eNextScene = ENextScene.DebugBattleMenu;
	}

	public void GotoMapEditor()
	{
		if (IsMatchInProgress) { }
		else { return; }

		m_eNextScene = ENextScene.MapEditor;
	}
	
	public void GotoMapTest()
	{
		if (IsMatchInProgress) { }
		else { return; }

		// BGMを止めてから遷移する
		CMonoSingleton<CAdxManager>.Instance.StopBGM();
		m_eNextScene = ENextScene.MapTest;
	}

	public void GotoShop()
	{
		if (IsMatchInProgress) { }
		else { return; }

		m_eNextScene = ENextScene.Shop;
	}

	public void GotoGacha()
	{
		if (IsMatchInProgress) { }
		else { return; }
		m_eNextScene = ENextScene.GachaSimple;
	}

	public void GotoReceivingBox()
	{
		if (IsMatchInProgress) { }
		else { return; }

		m_eNextScene = ENextScene.ReceivingBox;
	}

	public void GotoCharaAnimCheck()
	{
		if (IsMatchInProgress) { }
		else { return; }
		
		// Here and in several Goto methods below, the next scene runs on the Photon subsystem in
		// offline mode.
		CMonoSingleton<CNetworkManager>.Instance.Subsystem = CNetworkManager.ESubsystem.Photon;
		CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true;

		m_eNextScene = ENextScene.CharaAnimCheck;
	}

	public void GotoAdventure()
	{
		if (IsMatchInProgress) { }
		else { return; }

		CMonoSingleton<CNetworkManager>.Instance.Subsystem = CNetworkManager.ESubsystem.Photon;
		CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true;
		// The target is set only after pending web requests are dispatched, so the polling loop
		// cannot move on before they are sent.
		StartCoroutine(WebSocketInitBeforeChangeScene(ENextScene.TextAdventure));
	}

	IEnumerator WebSocketInitBeforeChangeScene(ENextScene scene)
	{
		//Ws-->Rq->リクエスト送信待ち->遷移
		yield return CMonoSingleton<CWebRequestManager>.Instance.DispatchCoroutine(null);

		m_eNextScene = scene;
	}

	public void GotoSoundTest()
	{
		if (IsMatchInProgress) { }
		else { return; }

		CMonoSingleton<CNetworkManager>.Instance.Subsystem = CNetworkManager.ESubsystem.Photon;
		CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true;

		m_eNextScene = ENextScene.SoundTest;
	}

	public void GotoEvcCustomTest()
	{
		if (IsMatchInProgress) { }
		else { return; }

		CMonoSingleton<CNetworkManager>.Instance.Subsystem = CNetworkManager.ESubsystem.Photon;
		CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true;

		m_eNextScene = ENextScene.EvcCustomTest;
	}

	public void GotoCharaCustomMenuTest()
	{
		if (IsMatchInProgress) { }
		else { return; }

		CMonoSingleton<CNetworkManager>.Instance.Subsystem = CNetworkManager.ESubsystem.Photon;
		CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true;

		m_eNextScene = ENextScene.CharacterCustom;
	}

	public void GotoItemBoxMenuTest()
	{
		if (IsMatchInProgress) { }
		else { return; }

		CMonoSingleton<CNetworkManager>.Instance.Subsystem = CNetworkManager.ESubsystem.Photon;
		CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true;

		m_eNextScene = ENextScene.ItemBox;
	}

	public void GotoWeaponUpgrade()
	{
		if (IsMatchInProgress) { }
		else { return; }

		m_eNextScene = ENextScene.WeaponUpgrade;
	}

	public void Goto1092Test()
	{
		if (IsMatchInProgress) { }
		else { return; }

		CMonoSingleton<CNetworkManager>.Instance.Subsystem = CNetworkManager.ESubsystem.Photon;
		CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true;

		m_eNextScene = ENextScene.Test1092;
	}

	public void GotoCharacterViewer()
	{
		if (IsMatchInProgress) { }
		else { return; }

		// Only offline mode is set here; the subsystem is left as it is.
		CMonoSingleton<CNetworkManager>.Instance.OfflineMode = true;

		m_eNextScene = ENextScene.CharacterViewer;
	}

	public void GotoResult()
	{
		if (IsMatchInProgress) { }
		else { return; }

		// Indexes must be inside the loaded definition lists, which Start fills from the master data.
		CBattleResult.GenerateDummyData(loadedCharacterDefList[selectedCharacterIndex], loadedWeaponDefList[selectedWeaponIndex], battleResult, EGameMode.Tutorial);
		ResultSceneManager.IsDebug = true;
		CUIFundagePanel.SyncOnStart = false;
		PhotonNetwork.offlineMode = true;
		PlayerPrefs.SetInt("SelectedResultTestCharacter", selectedCharacterIndex);
		PlayerPrefs.SetInt("SelectedResultTestWeapon", selectedWeaponIndex);
		// The win flag is stored as 0 when battleResult equals its default value and as 1
		// otherwise.
		PlayerPrefs.SetInt("SelectedResultTestWin", (battleResult == default(EBattleResult) ? 0 : 1));

		m_eNextScene = ENextScene.Result;
	}

	public void GotoMigration()
	{
		if (IsMatchInProgress) { }
		else { return; }

		m_eNextScene = ENextScene.Migration;
	}

	public void GotoShopGold()
	{
		if (IsMatchInProgress) { }
		else { return; }

		m_eNextScene = ENextScene.ShopGold;
	}

	public void GotoTreasureBox()
	{
		if (IsMatchInProgress) { }
		else { return; }

		m_eNextScene = ENextScene.TreasureBox;
	}

	public IEnumerator CheckAssetBundleUpdateCoroutine()
	{
		// The update is skipped once it has completed, and also for the Login and ReleaseSequence
		// targets.
		if (m_bAssetBundleLoaded) { yield break; }

		switch (m_eNextScene)
		{
		case ENextScene.Login:
		case ENextScene.ReleaseSequence:
			yield break;
		}

		yield return CMonoSingleton<CWebRequestManager>.Instance.DispatchCoroutine(null);	// rqを呼ばないとseed値が更新されない。

		bool bundle_dl = false;
		CMonoSingleton<CResourceManager>.Instance.UnloadAssetBundle(false);
		yield return CMonoSingleton<CResourceManager>.Instance.UpdateAssetBundle((total, now) =>
		{
			// Shows progress as a percentage; for example, now 30 of total 120 shows 25%.
			text.text = "asset bundle updating " + ((float)now / (float)total * 100.0f) + "%";
		}, () => {
			bundle_dl = true;
		});
		// Completion is taken from the done callback, not from the update coroutine returning, so
		// this loop waits frame by frame until bundle_dl is set.
		do {
			yield return null;
		} while (bundle_dl == false);

		yield return CMonoSingleton<CResourceManager>.Instance.UpdateSoundData(() => { });

		// Set only after both the bundle update and the sound data update have finished.
		m_bAssetBundleLoaded = true;
	}

	protected override System.Collections.Generic.List<string> SetupNextLoadScene()
	{
		// Maps the target to the scene names to load, two scenes for MapEditor and MapTest; None
		// has no case and reaches the null return.
		switch (m_eNextScene)
		{
		case ENextScene.ReleaseSequence:
			return new List<string>() { "Title" };
		case ENextScene.Login:
			return new List<string>() { "login" };
		case ENextScene.Home:
			return new List<string>() { "home" };
		case ENextScene.Matching:
			return new List<string>() { "Matching" };
		case ENextScene.DebugBattleMenu:
			return new List<string>() { "DebugBattleMenu" };
		case ENextScene.MapEditor:
			return new List<string>() { "Proto_GameField_MapEditor", "Proto_GameSystem_MapEditor" };
		case ENextScene.MapTest:
			// Loads the field scene for the configured game field id together with the map test
			// system scene.
			return new List<string>() { GameDef.GetGameFieldSceneName_OrDebugGameFieldSceneName(
										CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.gameFieldId), "Proto_GameSystem_MapTest" };
		case ENextScene.Shop:
			return new List<string>() { "ShopDev" };
		case ENextScene.ReceivingBox:
			return new List<string>() { "ReceivingBox" };
		case ENextScene.CharaAnimCheck:
			return new List<string>() { "CharaAnimCheck" };
		case ENextScene.CharacterViewer:
			return new List<string>() { "characterView" };
		case ENextScene.TextAdventure:
			return new List<string>() { "scenario" };
		case ENextScene.SoundTest:
			return new List<string>() { "SoundTest" };
		case ENextScene.EvcCustomTest:
			return new List<string>() { "EvcCustomTest" };
		case ENextScene.Test1092:
			// Test1092 loads the same scene as DebugBattleMenu.
			return new List<string>() { "DebugBattleMenu" };
		case ENextScene.CharacterCustom:
			return new List<string>() { "CharacterCustom" };
		case ENextScene.ItemBox:
			return new List<string>() { "ItemBox" };
		case ENextScene.WeaponUpgrade:
			return new List<string>() { "UpgradeRoom" };
		case ENextScene.Result:
			return new List<string>() { "result" };
		case ENextScene.Migration:
			return new List<string>() { "DataConvert" };
		case ENextScene.ShopGold:
			return new List<string>() { "Shop_gold" };
        case ENextScene.GachaSimple:
            return new List<string>() { "Gacha_Simple" };
        case ENextScene.TreasureBox:
			return new List<string>() { "TreasureBox" };
		}
		return null;
	}

	public override void OnExitScene()
	{}

	protected override IEnumerator MatchInProgressCoroutine()
	{
		// Clears any earlier target so the loop below waits for a new choice.
		m_eNextScene = ENextScene.None;
		
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(0.5f, false, 0f, null);

		while (m_eNextScene == ENextScene.None)
		{
			yield return null;
		}

		// The bundle check finishes before this coroutine continues.
		yield return StartCoroutine(CheckAssetBundleUpdateCoroutine());

		// これをするタイミングはReleaseSequence or Resultに限定する
		if (m_eNextScene == ENextScene.ReleaseSequence || m_eNextScene == ENextScene.Result)
		{
			// Saved data is deleted only on the ReleaseSequence and Result paths, and only when
			// isTutorialPlay is set.
			if(CResourceManager.isTutorialPlay)
			{
				//サーバー経由でリセットされているが、
				//一部キャッシュされているのでここではずす。
				CMonoSingleton<CSaveDataManager>.Instance.DeleteAllData();
			}
			yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.Black, 0.5f, false, 0f, null);
		}
	}

	protected override void Awake()
	{
		base.Awake();

		// Stays enabled while this scene runs, until GotoReleaseSequence turns it off.
		CSystemManager.EnableDebugMenu = true;
	}

	protected override void Start()
	{
		base.Start();

		// Each definition is cast and appended in the order the database hands them out, and that
		// order is what the selection indexes refer to.
		CMonoSingleton<CResourceManager>.Instance.DB.ForEachCharacterDef(def => { loadedCharacterDefList.Add((CCharacterDef)def); return true; });
		CMonoSingleton<CResourceManager>.Instance.DB.ForEachWeaponDef(def => { loadedWeaponDefList.Add((CWeaponDef)def); return true; });

		// イン解除用(大事なのでデバッグ用じゃない)
		// マスターやゲームサーバ用は他のシーンで同期してやるheartbeatのそれぞれのサーバ版が必要
		if (CMonoSingleton<CNetworkManager>.Instance.IsConnected(EServerSelect.MasterServer))
		{
			// The master and game server connections are each closed only if they are connected.
			CMonoSingleton<CNetworkManager>.Instance.Disconnect(EServerSelect.MasterServer, false);
		}

		if (CMonoSingleton<CNetworkManager>.Instance.IsConnected(EServerSelect.GameServer))
		{
			CMonoSingleton<CNetworkManager>.Instance.Disconnect(EServerSelect.GameServer, false);
		}
	}
}
