/*
 * Implements the network subsystem on Unity's built-in legacy networking, with a WebSocket master
 * server used for matchmaking when CNetworkManager enables it. Connect and disconnect requests
 * check the manager's OfflineMode, UseMasterServer and NetMode to decide whether to host, to
 * connect directly, or to query the master server. With the master server, the flow is: room info
 * request, then either a direct connect or a dedicated-server launch request, then repeated join
 * requests from a coroutine, then ConnectToServer. Networked objects get a view ID and their
 * instantiation data before being cloned, and replicated spawns and destroys travel as RPCs
 * through m_NetworkView. Unity network callbacks set the room flag and forward events to
 * CNetworkManager.
 */
using ExitGames.Client.Photon;
using Pb;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CNetworkSubsystem_UnityLegacy : CMonoSingleton<CNetworkSubsystem_UnityLegacy>, INetworkSubsystem, INetworkBaseSystem
{
	/// <summary>
	/// Seconds after a successful launch response during which JoinDSCoroutine keeps sending join
	/// requests; measured against m_DSLaunchRequestTime.
	/// </summary>
	private const float DSLAUNCH_TIMEOUT = 15.0f;
	/// <summary>
	/// Counter for view IDs in offline mode; it starts at 0 and only grows, so each offline spawn
	/// gets a distinct ID.
	/// </summary>
	private int m_AllocatedViewIDOffline;
	/// <summary>
	/// Stands in for a live master server connection when UseMasterServer is off; IsConnected reads
	/// it in that case only.
	/// </summary>
	private bool m_bConnectToMasterServer;
	/// <summary>
	/// Time.time when the last dedicated-server launch succeeded; the start point of the join
	/// timeout.
	/// </summary>
	private float m_DSLaunchRequestTime;

	private bool m_bIsRoomOpen;
	/// <summary>
	/// Set by the connect and server-initialized callbacks and cleared by LeaveRoom; IsInRoom
	/// reports it only while Unity's peer type is Client or Server.
	/// </summary>
	private bool m_bIsInRoom;

	/// <summary>
	/// Instantiation arguments keyed by view ID, written just before the clone is made;
	/// GetInstantiationData removes an entry when it returns it, so each entry can be read only
	/// once.
	/// </summary>
	private Dictionary<NetworkViewID, object[]> m_InstantiationData = new Dictionary<NetworkViewID, object[]>();
	/// <summary>
	/// Clones spawned through this subsystem, keyed by view ID; FindGameObject checks it first,
	/// Destroy removes entries, and a game-server Disconnect destroys and clears them all.
	/// </summary>
	private Dictionary<NetworkViewID, GameObject> m_InstantiatedGameObjCache = new Dictionary<NetworkViewID, GameObject>();

	/// <summary>
	/// Maps each connected NetworkPlayer to its user ID; filled by RegisterNetworkPlayerID and
	/// cleaned up when that player disconnects.
	/// </summary>
	private Dictionary<NetworkPlayer, long> m_NetworkPlayerIDChache = new Dictionary<NetworkPlayer, long>();

	private int m_PlayerID = -1;
	private string m_PlayerName = string.Empty;

	/////////////////////////////////////////////////////////////////////////////////////////////////////
	// Properties

	/// <summary>	プレイヤーIDを取得する. </summary>
	public int NetPlayerID { get { return m_PlayerID; } }

	/// <summary>
	/// 現在のPlayerがServer（MasterClient）かどうかを取得する
	/// </summary>
	/// <returns> True:Server / False:Client </returns>
	public bool IsServer
	{
		get
		{
			// Offline mode counts as server, so code that only the authority may run also runs in
			// single-player.
			if ( Network.isServer || CNetworkManager.Instance.OfflineMode )
			{
				return true;
			}

			return false;
		}
	}
	/// <summary>
	/// Each flag in i_ServerSelect adds one condition, and all of them must hold; with neither flag
	/// set the result is true.
	/// </summary>
	public bool IsConnected( EServerSelect i_ServerSelect )
	{
		bool result = true;
		if( i_ServerSelect.HasFlag( EServerSelect.MasterServer ) )
		{
			// With UseMasterServer on, both WebSocket channels must be ready; with it off, only
			// the local flag set by ConnectToMasterServer is checked.
			bool isMasterConnected = ( CNetworkManager.Instance.UseMasterServer && CWebSocketManager.Instance.IsConnectedAndReady(EWebSockSelect.Both) ) || (!CNetworkManager.Instance.UseMasterServer && m_bConnectToMasterServer);
			result &= isMasterConnected;
		}
		if( i_ServerSelect.HasFlag( EServerSelect.GameServer ) )
		{
			bool isGameConnected = (CNetworkManager.Instance.OfflineMode || Network.peerType == NetworkPeerType.Client || Network.peerType == NetworkPeerType.Server);
			result &= isGameConnected;
		}
		return result;
	}

	/// <summary> 現在の同じルーム内のプレイヤー数（Integer型） </summary>
	public int CurrentPlayerNum
	{
		get
		{
			// Connections counts remote peers only, so a listen server adds 1 for itself: 3
			// connections gives 4, or 3 on a dedicated server; non-servers always get 0.
			return CNetworkManager.Instance.IsServer ? Network.connections.Length + (CNetworkManager.Instance.NetMode == ENetMode.ListenServer ? 1 : 0) : 0;
		}
	}

	public bool IsRoomOpen { get { return m_bIsRoomOpen; } set { m_bIsRoomOpen = value; } }

	public bool IsJoinLobby { get; set; }

	/// <summary> ロビーに居るか</summary>
	/// <remarks> ロビーではプレイヤーが世界中で１つのロビーに居ます、AND リストビューに行けます </remarks>
	public bool IsInLobby
	{
		get
		{
			// CAMainLobbyPanelでコーディングされているエンドローカルマッチ用処理です
			// ローカルでは不要のため常にfalseを返す
			return false;
		}
	}

	public bool IsInRoom
	{
		get
		{
			if ( CNetworkManager.Instance.OfflineMode )
			{
				return true;
			}

			// Outside offline mode, a stale m_bIsInRoom is ignored once Unity is no longer a
			// client or server.
			if ( Network.peerType != NetworkPeerType.Client && Network.peerType != NetworkPeerType.Server )
			{
				return false;
			}

			return m_bIsInRoom;
		}
	}

	public void QuickMatch()
	{
		Debug.LogError("Not implemented");
	}

	public string CurrentRoomName
	{
		get
		{
			return "@@@";
		}
	}

	///-----------------------------------------------------------------
	/// <summary>
	/// ネットワークシステムの種類を返す
	/// </summary>
	///-----------------------------------------------------------------
	public CNetworkManager.ESubsystem SystemType
	{
		get
		{
			return CNetworkManager.ESubsystem.Legacy;
		}
	}

	///-----------------------------------------------------------------
	/// <summary>
	/// すべての状況をキャンセルして接続を強制的に切断する
	/// </summary>
	///-----------------------------------------------------------------
	public void Disconnect( EServerSelect i_ServerSelect )
	{
		// The flags are handled separately, so both can be dropped in one call.
		if( i_ServerSelect.HasFlag( EServerSelect.MasterServer ) )
		{
			CWebSocketManager.Instance.Disconnect(EWebSockSelect.Both, false);
			m_bConnectToMasterServer = false;
		}
		if( i_ServerSelect.HasFlag( EServerSelect.GameServer ) )
		{
			// Offline play has no Unity connection, so only the offline flag is cleared, and the
			// return happens before the object caches are touched.
			if(CNetworkManager.Instance.OfflineMode)
			{
				CNetworkManager.Instance.OfflineMode = false;
				return;
			}

			foreach(var instantiated in m_InstantiatedGameObjCache.Values)
			{
				// IsValid filters out entries whose objects were already destroyed elsewhere
				// before calling Destroy on them.
				if(instantiated.IsValid())
				{
					GameObject.Destroy(instantiated);
				}
			}

			m_InstantiatedGameObjCache.Clear();
			m_InstantiationData.Clear();

			Network.Disconnect();
		}
	}

	public void DisconnectPlayer( object i_Player )
	{
		// Only the authority may kick; non-servers and arguments that are not a NetworkPlayer are
		// ignored without an error.
		if ( !IsServer )
			return;

		if ( !( i_Player is NetworkPlayer ) )
			return;

		Network.CloseConnection( ( NetworkPlayer )i_Player, true );
	}

	public void RemoveRPCs()
	{
		// Clears the buffered RPCs sent by this local player, so late joiners no longer replay
		// them.
		Network.RemoveRPCs( Network.player );
	}

	/// <summary>
	/// マスターサーバーへの接続.
	/// </summary>
	public void ConnectToMasterServer(string i_GameVersion)
	{
		if(CNetworkManager.Instance.OfflineMode)
		{
			return;
		}

		// A new WebSocket connection is opened only when both channels are not already ready;
		// without a master server, marking the flag is the whole connection.
		if(CNetworkManager.Instance.UseMasterServer)
		{
			if(!CWebSocketManager.Instance.IsConnectedAndReady(EWebSockSelect.Both))
			{
				CWebSocketManager.Instance.Connect(EWebSockSelect.Both, null, null);
			}
		}
		else
		{
			m_bConnectToMasterServer = true;
		}

		// The random join is routed through CNetworkManager rather than called here directly.
		if(CNetworkManager.Instance.CallJoinRoomOnConnect)
		{
			CNetworkManager.Instance.JoinRoomRandom(null);
		}
	}

	///-----------------------------------------------------------------
	/// <summary>
	/// 空いているルームに入る
	/// </summary>
	///-----------------------------------------------------------------
	public void JoinRoomRandom( ExitGames.Client.Photon.Hashtable i_RoomProperties, byte i_PlayerNum )
	{
		if(CNetworkManager.Instance.OfflineMode)
		{
			return;
		}

		// Dedicated and listen servers both start hosting with the same InitializeServer call;
		// only clients search for a room.
		switch(CNetworkManager.Instance.NetMode)
		{
			case ENetMode.DedicatedServer:
				LaunchServer(CNetworkManager.Instance.GetMaxPlayerNum(), CNetworkManager.Instance.ListenPort, false);
				break;

			case ENetMode.ListenServer:
				LaunchServer(CNetworkManager.Instance.GetMaxPlayerNum(), CNetworkManager.Instance.ListenPort, false);
				break;

			case ENetMode.Client:
				if(CNetworkManager.Instance.UseMasterServer)
				{
					// 招待ルームチェックはMasterServerで実施

					var ruleList = CResourceManager.Instance.DB.GetGameRuleIDs(EMultiPlayMode.TeamBattle);
					// Co-op story rules are added to the query only when an invite code or invited
					// room name is present; plain matchmaking asks about team-battle rules only.
					if (string.IsNullOrEmpty(CNetworkManager.Instance.InviteCode) == false || string.IsNullOrEmpty(CNetworkManager.Instance.InvitedRoomName) == false)
					{
						ruleList.AddRange(CResourceManager.Instance.DB.GetGameRuleIDs(EMultiPlayMode.CoopStory));
					}
					var roomInfoReq = new PBRoomInfo();
					roomInfoReq.GameRulesId = ruleList;

					// The reply comes back asynchronously in OnWSReqResp_RoomInfo, which connects
					// or asks for a new server.
					CWebSocketManager.Instance.Send(roomInfoReq, this, OnWSReqResp_RoomInfo, EWebSockSelect.Request);
				}
				else
				{
					ConnectToServer(CNetworkManager.Instance.ServerAddress, CNetworkManager.Instance.ListenPort);
				}
				break;
		}
	}

	///-----------------------------------------------------------------
	/// <summary>
	/// ルームから退室する
	/// </summary>
	///-----------------------------------------------------------------
	public void LeaveRoom()
	{
		m_bIsInRoom = false;
	}

	///-----------------------------------------------------------------
	/// <summary>
	/// プレイヤー名を設定する
	/// </summary>
	///-----------------------------------------------------------------
	public void SetPlayerName( string i_Name )
	{
		m_PlayerName = i_Name;
	}

	///-----------------------------------------------------------------
	/// <summary>	
	/// プレイヤー名を取得する
	/// </summary>
	///-----------------------------------------------------------------
	public string GetPlayerName()
	{
		return m_PlayerName;
	}

	public GameObject FindGameObject( int i_NetworkId )
	{
		// The int ID is converted to a NetworkViewID so it matches the keys used by the cache and
		// by NetworkView.Find.
		NetworkViewID viewId = CNetworkSerializeUtility.ToViewID( i_NetworkId );

		GameObject instantiated;

		// Is this gameobject cached ?
		if ( m_InstantiatedGameObjCache.TryGetValue( viewId, out instantiated ) )
		{
			return instantiated;
		}

		// Objects not spawned through this subsystem, such as scene objects with their own
		// NetworkView, are found through Unity's view lookup; the result is null when neither
		// lookup matches.
		NetworkView view = UnityEngine.NetworkView.Find( viewId );
		if ( view == null )
		{
			return null;
		}

		return view.gameObject;
	}

	public int GetPing()
	{
		// Only the first connection is measured; on a client this is the link to the server.
		// Returns 0 when there are no connections.
		if ( 0 < Network.connections.Length )
		{
			return Network.GetAveragePing( Network.connections[ 0 ] );
		}

		return 0;
	}

	public int GetUpstreamKbs()
	{
		return 0;
	}

	public int GetDownstreamKbs()
	{
		return 0;
	}

	public bool CanConnect( EServerSelect i_ServerSelect )
	{
		bool result = true;
		if( i_ServerSelect.HasFlag( EServerSelect.GameServer ) )
		{
			// The game server is connectable only from the Disconnected state, so calling while
			// connecting or already connected returns false.
			result &= ( Network.peerType == NetworkPeerType.Disconnected );
		}
		if( i_ServerSelect.HasFlag( EServerSelect.MasterServer ) )
		{
			result &= !CWebSocketManager.Instance.IsConnected(EWebSockSelect.Both);
		}
		return result;
	}

	public GameObject Instantiate( string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true )
	{
		return DoInstantiate( false, i_PrefabPath, i_vPos, i_qRot, i_Group, i_aData, i_bBuffered, i_bReplicate );
	}

	public void InstantiateAsync( string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true, Action<GameObject> callback = null )
	{
		// 未対応。ローカル通信版を更新する予定はありません
	}

	public GameObject InstantiateSceneObject( string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true )
	{
		return DoInstantiate( true, i_PrefabPath, i_vPos, i_qRot, i_Group, i_aData, i_bBuffered, i_bReplicate );
	}

	public void InstantiateSceneObjectAsync( string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true, Action<GameObject> callback = null )
	{
		// 未対応。ローカル通信版を更新する予定はありません
	}

	public void Destroy( GameObject i_Obj )
	{
		// Objects without a CNetworkView are left alone and not destroyed.
		CNetworkView view = i_Obj.GetComponent< CNetworkView >();
		if ( view == null )
		{
			return;
		}

		// The view ID is read before destruction because the component is unusable afterwards, and
		// the RPC and the cache removal both need it.
		NetworkViewID viewID = view.GetNetworkView.viewID;

		GameObject.Destroy( i_Obj );

		// Only the owner sends the destroy to others, so peers do not send the same removal
		// several times; in offline mode no RPC is sent.
		if ( ! CNetworkManager.Instance.OfflineMode && view.isMine )
		{
			m_NetworkView.RPC( "RPC_Destroy", ENetTargets.Others, false, viewID );
		}

		m_InstantiatedGameObjCache.Remove( viewID );
	}

	public void CreateRoom()
	{
		if( CNetworkManager.Instance.UseMasterServer )
		{
			int gameRuleID;
			int storyID;
			CSystemManager.Instance.GameConfig.GetCurrentGameRuleAndStoryID( out gameRuleID, out storyID );
			// A game rule ID of 0 stops creation here without sending anything.
			if (gameRuleID == 0)
			{
				return;
			}

			// The launch reply goes to OnWSReqResp_DedicatedServerLaunch, which starts the join
			// retry loop.
			CWebSocketManager.Instance.Send(
					PBDedicatedServer.CreateData_Launch( gameRuleID, storyID, EMultiPlayMode.Unknown ),
					this, OnWSReqResp_DedicatedServerLaunch, EWebSockSelect.Request);
		}
		else
		{
			switch(CNetworkManager.Instance.NetMode)
			{
				case ENetMode.DedicatedServer:
					LaunchServer(CNetworkManager.Instance.GetMaxPlayerNum(), CNetworkManager.Instance.ListenPort, false);
					break;

				case ENetMode.ListenServer:
					LaunchServer(CNetworkManager.Instance.GetMaxPlayerNum(), CNetworkManager.Instance.ListenPort, false);
					break;

				case ENetMode.Client:
					ConnectToServer(CNetworkManager.Instance.ServerAddress, CNetworkManager.Instance.ListenPort);
					break;
			}
		}
	}
	/////////////////////////////////////////////////////////////////////////////////////////////////////
	// Internal utility functions

	protected override void OnInitialize()
	{
		// UseNetwork and m_NetworkView come from the base class; the CNetworkView on this object
		// carries every RPC sent by this class.
		UseNetwork = true;

		m_NetworkView = gameObject.GetComponent< CNetworkView >();
	}

	/// <summary>
	/// Maps game targets to Unity RPCModes; i_bExcludeLocal turns All into Others and AllBuffered
	/// into OthersBuffered. Targets with no mapping throw ArgumentException.
	/// </summary>
	public static RPCMode ENetTargetToRPCMode( ENetTargets i_eTargets, bool i_bExcludeLocal )
	{
		switch ( i_eTargets )
		{
		case ENetTargets.Others:
			return RPCMode.Others;

		case ENetTargets.OthersBuffered:
			return RPCMode.OthersBuffered;

		case ENetTargets.All:
			if ( i_bExcludeLocal ) // ローカル以外に送る
			{
				return RPCMode.Others;
			}
			else // すべてに送る
			{
				return RPCMode.All;
			}

		case ENetTargets.AllBuffered:
			if ( i_bExcludeLocal ) // ローカル以外に送る
			{
				return RPCMode.OthersBuffered;
			}
			else
			{
				return RPCMode.AllBuffered;
			}

		case ENetTargets.Server:
			return RPCMode.Server;

		default:
			throw new ArgumentException( "Can't convert." );
		}
	}

	/// <summary>
	/// Consume-once read: a second call for the same view ID returns null, as does a call for an ID
	/// that was never stored.
	/// </summary>
	public object[] GetInstantiationData( NetworkViewID i_ViewID )
	{
		object[] data;

		if ( m_InstantiationData.TryGetValue( i_ViewID, out data ) )
		{
			m_InstantiationData.Remove( i_ViewID );

			return data;
		}

		return null;
	}

	/// <summary> 内部処理。Unity NetWorkにLanchServer実行を要求 </summary>
	/// <param name="i_MaxPlayers">プレイヤー最大数</param>
	/// <param name="i_Port">ポート番号</param>
	/// <param name="i_bUseNAT">物理マシン単体テスト用機能：未指定で良い。</param>
	public void LaunchServer( int i_MaxPlayers, int i_Port, bool i_bUseNAT )
	{
		Network.InitializeServer( i_MaxPlayers, i_Port, i_bUseNAT );
	}

	/// <summary> 内部処理。Unity NetWorkにConnectToServer実行を要求、サーバーに接続する </summary>
	/// <param name="i_IPAddress">IPアドレス、ホスト名を指定可能</param>
	/// <param name="i_Port">ポート番号</param>
	public void ConnectToServer( string i_IPAddress, int i_Port )
	{
		Network.Connect( i_IPAddress, i_Port );
	}

	public void RegisterNetworkPlayerID( NetworkPlayer i_Player, long i_UserID )
	{
		// CheckNull is a project extension; when it reports the dictionary as null, the
		// registration is skipped.
		if ( m_NetworkPlayerIDChache.CheckNull() )
		{
			return;
		}

		// An existing entry is replaced, so registering a player again keeps only the newest user
		// ID.
		if ( m_NetworkPlayerIDChache.ContainsKey( i_Player ) )
		{
			m_NetworkPlayerIDChache.Remove( i_Player );
		}

		m_NetworkPlayerIDChache[i_Player] = i_UserID;
	}
	
	/// <summary>
	/// Returns -1 for a player who was never registered or has disconnected.
	/// </summary>
	public long GetPlayerID( NetworkPlayer i_Player )
	{
		long result;
		if (m_NetworkPlayerIDChache.TryGetValue(i_Player, out result))
		{
			return result;
		}

		return -1;
	}
	private GameObject GetPrefabObject( string i_PrefabPath )
	{
		return CResourceManager.Instance.Load( i_PrefabPath ) as GameObject;
	}
	private NetworkViewID AllocateViewID()
	{
		NetworkViewID Result = Network.AllocateViewID();

		return Result;
	}

	private NetworkViewID AllocateViewIDOfflineMode()
	{
		// Post-increment uses the current value first: the first offline spawn gets ID 0, the next
		// 1.
		return CNetworkSerializeUtility.ToViewID( m_AllocatedViewIDOffline++ );
	}

	/// <summary>
	/// Shared by normal and scene-object spawns; the order is load the prefab, allocate an ID,
	/// stamp it on the prefab, store the data, replicate, then clone locally.
	/// </summary>
	private GameObject DoInstantiate( bool i_bSceneObj, string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true )
	{
		GameObject prefabObject = GetPrefabObject( i_PrefabPath );
		if ( prefabObject == null )
		{
			// A bad prefab path returns null before any view ID is allocated.
			return null;
		}

		NetworkViewID viewID;
		if ( CNetworkManager.Instance.OfflineMode )
		{
			viewID = AllocateViewIDOfflineMode();
		}
		else
		{
			viewID = AllocateViewID();
		}

		CNetworkView view = prefabObject.GetComponent< CNetworkView >();
		if ( view == null )
		{
			return null;
		}

		// The ID is written onto the prefab asset's CNetworkView before cloning, so the clone
		// copies it and can fetch its data by that ID.
		view.SetViewID( viewID );
		view.m_bIsSceneObject = i_bSceneObj;

		m_InstantiationData[ viewID ] = i_aData;

		if ( ! CNetworkManager.Instance.OfflineMode )
		{
			if ( i_bReplicate )
			{
				byte[] arr = CSerializeUtility.Serialize( i_aData );
				// Targets are always other peers, because the sender clones its own copy below;
				// buffered sends are replayed to players who join later.
				ENetTargets eTargets = i_bBuffered ? ENetTargets.OthersBuffered : ENetTargets.Others;

				m_NetworkView.RPC( i_bSceneObj ? "RPC_InstantiateSceneObject" : "RPC_Instantiate", eTargets, false, i_PrefabPath, i_vPos, i_qRot, viewID, arr );
			}
		}

		GameObject ins = ( GameObject ) Instantiate( prefabObject, i_vPos, i_qRot );
		if ( ins != null )
		{
			m_InstantiatedGameObjCache[ viewID ] = ins;
		}

		return ins;
	}

	/// <summary>
	/// Receiver side of the spawn RPCs: it repeats DoInstantiate's stamp-store-clone steps with the
	/// sender's view ID and deserialized data, so both sides hold the same ID.
	/// </summary>
	private void DoNetworkInstantiate( bool i_bSceneObj, string i_PrefabPath, Vector3 i_Pos, Quaternion i_qRot, NetworkViewID i_ViewID, byte[] i_InstantiateData )
	{
		GameObject prefabObject = GetPrefabObject( i_PrefabPath );
		if ( prefabObject == null )
		{
			return;
		}

		CNetworkView networkView = prefabObject.GetComponent< CNetworkView >();
		if ( networkView == null )
		{
			return;
		}

		networkView.SetViewID( i_ViewID );
		networkView.m_bIsSceneObject = i_bSceneObj;

		object[] instData = CSerializeUtility.Deserialize< object[] >( i_InstantiateData );
		m_InstantiationData[ i_ViewID ] = instData;

		GameObject ins = ( GameObject ) Instantiate( prefabObject, i_Pos, i_qRot );
		if ( ins != null )
		{
			m_InstantiatedGameObjCache[ i_ViewID ] = ins;
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////
	// Unity network callback messages

	/// <summary> 接続が確立されたときにUnityのNetWorkから呼び出されます。
	/// </summary>
	private void OnServerInitialized()
	{
		// The host's player ID is always 1; m_PlayerID is changed from -1 nowhere else.
		m_bIsInRoom = true;
		m_PlayerID = 1;

		CNetworkManager.Instance.OnTALLERIAJoinedRoom();
	}

	/// <summary> サーバー接続が正常に終了したときにUnityのNetWorkから呼び出されます。 </summary>
	private void OnConnectedToServer()
	{
		m_bIsInRoom = true;
		
		CNetworkManager.Instance.OnTALLERIAJoinedRoom();
	}

	/// <summary> プレイヤーがサーバーに接続したときにUnityのNetWorkから呼び出されます。 </summary>
	private void OnPlayerConnected( NetworkPlayer i_Player )
	{
		CNetworkManager.Instance.OnTALLERIAPlayerConnected( i_Player );
	}

	/// <summary> プレイヤーがサーバーから切断したときにUnityのNetWorkから呼び出されます。 </summary>
	private void OnPlayerDisconnected( NetworkPlayer i_Player )
	{
		// The player's buffered RPCs and objects are removed first so later joiners do not replay
		// them; the ID cache entry is removed after the manager callback, so GetPlayerID still
		// works inside that callback.
		Network.RemoveRPCs( i_Player );
		Network.DestroyPlayerObjects( i_Player );
		
		CNetworkManager.Instance.OnTALLERIAPlayerDisconnected( i_Player );

		m_NetworkPlayerIDChache.Remove( i_Player );
	}
	
	/// <summary> サーバーのシャットダウン時またはサーバーから切断したときにUnityのNetWorkから呼び出されます。</summary>
	private void OnDisconnectedFromServer( NetworkDisconnection i_Info )
	{
		// Leaving out the callback while the app quits avoids reacting to the shutdown disconnect.
		if ( CNetworkManager.IsAppQuitted == false )
		{
			// アプリケーション終了中では無いならば
			CNetworkManager.Instance.OnTALLERIADisconnectFromServer();
		}
	}

	/// <summary>  サーバー接続に失敗した場合にUnityのNetWorkから呼び出されます。</summary>
	private void OnFailedToConnect( NetworkConnectionError i_Error )
	{
		CNetworkManager.Instance.OnTALLERIAFailedToConnectGameServer();
	}

	private void OnWSReqResp_RoomInfo( EWebSockResult i_Result, object i_RespPBObj )
	{
		// A response of the wrong type or a null response stops the flow, and no server launch is
		// requested.
		var resp = i_RespPBObj as PBRoomInfoResp;
		if (resp.CheckNull())
		{
			return;
		}

		if (resp.status != PBRoomInfoResp.Status.NOT_FOUND)
		{
			bool checkInviteUsingCode = (string.IsNullOrEmpty(CNetworkManager.Instance.InviteCode) == false);
			bool checkInviteUsingID = (string.IsNullOrEmpty(CNetworkManager.Instance.InvitedRoomName) == false);
			bool roomFound = false;

			// Without an invite, every non-full open room is collected for rating matching; with
			// an invite, only a room with the matching code or ID is accepted, and open rooms are
			// not collected.
			var openRooms = new List<PBRoomInfoResp.RoomStatus>();
			foreach(var room in resp.RoomStatuses)
			{
				// Rooms whose two team counts add up to 8 or more are skipped in both modes.
				if (room.PlayerCountTeam0 + room.PlayerCountTeam1 >= 8)
				{
					continue;
				}

				var isRoomOpen = (room.InStatus == PBRoomInfoResp.InStatus.OPEN);

				// 招待の場合はチームIDを確認する
				if (checkInviteUsingCode == false && checkInviteUsingID == false)
				{
					if (isRoomOpen)
					{
						openRooms.Add(room);
					}
					continue;
				}

				// The invite code is compared against team 1's room number only when InviteTeamID
				// is 1; any other value uses team 0's.
				var inviteCode = ((CNetworkManager.Instance.InviteTeamID != 1) ? room.RoomNumberTeam0 : room.RoomNumberTeam1);
				roomFound |= (checkInviteUsingCode && CNetworkManager.Instance.InviteCode == inviteCode);
				roomFound |= (checkInviteUsingID && CNetworkManager.Instance.InvitedRoomName == room.RoomId.ToString());
				// The first matching room wins: its address, port and room ID are stored in the
				// manager before connecting.
				if (roomFound)
				{
					CNetworkManager.Instance.ServerAddress = room.IpAddr;
					CNetworkManager.Instance.ListenPort = room.Port;
					CNetworkManager.Instance.CurrentRoomInfo.RoomID = room.RoomId;
					ConnectToServer(CNetworkManager.Instance.ServerAddress, CNetworkManager.Instance.ListenPort);
					return;
				}
			}

			if (openRooms.HasContents())
			{
				var hitRating = (int)CSaveDataManager.Instance.UserData.Rate;
				var diff = int.MaxValue;
				var teamId = -1;
				PBRoomInfoResp.RoomStatus roomStatus = null;

				// Picks the room and side where joining gives the smallest gap between the two
				// team ratings. Example: own rate 1500, Team0 1400, Team1 1600: team 0 averages to
				// 1450, a gap of 150 to Team1; team 1 averages to 1550, also 150, and strict <
				// keeps team 0.
				foreach (var roomStat in openRooms)
				{
					// Calc rank for Team0
					var teamRank0 = (int)((roomStat.RatingTeam0 + hitRating) / 2.0f);
					var diffTeam1 = Math.Abs(roomStat.RatingTeam1 - teamRank0);
					if (diffTeam1 < diff)
					{
						diff = diffTeam1;
						teamId = 0;
						roomStatus = roomStat;
					}

					// Calc rank for Team1
					var teamRank1 = (int)((roomStat.RatingTeam1 + hitRating) / 2.0f);
					var diffTeam0 = Math.Abs(roomStat.RatingTeam0 - teamRank1);
					if (diffTeam0 < diff)
					{
						diff = diffTeam0;
						teamId = 1;
						roomStatus = roomStat;
					}
				}

				// The chosen team goes into InviteTeamID, so later code and the join coroutine see
				// which side this player took.
				if (roomStatus.CheckValid())
				{
					CNetworkManager.Instance.ServerAddress = roomStatus.IpAddr;
					CNetworkManager.Instance.ListenPort = roomStatus.Port;
					CNetworkManager.Instance.InviteTeamID = teamId;
					CNetworkManager.Instance.CurrentRoomInfo.RoomID = roomStatus.RoomId;

					ConnectToServer(CNetworkManager.Instance.ServerAddress, CNetworkManager.Instance.ListenPort);
					return;
				}
			}
		}

		// サーバー未起動
		int gameRuleID;
		// Reached when no room was found, or when the status is NOT_FOUND: this player asks the
		// master server to launch a new dedicated server.
		int storyID;
		CSystemManager.Instance.GameConfig.GetCurrentGameRuleAndStoryID(out gameRuleID, out storyID);
		// Unlike CreateRoom, a rule ID of 0 does not stop the launch here; a fixed default rule ID
		// is used instead.
		if (gameRuleID == 0)
		{
			gameRuleID = 100000001;		// 15分バトル
		}

		CWebSocketManager.Instance.Send(
				PBDedicatedServer.CreateData_Launch(gameRuleID, storyID, EMultiPlayMode.Unknown),
				this, OnWSReqResp_DedicatedServerLaunch, EWebSockSelect.Request);
	}

	private void OnWSReqResp_DedicatedServerLaunch( EWebSockResult i_Result, object i_RespPBObj )
	{
		var resp = i_RespPBObj as PBDedicatedServerResp;
		if (resp.CheckNull())
		{
			return;
		}

		if (resp.status == PBDedicatedServerResp.Status.SUCCESS)
		{
			// Starts the join timeout window. A failed launch response starts nothing, so the flow
			// ends there.
			m_DSLaunchRequestTime = Time.time;

			var netManager = CNetworkManager.Instance;
			// The team 0 room number also becomes this client's InviteCode, which JoinDSCoroutine
			// sends to join the server it launched.
			netManager.InviteCode = resp.RoomNumberTeam0;
			netManager.CurrentRoomInfo.InviteCodeTeam0 = resp.RoomNumberTeam0;
			netManager.CurrentRoomInfo.InviteCodeTeam1 = resp.RoomNumberTeam1;
			netManager.IsRoomMaster = true;

			StartCoroutine(JoinDSCoroutine());
		}
	}

	private void OnWSReqResp_DedicatedServerJoin( EWebSockResult i_Result, object i_RespPBObj )
	{
		var resp = i_RespPBObj as PBDedicatedServerResp;
		if (resp.CheckNull())
		{
			return;
		}

		// On failure the coroutine is restarted, so join attempts repeat until one succeeds or
		// DSLAUNCH_TIMEOUT passes.
		if (resp.status == PBDedicatedServerResp.Status.SUCCESS)
		{
			CNetworkManager.Instance.CurrentRoomInfo.RoomID = resp.RoomId;
			ConnectToServer(CNetworkManager.Instance.ServerAddress, CNetworkManager.Instance.ListenPort);
		}
		else
		{
			StartCoroutine(JoinDSCoroutine());
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////
	// Network RPC

	[RPC]
	private void RPC_Instantiate( string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, NetworkViewID i_ViewID, byte[] i_InstantiateData )
	{
		DoNetworkInstantiate( false, i_PrefabPath, i_vPos, i_qRot, i_ViewID, i_InstantiateData );
	}

	[RPC]
	private void RPC_InstantiateSceneObject( string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, NetworkViewID i_ViewID, byte[] i_InstantiateData )
	{
		DoNetworkInstantiate( true, i_PrefabPath, i_vPos, i_qRot, i_ViewID, i_InstantiateData );
	}

	[RPC]
	private void RPC_Destroy( NetworkViewID i_ViewID )
	{
		NetworkView view = UnityEngine.NetworkView.Find( i_ViewID );
		if ( view == null )
		{
			return;
		}

		// Checked again before Destroy because the view may belong to an object that is already
		// being removed.
		if ( view.gameObject != null )
		{
			GameObject.Destroy( view.gameObject );
		}
	}

	[RPC]
	protected void RPC_ExecDebugCommand_Legacy( byte[] i_Data )
	{
		// Release builds ignore the RPC completely, so debug commands from peers run only in debug
		// builds.
		if( !UnityEngine.Debug.isDebugBuild ) { return; }
		List<string> i_Args = CSerializeUtility.Deserialize<List<string>>(i_Data);
		StringBuilder line = new StringBuilder();
		// Joins the arguments with single spaces and no trailing space: ["spawn","enemy","3"]
		// becomes "spawn enemy 3".
		for(int index = 0; index < i_Args.Count; index++)
		{
			line.Append(i_Args[index]);
			if(index < i_Args.Count - 1)
			{
				line.Append(" ");
			}
		}
		CDebugManager.Instance.ExecDebugCommand( line.ToString() );
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////

	private IEnumerator JoinDSCoroutine()
	{
		// Each attempt waits 2 seconds first, so the server has time to start; ignoring response
		// latency, joins go out at about 2, 4 ... 14 seconds, and at 16 the elapsed time passes 15
		// and the loop stops.
		yield return new WaitForSeconds(2.0f);

		float elapsed = Time.time - m_DSLaunchRequestTime;
		if (elapsed > DSLAUNCH_TIMEOUT)
		{
			// After the timeout the invite code is cleared and no further request is sent.
			CNetworkManager.Instance.InviteCode = string.Empty;
			yield break;
		}

		string invicodeT0 = CNetworkManager.Instance.InviteCode;
		string invicodeT1 = null;

		// The join message takes the code in the slot for the team this player is on; the other
		// slot is null.
		if (CNetworkManager.Instance.InviteTeamID == 1)
		{
			invicodeT0 = null;
			invicodeT1 = CNetworkManager.Instance.InviteCode;
		}

		CWebSocketManager.Instance.Send(
				PBDedicatedServer.CreateData_Join(invicodeT0, invicodeT1),
				this, OnWSReqResp_DedicatedServerJoin, EWebSockSelect.Request);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////

	[System.Diagnostics.Conditional("TALLERIA_DEBUG")]
	public void Log( object i_Msg )
	{
		if ( CDebugManager.IsAppQuitted )
		{
			return;
		}
	}

	[System.Diagnostics.Conditional("TALLERIA_DEBUG")]
	public void LogError( object i_Msg )
	{
		if ( CDebugManager.IsAppQuitted )
		{
			return;
		}
	}

	[System.Diagnostics.Conditional("TALLERIA_DEBUG")]
	public void LogWarning( object i_Msg )
	{
		if ( CDebugManager.IsAppQuitted )
		{
			return;
		}
	}
     
	public void DebugCommand_ServerExec( List<string> i_Args )
	{
		RPCDebugCommandExec( i_Args, ENetTargets.Server );
	}

	public void DebugCommand_OtherExec( List<string> i_Args )
	{
		RPCDebugCommandExec( i_Args, ENetTargets.Others );
	}

	/// <summary>
	/// Removes the first element from the caller's list itself, then sends the rest;
	/// ["cmd","spawn","5"] sends ["spawn","5"]. The list must have at least one element, since
	/// RemoveAt(0) throws on an empty list.
	/// </summary>
	private void RPCDebugCommandExec( List<string> i_Args, ENetTargets i_NetTargets )
	{
		// send without debug command.
		i_Args.RemoveAt(0);

		// A command with no arguments after the first element is not sent.
		if( i_Args.Count == 0 )
		{
			return;
		}

		byte[] data = null;
		data = CSerializeUtility.Serialize(i_Args);
		m_NetworkView.RPC( "RPC_ExecDebugCommand_Legacy", i_NetTargets, false, data );
	}
}
