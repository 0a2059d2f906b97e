/*
 * Runs the title screen. Awake applies the saved audio settings, then MatchInProgressCoroutine
 * plays the logo, shows the title and waits for m_eNextState to leave None. Pressing Start runs
 * StepNextState. It asks the server to start the game, waits for the response handlers to set the
 * connection state and a reserved destination, checks the app version, and waits for the
 * extra-data download. Only then does it copy the reserved destination into m_eNextState. The
 * coroutines coordinate only through these enum fields and completion flags, and
 * SetupNextLoadScene maps the final state to scene names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CGameInfo_Title : AGameInfoOutGame
{
	/// <summary>
	/// Static, so the value lasts across scene loads. When true, the logo phase runs the server
	/// dispatch in the background and starts AdditonData from its callback. When false, the logo
	/// waits for the dispatch to finish.
	/// </summary>
	public static bool IsConnectInLogo = true;

	[SerializeField]
	private GameObject m_LogoRoot;

	[SerializeField]
	private Image m_LogoBg;

	[SerializeField]
	private GameObject m_LogoDonuts;

	[SerializeField]
	private GameObject m_TitleRoot;

	[SerializeField]
	private GameObject m_TitleImage;

	[SerializeField]
	private GameObject m_TitleImage2;

	[SerializeField]
	private Button mStartButton;

	[SerializeField]
	private Button m_DataConvertInputButton;

	[SerializeField]
	private CUILoadingGauge m_ProgressObject;

	[SerializeField]
	private Text m_TimeText;

	/// <summary>
	/// Destination that MatchInProgressCoroutine polls; while it is None, the title screen keeps
	/// waiting.
	/// </summary>
	private CGameInfo_Title.ENextState m_eNextState;

	/// <summary>
	/// Destination chosen from the server response. It is held back until the version check and
	/// downloads finish, and AdditonData waits for it to leave None.
	/// </summary>
	private CGameInfo_Title.ENextState m_eReserveNextState;

	private CGameInfo_Title.EWebSocketState m_eWebSocketState;

	private CGameInfo_Title.EAppVersionState m_eAppVersionState;

	/// <summary>
	/// Original logo background colour, saved before InitUI forces the background to opaque black.
	/// </summary>
	protected Color m_LogoBgColorSave;

	protected bool m_LogoSkip;

	private bool m_AdditionDataComplete;

	/// <summary>
	/// True while StepNextState runs; both button handlers ignore presses during that time.
	/// </summary>
	private bool m_StateChanging;

	private Coroutine m_ApplicationVersionC;

	/// <summary>
	/// Handle of the running AdditonData coroutine. AdditonData sets it back to null when it
	/// finishes, so StepNextState can tell whether a download is already under way.
	/// </summary>
	private Coroutine m_AdditionDataC;

	protected override void Awake()
	{
		base.Awake();
		this.m_StateChanging = false;
		// All three audio categories get their volume and mute from the saved config before any
		// sound plays. Without a config, the mixer is left as it is.
		IUserConfigData userConfigData = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData;
		if (userConfigData != null)
		{
			CUserConfigData cuserConfigData = new CUserConfigData(userConfigData);
			CMonoSingleton<CAdxManager>.Instance.SetVolume(CAdxManager.CategoryType.BGM, cuserConfigData.BgmVolume);
			CMonoSingleton<CAdxManager>.Instance.SetMute(CAdxManager.CategoryType.BGM, cuserConfigData.bgmMute);
			CMonoSingleton<CAdxManager>.Instance.SetVolume(CAdxManager.CategoryType.SE, cuserConfigData.SeVolume);
			CMonoSingleton<CAdxManager>.Instance.SetMute(CAdxManager.CategoryType.SE, cuserConfigData.SeMute);
			CMonoSingleton<CAdxManager>.Instance.SetVolume(CAdxManager.CategoryType.VOICE, cuserConfigData.VoiceVolume);
			CMonoSingleton<CAdxManager>.Instance.SetMute(CAdxManager.CategoryType.VOICE, cuserConfigData.VoiceMute);
		}
		this.InitUI();
	}

	private void InitUI()
	{
		this.m_LogoDonuts.SetActive(false);
		this.m_TitleRoot.SetActive(false);
		this.m_TitleImage.SetActive(false);
		this.m_TitleImage2.SetActive(false);
		// The Start listener is attached only when the button passes CheckValid.
		if (this.mStartButton.CheckValid<Button>())
		{
			this.mStartButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnPress_Start));
		}
		// The data-convert button gets its listener now but stays hidden until
		// MatchInProgressCoroutine shows it with the title.
		this.m_DataConvertInputButton.ValidAction(delegate(Button btn)
		{
			btn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnPress_DataConvertInput));
			btn.gameObject.SetActive(false);
		});
		if (this.m_LogoBg != null)
		{
			this.m_LogoBgColorSave = this.m_LogoBg.color;
			this.m_LogoBg.color = new Color(0f, 0f, 0f, 1f);
		}
	}

	protected IEnumerator StepNextState()
	{
		this.m_StateChanging = true;
		// Both buttons are hidden so no second request can start while this one runs.
		this.mStartButton.ValidAction(delegate(Button btn)
		{
			btn.gameObject.SetActive(false);
		});
		this.m_DataConvertInputButton.ValidAction(delegate(Button btn)
		{
			btn.gameObject.SetActive(false);
		});
		// OnGameStartResp sets m_eWebSocketState directly for UNREGISTERED; for NORMAL it is
		// set later by CheckNextState, and any other status sets it to Error.
		this.m_eWebSocketState = CGameInfo_Title.EWebSocketState.None;
		base.StartCoroutine(CMonoSingleton<CWebRequestManager>.Instance.GameStartCoroutine(new Action<Pb.PBGameStartResp.Status>(this.OnGameStartResp)));
		// Yields one frame at a time until a response handler moves the connection state off None.
		do
		{
			yield return null;
		}
		while (this.m_eWebSocketState == CGameInfo_Title.EWebSocketState.None);
		// On error or timeout the flag is cleared and the hidden buttons are shown again so
		// Start can be pressed again.
		if (this.m_eWebSocketState == CGameInfo_Title.EWebSocketState.Error || this.m_eWebSocketState == CGameInfo_Title.EWebSocketState.Timeout)
		{
			this.mStartButton.ValidAction(delegate(Button btn)
			{
				btn.gameObject.SetActive(true);
			});
			this.m_DataConvertInputButton.ValidAction(delegate(Button btn)
			{
				btn.gameObject.SetActive(true);
			});
			this.m_StateChanging = false;
			yield break;
		}
		// The version check is launched once; on a repeat press after an error, the stored result
		// lets the wait below pass at once.
		if (this.m_eAppVersionState == CGameInfo_Title.EAppVersionState.None && this.m_ApplicationVersionC.IsNull<Coroutine>())
		{
			this.m_ApplicationVersionC = base.StartCoroutine(this.ApplicationVersion());
		}
		do
		{
			yield return null;
		}
		while (this.m_eAppVersionState == CGameInfo_Title.EAppVersionState.None);
		// Old sends the player to the store, then runs the check again and waits for a new result.
		if (this.m_eAppVersionState == CGameInfo_Title.EAppVersionState.Old)
		{
			CMonoSingleton<CPlatformInformation>.Instance.CallStore();
			yield return null;
			base.StartCoroutine(this.ApplicationVersion());
			do
			{
				yield return null;
			}
			while (this.m_eAppVersionState == CGameInfo_Title.EAppVersionState.None);
		}
		// AdditonData may already be running from the logo phase. It starts here only if it has
		// neither finished nor is still running.
		if (!this.m_AdditionDataComplete && this.m_AdditionDataC.IsNull<Coroutine>())
		{
			this.m_AdditionDataC = base.StartCoroutine(this.AdditonData());
		}
		if (!this.m_AdditionDataComplete)
		{
			// The data-convert button stays hidden for the whole download wait.
			this.m_DataConvertInputButton.ValidAction(delegate(Button btn)
			{
				btn.gameObject.SetActive(false);
			});
			do
			{
				yield return null;
			}
			while (!this.m_AdditionDataComplete);
		}
		// The reserved destination reaches MatchInProgressCoroutine only here, so the scene
		// changes only after the downloads finish. For example, a NORMAL response with the
		// prologue unfinished reserves Prologue, and Prologue is copied here.
		this.m_eNextState = this.m_eReserveNextState;
		this.m_StateChanging = false;
		yield break;
	}

	private void OnPress_Start()
	{
		if (this.m_StateChanging)
		{
			return;
		}
		CGameInfo_Title.IsConnectInLogo = true;
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Start);
		// Server time sync runs alongside StepNextState; nothing here waits for it.
		base.StartCoroutine(CMonoSingleton<CWebRequestManager>.Instance.ServerTimeSync());
		base.StartCoroutine(this.StepNextState());
	}

	private void OnPress_DataConvertInput()
	{
		if (this.m_StateChanging)
		{
			return;
		}
		// The next state becomes DataConvertInput whatever status the server returns, which ends
		// the title wait once this callback runs.
		base.StartCoroutine(CMonoSingleton<CWebRequestManager>.Instance.GameStartCoroutine(delegate(Pb.PBGameStartResp.Status res)
		{
			this.m_eNextState = CGameInfo_Title.ENextState.DataConvertInput;
		}));
	}

	protected override List<string> SetupNextLoadScene()
	{
		// None and unknown values return null, which keeps the base class from loading anything.
		switch (this.m_eNextState)
		{
		case CGameInfo_Title.ENextState.None:
			return null;
		case CGameInfo_Title.ENextState.Home:
			return new List<string>
			{
				"home"
			};
		case CGameInfo_Title.ENextState.Login:
			return new List<string>
			{
				"Login"
			};
		case CGameInfo_Title.ENextState.Prologue:
			return new List<string>
			{
				"Prologue"
			};
		case CGameInfo_Title.ENextState.InGameTutorial:
		{
			List<string> result;
			// The in-game tutorial scene list comes from CGameInfoOffline_Tutorial instead of a
			// fixed name.
			CGameInfoOffline_Tutorial.SetupInGameTutorial(out result);
			return result;
		}
		case CGameInfo_Title.ENextState.DataConvertInput:
			return new List<string>
			{
				"DataConvert_Input"
			};
		default:
			return null;
		}
	}

	protected override IEnumerator MatchInProgressCoroutine()
	{
		if (CGameInfo_Title.IsConnectInLogo)
		{
			// Both states are reset so StepNextState and AdditonData wait for a fresh server
			// answer, not a value left from an earlier visit.
			this.m_eWebSocketState = CGameInfo_Title.EWebSocketState.None;
			this.m_eReserveNextState = CGameInfo_Title.ENextState.None;
			base.StartCoroutine(CMonoSingleton<CWebRequestManager>.Instance.DispatchCoroutine(delegate
			{
				this.m_AdditionDataC = base.StartCoroutine(this.AdditonData());
			}));
		}
		else
		{
			// Otherwise the logo does not start until the dispatch has finished.
			yield return base.StartCoroutine(CMonoSingleton<CWebRequestManager>.Instance.DispatchCoroutine(null));
		}
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(0.25f, true, 0f, null);
		if (CMonoSingleton<CAdxManager>.Instance.IsPlayingBGM)
		{
			CMonoSingleton<CAdxManager>.Instance.StopBGM();
		}
		if (this.m_LogoRoot != null)
		{
			this.m_LogoRoot.SetActive(true);
		}
		this.m_LogoDonuts.SetActive(true);
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.Black, 1f, true, 1f, null);
		// Cleared before the title and its buttons show so only a press made from then on ends the loop.
		this.m_eNextState = CGameInfo_Title.ENextState.None;
		this.m_LogoDonuts.SetActive(false);
		if (this.m_LogoRoot != null)
		{
			this.m_LogoRoot.SetActive(false);
		}
		if (this.m_TitleRoot != null)
		{
			this.m_TitleRoot.SetActive(true);
		}
		// With int arguments, Random.Range excludes the upper bound, so rnd is 0 or 1 and each
		// title image shows half the time.
		int rnd = UnityEngine.Random.Range(0, 2);
		if (rnd == 0)
		{
			this.m_TitleImage.SetActive(true);
		}
		else
		{
			this.m_TitleImage2.SetActive(true);
		}
		// The data-convert button first becomes visible here, together with the title.
		this.m_DataConvertInputButton.ValidAction(delegate(Button btn)
		{
			btn.gameObject.SetActive(true);
		});
		CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.OutGame_Menu, true);
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(1f, true, 0f, null);
		// Only StepNextState or the data-convert callback ends this loop by setting m_eNextState.
		while (this.m_eNextState == CGameInfo_Title.ENextState.None)
		{
			yield return null;
		}
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.Black, 1f, false, 0f, null);
		yield break;
	}

	protected virtual IEnumerator ServerSyncC()
	{
		// Runs a full save-data server sync and ends when that sync ends.
		yield return base.StartCoroutine(CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_All(null));
		yield break;
	}

	/// <summary>
	/// Only UNREGISTERED and NORMAL are handled; other statuses set the connection state to Error.
	/// </summary>
	private void OnGameStartResp(Pb.PBGameStartResp.Status status)
	{
		if (status != Pb.PBGameStartResp.Status.UNREGISTERED)
		{
			if (status == Pb.PBGameStartResp.Status.NORMAL)
			{
				// For NORMAL, the connection state stays None until the tutorial sync finishes and
				// CheckNextState runs, so StepNextState keeps waiting through the sync.
				base.StartCoroutine(CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_Tutorial(new UnityEngine.Events.UnityAction(this.CheckNextState)));
			}
			else
			{
				this.m_eWebSocketState = CGameInfo_Title.EWebSocketState.Error;
			}
		}
		else
		{
			this.DrawFlowDebugMsg("Complete Websock(UNREGISTERED)");
			this.m_eWebSocketState = CGameInfo_Title.EWebSocketState.Connect;
			// An unregistered account goes to Login; AdditonData then skips the download unless
			// DbgSkipTutorial is set.
			this.m_eReserveNextState = CGameInfo_Title.ENextState.Login;
		}
	}

	private void OnWSReqResp_GameStart(EWebSockResult i_Result, object i_RespPBObj)
	{
		// Timeout and Error results set the matching connection state, which makes StepNextState
		// show the buttons again.
		if (i_Result == EWebSockResult.Timeout || i_Result == EWebSockResult.Error)
		{
			if (i_Result == EWebSockResult.Timeout)
			{
				this.DrawFlowDebugMsg("Websock connect is Timeout");
				this.m_eWebSocketState = CGameInfo_Title.EWebSocketState.Timeout;
			}
			else
			{
				this.DrawFlowDebugMsg("Websock connect is Error");
				this.m_eWebSocketState = CGameInfo_Title.EWebSocketState.Error;
			}
			return;
		}
		Pb.PBGameStartResp pbgameStartResp = i_RespPBObj as Pb.PBGameStartResp;
		Pb.PBGameStartResp.Status status = pbgameStartResp.status;
		// A status other than UNREGISTERED or NORMAL leaves the connection state unchanged here.
		if (status != Pb.PBGameStartResp.Status.UNREGISTERED)
		{
			if (status == Pb.PBGameStartResp.Status.NORMAL)
			{
				base.StartCoroutine(CMonoSingleton<CSaveDataManager>.Instance.SrvSyncC_Tutorial(new UnityEngine.Events.UnityAction(this.CheckNextState)));
			}
		}
		else
		{
			this.DrawFlowDebugMsg("Complete Websock(UNREGISTERED)");
			this.m_eWebSocketState = CGameInfo_Title.EWebSocketState.Connect;
			this.m_eReserveNextState = CGameInfo_Title.ENextState.Login;
		}
	}

	private void CheckNextState()
	{
		CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
		// Picks the destination from tutorial progress: prologue first, then the in-game tutorial,
		// then home. For example, a finished prologue with an unfinished in-game step gives
		// InGameTutorial.
		if (!userData.GetTutorialData().IsFinished(ETutorialStep.Prologue))
		{
			this.m_eReserveNextState = CGameInfo_Title.ENextState.Prologue;
		}
		else if (!userData.GetTutorialData().IsFinished(ETutorialStep.InGame))
		{
			this.m_eReserveNextState = CGameInfo_Title.ENextState.InGameTutorial;
		}
		else
		{
			this.m_eReserveNextState = CGameInfo_Title.ENextState.Home;
		}
		// When CResourceManager.isTutorialPlay is set, Home is replaced by the in-game tutorial.
		if (this.m_eReserveNextState == CGameInfo_Title.ENextState.Home && CResourceManager.isTutorialPlay)
		{
			this.m_eReserveNextState = CGameInfo_Title.ENextState.InGameTutorial;
		}
		// Written last, so StepNextState sees Connect only after the reserved destination is set.
		this.m_eWebSocketState = CGameInfo_Title.EWebSocketState.Connect;
	}

	protected IEnumerator ApplicationVersion()
	{
		// Reports Newest at once, so the version wait in StepNextState ends after a single frame.
		this.m_eAppVersionState = CGameInfo_Title.EAppVersionState.Newest;
		yield break;
	}

	protected void AddtionDataProgressActive(bool active)
	{
		if (this.m_ProgressObject != null)
		{
			this.m_ProgressObject.gameObject.SetActive(active);
		}
	}

	protected IEnumerator AdditonData()
	{
		while (this.m_eReserveNextState == CGameInfo_Title.ENextState.None)
		{
			yield return null;
		}
		// Login and Prologue skip the downloads and report completion at once, unless
		// DbgSkipTutorial is set, in which case they download like the other destinations.
		if (this.m_eReserveNextState == CGameInfo_Title.ENextState.Login || this.m_eReserveNextState == CGameInfo_Title.ENextState.Prologue)
		{
			if (!CMonoSingleton<CSaveDataManager>.Instance.DbgSkipTutorial)
			{
				this.m_AdditionDataComplete = true;
				this.m_AdditionDataC = null;
				yield break;
			}
		}
		// The screen is kept awake during the downloads and set back to the system setting once
		// they finish.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		bool bundle_dl = false;
		this.AddtionDataProgressActive(true);
		this.m_AdditionDataComplete = false;
		Coroutine timeCoroutine = base.StartCoroutine(this.StartTimeText());
		this.DrawFlowDebugMsg("Start Assetbudle Download and Download");
		// Each stage gets its own base and share of the gauge: 0 and 0.6 for bundles, 0.6 and 0.2
		// for sound, 0.8 and 0.2 for movies. Together they cover 0 to 1.
		this.m_ProgressObject.nowTotalPercent = 0.6f;
		this.m_ProgressObject.nowBasePercent = 0f;
		yield return CMonoSingleton<CResourceManager>.Instance.UpdateAssetBundle(delegate(int total, int now)
		{
			this.m_ProgressObject.SetGauge(now, total);
		}, delegate
		{
			bundle_dl = true;
		});
		// Waits until the completion callback has set bundle_dl, even if the yielded routine
		// itself has already ended.
		do
		{
			yield return null;
		}
		while (!bundle_dl);
		this.DrawFlowDebugMsg("Start Sound update");
		this.m_ProgressObject.nowTotalPercent = 0.2f;
		this.m_ProgressObject.nowBasePercent = 0.6f;
		yield return CAdxInstallHelper.SequenceInstallStart(delegate(int total, int now)
		{
			this.m_ProgressObject.SetGauge(now, total);
		}, this);
		// Character data setup has no gauge stage of its own; the bar stays where the sound stage
		// left it.
		yield return CMonoSingleton<CResourceManager>.Instance.SetupCharacterDate();
		this.m_ProgressObject.nowTotalPercent = 0.2f;
		this.m_ProgressObject.nowBasePercent = 0.8f;
		yield return CMonoSingleton<CResourceManager>.Instance.DownloadMovie(string.Empty, delegate(int total, int now)
		{
			this.m_ProgressObject.SetGauge(now, total);
		}, false);
		// The gauge is forced to full, then the loop waits for nowPer to reach 1, so the bar
		// completes its fill before completion is reported.
		this.m_ProgressObject.SetGauge(1, 1);
		while (this.m_ProgressObject.nowPer < 1f)
		{
			yield return null;
		}
		this.DrawFlowDebugMsg("Complete Server Data");
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		this.m_AdditionDataComplete = true;
		this.m_AdditionDataC = null;
		yield break;
	}

	public IEnumerator StartTimeText()
	{
		// The time label is cleared only when one is assigned; the routine then ends.
		if (this.m_TimeText != null)
		{
			this.m_TimeText.text = string.Empty;
		}
		yield break;
	}

	protected void DrawFlowDebugMsg(string msg)
	{
	}

	public enum ENextState
	{
		/// <summary>
		/// None is -1, so Home takes 0 and the other values follow in order.
		/// </summary>
		None = -1,
		Home,
		Login,
		Prologue,
		InGameTutorial,
		DataConvertInput
	}

	protected enum EWebSocketState
	{
		/// <summary>
		/// Connection outcome that StepNextState waits on; None means no answer has arrived yet.
		/// </summary>
		None,
		Connect,
		Error,
		Timeout
	}

	protected enum EAppVersionState
	{
		/// <summary>
		/// None means the version check has not reported yet; StepNextState waits while it is None.
		/// </summary>
		None,
		Newest,
		Old,
		Inversion
	}
}
