/*
 * Wraps the Photon (PUN) client as the game's network subsystem, a persistent singleton that the
 * rest of the game reaches through CNetworkManager. Connection runs through
 * IEConnectToMasterServer, and rooms are entered by SQL-filtered random joins, by direct joins, or
 * through a dedicated-server launch request whose WebSocket reply triggers IECreatePhotonRoom. PUN
 * calls the private On... callbacks by name. Those callbacks forward events to CNetworkManager and
 * write its LastError, InviteTeamID and CurrentRoomInfo. Two coroutines started in Start run for
 * the object's lifetime: one publishes ping in debug builds, and one, run only by the master
 * client, keeps the per-team player counts in the room properties current for matchmaking queries.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using ExitGames.Client.Photon;
using Pb;

public class CNetworkSubsystem_Photon : CMonoSingleton<CNetworkSubsystem_Photon>, INetworkSubsystem, INetworkBaseSystem
{
	/// <summary>
	/// Found among this object's children in Awake; LoadScene sends its RPC through it.
	/// </summary>
	PhotonView photonView;
	private const bool DO_RECONNECT = false;
	private bool m_DoReconnect;

	/// <summary>
	/// When true, a connection failure followed by a disconnect shows an error dialog that returns
	/// the player to home.
	/// </summary>
	public bool GoToHomeOnConnectionFail;
	/// <summary>
	/// Set by OnConnectionFail and cleared by OnDisconnectedFromPhoton, so each failure produces at
	/// most one dialog.
	/// </summary>
	private bool ExistsConnectionFail;
	private string LastConnectionFailCause = string.Empty;

	//
	public int NetPlayerID { get { return PhotonNetwork.player.ID; } }
	public bool IsServer { get { return PhotonNetwork.isMasterClient; } }

	//
	public bool IsConnected(EServerSelect i_ServerSelect) { return PhotonNetwork.connectedAndReady; }

	//
	public int CurrentPlayerNum { get { return PhotonNetwork.playerList.Length; } }
	/// <summary>
	/// Reads false and ignores writes while not in a room.
	/// </summary>
	public bool RoomVisible {
		get { return (PhotonNetwork.room != null ? PhotonNetwork.room.visible : false); }
		set { if(PhotonNetwork.room != null) { PhotonNetwork.room.visible = value; } }
	}
	/// <summary>
	/// The getter compares the room's status custom property with OPEN. The setter does nothing on
	/// clients that are not the server.
	/// </summary>
	public bool IsRoomOpen {
		get { return (PhotonNetwork.room != null ? PhotonNetwork.room.GetRoomStatus() == ERoomStatus.OPEN : false); }
		set {
			if(!CMonoSingleton<CNetworkManager>.Instance.IsServer) { return; }
			if(value) {
				CNetworkManager.SetRoomState(ERoomStatus.OPEN);
			}
		}
	}
	public bool IsJoinLobby { get { return PhotonNetwork.autoJoinLobby; } set { PhotonNetwork.autoJoinLobby = value; } }
	public bool IsInLobby {
		get { return PhotonNetwork.insideLobby; }
	}
	public bool IsInRoom { get { return PhotonNetwork.inRoom; } }


	//
	public string CurrentRoomName { get { return PhotonNetwork.room != null ? PhotonNetwork.room.name : String.Empty; } }

	private TypedLobby m_typedLobby;
	/// <summary>
	/// Built on first access from the lobby name current at that moment and then cached. Later
	/// changes to PhotonNetwork.lobby do not reach it; only JoinRandomRoom(string) uses it.
	/// </summary>
	TypedLobby typedLobby {
		get {
			if(m_typedLobby == null) {
				m_typedLobby = new TypedLobby(PhotonNetwork.lobby.Name, LobbyType.SqlLobby);
			}
			return m_typedLobby;
		}
	}
	public CNetworkManager.ESubsystem SystemType { get { return CNetworkManager.ESubsystem.Photon; } }

	//=====================================================================
	//
	//=====================================================================
	void Awake()
	{
			// CRC checking is turned off before the singleton base runs its Awake.
			PhotonNetwork.networkingPeer.CrcEnabled = false;
			photonView = GetComponentInChildren<PhotonView>();
			base.Awake();
	}

	void Start()
	{
		// Both coroutines loop forever and stop only when this object is destroyed.
		StartCoroutine(IESetPing());
		StartCoroutine(IEPlayerCountUpdater());
	}

	public void Disconnect(EServerSelect i_ServerSelect)
	{
		Debug.Log("[Photon] Disconnecting now...");
		// Uses this class's LeaveRoom rather than PUN's directly, so a player who is alone in the
		// room can still mark it EXIT.
		if(IsInRoom) {
			LeaveRoom();
		}
		PhotonNetwork.Disconnect();
	}

	public void DisconnectPlayer(object i_Player)
	{
			// Only the master client may close another player's connection. An argument that is
			// not a PhotonPlayer casts to null and is ignored.
			if(!IsServer) { return; }
			var r_Player = i_Player as PhotonPlayer;
			if(r_Player.CheckNull()) { return; }
			PhotonNetwork.CloseConnection(r_Player);
	}

	public void RemoveRPCs()
	{
		PhotonNetwork.RemoveRPCs(PhotonNetwork.player);
	}

	public void ConnectToMasterServer(string i_GameVersion = null)
	{
		Debug.Log("[Photon] ConnectToMasterServer:" + i_GameVersion);
		StartCoroutine(IEConnectToMasterServer(i_GameVersion));
	}

	private IEnumerator IEConnectToMasterServer(string i_GameVersion = null)
	{
		// An offline-mode session counts as connected, so it is dropped here; otherwise the wait
		// below would never end.
		if(PhotonNetwork.connected && PhotonNetwork.offlineMode) {
			PhotonNetwork.Disconnect();
		}

		// Polls once per frame until no connection remains.
		while(PhotonNetwork.connected) { yield return null; }

		if(i_GameVersion == null) { i_GameVersion = GameDef.AppVer_String; }

		SetUserName();
		PhotonNetwork.QuickResends = 3;
		PhotonNetwork.MaxResendsBeforeDisconnect = 10;
		PhotonNetwork.networkingPeer.SentCountAllowance = 10;

		// DisconnectTimeout is in milliseconds (60 s). BackgroundTimeout below is in seconds (300
		// s).
		PhotonNetwork.networkingPeer.DisconnectTimeout = 60000;
		PhotonNetwork.networkingPeer.TrafficStatsEnabled = true;

		PhotonNetwork.offlineMode = false;
		PhotonNetwork.lobby = new TypedLobby("TALLERIA_LOBBY", LobbyType.SqlLobby);
		PhotonNetwork.BackgroundTimeout = 300.0f;
		// Marks this player as foreground so that other clients' PassMasterClient and OnJoinedRoom
		// may choose it as master.
		PhotonNetwork.player.SetIsBackground(false);

		// A false return means the connect request could not be started; connection results arrive
		// later through the On... callbacks.
		if(!PhotonNetwork.ConnectUsingSettings(i_GameVersion)) {
			Debug.Log("[Photon]Problem with connect");
		}
	}

	public void JoinOrCreateRoom(string roomName, string inviteCode = "")
	{
		int storyId, gameRuleId;
		CMonoSingleton<CSystemManager>.Instance.GameConfig.GetCurrentGameRuleAndStoryID(out storyId, out gameRuleId);
		// Rooms are listed in an SQL lobby under the lobby name set at connect, which makes the
		// lobby-visible properties from MakeRoomOptions usable in the SQL queries below.
		TypedLobby myLobby = new TypedLobby(PhotonNetwork.lobby.Name, LobbyType.SqlLobby);
		PhotonNetwork.JoinOrCreateRoom(roomName, MakeRoomOptions(gameRuleId, storyId, inviteCode), myLobby);
	}

	public void JoinRoomRandom(ExitGames.Client.Photon.Hashtable i_RoomProperties, byte i_PlayerNum)
	{
		PhotonNetwork.JoinRandomRoom(i_RoomProperties, i_PlayerNum);
	}
	
	public IEnumerator IEJoinRoom(string name)
	{
		if(PhotonNetwork.room != null && PhotonNetwork.room.name != name) {
			// Disabling autoJoinLobby makes the client stop at ConnectedToMaster after leaving;
			// that is the state the wait loop expects.
			PhotonNetwork.autoJoinLobby = false;
			PhotonNetwork.LeaveRoom();

			while(PhotonNetwork.connectionStateDetailed != ClientState.ConnectedToMaster) {
				yield return null;
			}
		}
		// If the client is already in a room with the same name, room is still non-null here and
		// only an error is logged.
		if(PhotonNetwork.room == null) {
			Debug.Log("photon join room " + name);
			PhotonNetwork.JoinRoom(name);
		} else {
			Debug.LogError("Problem with join room");
		}
	}

	//
	//=========================================================
	//
	public void LeaveRoom()
	{
		// The EXIT status is written while the client is still in the room, and only when no one
		// else remains to carry the room on.
		if(PhotonNetwork.otherPlayers.Length == 0) {
			CNetworkManager.SetRoomState(ERoomStatus.EXIT);
		}
		PhotonNetwork.LeaveRoom();
	}

	//
	public void SetPlayerName(string i_Name) { PhotonNetwork.playerName = CMonoSingleton<CSaveDataManager>.Instance.UserData.UserName; }
	public string GetPlayerName() { return PhotonNetwork.playerName; }

	//
	public GameObject FindGameObject(int i_NetworkId)
	{
		// Negative ids return null without a lookup.
		if(i_NetworkId < 0) { return null; }
		var r_View = PhotonView.Find(i_NetworkId);
		return (r_View != null) ? r_View.gameObject : null;
	}

	//
	public int GetPing()
	{
		return PhotonNetwork.GetPing();
	}

	public int GetUpstreamKbs()
	{
		// Whole seconds via integer division; anything under 1000 ms becomes 1 to avoid dividing
		// by zero.
		long durationInSeconds = PhotonNetwork.networkingPeer.TrafficStatsElapsedMs / 1000;
		if(durationInSeconds == 0) { durationInSeconds = 1; }

		// Bytes per second, times 8 bits, divided by 1024. For example, 1,280,000 bytes over
		// 10,000 ms gives 128,000 B/s, which is 1000 kbit/s.
		return (int)(PhotonNetwork.networkingPeer.BytesOut / durationInSeconds * 8 / 1024);
	}

	public int GetDownstreamKbs()
	{
		long durationInSeconds = PhotonNetwork.networkingPeer.TrafficStatsElapsedMs / 1000;
		if(durationInSeconds == 0) { durationInSeconds = 1; }
		return (int)(PhotonNetwork.networkingPeer.BytesIn / durationInSeconds * 8 / 1024);
	}
	
	public bool CanConnect(EServerSelect i_ServerSelect)
	{
		// Returns false while a connect or disconnect is still in progress.
		if(PhotonNetwork.connectionState == ConnectionState.InitializingApplication || PhotonNetwork.connectionState == ConnectionState.Connecting || PhotonNetwork.connectionState == ConnectionState.Disconnecting) {
			return false;
		}
		return true;
	}
	
	void OnApplicationFocus(bool hasFocus)
	{
	}

	void OnApplicationPause(bool is_pause)
	{
		Debug.Log("OnApplicationPause inactive:" + PhotonNetwork.player.isInactive);
		// The background flag lets other clients skip this player when they choose a new master.
		PhotonNetwork.player.SetIsBackground(is_pause);
		if(is_pause) {
			// A pausing master hands master status to another client so the room keeps running; on
			// resume the message queue is switched back on.
			PassMasterClient();
		} else {
			PhotonNetwork.isMessageQueueRunning = true;
		}

		if(PhotonNetwork.connected) {
			// Flushes at once so the background flag and master change go out before the app is
			// suspended.
			PhotonNetwork.SendOutgoingCommands();
		}
	}

	void OnApplicationQuit()
	{
		// Zero timeouts make the leave and disconnect below take effect at once during quit.
		PhotonNetwork.networkingPeer.DisconnectTimeout = 0;
		PhotonNetwork.BackgroundTimeout = 0f;
		if(PhotonNetwork.connected) {
			PhotonNetwork.LeaveRoom();
			PhotonNetwork.SendOutgoingCommands();
			PhotonNetwork.Disconnect();
		}
	}

	public static void PassMasterClient()
	{
		if(PhotonNetwork.isMasterClient && PhotonNetwork.inRoom) {
			Debug.Log("[Photon] I'm the master and I paused so passing master status...");
			// Takes the first other player not flagged as background and stops there; a background
			// player before it only logs an error.
			foreach(var player in PhotonNetwork.otherPlayers) {
				if(!player.GetIsBackground()) {
					Debug.Log("Passed master status to: " + player.name);
					PhotonNetwork.SetMasterClient(player);
					break;
				} else {
					Debug.LogError("[Photon] Could not find someone to pass master to!");
				}
			}
		}
	}

	//=====================================================================
	//
	//=====================================================================
	public GameObject Instantiate(string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true)
	{
		// Of the two flags, only i_bReplicate is passed to PhotonNetwork.
		return PhotonNetwork.Instantiate(i_PrefabPath, i_vPos, i_qRot, i_Group, i_aData, i_bReplicate);
	}
	public void InstantiateAsync(string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true, Action<GameObject> callback = null)
	{
		PhotonNetwork.InstantiateAsync(i_PrefabPath, i_vPos, i_qRot, i_Group, i_aData, callback, i_bReplicate);
	}
	public GameObject InstantiateSceneObject(string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true)
	{
		// Neither i_bBuffered nor i_bReplicate reaches PhotonNetwork for scene objects.
		return PhotonNetwork.InstantiateSceneObject(i_PrefabPath, i_vPos, i_qRot, i_Group, i_aData);
	}
	public void InstantiateSceneObjectAsync(string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true, Action<GameObject> callback = null)
	{
		PhotonNetwork.InstantiateSceneObjectAsync(i_PrefabPath, i_vPos, i_qRot, i_Group, i_aData, callback, i_bReplicate);
	}

	public void Destroy(GameObject i_Obj)
	{
			// Objects without a CNetworkView are ignored.
			if(i_Obj == null) { return; }
			var r_NetBase = i_Obj.GetComponent<CNetworkView>();
			if(r_NetBase == null) { return; }
			// Outside a room the object is destroyed locally only.
			if(!PhotonNetwork.inRoom) { GameObject.Destroy(i_Obj); return; }

			// In a room, only the owner, or the master client for a scene view, destroys it over
			// the network; other calls do nothing.
			if((r_NetBase.isSceneView && PhotonNetwork.isMasterClient) || r_NetBase.isMine) { 
				PhotonNetwork.Destroy(i_Obj); 
			}
	}

	public void CreateRoom()
	{
		int storyId, ruleID;
		CMonoSingleton<CSystemManager>.Instance.GameConfig.GetCurrentGameRuleAndStoryID(out ruleID, out storyId);
		var type = CMonoSingleton<CNetworkManager>.Instance.MatchingType;

		Debug.Log("Photon: Create room: Rule:" + ruleID + " Story:" + storyId + " RoomType: " + type);

		// Room creation goes through a dedicated-server launch request first; the Photon room is
		// made only in the reply handler.
		CMonoSingleton<CWebSocketManager>.Instance.Send(PBDedicatedServer.CreateData_Launch(ruleID, storyId, type), this, OnWSReqResp_DedicatedServerLaunch);
	}

	public void OnWSReqResp_DedicatedServerLaunch(EWebSockResult i_Result, object i_RespPBObj) {
		int storyId, ruleID;
		CMonoSingleton<CSystemManager>.Instance.GameConfig.GetCurrentGameRuleAndStoryID(out ruleID, out storyId);
		CNetworkManager netMng = CMonoSingleton<CNetworkManager>.Instance;

		// IsRoomMaster is set whether or not the launch succeeded.
		netMng.IsRoomMaster = true;
		string roomNum = null;
		var dsr = i_RespPBObj as PBDedicatedServerResp;
		if(dsr != null && dsr.status == PBDedicatedServerResp.Status.SUCCESS) {
			// On success, the team 0 room number becomes this client's own invite code, and the
			// room ID string becomes the Photon room name and the saved RoomName.
			netMng.InviteCode = dsr.RoomNumberTeam0;
			netMng.CurrentRoomInfo.InviteCodeTeam0 = dsr.RoomNumberTeam0;
			netMng.CurrentRoomInfo.InviteCodeTeam1 = dsr.RoomNumberTeam1;
			netMng.CurrentRoomInfo.RoomID = dsr.RoomId;
			roomNum = dsr.RoomId.ToString();
			CMonoSingleton<CSaveDataManager>.Instance.RoomName = roomNum;
			StartCoroutine(IECreatePhotonRoom(storyId.ToString(), ruleID.ToString(), netMng.CurrentRoomInfo.InviteCodeTeam0, netMng.CurrentRoomInfo.InviteCodeTeam1, roomNum));
		} else {
			Debug.LogError("Couldn't create room.  Invalid PBDedicatedServerResp");
			// On failure both team codes are cleared and no room is created.
			netMng.CurrentRoomInfo.InviteCodeTeam0 = null;
			netMng.CurrentRoomInfo.InviteCodeTeam1 = null;
		}
	}

	// 패킷 응답을받고 조건에 상관 없이 룸생성.
	private IEnumerator IECreatePhotonRoom(string storyID, string gameRuleID, string InviteCode0 = null, string InviteCode1 = null, string room_name = null)
	{
		// Leaves any current room first, because CreateRoom cannot be called from inside one.
		if(PhotonNetwork.room != null) {
			LeaveRoom();
		}

		//Wait until we have joined the lobby before continuing.
		while(PhotonNetwork.connectionStateDetailed != ClientState.ConnectedToMaster && PhotonNetwork.connectionStateDetailed != ClientState.JoinedLobby) {
			yield return null;
		}
 
		if(InviteCode0 == null) { 
			// Codes missing from the reply are generated locally and zero-padded to five digits;
			// for example, 42 becomes "00042".
			InviteCode0 = string.Format("{0:00000}", MakeInviteCode(0));
		}
		if(InviteCode1 == null) { 
			InviteCode1 = string.Format("{0:00000}", MakeInviteCode(1));
		}

		// The IDs arrive as strings built from ints, so int.Parse gets back the same values.
		var room_options = MakeRoomOptions(int.Parse(storyID), int.Parse(gameRuleID), InviteCode0, InviteCode1);
		var typed_lobby = new TypedLobby(PhotonNetwork.lobby.Name, LobbyType.SqlLobby);
		PhotonNetwork.CreateRoom(room_name, room_options, typed_lobby);
	}

	RoomOptions MakeRoomOptions(int storyId = -1, int ruleId = -1, string inviteCode0 = "", string inviteCode1 = "")
	{
		RoomOptions r_Option = new RoomOptions();

		r_Option.MaxPlayers = (byte)CMonoSingleton<CNetworkManager>.Instance.GetMaxPlayerNum();
		// Only the keys listed here are sent to the lobby, so only they can appear in SQL filters
		// and room-list reads such as GetStoryId.
		r_Option.CustomRoomPropertiesForLobby = new string[] { 
			CNetworkManager.KEY_INVITECODE_T0, CNetworkManager.KEY_INVITECODE_T1,
			CNetworkManager.KEY_STORYID,CNetworkManager.KEY_RULEID,
			CNetworkManager.KEY_ROOMRATING,
			CNetworkManager.KEY_ROOMSTATUS, CNetworkManager.KEY_ROOMTIME,
			CNetworkManager.KEY_LEADERNAME, CNetworkManager.KEY_CHARA,
			CNetworkManager.KEY_ROOMINVITE, CNetworkManager.KEY_ROOMTYPE,
			CNetworkManager.KEY_MATCHTYPE, CNetworkManager.KEY_ROOMNAME,
			CNetworkManager.KEY_RECRUITTEAM,CNetworkManager.KEY_PLAYETCOUNT_T0
			,CNetworkManager.KEY_PLAYETCOUNT_T1
		};
		r_Option.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable();
		// Rooms start in INIT status, with their creation time stored in Unix seconds;
		// JoinableStoryList later reads that time back.
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_ROOMSTATUS, (int)ERoomStatus.INIT);
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_ROOMTIME, (int)(CSystemManager.DateTimeToUnixTime(CMonoSingleton<CWebRequestManager>.Instance.NowTime)));

		// 초대코드 넣어줌
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_INVITECODE_T0, inviteCode0);
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_INVITECODE_T1, inviteCode1);
		// 팀별 플레이어 수 비트워크 정보에 넣어줌
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_PLAYETCOUNT_T0, 0);
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_PLAYETCOUNT_T1, 0);
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_RECRUITTEAM, 0);

		// SQL조건에 넣을거라서 추가해줌
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_STORYID, storyId);
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_MATCHTYPE, CMonoSingleton<CNetworkManager>.Instance.MatchingType);
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_RULEID, ruleId);
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_LEADERNAME, CMonoSingleton<CSaveDataManager>.Instance.UserData.UserName);
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_CHARA, CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayCharacterId);
		r_Option.CustomRoomProperties.Add(CNetworkManager.KEY_ROOMRATING, CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayerRank);
		// With a PlayerTtl of 0 and cache cleanup on, a leaving player is removed at once together
		// with their buffered events.
		r_Option.PlayerTtl = 0;
		r_Option.CleanupCacheOnLeave = true;
		r_Option.PublishUserId = true;
		r_Option.IsVisible = true;
		r_Option.IsOpen = true;
		r_Option.PublishUserId = true;
		
		return r_Option;
	}

	protected override void OnInitialize()
	{
		DontDestroyOnLoad(gameObject);
	}

	public static PhotonTargets ENetTargetToPhotonTarget(ENetTargets i_eTargets, bool i_bExcludeLocal)
	{
		// i_bExcludeLocal changes only the All variants, since Others already excludes the sender.
		// Server maps to the master client, and any other value throws.
		switch(i_eTargets) {
			case ENetTargets.Others: return PhotonTargets.Others;
			case ENetTargets.OthersBuffered: return PhotonTargets.OthersBuffered;
			case ENetTargets.All: return i_bExcludeLocal ? PhotonTargets.Others : PhotonTargets.All;
			case ENetTargets.AllBuffered: return i_bExcludeLocal ? PhotonTargets.OthersBuffered : PhotonTargets.AllBuffered;
			case ENetTargets.Server: return PhotonTargets.MasterClient;
			default: throw new ArgumentException("Can't convert.");
		}
	}

	// teamid가 0은 1팀, 1은 2팀으로 분류함.
	private int MakeInviteCode(int i_TeamNo)
	{
		// Only team numbers 0 and 1 are accepted; anything else returns -1.
		if(i_TeamNo < 0 || i_TeamNo > 1) {
			return -1;
		}

		string key = null;
		switch(i_TeamNo) {
			case 0: key = CNetworkManager.KEY_INVITECODE_T0; break;
			case 1: key = CNetworkManager.KEY_INVITECODE_T1; break;
		}

		// Gathers the codes of open rooms in the current room list for that team, so the new code
		// does not repeat one in use.
		var r_Rooms = PhotonNetwork.GetRoomList();
		List<int> code_list = new List<int>();
		foreach(var r_Room in r_Rooms) {
			if(r_Room.open == false) {
				continue;
			}
			object room_data;
			r_Room.customProperties.TryGetValue(key, out room_data);
			if(room_data.IsNull()) { continue; }
			if(room_data is int) {
				// 팀별 초대코드에 기존에 들어있는 값들을 넣어줌.
				code_list.Add((int)room_data);
			}
		}

		while(true) {
			// Random.Range with int bounds excludes the upper bound, so the +1 makes
			// INVITECODE_MAX itself possible.
			int code = UnityEngine.Random.Range(0, CNetworkManager.INVITECODE_MAX + 1);
			if(!code_list.Contains(code)) {
				return code;
			}
		}
	}

	/// <summary>
	/// PUN callback after any join or create, including offline-mode rooms. The room name is saved
	/// and CNetworkManager is notified before the offline check.
	/// </summary>
	void OnJoinedRoom()
	{
		CMonoSingleton<CSaveDataManager>.Instance.RoomName = PhotonNetwork.room.name;
		Debug.Log("[Photon] Joined room: " + PhotonNetwork.room.ToString() + " " + PhotonNetwork.room.customProperties.ToString());
		CMonoSingleton<CNetworkManager>.Instance.OnTALLERIAJoinedRoom();

		if(CMonoSingleton<CNetworkManager>.Instance.OfflineMode) { return; }

		// If the current master is flagged as background, this client takes master so the room is
		// not run by a suspended app.
		if(PhotonNetwork.masterClient != null && PhotonNetwork.masterClient.GetIsBackground()) {
			PhotonNetwork.SetMasterClient(PhotonNetwork.player);
		}

		// 룸 정보에서 초대코드 가져옴.
		CMonoSingleton<CNetworkManager>.Instance.CurrentRoomInfo.InviteCodeTeam0 = PhotonNetwork.room.GetInviteCodeTeam0();
		CMonoSingleton<CNetworkManager>.Instance.CurrentRoomInfo.InviteCodeTeam1 = PhotonNetwork.room.GetInviteCodeTeam1();

		// 초대코드가 같은 팀으로 맞춰줌.
		if(PhotonNetwork.room.GetInviteCodeTeam0() == CMonoSingleton<CNetworkManager>.Instance.InviteCode) {
			CMonoSingleton<CNetworkManager>.Instance.InviteTeamID = 0;
		} else if(PhotonNetwork.room.GetInviteCodeTeam1() == CMonoSingleton<CNetworkManager>.Instance.InviteCode) {
			CMonoSingleton<CNetworkManager>.Instance.InviteTeamID = 1;
		}


		if(CMonoSingleton<CNetworkManager>.Instance.IsServer) {
			CMonoSingleton<CNetworkManager>.Instance.IsRoomMaster = true;

		}
		CMonoSingleton<CNetworkManager>.Instance.LastError = CNetworkManager.EError.None;
	}

	//Callback methods from PUN start with "On" then a the camel cased method name. These are listed here:
	private void OnConnectedToMaster()
	{
		Debug.Log("[Photon] connected to " + PhotonNetwork.ServerAddress);

		if(PhotonNetwork.networkingPeer.AvailableRegions != null) {
			Debug.LogWarning("List of available regions counts " + PhotonNetwork.networkingPeer.AvailableRegions.Count + ". First: " + PhotonNetwork.networkingPeer.AvailableRegions.FirstOrDefault() + " \t Current Region: " + PhotonNetwork.networkingPeer.CloudRegion);
		}
		CMonoSingleton<CNetworkManager>.Instance.LastError = CNetworkManager.EError.None;

		CheckRejoin();

		FindFriends();
	}

	public void FindFriends()
	{
		// Looks up the online status of clan members by name; skipped when no clan data is loaded
		// or the member list is empty.
		if(CMonoSingleton<CSaveDataManager>.Instance != null
			&& CMonoSingleton<CSaveDataManager>.Instance.pbMyClanResp != null
			&& CMonoSingleton<CSaveDataManager>.Instance.pbMyClanResp.Members.Count > 0
		) {
			PhotonNetwork.FindFriends(CMonoSingleton<CSaveDataManager>.Instance.pbMyClanResp.Members.Select(x => x.Name).ToArray());
		}
	}

	private void OnJoinedLobby()
	{
		Debug.Log("[Photon] OnJoinedLobby()  " + PhotonNetwork.lobby.Name);

		CheckRejoin();

		FindFriends();
	}

	private void CheckRejoin()
	{
	}

	// 네트워크 에러 발생의 호출입니다.
	public void OnConnectionFail(DisconnectCause cause = DisconnectCause.Exception)
	{
		Debug.LogError(("[Photon] OnConnectionFail: [" + cause + "] "));
		ExistsConnectionFail = true;
		LastConnectionFailCause = cause.ToString();
	}

	void OnPhotonRandomJoinFailed(object[] i_CodeAndMsg)
	{
		// In quick matching, finding no room leads to creating one through the dedicated-server
		// path. i_CodeAndMsg holds the error code at index 0 and the message at index 1.
		if(CMonoSingleton<CNetworkManager>.Instance.MatchingType == EMultiPlayMode.Quick) {
			Debug.Log("Quickmatch failed so making room");
			CreateRoom();
		} else {
			Debug.Log("[Photon] OnPhotonRandomJoinFailed() ErrorCode: " + i_CodeAndMsg[0] + " ErrorMsg: " + i_CodeAndMsg[1]);
		}
	}

	void OnPhotonJoinRoomFailed(object[] i_CodeAndMsg)
	{
		Debug.LogError("[Photon] OnPhotonRandomJoinFailed() ErrorCode: " + i_CodeAndMsg[0] + " ErrorMsg: " + i_CodeAndMsg[1]);
	}

	void OnMasterClientSwitched(PhotonPlayer newMasterClient)
	{
		Debug.Log("[Photon] OnMasterClientSwitched: " + newMasterClient.name);

		// The event is forwarded only while the current game info is an online game.
		var game_info = AGameInfo.Current as CGameInfoOnline;

		if(game_info != null) {
			game_info.OnMasterClientSwitched(newMasterClient);
		}
	}

	// 사용자 인증 실패 호출입니다. (Setting으로 인증을 사용하지 않았으니 해당사항 없음.)
	private void OnCustomAuthenticationFailed(string debugMessage)
	{
	}

	// 포톤의 사용 가능한 ccu 사용중 초과 하는 경우 호출 됩니다.(들어갈수 없을때)
	// 근데 현재 포톤채널에서 사용이 불가능한건지 관련 내용이 안뜸.
	void OnPhotonMaxCccuReached()
	{
		CMonoSingleton<CNetworkManager>.Instance.LastError = CNetworkManager.EError.PhotonMaxCcuReached;
	}

	// 포톤 접속 실패시 호출 됩니다.
	void OnFailedToConnectToPhoton(DisconnectCause cause)
	{
		CMonoSingleton<CNetworkManager>.Instance.LastError = CNetworkManager.EError.FailedToConnectPhoton;
	}

	void OnPhotonPlayerConnected(PhotonPlayer i_Player)
	{
		CMonoSingleton<CNetworkManager>.Instance.OnTALLERIAPlayerConnected(i_Player);
	}

	void OnPhotonPlayerDisconnected(PhotonPlayer i_Player)
	{
		Debug.Log("[Photon] OnPhotonPlayerDisconnected: " + i_Player.ToString());
		CMonoSingleton<CNetworkManager>.Instance.OnTALLERIAPlayerDisconnected(i_Player);

		// Applies only to story rooms (story id not 0) when the player who left has the leader's
		// name. During an online game or matching room, this client leaves and shows a dialog
		// whose OK button closes it and then goes home.
		if(PhotonNetwork.room.GetStoryId() != 0 && i_Player.name == PhotonNetwork.room.GetLeaderName()) {
			if(AGameInfo.Current as CGameInfoOnline != null ||
				AGameInfo.Current as AGameInfo_MatchingRoomBase != null
			) {
				PhotonNetwork.LeaveRoom();
				var cmnMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
				cmnMsgWin.TitleText = "ホストとの接続が切れました。";
				cmnMsgWin.SetMessageText(0, "ストーリーのとの接続が切れました。" + "\n" + "ホームに戻ります。");
				cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
				cmnMsgWin.OnButtonClickCallback = buttonId =>
						{
							cmnMsgWin.Close(() =>
					{
								AGameInfo.Current.ForceGotoHome();
							});
						};
				cmnMsgWin.Open();
			}
		}
	}

	void OnLeftRoom()
	{
		Debug.Log("[Photon] OnLeftRoom");
	}

	void OnDisconnectedFromPhoton()
	{
		// Disconnects during app quit are ignored.
		if(CMonoSingleton<CDebugManager>.IsAppQuitted) { return; }

		Debug.Log("[Photon] OnDisconnectedFromPhoton");

		if(ExistsConnectionFail) {
			ExistsConnectionFail = false;
			if(GoToHomeOnConnectionFail) {
				CUICmnMessageWin cmnMsgWin = CMonoSingleton<CUIManager>.Instance.StaticCanvas.CmnMessageWinRef;
				cmnMsgWin.TitleText = "ネットワークエラー";
				cmnMsgWin.BackgroundFadeToBlack = true;
				cmnMsgWin.SetMessageText(0, "ネットワークエラー(" + LastConnectionFailCause + ")がありました。" + "\n" + "ホームに戻ります。");
				cmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
				// OK runs the back-history action registered on the next line, which goes home.
				cmnMsgWin.OnButtonClickCallback = (buttonId) =>
					{
						BackHistoryManager.Instance.InvokeAction();
					};
				BackHistoryManager.Instance.AddAction(() => AGameInfo.Current.ForceGotoHome());
				cmnMsgWin.Open();
			}
		}
	}


	//===========================================================
	//
	//===========================================================
	[PunRPC]
	protected void RPC_ExecDebugCommand_Photon(byte[] i_Data)
	{
		// Runs only in debug builds. The tokens are joined with single spaces, so ["spawn","3"]
		// becomes "spawn 3" for ExecDebugCommand.
		if(!UnityEngine.Debug.isDebugBuild) { return; }
		var r_Tokens = CSerializeUtility.Deserialize<List<string>>(i_Data);
		System.Text.StringBuilder r_StringBuilder = new StringBuilder();
		for(int i = 0; i < r_Tokens.Count; ++i) {
			r_StringBuilder.Append(r_Tokens[i]);
			if(i < r_Tokens.Count - 1) {
				r_StringBuilder.Append(" ");
			}
		}

		CMonoSingleton<CDebugManager>.Instance.ExecDebugCommand(r_StringBuilder.ToString());
	}

	public void DebugCommand_ServerExec(List<string> i_Args)
	{
		RPCDebugCommandExec(i_Args, ENetTargets.Server);
	}

	public void DebugCommand_OtherExec(List<string> i_Args)
	{
		RPCDebugCommandExec(i_Args, ENetTargets.Others);
	}

	void RPCDebugCommandExec(List<string> i_Args, ENetTargets i_NetTargets)
	{
		// Removes the first argument from the caller's own list, so ["srv","spawn","3"] sends
		// ["spawn","3"]. If nothing is left, no RPC is sent.
		i_Args.RemoveAt(0);
		if(i_Args.Count == 0) { return; }

		byte[] r_Data = null;
		r_Data = CSerializeUtility.Serialize(i_Args);
		m_NetworkView.RPC("RPC_ExecDebugCommand_Photon", i_NetTargets, false, r_Data);
	}

	static void SetUserName()
	{
		// Skipped when no save data is loaded. Called before connecting so the player name and
		// UserId go out with the authentication values.
		if(CMonoSingleton<CSaveDataManager>.Instance != null && CMonoSingleton<CSaveDataManager>.Instance.UserData != null) {
			PhotonNetwork.player.name = CMonoSingleton<CSaveDataManager>.Instance.UserData.UserName;
			PhotonNetwork.AuthValues = new AuthenticationValues();

			//화이트 리스트 방식일때 인증값으로 체크하는 유니크 아뒨가 필요.
			PhotonNetwork.AuthValues.AuthType = CustomAuthenticationType.None;
			PhotonNetwork.AuthValues.UserId = CMonoSingleton<CSaveDataManager>.Instance.UserData.UserId.ToString();

		}
	}

	public static void GoOfflineMode()
	{
		Debug.Log("[Photon] Go offline mode");
		SetUserName();
		PhotonNetwork.playerName = CMonoSingleton<CSaveDataManager>.Instance.UserData.UserName;
		if(PhotonNetwork.inRoom) {
			PhotonNetwork.LeaveRoom();
		}
		if(PhotonNetwork.connected && !PhotonNetwork.offlineMode) {
			PhotonNetwork.Disconnect();
		}

		// In offline mode, PUN's JoinRandomRoom creates a local room, and OnJoinedRoom then runs.
		PhotonNetwork.offlineMode = true;

		if(!PhotonNetwork.inRoom) {
			PhotonNetwork.JoinRandomRoom();
		}
	}

	// 초대코드로 매칭 검색함.
	public bool JoinWithInviteCode(string code, Action<bool> callback = null)
	{
		// A null code becomes empty, and single quotes are doubled so the code stays inside the
		// SQL string literal. The filter matches a room whose team 0 or team 1 code equals it.
		string safeCode = (code ?? string.Empty).Replace("'", "''");
		string inviteCode = CNetworkManager.KEY_INVITECODE_T0 + " = '" + safeCode + "' OR " + CNetworkManager.KEY_INVITECODE_T1 + " = '" + safeCode + "'";

		var myLobby = new TypedLobby(PhotonNetwork.lobby.Name, LobbyType.SqlLobby);
		// Returns whether the join request could be sent; a missing match arrives later as
		// OnPhotonRandomJoinFailed.
		return PhotonNetwork.JoinRandomRoom(null, 0, MatchmakingMode.SerialMatching, myLobby, inviteCode);
	}

	// 퀵매칭
	public void QuickMatch()
	{
		// Matches non-story rooms (story id 0) that are either recruiting team 0 with fewer than 4
		// players on it, recruiting team 1 with fewer than 4 on it, or recruiting no particular
		// team.
		string sql =
			string.Empty
			+ CNetworkManager.KEY_STORYID + " = " + 0
			+ " AND ("
			+ " ( " + CNetworkManager.KEY_RECRUITTEAM + " = " + (int)ERoomRecruitTeam.TEAM0 + " AND "
			+ CNetworkManager.KEY_PLAYETCOUNT_T0 + " < " + 4 //팀이 풀방이 아닌 경우
			+ " ) "
			+ " OR "
			+ " (  " + CNetworkManager.KEY_RECRUITTEAM + " = " + (int)ERoomRecruitTeam.TEAM1 + " AND "
			+ CNetworkManager.KEY_PLAYETCOUNT_T1 + " < " + 4
			+ " ) "
			+ " OR " + CNetworkManager.KEY_RECRUITTEAM + " = " + (int)ERoomRecruitTeam.NONE + " ) ";

		Debug.Log("Attempting quick match: " + sql);

		TypedLobby myLobby = new TypedLobby(PhotonNetwork.lobby.Name, LobbyType.SqlLobby);

		PhotonNetwork.JoinRandomRoom(null, 0, MatchmakingMode.SerialMatching, myLobby, sql);
	}

	public void JoinRandomRoom(string sql)
	{
		// Uses the cached SQL lobby, whose name is fixed at first access.
		PhotonNetwork.JoinRandomRoom(null, 0, MatchmakingMode.SerialMatching, typedLobby, sql);
	}



	/// <summary>
	/// A listed room paired with the rewards of its story for this user.
	/// </summary>
	public class RoomInfoExtend
	{
		public RoomInfo			RoomInfo;
		public List<CUIListItem_PartyList.RewardItemInfo>	reward_list;
	}

	public static void JoinableStoryList(MonoBehaviour target, Action<List<RoomInfoExtend>> callback)
	{
		// A copy of the room list, taken now; the reply handler removes rooms from it as it picks.
		var room_list = new List<RoomInfo>(PhotonNetwork.GetRoomList());
		List<RoomInfoExtend> picked_rooms = new List<RoomInfoExtend>();
		int max_picked_rooms = 10;

		PBStoryClearData req = new PBStoryClearData();
		req.StoryId = new List<int>();
		// Collects each distinct non-zero story id, so the server is asked once per story.
		foreach(var room in room_list) {
			int story_id = room.GetStoryId();
			if(story_id != 0 && !req.StoryId.Contains(story_id)) {
				req.StoryId.Add(story_id);
			}
		}

		CMonoSingleton<CWebSocketManager>.Instance.Send(req, target, (i_Result, i_RespPBObj) => {
			var resp = i_RespPBObj as PBStoryClearDataResp;
			// On error, timeout or an empty reply, the callback is never called.
			if(i_Result == EWebSockResult.Error || i_Result == EWebSockResult.Timeout || resp.CheckNull()) {
				return;
			}

			while(room_list.Count > 0 && picked_rooms.Count < max_picked_rooms) {
				// Draws random rooms without repeats until the list runs out or 10 rooms are
				// picked.
				var r_RoomInfo = room_list[UnityEngine.Random.Range(0, room_list.Count)];
				var story_id = r_RoomInfo.GetStoryId();

				room_list.Remove(r_RoomInfo);

				PBStoryClearDataResp.StoryHistory history = null;
				if(story_id != 0 && resp.StoryHistories != null) {
					foreach(var chk_history in resp.StoryHistories) {
						if(chk_history.StoryId == story_id) {
							history = chk_history;
							break;
						}
					}
				}
				var created_time = r_RoomInfo.GetCreatedTime();
				// A room expires 120 s after creation, and at least 60 s must remain. For a room
				// created at 0 s, a check at 50 s leaves 70 s and passes, while one at 61 s leaves
				// 59 s and fails.
				var expired_time = created_time.AddSeconds(120);
				if(
					r_RoomInfo.GetRoomStatus() == ERoomStatus.OPEN // 報酬回収段階でない
					&& story_id != 0 // 救出ストーリーである
					&& history != null // 認識するストーリーである(座標がない場合、クランドロップ.)
					&& history.ClearTime >= 0 // ストーリーをクリアしていない。
					&& (expired_time - CMonoSingleton<CWebRequestManager>.Instance.NowTime).TotalSeconds >= 60 // 可能な残り滞在時間１分以上
				) {
					var player = new RoomInfoExtend();
					player.RoomInfo = r_RoomInfo;
					player.reward_list = new List<CUIListItem_PartyList.RewardItemInfo>();
					if(history != null && history.Rewards != null) {
						foreach(var reward in history.Rewards) {
							player.reward_list.Add(new CUIListItem_PartyList.RewardItemInfo(reward.ItemType, reward.ItemId));
						}
					}
					picked_rooms.Add(player);
				}
			}
			callback(picked_rooms);
		});
	}

	IEnumerator IESetPing()
	{
		// Outside debug builds the coroutine ends at once.
		if(!UnityEngine.Debug.isDebugBuild) {
			yield break;
		}
		while(true) {
			if(PhotonNetwork.player != null) {
				// Publishes this client's ping on its player every 10 seconds.
				PhotonNetwork.player.SetPing(PhotonNetwork.GetPing());
			}
			yield return new WaitForSeconds(10f);
		}
	}

	/// <summary>
	/// 現在のプレイヤー数を定期的にモニタリングして、ロビー情報を更新
	/// （方の入場や退場、接続の切断に連動しないようにする。）
	/// </summary>
	IEnumerator IEPlayerCountUpdater()
	{
		while(true) {
			var room = PhotonNetwork.room;
			// Only the master client in a room writes the counts, which include bots, so there is
			// a single writer.
			if(room != null && PhotonNetwork.isMasterClient) {
				int humanAndBotCountTeamNone, humanAndBotCountTeam0, humanAndBotCountTeam1;
				CMonoSingleton<CNetworkManager>.Instance.GetCurrentTeamPlayerCount(true, true, out humanAndBotCountTeamNone, out humanAndBotCountTeam0, out humanAndBotCountTeam1);

				// Properties are written only on change, since each write is sent to the server;
				// the 0.1 s poll would otherwise send traffic constantly.
				if(humanAndBotCountTeam0 != room.GetPlayerCountTeam0()) {
					room.SetPlayerCountTeam0(humanAndBotCountTeam0);
				}
				if(humanAndBotCountTeam1 != room.GetPlayerCountTeam1()) {
					room.SetPlayerCountTeam1(humanAndBotCountTeam1);
				}
			}

			yield return new WaitForSeconds(0.1f);
		}
	}

	public static PhotonPlayer GetPlayer(string user_id)
	{
		// Linear search by userId, which rooms publish because PublishUserId is set. Returns null
		// when no player matches.
		foreach(var player in PhotonNetwork.playerList) {
			if(player.userId == user_id) {
				return player;
			}
		}
		return null;
	}

	public void LoadScene(string scene_name)
	{
		// AllBufferedViaServer gives every client, the sender included, the call in server order,
		// and players who join later also receive it.
		photonView.RPC("RPC_LoadScene", PhotonTargets.AllBufferedViaServer, scene_name);
	}

	[PunRPC]
	void RPC_LoadScene(string scene_name)
	{
		// The screen fades for 0.25 s, and the scene loads after the same delay, once the fade has
		// covered it.
		CMonoSingleton<CUIManager>.Instance.StaticCanvas.fadeOutCall(EScreenFadeType.NowLoading, 0.25f);
		this.DelayAction(0.25f, () => {
			UnityEngine.SceneManagement.SceneManager.LoadScene(scene_name);
		});
	}
}
