/*
 * Runs the prologue scene in one of two ways. When a loading gauge is assigned, Awake starts
 * AdditonData, which updates asset bundles, runs the CAdxInstallHelper install sequence, sets up
 * character data and downloads movies while filling the gauge, then shows TapStart. Skipping in
 * that case marks the Prologue tutorial step finished and saves it. The save callback sets
 * m_eNextScene to InGame, which ends the wait in MatchInProgressCoroutine, and SetupNextLoadScene
 * then returns the tutorial scenes. Without a gauge, skipping only flags the movie as ended and
 * stops all voices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CGameInfo_Prologue : AGameInfoOutGame
{
	[SerializeField]
	private CUILoadingGauge m_LoadingGauge;

	[SerializeField]
	private GameObject TapStart;

	[SerializeField]
	private Text m_TimeText;

	/// <summary>
	/// MatchInProgressCoroutine resets this to None and waits for it to change. Within this class,
	/// only the save callback in OnSkipButtonClick sets it to InGame.
	/// </summary>
	private CGameInfo_Prologue.ENextScene m_eNextScene;

	/// <summary>
	/// Latch so that repeated skip presses on the loading screen trigger only one save.
	/// </summary>
	private bool skipButtonClick;

	private bool m_AdditionDataComplete;

	public bool IsMovieStarted
	{
		get;
		set;
	}

	public bool IsMovieEnded
	{
		get;
		set;
	}

	public void OnSkipButtonClick()
	{
		if (null != m_LoadingGauge)
		{
			if (this.skipButtonClick)
			{
				return;
			}
			this.skipButtonClick = true;
			// Undoes the NeverSleep that AdditonData set, so screen sleep goes back to the system
			// setting.
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			CUserTutorialData cUserTutorialData = new CUserTutorialData(CMonoSingleton<CSaveDataManager>.Instance.UserData.GetTutorialData());
			cUserTutorialData.SetFinish(ETutorialStep.Prologue, true);
			// The result code is ignored: whatever the save reports, the next scene becomes
			// InGame.
			CMonoSingleton<CSaveDataManager>.Instance.SaveUserDataAsync(delegate(CUserData.EDBResult i_eResult)
			{
				this.m_eNextScene = CGameInfo_Prologue.ENextScene.InGame;
			});
		}
		else
		{
			this.IsMovieEnded = true;
			CMonoSingleton<CAdxManager>.Instance.StopVOICE_All(false);
		}
	}

	protected override List<string> SetupNextLoadScene()
	{
		// InGame returns the list filled by SetupInGameTutorial; None, the only other value,
		// returns just "home".
		if (this.m_eNextScene == CGameInfo_Prologue.ENextScene.InGame)
		{
			CGameInfoOffline_Tutorial.SetupInGameTutorial(out List<string> result);
			return result;
		}
		List<string> list = new List<string>();
		list.Add("home");
		return list;
	}

	protected override IEnumerator MatchInProgressCoroutine()
	{
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(0.3f, false, 0f, null);
		this.m_eNextScene = CGameInfo_Prologue.ENextScene.None;
		while (this.m_eNextScene == CGameInfo_Prologue.ENextScene.None)
		{
			yield return null;
		}
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.NowLoading, 0.25f, false, 0f, null);
	}

	protected override void Awake()
	{
		base.Awake();
		if (null != TapStart)
		{
			TapStart.SetActive(false);
		}
		if (null != m_LoadingGauge)
		{
			base.StartCoroutine(this.AdditonData());
		}
	}

	private void OnEnable()
	{
		this.IsMovieStarted = false;
		this.IsMovieEnded = false;
	}

	protected IEnumerator AdditonData()
	{
		bool bundle_dl = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		CMonoSingleton<CResourceManager>.Instance.UnloadAssetBundle(false);
		this.m_AdditionDataComplete = false;
		this.StartCoroutine(this.StartTimeText());
		// Each stage gives the gauge a base and a span: 0 plus 0.6 for bundles, 0.6 plus 0.2 for
		// the install, and 0.8 plus 0.2 for movies, so the stages end at 0.6, 0.8 and 1.0.
		this.m_LoadingGauge.nowTotalPercent = 0.6f;
		this.m_LoadingGauge.nowBasePercent = 0f;
		yield return CMonoSingleton<CResourceManager>.Instance.UpdateAssetBundle(delegate(int total, int now)
		{
			this.m_LoadingGauge.SetGauge(now, total);
		}, delegate
		{
			bundle_dl = true;
		});
		// Completion arrives through the second callback, so this loop holds the next stage until
		// bundle_dl is set, even if the yielded routine has already returned.
		do
		{
			yield return null;
		}
		while (!bundle_dl);
		this.m_LoadingGauge.nowTotalPercent = 0.2f;
		this.m_LoadingGauge.nowBasePercent = 0.6f;
		yield return CAdxInstallHelper.SequenceInstallStart(delegate(int total, int now)
		{
			this.m_LoadingGauge.SetGauge(now, total);
		}, this);
		yield return CMonoSingleton<CResourceManager>.Instance.SetupCharacterDate();
		this.m_LoadingGauge.nowTotalPercent = 0.2f;
		this.m_LoadingGauge.nowBasePercent = 0.8f;
		yield return CMonoSingleton<CResourceManager>.Instance.DownloadMovie(string.Empty, delegate(int total, int now)
		{
			this.m_LoadingGauge.SetGauge(now, total);
		}, false);
		// Forces the gauge target to full, then waits for the shown nowPer to reach 1 before
		// finishing and showing TapStart.
		this.m_LoadingGauge.SetGauge(1, 1);
		while (this.m_LoadingGauge.nowPer < 1f)
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		this.m_LoadingGauge.SetFinish(true);
		this.m_AdditionDataComplete = true;
		this.TapStart.SetActive(true);
	}

	public IEnumerator StartTimeText()
	{
		if (null != this.m_TimeText)
		{
			this.m_TimeText.text = string.Empty;
		}
		yield break;
	}

	public void PlayPrologueVoice(int voiceID)
	{
		CMonoSingleton<CAdxManager>.Instance.StopVOICE_All(false);
		CMonoSingleton<CAdxManager>.Instance.PlayVOICE(voiceID, null, null, null);
	}

	public void MovieStarted()
	{
		this.IsMovieStarted = true;
		CMonoSingleton<CAdxManager>.Instance.StopBGM();
		CMonoSingleton<CAdxManager>.Instance.PlayBGM(13, true, null, null);
	}

	public void MovieEnded()
	{
		this.IsMovieEnded = true;
	}

	private enum ENextScene
	{
		None,
		InGame
	}
}
