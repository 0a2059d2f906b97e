
/*
 * Runs an offline single-player demolition match. The side counted as the player's friend wins
 * once every non-friendly demolition target in the scene has been destroyed.
 * GetDemolitionTargetCount rescans the scene objects on every call and feeds the HUD counter, the
 * win/lose verdict and the end-of-match check, so no target count is kept between calls. ScoreKill
 * and ScoreDown update the replicated stats of the instigator and the victim, and a kill on a
 * non-friendly object sets the match-end flag once the counts match. The setup coroutine fills
 * per-team slot arrays with the local player and bots, taken from a story definition when one
 * exists or chosen at random otherwise, then spawns one pawn per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


////////////////////////////////////////////////////////////////////////////////
#region CGameInfoOffline_Demolition

public class CGameInfoOffline_Demolition : AGameInfoOffline_SingleGame
{
	////////////////////////////////////////////////////////////////////////////////
	#region Methods

	public CGameInfoOffline_Demolition() { }

	/// <summary>
	/// Switches the HUD into demolition mode with the rule's title text and seeds the target
	/// counter with destroyed versus total before the first update.
	/// </summary>
	protected override void InitHud(CUIInGameHud hud)
	{
		base.InitHud(hud);

		// Single 용 Hud
		string szTitle = SingleGameRuleExtraData.GetReadyGoGameModeText(GRI.GRD.GameRuleData);
		hud.SetupUI_WithSingleGameRule(CUIInGameHud.ESingleGameRule.Demolition, szTitle);

		// targetInfo
		int nCountAll, nCountDestroy;
		this.GetDemolitionTargetCount(out nCountAll, out nCountDestroy);
		hud.UIClearTargetInfo.SetCount(nCountDestroy, nCountAll);
	}

	/// <summary>
	/// Recounts targets on every HUD update, because a destroyed target is only noticed by
	/// rescanning the scene objects. The counter is skipped when the HUD has no target-info widget.
	/// </summary>
	protected override void UpdateHud(CUIInGameHud hud)
	{
		base.UpdateHud(hud);

		// targetInfo
		if (null != hud.UIClearTargetInfo)
		{
			int nCountAll, nCountDestroy;
			this.GetDemolitionTargetCount(out nCountAll, out nCountDestroy);
			hud.UIClearTargetInfo.SetCount(nCountDestroy, nCountAll);
		}
	}

	// 승리, 패배 판정
	public override EBattleResult GetBattleResult(int i_TeamID)
	{
		int nCountAll, nCountDestroy;
		this.GetDemolitionTargetCount(out nCountAll, out nCountDestroy);
		// With 3 targets of which 3 are destroyed, the match counts as ended. With no targets at
		// all, both counts are 0 and the match also counts as ended.
		bool bMatchEnd = (nCountDestroy == nCountAll);


		// The result is mirrored: when all targets are down the friend team gets Win and the enemy
		// team gets Lose; otherwise the enemy team wins.
		if (i_TeamID == SingleGameRuleExtraData.FriendTeamID)
		{
			// 내 팀
			return bMatchEnd ? EBattleResult.Win : EBattleResult.Lose;
		}
		else if (i_TeamID ==  SingleGameRuleExtraData.EnemyTeamID)
		{
			// 적 팀
			return bMatchEnd ? EBattleResult.Lose : EBattleResult.Win;
		}

		// Any team ID other than the two configured IDs is rejected here.
		throw new ArgumentException( "GetBattleResult i_TeamID invalid: " + i_TeamID);
	}

	// 파괴 대상 여부
	public override bool IsTargetPawn(APawn i_Pawn, bool isScoreCheck = false)
	{
		// Outside a score check, a pawn that is no longer alive is never a target. With
		// isScoreCheck set, dead pawns still qualify, so destroyed targets stay in the totals.
		if (i_Pawn.AliveState != EAliveState.Alive && false == isScoreCheck)
		{
			return false;
		}

		return SingleGameRuleExtraData.CheckDemolitionTargetFieldObject(i_Pawn);
	}

	#region MonoBehaviour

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

	#endregion

	#region APawnController Virtual Methods

	/// <summary>
	/// The base rule runs first and can veto. On top of it, a non-bot player pawn on the friendly
	/// side may not respawn, while bots and other pawns follow the base rule.
	/// </summary>
	public override bool CanRespawn(APawn i_Pawn)
	{
		if (false == base.CanRespawn(i_Pawn))
		{
			return false;
		}

		// 4 스토리 모드인 경우 플레이어는 부활 x
		CPlayerPawn playerPawn = i_Pawn as CPlayerPawn;
		if (null != playerPawn &&
			this.CheckPlayerFriendPawn(playerPawn) &&
			false == playerPawn.PRI.PRD.IsBot)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// After the base check, player pawns that are not on the player's friendly side are kept out
	/// of the downed state. Friendly players and non-player objects keep the base result.
	/// </summary>
	public override bool CanDowned(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
	{
		if (false == base.CanDowned(i_Downed, ref i_Info))
		{
			return false;
		}

		// 다운 판정에서 제외 : 4 스토리
		CPlayerPawn playerPawn = i_Downed as CPlayerPawn;
		if (null != playerPawn)
		{
			if (false == this.CheckPlayerFriendPawn(playerPawn))
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Does nothing once the match is no longer in progress. CheckDownScore decides whether the
	/// down counts and how many points it is worth.
	/// </summary>
	protected override void ScoreDown(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
	{
		if (false == IsMatchInProgress)
		{
			return;
		}

		APawn instigatorPawn = i_Info.instigatorPawn;
		APawn downedPawn = i_Downed as APawn;

		EKilledObjectType eKilledObjectType;
		bool bIngoreScore;
		int addScore;
		this.CheckDownScore(i_Downed, ref i_Info, out eKilledObjectType, out bIngoreScore, out addScore);
		if (bIngoreScore)
		{
			return;
		}

		// Down count
		CPawnReplicationInfo instigatorPRI = null == instigatorPawn ? null : instigatorPawn.PRI;
		if (null != instigatorPRI)
		{
			// The instigator gets one more down plus the score from CheckDownScore, and the victim
			// gets one more downed count. Either side is skipped when it has no replication info.
			instigatorPRI.SetDownCount(ENetTargets.Local, instigatorPRI.PRD.DownCount + 1);
			instigatorPRI.SetScore(ENetTargets.Local, instigatorPRI.PRD.Score + addScore);
		}

		// Downed count
		CPawnReplicationInfo downedPRI = null == downedPawn ? null : downedPawn.PRI;
		if (null != downedPRI)
		{
			downedPRI.SetDownedCount(ENetTargets.Local, downedPRI.PRD.DownedCount + 1);
		}
	}

	protected override void ScoreKill(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
	{
		if (false == IsMatchInProgress)
		{
			return;
		}

		APawn instigatorPawn = i_Info.instigatorPawn;
		APawn killedPawn = i_Killed as APawn;

		EKilledObjectType eKilledObjectType;
		bool bIngoreScore;
		int addScore;
		// CheckKillScore classifies the killed object and supplies the score. When it flags the
		// kill as ignored, nothing is recorded and the match-end check is skipped as well.
		this.CheckKillScore(i_Killed, ref i_Info, out eKilledObjectType, out bIngoreScore, out addScore);
		if (bIngoreScore)
		{
			return;
		}

		// Kill & Death count Pawn(Player, Bot)
		CPawnReplicationInfo instigatorPRI = null == instigatorPawn ? null : instigatorPawn.PRI;
		if (null != instigatorPRI)
		{
			// PlayerKillCount
			if(eKilledObjectType == EKilledObjectType.HumanPlayer || eKilledObjectType == EKilledObjectType.BotPlayer)
            {
				// PlayerKillCount
				instigatorPRI.SetPlayerKillCount(ENetTargets.Local, instigatorPRI.PRD.PlayerKillCount + 1);

                // PlayerKillCountContinuous
                int nContinuous = instigatorPRI.PRD.PlayerKillCountContinuous + 1;
                // The streak grows by one, and the best streak is kept as the larger of the new
                // streak and the stored maximum. For example, a streak of 4 with a stored max of 6
                // keeps 6.
                int nContinuousMax = Math.Max(nContinuous, instigatorPRI.PRD.PlayerKillCountContinuousMax);
                instigatorPRI.SetPlayerKillCountContinuous(ENetTargets.Local, nContinuous, nContinuousMax);

                // PlayerKillCountHeadShot
                if (i_Info.eDamageAttrs.HasFlag(EDamageAttr.Humanoid_Head))
                {
                    instigatorPRI.SetPlayerKillCountHeadShot(ENetTargets.Local, instigatorPRI.PRD.PlayerKillCountHeadShot + 1);
                }

                // PlayerKillCountWeaponType
                IWeaponDef weaponDef = CMonoSingleton<CResourceManager>.Instance.DB.GetWeaponDef(i_Info.weaponId);
                // A weapon ID with no definition is tallied under the Unknown weapon type.
                EWeaponType eWeaponType = null == weaponDef ? EWeaponType.Unknown : weaponDef.WeaponType;
                instigatorPRI.SetPlayerKillCountWeaponType(ENetTargets.Local, eWeaponType, instigatorPRI.PRD.GetPlayerKillCountWeaponType(eWeaponType) + 1);

                // ClassSkillKillCount
                if (i_Info.eDamageAttrs.HasFlag(EDamageAttr.Flag_Mine) || i_Info.eDamageAttrs.HasFlag(EDamageAttr.Flag_InCloaking))
                {
                    // Kills that carry the mine or cloaking damage flag also count as class skill
                    // kills.
                    instigatorPRI.SetClassSkillKillCount(ENetTargets.Local, instigatorPRI.PRD.ClassSkillKillCount + 1);
                }
            }
            else if(eKilledObjectType == EKilledObjectType.FieldObject)
            {
                // FieldObjectKillCount
                instigatorPRI.SetFieldObjectKillCount(ENetTargets.Local, instigatorPRI.PRD.FieldObjectKillCount + 1);

                // FieldObjectKillCountFObjType
                CFieldObject fieldObject = killedPawn as CFieldObject;
                // The per-type tally falls back to Unknown when the killed object is not a
                // CFieldObject.
                EFieldObjectType eFObjType = null == fieldObject ? EFieldObjectType.Unknown : fieldObject.ObjectType;
                instigatorPRI.SetFieldObjectKillCountFObjType(ENetTargets.Local, eFObjType, instigatorPRI.PRD.GetFieldObjectKillCountFObjType(eFObjType) + 1);
            }
			// The score is added for any kill classification, including kinds that get no per-type
			// counter.
			instigatorPRI.SetScore(ENetTargets.Local, instigatorPRI.PRD.Score + addScore);
		}

		// The victim's death count rises by one, and its current kill streak resets to 0 while its
		// best streak is kept.
		CPawnReplicationInfo killedPRI = null == killedPawn ? null : killedPawn.PRI;
		if (null != killedPRI)
		{
			// DeathCount
			killedPRI.SetDeathCount(ENetTargets.Local, killedPRI.PRD.DeathCount + 1);

			// PlayerKillCountContinuous
			killedPRI.SetPlayerKillCountContinuous(ENetTargets.Local, 0, killedPRI.PRD.PlayerKillCountContinuousMax);
		}
		
		// Only kills of non-friendly objects can finish the match, since only those can change the
		// destroyed count.
		if (false == CheckPlayerFriend(killedPawn))
        {
			CheckDemolitionMatchEnd();
		}
	}

	/// <summary>
	/// Sets m_bMatchEnd when every counted target is destroyed; this method never clears the flag.
	/// </summary>
	protected void CheckDemolitionMatchEnd()
    {
		int nCountAll, nCountDestroy;
		this.GetDemolitionTargetCount(out nCountAll, out nCountDestroy);

		if (nCountDestroy == nCountAll)
		{
			// bMatchEnd
			m_bMatchEnd = true;

			return;
		}
	}

	/// <summary>
	/// Both counts start at 0 and are rebuilt on every call by walking SceneObjects.
	/// </summary>
	private void GetDemolitionTargetCount(out int o_CountAll, out int o_CountDestroy)
	{
		o_CountAll = 0;
		o_CountDestroy = 0;

		foreach (ISceneObject sceneObject in SceneObjects)
		{
			// 팀 오브젝트가 아니거나 아군인 경우는 제외
			ITeamObject teamObj = sceneObject as ITeamObject;
			// Objects without a team, and objects friendly to the player, are never counted.
			if (CObjectExtension.IsNull(teamObj))
			{
				continue;
			}
			if (this.CheckPlayerFriend(teamObj))
			{
				continue;
			}

			// 파괴 대상 오브젝트가 아니면 제외
			if (false == this.IsTargetPawn(sceneObject as APawn, true))
			{
				continue;
			}
			// Every target is counted in the total whether alive or not. It is also counted as
			// destroyed once its alive state is anything other than Alive.
			++o_CountAll;

			// 한번 파괴된 오브젝트
			APawn pawn = sceneObject as APawn;
			if (pawn.AliveState != EAliveState.Alive)
			{
				++o_CountDestroy;
			}
		}
	}

	#endregion

	/// <summary>
	/// Builds one work record for each of the two teams and fills their slot arrays with
	/// replication data and bot definitions. It then spawns a pawn for every filled slot.
	/// </summary>
	protected override System.Collections.IEnumerator SetupCharactersCoroutine()
    {
		if (null == cso_AIParams)
        {
			cso_AIParams = CMonoSingleton<CResourceManager>.Instance.Load<CSO_AIParams>("ScriptableObjects/AIParams/AIParams");
		}

		IGameRuleDef gameRuleDef = GameRuleDef;
        IGameRuleData gameRuleData = GRI.GRD.GameRuleData;
		CGameConfig.CGameSettings gameSettings = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings;

		CNetworkManager netMan = CMonoSingleton<CNetworkManager>.Instance;
		CDataBase db = CMonoSingleton<CResourceManager>.Instance.DB;

		// Team별 작업 준비
		CGameInfoOffline.SSetupCharacterTeamWork[] aWorks = new CGameInfoOffline.SSetupCharacterTeamWork[2];
		for (int i = 0; i < aWorks.Length; i++)
		{
			int maxPlayerCount = gameRuleData.GetMaxPlayerCount(i);
			aWorks[i].maxPlayerCount = maxPlayerCount;
			// The bot reserve is clamped to the team size, so a reserve of 5 on a 4-slot team
			// becomes 4.
			aWorks[i].botReserveCount = Mathf.Min(gameRuleData.GetBotPlayerReserveCount(i), maxPlayerCount);
			aWorks[i].aURDs = new CUserReplicationData[maxPlayerCount];
			aWorks[i].aBotDefs = new IBotDef[maxPlayerCount];
		}

		// Player는 BotReserveCount < MaxPlayerCount인 팀에 위치.
		int playerTeamId;
		if (aWorks[(int)CGameInfoOffline.TEAM_ID.PLAYER].botReserveCount < aWorks[(int)CGameInfoOffline.TEAM_ID.PLAYER].maxPlayerCount)
		{
			playerTeamId = (int)CGameInfoOffline.TEAM_ID.PLAYER;
		}
		else
		{
			playerTeamId = (int)CGameInfoOffline.TEAM_ID.ENEMY;
		}

		// Player 생성. PlayerTeam[0]
		CUserReplicationData URD = CMonoSingleton<CSaveDataManager>.Instance.UserData.CreateURD();
		// The local player always takes slot 0 of the player team, and its character ID is passed
		// through ValidateCharacterId for that team.
		URD.m_TeamId = (int)CGameInfoOffline.TEAM_ID.PLAYER;
		URD.m_TeamPlayerIndex = 0;

		URD.m_InstData.charaId = ValidateCharacterId(URD.m_InstData.charaId, URD.m_TeamId);

		aWorks[(int)CGameInfoOffline.TEAM_ID.PLAYER].aURDs[0] = URD;
		aWorks[(int)CGameInfoOffline.TEAM_ID.PLAYER].aBotDefs[0] = null;

		// Story
		CStoryDef storyDef = db.GetDef<CStoryDef>(gameSettings.storyId);
		// With a story definition, the player team's slots 1 and up come from the story's
		// player-team entries. Slots whose entry has no bot definition stay empty.
		if (null != storyDef)
        {
            Func<int, CInGameSettings.CEntryCharacter> PlayerStoryIndex = null;
            Func<CInGameSettings.CEntryCharacter, IBotDef> PlayerStoryBotDefById = null;

			PlayerStoryIndex = (int memberIndex) =>
			{
				return storyDef.InGameSettings.PlayerTeam(memberIndex);
			};
			PlayerStoryBotDefById = (CInGameSettings.CEntryCharacter entryCharacter) =>
			{
				return null == entryCharacter ? null : db.GetBotDef(entryCharacter.Id);
			};

			// Player PlayerTeam. Human(player) 혼자
			int playerTeamMaxPlayerCount = gameRuleDef.GameRuleData.GetMaxPlayerCount((int)CGameInfoOffline.TEAM_ID.PLAYER);
			for (int memberIndex = 1; memberIndex < playerTeamMaxPlayerCount; memberIndex++)
			{
				IBotDef botDef = PlayerStoryBotDefById(PlayerStoryIndex(memberIndex));
				if (null == botDef)
				{
					continue;
				}

				SUserId userId = netMan.InstantiateBotUserReplicationInfo(botDef);
				CUserReplicationData URD_Bot = botDef.CreateURD(ref userId);

				URD_Bot.m_TeamId = (int)CGameInfoOffline.TEAM_ID.PLAYER;
				URD_Bot.m_TeamPlayerIndex = memberIndex;

				aWorks[(int)CGameInfoOffline.TEAM_ID.PLAYER].aURDs[memberIndex] = URD_Bot;
				aWorks[(int)CGameInfoOffline.TEAM_ID.PLAYER].aBotDefs[memberIndex] = botDef;
			}

            // Enemy Team
            PlayerStoryIndex = (int memberIndex) =>
            {
                return storyDef.InGameSettings.EnemyTeam(memberIndex);
            };

            int enemyTeamMaxPlayerCount = gameRuleDef.GameRuleData.GetMaxPlayerCount((int)CGameInfoOffline.TEAM_ID.ENEMY);
            int enemyTeamBotReserveCount = Mathf.Min(gameRuleDef.GameRuleData.GetBotPlayerReserveCount((int)CGameInfoOffline.TEAM_ID.ENEMY), enemyTeamMaxPlayerCount);
            // The enemy team is filled in up to two passes while reserve remains. The first pass
            // takes the bots named by the story entries; the second gives a random enemy bot to
            // each slot whose story entry is null. Each placed bot uses up one reserve, so filling
            // stops as soon as the clamped reserve reaches 0.
            for (int i4Story = 0; i4Story < 2 && enemyTeamBotReserveCount > 0; ++i4Story)
            {
				if (0 == i4Story)
                {
					PlayerStoryBotDefById = (CInGameSettings.CEntryCharacter entryCharacter) =>
					{
						return null == entryCharacter ? null : db.GetBotDef(entryCharacter.Id);
					};
				}
				else
                {
					PlayerStoryBotDefById = (CInGameSettings.CEntryCharacter entryCharacter) =>
					{
						// Slots that do have a story entry return null here and are skipped, so
						// the second pass does not overwrite bots placed in the first.
						return null != entryCharacter ? null : db.GetBotDefRandom(gameRuleDef, (int)CGameInfoOffline.TEAM_ID.ENEMY);
					};
				}

				for (int memberIndex = 0; memberIndex < enemyTeamMaxPlayerCount && enemyTeamBotReserveCount > 0; memberIndex++)
				{
					CInGameSettings.CEntryCharacter character = PlayerStoryIndex(memberIndex);
					IBotDef botDef = PlayerStoryBotDefById(PlayerStoryIndex(memberIndex));
					if (null == botDef)
					{
						continue;
					}

					SUserId userId = netMan.InstantiateBotUserReplicationInfo(botDef);
					CUserReplicationData URD_Bot = botDef.CreateURD(ref userId);

					URD_Bot.m_TeamId = (int)CGameInfoOffline.TEAM_ID.ENEMY;
					URD_Bot.m_TeamPlayerIndex = memberIndex;

					aWorks[(int)CGameInfoOffline.TEAM_ID.ENEMY].aURDs[memberIndex] = URD_Bot;
					aWorks[(int)CGameInfoOffline.TEAM_ID.ENEMY].aBotDefs[memberIndex] = botDef;
					--enemyTeamBotReserveCount;
				}
			}
		}
		else
        {
			for (int i = 0; i < aWorks.Length; i++)
			{
				// Without a story, each team gets random bots up to its clamped reserve. Team 0's
				// count is raised by one because slot 0 is the player. For a 4-slot team with a
				// reserve of 2, slots 1 and 2 get bots and slot 3 stays empty.
				int botReserveCount = Mathf.Min(gameRuleDef.GameRuleData.GetBotPlayerReserveCount(i), gameRuleDef.GameRuleData.GetMaxPlayerCount(i));
				if (i == 0)
				{
					// 플레이어 팀은 플레이어를 포함해 BotReserveCount+1명
					++botReserveCount;
				}

				// The raised count for team 0 stops at the end of its slot array.
				for (int j = 0; j < botReserveCount && j < aWorks[i].aURDs.Length; j++)
				{
					if (i == 0 && j == 0)
					{
						// j == 0 : 플레이어, j > 0 : BOT.
						continue;
					}
					IBotDef botDef = db.GetBotDefRandom(gameRuleDef, i);
					SUserId userId = netMan.InstantiateBotUserReplicationInfo(botDef);
					CUserReplicationData URD_Bot = botDef.CreateURD(ref userId);
					URD_Bot.m_TeamId = i;
					URD_Bot.m_TeamPlayerIndex = j;
					aWorks[i].aURDs[j] = URD_Bot;
					aWorks[i].aBotDefs[j] = botDef;
				}
				// 나머지 MaxPlayerCount-BotReserveCount-1명은 빈 슬롯
			}
		}

		// Spawn bots
		for (int i = 0; i < aWorks.Length; i++)
		{
			for (int j = 0; j < aWorks[i].aURDs.Length; j++)
			{
				URD = aWorks[i].aURDs[j];
				if (URD == null)
				{
                    continue;
				}

				CSpawnPoint spawnPoint = GetSpawnPointByTeamPlayerIndex(URD.TeamId, URD.TeamPlayerIndex);
				// Empty slots, slots without a spawn point, and spawn points already in use
				// produce no pawn.
				if (CObjectExtension.IsNull(spawnPoint) || spawnPoint.IsUsed)
				{
					continue;
				}

				if (URD.IsBot)
				{
					Debug.Log("InstantiateBotPlayerPawn");
					InstantiateBotPlayerPawn(spawnPoint, URD);
				}
				else
				{
					Debug.Log("InstantiateHumanPlayerPawn");
					// The spawned human pawn's controller becomes the local player controller.
					CPlayerPawn newPawn = InstantiateHumanPlayerPawn(spawnPoint, URD);
					if (!CObjectExtension.IsNull(newPawn))
					{
						m_LocalPlayerController = newPawn.GetComponent<APawnController>();
					}
				}

				// (URD == aURDs.player)일 때 이 코루틴은 return만 하는 경우도 있어 항상 yield return null
				yield return null;
			}
		}

		// The pawn list is built only after every slot has been through spawning.
		initPlayerPawnList();
		yield return null;
	}

	#endregion MEMBER VARIABLES
}
#endregion

/* EOF */
