// Stand-in for the engine's legacy networking: Network, NetworkView, [RPC] and their value types, run in this one process.
// InitializeServer makes this process the server; Connect finds no server and fails on the next frame; RPCs run locally.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// the game writes [RPC], [RPCAttribute] and `using RPC = UnityEngine.RPC;`: RPC is not an attribute class, so [RPC] binds RPCAttribute
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPCAttribute : Attribute { }
	public static class RPC { }

	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
	public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }
	public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15, AlreadyConnectedToServer = 16, AlreadyConnectedToAnotherServer = -1 }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }

	public struct NetworkPlayer : IEquatable<NetworkPlayer>
	{
		internal int index;
		internal NetworkPlayer(int i_Index) { index = i_Index; }
		public bool Equals(NetworkPlayer o) { return index == o.index; }
		public override bool Equals(object o) { return o is NetworkPlayer && Equals((NetworkPlayer)o); }
		public override int GetHashCode() { return index.GetHashCode(); }
		public static bool operator ==(NetworkPlayer l, NetworkPlayer r) { return l.index == r.index; }
		public static bool operator !=(NetworkPlayer l, NetworkPlayer r) { return l.index != r.index; }
		public override string ToString() { return index.ToString(); }
	}

	// three private ints named a, b, c: the game reads and writes them by reflection
	public struct NetworkViewID : IEquatable<NetworkViewID>
	{
		private int a, b, c;
		internal NetworkViewID(int i_A, int i_B, int i_C) { a = i_A; b = i_B; c = i_C; }
		public static NetworkViewID unassigned { get { return new NetworkViewID(); } }
		public bool Equals(NetworkViewID o) { return a == o.a && b == o.b && c == o.c; }
		public override bool Equals(object o) { return o is NetworkViewID && Equals((NetworkViewID)o); }
		public override int GetHashCode() { return a ^ (b << 8) ^ (c << 16); }
		public static bool operator ==(NetworkViewID l, NetworkViewID r) { return l.Equals(r); }
		public static bool operator !=(NetworkViewID l, NetworkViewID r) { return !l.Equals(r); }
		public override string ToString() { return "ViewID " + a + " " + b + " " + c; }
	}

	public struct NetworkMessageInfo
	{
		readonly NetworkPlayer m_Sender;
		readonly double m_TimeStamp;
		readonly NetworkView m_View;
		internal NetworkMessageInfo(NetworkPlayer i_Sender, double i_Time, NetworkView i_View) { m_Sender = i_Sender; m_TimeStamp = i_Time; m_View = i_View; }
	}

	public sealed class NetworkView : Behaviour
	{
		static readonly Dictionary<NetworkViewID, NetworkView> s_Views = new Dictionary<NetworkViewID, NetworkView>();
		NetworkViewID m_ViewID;
		bool m_Awake;

		// every view lives in this process, so it is ours
		public bool isMine { get { return true; } }
		public NetworkViewID viewID {
			get { return m_ViewID; }
			set { Unregister(); m_ViewID = value; if (m_Awake) { Register(); } }
		}

		void Awake() { m_Awake = true; Register(); }
		void OnDestroy() { Unregister(); }
		void Register() { if (m_ViewID != NetworkViewID.unassigned) { s_Views[m_ViewID] = this; } }
		void Unregister()
		{
			NetworkView v;
			if (s_Views.TryGetValue(m_ViewID, out v) && ReferenceEquals(v, this)) { s_Views.Remove(m_ViewID); }
		}

		public static NetworkView Find(NetworkViewID viewID)
		{
			NetworkView v;
			if (s_Views.TryGetValue(viewID, out v) && v != null) { return v; }
			return FindObjectsOfType<NetworkView>().FirstOrDefault(x => x.m_ViewID == viewID);
		}

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (!CanSend()) { return; }
			// Buffered modes store nothing for peers that join later, unlike Unity, and Others and
			// OthersBuffered run nothing, because this process has no other peers.
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer)) { Execute(name, args ?? new object[0]); }
		}

		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			if (!CanSend()) { return; }
			if (target == Network.player) { Execute(name, args ?? new object[0]); }
		}

		static bool CanSend()
		{
			if (Network.isServer || Network.isClient) { return true; }
			Debug.LogError("Can't send RPC function since no connection was started.");
			return false;
		}

		void Execute(string i_Name, object[] i_Args)
		{
			bool found = false;
			var info = new NetworkMessageInfo(Network.player, Time.realtimeSinceStartup, this);
			foreach (var mb in GetComponents<MonoBehaviour>()) {
				if (mb == null) { continue; }
				foreach (var m in RpcMethods.Of(mb.GetType(), typeof(RPCAttribute))) {
					if (m.Name != i_Name) { continue; }
					var call = RpcMethods.FitArgs(m.GetParameters(), i_Args, info);
					if (call == null) { continue; }
					found = true;
					try { m.Invoke(mb, call); }
					catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
				}
			}
			if (!found) { Debug.LogError("RPC call failed because the function '" + i_Name + "' does not exist in any script attached to'" + gameObject.name + "'"); }
		}
	}

	public sealed class Network
	{
		static NetworkPeerType s_Peer = NetworkPeerType.Disconnected;
		static int s_Attempt, s_LastViewID;

		static Network() { EngineHost.Resetting += () => { s_Peer = NetworkPeerType.Disconnected; s_Attempt = s_LastViewID = 0; NetworkMessagePump.Forget(); }; }

		public static NetworkPeerType peerType { get { return s_Peer; } }
		public static bool isServer { get { return s_Peer == NetworkPeerType.Server; } }
		public static bool isClient { get { return s_Peer == NetworkPeerType.Client; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(s_Peer == NetworkPeerType.Server ? 0 : -1); } }
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
		/// <summary>
		/// The flag is stored but never read, so RPCs and network messages still run while it is
		/// false, unlike Unity, which holds incoming messages until it is set back to true.
		/// </summary>
		public static bool isMessageQueueRunning { get; set; } = true;

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (s_Peer != NetworkPeerType.Disconnected) {
				Debug.LogError("Failed to initialize network interface. Is the listen port already in use?");
				return NetworkConnectionError.AlreadyConnectedToServer;
			}
			s_Peer = NetworkPeerType.Server;
			int attempt = ++s_Attempt;
			NetworkMessagePump.Later(() => { if (attempt == s_Attempt) { NetworkMessagePump.Send("OnServerInitialized"); } });
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			if (s_Peer != NetworkPeerType.Disconnected) { return NetworkConnectionError.AlreadyConnectedToAnotherServer; }
			s_Peer = NetworkPeerType.Connecting;
			int attempt = ++s_Attempt;
			NetworkMessagePump.Later(() => {
				if (attempt != s_Attempt) { return; }
				s_Peer = NetworkPeerType.Disconnected;
				NetworkMessagePump.Send("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
			});
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			var was = s_Peer;
			s_Attempt++;
			s_Peer = NetworkPeerType.Disconnected;
			if (was == NetworkPeerType.Server || was == NetworkPeerType.Client) { NetworkMessagePump.Send("OnDisconnectedFromServer", NetworkDisconnection.Disconnected); }
		}

		public static NetworkViewID AllocateViewID() { return new NetworkViewID(0, ++s_LastViewID, 0); }
		/// <summary>
		/// These bodies are empty, and SetLevelPrefix leaves view IDs unchanged, unlike Unity,
		/// where the prefix becomes part of newly allocated view IDs.
		/// </summary>
		public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification) { }
		public static void RemoveRPCs(NetworkPlayer playerID) { }
		public static void RemoveRPCs(NetworkViewID viewID) { }
		public static void DestroyPlayerObjects(NetworkPlayer playerID) { }
		public static int GetAveragePing(NetworkPlayer player) { return -1; }
		public static void SetSendingEnabled(int group, bool enabled) { }
		public static void SetLevelPrefix(int prefix) { }
	}

	// runs the deferred network messages on following frames; messages go to every live MonoBehaviour
	public sealed class NetworkMessagePump : MonoBehaviour
	{
		static NetworkMessagePump s_Instance;
		static readonly List<KeyValuePair<int, Action>> s_Pending = new List<KeyValuePair<int, Action>>();

		internal static void Forget() { s_Pending.Clear(); }

		internal static void Later(Action i_Action)
		{
			s_Pending.Add(new KeyValuePair<int, Action>(Time.frameCount, i_Action));
			if (s_Instance == null) {
				var go = new GameObject("NetworkMessagePump");
				DontDestroyOnLoad(go);
				s_Instance = go.AddComponent<NetworkMessagePump>();
			}
		}

		void Update()
		{
			var now = s_Pending.Where(p => p.Key < Time.frameCount).ToArray();
			s_Pending.RemoveAll(p => p.Key < Time.frameCount);
			foreach (var p in now) { p.Value(); }
		}

		internal static void Send(string i_Method, object i_Arg = null)
		{
			var gos = new HashSet<GameObject>();
			foreach (var mb in FindObjectsOfType<MonoBehaviour>()) {
				if (mb == null || mb.gameObject == null || !gos.Add(mb.gameObject)) { continue; }
				try { mb.gameObject.SendMessage(i_Method, i_Arg, SendMessageOptions.DontRequireReceiver); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}
