// Stand-in for Photon PUN classic: PhotonNetwork. Photon's cloud is a plain server in this process, with this one
// client: a connect, and a leave, reach its master server on the next frame (in the lobby as autoJoinLobby says), a
// room created there holds this client alone as master client, so no other room is ever found to join. Offline mode
// keeps a room in this process as PUN's does. RPCs run locally.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public static class PhotonNetwork
{
	public const int MAX_VIEW_IDS = 1000;
	static bool s_Offline, s_Online, s_Leaving;
	static Room s_Room;
	static ClientState s_State = ClientState.PeerCreated;
	static int s_ConnectAttempt;
	static int s_LastSceneSubId, s_LastPlayerSubId, s_LastInstantiationId;
	static readonly PhotonPlayer s_Player = new PhotonPlayer(-1, string.Empty);
	internal static readonly Dictionary<int, PhotonView> s_Views = new Dictionary<int, PhotonView>();
	internal static readonly Dictionary<int, object[]> s_InstantiationData = new Dictionary<int, object[]>();

	public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
	public static readonly ServerSettings PhotonServerSettings = new ServerSettings();
	public static AuthenticationValues AuthValues { get; set; }
	public static TypedLobby lobby { get; set; } = TypedLobby.Default;
	public static bool autoJoinLobby { get; set; } = true;
	/// <summary>
	/// Setting this to false pauses nothing in this stub, since PhotonHandler still runs deferred
	/// callbacks; in PUN, false holds back incoming messages and their callbacks.
	/// </summary>
	public static bool isMessageQueueRunning { get; set; } = true;
	/// <summary>
	/// BackgroundTimeout, QuickResends and MaxResendsBeforeDisconnect are only stored and read by
	/// nothing in this stub, while PUN applies them to its connection's timeouts and resends.
	/// </summary>
	public static float BackgroundTimeout { get; set; } = 60f;
	public static int QuickResends { get; set; }
	public static int MaxResendsBeforeDisconnect { get; set; } = 7;
	public static List<Photon.FriendInfo> Friends { get; internal set; }

	static PhotonNetwork() { EngineHost.Resetting += Forget; }

	// a new engine (EngineHost.Reset): disconnected, no room, no views
	static void Forget()
	{
		s_Offline = s_Online = s_Leaving = false; s_Room = null; s_State = ClientState.PeerCreated; s_ConnectAttempt = 0;
		s_LastSceneSubId = s_LastPlayerSubId = s_LastInstantiationId = 0;
		s_Views.Clear(); s_InstantiationData.Clear();
		s_Player.name = string.Empty; s_Player.userId = null; s_Player.customProperties = new Hashtable();
		AuthValues = null; lobby = TypedLobby.Default; autoJoinLobby = true; Friends = null;
		PhotonHandler.Forget();
	}

	public static PhotonPlayer player { get { return s_Player; } }
	public static string playerName { get { return s_Player.name; } set { s_Player.name = value; } }
	public static Room room { get { return connected ? s_Room : null; } }
	public static bool inRoom { get { return connectionStateDetailed == ClientState.Joined; } }
	public static bool insideLobby { get { return connectionStateDetailed == ClientState.JoinedLobby; } }
	public static bool connected { get { return s_Offline || s_Online; } }
	/// <summary>
	/// True whenever connected, unlike PUN, where it is false while the client is still joining or
	/// leaving and cannot call operations yet.
	/// </summary>
	public static bool connectedAndReady { get { return connected; } }
	public static bool isMasterClient { get { return s_Offline || room != null; } }
	public static PhotonPlayer masterClient { get { return isMasterClient ? s_Player : null; } }
	public static PhotonPlayer[] playerList { get { return isMasterClient ? new[] { s_Player } : new PhotonPlayer[0]; } }
	public static PhotonPlayer[] otherPlayers { get { return new PhotonPlayer[0]; } }
	public static string ServerAddress { get { return "<not connected>"; } }
	/// <summary>
	/// GetPing always gives 0 and SendOutgoingCommands does nothing, unlike PUN's measured
	/// round-trip time and flush of queued commands; GetRoomList is always empty here.
	/// </summary>
	public static int GetPing() { return 0; }
	public static void SendOutgoingCommands() { }
	public static RoomInfo[] GetRoomList() { return new RoomInfo[0]; }

	public static ClientState connectionStateDetailed {
		get {
			if (s_Offline) { return s_Room != null ? ClientState.Joined : ClientState.ConnectedToMaster; }
			return s_Online && s_Room != null ? ClientState.Joined : s_State;
		}
	}
	public static ConnectionState connectionState {
		get {
			if (connected) { return ConnectionState.Connected; }
			return (s_State == ClientState.ConnectingToNameServer || s_State == ClientState.ConnectingToMasterserver) ? ConnectionState.Connecting : ConnectionState.Disconnected;
		}
	}

	public static bool offlineMode {
		get { return s_Offline; }
		set {
			if (value == s_Offline) { return; }
			if (value && connected) { Debug.LogError("Can't start OFFLINE mode while connected!"); return; }
			s_ConnectAttempt++;
			s_State = ClientState.PeerCreated;
			s_Offline = value;
			s_Room = null;
			s_Player.ID = -1;
			if (value) { SendMonoMessage("OnConnectedToMaster"); }
		}
	}

	//----- connection (to the server in this process)
	public static bool ConnectUsingSettings(string gameVersion)
	{
		// gameVersion is ignored in this stub, unlike PUN, which uses it to keep clients of
		// different game versions apart.
		if (connectionState != ConnectionState.Disconnected && !s_Offline) {
			Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + connectionState);
			return false;
		}
		if (s_Offline) { Debug.LogWarning("ConnectUsingSettings() disabled the offline mode. No longer offline."); }
		offlineMode = false;
		s_State = PhotonServerSettings.HostType == ServerSettings.HostingOption.SelfHosted ? ClientState.ConnectingToMasterserver : ClientState.ConnectingToNameServer;
		int attempt = ++s_ConnectAttempt;
		PhotonHandler.Later(() => {
			if (attempt != s_ConnectAttempt) { return; }
			s_Online = true;
			OnMaster();
		});
		return true;
	}

	// on the master server: in the lobby (whose room list is empty) or not, as autoJoinLobby says
	static void OnMaster()
	{
		s_State = autoJoinLobby ? ClientState.JoinedLobby : ClientState.ConnectedToMaster;
		SendMonoMessage(autoJoinLobby ? "OnJoinedLobby" : "OnConnectedToMaster");
		if (autoJoinLobby) { SendMonoMessage("OnReceivedRoomListUpdate"); }
	}

	public static void Disconnect()
	{
		if (s_Offline) {
			s_Offline = false;
			s_Room = null;
			s_State = ClientState.PeerCreated;
			SendMonoMessage("OnDisconnectedFromPhoton");
			return;
		}
		if (connectionState != ConnectionState.Disconnected) {
			s_ConnectAttempt++;
			s_Online = false;
			s_Room = null;
			s_State = ClientState.PeerCreated;
			if (s_Leaving) { s_Leaving = false; SendMonoMessage("OnLeftRoom"); }
			SendMonoMessage("OnDisconnectedFromPhoton");
		}
	}

	//----- rooms
	static bool CanEnterRoom(string i_Op)
	{
		if (!connected) {
			Debug.LogError(i_Op + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
			return false;
		}
		if (s_Room != null) {
			Debug.LogError(i_Op + " failed. Client is in a room; leave it to enter another.");
			return false;
		}
		return true;
	}

	static void EnterRoom(string i_Name, RoomOptions i_Options)
	{
		// the server names a room created without a name
		s_Room = new Room(i_Name ?? (s_Online ? Guid.NewGuid().ToString() : null), i_Options);
		s_Player.ID = 1;
		if (AuthValues != null && string.IsNullOrEmpty(s_Player.userId)) { s_Player.userId = AuthValues.UserId; }
		// Both callbacks fire inside the create or join call, before it returns, while PUN online
		// sends them only after the server answers on a later frame.
		SendMonoMessage("OnCreatedRoom");
		SendMonoMessage("OnJoinedRoom");
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, string[] expectedUsers = null)
	{
		// typedLobby and expectedUsers are ignored in this stub; PUN lists the room in that lobby
		// and reserves slots for the expected users.
		if (!CanEnterRoom("CreateRoom")) { return false; }
		EnterRoom(roomName, roomOptions);
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (!CanEnterRoom("JoinRoom")) { return false; }
		if (s_Online) { return JoinFailed("OnPhotonJoinRoomFailed", 32758, "Game does not exist"); }
		EnterRoom(roomName, null);
		return true;
	}

	// the server's answer to a join when no room matches (only this client's own room exists here)
	static bool JoinFailed(string i_Callback, short i_Code, string i_Msg)
	{
		// The failure callback fires before the join call returns true, unlike PUN online, where
		// true only means the request was sent and the failure arrives on a later frame.
		SendMonoMessage(i_Callback, i_Code, i_Msg);
		return true;
	}

	public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, string[] expectedUsers = null)
	{
		if (!CanEnterRoom("JoinOrCreateRoom")) { return false; }
		EnterRoom(roomName, roomOptions);
		return true;
	}

	public static bool ReJoinRoom(string roomName)
	{
		if (s_Offline) { Debug.LogError("ReJoinRoom failed due to offline mode."); return false; }
		return CanEnterRoom("ReJoinRoom") && JoinFailed("OnPhotonJoinRoomFailed", 32758, "Game does not exist");
	}

	public static bool JoinRandomRoom() { return JoinRandomRoom(null, 0, MatchmakingMode.FillRoom, null, null); }
	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers) { return JoinRandomRoom(expectedCustomRoomProperties, expectedMaxPlayers, MatchmakingMode.FillRoom, null, null); }
	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter, string[] expectedUsers = null)
	{
		if (!CanEnterRoom("JoinRandomRoom")) { return false; }
		if (s_Online) { return JoinFailed("OnPhotonRandomJoinFailed", 32760, "No match found"); }
		EnterRoom("offline room", null);
		return true;
	}

	public static bool LeaveRoom()
	{
		if (s_Offline || room != null) {
			s_Room = null;
			if (s_Offline) { SendMonoMessage("OnLeftRoom"); return true; }
			// the cloud answers on a later frame, back on the master server (a disconnect before then leaves at once)
			int attempt = s_ConnectAttempt;
			s_Leaving = true;
			PhotonHandler.Later(() => {
				if (attempt != s_ConnectAttempt) { return; }
				s_Leaving = false;
				SendMonoMessage("OnLeftRoom");
				OnMaster();
			});
			return true;
		}
		Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one. State: " + connectionStateDetailed);
		return false;
	}

	/// <summary>
	/// These only report failure or do nothing: no master switch, kick, friend lookup or removal of
	/// buffered RPCs takes place, unlike PUN.
	/// </summary>
	public static bool SetMasterClient(PhotonPlayer masterClientPlayer) { return false; }
	public static bool CloseConnection(PhotonPlayer kickPlayer) { return false; }
	public static bool FindFriends(string[] friendsToFind) { return false; }
	public static void RemoveRPCs(PhotonPlayer targetPlayer) { }
	public static void RemoveRPCs(PhotonView targetPhotonView) { }

	//----- instantiation
	public static int AllocateViewID() { return AllocateViewID(s_Player.ID); }

	static int AllocateViewID(int i_OwnerId)
	{
		int offset = i_OwnerId * MAX_VIEW_IDS;
		int sub = i_OwnerId == 0 ? s_LastSceneSubId : s_LastPlayerSubId;
		for (int i = 1; i < MAX_VIEW_IDS; i++) {
			sub = (sub + 1) % MAX_VIEW_IDS;
			if (sub == 0 || s_Views.ContainsKey(sub + offset)) { continue; }
			if (i_OwnerId == 0) { s_LastSceneSubId = sub; } else { s_LastPlayerSubId = sub; }
			return sub + offset;
		}
		throw new Exception("AllocateViewID() failed. User " + i_OwnerId + " is out of subIds, as all viewIDs are used.");
	}

	// an object that is not replicated is this client's own copy, which needs no room
	static GameObject DoInstantiate(string i_Prefab, Vector3 i_Pos, Quaternion i_Rot, object[] i_Data, bool i_Scene, bool i_Replicate = true)
	{
		string fn = i_Scene ? "InstantiateSceneObject" : "Instantiate";
		if (i_Replicate && (!connected || !inRoom)) { Debug.LogError("Failed to " + fn + " prefab: " + i_Prefab + ". Client should be in a room. Current connectionStateDetailed: " + connectionStateDetailed); return null; }
		if (i_Scene && !isMasterClient) { Debug.LogError("Failed to InstantiateSceneObject prefab: " + i_Prefab + ". Client is not the MasterClient in this room."); return null; }
		var prefab = Resources.Load(i_Prefab, typeof(GameObject)) as GameObject;
		if (prefab == null) { Debug.LogError("Failed to " + fn + " prefab: " + i_Prefab + ". Verify the Prefab is in a Resources folder (and not in a subfolder)"); return null; }
		var prefabViews = prefab.GetComponentsInChildren<PhotonView>(true);
		if (prefabViews.Length == 0) { Debug.LogError("Failed to " + fn + " prefab:" + i_Prefab + ". Prefab must have a PhotonView component."); return null; }

		int owner = i_Scene ? 0 : s_Player.ID;
		int instId = ++s_LastInstantiationId;
		var ids = new int[prefabViews.Length];
		// the prefab carries the ids while it is copied, so Awake of the copy sees them (as PUN does)
		for (int i = 0; i < ids.Length; i++) {
			ids[i] = AllocateViewID(owner);
			prefabViews[i].SetIds(ids[i], instId);
		}
		s_InstantiationData[instId] = i_Data;
		GameObject go;
		try { go = UnityEngine.Object.Instantiate(prefab, i_Pos, i_Rot); }
		finally {
			foreach (var v in prefabViews) { v.SetIds(0, 0); }
			s_InstantiationData.Remove(instId);
		}
		var views = go.GetComponentsInChildren<PhotonView>(true);
		for (int i = 0; i < views.Length && i < ids.Length; i++) {
			views[i].SetIds(ids[i], instId);
			views[i].instantiationData = i_Data;
			views[i].Register();
		}
		try { go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(s_Player, 0, null), SendMessageOptions.DontRequireReceiver); }
		catch (Exception e) { Debug.LogException(e); }
		return go;
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data = null, bool replicate = true)
	{
		// group is ignored in this stub, unlike PUN, which assigns the new views to that interest
		// group.
		return DoInstantiate(prefabName, position, rotation, data, false, replicate);
	}
	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		return DoInstantiate(prefabName, position, rotation, data, true);
	}
	public static void InstantiateAsync(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data, Action<GameObject> callback, bool replicate = true)
	{
		var go = DoInstantiate(prefabName, position, rotation, data, false);
		if (callback != null) { callback(go); }
	}
	public static void InstantiateSceneObjectAsync(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data, Action<GameObject> callback, bool replicate = true)
	{
		var go = DoInstantiate(prefabName, position, rotation, data, true);
		if (callback != null) { callback(go); }
	}

	public static void Destroy(GameObject targetGo)
	{
		if (targetGo == null) { return; }
		var views = targetGo.GetComponentsInChildren<PhotonView>(true);
		if (views.Length == 0) { Debug.LogError("Failed to 'network-remove' GameObject because has no PhotonView components: " + targetGo); return; }
		if (inRoom) {
			if (!views[0].isMine) { Debug.LogError("Failed to 'network-remove' GameObject. Client is neither owner nor masterClient taking over for owner who left: " + views[0]); return; }
			if (views[0].m_InstantiationId < 1) { Debug.LogError("Failed to 'network-remove' GameObject because it is missing a valid InstantiationId on view: " + views[0] + ". Not Destroying GameObject or PhotonViews!"); return; }
		}
		foreach (var v in views) { v.Unregister(); }
		UnityEngine.Object.Destroy(targetGo);
	}

	public static void DestroyPlayerObjects(PhotonPlayer targetPlayer)
	{
		if (targetPlayer == null) { Debug.LogError("DestroyPlayerObjects() failed, cause parameter 'targetPlayer' was null."); return; }
		if (!connected) { Debug.LogError("Cannot send messages when not connected. Either connect to Photon OR use offline mode!"); return; }
		foreach (var v in s_Views.Values.ToArray()) {
			if (v != null && v.m_InstantiationId > 0 && v.viewID / MAX_VIEW_IDS == targetPlayer.ID) {
				v.Unregister();
				UnityEngine.Object.Destroy(v.gameObject);
			}
		}
	}

	//----- RPCs: run here for every target that includes the local player
	internal static void RPC(PhotonView i_View, string i_Method, PhotonTargets i_Target, PhotonPlayer i_Player, object[] i_Args)
	{
		if (!connected) { Debug.LogError("Cannot send messages when not connected. Either connect to Photon OR use offline mode!"); return; }
		if (room == null) { Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + i_Method + "\" gets executed locally only, if at all."); return; }
		bool local = i_Player != null ? i_Player == s_Player
			: (i_Target != PhotonTargets.Others && i_Target != PhotonTargets.OthersBuffered && (i_Target != PhotonTargets.MasterClient || isMasterClient));
		// The method runs synchronously inside the RPC call for every target that includes this
		// client, the ViaServer targets too, which in PUN run locally only once the server echoes
		// them back.
		if (local) { i_View.ExecuteRpc(i_Method, i_Args ?? new object[0], s_Player); }
	}

	// PUN's SendMonoMessage: to every GameObject holding a live MonoBehaviour; 2+ arguments arrive as one object[]
	internal static void SendMonoMessage(string i_Method, params object[] i_Args)
	{
		object arg = i_Args == null || i_Args.Length == 0 ? null : (i_Args.Length == 1 ? i_Args[0] : i_Args);
		var gos = new HashSet<GameObject>();
		foreach (var mb in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>()) {
			if (mb != null && mb.gameObject != null && gos.Add(mb.gameObject)) {
				try { mb.gameObject.SendMessage(i_Method, arg, SendMessageOptions.DontRequireReceiver); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}

// PUN's hidden "PhotonMono" object: runs deferred work on following frames
public class PhotonHandler : UnityEngine.MonoBehaviour
{
	static PhotonHandler s_Instance;
	static readonly List<KeyValuePair<int, Action>> s_Pending = new List<KeyValuePair<int, Action>>();

	internal static void Forget() { s_Pending.Clear(); }

	internal static void Later(Action i_Action)
	{
		s_Pending.Add(new KeyValuePair<int, Action>(Time.frameCount, i_Action));
		if (s_Instance == null) {
			var go = new GameObject("PhotonMono");
			DontDestroyOnLoad(go);
			s_Instance = go.AddComponent<PhotonHandler>();
		}
	}

	void Update()
	{
		var now = s_Pending.Where(p => p.Key < Time.frameCount).ToArray();
		s_Pending.RemoveAll(p => p.Key < Time.frameCount);
		foreach (var p in now) { p.Value(); }
	}
}
