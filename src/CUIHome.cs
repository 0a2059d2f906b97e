/*
 * Runs the home screen. Start wires the main and side menu buttons and makes a quit confirmation
 * the base back-key action, while other code pushes counts into the side-menu badges and starts
 * the banner and information coroutines. A network coroutine waits for the master server, then
 * asks for clan room logs, and the reply chain ends by showing or hiding the co-op icon. The
 * back-key history is shared by the submenu and quit dialog handlers, each registering the action
 * the next back press should run. The common message window is found lazily under CanvasRoot.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ホーム画面
/// </summary>
public class CUIHome : MonoBehaviour
{
	// ========================================================================================

	#region // 参照データ

	[SerializeField]
	private CFundagePanelParts m_FundagePanel = null;

	/// <summary>
	/// Groups of main and side menu buttons; Setup uses the side-menu parts directly, so the scene
	/// must assign them.
	/// </summary>
	[SerializeField]
	private CButtons m_Buttons = null;
	
	[SerializeField]
	HomeSceneEventBannerController eventBannerController = null;

	[SerializeField]
	HomeInformationController homeInformation = null;
	
	[SerializeField]
	ReviewWindow reviewWindow = null;

	Coroutine runningBannerCoroutine;
	
	/// <summary>
	/// Handle of the banner coroutine, kept so SetBanner can stop it before starting another.
	/// </summary>
	Coroutine runningTextCoroutine;

	/// <summary>
	/// When left empty in the Inspector, it is looked up on first use through m_CmnMessageWin.
	/// </summary>
	[SerializeField]
	CUICmnMessageWin s_CmnMessageWin = null;
	#endregion

	[SerializeField]
	UnityEngine.UI.Text menuWindowLabel;

	/// <summary>
	/// Last count given to SetMissionSticker; ChangeMissionSticker adds its difference to this.
	/// </summary>
	int nowMissionSticker = 0;

	#region // 内部変数

	private int m_EventBannerPage = -1;

	private CSystemManager SysMan { get { return CSystemManager.Instance; } }
	private CNetworkManager NetMan { get { return CNetworkManager.Instance; } }
	private CWebSocketManager WebSockMan { get { return CWebSocketManager.Instance; } }
	#endregion

	
	/// <summary>
	/// Root searched for the common message window and for the buttons toggled by
	/// AllButtonInteractableChange.
	/// </summary>
	[SerializeField]
	GameObject CanvasRoot = null;
	// ========================================================================================
	public void InitEvent()
	{
		//ネットワーク
		StartCoroutine(NetworkCoroutine());

		eventBannerController.forceShowEvent();
	}
	//****************************************
	private void Start()
	{
		homeInformation.resetMessage(string.Empty);
		Setup();
		// vSync is turned off first because Unity ignores targetFrameRate while vSync is active,
		// so the 30 fps cap would not apply otherwise.
		UnityEngine.QualitySettings.vSyncCount = 0;
		UnityEngine.Application.targetFrameRate = 30;
	}
	
	//****************************************
	public void InitBackKeyHistory()
	{
		// Clears earlier back actions and leaves the quit confirmation as the only one.
		BackHistoryManager.Instance.StackReset();
		BackHistoryManager.Instance.AddAction(QuitPopUp);
	}

	private CUICmnMessageWin m_CmnMessageWin
	{
		get
		{
			if (s_CmnMessageWin == null)
			{
				// The true argument includes inactive children, so a hidden window is still found.
				s_CmnMessageWin = CanvasRoot.GetComponentInChildren<CUICmnMessageWin>(true);
				if (s_CmnMessageWin == null)
				{
					// Only logs; the getter still returns null here.
					Debug.LogError("Not Found CmnMessageWin");
				}
			}
			return s_CmnMessageWin;
		}
	}

	private void QuitPopUp()
	{
		// While the dialog is open, a back press runs this instead: it clears history, closes the
		// dialog and registers QuitPopUp again, so the next back press asks again.
		BackHistoryManager.Instance.AddAction(() =>
		{
			BackHistoryManager.Instance.StackReset();
			m_CmnMessageWin.Close(null);
			BackHistoryManager.Instance.AddAction(QuitPopUp);
		});

		string MessageText = "ゲームを終了しますか？";
		m_CmnMessageWin.IsVisible = true;
		m_CmnMessageWin.TitleText = "終了確認";
		m_CmnMessageWin.SetMessageText(0, MessageText);
		m_CmnMessageWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
		m_CmnMessageWin.OnButtonClickCallback = null;

		// ボタンが選択されたときの動作
		m_CmnMessageWin.OnButtonClickCallback = (int win) =>
		{
			// Runs the pending back action as a back press would, so either button closes the
			// dialog and restores QuitPopUp.
			BackHistoryManager.Instance.InvokeAction();
			// Only index 0 quits; any other index just dismisses the dialog.
			if (win == 0)
			{
				Application.Quit();
			}
		};

		m_CmnMessageWin.Open();
	}
	
	//****************************************
	private void Setup()
	{
		// GameObject.Find matches only active objects by name. One persistent controller is
		// created if none is found, and DontDestroyOnLoad keeps it across scene loads.
		var property = GameObject.Find("BackKeyContoroller");
		if (property == null)
		{
			var obj = new GameObject("BackKeyContoroller");
			obj.AddComponent<BackKeyContoroller>();
			DontDestroyOnLoad(obj);
		}
		
		//メインメニュー
		SetOkButtonListener(m_Buttons.m_MainMenu.m_Story, () => {
		});

		SetOkButtonListener(m_Buttons.m_MainMenu.m_SubMenu, () => {
			HomeSceneManager.instance.SubMenuInit();

			// Registered after the submenu opens, so the next back press leaves the submenu
			// instead of asking to quit.
			BackHistoryManager.Instance.AddAction(() =>
				{
					HomeSceneManager.instance.TryChangeStateBack(false);
				});
		});


		InitBackKeyHistory();
		BackKeyContoroller.Instance.EnableBackKey();

		SetOkButtonListener(m_Buttons.m_MainMenu.m_Clan, () => {
		});

		SetOkButtonListener(m_Buttons.m_MainMenu.m_Equip, () => {
			// Runs on this component, so the sync coroutine stops if the home object is
			// deactivated.
			StartCoroutine(CharacterCustomCoroutine());
		});

		// サイドメニュー
		m_Buttons.m_SideMenu.m_TreasureBox.m_Badge.SetActive(false);
		// The badges and the co-op icon start hidden until the sticker setters or the clan reply
		// turn them on.
		m_Buttons.m_SideMenu.m_Mission.m_Badge.SetActive(false);
		m_Buttons.m_SideMenu.m_Coop.m_Icon.SetActive(false);
		
		//お知らせ
		SetOkButtonListener(m_Buttons.m_SideMenu.m_Information.m_Button, () =>
			{
				eventBannerController.openDefaultView();
				SetInfomationSticker(0);
			});
		m_Buttons.m_SideMenu.m_Information.m_Badge.SetActive(false);
		
		//受領BOX
		m_Buttons.m_SideMenu.m_ReceivingBox.m_Badge.SetActive(false);
		
		// イベントバナー更新 
		eventBannerController.SetupEventBanner();

		StartCoroutine(IEUpdateSubMenuNewSticker());
	}

	public void SetMissionSticker(int cnt)
	{
		nowMissionSticker = cnt;
		CButtons.CSideMenu.CBadgeButtonParts button = m_Buttons.m_SideMenu.m_Mission;
		UpdateBadge(button, cnt);
	}

	public void ChangeMissionSticker(int diff)
	{
		// Adds diff to the stored count, e.g. 5 with diff -2 gives 3.
		SetMissionSticker(nowMissionSticker + diff);
	}
	
	public void SetTreasureSticker(int cnt)
	{
		CButtons.CSideMenu.CBadgeButtonParts button = m_Buttons.m_SideMenu.m_TreasureBox;
		UpdateBadge(button, cnt);
	}

	public void SetReceivingBoxSticker(int cnt)
	{
		CButtons.CSideMenu.CBadgeButtonParts button = m_Buttons.m_SideMenu.m_ReceivingBox;
		UpdateBadge(button, cnt);
	}

	public void SetInfomationSticker(int cnt)
	{
		CButtons.CSideMenu.CBadgeButtonParts button = m_Buttons.m_SideMenu.m_Information;
		UpdateBadge(button, cnt);
	}

	void UpdateBadge(CButtons.CSideMenu.CBadgeButtonParts button, int cnt)
	{
		// The badge shows only for positive counts. The label is clamped to 0–99 and gets a plus
		// past 99: 150 reads "99+", and -3 hides the badge and reads "0".
		button.m_Badge.SetActive(cnt > 0);
		string str = string.Empty;
		if (99 < cnt) str = "+";
		button.m_Num.text = Mathf.Clamp(cnt, 0, 99).ToString() + str;
	}

	public void OpenReviewPopup(System.Action closeEvent)
	{
		reviewWindow.SetCloseAction(closeEvent);
		reviewWindow.Open();
	}

	/// <summary>
	/// 新着情報があればopen
	/// </summary>
	/// <returns></returns>
	public IEnumerator OpenInfomation(bool isNewInfo)
	{
		if (isNewInfo)
		{
			eventBannerController.openDefaultView();
			SetInfomationSticker(0);
			// Yields frame by frame while EnableOpenWindow returns true. When isNewInfo is false,
			// nothing opens and the coroutine ends at once.
			while (eventBannerController.EnableOpenWindow())
			{
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Ends immediately without changing any sticker.
	/// </summary>
	public IEnumerator IEUpdateSubMenuNewSticker()
	{
		yield break;
	}

	// ====================================================================================
	// 内部処理

	/// <summary>
	/// ボタンの処理を設定
	/// </summary>
	/// <param name="button"></param>
	/// <param name="action"></param>
	private void SetOkButtonListener(UnityEngine.UI.Button button, UnityEngine.Events.UnityAction action)
	{
		// Unassigned buttons are skipped, so Setup still runs.
		if (button == null)
		{
			return;
		}
		// ボタン処理を設定
		button.onClick.AddListener(() =>
		{
			action();
		});
	}

	private void SetOkButtonListener(UnityEngine.UI.Button button)
	{
		button.onClick.AddListener(() =>
		{
		});
	}
	//--------------------------------------------------------------------------------------------
	// ネットワーク
	//
	private System.Collections.IEnumerator NetworkCoroutine()
	{
		// Without user DB access, no server work is done and the clan check never runs.
		if (!CSaveDataManager.Instance.DbgUserDBAccess)
		{
			yield break;
		}

		// Polls the master server connection once a second, with no time limit.
		while (NetMan.IsConnected(EServerSelect.MasterServer) == false)
		{
			yield return new WaitForSeconds(1.0f);
		}
		
		// クラン共同
		CUICooperation.CheckClanCall(this, OnWSReqResp_ClanCall);
	}

	/// <summary>
	/// メインデータ設定
	/// </summary>
	/// <param name="pbResp"></param>
	public void SetBanner(Pb.PBPlayerInfoHomeResp pbResp)
	{
		// お知らせコルーチン実行
		if (runningTextCoroutine != null)
			StopCoroutine(runningTextCoroutine);
		
		// Only one banner coroutine runs at a time: the previous one is stopped above, and the new
		// handle is stored for the next call.
		runningTextCoroutine = StartCoroutine(eventBannerController.EventBannerCoroutine(pbResp));
	}

	public void ResetInfomationMessage(string message = "")
	{
		homeInformation.resetMessage(message);
	}
	
	/// <summary>
	/// お知らせ
	/// </summary>
	/// <param name="pbResp"></param>
	public IEnumerator InformationCoroutine(Pb.PBPlayerInfoHomeResp pbResp)
	{
		if (!pbResp.CheckValid())
		{
			yield break;
		}

		// Shows each entry for 15 seconds and starts over after the last. With an empty list, it
		// ends at once.
		while (0 < pbResp.HomeInfoList.Count)
		{
			foreach (var info in pbResp.HomeInfoList)
			{
				homeInformation.resetMessage(info.Contents);
				yield return new WaitForSeconds(15.0f);
			}
		}
	}
	
	/// <summary>
	/// 装備変更駆け込み
	/// </summary>
	/// <returns></returns>
	private IEnumerator ItemBoxCoroutine()
	{
		// The weapon sync finishes before the character info update starts.
		yield return StartCoroutine(CSaveDataManager.Instance.SrvSyncC_UserWeaponForceSync());
		yield return StartCoroutine(CSaveDataManager.Instance.SrvSyncC_CharacterInfo(ESrvSyncOp.Update));
	}

	private IEnumerator CharacterCustomCoroutine()
	{
		// Syncs only with user DB access, a current game info and outside tutorial mode; otherwise
		// the coroutine ends without server calls.
		if (CSaveDataManager.Instance.DbgUserDBAccess && AGameInfo.Current != null && AGameInfo.Current.IsTutorialMode == false)
		{
			yield return StartCoroutine(CSaveDataManager.Instance.SrvSyncC_UserWeaponForceSync());
			yield return StartCoroutine(CSaveDataManager.Instance.SrvSyncC_CharacterInfo(ESrvSyncOp.Update));
		}
	}

	/// <summary>
	/// クラン共同INFO
	/// </summary>
	/// <param name="pbClanResp"></param>
	private void OnWSReqResp_ClanCall(Pb.PBClanRoomLogResp pbClanResp)
	{
		if (pbClanResp.IsNull())
		{
			m_Buttons.m_SideMenu.m_Coop.m_Icon.SetActive(false);
			return;
		}

		var pbReq = new Pb.PBRoomInfo();
		// The request lists the room ID of every logged room, with GameRulesId left null.
		pbReq.RoomId = new System.Collections.Generic.List<long>();

		foreach (var room in pbClanResp.RoomLogs)
		{
			pbReq.RoomId.Add(room.RoomId);
		}
		
		pbReq.GameRulesId = null;
		CWebSocketManager.Instance.Send(
			pbReq, this, (result, pbRespObj) =>
			{
				// Errors and timeouts return early and leave the icon as it was.
				if (result == EWebSockResult.Error || result == EWebSockResult.Timeout)
				{
					return;
				}

				var pbRoomResp = pbRespObj as Pb.PBRoomInfoResp;
				if (pbRoomResp.IsNull() || pbRoomResp.status == Pb.PBRoomInfoResp.Status.NOT_FOUND)
				{
					m_Buttons.m_SideMenu.m_Coop.m_Icon.SetActive(false);
					return;
				}

				var DB = CResourceManager.Instance.DB;
				var userData = CSaveDataManager.Instance.UserData;
				var tmpNum = 0;
				for (int i = 0; i < pbRoomResp.RoomStatuses.Count; i++)
				{
					var room = pbRoomResp.RoomStatuses[i];
					// Co-op rooms with a negative ClearTime are skipped and every other room
					// counts. For example, two co-op rooms with ClearTime -1 plus one other room
					// give tmpNum 1, and the icon shows.
					if (DB.IsCoopGame(room.GameRulesId) && 0 > room.ClearTime)
					{
						continue;
					}
					
					tmpNum++;
				}
					
				m_Buttons.m_SideMenu.m_Coop.m_Icon.SetActive(0 < tmpNum);
			},
			EWebSockSelect.Request
		);
	}

	//****************************************
	private bool isLevelCapClear(ETutorialLevelCap m_LevelCap)
	{
		// The debug skip flag passes every level cap.
		if (CSaveDataManager.Instance.DbgSkipTutorial)
		{
			return true;
		}

		var userData = CSaveDataManager.Instance.UserData;
		// The DB level is raised by one before comparing, so a result of 2 becomes 3, which meets
		// WeaponUpgrade but not CharacterUpgrade.
		var level = CResourceManager.Instance.DB.CalcUserLevel(userData.Exp) + 1;

		switch (m_LevelCap)
		{
			case ETutorialLevelCap.WeaponUpgrade:
				return level >= 3;
			case ETutorialLevelCap.CharacterUpgrade:
				return level >= 4;
			case ETutorialLevelCap.Cran:
				return level >= 5;
		}
		// Caps not listed in the switch count as cleared.
		return true;
	}
	
	void AllButtonInteractableChange(bool isInteractable)
	{
		// Includes buttons on inactive objects, so hidden panels change too.
		var buttons = CanvasRoot.gameObject.GetComponentsInChildren<UnityEngine.UI.Button>(true);

		foreach (var button in buttons)
			button.interactable = isInteractable;
	}

	private void CmnMessageClose(int buttonId)
	{
		m_CmnMessageWin.Close(()=>{m_CmnMessageWin.IsVisible = false;});
	}

	public void SetMenuWindowLabel(string label)
	{
		menuWindowLabel.text = label;
	}

	// ====================================================================================
	// UIパーツ

	[System.Serializable]
	private class CFundagePanelParts
	{
		public GameObject m_Root;
	}

	/// <summary>
	/// Serializable nested groups let the Inspector assign each menu button and its badge, count
	/// text or icon.
	/// </summary>
	[System.Serializable]
	private class CButtons
	{
		public CMainMenu m_MainMenu;
		public CSideMenu m_SideMenu;

		[System.Serializable]
		public class CMainMenu
		{
			public UnityEngine.UI.Button m_Story;
			public UnityEngine.UI.Button m_Matching;
			public UnityEngine.UI.Button m_Clan;
			public UnityEngine.UI.Button m_Equip;
			public UnityEngine.UI.Button m_WeaponUpgrade;
			public UnityEngine.UI.Button m_SubMenu;
		}

		[System.Serializable]
		public class CSideMenu
		{
			public CBadgeButtonParts m_Mission;
			public CCoopParts m_Coop;
			public CBadgeButtonParts m_Information;
			public CBadgeButtonParts m_ReceivingBox;
			public CBadgeButtonParts m_TreasureBox;

			[System.Serializable]
			public class CBadgeButtonParts
			{
				public UnityEngine.UI.Button m_Button;
				public GameObject m_Badge;
				public UnityEngine.UI.Text m_Num;
			}

			[System.Serializable]
			public class CCoopParts
			{
				public UnityEngine.UI.Button m_Button;
				public GameObject m_Icon;
			}
		}
	}
}
