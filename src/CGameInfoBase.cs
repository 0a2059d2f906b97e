/*
 * Runs an offline match in a Unity scene. It loads two base-map scenes additively and builds the
 * field grid, field objects, spawn point ids and per-team headquarters from them. It then spawns
 * one local human player and fills every other team slot with bots, giving each pawn its equipment
 * and weapons. During play it decides how damage applies and shows HUD hit, kill and score
 * feedback for the local player. It also keeps a registry of roped-off grid cells keyed by view
 * id, picks cover cells for AI, and delivers chat messages to pawn controllers. The later setup
 * steps read m_StaticMapInitializer, m_FieldGrid and m_TeamInfos, which SetupStaticScene creates,
 * so it has to run first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class CGameInfoBase : AGameInfoInGame
{
	/// <summary>
	/// Id of the game-settings entry that Awake looks up in the resource database.
	/// </summary>
	[SerializeField]
	protected int m_GameSettingsId = 0;

	/// <summary>
	/// Filled in Awake. GameRuleDef, GetPlayerPawnControllerClass and ValidateCharacterId all read
	/// through it, so they rely on Awake having run.
	/// </summary>
	protected CSO_GameSettings	    m_GameSettings = null;
	/// <summary>
	/// Taken from the static map initializer in SetupStaticScene. SetupFieldObjects then writes
	/// every field object's own grid into it.
	/// </summary>
	protected CFieldGrid			m_FieldGrid = null;
	/// <summary>
	/// Assigned twice. InstantiateFieldObjects first sets it from the initializer, then
	/// SetupFieldObjects replaces it with every CFieldObject found in the scene.
	/// </summary>
	protected CFieldObject[]		m_aFieldObjects = null;

	/// <summary>
	/// Resolved in Awake from the game config's gameRuleId. It is a separate lookup from
	/// GameRuleDef, which reads from m_GameSettings.
	/// </summary>
	public CGameRuleDef CurrentGameRuleDef = null;

	/// <summary>
	/// Lives from SetupStaticScene until SetupSceneCoroutine calls Clean on it as its last step.
	/// </summary>
	private StaticMap.CStaticMapInitializer				m_StaticMapInitializer = null;

	/// <summary>
	/// Keyed by team id, with every negative id stored under -1. It is only created in
	/// SetupStaticScene, so GetTeamInfoRef and GetHeadquatersUnit need that step to have run.
	/// </summary>
	protected Dictionary<int, CTeamInfo>	m_TeamInfos = null;

    /// <summary>
    /// Results of CheckCoverLocation, where higher is better. FRONT means the cell for this team
    /// and the matching cell for the opposite team are both free. HERE means only this team's cell
    /// is free.
    /// </summary>
    private const int COVER_SCORE_CANUSE_HERE_FRONT = 2;
    private const int COVER_SCORE_CANUSE_HERE = 1;
    private const int COVER_SCORE_CANTUSE = 0;

    public static new CGameInfoBase Current
	{
		// Yields null when the shared current game info is not a CGameInfoBase.
		get { return AGameInfo.s_CurrentGameInfo as CGameInfoBase; }
	}

    
    public bool isDebug = false;

    public const bool m_LoadEnvironment = true;

    /// <summary>
    /// LoginCoroutine turns this into the network manager's offline flag, so this class always
    /// switches offline mode on.
    /// </summary>
    public override bool IsOnlineGame
	{
		get { return false; }
    }

	public CSO_GameSettings GameSettings { get { return m_GameSettings; } }

    public virtual IGameRuleDef GameRuleDef { get { return m_GameSettings.GameRuleDef; } }

    /// <summary>
    /// Reads the replicated rule data, which LoginCoroutine fills from GameRuleDef.
    /// </summary>
    public override bool EnableFriendlyFire
	{
		get { return GRI.GRD.GameRuleData.EnableFriendlyFire; }
	}

	[SerializeField]
	private float m_Gravity = 9.8f;
	public float Gravity { get { return m_Gravity; } }
	public CFieldGrid FieldGrid { get { return m_FieldGrid; } }
	public CFieldObject[] FieldObjects { get { return m_aFieldObjects; } }

	/// <summary>
	/// One entry per team, indexed by team id and filled in SetupStaticScene.
	/// GetOffsetLocationForTeam reads both entries.
	/// </summary>
	protected CUserMapInfo[] m_MapInfo = new CUserMapInfo[2];

    /// <summary>
    /// cso_AIParams is only loaded in SetupCharactersCoroutine, so this call and AIParamsBase need
    /// character setup to have run.
    /// </summary>
    public IAIParams GetAIParams(int i_Level)
    {
      return cso_AIParams.GetAIParam( i_Level );
    }

	protected CSO_AIParams cso_AIParams = null;

    public CSO_AIParams AIParamsBase { get { return cso_AIParams; } }

    /// <summary>
    /// Ai制御に使用する、性能と負荷のバランスを取るための値
    /// </summary>
    public bool CanThinkORSearch
    {
      get
      {
        // The AIManager is created on the first read, and its UpdateFlag coroutine is started on
        // this component, so later reads return the flag that coroutine maintains.
        if( aiManager == null ){
          aiManager = new AIManager();
          StartCoroutine( aiManager.UpdateFlag() );        
        }

        return aiManager.CanThinkORSearch;      
      }
    }
    protected AIManager aiManager = null;

	protected override void AddEssentialComponents()
	{
		gameObject.AddComponent<CGameReplicationInfo>();
	}

	protected override void DamagedByLocalPlayerController(ITakeDamageObject i_Damaged, ref SDamageInfo i_Info)
	{
		CUIInGameHud hud = CUIInGameHud.Current;
		if (hud != null)
		{
			// The head flag is a bit test on the damage attributes. Ceil rounds the shown damage
			// up, so 0.2 damage displays as 1 and 12.1 displays as 13.
			bool bHead =	(i_Info.eDamageAttrs & EDamageAttr.Humanoid_Head) != 0;
			hud.SubCanvas.UIHitEffects.AddDamage(i_Info.vPosition, (int)Mathf.Ceil(i_Info.damage), bHead);

		    // 頭ダメージならヘッドショットエフェクトを出す
      {
        // This runs on every hit while a HUD exists, so non-head hits pass false.
        CUIHeadShot.instance.showHeadShotEffect( bHead ); 
      }
		}
	}

	protected override void DownedByLocalPlayerController(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
	{
		CUIInGameHud hud = CUIInGameHud.Current;

		if (hud != null)
		{
			Vector3 vAimTo;
			if (i_Downed is APawn)
			{
				APawn pawn = i_Downed as APawn;
				vAimTo = pawn.AimCenterPosition;
			}
			else if (i_Downed is AProjectile)
			{
				AProjectile projectile = i_Downed as AProjectile;
				vAimTo = projectile.AimCenterPosition;
			}
			else
			{
				vAimTo = (i_Downed as MonoBehaviour).transform.position;
			}

			if (LocalPlayerController != null)
			{
				EKilledObjectType downObjectType;
				bool bHead;
				int scorePoint;
				// CheckDownScore supplies the points for this down. The reticle animates only when
				// the points are nonzero.
				CheckDownScore(i_Downed, ref i_Info, out downObjectType, out bHead, out scorePoint);

				// ポイント表示
				if ( scorePoint != 0 )
				{
					hud.SubCanvas.UIReticle.StartPointAnim( scorePoint );
				}
			}
		}
	}

	protected override void KilledByLocalPlayerController(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
	{
		CUIInGameHud hud = CUIInGameHud.Current;
		if (hud != null)
		{
			Vector3 vAimTo;
			if (i_Killed is APawn)
			{
				APawn pawn = i_Killed as APawn;
				vAimTo = pawn.AimCenterPosition;
			}
			else if (i_Killed is AProjectile)
			{
				AProjectile projectile = i_Killed as AProjectile;
				vAimTo = projectile.AimCenterPosition;
			}
			else
			{
				vAimTo = (i_Killed as MonoBehaviour).transform.position;
			}

			// Pawns get the Kill effect and attack field objects get Destroy. Anything else keeps
			// None but is still passed to AddDownOrKill.
			CUIHudHitEffects.EType hitEffectType = CUIHudHitEffects.EType.None;
			if (i_Killed is CBattleFieldPawn)
			{
				hitEffectType = CUIHudHitEffects.EType.Kill;
			}
			else if (i_Killed is IAttackFieldObject)
			{
				hitEffectType = CUIHudHitEffects.EType.Destroy;
			}

			hud.SubCanvas.UIHitEffects.AddDownOrKill(vAimTo, hitEffectType);

			if (LocalPlayerController != null)
			{
				EKilledObjectType killedObjectType;
				bool bHead;
				int scorePoint;
				// Same scoring flow as a down, but the points come from CheckKillScore.
				CheckKillScore(i_Killed, ref i_Info, out killedObjectType, out bHead, out scorePoint);

				// ポイント表示
				if ( scorePoint != 0 )
				{
					hud.SubCanvas.UIReticle.StartPointAnim( scorePoint );
				}
			}
					
		}
	}

	protected override void OnSceneLoaded()
	{
		base.OnSceneLoaded();

		if (Camera.main != null)
		{
		    // すでにCCameraControllerが入っていれば引っかけない
		    var cc = Camera.main.gameObject.GetComponent<CCameraController>();
		    if( cc == null ) {
		      Camera.main.gameObject.AddComponent<CCameraController>();
		    }

		}
	}

	protected override IEnumerator LoginCoroutine()
	{
		CMonoSingleton<CNetworkManager>.Instance.OfflineMode = !IsOnlineGame;
		// Pushes the rule values locally rather than over the network. The coroutine finishes in
		// one step.
		GRI.SetGameRuleValues(ENetTargets.Local, GameRuleDef);
        yield break;
	}

	protected override IEnumerator SetupStaticScene(int baseMapIdTeam0, int baseMapIdTeam1)
    {
        Debug.Log("LoadStaticScenes");
		// GetStaticScenes returns null when either id is 0, so callers must pass two nonzero
		// base-map ids.
		List<string> sceneList = GetStaticScenes(baseMapIdTeam0, baseMapIdTeam1);
        for (int s = 0; s < sceneList.Count; ++s)
		{
            string sceneName = sceneList[s];

			Debug.Log("Start system LoadSceneAsyncAdditive( " + sceneName + " )");

            var op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
            // With activation held back, Unity stops the load at 0.9 progress. The loop waits for
            // that point, then allows activation, and yielding the operation waits for activation
            // to finish. Scenes load one after another in list order.
            op.allowSceneActivation = false;
            while (op.progress < 0.9f)
            {
                yield return new WaitForEndOfFrame();
            }
            op.allowSceneActivation = true;

            yield return op;

            Debug.Log("Done system LoadSceneAsyncAdditive( " + sceneName + " )");
        }

        Debug.Log("InitStaticMapData");
		// The initializer is built from every CStaticMapData present after both scenes are active,
		// so it sees both base maps.
		m_StaticMapInitializer = new StaticMap.CStaticMapInitializer(FindObjectsOfType<StaticMap.CStaticMapData>());
        if (this is CGameInfoOffline_Tutorial)
        {
            m_StaticMapInitializer.SetTutorial(true);
        }

        m_TeamInfos = new Dictionary<int, CTeamInfo>();

		// Slot 0 is team 0's map info and slot 1 is team 1's.
		for (int m = 0; m < 2; m++)
		{
			m_MapInfo[m] = m_StaticMapInitializer.GetMapInfo(m);
		}

		m_FieldGrid = m_StaticMapInitializer.fieldGrid;
		m_StaticMapInitializer.SetupBackground();
		// Environment setup is a coroutine, so this waits for it before the static scene counts as
		// done.
		yield return StartCoroutine(m_StaticMapInitializer.SetupEnvironment());
	}

    protected override IEnumerator InstantiateFieldObjects()
    {
        // Waits for the initializer to create the field objects before reading its array.
        yield return StartCoroutine(m_StaticMapInitializer.SetupFieldObjects());
        m_aFieldObjects = m_StaticMapInitializer.FieldObjects;
    }

    protected override IEnumerator SetupSceneCoroutine()
	{
		Debug.Log("SetupScene");
		// Field objects must be set up before SetupTeamInfo, which walks m_aFieldObjects, and
		// before Clean, which runs last.
		SetupBallisticLineModel();

		yield return StartCoroutine(SetupFieldObjects());

		SetupSpawnPoints();
		SetupTeamInfo();

        m_StaticMapInitializer.Clean();
        yield break;
	}

	public List<string> GetStaticScenes(int baseMapId0, int baseMapId1)
	{
		CGameConfig.CGameSettings gs = CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings;
		int nStoryId = CMonoSingleton<CSystemManager>.Instance.GameConfig.CurrentStoryID;

		int mapIdTeam0 = baseMapId0;
		int mapIdTeam1 = baseMapId1;
		// For ids 3 and 5 this returns "BaseMap_3" and "BaseMap_5", with team 0's scene always
		// first. A zero for either id returns null.
		if (mapIdTeam0 == 0 || mapIdTeam1 == 0)
		{
			return null;
		}
		string name_baseMap0 = "BaseMap_" + mapIdTeam0.ToString() ;
		string name_baseMap1 = "BaseMap_" + mapIdTeam1.ToString() ;
		Debug.Log("StaticScene0: " + name_baseMap0);
		Debug.Log("StaticScene1: " + name_baseMap1);

		List<string> list = new List<string>();
		list.Add(name_baseMap0);
		list.Add(name_baseMap1);

		return list;
	}

	private IEnumerator SetupFieldObjects()
	{
		// The work runs in three full passes. Every object is written into the grid before any is
		// analysed, and dependencies are resolved last, against the complete array and grid.
		m_aFieldObjects = FindObjectsOfType<CFieldObject>();

		Debug.Log("Writing path finding");
		foreach (CFieldObject fieldObject in m_aFieldObjects)
		{
			// Stamps the object's local grid into the shared field grid at its grid position and
			// rotation.
			m_FieldGrid.OverwriteField(fieldObject.FieldGrid, fieldObject.Rotation, fieldObject.GridXYZ, true, true);

			if( fieldObject.InViewPortCheck != null){
				fieldObject.InViewPortCheck.TargetCamera = Camera.main;
			}
		}

		foreach (CFieldObject fieldObject in m_aFieldObjects)
		{
			fieldObject.AnalyzeLocationRange();
			fieldObject.AnalyzeAreaEffectRange();
		}

		if (m_aFieldObjects != null)
		{
			foreach (CFieldObject fieldObject in m_aFieldObjects)
			{
				fieldObject.ResolveFieldObjectDependencies(m_FieldGrid, m_aFieldObjects);

				// Only the network owner restarts sync for an object.
				if (fieldObject.IsNetOwner)
				{
					fieldObject.NetSync_Restart();
				}
			}
		}

		// Built from the final array, after all dependencies are resolved.
		MapArea = new MapArea(m_aFieldObjects);

		yield break;
	}
	

	private void SetupSpawnPoints()
	{
		// Spawn points are found in the scene and split by team. The points returned for -1 are
		// numbered after all team points.
		SpawnPoints = FindObjectsOfType<CSpawnPoint>();
		var tSpawnPoints = GetSpawnPointList(0);
		var tSpawnPoints2 = GetSpawnPointList(1);
		// ToArray copies references to the same CSpawnPoint objects, so the ids assigned below
		// also show through these arrays.
		m_SpawnPointTeam0 = tSpawnPoints.ToArray();
		m_SpawnPointTeam1 = tSpawnPoints2.ToArray();
		List<CSpawnPoint> spt = GetSpawnPointList(-1);

		int i0 = 0;
		int i1 = 0;
		int iN = 0;
		int SpawnPointCount = 0;

		// Team spawn points get interleaved ids while either list has entries: with three points
		// per team, team 0 gets 0, 2, 4 and team 1 gets 1, 3, 5.
		while (i0 < tSpawnPoints.Count || i1 < tSpawnPoints2.Count)
		{
			if (i0 < tSpawnPoints.Count)
			{
				tSpawnPoints[i0].Id = SpawnPointCount;
				SpawnPointCount++;
				i0++;
			}

			if (i1 < tSpawnPoints2.Count)
			{
				tSpawnPoints2[i1].Id = SpawnPointCount;
				SpawnPointCount++;
				i1++;
			}
		}

		// When the teams differ in size the longer list keeps counting. With three team-0 points
		// and one team-1 point, team 0 gets 0, 2, 3 and team 1 gets 1, and the first point for -1
		// then gets 4.
		for (iN = 0; iN < spt.Count; iN++)
		{
			spt[iN].Id = SpawnPointCount;
			SpawnPointCount++;
		}


	}

	protected CTeamInfo GetTeamInfoRef(int i_TeamId, bool i_bCreate)
	{
		// Every negative id maps to the single -1 entry.
		if (i_TeamId < 0)
		{
			i_TeamId = -1;
		}

		CTeamInfo ti;
		if (m_TeamInfos.TryGetValue(i_TeamId, out ti))
		{
			return ti;
		}

		// A missing id gets a new empty entry, so this method never returns null and every lookup
		// of a new id grows the dictionary.
		ti = new CTeamInfo();
		m_TeamInfos.Add(i_TeamId, ti);
		return ti;
	}

	private void SetupTeamInfo()
	{
		foreach (var fieldObject in m_aFieldObjects)
		{
			// If two headquarters share a team, the later one in the array replaces the earlier
			// one.
			if (fieldObject is CHeadquartersUnit)
			{
				var hqUnit = fieldObject as CHeadquartersUnit;
				int teamId = fieldObject.TeamId;
				if (teamId < 0)
				{
					teamId = -1;
				}
				var ti = GetTeamInfoRef(teamId, true);
				ti.m_HqUnit = hqUnit;

				// Turns off automatic destroy-level changes on each registered headquarters.
				hqUnit.IsAutoChangeDestroyLevel = false;
			}
		}
	}

	protected class CTeamInfo
	{
		public CHeadquartersUnit m_HqUnit = null;
	}

	public override ETakeDamageLevel CheckTakeDamageLevel(ITakeDamageObject i_Damaged, ref SDamageInfo i_Info)
	{
		// The checks run in order, and the first match decides the result.
		if (i_Damaged.IsNull())
		{
			return ETakeDamageLevel.Disable;
		}

		if (!IsMatchInProgress)
		{
			return ETakeDamageLevel.Disable;
		}

		// This is an exact type comparison, so subclasses of these two types fall through to the
		// team rules below.
		if (i_Damaged.GetType() == typeof(CFieldObject) || i_Damaged.GetType() == typeof(ExplordFieldObject))
		{
			return ETakeDamageLevel.Enable;
		}

		var td = i_Damaged as ITeamObject;

		if (i_Damaged is CHeadquartersUnit)
		{
			// A headquarters takes real damage only from an instigator pawn on another team, and
			// only when its MaxHealth is positive. Any other hit registers with no damage.
			bool bCanDamageHeadquaters = false;
			if (i_Info.instigatorPawn != null)
			{
				if (!td.IsNull())
				{
					if (!IsSameTeam(td.TeamId, i_Info.instigatorPawn.TeamId))
					{
						if (i_Damaged.MaxHealth > 0.0f)
						{
							bCanDamageHeadquaters = true;
						}
					}
				}
			}

			if (!bCanDamageHeadquaters)
			{
				return ETakeDamageLevel.EnableButNoDamage;
			}
		}
		else
		{
			// With friendly fire off, hits between the same team register with no damage. A
			// missing team object or a missing instigator falls through to Enable.
			if (!EnableFriendlyFire)
			{
				if (!td.IsNull())
				{
					if (!i_Info.instigatorPawn.IsNull())
					{
						if (IsSameTeam(td.TeamId, i_Info.instigatorPawn.TeamId))
						{
							return ETakeDamageLevel.EnableButNoDamage;
						}
					}
				}
			}
		}

		return ETakeDamageLevel.Enable;
	}

	protected override IEnumerator WaitForMatchCoroutine()
	{
		yield break;
	}

	protected override IEnumerator MatchInProgressCoroutine()
	{
		// Polls once per frame until the match ends. The other phase coroutines here finish
		// immediately.
		while (!IsMatchEnd)
		{
			yield return null;
		}
	}

	protected override IEnumerator ReadyToGameEndCoroutine()
	{
		yield break;
	}

	protected override IEnumerator WaitForGameEndCoroutine()
	{
		yield break;
	}

	/// <summary>
	/// Per-team scratch data for SetupCharactersCoroutine, with both arrays sized to that team's
	/// maximum player count.
	/// </summary>
	private struct SSetupCharacterTeamWork
	{
		public int maxPlayerCount;
		public int botReserveCount;
		public CUserReplicationData[] aURDs;
		public IBotDef[] aBotDefs;
	}

	protected override IEnumerator SetupCharactersCoroutine()
	{
		if (cso_AIParams == null)
		{
			// Loaded once and reused after that.
			cso_AIParams = CMonoSingleton<CResourceManager>.Instance.Load<CSO_AIParams>("ScriptableObjects/AIParams/AIParams");
		}

		IGameRuleDef gameRuleDef = GameRuleDef;
		IGameRuleData gameRuleData = GRI.GRD.GameRuleData;

		SSetupCharacterTeamWork[] aWorks = new SSetupCharacterTeamWork[2];
		for (int iTeam = 0; iTeam < aWorks.Length; ++iTeam)
		{
			var preMaxPlayerCount = gameRuleData.GetMaxPlayerCount(iTeam);
			aWorks[iTeam].maxPlayerCount = preMaxPlayerCount;
			// The bot reserve is clamped to the team size, so a team of 4 with a reserve of 6
			// reserves 4.
			aWorks[iTeam].botReserveCount = Mathf.Min
				(
				gameRuleData.GetBotPlayerReserveCount(iTeam)
				, preMaxPlayerCount
				);
			aWorks[iTeam].aURDs = new CUserReplicationData[preMaxPlayerCount];
			aWorks[iTeam].aBotDefs = new IBotDef[preMaxPlayerCount];
		}

		// The player joins team 0 when it has a slot that is not reserved for bots, and otherwise
		// team 1. For example, max 4 and reserve 3 picks team 0, while max 4 and reserve 4 picks
		// team 1.
		int playerTeamId = (aWorks[0].botReserveCount < aWorks[0].maxPlayerCount) ? 0 : 1;

		// setup player work.

		CUserReplicationData urd = CMonoSingleton<CSaveDataManager>.Instance.UserData.CreateURD();

		urd.m_TeamId = playerTeamId;
		urd.m_TeamPlayerIndex = 0;
		// A character id of 0 is swapped for the player default of the chosen team.
		urd.m_InstData.charaId = ValidateCharacterId(urd.m_InstData.charaId, urd.m_TeamId, false);

		aWorks[playerTeamId].aURDs[0] = urd;
		aWorks[playerTeamId].aBotDefs[0] = null;


		// setup bot work.

		for (int iTeam = 0; iTeam < aWorks.Length; ++iTeam)
		{
			// Every slot left empty is filled with a bot from the same bot definition, and all of
			// them get the same display name.
			for (int iTeamPlayerIndex = 0; iTeamPlayerIndex < aWorks[iTeam].aURDs.Length; ++iTeamPlayerIndex)
			{
				if (aWorks[iTeam].aURDs[iTeamPlayerIndex] != null)
				{
					continue;
				}

				IBotDef botDef = CMonoSingleton<CResourceManager>.Instance.DB.GetBotDef(1001010101);
				SUserId userId = CNetworkManager.GenerateBotUserId(botDef);

				CUserReplicationData ubrd = botDef.CreateURD(ref userId);

				ubrd.m_TeamId = iTeam;
				ubrd.m_TeamPlayerIndex = iTeamPlayerIndex;

				//医療訓練のゼロイド名
				ubrd.m_UserName = "訓練用ゼロイド";
				aWorks[iTeam].aURDs[iTeamPlayerIndex] = ubrd;
				aWorks[iTeam].aBotDefs[iTeamPlayerIndex] = botDef;
			}
		}

		// instantiate.

		for (int iTeam = 0; iTeam < aWorks.Length; ++iTeam)
		{
			for (int iTeamPlayerIndex = 0; iTeamPlayerIndex < aWorks[iTeam].aURDs.Length; ++iTeamPlayerIndex)
			{
				{

					urd = aWorks[iTeam].aURDs[iTeamPlayerIndex];
					// A participant whose spawn point is missing or already taken is skipped.
					// Yielding after each spawn spreads the spawns over frames.
					CSpawnPoint sp = GetSpawnPointByTeamPlayerIndex(urd.TeamId, urd.TeamPlayerIndex);
					if ( sp.IsNull() || sp.IsUsed)
					{
						continue;
					}

					if (urd.IsBot)
					{
						IBotDef botDef = aWorks[iTeam].aBotDefs[iTeamPlayerIndex];

						// Bots are spawned with AI level 0 and character level 0.
						InstantiateBotPlayerPawn(sp, urd, 0, 0);
					}
					else
					{
						CPlayerPawn playerPawn = InstantiateHumanPlayerPawn(sp, urd);
						if (!playerPawn.IsNull())
						{
							// The local controller is taken from the human pawn only.
							m_LocalPlayerController = playerPawn.GetComponent<APawnController>();
						}

					}
					yield return null;
				}
			}
		}

		yield break;
	}

	protected virtual System.Type GetPlayerPawnControllerClass(bool i_bBot)
	{
		// Type.GetType returns null when the configured class name does not resolve. Both
		// instantiate methods then log an error and return null.
		return Type.GetType(i_bBot ? GameSettings.GeneralSettings.defaultBotControllerClassName : GameSettings.GeneralSettings.defaultPlayerControllerClassName);
	}

	protected virtual int ValidateCharacterId(int i_CharaId, int i_TeamId, bool i_bBot = false)
	{
		// A nonzero id passes through unchanged. A zero id gets team 1's default when the team is
		// 1, and team 0's default for any other team.
		if (i_CharaId != 0)
		{
			return i_CharaId;
		}

		if (i_TeamId == 1)
		{
			return i_bBot ? GameSettings.GeneralSettings.defaultTeam1BotCharaId : GameSettings.GeneralSettings.defaultTeam1PlayerCharaId;
		}

		return i_bBot ? GameSettings.GeneralSettings.defaultTeam0BotCharaId : GameSettings.GeneralSettings.defaultTeam0PlayerCharaId;
	}

	protected CPlayerPawn InstantiateHumanPlayerPawn(CSpawnPoint io_SpawnPoint, IUserReplicationData i_URD)
	{
		System.Type pawnControllerClass = GetPlayerPawnControllerClass(false);
		if (io_SpawnPoint == null || i_URD == null || pawnControllerClass == null)
		{
			Debug.LogError("Can't instantiate player pawn.");

			return null;
		}


		CPlayerPawnInstData instData = new CPlayerPawnInstData(i_URD.InstantiateData);
		instData.charaId = ValidateCharacterId(instData.charaId, i_URD.TeamId, false);
		// The level used for the AI lookup below is the stored level plus one, so a stored level
		// of 4 becomes 5.
		instData.charaLevel = instData.CharacterLevel + 1;


		CPlayerPawn playerPawn = CPlayerPawn.InstantiatePlayerPawn(false, instData, pawnControllerClass, io_SpawnPoint);
		// A pawn that cannot join its team is destroyed, and null is returned.
		if (!CanJoinTeam(playerPawn, i_URD.TeamId))
		{
			Debug.LogError("Player can't join to Team " + i_URD.TeamId);

			DestroyResource(playerPawn == null ? null : playerPawn.gameObject);

			return null;
		}

		playerPawn.SetTeamId(ENetTargets.AllBuffered, i_URD.TeamId);

		// Human pawns take their AI level from the friend-AI table for their character level.
		int aiLevel = AIParamsBase.GetFriendAILevel(instData.charaLevel);
		playerPawn.SetAiLevel(ENetTargets.AllBuffered, aiLevel);
		// Marking the spawn point used makes SetupCharactersCoroutine skip it for later
		// participants.
		io_SpawnPoint.IsUsed = true;
		playerPawn.LastSpawnPoint = io_SpawnPoint;

		SetupEquipment(playerPawn, i_URD);
		SetupWeapons(playerPawn, i_URD);

		if (playerPawn.PRI != null)
		{
			string userName = i_URD.UserName;
			if (string.IsNullOrEmpty(userName))
			{
				userName = "Player";
			}

			// The user id goes to the other clients buffered, while the name and team index are
			// set locally. BroadcastAllValuesToOthers then sends the full state.
			playerPawn.PRI.SetUserId(ENetTargets.OthersBuffered, i_URD.UserId, false);
			playerPawn.PRI.SetPlayerName(ENetTargets.Local, userName);
			playerPawn.PRI.SetTeamPlayerIndex(ENetTargets.Local, i_URD.TeamPlayerIndex);

			playerPawn.PRI.BroadcastAllValuesToOthers(ENetTargets.OthersBuffered);
		}

		return playerPawn;
	}

	protected CPlayerPawn InstantiateBotPlayerPawn(CSpawnPoint io_SpawnPoint, IUserReplicationData i_URD, int i_AiLevel = 0, int i_CharaLevel = -1)
	{
		System.Type pawnControllerClass = GetPlayerPawnControllerClass(true);
		if (io_SpawnPoint == null || i_URD == null || pawnControllerClass == null)
		{
			Debug.LogError("Can't instantiate bot pawn");

			return null;
		}

		CPlayerPawnInstData instData = new CPlayerPawnInstData(i_URD.InstantiateData);
		instData.charaId = ValidateCharacterId(instData.charaId, i_URD.TeamId, true);
		// A negative level keeps the level from the instantiate data. SetupCharactersCoroutine
		// passes 0.
		if (i_CharaLevel >= 0)
		{
			instData.charaLevel = i_CharaLevel;
		}

		CPlayerPawn playerPawn = CPlayerPawn.InstantiatePlayerPawn(true, instData, pawnControllerClass, io_SpawnPoint);
		if (!CanJoinTeam(playerPawn, i_URD.TeamId))
		{
			Debug.LogError("Bot can't join to Team " + i_URD.TeamId);

			DestroyResource(playerPawn == null ? null : playerPawn.gameObject);

			return null;
		}

		playerPawn.SetTeamId(ENetTargets.AllBuffered, i_URD.TeamId);
		playerPawn.SetAiLevel(ENetTargets.AllBuffered, i_AiLevel);
		io_SpawnPoint.IsUsed = true;
		playerPawn.LastSpawnPoint = io_SpawnPoint;

		SetupEquipment(playerPawn, i_URD);
		SetupWeapons(playerPawn, i_URD);

		if (playerPawn.PRI != null)
		{
			string userName = i_URD.UserName;
			if (string.IsNullOrEmpty(userName))
			{
				userName = "BOT";
			}

			playerPawn.PRI.SetUserId(ENetTargets.OthersBuffered, i_URD.UserId, true);
			playerPawn.PRI.SetPlayerName(ENetTargets.Local, userName);
			playerPawn.PRI.SetTeamPlayerIndex(ENetTargets.Local, i_URD.TeamPlayerIndex);

			playerPawn.PRI.BroadcastAllValuesToOthers(ENetTargets.OthersBuffered);
		}

		// Bots are possessed by their controller here. The human path does not call Possess.
		var pc = playerPawn.GetComponent<APawnController>();
		if (pc != null)
		{
			pc.Possess(playerPawn);
		}

		return playerPawn;
	}

	protected void SetupWeapons(CPlayerPawn i_PlayerPawn, IUserReplicationData i_URD)
	{
		if (i_PlayerPawn == null || i_URD == null)
		{
			return;
		}

		// Only the network owner creates weapons. localOnly is true for scene-view pawns.
		if (!i_PlayerPawn.IsNetOwner)
		{
			return;
		}

		bool localOnly = (i_PlayerPawn.NetworkView != null && i_PlayerPawn.NetworkView.isSceneView);
		Transform attachTransform = i_PlayerPawn.WeaponAttachTransform;

		// Setup weapons.
		int weaponCount = 0;
		bool bHasSubweapon = false;
		// Every weapon slot is checked, and slots whose weapon def id is 0 are skipped.
		foreach (CPlayerPawn.EWeaponSlot eSlot in Enum.GetValues(typeof(CPlayerPawn.EWeaponSlot)))
		{
			int weaponDefId;
			long actionStartMsec;
			EWeaponState weaponState;
			int weaponLevel;
			float deterioration;
			float reinforceFireInterval;
			float reinforceMuzzleBlur;
			float reinforceDamageToHuman, reinforceDamageToMaterial;
			float reinforceDamageAreaMaxRange;
			int reinforceMaxMagazineAmmoCount, reinforceMaxSpareAmmoCount;
			float reinforceMaxBalisticAngle;

			i_URD.EquipmentData.GetWeaponSlotData
				(
				(int)eSlot,
				out weaponDefId,
				out actionStartMsec,
				out weaponState,
				out weaponLevel,
				out deterioration,
				out reinforceFireInterval,
				out reinforceMuzzleBlur,
				out reinforceDamageToHuman,
				out reinforceDamageToMaterial,
				out reinforceDamageAreaMaxRange,
				out reinforceMaxMagazineAmmoCount,
				out reinforceMaxSpareAmmoCount,
				out reinforceMaxBalisticAngle
				);

			if (weaponDefId != 0)
			{
				CWeaponInstData instData = new CWeaponInstData();
				instData.ownerNetworkId = i_PlayerPawn.NetworkID;
				instData.weaponId = weaponDefId;
				instData.weaponLevel = weaponLevel;
				instData.deterioration = deterioration;
				instData.reinforceFireInterval = reinforceFireInterval;
				instData.reinforceMuzzleBlur = reinforceMuzzleBlur;
				instData.reinforceDamageToHuman = reinforceDamageToHuman;
				instData.reinforceDamageToMaterial = reinforceDamageToMaterial;
				instData.reinforceDamageAreaMaxRange = reinforceDamageAreaMaxRange;
				instData.reinforceMaxMagazineAmmoCount = reinforceMaxMagazineAmmoCount;
				instData.reinforceMaxSpareAmmoCount = reinforceMaxSpareAmmoCount;
				instData.reinforceMaxBalisticAngle = reinforceMaxBalisticAngle;
				                
				// Weapons load asynchronously. The callback captures weaponCount, so the first
				// weapon to finish loading, not the first slot, becomes the active one.
				AWeapon.InstantiateWeaponAsync
					(
					localOnly,
					instData,
					attachTransform.position,
					attachTransform.rotation,
					true,
					delegate(AWeapon weapon)
					{
						if (weapon != null)
						{
							i_PlayerPawn.SetWeapon(eSlot, weapon, weaponCount == 0);
							++weaponCount;

							// Set bHasSecondaryWeapon
							if (weapon is CThrowingWeapon)
							{
								bHasSubweapon = true;
							}
						}
						else
						{
							// A failed load clears the slot.
							i_PlayerPawn.SetWeapon(eSlot, null, false);
						}
					}
					);
			}
		}

	}

	protected void SetupEquipment(CPlayerPawn i_PlayerPawn, IUserReplicationData i_URD)
	{
		if (i_PlayerPawn == null || i_URD == null)
		{
			return;
		}

		if (!i_PlayerPawn.IsNetOwner)
		{
			return;
		}

		// Equipment is sent to all clients buffered, and only by the network owner.
		i_PlayerPawn.SetEquipment(ENetTargets.AllBuffered, i_URD.EquipmentData);
	}

	public CHeadquartersUnit GetHeadquatersUnit(int i_TeamId)
	{
		// GetTeamInfoRef never returns null, so the result is null only when no headquarters was
		// registered for the team, and the lookup adds an empty entry.
		CTeamInfo ti = GetTeamInfoRef(i_TeamId, false);

		if (ti != null)
		{
			return ti.m_HqUnit;
		}
		return null;
	}

	protected void UpdateUserStatsData()
	{
		var prd = LocalPlayerController.Pawn.PRI.PRD;

		int teamNumber = LocalPlayerController.TeamId;
		int teamScore = GRI.GRD.GetScore(teamNumber);
		// This assumes team ids 0 and 1. For example, team 1 with 3 points against team 0 with 5
		// gives Lose.
		int enemyScore = GRI.GRD.GetScore(1 - teamNumber);


		// Works on a copy of the saved stats, tallies this battle into it, then stores the copy
		// back.
		var sd = new CUserStatsData(CMonoSingleton<CSaveDataManager>.Instance.UserData.StatsData);

		bool bTeam = GRI.GRD.GameRuleData.MultiPlayMode == EMultiPlayMode.TeamBattle;
		EBattleResult br;
		if (teamScore == enemyScore)
		{
			br = EBattleResult.Draw;
		}
		else if (teamScore > enemyScore)
		{
			br = EBattleResult.Win;
		}
		else
		{
			br = EBattleResult.Lose;
		}

		bool bHighscore = CUIResult.IsPlayerHighscore(prd);
		CPlayerPawn playerPawn = LocalPlayerController.Pawn as CPlayerPawn;

		ICharacterDef characterDef = null;
		if (playerPawn != null)
		{
			characterDef = playerPawn.CharacterDef;
		}

		sd.TallyStats(characterDef, bTeam, prd, br, bHighscore);

		CMonoSingleton<CSaveDataManager>.Instance.UserData.SetStatsData(sd);
	}

	/// <summary>
	/// Each cell stores the view id that roped it off. A free cell can always be registered. A
	/// stored negative id blocks everyone. A negative request wins over any other id. Otherwise
	/// only a strictly higher id takes over: with 5 stored, 7 succeeds, while 5 and 3 fail.
	/// </summary>
	public bool CanRegistRopedOffLocation(SIVectorXZ i_XZ, int i_ViewId)
	{
		if (i_XZ.IsInvalid)
		{
			return false;
		}

		int viewId;
		if (!m_RopedOffLocationDic.TryGetValue(i_XZ, out viewId))
		{
			return true;
		}

		if (viewId < 0)
		{
			return false;
		}

		if (i_ViewId < 0)
		{
			return true;
		}

		if (viewId < i_ViewId)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Overwrites the cell's owner when allowed.
	/// </summary>
	public bool RegistRopedOffLocation(SIVectorXZ i_XZ, int i_ViewId)
	{
		if (!CanRegistRopedOffLocation(i_XZ, i_ViewId))
		{
			return false;
		}

		m_RopedOffLocationDic[i_XZ] = i_ViewId;

		return true;
	}

	/// <summary>
	/// A negative caller id may remove any cell. A cell stored with a negative id can only be
	/// removed by a negative caller. Otherwise only the same id may remove it.
	/// </summary>
	public bool CanUnregistRopedOffLocation(SIVectorXZ i_XZ, int i_ViewId)
	{
		if (i_XZ.IsInvalid)
		{
			return false;
		}

		int viewId;
		if (!m_RopedOffLocationDic.TryGetValue(i_XZ, out viewId))
		{
			return false;
		}

		if (i_ViewId < 0)
		{
			return true;
		}

		if (viewId < 0)
		{
			return false;
		}

		if (viewId == i_ViewId)
		{
			return true;
		}

		return false;
	}

	public bool UnregistRopedOffLocation(SIVectorXZ i_XZ, int i_ViewId)
	{
		if (!CanUnregistRopedOffLocation(i_XZ, i_ViewId))
		{
			return false;
		}

		m_RopedOffLocationDic.Remove(i_XZ);

		return true;
	}

	public bool IsRopedOffLocation(SIVectorXZ i_XZ)
	{
		if (i_XZ.IsInvalid)
		{
			return false;
		}

		int viewId;
		if (!m_RopedOffLocationDic.TryGetValue(i_XZ, out viewId))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// True only when the cell is roped off by exactly this view id.
	/// </summary>
	public bool IsRopedOffLocationBy(SIVectorXZ i_XZ, int i_ViewId)
	{
		if (i_XZ.IsInvalid)
		{
			return false;
		}

		int viewId;
		if (!m_RopedOffLocationDic.TryGetValue(i_XZ, out viewId))
		{
			return false;
		}

		return i_ViewId == viewId;
	}

	protected void Debug_UpdateRopedOffLocation()
	{
	}

	/// <summary>
	/// The primary index is checked first and returned at once if it scores FRONT. The loop then
	/// returns the first FRONT index. Without a FRONT, it returns the primary's HERE cell, or else
	/// the first HERE cell found, or Invalid.
	/// </summary>
	public SIVectorXZ FindEmptyCoverLocation(CFieldObject i_FieldObj, int i_TeamId, int i_PrimaryIndex = -1)
	{
		if (i_FieldObj == null || i_TeamId < 0)
		{
			return SIVectorXZ.Invalid;
		}

		SIVectorXZ canUseHereLocation = SIVectorXZ.Invalid;

		if (i_PrimaryIndex >= 0)
		{
			SIVectorXZ location;
			switch (CheckCoverLocation(i_FieldObj, i_PrimaryIndex, i_TeamId, out location))
			{
			case COVER_SCORE_CANUSE_HERE_FRONT:
				{
					return location;
				}
			case COVER_SCORE_CANUSE_HERE:
				{
					canUseHereLocation = location;
					break;
				}
			}
		}

		int coverCount = i_FieldObj.GetCoverLocationCount(i_TeamId);
		for (int i = 0; i < coverCount; ++i)
		{
			SIVectorXZ location;
			switch (CheckCoverLocation(i_FieldObj, i, i_TeamId, out location))
			{
			case COVER_SCORE_CANUSE_HERE_FRONT:
				{
					return location;
				}
			case COVER_SCORE_CANUSE_HERE:
				{
					if (canUseHereLocation.IsInvalid)
					{
						canUseHereLocation = location;
					}
					break;
				}
			}
		}

		return canUseHereLocation;
	}

	private int CheckCoverLocation(CFieldObject i_FieldObj, int i_Index, int i_TeamId, out SIVectorXZ o_Location)
	{
		o_Location = i_FieldObj.GetIndexedCoverLocation(i_Index, i_TeamId);
		if (!IsRopedOffLocation(o_Location))
		{
			// Any team other than TEAM_A is treated as TEAM_B's opponent, TEAM_A.
			var frontTeamId = (i_TeamId == ETeamId.TEAM_A) ? ETeamId.TEAM_B : ETeamId.TEAM_A;
			var frontCoverLocation = i_FieldObj.GetIndexedCoverLocation(i_Index, frontTeamId);
			if (!IsRopedOffLocation(frontCoverLocation))
			{
				return COVER_SCORE_CANUSE_HERE_FRONT;
			}

			return COVER_SCORE_CANUSE_HERE;
		}
		return COVER_SCORE_CANTUSE;
	}

	/// <summary>
	/// Near takes Reserve1's value of 0. The rest count up from there, so FBLR is 4 and Coverable
	/// is 5.
	/// </summary>
	private enum RescueCoverLocationPriority
	{
		Near = Reserve1,
		Reserve1 = 0,
		Reserve2,
		Reserve3,
		Reserve4,
		FBLR,
		Coverable,
	}

	public SIVectorXZ FindEmptyCoverLocation(CPlayerPawn i_TargetPlayerPawn, CPlayerPawn i_SelfPlayerPawn)
	{
		if (i_TargetPlayerPawn == null || i_SelfPlayerPawn == null)
		{
			return SIVectorXZ.Invalid;
		}

		SIVectorXZ targetLocation = new SIVectorXZ(i_TargetPlayerPawn.GetBattleFieldGridLocationYXZ(false));
		SIVectorXZ selfLocation = new SIVectorXZ(i_SelfPlayerPawn.GetBattleFieldGridLocationYXZ(false));

		if (targetLocation.IsInvalid || selfLocation.IsInvalid)
		{
			return SIVectorXZ.Invalid;
		}

		SIVectorXZ[] locations = new SIVectorXZ[8];
		int[] scores = new int[8];
		bool[] bAvailabe = new bool[8];

		// The eight cells ring the target. The even indices are corners. The odd indices 1, 3, 5
		// and 7 share an edge with the target.
		locations[0] = targetLocation + SIVectorXZ.Forward + SIVectorXZ.Right;
		locations[1] = locations[0] + SIVectorXZ.Left;
		locations[2] = locations[1] + SIVectorXZ.Left;
		locations[3] = locations[2] + SIVectorXZ.Back;
		locations[4] = locations[3] + SIVectorXZ.Back;
		locations[5] = locations[4] + SIVectorXZ.Right;
		locations[6] = locations[5] + SIVectorXZ.Right;
		locations[7] = locations[6] + SIVectorXZ.Forward;

		for (int i = 0; i < bAvailabe.Length; ++i)
		{
			scores[i] = 0;
			bAvailabe[i] = true;
		}

		for (int i = 0; i < bAvailabe.Length; ++i)
		{
			// A cell is dropped when it is off the grid or roped off by anyone but the searching
			// pawn. Free edge cells start with 16 points.
			if (!FieldGrid.IsValidGridLocation(locations[i]))
			{
				bAvailabe[i] = false;
			}
			else if (IsRopedOffLocation(locations[i]) && !IsRopedOffLocationBy(locations[i], i_SelfPlayerPawn.NetworkID))
			{
				bAvailabe[i] = false;
			}
			else
			{
				switch (i)
				{
				case 1:
				case 3:
				case 5:
				case 7:
					scores[i] += 16;
					break;
				}
			}
		}

		// Set priority by Forward.
		if (selfLocation.x < targetLocation.x)
		{
			if (selfLocation.z < targetLocation.z)
			{
				scores[0] += 0;
				scores[1] += 1;
				scores[2] += 4;
				scores[3] += 6;
				scores[4] += 7;
				scores[5] += 5;
				scores[6] += 3;
				scores[7] += 2;
			}
			else
			{
				scores[0] += 3;
				scores[1] += 5;
				scores[2] += 7;
				scores[3] += 6;
				scores[4] += 4;
				scores[5] += 1;
				scores[6] += 0;
				scores[7] += 2;
			}
		}
		else
		{
			if (selfLocation.z < targetLocation.z)
			{
				scores[0] += 4;
				scores[1] += 1;
				scores[2] += 0;
				scores[3] += 2;
				scores[4] += 3;
				scores[5] += 5;
				scores[6] += 7;
				scores[7] += 6;
			}
			else
			{
				scores[0] += 7;
				scores[1] += 5;
				scores[2] += 3;
				scores[3] += 2;
				scores[4] += 0;
				scores[5] += 1;
				scores[6] += 4;
				scores[7] += 6;
			}
		}

		foreach (ISceneObject sceneObj in SceneObjects)
		{
			CFieldObject fieldObj = sceneObj as CFieldObject;
			if (fieldObj == null)
			{
				continue;
			}

			for (int i = 0; i < bAvailabe.Length; ++i)
			{
				if (!bAvailabe[i])
				{
					continue;
				}

				// A cell inside any field object's location range is dropped. A cover cell gains
				// 32 points for each field object that lists it, which outweighs every other
				// bonus.
				if (fieldObj.CheckOverlapLocationRange(locations[i]))
				{
					bAvailabe[i] = false;
				}

				if (fieldObj.IsCoverLocation(locations[i]))
				{
					scores[i] += 32;
				}
			}
		}

		// Pickup high score location.
		int maxScore = -1;
		int maxScoreIndex = -1;
		for (int i = 0; i < locations.Length; ++i)
		{
			if (!bAvailabe[i])
			{
				continue;
			}

			// The comparison is strict, so ties keep the lowest index. When no cell is available,
			// Invalid is returned.
			if (maxScore >= scores[i])
			{
				continue;
			}

			maxScore = scores[i];
			maxScoreIndex = i;
		}
		if (maxScoreIndex >= 0)
		{
			return locations[maxScoreIndex];
		}
		return SIVectorXZ.Invalid;
	}

	public float LastBroadcastTime { get; private set; }

	public bool BroadcastChatMessage(APawnController i_SendFromPC, int i_SendToTeamId, int i_ChatMessageId)
    {
        // Records the send time even when the message is not delivered.
        LastBroadcastTime = Time.time;

		SUserId sendFromUserId;
		bool bSendFromBot;

		if (i_SendFromPC != null && i_SendFromPC.PRI != null)
		{
			IPawnReplicationData prd = i_SendFromPC.PRI.PRD;
			sendFromUserId = prd.UserId;
			bSendFromBot = prd.IsBot;
		}
		else
		{
			// Without a controller or replication info, the message goes out as an empty non-bot
			// sender.
			sendFromUserId = SUserId.Empty;
			bSendFromBot = false;
		}

		return BroadcastChatMessage_Impl
			(
				ref sendFromUserId,
				bSendFromBot,
				i_SendToTeamId,
				i_ChatMessageId
			);
	}

	public bool BroadcastChatMessage(ref SUserId i_SendFromUserId, bool i_bSendFromBot, int i_SendToTeamId, int i_ChatMessageId)
	{
		return BroadcastChatMessage_Impl
			(
				ref i_SendFromUserId,
				i_bSendFromBot,
				i_SendToTeamId,
				i_ChatMessageId
			);
	}

	/// <summary>
	/// Offline, delivery is immediate and local, and this always reports success.
	/// </summary>
	protected virtual bool BroadcastChatMessage_Impl(ref SUserId i_SendFromUserId, bool i_bSendFromBot, int i_SendToTeamId, int i_ChatMessageId)
	{
		OnReceivedChatMessage
			(
				ref i_SendFromUserId,
				i_bSendFromBot,
				i_SendToTeamId,
				i_ChatMessageId
			);
		return true;
	}

	protected void OnReceivedChatMessage(ref SUserId i_SendFromUserId, bool i_bSendFromBot, int i_SendToTeamId, int i_ChatMessageId)
	{
		IUserReplicationData sendFromURD = null;
		IPawnReplicationData sendFromPRD = null;
		// Sender lookups are skipped for an empty id, so handlers receive null sender data.
		if (i_SendFromUserId != SUserId.Empty)
		{
			sendFromURD = CMonoSingleton<CNetworkManager>.Instance.FindCachedURD(ref i_SendFromUserId, i_bSendFromBot);
			sendFromPRD = FindPRD(ref i_SendFromUserId, i_bSendFromBot);
		}

		IChatMessageDef msgDef = CMonoSingleton<CResourceManager>.Instance.DB.GetChatMessageDef(i_ChatMessageId);
		// Unknown message ids are dropped before anyone is notified.
		if (msgDef == null)
		{
			return;
		}

		OnReceivedChatMessage(sendFromURD, i_SendToTeamId, msgDef);

		foreach (ISceneObject obj in SceneObjects)
		{
			APawn pawn = obj as APawn;
			if (pawn == null)
			{
				continue;
			}

			if (pawn.PawnController == null)
			{
				continue;
			}

			// ETeamId.NONE sends to every controlled pawn. Any other team id sends only to pawns
			// on that team.
			if (i_SendToTeamId != ETeamId.NONE && pawn.TeamId != i_SendToTeamId)
			{
				continue;
			}

			pawn.PawnController.OnReceivedChatMessage(sendFromPRD, msgDef);
		}
	}

	/// <summary>
	/// A hook for subclasses, called once per message before the pawn controllers are notified.
	/// </summary>
	protected virtual void OnReceivedChatMessage(IUserReplicationData i_SendFromURD, int i_SendToTeamId, IChatMessageDef i_MsgDef)
	{
	}

	protected override void Awake()
	{
		base.Awake();

		if (CMonoSingleton<CAdxManager>.Instance != null)
		{
		    // Clears character cue sheets before loading settings and the rule definition.
		    CMonoSingleton<CAdxManager>.Instance.RemoveCueSheet_AllCharacter();
		}

		m_GameSettings = CMonoSingleton<CResourceManager>.Instance.DB.GetGameSettings(m_GameSettingsId);
		CurrentGameRuleDef = (CGameRuleDef)CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.gameRuleId);
	}

	protected EFieldRotation GetOffsetRotationForTeam(EFieldRotation in_rot, int team_number)
	{
		// TEAM_B's view is turned half a turn: None and 180 swap, as do 90 and 270. Other teams
		// are returned unchanged.
		if (team_number == ETeamId.TEAM_B)
		{
			switch (in_rot)
			{
			case EFieldRotation.None:
				return EFieldRotation.Clockwise180;
			case EFieldRotation.Clockwise180:
				return EFieldRotation.None;
			case EFieldRotation.Clockwise90:
				return EFieldRotation.Clockwise270;
			case EFieldRotation.Clockwise270:
				return EFieldRotation.Clockwise90;
			default://180以上は非対応
				Debug.LogError("FieldObject Rotation None or 180 Only Supported...");
				return EFieldRotation.None;
			}
		}
		return in_rot;
	}

	protected SIVectorXZ GetOffsetLocationForTeam(SIVectorXZ pos, int teamNumber)
	{
		if (m_MapInfo.Length < 2 || m_MapInfo[ETeamId.TEAM_B] == null)
		{
			Debug.LogError("Please fill m_MapInfo first");
			return pos;
		}

		SIVectorXZ new_loc = pos;

		// TEAM_B cells are mirrored and placed after team A's rows. With team A's z size at 20 and
		// team B's size at (10,20), position (2,3) maps to (7,36). Position z 0 maps to 39 and z
		// 19 maps to 20.
		if (teamNumber == ETeamId.TEAM_B)
		{
			SIVectorXZ mapSizeB =  m_MapInfo[ETeamId.TEAM_B].mapSize;

			//新地図の左向が正方向　旧地図の左向が正方向である
			new_loc = new SIVectorXZ( mapSizeB.x - 1 - pos.x, m_MapInfo[ETeamId.TEAM_B].mapSize.z - pos.z + m_MapInfo[ETeamId.TEAM_A].mapSize.z - 1);
		}

		return new_loc;
	}

	protected int MapCenter
	{
		get
		{
			// Integer division, so a width of 21 gives 10.
			return totalMapSize.x / 2;
		}
	}
	protected SIVectorXZ totalMapSize = new SIVectorXZ();

	protected SIVectorXZ bmw = new SIVectorXZ(0, 0);
	
	//ロープで塞がれている場所は登録できない（勝手に通過不能になるのを防ぐ）
	protected Dictionary<SIVectorXZ, int> m_RopedOffLocationDic = new Dictionary<SIVectorXZ, int>();

	protected override void OnDestroy()
	{
		// Skipped during application quit, when the audio manager may already be gone.
		if (!CMonoSingleton<CAdxManager>.IsAppQuitted && CMonoSingleton<CAdxManager>.Instance != null)
		{
		    CMonoSingleton<CAdxManager>.Instance.RemoveCueSheet_AllCharacter();
		}

		base.OnDestroy ();
	}

	private void OnDrawGizmosSelected()
    {
		Gizmos.color = Color.yellow;
		for (int i = 0; i < m_aFieldObjects.Length; ++i)
		{
            Vector3 v = m_aFieldObjects[i].CenterPosition;
            // Draws each field object's grid area as a yellow box at its center, with the size
            // vector rotated by the object's rotation. A one-unit line shows the object's forward
            // direction.
            Gizmos.DrawCube(
                m_aFieldObjects[i].CenterPosition,
                m_aFieldObjects[i].trans.rotation * new Vector3(m_aFieldObjects[i].FieldGrid.AreaSize.x, m_aFieldObjects[i].FieldGrid.CheckMaxHeight(), m_aFieldObjects[i].FieldGrid.AreaSize.z));
            Gizmos.DrawLine(v, v + m_aFieldObjects[i].trans.forward);
		}
	}
}
