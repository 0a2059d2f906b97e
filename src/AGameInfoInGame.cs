/*
 * Drives an in-game match as an abstract game-info base. BaseProcessCoroutine runs the login step
 * before the base process. GameProcessCoroutine then walks through static scene, field objects,
 * scene, characters, fade-in, pre-match wait, the match loop and two end phases, each an abstract
 * coroutine that subclasses supply. Scene-object registration is mirrored into the HUD sub-canvas
 * and player pawns are sorted into per-team lists. Kills and downs are scored from the game rule
 * data, and query helpers build fresh pawn lists by team or by live attack field objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AGameInfoInGame : AGameInfo
{
	public static AGameInfoInGame Current
	{
		get
		{
			// Null whenever the shared current game info is of a different type.
			return AGameInfo.s_CurrentGameInfo as AGameInfoInGame;
		}
	}

	protected enum EKilledObjectType
	{
		Unknown = 0,
		HumanPlayer = 1,
		BotPlayer = 2,
		FieldObject = 3,
		HeadquartersUnit = 4,
	}

	public MapArea MapArea { get; protected set; }
	private CBallisticLineModelsController m_BallisticLineModelsCtrl;
	public CBallisticLineModelsController BallisticLineModelsController {
		get{ return this.m_BallisticLineModelsCtrl; }
	}

	protected abstract IEnumerator LoginCoroutine();

	/// <summary>
	/// If the spawned instance has no CBallisticLineModelsController, the instance is destroyed and
	/// the field stays null, so callers of BallisticLineModelsController must allow for null.
	/// </summary>
	protected void SetupBallisticLineModel()
	{
		var prefab = CMonoSingleton<CResourceManager>.Instance.Load<GameObject>("Prefabs/Effects/BallisticLines");
		var obj = GameObject.Instantiate<GameObject>(prefab);
		m_BallisticLineModelsCtrl = (obj != null) ? obj.GetComponent<CBallisticLineModelsController>() : null;
		if (m_BallisticLineModelsCtrl == null && obj != null)
		{
			GameObject.Destroy(obj);
		}
	}
	protected abstract IEnumerator SetupStaticScene(int baseMapIdTeam0, int baseMapIdTeam1);
	protected abstract IEnumerator InstantiateFieldObjects();
	protected abstract IEnumerator SetupSceneCoroutine();
	protected abstract IEnumerator SetupCharactersCoroutine();
	protected abstract IEnumerator WaitForMatchCoroutine();
	protected abstract IEnumerator ReadyToGameEndCoroutine();
	protected abstract IEnumerator WaitForGameEndCoroutine();

	protected override bool RegisterSceneObject(ISceneObject i_Obj)
	{
		// The HUD only learns of objects the base accepted; the cast hands it null for objects
		// that cannot take damage.
		var bSucceeded = base.RegisterSceneObject(i_Obj);
		var hud=CUIInGameHud.Current;
		if (hud != null) {
			if(bSucceeded) {
				hud.SubCanvas.RegisterObjectInfo(i_Obj as ITakeDamageObject);
			}
		}
		return bSucceeded;
	}
	protected override bool UnregisterSceneObject(ISceneObject i_Obj)
	{
		// Unlike registration, the HUD entry is removed whether or not the base removal succeeded.
		var bSucceeded = base.UnregisterSceneObject(i_Obj);
		var hud=CUIInGameHud.Current;
		if (hud != null) {
			hud.SubCanvas.UnregisterObjectInfo(i_Obj as ITakeDamageObject);
		}
		return bSucceeded;
	}

	/// <summary>
	/// Must run before registerPlayerPawn or RegisterWavePawn, since it creates the three lists
	/// they add to. Pawns already in the scene enter PlayerPawnList in one AddRange, and the loop
	/// then registers each one and sorts it by team.
	/// </summary>
	protected void initPlayerPawnList()
	{
		PlayerPawnList = new List<CPlayerPawn> ();
		Team0PlayerPawnList = new List<CPlayerPawn>();
		Team1PlayerPawnList = new List<CPlayerPawn>();
		CPlayerPawn[] pawns = GameObject.FindObjectsOfType<CPlayerPawn>();
		PlayerPawnList.AddRange(pawns);
		for(int i=0;i<pawns.Length;++i)
		{
			registerPlayerPawn(pawns[i]);
		}

		Debug.Log("============================================");
		Debug.Log("playerPawns "+PlayerPawnList.Count +" team0 "+Team0PlayerPawnList.Count+"  team1   "+Team1PlayerPawnList.Count);

	}

	protected void registerPlayerPawn(CPlayerPawn p)
	{
		RegisterSceneObject(p);
		// Any team id other than 0, an invalid one included, lands in the team 1 list.
		if (p.TeamId == 0) 
		{
			Team0PlayerPawnList.Add (p);
		}
		else
		{
			Team1PlayerPawnList.Add (p);
		}
	}
		
	/// <summary>
	/// registerPlayerPawn never touches PlayerPawnList, so pawns spawned after initPlayerPawnList
	/// are appended here to keep the full list complete.
	/// </summary>
	public void RegisterWavePawn(CPlayerPawn p)
	{
		registerPlayerPawn (p);
		PlayerPawnList.Add (p);
	}

	/// <summary>
	/// A player pawn with a PRI scores ScoreDownBot or ScoreDownHuman by its bot flag, and
	/// headquarters and field objects score 0. Anything else, a player pawn without a PRI included,
	/// stays Unknown with 0. The friend flag comes from team ids alone, with kInvalid for a missing
	/// instigator or a non-team object.
	/// </summary>
	protected virtual void CheckDownScore(ITakeDamageObject i_Downed, ref SDamageInfo i_DamageInfo,
		out EKilledObjectType o_eKillType, out bool o_bFriendDown, out int o_Score)
	{
		var instigatorPawn = i_DamageInfo.instigatorPawn;
		var instigatorTeamId = instigatorPawn.IsNull() ? CTeamId.kInvalid : instigatorPawn.TeamId;
		var killedTeamObject = i_Downed as ITeamObject;
		var killedTeamId = killedTeamObject.IsNull() ? CTeamId.kInvalid : killedTeamObject.TeamId;
		var killedPawn = i_Downed as APawn;

		var eKillType = EKilledObjectType.Unknown;
		var nScore = 0;
		var bFriendKill = IsSameTeam(instigatorTeamId, killedTeamId);
		if (killedPawn is CPlayerPawn)
		{
			if (!killedPawn.PRI.IsNull())
			{
				if (killedPawn.PRI.PRD.IsBot)
				{
					nScore = GRI.GRD.GameRuleData.ScoreDownBot;
					eKillType = EKilledObjectType.BotPlayer;
				}
				else
				{
					nScore = GRI.GRD.GameRuleData.ScoreDownHuman;
					eKillType = EKilledObjectType.HumanPlayer;
				}
			}
		}
		else if (killedPawn is CHeadquartersUnit )
		{
			Debug.Log("Error.");
			nScore = 0;
			eKillType = EKilledObjectType.HeadquartersUnit;
		}
		else if (killedPawn is CFieldObject)
		{
			Debug.Log("Error.");
			nScore = 0;
			eKillType = EKilledObjectType.FieldObject;
		}

		o_eKillType = eKillType;
		o_Score = nScore;
		o_bFriendDown = bFriendKill;
	}

	/// <summary>
	/// Same shape as CheckDownScore but using the kill score fields, with headquarters scored per
	/// whole unit of damage duration.
	/// </summary>
	protected virtual void CheckKillScore(ITakeDamageObject i_Killed, ref SDamageInfo i_DamageInfo, 
		out EKilledObjectType o_eKillType, out bool o_bFriendKill, out int o_Score)
	{
		var instigatorPawn = i_DamageInfo.instigatorPawn;
		var instigatorTeamId = instigatorPawn == null ? CTeamId.kInvalid : instigatorPawn.TeamId;
		var killedTeamObject = i_Killed as ITeamObject;
		var killedTeamId = killedTeamObject.IsNull() ? CTeamId.kInvalid : killedTeamObject.TeamId;
		var killedPawn = i_Killed as APawn;

		var eKillType = EKilledObjectType.Unknown;
		var nScore = 0;
		var bFriendKill = IsSameTeam(instigatorTeamId, killedTeamId);
		if (killedPawn is CPlayerPawn)
		{
			if (killedPawn.PRI != null)
			{
				if (killedPawn.PRI.PRD.IsBot)
				{
					nScore = GRI.GRD.GameRuleData.ScoreKillBot;
					eKillType = EKilledObjectType.BotPlayer;
				}
				else
				{
					nScore = GRI.GRD.GameRuleData.ScoreKillHuman;
					eKillType = EKilledObjectType.HumanPlayer;
				}
			}
		}
		else if (killedPawn is CHeadquartersUnit )
		{
			// The cast truncates toward zero: a duration of 2.7 with ScoreDamageHQ 10 gives 2 × 10
			// = 20, and any duration under 1 scores 0.
			var nDamageTerm = (int)i_DamageInfo.duration;
			nScore = GRI.GRD.GameRuleData.ScoreDamageHQ * nDamageTerm;
			eKillType = EKilledObjectType.HeadquartersUnit;
		}
		else if (killedPawn is CFieldObject)
		{
			nScore = GRI.GRD.GameRuleData.ScoreKillFieldObject;
			eKillType = EKilledObjectType.FieldObject;
		}

		o_eKillType = eKillType;
		o_bFriendKill = bFriendKill;
		o_Score = nScore;
	}

	protected override IEnumerator BaseProcessCoroutine()
	{
		Debug.Log("AGameInfoInGame.BaseProcessCoroutine");
		yield return StartCoroutine(LoginCoroutine());
		yield return StartCoroutine(base.BaseProcessCoroutine());
	}

	/// <summary>
	/// Each phase is awaited before the next starts, so later steps can rely on earlier ones.
	/// </summary>
	protected override IEnumerator GameProcessCoroutine()
	{
		var baseMapIdTeam0 = GRI.GRD.GetBaseMapId(CTeamId.k0);
		var baseMapIdTeam1 = GRI.GRD.GetBaseMapId(CTeamId.k1);

		Debug.Log ("SetupStaticScene");
		// 静的シーン構築
		yield return StartCoroutine(SetupStaticScene(baseMapIdTeam0, baseMapIdTeam1));

		Debug.Log ("InstantiateFieldObjects");
		// 非操作フィールドオブジェクト構築
		yield return StartCoroutine(InstantiateFieldObjects());

		Debug.Log ("SetupScene");
		// 操作オブジェクトを除くシーン構築
		yield return StartCoroutine(SetupSceneCoroutine());

		Debug.Log ("SetupCharacter");
		// 操作オブジェクト構築
		yield return StartCoroutine(SetupCharactersCoroutine());

		// Needs LocalPlayerController.Pawn and its PRI, which are only read after character setup
		// has finished.
		SingletonBase<ReplicationDataCache>.Instance.SetLocalPawnReplicationData(LocalPlayerController.Pawn.PRI.PRD);

		// スクリーンを黒画面からフェードする
		yield return CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeIn(0.5f);
		WorldEffect.instance.ActivateEffect ();
		// 試合前のプレイヤー操作を待つ
		yield return StartCoroutine(WaitForMatchCoroutine());
		CUIInGameHud.Current.UITop.RegisterAllPlayer ();
		// 試合開始
		StartMatch();

		// 試合更新 ~ 終了待ち
		yield return StartCoroutine(MatchInProgressCoroutine());

		// 試合終了
		EndMatch();
		// 結果処理
		yield return StartCoroutine(ReadyToGameEndCoroutine());
		// 結果表示
		yield return StartCoroutine(WaitForGameEndCoroutine());

		GameDef.IsInGame = false;
	}

	/// <summary>
	/// The HUD comes from an additively loaded scene, so CUIInGameHud.Current may still be null
	/// early in setup.
	/// </summary>
	protected override List<string> SetupLoadSceneAdditive()
	{
		var loadSceneAdditiveNameList = new List<string>();
		loadSceneAdditiveNameList.Add("UIInGameHud");
		return loadSceneAdditiveNameList;
	}

	protected override List<string> SetupNextLoadScene()
	{
		var nextLoadSceneNameList = new List<string>();
		nextLoadSceneNameList.Add("home");
		return nextLoadSceneNameList;
	}

	/// <summary>
	/// On leaving the scene, background music stops and the game server connection is closed.
	/// </summary>
	public override void OnExitScene()
	{
		var soundMgr = CMonoSingleton<CAdxManager>.Instance;
		soundMgr.StopBGM();

		var netMgr = CMonoSingleton<CNetworkManager>.Instance;
		netMgr.Disconnect(EServerSelect.GameServer, false);
	}

	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Team ids other than k0 and k1 get the list of all player pawns; the stored lists themselves
	/// are returned.
	/// </summary>
	public List<CPlayerPawn> GetPlayerPawns(int teamId)
	{
		switch (teamId) {
		case CTeamId.k0:
			return Team0PlayerPawnList;
		case CTeamId.k1:
			return Team1PlayerPawnList;
		default:
			return this.PlayerPawnList;
		}
	}
	/// <summary>
	/// Keeps the pawns on teamId's side; GetAttackFieldObjectPawnsNot keeps the rest of the same
	/// source.
	/// </summary>
	public List<APawn> GetAttackFieldObjectPawns(int teamId)
	{
		List<APawn> pawns = new List<APawn>();
		foreach(APawn p in GetAllAttackFieldObjectPawns())
		{
			if (!IsSameTeam (teamId, p.TeamId))
				continue;
			pawns.Add (p);
		}
		return pawns;
	}
	public List<APawn> GetAttackFieldObjectPawnsNot(int teamId)
	{
		List<APawn> pawns = new List<APawn>();
		foreach(APawn p in GetAllAttackFieldObjectPawns())
		{
			if (IsSameTeam (teamId, p.TeamId))
				continue;
			pawns.Add (p);
		}
		return pawns;
	}
	/// <summary>
	/// Keeps scene objects that are pawns implementing IAttackFieldObject and are Alive or Downed.
	/// A new list is built on each call.
	/// </summary>
	public List<APawn> GetAllAttackFieldObjectPawns()
	{
		List<APawn> pawns = new List<APawn>();

		foreach(var o in SceneObjects)
		{

			APawn p = o as APawn;
			if(p == null)
				continue;
			if (!(o is IAttackFieldObject))
				continue;
			if (p.AliveState != EAliveState.Alive && p.AliveState != EAliveState.Downed)
				continue;
			
			pawns.Add (p);
		}
		return pawns;
	}

}
