/*
 * Runs one match from scene load to the next scene, and is the base that each game mode extends.
 * Awake adds the essential components, caches the CGameReplicationInfo and claims the static
 * current instance. Start then runs BaseProcessCoroutine, which waits for loading, loads any
 * additive scenes, runs the match (StartMatch, the derived MatchInProgressCoroutine, EndMatch) and
 * picks the next scene. Objects register in the shared SceneObjects list, which pawn lookups,
 * match start/end notification and chat delivery all scan. Damage, down and kill events first pass
 * through the virtual checks, then reach scoring hooks and local-player hooks. Chat is censored
 * against a banned-word list and sent to peers by RPC.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

using System.Text.RegularExpressions;

/// <summary>
/// ゲーム毎のゲーム進行管理.
/// </summary>
public abstract class AGameInfo : CMonoBehaviour
{
	/// <summary>
	/// Gets the m_ spawn point team0.
	/// </summary>
	/// <value>The m_ spawn point team0.</value>
	public CSpawnPoint[] m_SpawnPointTeam0 { protected set; get; }
	/// <summary>
	/// Gets the m_ spawn point team1.
	/// </summary>
	/// <value>The m_ spawn point team1.</value>
	public CSpawnPoint[] m_SpawnPointTeam1 { protected set; get; }

	/// <summary>
	/// プレイヤーポーンリスト.
	/// </summary>
	/// <value>The player pawn list.</value>
	public List<CPlayerPawn> PlayerPawnList { protected set; get; }
	/// <summary>
	/// Gets the team0 player pawn list.
	/// </summary>
	/// <value>The team0 player pawn list.</value>
	public List<CPlayerPawn> Team0PlayerPawnList { protected set; get; }
	/// <summary>
	/// Gets the team1 player pawn list.
	/// </summary>
	/// <value>The team1 player pawn list.</value>
	public List<CPlayerPawn> Team1PlayerPawnList { protected set; get; }

	protected bool isStatic { get { return this.IsStatic; } }
	/// <summary>
	/// Filled in Awake by GetComponent on this GameObject and stays null if that component is
	/// absent; CanDowned reads the rule data through it.
	/// </summary>
	protected CGameReplicationInfo m_GRI;
	/// <summary>
	/// Handle on the running GameProcessCoroutine, so BaseProcessCoroutine can wait for the match
	/// to finish before choosing the next scene.
	/// </summary>
	protected Coroutine m_GameProcessCoroutine;
	/// <summary>
	/// Awake sets this to an empty array, so the first ForEachSpawnPoint call fills it from the
	/// scene; derived classes can replace it through the SpawnPoints setter.
	/// </summary>
	private CSpawnPoint[] m_aSpawnPoints;
	/// <summary>
	/// Filled lazily by the LocalPlayerController getter or by derived code; LocalPlayerTeamId and
	/// the Damaged/Downed/Killed routing read the field directly, so they see null until one of
	/// those has run.
	/// </summary>
	protected APawnController m_LocalPlayerController;
	/// <summary>
	/// Set true by StartMatch and false by EndMatch; CheckTakeDamageLevel disables all damage while
	/// it is false.
	/// </summary>
	protected bool m_bMatchInProgress;
	/// <summary>
	/// Set only by EndMatch and reset only in Awake, so once a match ends CanRespawn refuses every
	/// pawn for the rest of this instance's life.
	/// </summary>
	protected bool m_bMatchEnd;
	/// <summary>
	/// Static handle behind Current; Awake assigns it, OnDestroy clears it, and Current or
	/// RegisterSceneObjectOnCurrentScene search the scene again when it is null.
	/// </summary>
	protected static AGameInfo s_CurrentGameInfo;
	public bool SkipStartup;
	/// <summary>
	/// When true, GameProcessCoroutine stops the match early and BaseProcessCoroutine loads
	/// "Shop_gold" instead of the scenes from SetupNextLoadScene.
	/// </summary>
	protected bool m_ToShopGold;
	private bool IsStatic = true;

	public abstract bool IsOnlineGame { get; }

	//----------------------------------------------------------------
	// Singleton
	//----------------------------------------------------------------
	/// <summary>
	/// Gets the current.
	/// </summary>
	/// <value>The current.</value>
	public static AGameInfo Current
	{
		get
		{
			// The search covers calls made before any Awake has run or after OnDestroy;
			// FindObjectOfType yields null when no instance exists, so Current can return null.
			if (s_CurrentGameInfo == null)
			{
				s_CurrentGameInfo = FindObjectOfType<AGameInfo>();
			}
			return s_CurrentGameInfo;
		}
	}
	/// <summary>
	/// Gets the GR.
	/// </summary>
	/// <value>The GR.</value>
	public CGameReplicationInfo GRI
	{
		get { return this.m_GRI; }
	}

	/// <summary>
	/// Gets a value indicating whether this instance is coop game.
	/// </summary>
	/// <value><c>true</c> if this instance is coop game; otherwise, <c>false</c>.</value>
	public bool IsCoopGame
	{
		get
		{
			int ruleID;
			int storyID;
			CMonoSingleton<CSystemManager>.Instance.GameConfig.GetCurrentGameRuleAndStoryID(out ruleID, out storyID);
			// Rule ID 0 means no rule is set, so the mode counts as neither coop nor battle and
			// the database is not asked.
			if (ruleID == 0) return false;
			if(CMonoSingleton<CResourceManager>.Instance.DB.IsCoopGame(ruleID)) return true;
			return false;
		}
	}
	/// <summary>
	/// Gets a value indicating whether this instance is battle game.
	/// </summary>
	/// <value><c>true</c> if this instance is battle game; otherwise, <c>false</c>.</value>
	public bool IsBattleGame
	{
		get
		{
			int ruleID;
			int storyID;
			CMonoSingleton<CSystemManager>.Instance.GameConfig.GetCurrentGameRuleAndStoryID(out ruleID, out storyID);
			if (ruleID == 0) return false;
			if (CMonoSingleton<CResourceManager>.Instance.DB.IsBattleGame(ruleID)) return true;
			return false;
		}
	}

	/// <summary>
	/// Gets a value indicating whether this instance is tutorial mode.
	/// </summary>
	/// <value><c>true</c> if this instance is tutorial mode; otherwise, <c>false</c>.</value>
	public bool IsTutorialMode
	{
		get
		{
			// Tutorial mode lasts until the tutorial step Complete is marked finished in the saved
			// user data.
			return !CMonoSingleton<CSaveDataManager>.Instance.UserData.GetTutorialData().IsFinished(ETutorialStep.Complete);
		}
	}

	//----------------------------------------------------------------
	// ゲーム進行に関係するオブジェクト
	//----------------------------------------------------------------

	/// <summary>
	/// マップ ロード時の処理を RPC 通信で行うため、
	/// マップ ロード時に、その処理で使用するオブジェクトが無いと問題になる。
	/// マップ ロード時に、その処理で使用するオブジェクトを生成している暇が無いのは、
	/// 通信経由の RPC 関数が来てしまうため。
	/// さらに、PUN はオブジェクトが無い状態で、
	/// PhotonView.TransferOwnership 関数を呼ぶと、予期せぬ通信状態になることも判明している。
	/// 通信リソースが用意される前に、ゲーム進行に関係するオブジェクト、
	/// ゲーム進行中に役立つオブジェクトを生成しておく。
	/// </summary>
	protected abstract void AddEssentialComponents();
	/// <summary>
	/// Names the scenes to load after the match; a null or empty result makes BaseProcessCoroutine
	/// call OnExitScene and ExitScene instead of loading.
	/// </summary>
	protected abstract List<string> SetupNextLoadScene();
	/// <summary>
	/// Not started as a Unity coroutine itself; GameProcessCoroutine steps it by hand with MoveNext
	/// and passes each yielded value on to Unity.
	/// </summary>
	protected abstract IEnumerator MatchInProgressCoroutine();

	//----------------------------------------------------------------
	// シーン内オブジェクト管理
	//----------------------------------------------------------------
	private LinkedList<ISceneObject> m_SceneObjects = new LinkedList<ISceneObject>();
	/// <summary>
	/// Gets the scene objects.
	/// </summary>
	/// <value>The scene objects.</value>
	public LinkedList<ISceneObject> SceneObjects { get { return this.m_SceneObjects; } }

	public CSpawnPoint[] SpawnPoints
	{
		get { return this.m_aSpawnPoints; }
		protected set { this.m_aSpawnPoints = value; }
	}

	public APawnController LocalPlayerController
	{
		get
		{
			// When no CPlayerController exists the field stays null, so every later call searches
			// the scene again.
			if (this.m_LocalPlayerController == null)
			{
				this.m_LocalPlayerController = FindObjectOfType<CPlayerController>();
			}
			return this.m_LocalPlayerController;
		}
	}

	public int LocalPlayerTeamId
	{
		get
		{
			// Reads the cached field, not the property, so it returns -1 until the controller has
			// been looked up or assigned, even if one exists in the scene.
			if (this.m_LocalPlayerController != null)
			{
				return this.m_LocalPlayerController.TeamId;
			}
			return -1;
		}
	}

	public bool IsMatchInProgress
	{
		get { return this.m_bMatchInProgress; }
	}

	public bool IsMatchEnd
	{
		get { return this.m_bMatchEnd; }
	}

	/// <summary>
	/// With false, hits between pawns that IsSameTeam treats as allies are turned into
	/// EnableButNoDamage by CheckTakeDamageLevel.
	/// </summary>
	public virtual bool EnableFriendlyFire
	{
		get { return false; }
	}

	public bool ToShopGold
	{
		get { return this.m_ToShopGold; }
		set
		{
			// Clearing the flag always applies; setting it is ignored while the current scene is
			// already "Shop_gold", so the shop scene can't schedule a reload of itself.
			if (!value || CMonoSingleton<CSystemManager>.Instance.GetCurrentScene() != "Shop_gold")
			{
				this.m_ToShopGold = value;
			}
		}
	}

	/// <summary>
	/// Registers the scene object on current.
	/// </summary>
	/// <returns><c>true</c>, if scene object on current was registered, <c>false</c> otherwise.</returns>
	/// <param name="i_Obj">Object.</param>
	public static bool RegisterSceneObjectOnCurrentScene(ISceneObject i_Obj)
	{
		// Same lazy search as Current; returns false when no instance exists or when
		// RegisterSceneObject rejects the object.
		if (s_CurrentGameInfo == null)
		{
			s_CurrentGameInfo = FindObjectOfType<AGameInfo>();
		}
		return (s_CurrentGameInfo != null && s_CurrentGameInfo.RegisterSceneObject(i_Obj));
	}

	/// <summary>
	/// Unregisters the scene object from current.
	/// </summary>
	/// <param name="i_Obj">Object.</param>
	public static void UnregisterSceneObjectFromCurrentScene(ISceneObject i_Obj)
	{
		// No scene search here: with no cached instance the call does nothing.
		if (s_CurrentGameInfo != null)
		{
			s_CurrentGameInfo.UnregisterSceneObject(i_Obj);
		}
	}

	/// <summary>
	/// Registers the scene object.
	/// </summary>
	/// <returns><c>true</c>, if scene object was registered, <c>false</c> otherwise.</returns>
	/// <param name="i_Obj">Object.</param>
	protected virtual bool RegisterSceneObject(ISceneObject i_Obj)
	{
		// A repeat registration still returns true but does not call OnRegisteredOnScene a second
		// time; Contains is a linear scan of the list.
		if (i_Obj.IsNull())
		{
			return false;
		}
		if (!m_SceneObjects.Contains(i_Obj))
		{
			m_SceneObjects.AddLast(i_Obj);
			i_Obj.OnRegisteredOnScene(this);
		}
		return true;
	}

	/// <summary>
	/// Unregisters the scene object.
	/// </summary>
	/// <returns><c>true</c>, if scene object was unregistered, <c>false</c> otherwise.</returns>
	/// <param name="i_Obj">Object.</param>
	protected virtual bool UnregisterSceneObject(ISceneObject i_Obj)
	{
		// Returns false for objects that were never registered, so OnUnregisteredFromScene runs at
		// most once per registration.
		if (i_Obj == null)
		{
			return false;
		}
		if (m_SceneObjects.Remove(i_Obj))
		{
			i_Obj.OnUnregisteredFromScene();
			return true;
		}
		return false;		// そんな管理オブジェクトは無い
	}

	public APawn FindPawn(SUserId i_UserId, bool i_bBot = false)
	{
		// An empty ID returns null at once; otherwise the first registered pawn with a PRI whose
		// bot flag and user ID both match is returned, so a bot and a human with the same ID are
		// told apart.
		if(i_UserId == SUserId.Empty)
		{
			return null;
		}
		foreach(ISceneObject i_object in this.SceneObjects)
		{
			APawn pawn = i_object as APawn;
			if(pawn.IsNull())
			{
				continue;
			}
			CPawnReplicationInfo PRI = pawn.PRI;
			if(PRI.IsNull())
			{
				continue;
			}
			if(i_bBot == PRI.PRD.IsBot && i_UserId == PRI.PRD.UserId)
			{
				return pawn;	// IDとオブジェクトの一致が取れた
			}
		}
		return null;		// そんな管理オブジェクトは無い
	}

	//----------------------------------------------------------------
	// UMB が自動的に呼び出す関数
	//----------------------------------------------------------------
	protected virtual void Start()
	{
		// Awake has already run when Start is called, so the static instance and m_GRI are set
		// before the process coroutine begins.
		base.StartCoroutine(this.BaseProcessCoroutine());
	}

	/// <summary>
	/// Determines whether this instance is same team the specified i_TeamIdA i_TeamIdB.
	/// </summary>
	/// <returns><c>true</c> if this instance is same team the specified i_TeamIdA i_TeamIdB; otherwise, <c>false</c>.</returns>
	/// <param name="i_TeamIdA">I team identifier a.</param>
	/// <param name="i_TeamIdB">I team identifier b.</param>
	public virtual bool IsSameTeam(int i_TeamIdA, int i_TeamIdB)
	{
		// Negative IDs mean no team: (-1, -1) and even (-1, -2) count as the same team, (-1, 0)
		// does not, and (0, 0) does.
		if (i_TeamIdA < 0 && i_TeamIdB < 0)
		{	// チーム戦以外は、どっちもチーム ID が -1
			return true;
		}
		if (i_TeamIdA == i_TeamIdB)
		{
			return true;
		}
		return false;		// それ以外は、たまたま同じチームになっているだけか、もともと -1 かのどちらか
	}

	public void ForEachSpawnPoint(int i_TeamId, Func<CSpawnPoint, bool> i_Callback)
	{
		// The callback returns false to stop the walk, which GetSpawnPointByTeamPlayerIndex uses
		// to stop at the wanted index.
		if (i_Callback == null)
		{
			return;
		}
		if (m_aSpawnPoints == null || m_aSpawnPoints.Length == 0)
		{
			m_aSpawnPoints = FindObjectsOfType<CSpawnPoint>();
			Debug.Log("spawnpoints was empty. now: " + m_aSpawnPoints.Length);
		}
		foreach (CSpawnPoint spawn_point in m_aSpawnPoints)
		{
			// A negative team ID visits only neutral points (negative TeamId); a team ID of 0 or
			// more visits only points with exactly that ID, so team points and neutral points
			// never mix.
			if (i_TeamId < 0 && spawn_point.TeamId < 0)
			{
				if (!i_Callback(spawn_point))
				{
					break;
				}
			}
			else if (0 <= i_TeamId && spawn_point.TeamId == i_TeamId)
			{
				if (!i_Callback(spawn_point))
				{
					break;
				}
			}
		}
	}
	public List<CSpawnPoint> GetSpawnPointList(int i_TeamId)
	{
		// The per-team arrays win only when both are set; any ID other than 0 picks team 1's
		// array, so -1 or 2 also return team 1. The result is always a new list that the caller
		// may change.
		if (this.m_SpawnPointTeam0 != null && this.m_SpawnPointTeam1 != null)
		{
			CSpawnPoint[] spawn_points = (i_TeamId != 0) ? this.m_SpawnPointTeam1 : this.m_SpawnPointTeam0;
			List<CSpawnPoint> spawn_point_list = new List<CSpawnPoint>();
			spawn_point_list.AddRange(spawn_points);
			return spawn_point_list;
		}
		List<CSpawnPoint> spawn_point_list2 = new List<CSpawnPoint>();
		// This fallback filters by exact team ID and, unlike ForEachSpawnPoint, does not fill
		// m_aSpawnPoints from the scene when it is empty.
		foreach (CSpawnPoint spawn_point in this.m_aSpawnPoints)
		{
			if(spawn_point.TeamId == i_TeamId)
			{
				spawn_point_list2.Add(spawn_point);
			}
		}
		return spawn_point_list2;
	}

	/// <summary>
	/// Gets the spawn point by identifier.
	/// </summary>
	/// <returns>The spawn point by identifier.</returns>
	/// <param name="i_Id">I identifier.</param>
	public CSpawnPoint GetSpawnPointById(int i_Id)
	{
		if (m_aSpawnPoints == null)
		{
			return null;
		}
		// Linear scan that returns the first point with the ID, or null when no point has it.
		foreach (CSpawnPoint spawn_point in m_aSpawnPoints)
		{
			if (spawn_point.Id == i_Id)
			{
				return spawn_point;
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the player pawn list.
	/// </summary>
	/// <returns>The player pawn list.</returns>
	public List<CPlayerPawn> GetPlayerPawnList()
	{
		if (null != this.PlayerPawnList)
		{
			// The list is built once and then reused, so pawns registered later are missing from
			// it unless derived code resets PlayerPawnList.
			return this.PlayerPawnList;
		}
		this.PlayerPawnList = new List<CPlayerPawn>();
		// Built from AGameInfo.Current's registry, not necessarily this instance's, keeping only
		// entries that are CPlayerPawn.
		foreach (ISceneObject scene_object in AGameInfo.Current.SceneObjects)
		{
			CPlayerPawn player_pawn = scene_object as CPlayerPawn;
			if (player_pawn.IsNull())
			{
				continue;
			}
			this.PlayerPawnList.Add(player_pawn);
		}
		return this.PlayerPawnList;
	}

	/// <summary>
	/// Gets the spawn point by team player index.
	/// </summary>
	/// <returns>The spawn point by team player index.</returns>
	/// <param name="i_TeamId">I team identifier.</param>
	/// <param name="i_TeamPlayerIndex">I team player index.</param>
	public CSpawnPoint GetSpawnPointByTeamPlayerIndex(int i_TeamId, int i_TeamPlayerIndex)
	{
		if (i_TeamPlayerIndex < 0)
		{
			return null;
		}
		int index = 0;
		CSpawnPoint spawn_point = null;
		this.ForEachSpawnPoint(i_TeamId, (point) =>
		{
			// index counts the points visited in ForEachSpawnPoint order: asking for index 2
			// returns the third matching point and stops the walk there; with fewer points
			// spawn_point stays null.
			if (index++ == i_TeamPlayerIndex)
			{
				spawn_point = point;
				return false;
			}
			return true;
		});
		return spawn_point;
	}

	/// <summary>
	/// Gets the random unused spawn point.
	/// </summary>
	/// <returns>The random unused spawn point.</returns>
	public CSpawnPoint GetRandomUnusedSpawnPoint()
	{
		// A point counts as used only when some CPlayerPawn's position equals the point's
		// position, so a pawn that has moved off the point frees it; team IDs are ignored.
		List<Vector3> all_pos = new List<Vector3>();
		// プレイヤだけ数えればいい. NPC も数えるなら、この箇所を変更.
		CPlayerPawn[] player_pawns = FindObjectsOfType<CPlayerPawn>();
		foreach (CPlayerPawn player_pawn in player_pawns)
		{
			all_pos.Add(player_pawn.transform.position);
		}
		List<CSpawnPoint> unused_spawn_points = new List<CSpawnPoint>();
		// Reads SpawnPoints as it stands, with no scene refill, so it returns null while the array
		// is still empty.
		foreach(CSpawnPoint job in SpawnPoints)
		{
			if(!all_pos.Contains(job.transform.position))
			{
				unused_spawn_points.Add(job);
			}
		}
		if (0 == unused_spawn_points.Count)
		{
			Debug.LogError("Couldnt find unused spawn point");
			return null;
		}
		// Random.Range with int arguments excludes the upper bound, so with 3 unused points the
		// index is 0, 1 or 2.
		return unused_spawn_points[UnityEngine.Random.Range(0, unused_spawn_points.Count)];
	}

	/// <summary>
	/// Determines whether this instance can join team the specified i_Obj i_TeamId.
	/// </summary>
	/// <returns><c>true</c> if this instance can join team the specified i_Obj i_TeamId; otherwise, <c>false</c>.</returns>
	/// <param name="i_Obj">Object.</param>
	/// <param name="i_TeamId">Team identifier.</param>
	protected virtual bool CanJoinTeam(ITeamObject i_Obj, int i_TeamId)
	{
		// The base rule rejects only a missing object; derived modes add their own limits.
		if (i_Obj.IsNull())
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Determines whether this instance can change team the specified i_Obj i_TeamId.
	/// </summary>
	/// <returns><c>true</c> if this instance can change team the specified i_Obj i_TeamId; otherwise, <c>false</c>.</returns>
	/// <param name="i_Obj">I object.</param>
	/// <param name="i_TeamId">I team identifier.</param>
	public virtual bool CanChangeTeam(ITeamObject i_Obj, int i_TeamId)
	{
		if (i_Obj.IsNull())
		{
			return false;
		}
		// Changing is refused when neither side is a team (both negative) or the object is already
		// on the target team; going from 0 to 1 or from -1 to 0 is allowed.
		if (i_Obj.TeamId < 0 && i_TeamId < 0)
		{	// チーム戦以外は、操作は無い
			return false;
		}
		if (i_Obj.TeamId == i_TeamId)
		{
			return false;		// Already joined!
		}
		return true;
	}

	/// <summary>
	/// コンテンツ固有の復活ルール　または　お蔵入りした復活ルールによって、不定.
	/// </summary>
	/// <returns><c>true</c> if this instance can respawn the specified i_Pawn; otherwise, <c>false</c>.</returns>
	/// <param name="i_Pawn">I pawn.</param>
	public virtual bool CanRespawn(APawn i_Pawn)
	{
		// After EndMatch no pawn can respawn, whatever the derived rules say.
		if (this.m_bMatchEnd)
		{
			return false;
		}
		if (i_Pawn == null)
		{
			return false;
		}
		return true;
	}

	public virtual bool Respawn(APawnController i_Controller, CSpawnPoint i_Point)
	{
		// Fails when the controller has no pawn, because the chosen point is stored on that pawn.
		if (i_Controller.Pawn == null)
		{
			return false;
		}
		int team_id = i_Controller.TeamId;

		CSpawnPoint spawn_point = i_Point;
		// A given point is used as is, without CanSpawnFrom; otherwise a non-negative team tries
		// its own points first, and a negative team goes straight to the neutral search below.
		if (spawn_point == null && 0 <= team_id)
		{
			foreach (CSpawnPoint sp in this.m_aSpawnPoints)
			{
				if (sp.TeamId == team_id && i_Controller.CanSpawnFrom(sp))
				{
					spawn_point = sp;
					break;
				}
			}
		}
		if (spawn_point == null)
		{
			// Neutral points are the fallback when no team point accepts the controller; the first
			// one CanSpawnFrom accepts wins, in array order.
			foreach (CSpawnPoint sp in this.m_aSpawnPoints)
			{
				if (sp.TeamId < 0 && i_Controller.CanSpawnFrom(sp))
				{
					spawn_point = sp;
					break;
				}
			}
		}

		if (spawn_point == null)
		{
			return false;
		}

		// LastSpawnPoint is stored before Restart is called.
		i_Controller.Pawn.LastSpawnPoint = spawn_point;

		i_Controller.Restart();
		return true;
	}

	//----------------------------------------------------------------
	// シーンのサイクルイベント
	//----------------------------------------------------------------
	protected virtual void OnSceneLoad()
	{
		// Under Unity's legacy networking, sending on group 0 and the incoming message queue are
		// paused before a scene change so RPCs are not handled while scenes are being swapped.
		if(CMonoSingleton<CNetworkManager>.Instance.IsUnityLegacy)
		{
			Network.SetSendingEnabled(0, false);
			Network.isMessageQueueRunning = false;
		}
	}
	protected virtual void OnSceneLoaded()
	{
		if (CMonoSingleton<CNetworkManager>.Instance.IsUnityLegacy)
		{
			// Undoes OnSceneLoad in reverse order: the level prefix takes the new scene's build
			// index, then the queue and sending resume.
			Network.SetLevelPrefix(SceneManager.GetActiveScene().buildIndex);
			Network.isMessageQueueRunning = true;
			Network.SetSendingEnabled(0, true);
		}
	}

	/// <summary>
	/// 必要なら、各派生クラスで m_bMatchInProgress を立てる.
	/// </summary>
	protected virtual void StartMatch()
	{
		// The flag is set before the pawns are told, so during OnMatchStart they already see
		// IsMatchInProgress and can take damage.
		this.m_bMatchInProgress = true;

		foreach (ISceneObject scene_object in this.SceneObjects)
		{
			APawn pawn = scene_object as APawn;
			if (pawn != null)
			{
				pawn.OnMatchStart();
			}
		}
	}

	protected virtual void EndMatch()
	{
		// Both flags change before the pawns are told, so during OnMatchEnd damage is already
		// disabled and CanRespawn refuses.
		this.m_bMatchInProgress = false;
		this.m_bMatchEnd = true;

		foreach (ISceneObject scene_object in this.SceneObjects)
		{
			APawn pawn = scene_object as APawn;
			if (pawn != null)
			{
				pawn.OnMatchEnd();
			}
		}
	}

	/// <summary>
	/// シーンのロードはすべて読み込み中扱いの中で行う.
	/// ネットワークを介さず、すべて完全ローカルで行うのだから、SceneManager.LoadScene 系は、非同期ではなくていい.
	/// フェードアウト中 と カーテンの狭間を狙って、処理を折る.
	/// それによる遅さよりなら、素直に LoadScene して、処理は同じにする.
	/// </summary>
	protected virtual List<string> SetupLoadSceneAdditive()
	{
		// null, the default, means no additive scenes, and BaseProcessCoroutine skips
		// LoadSceneAdditiveCoroutine.
		return null;
	}

	/// <summary>
	/// 戻り先はホーム画面を決め打つ.
	/// GameRulID を見て、戻り先を変えるようなケースは発生しなそうなので.
	/// 必要になったら考える.
	/// </summary>
	protected string GetLastScene()
	{
		// Always "home", whatever the rule.
		string scene_name = "home";
		return scene_name;
	}
	/// <summary>
	/// Called by BaseProcessCoroutine, right before ExitScene, when SetupNextLoadScene gives no
	/// scenes.
	/// </summary>
	public virtual void OnExitScene()
	{
	}
	public virtual void ExitScene()
	{
	}


	//----------------------------------------------------------------
	// ダメージ通知
	//----------------------------------------------------------------
	/// <summary>
	/// Checks the take damage level.
	/// </summary>
	/// <returns>The take damage level.</returns>
	/// <param name="i_Damaged">I damaged.</param>
	/// <param name="i_Info">I info.</param>
	public virtual ETakeDamageLevel CheckTakeDamageLevel(ITakeDamageObject i_Damaged, ref SDamageInfo i_Info)
	{
		// CheckTakeDamage とは、「ダメージ」を処理するかどうかの判定関数です.
		// 不滅のように、 「ダメージは受けるドン」 に使うことを想定しています.
		// あくまで、この関数を通る時点では、ダメージとして計上していますので、ダメージ値の取り扱いをしてはいけません.
		// 具体的にどの処理を行うかを関数のIfに入れます（当面の間は味方の時に切り替えるくらい）.
		// 結果は Enum（詳しくは DamageType を参照して下さい）で返却して下さい.
		// 例えば、ランペイジがダメージを食らってランペイジ値を減らしたくないときは、ここで
		// return ETakeDamageLevel.Enable;
		// と返却するのではなく
		// return ETakeDamageLevel.EnableButNoDamage;
		//として下さい（※これに関しては両方のパラメータが渡ってくる BattleInfo で処理をした方が良いかもしれません）
		//CTakeDamageObject に対しては、渡ってこないようにしてください.

		if (i_Damaged.IsNull() || !this.IsMatchInProgress)
		{
			// Nothing takes damage before StartMatch or after EndMatch.
			return ETakeDamageLevel.Disable;
		}
		ITeamObject team_object = i_Damaged as ITeamObject;
		// All four tests must hold; with EnableFriendlyFire false and two pawns both on team -1,
		// IsSameTeam returns true, so their hits become EnableButNoDamage.
		if (!this.EnableFriendlyFire						// 味方ダメージが通知されない設定か
			&& !team_object.IsNull()						// ダメージを受けたのはチームオブジェクト
			&& !i_Info.instigatorPawn.IsNull()				// 攻撃したのがポーン
			&& this.IsSameTeam(team_object.TeamId, i_Info.instigatorPawn.TeamId))		// 同じチーム
		{
			return ETakeDamageLevel.EnableButNoDamage;
		}
		return ETakeDamageLevel.Enable;
	}

	/// <summary>
	/// Damaged the specified i_Damaged and i_Info.
	/// </summary>
	/// <returns>The damaged.</returns>
	/// <param name="i_Damaged">I damaged.</param>
	/// <param name="i_Info">I info.</param>
	public virtual void Damaged(ITakeDamageObject i_Damaged, ref SDamageInfo i_Info)
	{
		// このゲーム タイプが採用しているルールに則って、ダメージを採点します.
		this.ScoreDamage(i_Damaged, ref i_Info);

		// ダメージを与えたのがローカル プレイヤーの場合、処理を実行する.
		if (this.m_LocalPlayerController != null)
		{
			// ScoreDamage has already run for every hit; the local hook runs only when the cached
			// local controller's pawn is the very same object as the instigator.
			if(this.m_LocalPlayerController.Pawn != null)
			{
				if(i_Info.instigatorPawn != null)
				{
					if(object.ReferenceEquals(this.m_LocalPlayerController.Pawn, i_Info.instigatorPawn))
					{
						this.DamagedByLocalPlayerController(i_Damaged, ref i_Info);
					}
				}
			}
		}
	}
	/// <summary>
	/// Empty hook for derived classes; reached only from Damaged, for hits dealt by the local
	/// player's pawn.
	/// </summary>
	protected virtual void DamagedByLocalPlayerController(ITakeDamageObject i_Damaged, ref SDamageInfo i_Info)
	{
	}
	protected virtual void ScoreDamage(ITakeDamageObject i_Damaged, ref SDamageInfo i_Info)
	{
	}

	public virtual bool CanDowned(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
	{
		// CanDowned とは、「ダウン」をするかどうかの判定処理です.
		// ダウン耐性スキルなどを実装するときは、ここにかけばいいんじゃないかと思います.

		if (i_Downed.IsNull())
		{
			return false;
		}
		// A rule whose DownDuration is zero or less turns downs off for every target.
		if(this.GRI.GRD.GameRuleData.DownDuration <= 0)
		{
			return false;
		}
		return true;
	}
	public virtual void Downed(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
	{
		// このゲーム タイプが採用しているルールに則って、ダウンを採点します.
		this.ScoreDown(i_Downed, ref i_Info);

		// ダウンを与えたのがローカル プレイヤーの場合、処理を実行する.
		if (this.m_LocalPlayerController != null)
		{
			// Same routing as Damaged: ScoreDown always runs, and the local hook only when the
			// instigator is the local controller's pawn.
			if (this.m_LocalPlayerController.Pawn != null)
			{
				if (i_Info.instigatorPawn != null)
				{
					if (object.ReferenceEquals(this.m_LocalPlayerController.Pawn, i_Info.instigatorPawn))
					{
						this.DownedByLocalPlayerController(i_Downed, ref i_Info);
					}
				}
			}
		}
	}
	protected virtual void DownedByLocalPlayerController(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
	{
	}
	protected virtual void ScoreDown(ITakeDamageObject i_Downed, ref SDamageInfo i_Info)
	{
	}

	public virtual void Killed(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
	{
		// このゲーム タイプが採用しているルールに則って、死亡を採点します.
		this.ScoreKill(i_Killed, ref i_Info);

		// Goes through the LocalPlayerController property, which may search the scene, and updates
		// the kill-count UI before KilledByLocalPlayerController runs.
		if (AGameInfo.Current.LocalPlayerController.Pawn == i_Info.instigatorPawn)
		{
			CUIKillCount.instance.killedEnemy(i_Killed);
			CUIKillCount.instance.PostDamage(ref i_Info);
		}

		// 死亡させたのがローカル プレイヤーの場合、処理を実行する.
		if (this.m_LocalPlayerController != null)
		{
			if (this.m_LocalPlayerController.Pawn != null)
			{
				if (i_Info.instigatorPawn != null)
				{
					if (object.ReferenceEquals(this.m_LocalPlayerController.Pawn, i_Info.instigatorPawn))
					{
						this.KilledByLocalPlayerController(i_Killed, ref i_Info);
					}
				}
			}
		}
	}
	protected virtual void KilledByLocalPlayerController(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
	{
	}
	protected virtual void ScoreKill(ITakeDamageObject i_Killed, ref SDamageInfo i_Info)
	{
	}

	//----------------------------------------------------------------
	// チャットメッセージ通知
	//----------------------------------------------------------------
	/// <summary>
	/// ローカル プレイヤー専用.
	/// RPC で各コントローラを経由する可能が最も高く、最も事実上の指定になる\
	/// ローカル プレイヤーにのみ指定の方法が可能で、NPC や他のプレイヤーに指定する方法を作っていない.
	/// </summary>
	/// <returns><c>true</c>, if chat message was broadcasted, <c>false</c> otherwise.</returns>
	/// <param name="i_Message">I sen message.</param>
	public virtual bool BroadcastChatMessage(string i_Message)
	{
		// The sender comes from the local user replication info, and the text is censored here;
		// the other overloads send text as given, and receivers censor again in the RPC handler.
		var urd = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
		var send_from_id = urd.URD.UserId;
		return this.BroadcastChatMessage_Impl(ref send_from_id, urd.URD.IsBot, urd.URD.TeamId, GetCensoredString(i_Message));
	}
	/// <summary>
	/// 自分以外は、主に宛先を限定して送信しますが、自分を指定することができない.
	/// </summary>
	/// <returns><c>true</c>, if chat message was broadcasted, <c>false</c> otherwise.</returns>
	/// <param name="i_SendFromPC">I sent from pc.</param>
	/// <param name="i_SendToTeamId">I sent to team identifier.</param>
	/// <param name="i_Message">I message.</param>
	public bool BroadcastChatMessage(APawnController i_SendFromPC, int i_SendToTeamId, string i_Message)
	{
		SUserId send_from_userid;
		bool send_from_bot;
		// With no controller or no PRI the sender is SUserId.Empty, and OnReceivedChatMessage then
		// skips all sender lookups.
		if (i_SendFromPC != null && i_SendFromPC.PRI != null)
		{
			IPawnReplicationData PRD = i_SendFromPC.PRI.PRD;
			send_from_userid = PRD.UserId;
			send_from_bot = PRD.IsBot;
		}
		else
		{
			send_from_userid = SUserId.Empty;
			send_from_bot = false;
		}
		return this.BroadcastChatMessage_Impl(ref send_from_userid, send_from_bot, i_SendToTeamId, i_Message);
	}
	public bool BroadcastChatMessage(ref SUserId i_SendFromUserId, bool i_bSendFromBot, int i_SendToTeamId, string i_Message)
	{
		return this.BroadcastChatMessage_Impl(ref i_SendFromUserId, i_bSendFromBot, i_SendToTeamId, i_Message);
	}
	protected virtual bool BroadcastChatMessage_Impl(ref SUserId i_SendFromUserId, bool i_bSendFromBot, int i_SendToTeamId, string i_Message)
	{
		// Delivered locally first; the RPC goes out only when this object has a network ID other
		// than -1, so offline chat stays local.
		this.OnReceivedChatMessage(ref i_SendFromUserId, i_bSendFromBot, i_SendToTeamId, i_Message);
		if (this.NetworkID != -1)
		{
			byte[] pSendFromUserId = i_SendFromUserId.ToByteArray();
			this.NetworkView.RPC("RPC_OnReceivedChatMessageString", ENetTargets.All, true, new object[] { pSendFromUserId, i_bSendFromBot, i_SendToTeamId, i_Message });
		}
		return true;
	}
	[PunRPC] [RPC]
	protected void RPC_OnReceivedChatMessageString(byte[] i_aSendFromUserId, bool i_bSendFromBot, int i_SendToTeamId, string i_Message)
	{
		// Rebuilds the sender ID from the bytes made by ToByteArray on the sending side.
		SUserId send_from_userid = new SUserId(i_aSendFromUserId);
		this.OnReceivedChatMessage(ref send_from_userid, i_bSendFromBot, i_SendToTeamId, GetCensoredString(i_Message));
	}

	/// <summary>
	/// Filled once by NGWords on first use; when the database is invalid or holds no words, the
	/// list stays empty and is reloaded on each access.
	/// </summary>
	private List<string> m_NGWords = new List<string>();

	private List<string> NGWords
	{
		get
		{
			if (m_NGWords.Count == 0)
			{
				var ngword_db = CMonoSingleton<CResourceManager>.Instance.DB.GetBannedWordDef();
				if (ngword_db.CheckValid())
				{
					for (int i = 0; i < ngword_db.BannedWordCount; i++)
					{
						m_NGWords.Add(ngword_db.GetBannedWord(i));
					}
				}
			}
			return m_NGWords;
		}
	}

	public string GetCensoredString(string i_Original)
	{
		// With no banned words the input comes back unchanged.
		if(NGWords.CheckNull() || NGWords.Count == 0)
		{
			return i_Original;
		}
		var return_value = i_Original;
		foreach(var word in NGWords)
		{
			// Each banned word is used as a regular expression, applied in list order to the text
			// already censored by the earlier words.
			Regex regex = new Regex(word); //正規表現です
			Match match = regex.Match(return_value); 
			if( match.Length > 0 )
			{
				// The mask length comes from the first match but replaces every match: pattern
				// "ab+" on "abbb x ab" gives "**** x ****".
				return_value = regex.Replace(return_value, new string('*', match.Length));
			}
		}
		return return_value;

	}




	//----------------------------------------------------------------
	// 継承している派生クラスできちんと実装した方がいい時だけ解禁する.
	//----------------------------------------------------------------
	protected IPawnReplicationData FindPRD(ref SUserId i_UserId, bool i_bBot)
	{
		// Same match rule as FindPawn, returning the pawn's replication data; there is no shortcut
		// for an empty ID.
		foreach (ISceneObject i_object in this.m_SceneObjects)
		{
			APawn pawn = i_object as APawn;
			if (pawn.IsNull())
			{
				continue;
			}
			if(pawn.PRI.IsNull())
			{
				continue;
			}
			if(pawn.PRI.PRD.IsBot == i_bBot && pawn.PRI.PRD.UserId == i_UserId)
			{
				return pawn.PRI.PRD;
			}
		}
		return null;
	}
	protected void OnReceivedChatMessage(ref SUserId i_SendFromUserId, bool i_bSendFromBot, int i_SendToTeamId, string i_Message)
	{
		IUserReplicationData send_from_urd = null;
		IPawnReplicationData send_from_prd = null;
		// For an empty sender ID both lookups are skipped, so hooks and controllers receive null
		// sender data.
		if (i_SendFromUserId != SUserId.Empty)
		{
			send_from_urd = CMonoSingleton<CNetworkManager>.Instance.FindCachedURD(ref i_SendFromUserId, i_bSendFromBot);
			send_from_prd = this.FindPRD(ref i_SendFromUserId, i_bSendFromBot);
		}
		// The virtual hook runs once per message, before delivery to the controllers.
		this.OnReceivedChatMessage(send_from_urd, i_SendToTeamId, i_Message);

		foreach (ISceneObject scene_object in this.m_SceneObjects)
		{
			APawn pawn = scene_object as APawn;
			if (pawn.IsNull())
			{
				continue;
			}
			if (pawn.PawnController.IsNull())
			{
				continue;
			}
			// -1 delivers to every pawn with a controller; any other value reaches only pawns of
			// that team, so team 1 skips pawns on team 0 and on -1.
			if(i_SendToTeamId != -1 && pawn.TeamId != i_SendToTeamId)
			{
				continue;
			}
			pawn.PawnController.OnReceivedChatMessage(send_from_prd, i_Message);
		}
	}
	protected virtual void OnReceivedChatMessage(IUserReplicationData i_SendFromURD, int i_SendToTeamId, string i_Message)
	{
	}

	//----------------------------------------------------------------
	// ゲーム進行に関する関数群
	//----------------------------------------------------------------
	protected virtual void CheckScoredMatchEnd()
	{
	}

	protected virtual IEnumerator BaseProcessCoroutine()
	{
		// Waits until scene loading is finished so that no network activity starts while the
		// screen is still black.
		while ( CMonoSingleton<CSystemManager>.Instance.IsSceneLoading )
		{	// 真っ黒な画面のままで通信状態にしない.
			yield return null;
		}
		Debug.Log("AGameInfo.BaseProcessCoroutine");
		{
			List<string> additional_scene_names = SetupLoadSceneAdditive();
			if (additional_scene_names != null && 0 < additional_scene_names.Count)
			{
				yield return base.StartCoroutine(LoadSceneAdditiveCoroutine(additional_scene_names));
			}
		}
		// Runs after the additive scenes, so the legacy network queue resumes only once they are
		// in place.
		this.OnSceneLoaded();
		// Waits for the UI manager singleton, which the match and the ForceGoto methods use
		// through StaticCanvas.
		while (CMonoSingleton<CUIManager>.Instance == null)
		{
			yield return null;
		}
		CUIStaticCanvas static_canvas = CMonoSingleton<CUIManager>.Instance.StaticCanvas;
		Debug.Log("AGameInfo.BaseProcessCoroutine Set static canvas");

		// Yielding the stored coroutine pauses here until the whole match, including EndMatch, has
		// finished.
		this.m_GameProcessCoroutine = base.StartCoroutine(this.GameProcessCoroutine());
		yield return this.m_GameProcessCoroutine;

		// The shop request takes priority over SetupNextLoadScene; the flag is cleared after the
		// load is requested.
		if (ToShopGold)
		{
			this.OnSceneLoad();
			CMonoSingleton<CSystemManager>.Instance.LoadScenes(new List<string>() { "Shop_gold" });
			ToShopGold = false;
		}
		else
		{
			List<string> scene_names = this.SetupNextLoadScene();
			if ( null != scene_names && 0 < scene_names.Count )
			{
				this.OnSceneLoad();
				CMonoSingleton<CSystemManager>.Instance.LoadScenes(scene_names);
			}
			else
			{
				this.OnExitScene();
				this.ExitScene();
			}
		}
	}
	protected virtual IEnumerator GameProcessCoroutine()
	{
		this.StartMatch();

		IEnumerator match_progress = MatchInProgressCoroutine();
		// The values are forwarded by hand so ToShopGold can be checked each time the match
		// resumes; it stops after the current step, and EndMatch still runs.
		while (match_progress.MoveNext())
		{
			yield return match_progress.Current;

			if (ToShopGold)
			{
				break;
			}
		}

		this.EndMatch();
	}

	protected virtual IEnumerator LoadSceneAdditiveCoroutine(List<string> i_SceneNameList)
	{
		// null and empty lists both end at once; the scenes load one at a time in list order, and
		// null or empty names are skipped.
		int sceneCount = i_SceneNameList == null ? 0 : i_SceneNameList.Count;
		if (0 == sceneCount)
		{
			yield break;
		}
		for (int i = 0; i < sceneCount; ++i)
		{
			string sceneName = i_SceneNameList[i];
			if (string.IsNullOrEmpty(sceneName))
			{
				continue;
			}
			Debug.Log("Start GameInfo LoadSceneAsyncAdditive : " + sceneName);
			AsyncOperation op = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
			// With activation held back, Unity's async load stops at progress 0.9; the loop waits
			// for that point, then allows activation and waits for the operation to complete.
			op.allowSceneActivation = false;
			while (op.progress < 0.9f)
			{
				yield return null;
			}
			op.allowSceneActivation = true;
			yield return op;
			Debug.Log("Done GameInfo LoadSceneAsyncAdditive : " + sceneName);

		}
		yield break;
	}

	//----------------------------------------------------------------
	// 継承している派生クラスできちんと実装した方がいい時だけ解禁する.
	//----------------------------------------------------------------
	/// <summary>
	/// チームリーダーが接続しているかどうか.
	/// </summary>
	/// <returns><c>true</c>, if team leader online was ised, <c>false</c> otherwise.</returns>
	public bool IsTeamLeaderOnline()
	{
		// The first URD marked team leader decides the result, and returning false stops
		// ForEachURD; with no leader found the result is false.
		bool retval = false;
		CMonoSingleton<CNetworkManager>.Instance.ForEachURD((urd) =>
		{
			if(urd.IsTeamLeader)
			{
				retval = urd.IsOnline;
				return false;
			}
			return true;
		}, true, false);
		return retval;
	}

	//------------------------------------------------------------------
	// 粒が細かい関数の区分
	//------------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake();

		// Runs before the GetComponent lookup, so a CGameReplicationInfo added there is found.
		this.AddEssentialComponents();

		this.m_GRI = this.GetComponent<CGameReplicationInfo>();

		// Starting with an empty array lets ForEachSpawnPoint fill it from the scene on first use.
		m_aSpawnPoints = new CSpawnPoint[0];

		this.m_bMatchInProgress = false;
		this.m_bMatchEnd = false;

		// A second instance logs an error but still takes over as the current instance.
		if (s_CurrentGameInfo != null)
		{
			if (!object.ReferenceEquals(s_CurrentGameInfo, this))
			{
				Debug.LogError("AGameInfo.Current is not null.");
			}
		}
		s_CurrentGameInfo = this;
	}

	protected virtual void OnDestroy()
	{
		// Clears the static whichever instance it points to; Current then falls back to a scene
		// search.
		s_CurrentGameInfo = null;
	}

	/// <summary>
	/// 通信エラー系.
	/// </summary>
	/// <param name="i_bShutdownWebSock">If set to <c>true</c> i_b shutdown web sock.</param>
	public void ForceGotoHome(bool i_bShutdownWebSock = false)
	{
		// Disabling the component and fading to the loading screen blocks input while the home
		// scene loads; the debug menu setting picks "DebugHome" instead of "home".
		this.enabled = false;		// KILL！

		// ロード終了した瞬間に戻るボタンが効いて、
		// 意図せぬ遷移が割り込んだりしても困るので、演出的にフェードする間、無操作にしておく.
		CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOutCall(EScreenFadeType.NowLoading, 0.25f);
		CMonoSingleton<CNetworkManager>.Instance.Disconnect(EServerSelect.GameServer);	// これを呼ばない時もあるが、CMonoSingleton<CNetworkManager>.Instance.IsBusy を通して、実質ただ無視される.
		if (i_bShutdownWebSock)
		{
			CMonoSingleton<CWebSocketManager>.Instance.Shutdown();
		}
		CMonoSingleton<CSystemManager>.Instance.LoadScenes(CSystemManager.EnableDebugMenu ? new List<string>() { "DebugHome" } : new List<string>() { "home" });
	}

	/// <summary>
	/// 通信エラー系.
	/// </summary>
	/// <param name="i_Reason">タイトルに戻る理由.</param>
	/// <param name="i_bShutdownWebSock">If set to <c>true</c> i_b shutdown web sock.</param>
	public void ForceGotoTitle(EGotoTitleReason i_Reason = EGotoTitleReason.NetworkError, bool i_bShutdownWebSock = true, bool i_bConnectInLogo = false)
	{
		this.enabled = false;       // KILL！

		CUICmnMessageWin cmnMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
		// Without a message window it goes straight to the title with only the shutdown flag;
		// otherwise the title loads only after OK is pressed and the window has closed.
		if (cmnMsgWin.IsNull())
		{
			ForceGotoTitle_Internal(i_bShutdownWebSock);
			return;
		}

		// Reasons not listed leave whatever title and text the window already holds.
		switch (i_Reason)
		{
			case EGotoTitleReason.NetworkError:
				cmnMsgWin.TitleText = "ネットワークエラー";
				cmnMsgWin.SetMessageText(0, "通信が切断されました。\nタイトルに戻ります。");
				break;
			case EGotoTitleReason.NetworkMaintenance:
				cmnMsgWin.TitleText = "ネットワークエラー";
				cmnMsgWin.SetMessageText(0, "サーバメンテナンス中です。\nタイトルに戻ります。");
				break;
			case EGotoTitleReason.NetworkAuthDisable:
				cmnMsgWin.TitleText = "ネットワークエラー";
				cmnMsgWin.SetMessageText(0, "無効なユーザーです。\nタイトルに戻ります。");
				break;
			case EGotoTitleReason.DataConvert:
				cmnMsgWin.TitleText = "引き継ぎ完了";
				cmnMsgWin.SetMessageText(0, "データ引き継ぎが完了しました。\n以前のデータでゲームを再開します。");
				break;
			default:
				break;
		}
		cmnMsgWin.IsVisible = true;
		cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
		cmnMsgWin.OnButtonClickCallback = (buttonId) =>
		{
			cmnMsgWin.Close(() =>
			{
				cmnMsgWin.IsVisible = false;
				ForceGotoTitle_Internal(i_bShutdownWebSock, i_bConnectInLogo);
			});
		};
		cmnMsgWin.Open();
	}
	private void ForceGotoTitle_Internal(bool i_bShutdownWebSock = false, bool i_bConnectInLogo = false)
	{
		// Fades to the loading screen with no delay, disconnects the game server, optionally shuts
		// down the WebSocket, then loads "title".
		CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOutCall(EScreenFadeType.NowLoading, 0f);
		CMonoSingleton<CNetworkManager>.Instance.Disconnect(EServerSelect.GameServer);
		if(i_bShutdownWebSock)
		{
			CMonoSingleton<CWebSocketManager>.Instance.Shutdown();
		}
		
		CGameInfo_Title.IsConnectInLogo = true;

		CMonoSingleton<CSystemManager>.Instance.LoadScenes(new List<string>() { "title" });
	}

	/// <summary>
	/// Chooses the message ForceGotoTitle shows; NetworkError is its default.
	/// </summary>
	public enum EGotoTitleReason
	{
		NetworkError = 0,	// 通信エラー
		NetworkMaintenance,	// メンテナンス
		NetworkAuthDisable,	// 無効なユーザー
		DataConvert,	//データ引き継ぎ
	}
}
