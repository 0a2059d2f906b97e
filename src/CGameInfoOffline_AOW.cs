/*
 * An offline two-team match mode in which each team starts at the rule's MaxScore and loses points
 * whenever one of its members is downed or killed. The attacker earns the same points as personal
 * score. The match end flag is set once either team's score hits zero, and the running clock also
 * stops the match at the time limit. The coroutines cover login, scene setup, character creation
 * and spawning, the start cut-in, the countdown, and the result screen with its save. Update
 * refreshes the HUD scores and timer every frame that a HUD exists.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Diagnostics;

public class CGameInfoOffline_AOW : CGameInfoOffline
{
	/// <summary>
	/// Set only in Awake when the supplied game settings lack a usable rule definition; while null,
	/// GameRuleDef falls back to the base class value.
	/// </summary>
	private IGameRuleDef m_GameRuleDef;

	override public IGameRuleDef GameRuleDef
	{
		get
		{
			return (m_GameRuleDef != null) ? m_GameRuleDef : base.GameRuleDef;
		}
	}

	/// <summary>
	/// Remembers the last BGM requested, so the last-minute track is started once rather than on
	/// every frame under 60 seconds.
	/// </summary>
	private CAdxManager.ECommonBGM m_CurrentBGM;

	// 残り1分SE制御用
	private bool m_bPlayedLast1MinSe = false;
	/// <summary>
	/// Cue played by MatchInProgressCoroutine once 60 seconds or fewer remain.
	/// </summary>
	const int CueId_Last1Min = 10035;

	protected virtual void InitHud(CUIInGameHud hud)
	{
	}

	/// <summary>
	/// The boolean passed to the HUD is true for the local player's team, which decides where each
	/// team's score goes. With no local controller, team 0 is treated as the player's team. The
	/// gauge ratio is score over MaxScore, e.g. 40 of 100 gives 0.4.
	/// </summary>
	protected virtual void UpdateHud(CUIInGameHud hud)
	{
		int playerTeamId = (m_LocalPlayerController != null) ? m_LocalPlayerController.TeamId : 0;

		int team0Score = GRI.GRD.GetScore(0);
		float team0ScoreRatio = team0Score / (float)(GRI.GRD.GameRuleData.MaxScore);
		int team1Score = GRI.GRD.GetScore(1);
		float team1ScoreRatio = team1Score / (float)(GRI.GRD.GameRuleData.MaxScore);
		hud.UITop.SetTeamScore(playerTeamId == 0, team0Score);
		hud.UITop.SetTeamScoreGauge(playerTeamId == 0, team0ScoreRatio);
		hud.UITop.SetTeamScore(playerTeamId == 1, team1Score);
		hud.UITop.SetTeamScoreGauge(playerTeamId == 1, team1ScoreRatio);
		hud.UITop.SetTimeLimit(GRI.GRD.TimeRemain);
	}

	/// <summary>
	/// Equal scores, or both scores at or below zero, give a draw for any caller. Otherwise the
	/// higher score wins: with team 0 at 30 and team 1 at 10, team 0 gets Win and team 1 gets Lose.
	/// Any other team id, such as the -1 used when there is no local controller, gets Lose unless
	/// the result is a draw.
	/// </summary>
	public override EBattleResult GetBattleResult(int i_TeamID)
	{
		int team0Score = GRI.GRD.GetScore(0);
		int team1Score = GRI.GRD.GetScore(1);

		if (team0Score == team1Score ||
			(team0Score <= 0 && team1Score <= 0))
		{
			return EBattleResult.Draw;
		}
		if ((i_TeamID == 0 && team1Score < team0Score) || (i_TeamID == 1 && team0Score < team1Score))
		{
			return EBattleResult.Win;
		}

		return EBattleResult.Lose;
	}

	protected override void Awake()
	{
		// The rule definition is looked up from the global game configuration only when the
		// settings are missing, have no rule, or carry rule id 0. It is assigned before base.Awake
		// runs, so the override is already in place during base initialisation.
		if (GameSettings == null || GameSettings.GameRuleDef == null || GameSettings.GameRuleDef.Id == 0)
		{
			CGameConfig.CGameSettings gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
			m_GameRuleDef = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings(gameSettings);
		}

		base.Awake();
	}

	protected override void Start()
	{
		base.Start();

		// Cleared on start so the last-minute sound effect can play once in this match.
		m_bPlayedLast1MinSe = false;
	}

	protected override void Update()
	{
		base.Update();

		CUIInGameHud hud = CUIInGameHud.Current;
		if (hud != null)
		{
			UpdateHud(hud);
		}
	}

	/// <summary>
	/// Keeps a team score within 0..MaxScore, e.g. -3 becomes 0 and MaxScore + 5 becomes MaxScore.
	/// </summary>
	int ClampScore(int i_Score)
	{
		if (i_Score < 0) { return 0; }
		if (GRI.GRD.GameRuleData.MaxScore < i_Score) { return GRI.GRD.GameRuleData.MaxScore; }
		return i_Score;
	}

	/// <summary>
	/// Adds a signed amount, clamps the result and writes it only when it differs from the stored
	/// score. It then maps the new score onto the team headquarters' destroy level and returns the
	/// stored score. For example, score 5 with i_Add -8 clamps to 0.
	/// </summary>
	int AddTeamScore(int i_TeamId, int i_Add)
	{
		int score = ClampScore(GRI.GRD.GetScore(i_TeamId) + i_Add);
		if (score != GRI.GRD.GetScore(i_TeamId))
		{
			GRI.SetScore(ENetTargets.Local, i_TeamId, score);
		}

		// The headquarters damage stage follows the team score, so losing points visibly advances
		// its destruction.
		CHeadquartersUnit hq = GetHeadquatersUnit(i_TeamId);
		if(hq != null)
		{
			int destroyLevel = CFieldObject.CalcDestroyLevel(score, GRI.GRD.GameRuleData.MaxScore, hq.MaxDestroyLevel);
			if (destroyLevel != hq.DestroyLevel)
			{
				hq.ChangeDestroyLevel(ENetTargets.Local, destroyLevel);
			}
		}

		return GRI.GRD.GetScore(i_TeamId);
	}

	/// <summary>
	/// Ignored outside a running match. CheckDownScore supplies the point value and the type of the
	/// downed object.
	/// </summary>
	protected override void ScoreDown(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
	{
		if (IsMatchInProgress == false) { return; }

		APawn attacker = i_Info.instigatorPawn;

		ITeamObject team = (i_Downed as ITeamObject);
		// Objects without a team get team id -1, which is still passed to AddTeamScore below.
		int attackedTeamId = (team.IsNull()) ? -1 : team.TeamId;

		APawn targetPawn = i_Downed as APawn;

		EKilledObjectType eKilledObjectType;
		bool bCalcScore;
		int score;
		CheckDownScore(i_Downed, ref i_Info, out eKilledObjectType, out bCalcScore, out score);
		// A true bCalcScore ends the method here, with no personal stats or team score changed.
		if (bCalcScore) { return; }

		CPawnReplicationInfo attackerPRI = attacker.IsNull() ? null : attacker.PRI;
		if (attackerPRI.IsNull() == false)
		{
			// The attacker's down count and personal score rise by the same points the downed
			// object's team loses below.
			attackerPRI.SetDownCount(ENetTargets.Local, attackerPRI.PRD.DownCount + 1);

			attackerPRI.SetScore(ENetTargets.Local, attackerPRI.PRD.Score + score);
		}

		CPawnReplicationInfo targetPawnPRI = targetPawn.IsNull() ? null : targetPawn.PRI;
		if (targetPawnPRI.IsNull() == false)
		{
			targetPawnPRI.SetDownedCount(ENetTargets.Local, targetPawnPRI.PRD.DownedCount + 1);
		}

		// Points are subtracted from the victim's team, the reverse of most score modes, because
		// teams start full.
		AddTeamScore(attackedTeamId, score * -1);

		CheckScoredMatchEnd();
	}

	/// <summary>
	/// Mirrors ScoreDown for kills, but also keeps per-attacker statistics. Player and bot kills
	/// update the kill count, kill streak, headshots, per-weapon-type kills and class skill kills.
	/// Field object kills update per-object-type counts.
	/// </summary>
	protected override void ScoreKill(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
	{
		if (IsMatchInProgress == false) { return; }

		APawn attacker = i_Info.instigatorPawn;

		ITeamObject team = (i_Killed as ITeamObject);
		int killedTeamId = (team.IsNull()) ? -1 : team.TeamId;

		APawn targetPawn = i_Killed as APawn;

		EKilledObjectType eKilledObjectType;
		bool bCalcScore;
		int score;
		CheckKillScore(i_Killed, ref i_Info, out eKilledObjectType, out bCalcScore, out score);
		if (bCalcScore) { return; }

		CPawnReplicationInfo attackerPRI = (attacker != null) ? attacker.PRI : null;
		if (attackerPRI != null)
		{
			if (eKilledObjectType == EKilledObjectType.HumanPlayer || eKilledObjectType == EKilledObjectType.BotPlayer)
			{
				attackerPRI.SetPlayerKillCount(ENetTargets.Local, attackerPRI.PRD.PlayerKillCount + 1);
				// The streak grows by one and the best streak only grows when passed. With streak
				// 5 and best 5 this gives 6 and 6; with streak 3 and best 5 it gives 4 and 5.
				int continuousCount = attackerPRI.PRD.PlayerKillCountContinuous + 1;
				int continuousMaxCount = Math.Max(continuousCount, attackerPRI.PRD.PlayerKillCountContinuousMax);
				attackerPRI.SetPlayerKillCountContinuous(ENetTargets.Local, continuousCount, continuousMaxCount);

				if (CEnumExtension.HasFlag(i_Info.eDamageAttrs, EDamageAttr.Humanoid_Head))
				{
					attackerPRI.SetPlayerKillCountHeadShot(ENetTargets.Local, attackerPRI.PRD.PlayerKillCountHeadShot + 1);
				}

				IWeaponDef weaponDef = CResourceManager.Instance.DB.GetWeaponDef(i_Info.weaponId);
				// A weapon id with no definition is counted under EWeaponType.Unknown.
				EWeaponType weaponType = weaponDef.IsNull() ? EWeaponType.Unknown : weaponDef.WeaponType;
				attackerPRI.SetPlayerKillCountWeaponType(ENetTargets.Local, weaponType, attackerPRI.PRD.GetPlayerKillCountWeaponType(weaponType) + 1);

				// Kills dealt by a mine or while cloaked both count as class skill kills.
				if(CEnumExtension.HasFlag(i_Info.eDamageAttrs, EDamageAttr.Flag_Mine)
					|| CEnumExtension.HasFlag(i_Info.eDamageAttrs, EDamageAttr.Flag_InCloaking))
				{
					attackerPRI.SetClassSkillKillCount(ENetTargets.Local, attackerPRI.PRD.ClassSkillKillCount + 1);
				}
			}
			else if (eKilledObjectType == EKilledObjectType.FieldObject)
			{
				attackerPRI.SetFieldObjectKillCount(ENetTargets.Local, attackerPRI.PRD.FieldObjectKillCount + 1);

				CFieldObject targetFieldObject = targetPawn as CFieldObject;
				EFieldObjectType fobjType = targetFieldObject.IsNull() ? EFieldObjectType.Unknown : targetFieldObject.ObjectType;
				attackerPRI.SetFieldObjectKillCountFObjType(ENetTargets.Local, fobjType, attackerPRI.PRD.GetFieldObjectKillCountFObjType(fobjType) + 1);
			}

			attackerPRI.SetScore(ENetTargets.Local, attackerPRI.PRD.Score + score);
		}

		CPawnReplicationInfo targetPawnPRI = (targetPawn != null) ? targetPawn.PRI : null;
		if (targetPawnPRI != null)
		{
			targetPawnPRI.SetDeathCount(ENetTargets.Local, targetPawnPRI.PRD.DeathCount + 1);
			// Dying resets the victim's streak to 0 while keeping the best streak recorded so far.
			targetPawnPRI.SetPlayerKillCountContinuous(ENetTargets.Local, 0, targetPawnPRI.PRD.PlayerKillCountContinuousMax);
		}

		AddTeamScore(killedTeamId, score * -1);

		CheckScoredMatchEnd();
	}

	/// <summary>
	/// Scores are clamped at zero, so the match ends as soon as either team reaches 0.
	/// </summary>
	protected override void CheckScoredMatchEnd()
	{
		if(0 < GRI.GRD.GetScore(0) && 0 < GRI.GRD.GetScore(1)) { return; }

		m_bMatchEnd = true;
	}

	protected override void StartMatch()
	{
		base.StartMatch();
	}

	protected override IEnumerator LoginCoroutine()
	{
		yield return StartCoroutine(base.LoginCoroutine());

		CGameConfig.CGameSettings gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
		// The settings object is adjusted by GameSettingsFix0129 before its base map ids are read.
		GameSettingsFix0129(ref gameSettings);

		GRI.SetBaseMapId(ENetTargets.Local, 0, gameSettings.baseMapIdTeam0);
		GRI.SetBaseMapId(ENetTargets.Local, 1, gameSettings.baseMapIdTeam1);

		GRI.SetTimeRemain(ENetTargets.Local, GameRuleDef.GameRuleData.TimeLimit);

		// スコア初期化
		GRI.SetScore(ENetTargets.Local, 0, GameRuleDef.GameRuleData.MaxScore);
		GRI.SetScore(ENetTargets.Local, 1, GameRuleDef.GameRuleData.MaxScore);
	}

	/// <summary>
	/// Polls every 0.2 seconds until the in-game HUD exists, then initialises it once.
	/// </summary>
	protected override IEnumerator SetupSceneCoroutine()
	{
		yield return StartCoroutine(base.SetupSceneCoroutine());

		while(CUIInGameHud.Current == null)
		{
			yield return new WaitForSeconds(0.2f);
		}

		CUIInGameHud hud = CUIInGameHud.Current;

		// HUDの初期化
		InitHud(hud);
	}

	/// <summary>
	/// Starts the main battle BGM, then plays the start cut-in. The loop runs only while both
	/// conditions are false, so either the animation ending or the HUD allowing the start releases
	/// it.
	/// </summary>
	protected override IEnumerator WaitForMatchCoroutine()
	{
		// ここでゲーム開始時点の音楽を流す
		CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.Battle_Main, true);
		m_CurrentBGM = CAdxManager.ECommonBGM.Battle_Main;

		CUIInGameHud hud = CUIInGameHud.Current;

		hud.PlayCutInAnimation(CUIInGameHud.ECutInAnim.GameStart);

		while (hud.IsCutInAnimationEnded(CUIInGameHud.ECutInAnim.GameStart) == false && hud.CanGameStart == false)
		{
			yield return null;
		}

		hud.StopCutInAnimation(CUIInGameHud.ECutInAnim.GameStart);

		yield break;
	}

	/// <summary>
	/// Counts TimeRemain down by frame time until the match-end flag is set or time runs out. For
	/// example, 0.01 seconds left minus a 0.016 frame gives -0.006 and leaves the loop. If
	/// TimeRemain is already negative, the clock is not touched and the loop just waits for the end
	/// flag.
	/// </summary>
	protected override IEnumerator MatchInProgressCoroutine()
	{
		while (IsMatchEnd == false)
		{
			if (0f <= GRI.GRD.TimeRemain)
			{
				GRI.SetTimeRemain(ENetTargets.Local, GRI.GRD.TimeRemain - Time.deltaTime);
				if (GRI.GRD.TimeRemain <= 0f)
				{
					break;
				}

				/* 残り時間演出 */
				CUIInGameHud hud = CUIInGameHud.Current;
				// In the last five seconds the countdown cut-in is restarted each time the
				// previous one has finished.
				if (GRI.GRD.TimeRemain <= 5 && hud.IsCutInAnimationEnded(CUIInGameHud.ECutInAnim.CountDown))
				{
					hud.PlayCutInAnimation(CUIInGameHud.ECutInAnim.CountDown);
				}

				// 残り60秒以下になったらBGMを変える
				if (GRI.GRD.TimeRemain <= 60)
				{
					if (m_CurrentBGM != CAdxManager.ECommonBGM.Battle_Last1min)
					{
						CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.Battle_Last1min, true);
						m_CurrentBGM = CAdxManager.ECommonBGM.Battle_Last1min;
					}

					// 残り60秒以下になったらSEを鳴らす。ただし一回だけ
					if (m_bPlayedLast1MinSe == false)
					{
						CMonoSingleton<CAdxManager>.Instance.PlaySE(CueId_Last1Min);
						m_bPlayedLast1MinSe = true;
					}
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Works out the local team's result, or -1 with no controller, and picks the story variant of
	/// the win or lose cut-in when a story id is set. Any other result throws. User stats and
	/// result data are built and an asynchronous save is started before the cut-in. The coroutine
	/// then waits for the cut-in, two seconds and a black fade, and finally for the save to finish.
	/// </summary>
	protected override IEnumerator WaitForGameEndCoroutine()
	{
		CUIInGameHud hud = CUIInGameHud.Current;

		hud.UIInformation.ClearMessage();
		hud.ShowDialog(CUIInGameHud.EDialog.None);

		int playerTeamId = (LocalPlayerController != null) ? LocalPlayerController.TeamId : -1;
		EBattleResult eResult = GetBattleResult(playerTeamId);

		int gameRuleId;
		int storyId;
		CSystemManager.Instance.GameConfig.GetCurrentGameRuleAndStoryID(out gameRuleId, out storyId);
		bool bIsValidGameRuleId = (gameRuleId != 0);
		bool bIsValidStoryId = (storyId != 0);

		{
			CUIInGameHud.ECutInAnim eAnim;
			switch (eResult)
			{
				case EBattleResult.Win:
					eAnim = (bIsValidStoryId == false) ? CUIInGameHud.ECutInAnim.Win : CUIInGameHud.ECutInAnim.WinStory;
					CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.Result_Win, false);
					break;
				case EBattleResult.Draw:
					eAnim = CUIInGameHud.ECutInAnim.Draw;
					CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.Result_Draw, false);
					break;
				case EBattleResult.Lose:
					eAnim = (bIsValidStoryId == false) ? CUIInGameHud.ECutInAnim.Lose : CUIInGameHud.ECutInAnim.LoseStory;
					CMonoSingleton<CAdxManager>.Instance.PlayCommonBGM(CAdxManager.ECommonBGM.Result_Lose, false);
					break;

				default:
					throw new Exception("BattleResult Invalid : " + eResult);
			}

			UpdateUserStatsData();
			GenerateResultParameter();
			OnBeforeSave();
			CSaveDataManager.Instance.SaveUserDataAsync();

			hud.PlayCutInAnimation(eAnim);
			while (hud.IsCutInAnimationEnded(eAnim) == false)
			{
				yield return null;
			}
		}

		yield return new WaitForSeconds(2.0f);

		yield return CUIManager.Instance.StaticCanvas.fadeOut(EScreenFadeType.Black);

		while (CSaveDataManager.Instance.IsUserDataProcessing)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Builds one working record per team with URD and bot definition arrays sized to that team's
	/// maximum player count. It fills those arrays either from the current story's team lists or
	/// with random bots. Finally it spawns a pawn for each filled slot, one per frame.
	/// </summary>
	protected override IEnumerator SetupCharactersCoroutine()
	{
		if (cso_AIParams == null)
		{
			cso_AIParams = CResourceManager.Instance.Load<CSO_AIParams>("ScriptableObjects/AIParams/AIParams");
		}

		// ゲームルール情報を用意.
		IGameRuleDef gameRuleDef = GameRuleDef;
		IGameRuleData gameRuleData = GRI.GRD.GameRuleData;
		CGameConfig.CGameSettings gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
		CNetworkManager netMan = CNetworkManager.Instance;
		CDataBase db = CResourceManager.Instance.DB;

		// 0/1 のチームごとに作業用データを用意.
		SSetupCharacterTeamWork[] aWorks = new SSetupCharacterTeamWork[2];
		for (int i = 0; i < aWorks.Length; i++)
		{
			int maxPlayerCount = gameRuleData.GetMaxPlayerCount(i);	// チームの最大プレイヤーインデックス.
			aWorks[i].maxPlayerCount = maxPlayerCount;

			// チームの最大プレイヤーインデックスを上限にBOTの予約数を設定する.
			aWorks[i].botReserveCount = Mathf.Min(gameRuleData.GetBotPlayerReserveCount(i), maxPlayerCount);

			// チームの最大プレイヤーインデックス数のURDの配列を用意.
			aWorks[i].aURDs = new CUserReplicationData[maxPlayerCount];
			// 保存用にBotDefも定義しておく.
			aWorks[i].aBotDefs = new IBotDef[maxPlayerCount];
		}

		// 自分が味方チームのプレイヤーなのか敵チームのプレイヤーなのかを決定する.
		int playerTeamId;
		{
			if (aWorks[0].botReserveCount < aWorks[0].maxPlayerCount)	// 味方BOT予約数 < 味方最大人数？
			{
				playerTeamId = 0;	// 自分が味方チーム.
			}
			else
			{
				playerTeamId = 1;	// 自分が敵チーム.
			}
		}

		// 自分(HumanPlayer)のDataを用意.
		CUserReplicationData urd = CSaveDataManager.Instance.UserData.CreateURD();
		urd.m_TeamId = 0;
		urd.m_TeamPlayerIndex = 0;

		urd.m_InstData.charaId = ValidateCharacterId(urd.m_InstData.charaId, urd.m_TeamId, false);
		aWorks[0].aURDs[0] = urd;
		aWorks[0].aBotDefs[0] = null;

		CStoryDef storyDef = db.GetDef<CStoryDef>(gameSettings.storyId);
		if (storyDef != null)
		{
			// プレイヤー情報を登録する.

			// 味方チーム
			{
				System.Func<int, CInGameSettings.CEntryCharacter> fnSelectEntryCharacter = null;
				System.Func<CInGameSettings.CEntryCharacter, IBotDef> fnSelectBotDef = null;

				fnSelectEntryCharacter = (memberIndex) =>
				{
					return storyDef.InGameSettings.PlayerTeam(memberIndex);
				};

				fnSelectBotDef = (entryCharacter) =>
				{
					return entryCharacter != null ? db.GetBotDef(entryCharacter.Id) : null;
				};


				int maxPlayerCount = gameRuleDef.GameRuleData.GetMaxPlayerCount(0);
				// Ally bots start at slot 1 because slot 0 holds the human. Slots whose story
				// entry has no bot definition stay empty.
				for (int i = 1; i < maxPlayerCount; i++)
				{
					// Storyで設定されたデータを取得.
					IBotDef botDef = fnSelectBotDef(fnSelectEntryCharacter(i));
					if (botDef == null) { continue; }
					SUserId botUserId = netMan.InstantiateBotUserReplicationInfo(botDef);
					CUserReplicationData urdBot = botDef.CreateURD(ref botUserId);
					urdBot.m_TeamId = 0;
					urdBot.m_TeamPlayerIndex = i;
					aWorks[0].aURDs[i] = urdBot;
					aWorks[0].aBotDefs[i] = botDef;
				}
			}

			// 敵チーム
			{
				System.Func<int, CInGameSettings.CEntryCharacter> fnSelectEntryCharacter = null;
				System.Func<CInGameSettings.CEntryCharacter, IBotDef> fnSelectBotDef = null;
				fnSelectEntryCharacter = (teamEntryIndex) =>
				{
					return storyDef.InGameSettings.EnemyTeam(teamEntryIndex);
				};

				// 2回実行することで、Storyで設定されていない枠も作成する.
				int maxPlayerCount = gameRuleDef.GameRuleData.GetMaxPlayerCount(1);	// 敵チームの最大値.
				// remainPlayer limits the total enemy bots to the capped reserve count across both
				// passes. Pass 0 fills slots that have a story entry; pass 1 fills only slots with
				// no entry, using random team 1 bots. For example, with 4 slots, reserve 3 and
				// entries at slots 0 and 2, pass 0 fills 0 and 2 and pass 1 fills slot 1.
				for (int bossPass = 0, remainPlayer = Mathf.Min(gameRuleDef.GameRuleData.GetBotPlayerReserveCount(1), maxPlayerCount); (bossPass < 2) && (0 < remainPlayer); bossPass++)
				{
					if (bossPass == 0)
					{
						fnSelectBotDef = (entryCharacter) =>
						{
							return entryCharacter != null ? db.GetBotDef(entryCharacter.Id) : null;
						};
					}
					else
					{
						fnSelectBotDef = (entryCharacter) =>
						{
							return entryCharacter == null ? db.GetBotDefRandom(gameRuleDef, 1) : null;
						};
					}

					// パス1  : ストーリで登録された相手を作る.
					// パス2  : ストーリで登録されていない相手を作る.
					for (int i = 0; i < maxPlayerCount && 0 < remainPlayer; i++)
					{
						CInGameSettings.CEntryCharacter entryCharacter = fnSelectEntryCharacter(i);
						// An entry that exists but has no bot definition yields null in both
						// passes, so that slot stays empty.
						IBotDef botDef = fnSelectBotDef(fnSelectEntryCharacter(i));
						if (botDef == null) { continue; }

						SUserId botUserId = netMan.InstantiateBotUserReplicationInfo(botDef);
						CUserReplicationData urdBot = botDef.CreateURD(ref botUserId);
						urdBot.m_TeamId = 1;
						urdBot.m_TeamPlayerIndex = i;
						aWorks[1].aURDs[i] = urdBot;
						aWorks[1].aBotDefs[i] = botDef;
						remainPlayer--;
					}
				}
			}
		}
		else
		{
			// プレイヤー情報を登録する.

			// 味方・敵ともに、BOTが入る枠の数分、テキトーにBot情報を作る.
			for (int team = 0; team < 2; team++)
			{
				// チームの最大人数とBOTの最大人数まで回す(味方ならもうひとり足す.自分が入る枠を作る)
				int maximumPlayerCount = Mathf.Min(gameRuleDef.GameRuleData.GetBotPlayerReserveCount(team), gameRuleDef.GameRuleData.GetMaxPlayerCount(team));
				if (team == 0) maximumPlayerCount = Mathf.Min(maximumPlayerCount + 1, aWorks[team].aURDs.Length);

				for (int i = 0; i < maximumPlayerCount; i++)
				{
					if (team == 0 && i == 0)
					{
						continue;
					}

					IBotDef botDef = db.GetBotDefRandom(gameRuleDef,team);

					SUserId botUserId = netMan.InstantiateBotUserReplicationInfo(botDef);
					CUserReplicationData urdBot = botDef.CreateURD(ref botUserId);
					urdBot.m_TeamId = team;
					urdBot.m_TeamPlayerIndex = i;

					// チームID・インデックスに応じてURD配列に登録する.
					aWorks[team].aURDs[i] = urdBot;

					// 勢力の0番目はHuman, 1~ はBot
					aWorks[team].aBotDefs[i] = botDef;
				}
			}
		}

		// ポーン生成.
		for (int i = 0; i < aWorks.Length; i++)
		{
			for (int urdIndex = 0; urdIndex < aWorks[i].aURDs.Length; urdIndex++)
			{
				urd = aWorks[i].aURDs[urdIndex];
				if (urd == null){continue;}

				// TeamPlayerIndexからスポーンポイントを参照する.
				CSpawnPoint spawnPoint = GetSpawnPointByTeamPlayerIndex(urd.TeamId, urd.TeamPlayerIndex);
				// Slots without a spawn point, or whose point is already used, get no pawn.
				if (spawnPoint.IsNull() || spawnPoint.IsUsed) { continue; }

				if (urd.IsBot)
				{
					UnityEngine.Debug.Log("InstantiateBotPlayerPawn");
					InstantiateBotPlayerPawn(spawnPoint, urd);
				}
				else
				{
					UnityEngine.Debug.Log("InstantiateHumanPlayerPawn");
					CPlayerPawn pawn = InstantiateHumanPlayerPawn(spawnPoint, urd);
					if (pawn.IsNull() == false)
					{
						// The human pawn's controller becomes the local controller used by the HUD
						// and result code.
						m_LocalPlayerController = pawn.GetComponent<APawnController>();
					}
				}

				// フレーム分ける.
				yield return null;
			}
		}

		// プレイヤーポーンをリストに加入.
		initPlayerPawnList();

		yield return null;
	}
}
