using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// デバッグホームメニュー画面のUI処理.
/// </summary>
public class CUIDebugHome : CMonoBehaviour
{
	public static string DEBUG_UDID_KEY = "DEBUG_UDID_KEY";

	#region Member
	/// <summary>ルートメニュー.</summary>
	private GameObject m_RootMenu;

	/// <summary>2階層目のメニュー（テストメニュー）.</summary>
	private GameObject m_TestMenu;

	/// <summary>2階層目のメニュー（ネットワーク設定）.</summary>
	private GameObject m_NetworkMenu;

	/// <summary>2階層目のメニュー（アドベンチャー）.</summary>
	private GameObject m_AdventureMenu;

	private GameObject m_OverButton;

	private GameObject uiInputField;
	InputField uiIF;

	private GameObject uiText01;
	Text tx01;

	private Slider m_BGMVolSlider;
	private Slider m_SEVolSlider;

	private DebugMenu.CDropdown m_AdvScriptDropdown;

	private List<GameObject> m_MenuList = new List<GameObject>();

	private bool m_bShowingNetDetail;

	#endregion
	#region Serialize
	/// <summary>Photonを使用する場合のチェックボックス.</summary>
	[SerializeField]
	private Toggle m_TglPhoton;

	/// <summary>C#サーバーを使用する場合のチェックボックス.</summary>
	[SerializeField]
	private Toggle m_TglLegacyServer;

	/// <summary>C#クライアント使用する場合のチェックボックス.</summary>
	[SerializeField]
	private Toggle m_TglLegacyClient;

	/// <summary>ドーナッツサーバーを使用する場合のチェックボックス.</summary>
	[SerializeField]
	private Toggle m_TglUseDonus;

	/// <summary> ユーザーマスタDBアクセスを使用する場合のチェックボックス .</summary>
	[SerializeField]
	private Toggle m_TglUserDBAccess;

	/// <summary>IPアドレスの入力フィールド.</summary>
	[SerializeField]
	private InputField m_IpfIPAddress;

	/// <summary>ポート番号の入力フィールド.</summary>
	[SerializeField]
	private InputField m_IpfPortNumber;

	/// <summary>デバッグコマンドの入力フィールド.</summary>
	[SerializeField]
	private InputField m_IpfStartupDbgCmd;

	/// <summary>アセットバンドルURLポストフィックス入力フィールド.</summary>
	[SerializeField]
	private InputField m_IpfABURLPostfix;

	/// <summary>チュートリアルスキップを有効にするかどうかのチェックボックス.</summary>
	[SerializeField]
	private Toggle m_TglSkipTutorial;
	
	/// <summary>データ保存をスキップするかどうかのチェックボックス.</summary>
	[SerializeField]
	private Toggle m_TglOverwriteData;

	/// <summary>ノンストージ設定をするかどうかのチェックボックス.</summary>
	[SerializeField]
	private Toggle m_TglNonStage;

	/// <summary>スマホプッシュ通知設定.</summary>
	[SerializeField]
	private Toggle m_TglInfoPush;

	public Text TokenText;

	#endregion

#region MonoBehaviour methods

	/// <summary>
	/// 生成時処理.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected virtual void Start()
	{
		SetupUI();
		SetupUIfromSaveData();
		ShowRootMenu();

		// 常に表示しないようにするため非アクティブ
		m_TglOverwriteData.gameObject.SetActive(false);

		// ノンストージ設定
		int savedSetting = PlayerPrefs.GetInt("NonStage", 1);
		CWebRequestManager.isNonStage = savedSetting == 1;
		m_TglNonStage.isOn = CWebRequestManager.isNonStage;

		// メニューBGM再生
		CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM( CAdxManager.ECommonBGM.OutGame_Menu, true );

		//Push受信管理
		m_TglInfoPush.isOn = CMonoSingleton<NotificationManager>.Instance.IsActiveLocalNotification( NotificationManager.LocalNotificationType.Info );
		StartCoroutine( TokenCheack() );
	}

	IEnumerator TokenCheack()
	{
		TokenText.text = "Start Token Get";
		int cnt = 0;

		while ( !CMonoSingleton<NotificationManager>.Instance.IsReceivedToken() )
		{
			yield return new WaitForSeconds( 1.0f );
			cnt++;
			TokenText.text = "Wait token == " + cnt.ToString();
		}

		TokenText.text = CMonoSingleton<NotificationManager>.Instance.GetRemoteToken();
	}

	/// <summary>
	/// 終了処理.
	/// </summary>
	protected virtual void OnDestroy()
	{
	}
	#endregion

	/// <summary>
	/// UI要素の設定.
	/// </summary>
	private void SetupUI()
	{

		GameObject canvas = GameObject.Find("Canvas");
		if (canvas == null) return;

		m_RootMenu = canvas.FindInChildren("Root", true);
		m_TestMenu = canvas.FindInChildren("Test", true);
		m_NetworkMenu = canvas.FindInChildren("Network", true);
		m_AdventureMenu = canvas.FindInChildren("Adventure", true);

		m_MenuList.Add( m_RootMenu );
		m_MenuList.Add( m_TestMenu );
		m_MenuList.Add( m_NetworkMenu );
		m_MenuList.Add( m_AdventureMenu );

		if (m_AdventureMenu != null)
		{
			m_AdventureMenu.SetActive(true);
			
			// アドベンチャー再生シーン用ドロップダウンセットアップ
			Dropdown advScriptDropdown = m_AdventureMenu.FindInChildrenAndGetComponent<Dropdown>("AdventureScript", true);
			if (advScriptDropdown != null)
			{
				advScriptDropdown.gameObject.SetActive(true);

				InitializeAdvScripteDropdown(advScriptDropdown);
			}
		}


		// BGMボリューム調整スライダー
		GameObject go = canvas.FindInChildren("BGMVol", true);
		if (go != null)
		{
			m_BGMVolSlider = go.GetComponentInChildren<Slider>();
			if (m_BGMVolSlider != null)
			{
				m_BGMVolSlider.onValueChanged.AddListener(
				(float value) =>
				{
					OnBGMVolChanged(value);
				});
			}
		}

		// SEボリューム調整スライダー
		go = canvas.FindInChildren("SEVol", true);
		if (go != null)
		{
			m_SEVolSlider = go.GetComponentInChildren<Slider>();
			if (m_SEVolSlider != null)
			{
				m_SEVolSlider.onValueChanged.AddListener(
				(float value) =>
				{
					OnSEVolChanged(value);
				});
			}
		}

		// バージョン表示テキスト
		GameObject goVer = canvas.FindInChildren("TextVer", true);
		goVer.ValidAction((ui_go) =>
		{
			Text ui_Text = ui_go.GetComponent<Text>();

			ui_Text.ValidAction((ui_text) =>
			{
				string strApp = string.Empty;
#if GAMECIRCUIT
				strApp += "Circuit";
#elif GAMECARD
				strApp += "Card";
#elif GAMEDONUTS
				strApp += "Donuts";
#else
#endif

#if RELEASE_BUILD
				strApp += "Release";
#endif


				string str = strApp + " Ver." + GameDef.AppVer_String + "(build at: " + CBuildInfo.GetBuildDateTime() + " on " + Application.unityVersion + " " + SystemInfo.graphicsDeviceType + ")";
				ui_text.text += str;
			});
		});

		// マップエディタボタンは一旦封印
		m_RootMenu.FindInChildren("Button_MapEditor", true).SetActive(false);

	}


	#region Behaviours

	/// <summary>
	/// ルートメニューへ戻る.
	/// </summary>
	public void ShowRootMenu()
	{
		CMonoSingleton<CNetworkManager>.Instance.IsShowRoomInfo = false;

		CMonoSingleton<CUIManager>.Instance.StaticCanvas.DebugObjectChange(true);

		m_MenuList.ForEach((menu) => menu.SetActive(menu == m_RootMenu ? true : false));
	}

	private bool changeMenu = false;

	/// <summary>
	/// テストメニューを表示.
	/// </summary>
	public void ShowTestMenu()
	{
		if( changeMenu )
			return;
		
		changeMenu = true;
		CMonoSingleton<CUIManager>.Instance.StaticCanvas.DebugObjectChange(false);
		StartCoroutine( AssetBundleLoad( () =>
		{
			changeMenu = false;
			m_MenuList.ForEach((menu) => menu.SetActive(menu == m_TestMenu ? true : false));
		}));
	}

	IEnumerator AssetBundleLoad( System.Action callback )
	{
		if (CGameInfo_DebugHome.Current != null)
		{
			yield return StartCoroutine(CGameInfo_DebugHome.Current.CheckAssetBundleUpdateCoroutine());
		}
		callback();
	}

	public void ShowNetworkMenu()
	{
		m_MenuList.ForEach((menu) => menu.SetActive(menu == m_NetworkMenu ? true : false));

		// ネットワーク画面を開いたらネットワークディテールはOFF、閉じたら戻す
		m_bShowingNetDetail = CMonoSingleton<CNetworkManager>.Instance.IsShowNetDetail;
		CMonoSingleton<CNetworkManager>.Instance.IsShowNetDetail = true;

	}

	public void ShowAdventureMenu()
	{
		m_MenuList.ForEach((menu) => menu.SetActive(menu == m_AdventureMenu ? true : false));

	}
	#endregion

	#region From DebugMenu/Network Menu

	/// <summary>
	/// ネットワークセットアップメニューボタンクリック時.
	/// </summary>
	public void OnClick_NetworkSetting()
	{

		ShowNetworkMenu();
	}


	/// <summary>
	/// ネットワークサブシステム「Photon」チェックボックス時UI処理.
	/// </summary>
	public void OnClick_Photon()
	{
		CMonoSingleton<CNetworkManager>.Instance.Disconnect( EServerSelect.Both, true );
		CMonoSingleton<CNetworkManager>.Instance.Subsystem = CNetworkManager.ESubsystem.Photon;

		// IP/Portイメージ選択肢をPhotonに再セットアップ
		//※Photonサーバーは任意のポート番号1か所に接続するのみのため入力を受け付けない。
		SetPortNumberToUI();

		m_TglUseDonus.isOn = false;
		m_TglUseDonus.interactable = false;
		m_IpfIPAddress.interactable = false;
		m_IpfPortNumber.interactable = false;
	}

	/// <summary>
	/// ネットワークサブシステム「C#サーバー」チェックボックス時UI処理.
	/// </summary>
	public void OnClick_UnityServer()
	{
		CMonoSingleton<CNetworkManager>.Instance.Disconnect( EServerSelect.Both, true );
		CMonoSingleton<CNetworkManager>.Instance.OfflineMode = false;
		CMonoSingleton<CNetworkManager>.Instance.Subsystem = CNetworkManager.ESubsystem.Legacy;
		CMonoSingleton<CNetworkManager>.Instance.NetMode = ENetMode.ListenServer;

		// IPイメージ選択肢をLocalにセットアップ
		SetLocalIPAddressToUI();
		// ポート番号選択肢をSettingsの既定値にセットアップ
		SetPortNumberToUI();

		// サーバーに関してはDonutsノーチェック
		m_TglUseDonus.isOn = false;
		m_TglUseDonus.interactable = false;
		m_IpfIPAddress.interactable = false;
		m_IpfPortNumber.interactable = true;
	}

	/// <summary>
	/// ネットワークサブシステム「C#クライアント」チェックボックス時UI処理.
	/// </summary>
	public void OnClick_UnityClient()
	{
		CMonoSingleton<CNetworkManager>.Instance.Disconnect( EServerSelect.Both, true );
		CMonoSingleton<CNetworkManager>.Instance.OfflineMode = false;
		CMonoSingleton<CNetworkManager>.Instance.Subsystem = CNetworkManager.ESubsystem.Legacy;
		CMonoSingleton<CNetworkManager>.Instance.NetMode = ENetMode.Client;

		// IPアドレス選択肢をクライアント用にセットアップ、ポート番号は引き継がれる
		SetIPAddressToUI();
		SetPortNumberToUI();

		// クライアント側のみdonutsチェックは復活
		m_TglUseDonus.interactable = true;
		this.OnToggle_UseDonuts();
	}

	/// <summary>
	/// 戻るボタンクリック時UI処理.
	/// </summary>
	public void OnClick_NetworkBack()
	{
		// UIの入力値をネットワーク管理クラスに反映
		SetIPAddressToNetMan();
		if( CMonoSingleton<CNetworkManager>.Instance.Subsystem == CNetworkManager.ESubsystem.Legacy )
		{
			// IPEndPointのためUnityServer時のみ。
			SetPortNumberToNetMan();
		}

		CMonoSingleton<CNetworkManager>.Instance.IsShowNetDetail = m_bShowingNetDetail;

		// Saveに保存
		CMonoSingleton<CSaveDataManager>.Instance.DbgNetSubsys = (int)CMonoSingleton<CNetworkManager>.Instance.Subsystem;
		CMonoSingleton<CSaveDataManager>.Instance.DbgNetMode = (int)CMonoSingleton<CNetworkManager>.Instance.NetMode;
		CMonoSingleton<CSaveDataManager>.Instance.DbgUseDonutsSrv = m_TglUseDonus.isOn;
		CMonoSingleton<CSaveDataManager>.Instance.DbgIPAddress = m_IpfIPAddress.text;
		CMonoSingleton<CSaveDataManager>.Instance.DbgPortNumber = m_IpfPortNumber.text.ToInt(CMonoSingleton<CNetworkManager>.Instance.ListenPort);
		CMonoSingleton<CSaveDataManager>.Instance.DbgStartCmd = m_IpfStartupDbgCmd.text;
		CMonoSingleton<CSaveDataManager>.Instance.DbgABURLPostfix = m_IpfABURLPostfix.text;

		CMonoSingleton<CResourceManager>.Instance.AssetBundleUrlPostfix = m_IpfABURLPostfix.text;

		CMonoSingleton<CSaveDataManager>.Instance.Save();
		CMonoSingleton<CNetworkManager>.Instance.SetDebugSettings();
		ShowRootMenu();
	}

	public void OnClick_DeleteABCache()
	{
		CMonoSingleton<CDebugManager>.Instance.ExecDebugCommand("ABClearCache");
	}

	/// <summary>
	/// デバッグ戦闘スタートボタンクリック時UI処理.
	/// </summary>
	public void OnClick_DebugBattle()
	{
		SceneManager.LoadScene("Proto_GameSystem_OnlineInstant");
	}

	/// <summary>
	/// Skip tutorial.
	/// </summary>
	public void OnToggle_SkipTutorial()
	{
		CMonoSingleton<CSaveDataManager>.Instance.DbgSkipTutorial = m_TglSkipTutorial.isOn;
	}

	public void OnToggle_NotOverwriteData( Toggle toggle )
	{
	}

	public void OnToggle_TutorialPlay( Toggle toggle )
	{
		CResourceManager.isTutorialPlay = toggle.isOn;
	}

	public void OnToggle_PushSubscribe( Toggle toggle )
	{
		if( !CMonoSingleton<NotificationManager>.Instance.IsReceivedToken() ) return;

		CMonoSingleton<NotificationManager>.Instance.SetNotificationType( NotificationManager.LocalNotificationType.Info, toggle.isOn ? 1 : 0 );
	}

	public void OnToggle_NonStage(Toggle toggle)
	{
		if (CWebRequestManager.isNonStage != toggle.isOn)
		{
			OnClick_DeleteAllData();
		}
		CWebRequestManager.isNonStage = toggle.isOn;
		int val = CWebRequestManager.isNonStage ? 1 : 0;
		PlayerPrefs.SetInt("NonStage", val);
	}

	/// <summary>
	/// donutsサーバチェック時UI.  ※ネット接続先、デバッグ設定では無く[Offline Legacy Client]-[Online Donuts Server]の組合せのみ
	/// (donutsサーバー使用中はIP/Portを編集できないようにしている)
	/// </summary>
	public void OnToggle_UseDonuts()
	{
		if (m_TglUseDonus.isOn)
		{
			CMonoSingleton<CNetworkManager>.Instance.SetServerAddressDonuts();
			m_IpfIPAddress.interactable = false;
			m_IpfPortNumber.interactable = false;
		}
		else
		{
			m_IpfIPAddress.interactable = true;
			m_IpfPortNumber.interactable = true;
		}

		this.SetServerAddressToUI();
	}
	#endregion

	#region Sub methods
	/// <summary>
	/// UIの入力値を、ネットワーク管理クラスにセット.
	/// </summary>
	private void SetIPAddressToNetMan()
	{
		CMonoSingleton<CNetworkManager>.Instance.ServerAddress = this.m_IpfIPAddress.text;
	}

	/// <summary>
	/// UIにデフォルト値のIPアドレスをセット.
	/// </summary>
	private void SetIPAddressToUI()
	{
		this.m_IpfIPAddress.text = CMonoSingleton<CSaveDataManager>.Instance.DbgIPAddress;
	}

	/// <summary>
	/// UIにローカルIPアドレスをセット.
	/// </summary>
	private void SetLocalIPAddressToUI()
	{
		this.m_IpfIPAddress.text = CMonoSingleton<CNetworkManager>.Instance.GetLocalIPAddress();
	}

	/// <summary>
	/// UIにサーバーIPアドレスをセット.
	/// </summary>
	private void SetServerAddressToUI()
	{
		this.m_IpfIPAddress.text = CMonoSingleton<CNetworkManager>.Instance.ServerAddress;
	}

	/// <summary>
	/// UIの入力値を、ネットワーク管理クラスにセット.
	/// </summary>
	private void SetPortNumberToNetMan()
	{
		CMonoSingleton<CNetworkManager>.Instance.ListenPort = this.m_IpfPortNumber.text.ToInt(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_ServerSettings.listenPort);
	}

	/// <summary>
	/// UIにデフォルト値のポート番号をセット.
	/// </summary>

	private void SetPortNumberToUI()
	{
		this.m_IpfPortNumber.text = CMonoSingleton<CSaveDataManager>.Instance.DbgPortNumber.ToString();
	}

	/// <summary>
	/// ネットワークサブシステムの変更時.
	/// </summary>
	/// <param name="i_Toggle"></param>
	public void OnToggle_ChangeSubsystem(Toggle i_Toggle)
	{
		if (!i_Toggle.isOn)
		{
			return;
		}


		if (i_Toggle.name.Contains("Photon"))
		{
			OnClick_Photon();
		}
		else if (i_Toggle.name.Contains("LegacyServer"))
		{
			OnClick_UnityServer();
		}
		else if (i_Toggle.name.Contains("LegacyClient"))
		{
			OnClick_UnityClient();
		}
	}
	#endregion

	#region Buttons
	public void OnClick_MapEditor()
	{
		LoadMapEditor();
	}
	#endregion

	#region Private methods

	/// <summary>
	/// マップエディタを読み込む
	/// </summary>
	private void LoadMapEditor()
	{

		if( CGameInfo_DebugHome.Current == null )	return;
		if( !CGameInfo_DebugHome.Current.IsMatchInProgress )	return;

		CGameInfo_DebugHome.Current.GotoMapEditor();
	}

	#region Setup UI
	/// <summary>
	/// セーブデータからUIを設定する.
	/// </summary>
	private void SetupUIfromSaveData()
	{

		SetSavedBGMVol();
		SetSavedSEVol();
		SetSavedVoiceVol();
		SetDebugSettings();

	}


	/// <summary>
	/// 各種データを削除
	/// </summary>
	public void OnClick_DeleteAllData()
	{
		CMonoSingleton<CSaveDataManager>.Instance.DeleteAllData();
		SetupUIfromSaveData();
	}
    

	/// <summary>
	/// デバッグUDID作成ボタン処理
	/// </summary>
	public void SetDebugUDID()
	{
        FileManager.Write<string>(CMonoSingleton<CWebRequestManager>.Instance.SaveFileKey, string.Empty);
		OnClick_DeleteAllData();

		//パスワードを生成
		string passWord = GeneratePassword(24);

		PlayerPrefs.SetString(DEBUG_UDID_KEY, passWord);
		PlayerPrefs.Save();
	}

	public void ResetDebugUIID()
	{
		AndroidJavaClass nativeDialog = new AndroidJavaClass( "jp.ne.donuts.mylibrary.NativeDialog" );
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");

		activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			nativeDialog.CallStatic("showMessage", activity, "テストダイアログ", "この機能はもうありません");
		}));
	}

	/// <summary>
	/// パスワード的なもの作成.
	/// </summary>
	/// <param name="length">桁数.</param>
	/// <returns>パスワード的のに.</returns>
	const string PASSWORD_CHARS = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
	public static string GeneratePassword(int length)
	{
		System.Text.StringBuilder pass = new System.Text.StringBuilder(length);
		using (System.Security.Cryptography.RNGCryptoServiceProvider random = new System.Security.Cryptography.RNGCryptoServiceProvider())
		{
			byte[] buf = new byte[1];
			int limit = 256 - (256 % PASSWORD_CHARS.Length);

			for(int i = 0; i < length; i++)
			{
				do
				{
					random.GetBytes(buf);
				} while (buf[0] >= limit);

				int pos = buf[0] % PASSWORD_CHARS.Length;
				char c = PASSWORD_CHARS[pos];
				pass.Append(c);
			}
		}

		return pass.ToString();
	}

	/// <summary>
	/// マップデータ削除.
	/// </summary>
	public void OnClick_DeleteMapData()
	{
		CMonoSingleton<CSaveDataManager>.Instance.ResetUserMapDataToDefault( true );
	}


	/// <summary>
	/// BGMボリューム変更時の処理.
	/// </summary>
	/// <param name="i_Vol">I vol.</param>
	private void OnBGMVolChanged(float i_Vol)
	{
		CSaveDataManager svDataMgr = CMonoSingleton<CSaveDataManager>.Instance;
		CUserConfigData config = new CUserConfigData(svDataMgr.UserData.ConfigData);
		config.bgmVolume = i_Vol;
		svDataMgr.UserData.SetConfigData(config);

		svDataMgr.SaveUserData();

		CMonoSingleton<CAdxManager>.Instance.BGMVol = i_Vol;

	}

	/// <summary>
	/// SEボリューム変更時の処理.
	/// </summary>
	/// <param name="i_Vol">I vol.</param>
	private void OnSEVolChanged(float i_Vol)
	{
		CSaveDataManager svDataMgr = CMonoSingleton<CSaveDataManager>.Instance;
		CUserConfigData config = new CUserConfigData(svDataMgr.UserData.ConfigData);
		config.seVolume = i_Vol;
		svDataMgr.UserData.SetConfigData(config);

		svDataMgr.SaveUserData();

		CMonoSingleton<CAdxManager>.Instance.SEVol = i_Vol;
	}

	/// <summary>
	/// 保存済みボリューム取得
	/// </summary>
	private void SetSavedSEVol()
	{
		CSaveDataManager svDataMgr = CMonoSingleton<CSaveDataManager>.Instance;

		IUserConfigData config = svDataMgr.UserData.ConfigData;
		float savedVol = config.SeVolume;

		CMonoSingleton<CAdxManager>.Instance.SEVol = savedVol;
		CMonoSingleton<CAdxManager>.Instance.SetMute(CAdxManager.CategoryType.SE, config.SeMute);

		if (m_SEVolSlider != null)
		{
			m_SEVolSlider.value = savedVol;
		}
	}

	/// <summary>
	/// 保存済みボリューム取得
	/// </summary>
	private void SetSavedBGMVol()
	{
		CSaveDataManager svDataMgr = CMonoSingleton<CSaveDataManager>.Instance;

		IUserConfigData config = svDataMgr.UserData.ConfigData;

		CMonoSingleton<CAdxManager>.Instance.BGMVol = config.BgmVolume;

		CMonoSingleton<CAdxManager>.Instance.SetMute(CAdxManager.CategoryType.BGM, config.BgmMute);
		
		if (m_BGMVolSlider != null)
		{
			m_BGMVolSlider.value = config.BgmVolume;
		}
	}

	/// <summary>
	/// 保存済みボリューム取得
	/// </summary>
	private void SetSavedVoiceVol()
	{
		CSaveDataManager svDataMgr = CMonoSingleton<CSaveDataManager>.Instance;

		IUserConfigData config = svDataMgr.UserData.ConfigData;
		float savedVol = config.VoiceVolume;

		CMonoSingleton<CAdxManager>.Instance.VOICEVol = savedVol;
		CMonoSingleton<CAdxManager>.Instance.SetMute(CAdxManager.CategoryType.VOICE, config.VoiceMute);
	}

	/// <summary>
	/// Initializes the AdvScripte dropdown.
	/// </summary>
	/// <param name="advScriptDropdown">Adv script dropdown.</param>
	private void InitializeAdvScripteDropdown(Dropdown advScriptDropdown)
	{
		// ResourcesからAdvScriptの一覧を取得する(テキストアセットなら何でも)
		TextAsset[] textAssets = Resources.LoadAll<TextAsset>("Text");

		// 未選択項目は先頭においておく
		System.Array.Resize(ref textAssets, textAssets.Length + 1);
		System.Array.Copy(textAssets, 0, textAssets, 1, textAssets.Length - 1);
		textAssets[0] = null;

		m_AdvScriptDropdown = new CAdvScriptDropdown<TextAsset>(advScriptDropdown, textAssets, (textAsset) => { CGameInfo_Adventure.SetText(textAsset); });

		if (m_AdvScriptDropdown == null)
			return;

		// ドロップダウンの項目を追加する
		for (int i = 0; i < textAssets.Length; i++)
		{
			if (textAssets[i] == null)
			{
				m_AdvScriptDropdown.AddItem("未選択", i);
				continue;
			}

			if (textAssets[i].name.Contains("Define"))
				continue;

			m_AdvScriptDropdown.AddItem(textAssets[i].name, i);
		}
	}

	/// <summary>
	/// デバッグソースにデータをセットする。
	/// </summary>
	private void SetDebugSettings()
	{
		// デバッグコマンドをネット関連入力より前に流す。
		this.m_IpfStartupDbgCmd.text = CMonoSingleton<CSaveDataManager>.Instance.DbgStartCmd;
		this.m_IpfABURLPostfix.text = CMonoSingleton<CSaveDataManager>.Instance.DbgABURLPostfix;
		this.m_TglUserDBAccess.isOn = CMonoSingleton<CSaveDataManager>.Instance.DbgUserDBAccess;

		m_TglUseDonus.isOn = CMonoSingleton<CSaveDataManager>.Instance.DbgUseDonutsSrv;

		switch (CMonoSingleton<CNetworkManager>.Instance.Subsystem)
		{
			case CNetworkManager.ESubsystem.Photon:
				m_TglPhoton.isOn = true;
				break;
			case CNetworkManager.ESubsystem.Legacy:
				if(CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.DedicatedServer || 
					CMonoSingleton<CNetworkManager>.Instance.NetMode == ENetMode.ListenServer)
				{
					m_TglLegacyServer.isOn = true;
				}
				else
				{
					m_TglLegacyClient.isOn = true;
				}
				break;
		}
		m_TglSkipTutorial.isOn = CMonoSingleton<CSaveDataManager>.Instance.DbgSkipTutorial;
	}

	public void OnClick_DbgUserDBAccess()
	{
		if (m_TglUserDBAccess.CheckNull())
			return;

		CMonoSingleton<CSaveDataManager>.Instance.DbgUserDBAccess = m_TglUserDBAccess.isOn;
	}

	#endregion
	
	#region DEBUG VoiceDownload
	[SerializeField]
	private Text VoiceDlStatus;

	public void AllStoryVoiceAllDll()
	{
		VoiceDlStatus.ValidAction( txt =>
		{
			txt.text = "Start!! ";
		});


		StartCoroutine(AllVoiceDllCoroutine());
	}

	IEnumerator AllVoiceDllCoroutine()
	{
		yield return CMonoSingleton<CWebRequestManager>.Instance.DispatchCoroutine(null);

		int count = 0;

		List<CStoryDef> storyList = new List<CStoryDef>();

		CMonoSingleton<CResourceManager>.Instance.DB.ForEachDef<CStoryDef>( def =>
		{
			if (def == null) return true;
			storyList.Add(def);
			return true;
		});

		foreach (var storyDef in storyList)
		{
			yield return CAdxInstallHelper.InstallStoryVoice(storyDef.StoryType == EStoryType.Main, storyDef.PageNo, storyDef.PageIndex, this);
			count++;
			
			VoiceDlStatus.ValidAction( txt =>
			{
				txt.text = "Now Count = " + count.ToString() + " Now DLL " + storyDef.Name;
			});

		}

		VoiceDlStatus.ValidAction( txt =>
		{
			txt.text = "ダウンロード完了!! ";
		});

		yield return null;
	}

	public void AllCharacterVoiceAllDll()
	{
		VoiceDlStatus.ValidAction( txt =>
		{
			txt.text = "Start!! ";
		});

		StartCoroutine(AllCharaDllCoroutine());
	}

	IEnumerator AllCharaDllCoroutine()
	{
		yield return CMonoSingleton<CWebRequestManager>.Instance.DispatchCoroutine(null);

		int count = 0;

		List<ICharacterDef> charaList=new List<ICharacterDef>();

		CMonoSingleton<CResourceManager>.Instance.DB.ForEachCharacterDef(def =>
		{
			if (def != null)
				charaList.Add(def);
			return true;
		});

		foreach (var charaDef in charaList)
		{
			int charaId = (int)charaDef.CharaType;

			if (charaId == 17) continue;

			for (int type = 1; type <= 4; type++)
			{
				yield return CAdxInstallHelper.InstallStoryVoice(false, charaId, type, this);

				VoiceDlStatus.ValidAction( txt =>
				{
					txt.text = "Now Count = " + count.ToString() + " Now DLL " + charaDef.Name + " " + type.ToString();
				});

			}
			count++;
		}

		VoiceDlStatus.ValidAction( txt =>
		{
			txt.text = "ダウンロード完了!! ";
		});

		yield return null;
	}
	#endregion

	private class CAdvScriptDropdown<T> : DebugMenu.CDropdown
	{
		private T[] m_RegistObjects;

		private System.Action<T> m_ActionDelegate;

		private CAdvScriptDropdown(Dropdown i_Dropdown) : base(i_Dropdown)
		{ }

		public CAdvScriptDropdown(Dropdown i_Dropdown, T[] registObjects, System.Action<T> action)
			: base(i_Dropdown)
		{
			OnItemSelected += this.OnItemSelectedCallback;

			m_RegistObjects = registObjects;
			m_ActionDelegate = action;
		}

		private void OnItemSelectedCallback(int i_Id)
		{
			// 選択時に登録されたオブジェクトのIDでActionデリゲートを実行する
			m_ActionDelegate(m_RegistObjects[i_Id]);
		}
	}
	#endregion
}
