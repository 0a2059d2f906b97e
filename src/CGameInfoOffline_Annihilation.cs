/*
 * Runs an offline single-game mode in which the friendly side wins by bringing the enemy team's
 * score down to zero. Each counted death of a non-friendly player pawn lowers that pawn's team
 * score by one, kept within 0..MaxScore. The HUD shows MaxScore minus the enemy score as kills
 * made. Once the enemy score is zero or below, CheckAnnihilationMatchEnd sets the inherited
 * m_bMatchEnd flag and GetBattleResult reports a friendly win. Before play,
 * SetupCharactersCoroutine fills per-team slot tables from the story definition or from random
 * bots, then spawns one pawn per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//-------------------------------------------------------------------------------------------
//-------------------------------------------------------------------------------------------
//-------------------------------------------------------------------------------------------

public class CGameInfoOffline_Annihilation : AGameInfoOffline_SingleGame
{
    public CGameInfoOffline_Annihilation()
    {
    }

    //! @brief HUD의 정보를 갱신합니다.
    //! @param hud 정보를 갱신할 HUD입니다.
    protected override void InitHud(CUIInGameHud hud)
    {
        base.InitHud(hud);

        // The ready-go text comes from the current game rule data and goes to the HUD together
        // with the Annihilation rule, so this mode's intro text and layout are set up together.
        string readyGoGameModeText = SingleGameRuleExtraData.GetReadyGoGameModeText(GRI.GRD.GameRuleData);
        hud.SetupUI_WithSingleGameRule(CUIInGameHud.ESingleGameRule.Annihilation, readyGoGameModeText);

        // The clear-target counter starts at 0 out of MaxScore. From then on, UpdateHud moves only
        // the current count.
        int maxScore = GRI.GRD.GameRuleData.MaxScore;
        hud.UIClearTargetInfo.SetCount(0, maxScore);
    }

    protected override void UpdateHud(CUIInGameHud hud)
    {
        base.UpdateHud(hud);
        
        int maxScore = GRI.GRD.GameRuleData.MaxScore;
        // Kills made are read as the gap between MaxScore and the enemy's remaining score. For
        // example, with MaxScore 10 and an enemy score of 7, the HUD shows 3. ScoreKill writes
        // team scores only after clamping them to 0..MaxScore.
        int killCount = maxScore - GRI.GRD.GetScore(SingleGameRuleExtraData.EnemyTeamID);

        // If the counter widget is absent, this mode-specific update is skipped and only the base
        // update runs.
        if (hud.UIClearTargetInfo != null)
        {
            hud.UIClearTargetInfo.SetCurrentCount(killCount);
        }
    }

    //! @brief CVarBattleResult.SEntry.Result를 구하는 함수입니다.
    //! @return CVarBattleResult.SEntry.Result에 들어갈 값입니다.
    public override EBattleResult GetBattleResult(int i_TeamID)
    {
        // This is the same zero-or-below test that CheckAnnihilationMatchEnd uses, so the reported
        // result agrees with the match-end flag.
        bool isAnni = GRI.GRD.GetScore(SingleGameRuleExtraData.EnemyTeamID) <= 0;

        // The two sides always get opposite results. Any team id other than the friend or enemy id
        // throws ArgumentException.
        if (i_TeamID == SingleGameRuleExtraData.FriendTeamID)
        {
            return isAnni ? EBattleResult.WIN : EBattleResult.LOSE;
        }
        else if (i_TeamID == SingleGameRuleExtraData.EnemyTeamID)
        {
            return isAnni ? EBattleResult.LOSE : EBattleResult.WIN;
        }

        throw new ArgumentException("GetBattleResult i_TeamID invalid: " + i_TeamID);
    }

    //! @brief Target(대상) Pawn 여부를 판단합니다.
    public override bool IsTargetPawn(APawn i_Pawn, bool isScoreCheck = false)
    {
        // Only player pawns count as targets. Field objects and other non-player pawns return
        // false, and so do player pawns on any team but the enemy's.
        CPlayerPawn playerPawn = i_Pawn as CPlayerPawn;
        if (playerPawn == null)
            return false;

        if (playerPawn.TeamId != SingleGameRuleExtraData.EnemyTeamID)
            return false;

        return true;
    }
    
    //-----------------------------------------------------------------------------------------
	// Event function

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}

	protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	//-----------------------------------------------------------------------------------------
	// Private function

    private int ClampKillCount(int i_Count)
    {
        // Clamps into 0..MaxScore. With MaxScore 10, -1 becomes 0 and 12 becomes 10, so killing on
        // a team already at 0 cannot push its score negative.
        if (i_Count < 0)
            return 0;

        if (i_Count > GRI.GRD.GameRuleData.MaxScore)
            return GRI.GRD.GameRuleData.MaxScore;

        return i_Count;
    }
    //-----------------------------------------------------------------------------------------


    //-----------------------------------------------------------------------------------------
	// Protected function

	//! @brief 리스폰을 허용할 지 여부를 확인합니다.
	//! @param i_Pawn Pawn 객체.
	//! @return 리스폰을 허용하는 지 여부.
	public override bool CanRespawn(APawn i_Pawn)
	{
		// A refusal from the base rules always wins. This mode can only add further refusals.
		if (!base.CanRespawn(i_Pawn))
			return false;

		//! 작전에 따른 리스폰 규칙
		CPlayerPawn playerPawn = i_Pawn as CPlayerPawn;
		if (!CObjectExtension.IsNull(playerPawn))
		{
			// Friendly human pawns never respawn here. Friendly bots, enemy pawns and non-player
			// pawns keep whatever the base allowed.
			if (CheckPlayerFriendPawn(playerPawn))
			{
				//! [친구] Human만 리스폰 불가
				if (!playerPawn.PRI.PRD.IsBot)
					return false;
			}
		}

		return true;
	}

	//! @brief 행동불능 판정을 받아들일지 여부를 확인합니다.
	//! @param i_Downed 행동불능 대상.
	//! @param i_Info 대상 피격 정보.
	//! @return 행동불능 판정을 받아들이는 지 여부.
	public override bool CanDowned(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
	{
		// The base rules are checked first, and any refusal there stands.
		if (!base.CanDowned(i_Downed, ref i_Info))
			return false;

		//! 작전에 따른 다운 규칙
		CPlayerPawn playerPawn = i_Downed as CPlayerPawn;
		if (!CObjectExtension.IsNull(playerPawn))
		{
			// Friendly player pawns, human or bot, can be downed. Enemy player pawns are always
			// refused. Pawns that are not CPlayerPawn keep the base answer.
			if (CheckPlayerFriendPawn(playerPawn))
			{
				//! [친구] Player/Bot 모두 다운 가능
			}
			else
			{
				//! [적] Player/Bot 모두 다운 불가
				return false;
			}
		}

		return true;
	}

	//! @brief 행동불능에 대한 점수를 계산합니다.
	//! @param i_Downed 행동불능 대상.
	//! @param i_Info 대상 피격 정보.
	protected override void ScoreDown(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
	{
		// Downs that happen while the match is not in progress change no statistics.
		if (!IsMatchInProgress)
			return;
		
		APawn instigatorPawn = i_Info.instigatorPawn;
		APawn downedPawn = i_Downed as APawn;

		EKilledObjectType killedObjectType;
		bool isIgnore;
		int qScoreDelta;
		// CheckDownScore decides whether this down counts and how many points it is worth. An
		// ignored down leaves every counter untouched.
		CheckDownScore(i_Downed, ref i_Info, out killedObjectType, out isIgnore, out qScoreDelta);
		if (isIgnore)
			return;

		// The instigator and the downed side are handled separately. Either update is skipped when
		// its pawn or its PRI is null, so a down with no instigator still counts for the victim.
		CPawnReplicationInfo instigatorPRI = CObjectExtension.IsNull(instigatorPawn) ? null : instigatorPawn.PRI;
		if (!CObjectExtension.IsNull(instigatorPRI))
		{
			// The instigator gains one down and qScoreDelta points. The downed pawn gains one
			// downed count below.
			instigatorPRI.SetDownCount(ENetTargets.Local, instigatorPRI.PRD.DownCount + 1);
			instigatorPRI.SetScore(ENetTargets.Local, instigatorPRI.PRD.Score + qScoreDelta);
		}

		CPawnReplicationInfo downedPRI = CObjectExtension.IsNull(downedPawn) ? null : downedPawn.PRI;
		if (!CObjectExtension.IsNull(downedPRI))
		{
			downedPRI.SetDownedCount(ENetTargets.Local, downedPRI.PRD.DownedCount + 1);
		}
	}

	//! @brief Killed에 대한 점수를 계산합니다.
	//! @param i_Killed Kill 대상.
	//! @param i_Info 대상 피격 정보.
	protected override void ScoreKill(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
	{
		// Kills outside the in-progress state change neither statistics nor team scores.
		if (!IsMatchInProgress)
			return;

		APawn instigatorPawn = i_Info.instigatorPawn;
		ITeamObject killedTeamObject = i_Killed as ITeamObject;
		// Objects that are not ITeamObject get team id -1. The id is only used in the point logic
		// below.
		int killedTeamID = CObjectExtension.IsNull(killedTeamObject) ? -1 : killedTeamObject.TeamId;
		APawn killedPawn = i_Killed as APawn;
		

		EKilledObjectType killedObjectType;
		bool isIgnore;
		int qScoreDelta;
		// CheckKillScore classifies the victim and gives the score delta. An ignored kill returns
		// before the point logic, so it never moves a team score toward annihilation.
		CheckKillScore(i_Killed, ref i_Info, out killedObjectType, out isIgnore, out qScoreDelta);
		if (isIgnore)
			return;
		
		CPawnReplicationInfo instigatorPRI = instigatorPawn == null ? null : instigatorPawn.PRI;
		if (instigatorPRI != null)
		{
			// Kills of human and bot players feed the player-kill counters, and field-object kills
			// feed the field-object counters. Any other type earns only the score delta.
			if (killedObjectType == EKilledObjectType.HumanPlayer || killedObjectType == EKilledObjectType.BotPlayer)
			{
				instigatorPRI.SetPlayerKillCount(ENetTargets.Local, instigatorPRI.PRD.PlayerKillCount + 1);

				// The streak grows by one and the best streak becomes the larger of the two. A
				// streak of 2 with a best of 4 becomes 3 and 4; a streak of 4 with a best of 4
				// becomes 5 and 5.
				int killCountContinuous = instigatorPRI.PRD.PlayerKillCountContinuous + 1;
				int killCountContinuousMax = System.Math.Max(killCountContinuous, instigatorPRI.PRD.PlayerKillCountContinuousMax);
				instigatorPRI.SetPlayerKillCountContinuous(ENetTargets.Local, killCountContinuous, killCountContinuousMax);

				if (i_Info.eDamageAttrs.HasFlag(EDamageAttr.Humanoid_Head))
				{
					instigatorPRI.SetPlayerKillCountHeadShot(ENetTargets.Local, instigatorPRI.PRD.PlayerKillCountHeadShot + 1);
				}

				IWeaponDef weaponDef = CResourceManager.Instance.DB.GetWeaponDef(i_Info.weaponId);
				// When no weapon def is found for the weapon id, the kill is tallied under
				// EWeaponType.Unknown.
				EWeaponType eWeaponType = CObjectExtension.IsNull(weaponDef) ? EWeaponType.Unknown : weaponDef.WeaponType;
				instigatorPRI.SetPlayerKillCountWeaponType(ENetTargets.Local, eWeaponType, instigatorPRI.PRD.GetPlayerKillCountWeaponType(eWeaponType) + 1);

				// A kill carrying the mine flag or the in-cloaking flag also counts as a
				// class-skill kill. It is counted once even when both flags are set.
				if (i_Info.eDamageAttrs.HasFlag(EDamageAttr.Flag_Mine) || i_Info.eDamageAttrs.HasFlag(EDamageAttr.Flag_InCloaking))
				{
					instigatorPRI.SetClassSkillKillCount(ENetTargets.Local, instigatorPRI.PRD.ClassSkillKillCount + 1);
				}
			}
			else if (killedObjectType == EKilledObjectType.FieldObject)
			{
				instigatorPRI.SetFieldObjectKillCount(ENetTargets.Local, instigatorPRI.PRD.FieldObjectKillCount + 1);

				CFieldObject fieldObject = killedPawn as CFieldObject;
				// A killed object that is not a CFieldObject is tallied under
				// EFieldObjectType.Unknown.
				EFieldObjectType eFieldObjectType = CObjectExtension.IsNull(fieldObject) ? EFieldObjectType.Unknown : fieldObject.ObjectType;
				instigatorPRI.SetFieldObjectKillCountFObjType(ENetTargets.Local, eFieldObjectType, instigatorPRI.PRD.GetFieldObjectKillCountFObjType(eFieldObjectType) + 1);
			}

			// The score delta is added for every counted kill, including kinds matched by neither
			// branch above.
			instigatorPRI.SetScore(ENetTargets.Local, instigatorPRI.PRD.Score + qScoreDelta);
		}

		CPawnReplicationInfo killedPRI = killedPawn == null ? null : killedPawn.PRI;
		if (killedPRI != null)
		{
			// The victim gains a death, and its current streak drops to 0 while its best streak is
			// kept.
			killedPRI.SetDeathCount(ENetTargets.Local, killedPRI.PRD.DeathCount + 1);

			killedPRI.SetPlayerKillCountContinuous(ENetTargets.Local, 0, killedPRI.PRD.PlayerKillCountContinuousMax);
		}

		#region POINT LOGIC

		// Team score drops only for player pawns that CheckPlayerFriendPawn does not treat as
		// friendly. Field objects and friendly deaths leave team scores alone.
		if (killedPRI != null)
		{
			CPlayerPawn killedPlayerPawn = killedPawn as CPlayerPawn;
			if (!CObjectExtension.IsNull(killedPlayerPawn) && !this.CheckPlayerFriendPawn(killedPlayerPawn))
			{
				// For example, a team score of 3 becomes 2 and is written. A score of 0 gives
				// ClampKillCount(-1) = 0, which equals the current value, so nothing is written.
				int clampedScore = ClampKillCount(GRI.GRD.GetScore(killedTeamID) - 1);
				if (clampedScore != GRI.GRD.GetScore(killedTeamID))
					GRI.SetScore(ENetTargets.Local, killedTeamID, clampedScore);


				// The end check runs after every counted non-friendly player death, even when the
				// score did not change, so a team already at 0 still sets the flag.
				CheckAnnihilationMatchEnd();
			}
		}

		#endregion
	}
    protected void CheckAnnihilationMatchEnd()
    {
        // The flag is only ever set here, never cleared. The test reads the enemy team's score,
        // not the id of the team that lost the pawn.
        if (GRI.GRD.GetScore(SingleGameRuleExtraData.EnemyTeamID) <= 0)
            m_bMatchEnd = true;
    }

    //! @brief 캐릭터들의 세팅을 수행하는 코루틴
    protected override IEnumerator SetupCharactersCoroutine()
    {
        // The AI parameters are loaded only when none are held yet, and are then reused by later
        // runs.
        if (cso_AIParams == null)
        {
            cso_AIParams = CResourceManager.Instance.Load<CSO_AIParams>("ScriptableObjects/AIParams/AIParams");
        }

        IGameRuleDef gameRuleDef = this.GameRuleDef;
        IGameRuleData gameRuleData = this.GRI.GRD.GameRuleData;
        CGameConfig.CGameSettings gameSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
        CNetworkManager netMan = CNetworkManager.Instance;
        CDataBase db = CResourceManager.Instance.DB;

        // Index i is passed as the team id. Each team's slot arrays are sized to its max player
        // count, and its bot reserve is capped at that count; a reserve of 6 with a max of 4
        // becomes 4.
        SSetupCharacterTeamWork[] aWorks = new SSetupCharacterTeamWork[2];
        for (int i = 0; i < aWorks.Length; ++i)
        {
            int maxPlayerCount = gameRuleData.GetMaxPlayerCount(i);
            aWorks[i].maxPlayerCount = maxPlayerCount;
            aWorks[i].botReserveCount = Mathf.Min(gameRuleData.GetBotPlayerReserveCount(i), maxPlayerCount);
            aWorks[i].aURDs = new CUserReplicationData[maxPlayerCount];
            aWorks[i].aBotDefs = new IBotDef[maxPlayerCount];
        }

        int playerTeamId;
        if (aWorks[0].botReserveCount < aWorks[0].maxPlayerCount)
            playerTeamId = EGameRuleData.TEAM_ID_FRIEND;
        else
            playerTeamId = EGameRuleData.TEAM_ID_BANDIT;

        // 플레이어 설정
        CUserReplicationData urd = CSaveDataManager.Instance.UserData.CreateURD();
        // The local player is always placed on the friendly team at slot 0, and its character id
        // is passed through ValidateCharacterId for that team.
        urd.m_TeamId = EGameRuleData.TEAM_ID_FRIEND;
        urd.m_TeamPlayerIndex = 0; //! 플레이어는 무조건 0
        urd.m_InstData.charaId = this.ValidateCharacterId(urd.m_InstData.charaId, urd.m_TeamId);
        aWorks[0].aURDs[0] = urd;
        aWorks[0].aBotDefs[0] = null; //! 플레이어는 무조건 null

        // 아군 설정
        CStoryDef storyDef = db.GetDef<CStoryDef>(gameSettings.storyId);
        // When the configured story id resolves to a story definition, both rosters come from it.
        // Otherwise both are filled with random bots.
        if (storyDef != null)
        {
            Func<int, CInGameSettings.CEntryCharacter> getEntryCharacter = delegate(int memberIndex) { return storyDef.InGameSettings.PlayerTeam(memberIndex); };
            Func<CInGameSettings.CEntryCharacter, IBotDef> getBotDef =
                delegate (CInGameSettings.CEntryCharacter entryCharacter)
                {
                    if (entryCharacter == null) return null;
                    return db.GetBotDef(entryCharacter.Id);
                };

            // 아군
            {
                int maxPlayerCount = gameRuleDef.GameRuleData.GetMaxPlayerCount(EGameRuleData.TEAM_ID_FRIEND);
                //! 호스트(플레이어)는 0으로 순번 지정되어 있음
                for (int memberIndex = 1; memberIndex < maxPlayerCount; ++memberIndex)
                {
                    IBotDef botDef = getBotDef(getEntryCharacter(memberIndex));
                    if (botDef == null) continue;

                    // Each bot gets a user id from the network manager and a URD built from its
                    // def. The team and slot index stamped on the URD later select its spawn
                    // point.
                    SUserId userId = netMan.InstantiateBotUserReplicationInfo(botDef, 0);
                    CUserReplicationData instBotUrd = botDef.CreateURD(ref userId);
                    instBotUrd.m_TeamId = EGameRuleData.TEAM_ID_FRIEND;
                    instBotUrd.m_TeamPlayerIndex = memberIndex;
                    aWorks[(int)ETeamId.Friend].aURDs[memberIndex] = instBotUrd;
                    aWorks[(int)ETeamId.Friend].aBotDefs[memberIndex] = botDef;
                }
            }

            // 적군
            {
                // The shared getter now points at the enemy list. The friendly loop has already
                // finished, so reassigning it does not affect that loop.
                getEntryCharacter = delegate(int memberIndex) { return storyDef.InGameSettings.EnemyTeam(memberIndex); };

                // 적군
                int maxPlayerCount = gameRuleDef.GameRuleData.GetMaxPlayerCount(EGameRuleData.TEAM_ID_BANDIT);
                int botReserveCount = Mathf.Min(gameRuleDef.GameRuleData.GetBotPlayerReserveCount(EGameRuleData.TEAM_ID_BANDIT), maxPlayerCount);
                // Pass 0 places the enemies listed in the story. Pass 1 fills only the indexes the
                // story left empty, using random bots. Each bot placed uses up one of the reserve.
                for (int setCount = 0; setCount < 2 && botReserveCount > 0; ++setCount)
                {
                    if (setCount == 0)
                    {
                        getBotDef =
                            delegate (CInGameSettings.CEntryCharacter entryCharacter)
                            {
                                if (entryCharacter == null) return null;
                                return db.GetBotDef(entryCharacter.Id);
                            };
                    }
                    else
                    {
                        getBotDef =
                            delegate (CInGameSettings.CEntryCharacter entryCharacter)
                            {
                                // Pass 1 passes over any slot that has a story entry. A listed
                                // slot that produced no bot in pass 0 stays empty rather than
                                // getting a random bot.
                                if (entryCharacter != null) return null;
                                return db.GetBotDefRandom(gameRuleDef, EGameRuleData.TEAM_ID_BANDIT);
                            };
                    }

                    for (int memberIndex = 0; memberIndex < maxPlayerCount && botReserveCount > 0; ++memberIndex)
                    {
                        CInGameSettings.CEntryCharacter entryCharacter = getEntryCharacter(memberIndex);

                        IBotDef botDef = getBotDef(getEntryCharacter(memberIndex));
                        if (botDef == null) continue;

                        SUserId userId = netMan.InstantiateBotUserReplicationInfo(botDef, 0);
                        CUserReplicationData instBotUrd = botDef.CreateURD(ref userId);
                        instBotUrd.m_TeamId = EGameRuleData.TEAM_ID_BANDIT;
                        instBotUrd.m_TeamPlayerIndex = memberIndex;
                        aWorks[(int)ETeamId.Bandit].aURDs[memberIndex] = instBotUrd;
                        aWorks[(int)ETeamId.Bandit].aBotDefs[memberIndex] = botDef;
                        --botReserveCount;
                    }
                }
            }
        }
        else
        {
            // 아군
            {
                int maxPlayerCount = gameRuleDef.GameRuleData.GetMaxPlayerCount(EGameRuleData.TEAM_ID_FRIEND);
                int botReserveCount = Mathf.Min(gameRuleDef.GameRuleData.GetBotPlayerReserveCount(EGameRuleData.TEAM_ID_FRIEND), maxPlayerCount);
                //! 호스트(플레이어)는 0으로 순번 지정되어 있음
                for (int memberIndex = 1; memberIndex < botReserveCount + 1 && memberIndex < maxPlayerCount; ++memberIndex)
                {
                    IBotDef botDef = db.GetBotDefRandom(gameRuleDef, EGameRuleData.TEAM_ID_FRIEND);
                    SUserId userId = netMan.InstantiateBotUserReplicationInfo(botDef, 0);
                    CUserReplicationData instBotUrd = botDef.CreateURD(ref userId);
                    instBotUrd.m_TeamId = EGameRuleData.TEAM_ID_FRIEND;
                    instBotUrd.m_TeamPlayerIndex = memberIndex;
                    aWorks[(int)ETeamId.Friend].aURDs[memberIndex] = instBotUrd;
                    aWorks[(int)ETeamId.Friend].aBotDefs[memberIndex] = botDef;
                }
            }

            // 적군
            {
                int maxPlayerCount = gameRuleDef.GameRuleData.GetMaxPlayerCount(EGameRuleData.TEAM_ID_BANDIT);
                int botReserveCount = Mathf.Min(gameRuleDef.GameRuleData.GetBotPlayerReserveCount(EGameRuleData.TEAM_ID_BANDIT), maxPlayerCount);
                // Random enemies start at slot 0, since no player sits on this team. The reserve
                // was already capped at the max, so every index is in range.
                for (int memberIndex = 0; memberIndex < botReserveCount; ++memberIndex)
                {
                    IBotDef botDef = db.GetBotDefRandom(gameRuleDef, EGameRuleData.TEAM_ID_BANDIT);
                    SUserId userId = netMan.InstantiateBotUserReplicationInfo(botDef, 0);
                    CUserReplicationData instBotUrd = botDef.CreateURD(ref userId);
                    instBotUrd.m_TeamId = EGameRuleData.TEAM_ID_BANDIT;
                    instBotUrd.m_TeamPlayerIndex = memberIndex;
                    aWorks[(int)ETeamId.Bandit].aURDs[memberIndex] = instBotUrd;
                    aWorks[(int)ETeamId.Bandit].aBotDefs[memberIndex] = botDef;
                }
            }
        }

        // 캐릭터(팀) 웍스 순서대로 캐릭터 생성하기
        for (int iTeam = 0; iTeam < aWorks.Length; ++iTeam)
        {
            // Pawns spawn table by table, in slot order within each team.
            for (int iTeamMember = 0; iTeamMember < aWorks[iTeam].aURDs.Length; ++iTeamMember)
            {
                urd = aWorks[iTeam].aURDs[iTeamMember];
                if (urd == null) continue;

                // A URD whose spawn point is missing or already used gets no pawn, and no error is
                // raised.
                CSpawnPoint point = GetSpawnPointByTeamPlayerIndex(urd.TeamId, urd.TeamPlayerIndex);
                if (CObjectExtension.IsNull(point) || point.IsUsed)
                    continue;

                if (urd.IsBot)
                {
                    Debug.Log("InstantiateBotPlayerPawn");
                    InstantiateBotPlayerPawn(point, urd);
                }
                else
                {
                    Debug.Log("InstantiateHumanPlayerPawn");
                    // Only a human pawn sets m_LocalPlayerController, using the APawnController
                    // component on that pawn.
                    CPlayerPawn playerPawn = InstantiateHumanPlayerPawn(point, urd);
                    if (!CObjectExtension.IsNull(playerPawn))
                    {
                        m_LocalPlayerController = playerPawn.GetComponent<APawnController>();
                    }
                }

                // The coroutine yields after each spawned pawn, so one pawn appears per frame.
                // Skipped slots do not yield.
                yield return null;
            }
        }

        // The player pawn list is built only after every slot has been tried.
        initPlayerPawnList();

        yield return null;
    }
	
	//-----------------------------------------------------------------------------------------
}
