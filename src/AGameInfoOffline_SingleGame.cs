/*
 * Runs single-player offline matches. Awake derives a game rule definition from the system
 * settings when none is configured, and LoginCoroutine seeds the base maps, time and team scores.
 * The pre-match, in-match and end coroutines handle the start cut-in, the per-frame countdown with
 * last-minute music, and the result screen and save. Update refreshes the HUD each frame, and
 * LateUpdate flags the match as ended once no human pawn is left standing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//////////////////////////////////////////////////////////////////////////////////////////////////
// "シングルゲームのモード共通" ゲーム進行クラス
//////////////////////////////////////////////////////////////////////////////////////////////////
public abstract class AGameInfoOffline_SingleGame : CGameInfoOffline
{
	private IGameRuleDef m_GameRuleDef = null;
	/// <summary>
	/// Falls back to the base definition unless Awake built one from the system settings.
	/// </summary>
	public override IGameRuleDef GameRuleDef { get { return (m_GameRuleDef != null)? m_GameRuleDef : base.GameRuleDef; } }

	private CAdxManager.ECommonBGM m_CurrentBGM;
	/// <summary>
	/// Limits the last-minute sound effect to one play per match; Start resets it.
	/// </summary>
	private bool m_bPlayedLast1MinSe = false;
	private const int CueId_Last1Min = 10035;

	//--------------------------------------------------

	virtual protected void InitHud(CUIInGameHud hud) {}
	virtual protected void UpdateHud(CUIInGameHud hud)
	{
		hud.UITop.SetTimeLimit(this.GRI.GRD.TimeRemain);
	}

	//--------------------------------------------------
	protected override void Awake()
	{
		// システムのゲーム設定からデータ化
		if (GameSettings == null || GameSettings.GameRuleDef == null || GameSettings.GameRuleDef.Id == 0)
		{
			// Runs only when the configured rule def is missing or has id 0. It runs before
			// base.Awake, so anything reached from there through GameRuleDef already sees the
			// derived definition.
			var gameSettings = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings;
			m_GameRuleDef = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDefByGameSettings(gameSettings);
		}

		base.Awake();
	}
	protected override void Start()
	{
		base.Start();

		m_bPlayedLast1MinSe = false;
	}
	protected override void Update()
	{
		base.Update();
		var hud = CUIInGameHud.Current;
		if (hud != null)
		{
			UpdateHud(hud);
		}
	}

	protected virtual void LateUpdate()
	{
		CheckNoHumanMatchEnd();
	}

	protected bool CheckPlayerFriendPawn(CPlayerPawn i_Pawn)
	{
		return CheckPlayerFriend(i_Pawn);
	}
	protected bool CheckPlayerFriend(ITeamObject i_TeamObj)
	{
		var teamId = i_TeamObj.IsNull()? CTeamId.kInvalid: i_TeamObj.TeamId;
		return (teamId == SingleGameRuleExtraData.FriendTeamID);
	}

	/// <summary>
	/// Overridden to do nothing, so reaching a score does not end the match through this check.
	/// </summary>
	protected override void CheckScoredMatchEnd()
	{
	}
	/// <summary>
	/// Acts only while the match is in progress, setting m_bMatchEnd once no human pawn survives.
	/// </summary>
	protected void CheckNoHumanMatchEnd()
	{
		if (!IsMatchInProgress) return;
		if (!CheckSurviveHuman())
		{
			m_bMatchEnd = true;
		}
	}
	/// <summary>
	/// True at the first player pawn that has a PRI, is not a bot, and is neither Off nor Dead, so
	/// a Downed human still counts. False when no such pawn exists, an empty scene included.
	/// </summary>
	protected bool CheckSurviveHuman()
	{
		foreach (var o in SceneObjects)
		{
			var p = o as CPlayerPawn;
			if(p.IsNull())
				continue;

			var pri = p.PRI;
			if(pri.IsNull())
				continue;

			if(pri.PRD.IsBot)
				continue;
			if(p.AliveState == EAliveState.Off || p.AliveState == EAliveState.Dead)
				continue;

			return true;
		}

		return false;
	}

	protected override void StartMatch()
	{
		base.StartMatch();
	}

	protected override IEnumerator LoginCoroutine()
	{
		yield return StartCoroutine(base.LoginCoroutine());

		var gameSettings = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings;
		GameSettingsFix0129(ref gameSettings);
		GRI.SetBaseMapId(ENetTargets.Local, CTeamId.k0, gameSettings.baseMapIdTeam0);
		GRI.SetBaseMapId(ENetTargets.Local, CTeamId.k1, gameSettings.baseMapIdTeam1);
		GRI.SetTimeRemain(ENetTargets.Local, GameRuleDef.GameRuleData.TimeLimit);
		// The friend team starts at 0 while the enemy team starts at MaxScore.
		GRI.SetScore(ENetTargets.Local, SingleGameRuleExtraData.FriendTeamID, 0);
		GRI.SetScore(ENetTargets.Local, SingleGameRuleExtraData.EnemyTeamID, GameRuleDef.GameRuleData.MaxScore);
	}

	protected override IEnumerator SetupSceneCoroutine()
	{
		yield return StartCoroutine(base.SetupSceneCoroutine());

		// HUDが初期化されるまで待つ
		while (CUIInGameHud.Current == null)
		{
			// Polls every 0.2 s because the HUD comes from a separately loaded scene and may not
			// exist yet.
			yield return new WaitForSeconds(0.2f);
		}

		var hud = CUIInGameHud.Current;
		InitHud(hud);
	}

	protected override IEnumerator WaitForMatchCoroutine()
	{
		// BGM
		var soundMgr = CMonoSingleton<CAdxManager>.Instance;
		if (GameRuleDef.GameRuleData.GameMode == EGameMode.Tutorial)
		{
			soundMgr.PlayBGM(17, true, null, null);
		}
		else
		{
			soundMgr.PlayCommonBGM(CAdxManager.ECommonBGM.Battle_Main, true);
		}
		// Set to Battle_Main even when the tutorial plays its own track, so the last-minute switch
		// still happens there.
		m_CurrentBGM = CAdxManager.ECommonBGM.Battle_Main;

		// 開始カウントダウン
		var hud = CUIInGameHud.Current;
		hud.PlayCutInAnimation(CUIInGameHud.ECutInAnim.GameStart);
		// Leaves as soon as either the cut-in finishes or the HUD reports CanGameStart.
		while (!hud.IsCutInAnimationEnded(CUIInGameHud.ECutInAnim.GameStart) && !hud.CanGameStart)
		{
			yield return null;
		}

		// 開始アニメーション停止（モードによって開始条件判定有り）
		hud.StopCutInAnimation(CUIInGameHud.ECutInAnim.GameStart);
	}

	protected override IEnumerator MatchInProgressCoroutine()
	{
		while (!IsMatchEnd)
		{
			// Once time has dropped below zero, the loop only yields until the match ends.
			// Example: 0.01 s left and a 0.016 s frame gives -0.006, which breaks out as time up.
			if (GRI.GRD.TimeRemain >= 0)
			{
				GRI.SetTimeRemain(ENetTargets.Local, GRI.GRD.TimeRemain - Time.deltaTime);
				if (GRI.GRD.TimeRemain <= 0)
				{
					// タイムアップ
					break;
				}
				else
				{
					// Countdown カットイン
					var hud = CUIInGameHud.Current;
					// Replays the countdown cut-in during the last 5 s whenever the previous one
					// has ended.
					if (GRI.GRD.TimeRemain <= 5f && hud.IsCutInAnimationEnded(CUIInGameHud.ECutInAnim.CountDown))
					{
						hud.PlayCutInAnimation(CUIInGameHud.ECutInAnim.CountDown);
					}

					var soundMgr = CMonoSingleton<CAdxManager>.Instance;
					if (GRI.GRD.TimeRemain <= 60)
					{
						// Both checks run every frame under 60 s, but each acts once: the music
						// swaps a single time and the flag blocks a second sound effect.
						if(m_CurrentBGM != CAdxManager.ECommonBGM.Battle_Last1min)
						{
							soundMgr.PlayCommonBGM(CAdxManager.ECommonBGM.Battle_Last1min, true);
							m_CurrentBGM = CAdxManager.ECommonBGM.Battle_Last1min;
						}
						
						if(!m_bPlayedLast1MinSe)
						{
							soundMgr.PlaySE(CueId_Last1Min, null, null);
							m_bPlayedLast1MinSe = true;
						}
					}
				}
			}
			
			yield return null;
		}
	}

	protected override IEnumerator WaitForGameEndCoroutine()
	{
		var hud = CUIInGameHud.Current;
		hud.UIInformation.ClearMessage();
		hud.ShowDialog(CUIInGameHud.EDialog.None);

		var eResult = GetBattleResult(SingleGameRuleExtraData.FriendTeamID);
		int gameRuleId, storyId;
		CMonoSingleton<CSystemManager>.Instance.GameConfig.GetCurrentGameRuleAndStoryID(out gameRuleId, out storyId);
		var isValidGameRuleId = gameRuleId != 0;
		var isValidStoryId = storyId != 0;

		var soundMgr = CMonoSingleton<CAdxManager>.Instance;
		{
			CUIInGameHud.ECutInAnim eAnim;
			switch (eResult)
			{
				case EBattleResult.Win:
					// A win shows MissionClear in the tutorial or whenever a story id is set, and
					// MatchWin otherwise. A loss shows MissionFailure only with a story id.
					eAnim = (!(this is CGameInfoOffline_Tutorial) && !isValidStoryId)? CUIInGameHud.ECutInAnim.MatchWin: CUIInGameHud.ECutInAnim.MissionClear;
					soundMgr.PlayCommonBGM(CAdxManager.ECommonBGM.Result_Win, false);
					break;
				case EBattleResult.Draw:
					eAnim = CUIInGameHud.ECutInAnim.Draw;
					soundMgr.PlayCommonBGM(CAdxManager.ECommonBGM.Result_Draw, false);
					break;
				case EBattleResult.Lose:
					eAnim = isValidStoryId? CUIInGameHud.ECutInAnim.MissionFailure: CUIInGameHud.ECutInAnim.MatchLose;
					soundMgr.PlayCommonBGM(CAdxManager.ECommonBGM.Result_Lose, false);
					break;
				default:
					throw new System.Exception("BattleResult Invalid : " + eResult);
			}

			// 結果表示用データ取得
			UpdateUserStatsData();
			// Result data is prepared before the asynchronous save is started.
			GenerateResultParameter();
			OnBeforeSave();

			// 結果情報保存
			CMonoSingleton<CSaveDataManager>.Instance.SaveUserDataAsync(null);

			// 終了表示
			hud.PlayCutInAnimation(eAnim);
			while (!hud.IsCutInAnimationEnded(eAnim))
			{
				yield return null;
			}
		}

		// The save runs during the cut-in, the 2 s pause and the fade-out, and the coroutine only
		// returns after it finishes.
		yield return new WaitForSeconds(2f);

		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOut(EScreenFadeType.Black, 0.25f);

		// 結果保存待ち
		while (CMonoSingleton<CSaveDataManager>.Instance.IsUserDataProcessing)
		{
			yield return null;
		}
	}
}
