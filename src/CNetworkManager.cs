/*
 * Sits between game code and one network backend, Photon or Unity's legacy networking. The backend
 * is created on demand by SubsystemImpl and replaced when Subsystem changes, and almost every
 * connection, room and spawn call is forwarded to it. Room status is also reported over
 * CWebSocketManager. The manager owns user replication: each user gets a CUserReplicationInfo
 * child whose data is cached in separate human and bot dictionaries keyed by SUserId. Bot IDs are
 * built here so the bot definition can be read back from the ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Events;
using Pb;

// ネットワークの窓口。使用中のサブシステム(Photon/Legacy)への中継と、
// ユーザー複製情報(URI/URD)の一覧とキャッシュを受け持つ
public class CNetworkManager : CMonoSingleton<CNetworkManager>
{
	//=====================================================================
	// 定義
	//=====================================================================
	public enum ESubsystem { Photon, Legacy }
	public enum ERecruitTeam { None, Team0, Team1, Both }
	public enum EError { None, FailedToConnectPhoton, PhotonMaxCcuReached }
	public enum ERoomType { vs1x1, vs4x4 }

	public class CObjectEvent : UnityEvent<object> {}

	// 現在のルーム情報(招待コードはチーム毎)
	public class CRoomInfo
	{
		public long RoomID;
		public string InviteCodeTeam0;
		public string InviteCodeTeam1;
	}

	// Photonルームのカスタムプロパティキー
	public const string KEY_INVITECODE_T0 = "ic0";
	public const string KEY_INVITECODE_T1 = "ic1";
	public const string KEY_RECRUITTEAM = "rt";
	public const string KEY_STORYID = "sid";
	public const string KEY_PLAYETCOUNT_T0 = "pc0";
	public const string KEY_PLAYETCOUNT_T1 = "pc1";
	public const string KEY_RULEID = "rid";
	public const string KEY_MATCHTYPE = "mt";
	public const string KEY_ROOMTIME = "tm";
	public const string KEY_ROOMRATING = "rr";
	public const string KEY_ROOMSTATUS = "rs";
	public const string KEY_LEADERNAME = "ln";
	public const string KEY_CHARA = "ch";
	public const string KEY_ROOMINVITE = "ri";
	public const string KEY_UNIQUE_BATTLE_ID = "ubi";
	public const string KEY_MAP_ID_T0 = "mi0";
	public const string KEY_MAP_ID_T1 = "mi1";
	public const string KEY_ROOMTYPE = "rty";
	public const string KEY_ROOMNAME = "rn";

	/// <summary>
	/// A full room holds two teams of this size; see GetMaxPlayerNum.
	/// </summary>
	public const int MAX_TEAM_MEMBER_COUNT = 4;
	public const int TEAM_INDEX_0 = 0;
	public const int INVITECODE_MAX = 99999;

	// ボットのユーザーIDの印(最終バイト)
	private const byte BOT_USERID_MARK = 0xB0;

	/// <summary>
	/// These events are static, so they outlive any one instance; the OnTALLERIA methods near the
	/// end invoke them.
	/// </summary>
	public static readonly CObjectEvent EventPlayerConnected = new CObjectEvent();
	public static readonly CObjectEvent EventPlayerDisconnected = new CObjectEvent();
	public static readonly UnityEvent EventDisconnectedFromServer = new UnityEvent();

	//=====================================================================
	// サブシステム
	//=====================================================================
	private ESubsystem m_eSubsystem = ESubsystem.Photon;
	private INetworkSubsystem m_Subsystem = null;
	private bool m_bOfflineMode = false;

	public ESubsystem Subsystem {
		get { return m_eSubsystem; }
		set {
			// Setting the same backend is a no-op only once it exists. Any other change drops the
			// current object, so the next SubsystemImpl access finds or creates the new kind.
			if(m_eSubsystem == value && m_Subsystem != null) { return; }
			m_eSubsystem = value;
			m_Subsystem = null;
		}
	}

	// 使用中のサブシステム本体(無ければ作る)
	private INetworkSubsystem SubsystemImpl {
		get {
			if(m_Subsystem == null) { m_Subsystem = CreateSubsystem(m_eSubsystem); }
			return m_Subsystem;
		}
	}

	public bool IsPhoton { get { return m_eSubsystem == ESubsystem.Photon; } }
	public bool IsUnityLegacy { get { return m_eSubsystem == ESubsystem.Legacy; } }

	public ENetMode NetMode { get; set; }
	public EMultiPlayMode MatchingType { get; set; }
	public ERoomType RoomType { get; set; } = ERoomType.vs4x4;
	public EError LastError { get; set; }

	// オフラインモード: Photonは自分だけのルームを作って動かす
	public bool OfflineMode {
		// With Photon the answer comes from PhotonNetwork.offlineMode; m_bOfflineMode answers only
		// for the legacy backend but is written either way.
		get { return IsPhoton ? PhotonNetwork.offlineMode : m_bOfflineMode; }
		set {
			m_bOfflineMode = value;
			if(!IsPhoton) { return; }
			// Photonのコールバックを受けるサブシステムを先に用意
			var photon = SubsystemImpl;
			if(value) {
				// Offline mode is entered again when it is off or when no offline room exists yet.
				if(!PhotonNetwork.offlineMode || !PhotonNetwork.inRoom) {
					CNetworkSubsystem_Photon.GoOfflineMode();
				}
			} else {
				// Any offline room is left before the flag flips back to online.
				if(PhotonNetwork.offlineMode) {
					if(PhotonNetwork.inRoom) { PhotonNetwork.LeaveRoom(); }
					PhotonNetwork.offlineMode = false;
				}
				// オンライン: マスターサーバーへ接続(呼び出し側は接続を待つ)
				if(PhotonNetwork.connectionState == ConnectionState.Disconnected) { photon.ConnectToMasterServer(null); }
			}
		}
	}

	/// <summary>
	/// These go through SubsystemImpl, so the first read creates the backend; AutoJoinLobby alone
	/// goes straight to PhotonNetwork whatever the backend.
	/// </summary>
	public bool IsServer { get { return SubsystemImpl.IsServer; } }
	public bool IsInRoom { get { return SubsystemImpl.IsInRoom; } }
	public bool IsRoomOpen { get { return SubsystemImpl.IsRoomOpen; } set { SubsystemImpl.IsRoomOpen = value; } }
	public bool IsJoinLobby { get { return SubsystemImpl.IsJoinLobby; } set { SubsystemImpl.IsJoinLobby = value; } }
	public bool AutoJoinLobby { get { return PhotonNetwork.autoJoinLobby; } set { PhotonNetwork.autoJoinLobby = value; } }
	public int CurrentPlayerNum { get { return SubsystemImpl.CurrentPlayerNum; } }

	public bool IsConnected(EServerSelect i_ServerSelect) { return SubsystemImpl.IsConnected(i_ServerSelect); }

	//=====================================================================
	// 接続・ルーム
	//=====================================================================
	public string ServerAddress { get; set; }
	public int ListenPort { get; set; }
	public bool UseMasterServer { get; set; }
	public bool CallJoinRoomOnConnect { get; set; }
	public bool IsRoomMaster { get; set; }
	public bool RoomInviting { get; set; }
	public bool RoomMatching { get; set; }
	public string RoomName { get; set; }
	public string InviteCode { get; set; }
	public string InvitedRoomName { get; set; }
	public int InviteTeamID { get; set; }
	public bool IsShowRoomInfo { get; set; }
	public bool IsShowNetDetail { get; set; }

	private CRoomInfo m_CurrentRoomInfo = new CRoomInfo();
	public CRoomInfo CurrentRoomInfo { get { return m_CurrentRoomInfo; } }

	// ルームに入る時に装備するブースト(スロット順、-1は空き)
	public List<int> OfflineBoostToEquip { get; set; }

	// サーバーでの参加認証に使う値
	public string GameServerAuthParam { get { return InviteCode ?? string.Empty; } }

	public void ConnectToMasterServer() { SubsystemImpl.ConnectToMasterServer(null); }

	public void Disconnect(EServerSelect i_ServerSelect = EServerSelect.Both, bool i_bForce = false)
	{
		SubsystemImpl.Disconnect(i_ServerSelect);
	}

	public void DisconnectPlayer(object i_Player) { SubsystemImpl.DisconnectPlayer(i_Player); }
	public void CreateRoom() { SubsystemImpl.CreateRoom(); }
	public void QuickMatch() { SubsystemImpl.QuickMatch(); }

	// ルーム名があればそのルームへ、無ければ空いているルームへ
	public void JoinRoomRandom(string i_RoomName)
	{
		// Only Photon can join a named room, via its IEJoinRoom coroutine; otherwise, or with an
		// empty name, a random room sized by GetMaxPlayerNum is requested.
		var photon = SubsystemImpl as CNetworkSubsystem_Photon;
		if(photon != null && !string.IsNullOrEmpty(i_RoomName)) {
			photon.StartCoroutine(photon.IEJoinRoom(i_RoomName));
			return;
		}
		SubsystemImpl.JoinRoomRandom(null, (byte)GetMaxPlayerNum());
	}

	public void JoinRoom(string i_RoomName)
	{
		var photon = SubsystemImpl as CNetworkSubsystem_Photon;
		// Under the legacy backend this does nothing.
		if(photon != null) { photon.StartCoroutine(photon.IEJoinRoom(i_RoomName)); }
	}

	// 招待コードは数字5桁(CUICooperationのテンキー入力)
	public bool IsValidInviteCode(string i_Code)
	{
		// Accepts exactly five characters that are all digits; four digits, a letter or null fail.
		return i_Code != null && i_Code.Length == 5 && i_Code.All(char.IsDigit);
	}

	public bool JoinWithInviteCode(string i_Code, Action<bool> i_Callback)
	{
		// The code is stored before joining so GameServerAuthParam returns it; without Photon, a
		// random join is started and true is returned at once.
		InviteCode = i_Code;
		var photon = SubsystemImpl as CNetworkSubsystem_Photon;
		if(photon != null) { return photon.JoinWithInviteCode(i_Code, i_Callback); }
		SubsystemImpl.JoinRoomRandom(null, (byte)GetMaxPlayerNum());
		return true;
	}

	public void ClearInviteInfo()
	{
		InviteCode = null;
		InvitedRoomName = null;
		InviteTeamID = 0;
		// A fresh CRoomInfo also clears both team invite codes, so IsGameServerAuthAccept then
		// lets anyone in.
		m_CurrentRoomInfo = new CRoomInfo();
	}

	/// <summary>
	/// vs1x1 gives 2; vs4x4, the default RoomType, gives 4 × 2 = 8.
	/// </summary>
	public int GetMaxPlayerNum() { return (RoomType == ERoomType.vs1x1) ? 2 : MAX_TEAM_MEMBER_COUNT * 2; }

	public static void UpdateMaxPlayerNum()
	{
		if(Instance.IsPhoton && PhotonNetwork.room != null) {
			PhotonNetwork.room.maxPlayers = Instance.GetMaxPlayerNum();
		}
	}

	public bool IsGameServerAuthAccept(string i_AuthParam)
	{
		// 招待コードの無いルームは誰でも入れる
		if(string.IsNullOrEmpty(m_CurrentRoomInfo.InviteCodeTeam0) && string.IsNullOrEmpty(m_CurrentRoomInfo.InviteCodeTeam1)) { return true; }
		return i_AuthParam == m_CurrentRoomInfo.InviteCodeTeam0 || i_AuthParam == m_CurrentRoomInfo.InviteCodeTeam1;
	}

	// ルームの状態をPhotonのルームとゲームサーバーに通知する
	public static void SetRoomState(ERoomStatus i_Status, Action<PBUSRoomInfoResp> i_Callback)
	{
		SetRoomState(i_Status, null, i_Callback);
	}

	public static void SetRoomState(ERoomStatus? i_Status = null, string i_RoomName = null, Action<PBUSRoomInfoResp> i_Callback = null)
	{
		Room room = PhotonNetwork.room;
		// An explicit status wins; otherwise the room's current status is kept, or INIT when not
		// in a room.
		ERoomStatus status = i_Status ?? ((room != null) ? room.GetRoomStatus() : ERoomStatus.INIT);
		// The Photon room is updated only when no name is given or the name is the current room's;
		// the server message is sent in every case.
		if(room != null && (i_RoomName == null || i_RoomName == room.name)) {
			room.SetRoomStatus(status);
		}

		PBUSRoomInfo pb = Instance.CreateRoomInfo((PBUSRoomInfo.Status)(int)status);
		long roomId;
		// A numeric room name replaces the ID taken from CurrentRoomInfo, so "1234" sends 1234.
		if(i_RoomName != null && long.TryParse(i_RoomName, out roomId)) { pb.RoomId = (int)roomId; }
		CMonoSingleton<CWebSocketManager>.Instance.Send(pb, Instance, (result, resp) => {
			if(i_Callback != null) { i_Callback(resp as PBUSRoomInfoResp); }
		});
	}

	public PBUSRoomInfo CreateRoomInfo(PBUSRoomInfo.Status i_Status)
	{
		var pb = new PBUSRoomInfo();
		pb.status = i_Status;
		pb.RoomId = (int)m_CurrentRoomInfo.RoomID;
		// Counts humans and bots per team and keeps the highest UserRate as the team rating; users
		// with any other team ID are not counted.
		ForEachURD((urd) => {
			if(urd.TeamId == 0) {
				if(urd.IsBot) { pb.BotCountTeam0++; } else { pb.PlayerCountTeam0++; }
				pb.RatingTeam0 = Mathf.Max(pb.RatingTeam0, (int)urd.UserRate);
			} else if(urd.TeamId == 1) {
				if(urd.IsBot) { pb.BotCountTeam1++; } else { pb.PlayerCountTeam1++; }
				pb.RatingTeam1 = Mathf.Max(pb.RatingTeam1, (int)urd.UserRate);
			}
			return true;
		});
		return pb;
	}

	public string GetLocalIPAddress()
	{
		try {
			foreach(var addr in Dns.GetHostEntry(Dns.GetHostName()).AddressList) {
				// Returns the first IPv4 address; lookup errors are swallowed and a fixed fallback
				// is returned.
				if(addr.AddressFamily == AddressFamily.InterNetwork) { return addr.ToString(); }
			}
		} catch(Exception) {}
		return "127.0.0.1";
	}

	// 起動時: デバッグ画面のネットワーク設定が保存されていれば反映
	// (セーブデータのキーを直接見る: 他のマネージャーの初期化中に作られることがあり、セーブデータ管理をここで作らない)
	protected override void OnInitialize()
	{
		if(PlayerPrefs.HasKey("DbgNetSubsys")) { SetDebugSettings(); }
	}

	// デバッグ設定を保存値から反映
	public void SetDebugSettings()
	{
		var save = CMonoSingleton<CSaveDataManager>.Instance;
		// Each value is cast from a stored int, so the stored numbers follow the enums' order.
		Subsystem = (ESubsystem)save.DbgNetSubsys;
		NetMode = (ENetMode)save.DbgNetMode;
		ServerAddress = save.DbgIPAddress;
		ListenPort = save.DbgPortNumber;
		UseMasterServer = save.DbgUseDonutsSrv;
	}

	// ゲームサーバーの接続先はマスターサーバー(Donuts)から受け取る
	public void SetServerAddressDonuts()
	{
		UseMasterServer = true;
	}

	//=====================================================================
	// 生成・破棄・検索(サブシステムへ中継)
	//=====================================================================
	public static GameObject FindGameObject(int i_NetworkId) { return Instance.SubsystemImpl.FindGameObject(i_NetworkId); }

	public static GameObject Instantiate(string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true)
	{
		return Instance.SubsystemImpl.Instantiate(i_PrefabPath, i_vPos, i_qRot, i_Group, i_aData, i_bBuffered, i_bReplicate);
	}
	public static GameObject InstantiateSceneObject(string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true)
	{
		return Instance.SubsystemImpl.InstantiateSceneObject(i_PrefabPath, i_vPos, i_qRot, i_Group, i_aData, i_bBuffered, i_bReplicate);
	}
	public static void InstantiateAsync(string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true, Action<GameObject> i_Callback = null)
	{
		Instance.SubsystemImpl.InstantiateAsync(i_PrefabPath, i_vPos, i_qRot, i_Group, i_aData, i_bBuffered, i_bReplicate, i_Callback);
	}
	public static void InstantiateSceneObjectAsync(string i_PrefabPath, Vector3 i_vPos, Quaternion i_qRot, int i_Group, object[] i_aData, bool i_bBuffered = false, bool i_bReplicate = true, Action<GameObject> i_Callback = null)
	{
		Instance.SubsystemImpl.InstantiateSceneObjectAsync(i_PrefabPath, i_vPos, i_qRot, i_Group, i_aData, i_bBuffered, i_bReplicate, i_Callback);
	}
	public static void Destroy(GameObject i_Obj) { Instance.SubsystemImpl.Destroy(i_Obj); }

	// 自分のマシンでも実行する送信先か
	public static bool IsLocalTarget(ENetTargets i_eTargets)
	{
		return i_eTargets == ENetTargets.Local || i_eTargets == ENetTargets.All || i_eTargets == ENetTargets.AllBuffered;
	}

	//=====================================================================
	// ユーザーID
	//=====================================================================
	// longのIDは先頭8バイトに入れる
	public static SUserId CreateUserId(long i_UserId)
	{
		byte[] bytes = new byte[SUserId.BYTEARRAYCOUNT];
		// The long's eight bytes go first, in BitConverter's machine order, and the rest stay
		// zero; GetLongUserId reads the same eight back.
		Array.Copy(BitConverter.GetBytes(i_UserId), bytes, 8);
		return new SUserId(bytes);
	}

	public static long GetLongUserId(SUserId i_UserId) { return BitConverter.ToInt64(i_UserId.ToByteArray(), 0); }
	public static long GetLongUserId(string i_UserId) { return GetLongUserId(new SUserId(i_UserId)); }

	private static int s_BotSerial = 0;

	// ボットのID: 先頭4バイトにボット定義ID、次の4バイトに通し番号、最終バイトに印
	public static SUserId GenerateBotUserId(IBotDef i_BotDef)
	{
		byte[] bytes = new byte[SUserId.BYTEARRAYCOUNT];
		Array.Copy(BitConverter.GetBytes(i_BotDef.Id), 0, bytes, 0, 4);
		// s_BotSerial is static and only increases, so two bots of the same definition still get
		// different IDs within a run.
		Array.Copy(BitConverter.GetBytes(++s_BotSerial), 0, bytes, 4, 4);
		bytes[SUserId.BYTEARRAYCOUNT - 1] = BOT_USERID_MARK;
		return new SUserId(bytes);
	}

	public static int ExtractBotDefIdFromBotUserId(ref SUserId i_UserId)
	{
		byte[] bytes = i_UserId.ToByteArray();
		// An ID without the bot marker in its last byte returns 0 instead of a definition ID.
		if(bytes[SUserId.BYTEARRAYCOUNT - 1] != BOT_USERID_MARK) { return 0; }
		return BitConverter.ToInt32(bytes, 0);
	}

	//=====================================================================
	// ユーザー複製データのキャッシュ
	//=====================================================================
	private Dictionary<SUserId, CUserReplicationData> m_HumanURDCache = new Dictionary<SUserId, CUserReplicationData>();
	private Dictionary<SUserId, CUserReplicationData> m_BotURDCache = new Dictionary<SUserId, CUserReplicationData>();

	public void CacheURD(CUserReplicationData i_URD)
	{
		// Bots and humans live in separate dictionaries, so a later call for the same ID and kind
		// overwrites the earlier entry.
		if(i_URD == null) { return; }
		(i_URD.IsBot ? m_BotURDCache : m_HumanURDCache)[i_URD.UserId] = i_URD;
	}

	public void UnCacheURD(IUserReplicationData i_URD)
	{
		if(i_URD == null) { return; }
		(i_URD.IsBot ? m_BotURDCache : m_HumanURDCache).Remove(i_URD.UserId);
	}

	public CUserReplicationData GetCachedHumanURD(ref SUserId i_UserId)
	{
		CUserReplicationData urd;
		return m_HumanURDCache.TryGetValue(i_UserId, out urd) ? urd : null;
	}

	public CUserReplicationData GetCachedBotURD(ref SUserId i_UserId)
	{
		CUserReplicationData urd;
		return m_BotURDCache.TryGetValue(i_UserId, out urd) ? urd : null;
	}

	/// <summary>
	/// Only one dictionary is searched, so callers must know whether the ID belongs to a bot.
	/// </summary>
	public IUserReplicationData FindCachedURD(ref SUserId i_UserId, bool i_bBot)
	{
		return i_bBot ? GetCachedBotURD(ref i_UserId) : GetCachedHumanURD(ref i_UserId);
	}

	public CUserReplicationInfo FindCachedURI(SUserId i_UserId, bool i_bBot)
	{
		IUserReplicationData urd = FindCachedURD(ref i_UserId, i_bBot);
		CUserReplicationData data = urd as CUserReplicationData;
		// Only concrete CUserReplicationData carries m_URI; any other result gives null.
		return (data != null) ? data.m_URI : null;
	}

	public void ClearCachedURD()
	{
		m_HumanURDCache.Clear();
		m_BotURDCache.Clear();
	}

	public void ClearCache()
	{
		ClearCachedURD();
		// Unlike ClearCachedURD, this also clears ReplicationDataCache.
		ReplicationDataCache.Instance.ClearReplicationData();
	}

	//=====================================================================
	// ユーザー複製情報(URIは本オブジェクトの子)
	//=====================================================================
	private List<CUserReplicationInfo> GetURIList()
	{
		var list = new List<CUserReplicationInfo>();
		// Children are collected on every call, and ones whose URD is still null are left out.
		foreach(var uri in GetComponentsInChildren<CUserReplicationInfo>()) {
			if(uri != null && uri.URD != null) { list.Add(uri); }
		}
		return list;
	}

	// i_Funcがfalseを返したら打ち切る
	public void ForEachURI(Func<CUserReplicationInfo, bool> i_Func, bool i_bHuman = true, bool i_bBot = true)
	{
		foreach(var uri in GetURIList()) {
			// Bots are skipped when i_bBot is false and humans when i_bHuman is false; with both
			// false nothing is visited.
			if(uri.URD.IsBot ? !i_bBot : !i_bHuman) { continue; }
			if(!i_Func(uri)) { return; }
		}
	}

	public void ForEachURD(Func<IUserReplicationData, bool> i_Func, bool i_bHuman = true, bool i_bBot = true)
	{
		ForEachURI((uri) => i_Func(uri.URD), i_bHuman, i_bBot);
	}

	public CUserReplicationInfo GetMyUserReplicationInfo()
	{
		var save = CMonoSingleton<CSaveDataManager>.Instance;
		if(save == null || save.UserData == null) { return null; }
		SUserId myId = save.UserData.UserId;
		// Looks up the save data's user ID in the human cache; returns null when the save manager
		// or its user data is missing.
		return FindCachedURI(myId, false);
	}

	public IUserReplicationData GetMyUserReplicationData()
	{
		var uri = GetMyUserReplicationInfo();
		return (uri != null) ? uri.URD : null;
	}

	// 自分のURIを作る(データはセーブデータから)
	public void InstantiateMyUserReplicationInfo()
	{
		// An existing URI makes this a no-op, so repeated joins don't create duplicates.
		if(GetMyUserReplicationInfo() != null) { return; }
		CUserReplicationData urd = CMonoSingleton<CSaveDataManager>.Instance.UserData.CreateURD();
		// Caching comes first, so FindCachedURI already works when InstantiateURI returns.
		CacheURD(urd);
		InstantiateURI(urd.UserId, false);
	}

	// ボットのURIを作り、そのユーザーIDを返す
	public SUserId InstantiateBotUserReplicationInfo(IBotDef i_BotDef, int i_Level = 0)
	{
		SUserId userId = GenerateBotUserId(i_BotDef);
		CUserReplicationData urd = i_BotDef.CreateURD(ref userId);
		// A level of 0 or less keeps the definition's level.
		if(i_Level > 0) { urd.m_UserLevel = i_Level; }
		CacheURD(urd);
		InstantiateURI(userId, true);
		return userId;
	}

	// インスタンス化データ: ユーザーIDの16バイトとボットフラグ
	private void InstantiateURI(SUserId i_UserId, bool i_bBot)
	{
		// The instantiation data is the ID's bytes, each boxed as an object, followed by the bot
		// flag.
		var data = new List<object>();
		foreach(byte b in i_UserId.ToByteArray()) { data.Add(b); }
		data.Add(i_bBot);

		var go = new GameObject("URI");
		// URIs are parented to this manager so GetURIList finds them with GetComponentsInChildren.
		go.transform.parent = transform;
		var view = go.AddComponent<PhotonView>();
		// 自分の持ち物としてのビューID(シーンのビューではない)
		if(PhotonNetwork.inRoom) { view.viewID = PhotonNetwork.AllocateViewID(); }
		view.instantiationData = data.ToArray();
		go.AddComponent<CNetworkView>();
		go.AddComponent<CUserReplicationInfo>();
	}

	public void DestroyBotURI(bool i_bUnCache = false)
	{
		// Bots are gathered first and destroyed afterwards, so destruction never touches the list
		// being walked.
		var bots = new List<CUserReplicationInfo>();
		ForEachURI((uri) => { bots.Add(uri); return true; }, false, true);
		foreach(var uri in bots) {
			if(i_bUnCache) { UnCacheURD(uri.URD); }
			CMonoBehaviour.DestroyResource(uri.gameObject);
		}
	}

	// チーム毎の人数(チーム未定は-1)
	public void GetCurrentTeamPlayerCount(bool isCountingHuman, bool isCountingBot, out int outCountTeamNone, out int outCountTeam0, out int outCountTeam1)
	{
		int none = 0, team0 = 0, team1 = 0;
		ForEachURD((urd) => {
			// TeamId 0 and 1 are counted per team and any other value as none; the human and bot
			// flags choose who is counted.
			if(urd.TeamId == 0) { team0++; } else if(urd.TeamId == 1) { team1++; } else { none++; }
			return true;
		}, isCountingHuman, isCountingBot);
		outCountTeamNone = none;
		outCountTeam0 = team0;
		outCountTeam1 = team1;
	}

	// 自分が連れてきたボットの数
	public int GetCurrentTeamOwnerBotCount()
	{
		var my = GetMyUserReplicationData();
		if(my == null) { return 0; }
		SUserId myId = my.UserId;
		int count = 0;
		// Counts bots whose BotUserDataUserId equals the local user's ID; the ForEachURD flags
		// skip humans.
		ForEachURD((urd) => { if(urd.BotUserDataUserId == myId) { count++; } return true; }, false, true);
		return count;
	}

	// 同じチームの同じ番号が使われていれば空いている番号にする
	public int CheckTeamAssignment(int i_TeamId, int i_TeamPlayerIndex)
	{
		// A negative team means unassigned, so the index is returned unchanged.
		if(i_TeamId < 0) { return i_TeamPlayerIndex; }
		var used = new List<int>();
		ForEachURD((urd) => { if(urd.TeamId == i_TeamId) { used.Add(urd.TeamPlayerIndex); } return true; });
		if(!used.Contains(i_TeamPlayerIndex)) { return i_TeamPlayerIndex; }
		// Returns the lowest free index below MAX_TEAM_MEMBER_COUNT. With 0, 1 and 3 used, a
		// request for 1 gives 2; a full team gives the requested index back.
		for(int i = 0; i < MAX_TEAM_MEMBER_COUNT; ++i) {
			if(!used.Contains(i)) { return i; }
		}
		return i_TeamPlayerIndex;
	}

	// チームのリーダー(番号0)が居なければ、そのチームの最初のメンバーをリーダーにする
	public void TeamCaptainExist(int i_TeamId)
	{
		if(!IsServer) { return; }
		CUserReplicationInfo first = null;
		bool exist = false;
		ForEachURI((uri) => {
			if(uri.URD.TeamId != i_TeamId) { return true; }
			// Returning false stops ForEachURI as soon as index 0 is found; until then, the first
			// member in child order is remembered.
			if(uri.URD.TeamPlayerIndex == 0) { exist = true; return false; }
			if(first == null) { first = uri; }
			return true;
		});
		if(!exist && first != null) { first.SetTeamId(ENetTargets.AllBuffered, i_TeamId, 0); }
	}

	// URIが無い時のブースト装備
	public bool EquipBoostItem(IBoostItemDef i_Def, int i_Slot)
	{
		// The slot must lie inside OfflineBoostToEquip, which callers set up, and an ID already in
		// any slot is refused, so the same item cannot fill two slots.
		if(i_Def == null || OfflineBoostToEquip == null || i_Slot < 0 || i_Slot >= OfflineBoostToEquip.Count) { return false; }
		if(OfflineBoostToEquip.Contains(i_Def.Id)) { return false; }
		OfflineBoostToEquip[i_Slot] = i_Def.Id;
		return true;
	}

	public bool RemoveBoostItem(int i_Slot)
	{
		if(OfflineBoostToEquip == null || i_Slot < 0 || i_Slot >= OfflineBoostToEquip.Count) { return false; }
		// -1 marks the slot empty.
		OfflineBoostToEquip[i_Slot] = -1;
		return true;
	}

	//=====================================================================
	// サブシステムからの通知
	//=====================================================================
	public void OnTALLERIAJoinedRoom()
	{
		// A successful join clears the last error.
		LastError = EError.None;
		// オンラインのルームに入ったら自分のURIを作る(マッチングルームはこれを待つ。オフラインはゲーム情報が作る)
		if(IsPhoton && !OfflineMode) { InstantiateMyUserReplicationInfo(); }
	}

	public void OnTALLERIAPlayerConnected(object i_Player)
	{
		// Subsystems call these, and the static events pass the player object on unchanged.
		EventPlayerConnected.Invoke(i_Player);
	}

	public void OnTALLERIAPlayerDisconnected(object i_Player)
	{
		EventPlayerDisconnected.Invoke(i_Player);
	}

	public void OnTALLERIADisconnectFromServer()
	{
		EventDisconnectedFromServer.Invoke();
	}

	public void OnTALLERIAFailedToConnectGameServer()
	{
		Debug.LogWarning("[Network] Failed to connect to the game server");
	}

	//=====================================================================
	// デバッグコマンド
	//=====================================================================
	public static void DebugCommand_Connect(List<string> i_Args) { Instance.ConnectToMasterServer(); }
	public static void DebugCommand_Disconnect(List<string> i_Args) { Instance.Disconnect(EServerSelect.Both, true); }
	public static void DebugCommand_ServerExec(List<string> i_Args) { Instance.SubsystemImpl.DebugCommand_ServerExec(i_Args); }
	public static void DebugCommand_OthersExec(List<string> i_Args) { Instance.SubsystemImpl.DebugCommand_OtherExec(i_Args); }

	//=====================================================================
	// 内部
	//=====================================================================
	// サブシステムは本オブジェクトの子に、シーンビューID付きで作る
	private INetworkSubsystem CreateSubsystem(ESubsystem i_eSubsystem)
	{
		// An existing subsystem anywhere in the scene is reused before a new one is built.
		MonoBehaviour found = (i_eSubsystem == ESubsystem.Photon)
			? (MonoBehaviour)FindObjectOfType<CNetworkSubsystem_Photon>()
			: FindObjectOfType<CNetworkSubsystem_UnityLegacy>();
		if(found != null) { return (INetworkSubsystem)found; }

		var go = new GameObject(i_eSubsystem.ToString() + "Subsystem");
		go.transform.parent = transform;
		// Each new subsystem, including the legacy one, gets a PhotonView with a scene view ID
		// from the "subsystem" name plus a CNetworkView.
		go.AddComponent<PhotonView>().viewID = CNetworkView.GetSceneViewID("subsystem");
		go.AddComponent<CNetworkView>();
		if(i_eSubsystem == ESubsystem.Photon) { return go.AddComponent<CNetworkSubsystem_Photon>(); }
		return go.AddComponent<CNetworkSubsystem_UnityLegacy>();
	}
}
