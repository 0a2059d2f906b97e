/*
 * Runs an online match on top of CGameInfoOnline. Setup coroutines spawn the local human pawn and,
 * on the server, pawns for the collected user data. The match-progress coroutine counts
 * GRI.GRD.TimeRemain down each frame and switches music near the end, and the end coroutine plays
 * the result cut-in, saves user data and fades out. The server ends the match when the timer runs
 * out or when no online human team leader has a living pawn, and tells clients through
 * RPC_SetMatchEnd. Listeners registered in Start and removed in OnDestroy let the server turn away
 * new connections and shut the process down when players leave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AGameInfoOnline_SingleGame : CGameInfoOnline
{
	/// <summary>
	/// Remembers the common BGM in use so the last-minute track is started only once.
	/// </summary>
	private CAdxManager.ECommonBGM m_CurrentBGM;
	/// <summary>
	/// Keeps the last-minute sound effect to one play per match; reset in Start.
	/// </summary>
	private bool m_bPlayedLast1MinSe;
	private const int CueId_Last1Min = 10035;

	protected AGameInfoOnline_SingleGame()
	{
	}

	//  Hud should be initialized here.
	//  Hud is set to the CUIInGameHud.Current
	protected virtual void InitHud(CUIInGameHud hud)
	{
	}

	//  Update Hud here.
	//  Hud is set to the CUIInGameHud.Current
	protected virtual void UpdateHud(CUIInGameHud hud)
	{
		// Called every frame from Update while a HUD exists, so the time display follows
		// TimeRemain as the countdown coroutine lowers it.
		hud.UITop.SetTimeLimit(GRI.GRD.TimeRemain);
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		m_bPlayedLast1MinSe = false;

		// Which listeners are added depends on IsServer at this point; UnregisterNetworkCallback
		// checks IsServer again to remove the same set.
		RegisterNetworkCallback();
	}

	protected override void Update()
	{
		base.Update();

		// The HUD can still be null before loading finishes, so UpdateHud only runs once it
		// exists.
		var hud = CUIInGameHud.Current;
		if (hud != null)
		{
			UpdateHud(hud);
		}
	}

	protected virtual void LateUpdate()
	{
		// Runs in LateUpdate, after every Update of the frame has run.
		CheckNoHumanMatchEnd();
	}

	protected override void OnDestroy()
	{
		UnregisterNetworkCallback();

		base.OnDestroy();
	}

	protected bool CheckPlayerFriendPawn( CPlayerPawn i_Pawn )
	{
		return CheckPlayerFriend( i_Pawn );
	}

	protected bool CheckPlayerFriend( ITeamObject i_TeamObj )
	{
		// A null object is given team -1 instead of being dereferenced, so it counts as not
		// friendly as long as FriendTeamID is not -1.
		var nTeamId = i_TeamObj.IsNull() ? -1 : i_TeamObj.TeamId;
		return ( nTeamId == SingleGameRuleExtraData.FriendTeamID );
	}

	/// <summary>
	/// Left empty so score does not end the match here; the end comes from the timer in
	/// MatchInProgressCoroutine or from CheckNoHumanMatchEnd.
	/// </summary>
	protected override void CheckScoredMatchEnd()
	{
		// do nothing
	}

	protected void CheckNoHumanMatchEnd()
	{
		if ( !IsMatchInProgress )
			return;
		// Only the server decides this; clients learn the result through RPC_SetMatchEnd.
		if ( !CNetworkManager.Instance.IsServer )
			return;

		if ( !CheckSurviveHuman() )
		{
			Debug.Log( "The host died so its game over" );

			// The server sets its own flag directly; the buffered RPC also reaches clients that
			// join later.
			m_bMatchEnd = true;

			if ( NetworkView != null )
			{
				NetworkView.RPC( "RPC_SetMatchEnd", ENetTargets.OthersBuffered, false, GRI.GRD.TimeRemain );
			}

			return;
		}
	}

	protected bool CheckSurviveHuman()
	{
		// Returns true at the first pawn that passes every filter: not a bot, its cached user data
		// marks a team leader, that user is online, and the pawn is neither in the None state nor
		// Dead. With no scene objects or no match it returns false, and the match ends.
		foreach ( var sceneObject in SceneObjects )
		{
			var pawn = sceneObject as CPlayerPawn;
			if ( pawn.IsNull() )
				continue;
			var pri = pawn.PRI;
			if ( pri.IsNull() )
				continue;
			if ( pri.PRD.IsBot )
				continue;
			SUserId userId = pri.PRD.UserId;
			CUserReplicationData urd = CNetworkManager.Instance.GetCachedHumanURD( ref userId );
			if ( !urd.IsTeamLeader )
				continue;
			if ( !urd.IsOnline )
				continue;

			if ( pawn.AliveState == EAliveState.None || pawn.AliveState == EAliveState.Dead )
				continue;

			return true;
		}

		return false;
	}

	[PunRPC]
	[RPC]
	protected void RPC_SetMatchEnd( float i_TimeRemain )
	{
		// The server already set the flag itself and ignores the call; clients set it and take the
		// server's remaining time, so their timer matches the moment the server ended the match.
		if ( CNetworkManager.Instance.IsServer )
			return;

		m_bMatchEnd = true;
		GRI.SetTimeRemain( ENetTargets.Local, i_TimeRemain );
	}

	protected override void StartMatch()
	{
		base.StartMatch();
	}

	protected override void EndMatch()
	{
		base.EndMatch();
	}

	private void RegisterNetworkCallback()
	{
		// The server listens for other players joining and leaving; a client only listens for
		// losing its link to the server.
		if ( CNetworkManager.Instance.IsServer )
		{
			CNetworkManager.EventPlayerConnected.AddListener( OnTALLERIAPlayerConnected );
			CNetworkManager.EventPlayerDisconnected.AddListener( OnTALLERIAPlayerDisconnected );
		}
		else
		{
			CNetworkManager.EventDisconnectedFromServer.AddListener( OnTALLERIADisconnectedFromServer );
		}
	}

	private void UnregisterNetworkCallback()
	{
		// Skipped once IsAppQuitted is set, so teardown at app exit does not reach into
		// CNetworkManager.Instance.
		if ( CNetworkManager.IsAppQuitted )
			return;

		if ( CNetworkManager.Instance.IsServer )
		{
			CNetworkManager.EventPlayerConnected.RemoveListener( OnTALLERIAPlayerConnected );
			CNetworkManager.EventPlayerDisconnected.RemoveListener( OnTALLERIAPlayerDisconnected );
		}
		else
		{
			CNetworkManager.EventDisconnectedFromServer.RemoveListener( OnTALLERIADisconnectedFromServer );
		}
	}

	protected override IEnumerator LoginCoroutine()
	{
		yield return StartCoroutine( base.LoginCoroutine() );
	}

	protected override IEnumerator SetupCharactersCoroutine()
	{
		// The AI params asset is loaded on first use and kept; a failed load is only logged and
		// setup goes on.
		if ( cso_AIParams == null )
			cso_AIParams = CResourceManager.Instance.Load<CSO_AIParams>( "ScriptableObjects/AIParams/AIParams" );

		if ( cso_AIParams == null )
		{
			Debug.LogError( "AI Params NULLLL!!!" );
		}

		CNetworkManager netMan = CNetworkManager.Instance;
		if ( netMan.NetMode != ENetMode.DedicatedServer )
		{
			IUserReplicationData urd = null;
			// Polls every 0.1 s until the local user's replication data exists; there is no
			// timeout.
			do
			{
				urd = CNetworkManager.Instance.GetMyUserReplicationData();
				if ( urd.IsNull() )
				{
					yield return new WaitForSeconds( 0.1f );
				}
			} while ( urd.IsNull() );

			CSpawnPoint point = GetSpawnPointByTeamPlayerIndex( urd.TeamId, urd.TeamPlayerIndex );
			CPlayerPawn pawn = InstantiateHumanPlayerPawn( point, urd );
			if ( pawn != null )
			{
				// Stays null when the pawn could not be instantiated.
				m_LocalPlayerController = pawn.GetComponent<APawnController>();
			}
			else
			{
				m_LocalPlayerController = null;
			}
		}

		if ( netMan.IsServer )
		{
			List<IUserReplicationData> botUrdList = null;

			// The list is created lazily, so it stays null when no entry is online and the
			// spawning below is skipped. The callback returns true for every entry.
			netMan.ForEachURD(
				( IUserReplicationData urd ) =>
				{
					if ( urd.IsOnline )
					{
						if ( botUrdList == null )
							botUrdList = new List<IUserReplicationData>();
						botUrdList.Add( urd );
					}
					return true;
				}
				, false
				, true
			);

			if ( botUrdList != null )
			{
				CGameConfig.CGameSettings settings = CSystemManager.Instance.GameConfig.m_GameSettings;
				CStoryDef storyDef = null;
				// storyDef stays null unless the settings hold a positive story ID; that choice
				// selects the level rule below.
				if ( settings != null && settings.storyId > 0 )
				{
					storyDef = CResourceManager.Instance.DB.GetDef<CStoryDef>( settings.storyId );
				}

				foreach ( var urd in botUrdList )
				{
					// Yields one frame before each pawn, so the spawns are spread across frames.
					yield return null;

					var botUserId = urd.UserId;
					int botDefId = CNetworkManager.ExtractBotDefIdFromBotUserId( ref botUserId );
					IBotDef botDef = CResourceManager.Instance.DB.GetBotDef( botDefId );
					CSpawnPoint point = GetSpawnPointByTeamPlayerIndex( urd.TeamId, urd.TeamPlayerIndex );

					int aiLevel = 0;
					int charaLevel = 0;
					// get level
					{
						// In a story, for a bot whose data does not belong to the local save's
						// user, levels come from the story's entry for that bot ID; with no entry
						// both stay 0.
						if ( storyDef != null && !urd.BotUserDataUserId.Equals( CSaveDataManager.Instance.UserData.UserId ) )
						{
							// story mode (ally)
							CInGameSettings.CEntryCharacter entryChara = storyDef.InGameSettings.GetEntryInfoFromBotId( botDef.Id );
							if ( entryChara != null )
							{
								aiLevel = entryChara.aiLevel;
								charaLevel = entryChara.charaLevel;
							}
						}
						else
						{
							// quick match (ally)
							// other (enemy)
							if ( AIParamsBase != null )
							{
								// Otherwise the character level is the instantiate data's level
								// plus one, e.g. 4 becomes 5, and the AI level is looked up from
								// it; without AIParamsBase both remain 0.
								charaLevel = urd.InstantiateData.CharacterLevel + 1;
								aiLevel = AIParamsBase.GetFriendAILevel( charaLevel );
							}
						}
					}
					InstantiateBotPlayerPawn( point, urd, aiLevel, charaLevel );
				}
			}
		}
	}

	protected override IEnumerator SetupSceneCoroutine()
	{
		yield return StartCoroutine( base.SetupSceneCoroutine() );

		if ( CNetworkManager.Instance.NetMode == ENetMode.DedicatedServer )
		{
			//	For the server, we don't need to wait.
			yield break;
		}

		//	While loading everybody waits here.
		while ( CUIInGameHud.Current == null )
		{
			// Clients poll every 0.2 s, with no timeout, until the HUD appears, then InitHud runs
			// on it.
			yield return new WaitForSeconds( 0.2f );
		}

		var hud = CUIInGameHud.Current;
		InitHud( hud );
	}

	protected override IEnumerator WaitForMatchCoroutine()
	{
		if ( CNetworkManager.Instance.NetMode != ENetMode.DedicatedServer )
		{
			var hud = CUIInGameHud.Current;
			if ( hud != null )
			{
				// A cueId of 0 means the mode has no track of its own, so the common Battle_Main
				// BGM plays instead.
				int cueId = 0;
				switch ( GRI.GRD.GameRuleData.GameMode )
				{
					case EGameMode.Annihilation: cueId = 9; break;
					case EGameMode.Demolition: cueId = 9; break;
					case EGameMode.Defense: cueId = 16; break;
					case EGameMode.Tutorial: cueId = 17; break;
					case EGameMode.BattleRoyal:
						int cueOffset = UnityEngine.Random.Range( 0, 1 );
						cueId = 19 + cueOffset;
						break;
				}

				if ( cueId > 0 )
				{
					CAdxManager.Instance.PlayBGM( cueId );
				}
				else
				{
					CAdxManager.Instance.PlayCommonBGM( CAdxManager.ECommonBGM.Battle_Main );
				}
				// Recorded as Battle_Main in both branches, so the last-minute check later sees a
				// different track and switches once.
				m_CurrentBGM = CAdxManager.ECommonBGM.Battle_Main;

				hud.PlayCutInAnimation( CUIInGameHud.ECutInAnim.GameStart );

				// The wait ends when the cut-in finishes or when the HUD reports it can start,
				// whichever comes first.
				while ( !hud.IsCutInAnimationEnded( CUIInGameHud.ECutInAnim.GameStart ) && !hud.CanGameStart )
					yield return null;

				hud.StopCutInAnimation( CUIInGameHud.ECutInAnim.GameStart );
			}
		}
		else
		{
			//	For the server, we don't need to wait.
			yield return new WaitForSeconds( 4.3f );
		}

	}

	protected override IEnumerator MatchInProgressCoroutine()
	{
		// Runs once per frame until IsMatchEnd; while TimeRemain is negative the body is skipped
		// and the timer stays where it is.
		while ( !IsMatchEnd )
		{
			if ( 0.0f <= GRI.GRD.TimeRemain )
			{
				// Example: TimeRemain 10.02 and deltaTime 0.033 give fTime 9.987, so nPrevSec 10
				// and nNewSec 9 differ and the server sends to all; within one second it only
				// updates locally, so the server sends one update per whole second.
				int nPrevSec = (int)GRI.GRD.TimeRemain;
				float fTime = GRI.GRD.TimeRemain - Time.deltaTime;
				int nNewSec = (int)fTime;

				if ( CNetworkManager.Instance.IsServer )
				{
					if ( nPrevSec == nNewSec )
					{
						GRI.SetTimeRemain( ENetTargets.Local, fTime );
					}
					else
					{
						GRI.SetTimeRemain( ENetTargets.All, fTime );
					}
				}
				else
				{
					// Clients run the same countdown locally between the values the server sends
					// each second.
					GRI.SetTimeRemain( ENetTargets.Local, fTime );
				}

				// Only the server acts on timeout: it sends the end RPC to others and leaves the
				// loop; clients keep looping until IsMatchEnd turns true.
				if ( GRI.GRD.TimeRemain <= 0f )
				{
					if ( CNetworkManager.Instance.IsServer )
					{
						NetworkView.RPC( "RPC_SetMatchEnd", ENetTargets.Others, false, GRI.GRD.TimeRemain );

						break;
					}
				}

				CUIInGameHud hud = CUIInGameHud.Current;
				// From 5 seconds left, the countdown cut-in is started again each time the
				// previous play has ended.
				if ( hud != null && GRI.GRD.TimeRemain <= 5f )
				{
					if ( hud.IsCutInAnimationEnded( CUIInGameHud.ECutInAnim.CountDown ) )
					{
						//	Server có thể phát animation trước client local nên có thể hiển thị lệch
						//	nhau 1~2 giây. Nếu muốn chuẩn hơn thì kiểm tra nPrevSec == 5 || nNewSec == 5.
						hud.PlayCutInAnimation( CUIInGameHud.ECutInAnim.CountDown );
					}
				}

				var cSettings = CSystemManager.Instance.GameConfig.m_GameSettings;
				// Under 60 s left, and when IsChangeLastMinsBGM allows it for the story ID (0
				// without settings), the last-minute BGM and sound effect each start once;
				// m_CurrentBGM and m_bPlayedLast1MinSe stop later frames from repeating them.
				if ( GRI.GRD.TimeRemain <= 60 )
				{
					// Only single mode is last 1 min BGM.
					if ( CAdxManager.Instance.IsChangeLastMinsBGM( cSettings == null ? 0 : cSettings.storyId ) )
					{
						if ( m_CurrentBGM != CAdxManager.ECommonBGM.Battle_Last1min )
						{
							CAdxManager.Instance.PlayCommonBGM( CAdxManager.ECommonBGM.Battle_Last1min );
							m_CurrentBGM = CAdxManager.ECommonBGM.Battle_Last1min;
						}

						if ( !m_bPlayedLast1MinSe )
						{
							CAdxManager.Instance.PlaySE( CueId_Last1Min );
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
		if ( CNetworkManager.Instance.NetMode != ENetMode.DedicatedServer )
		{
			var hud = CUIInGameHud.Current;

			hud.UIInformation.ClearMessage();

			hud.ShowDialog( CUIInGameHud.EDialog.None );

			// The result is judged for the friend team; any value other than Win, Draw or Lose
			// throws.
			EBattleResult eResult = GetBattleResult( SingleGameRuleExtraData.FriendTeamID );

			int gameRuleId;
			int storyId;
			CSystemManager.Instance.GameConfig.GetCurrentGameRuleAndStoryID( out gameRuleId, out storyId );
			bool isValidGameRuleId = ( gameRuleId != 0 );
			// A story ID of 0 counts as no story and selects the plain Win or Lose cut-in instead
			// of the story one; a draw uses the same animation either way.
			bool isValidStoryId = ( storyId != 0 );

			CUIInGameHud.ECutInAnim eAnim = default( CUIInGameHud.ECutInAnim );

			switch ( eResult )
			{
				case EBattleResult.Win:
					eAnim = isValidStoryId ? CUIInGameHud.ECutInAnim.VictoryStory : CUIInGameHud.ECutInAnim.Win;
					CAdxManager.Instance.PlayCommonBGM( CAdxManager.ECommonBGM.Result_Win, false );
					break;
				case EBattleResult.Draw:
					eAnim = CUIInGameHud.ECutInAnim.Draw;
					CAdxManager.Instance.PlayCommonBGM( CAdxManager.ECommonBGM.Result_Draw, false );
					break;
				case EBattleResult.Lose:
					eAnim = isValidStoryId ? CUIInGameHud.ECutInAnim.LoseStory : CUIInGameHud.ECutInAnim.Lose;
					CAdxManager.Instance.PlayCommonBGM( CAdxManager.ECommonBGM.Result_Lose, false );
					break;
				default:
					throw new Exception( "BattleResult Invalid : " + eResult );
			}

			// Stats, result parameters and the pre-save hook run before the async save starts, so
			// the save includes them.
			UpdateUserStatsData();
			GenerateResultParameter();
			OnBeforeSave();
			CSaveDataManager.Instance.SaveUserDataAsync();

			if ( hud.PlayCutInAnimation( eAnim ) )
			{
				//	출력에 필요한 시간동안 대기한다.
				yield return new WaitForSeconds( 2.0f );
			}

			// Fades to black over 0.25 s, then waits until the save started above has finished.
			yield return CUIManager.Instance.StaticCanvas.fadeOut( EScreenFadeType.Black, 0.25f, false, 0f, null );

			while ( CSaveDataManager.Instance.IsUserDataProcessing )
				yield return null;
		}
		else
		{
			//	For the server, we don't need to wait.
			var waitTime = 3.0f;
			// The server waits 3 s, or 6.5 s when the match ended with the timer run out.
			if ( GRI.GRD.TimeRemain <= 0.0f )
				waitTime += 3.5f;
			yield return new WaitForSeconds( waitTime );
		}
	}

	public override void OnExitScene()
	{
		CAdxManager.Instance.StopBGM();
	}

	protected void OnTALLERIAPlayerDisconnected( object i_Player )
	{
		// The base handling runs on every machine; only the server goes further.
		base.OnTALLERIAPlayerDisconnected( i_Player );

		if ( !CNetworkManager.Instance.IsServer )
			return;


		var urd = GetURDByPlayerObj( i_Player );
		var prd = ( urd == null ) ? null : GetPRD( urd.UserId );

		// If the leaving player was the team leader in story mode, the server shuts down at once;
		// otherwise it checks again after a delay.
		if ( IsTeamLeaderQuitInStoryMode( i_Player ) )
		{
			Shutdown();
			return;
		}

		StartCoroutine( CheckQuitCoroutine() );
	}

	private void OnTALLERIAPlayerConnected( object i_Player )
	{
		if ( CNetworkManager.Instance.IsServer == false )
			return;

		// Any player who connects after this object's Start has run is disconnected right away.
		CNetworkManager.Instance.DisconnectPlayer( i_Player );
	}

	private IEnumerator CheckQuitCoroutine()
	{
		yield return new WaitForSeconds( 1.0f );
		// Checked after 1 s and again after 2 s: the server stays up if at least one player is
		// connected, the game is co-op and the team leader is online; it shuts down only when both
		// checks fail.
		if ( CNetworkManager.Instance.CurrentPlayerNum > 0 && IsCoopGame == true && IsTeamLeaderOnline() == true )
			yield break;
		yield return new WaitForSeconds( 1.0f );
		if ( CNetworkManager.Instance.CurrentPlayerNum > 0 && IsCoopGame == true && IsTeamLeaderOnline() == true )
			yield break;
		Shutdown();
	}

	private void Shutdown()
	{
		// Stops every coroutine this component runs, including a pending CheckQuitCoroutine,
		// before the exit sequence starts.
		StopAllCoroutines();
		StartCoroutine( ShutdownCooroutine() );
	}

	private IEnumerator ShutdownCooroutine()
	{
		// Marks the room as exiting and disconnects, then waits 1 s before quitting the
		// application.
		CNetworkManager.SetRoomState( ERoomStatus.EXIT );
		CNetworkManager.Instance.Disconnect();

		yield return new WaitForSeconds( 1f );
		
		Application.Quit();
	}

	protected CPlayerPawn CreateEnemyBot( CGameRuleDef.EnemyBotInfo enemy_bot_info, int spawn_point_id = -1, float i_delay = 0f, int teamIndex = 0 )
	{
		CDataBase db = CResourceManager.Instance.DB;

		// With -1, a random index in 0..Count-1 is picked, e.g. one of 0 to 3 when the list holds
		// 4 points.
		if ( spawn_point_id == -1 )
		{
			spawn_point_id = UnityEngine.Random.Range( 0, GetSpawnPointList( 1 ).Count );
		}

		CSpawnPoint point = GetSpawnPointList( 1 )[ spawn_point_id ];
		IBotDef boss = db.GetBotDef( enemy_bot_info.EnemyID );
		// An unknown EnemyID is logged and the method returns null without spawning.
		if ( boss == null )
		{
			Debug.LogError( "Couldn't find bot ID: " + enemy_bot_info.EnemyID );
			return null;
		}

		//		다른 이들은 볼 수 있도록 캐시 처리를 한다.
		SUserId botUserId = CNetworkManager.Instance.InstantiateBotUserReplicationInfo( boss );
		Debug.Log( "Made a bot: " + botUserId );

		CUserReplicationData cBossURD = boss.CreateURD( ref botUserId );
		// The new bot's data is forced onto team 1 with the given index within the team.
		cBossURD.m_TeamId = 1;
		cBossURD.m_TeamPlayerIndex = teamIndex;

		CPlayerPawn pawn = InstantiateBotPlayerPawn( point, cBossURD, enemy_bot_info.AILevel, enemy_bot_info.CharaLevel );
		// The bot controller possesses the pawn before SpawnIn receives the delay.
		pawn.GetComponent<CBotController>().Possess( pawn );

		pawn.SpawnIn( i_delay );

		return pawn;
	}

	protected override IEnumerator WaitForOtherPlayersLogin()
	{
		yield return base.WaitForOtherPlayersLogin();

		var netMan = CNetworkManager.Instance;
		// Once all players have logged in, only the server loads the rule from the game settings
		// and sets rule values, base maps, time limit and starting scores locally.
		if ( netMan.IsServer )
		{
			//	Setup the server side.

			CGameConfig.CGameSettings settings = CSystemManager.Instance.GameConfig.m_GameSettings;
			IGameRuleDef cGameRule = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings( settings );
			GRI.SetGameRuleValues( ENetTargets.Local, cGameRule );
			GRI.SetBaseMapId( ENetTargets.Local, SingleGameRuleExtraData.FriendTeamID, settings.baseMapIdTeam0 );
			GRI.SetBaseMapId( ENetTargets.Local, SingleGameRuleExtraData.EnemyTeamID, settings.baseMapIdTeam1 );
			GRI.SetTimeRemain( ENetTargets.Local, cGameRule.GameRuleData.TimeLimit );
			GRI.SetScore( ENetTargets.Local, SingleGameRuleExtraData.FriendTeamID, 0 );
			// The enemy team starts at the rule's MaxScore while the friend team starts at 0.
			GRI.SetScore( ENetTargets.Local, SingleGameRuleExtraData.EnemyTeamID, cGameRule.GameRuleData.MaxScore );

			isDebug = settings.isTestMode;

			// Everything is set locally first and then sent in one buffered broadcast, so players
			// who join later also receive it.
			GRI.BroadcastAllValuesToClients( ENetTargets.OthersBuffered );
		}
	}
}
