// Stand-in for Photon PUN classic: the plain types (enums, Hashtable, lobby/room options, auth values, server settings).
using System.Collections.Generic;
using System.Text;

namespace ExitGames.Client.Photon
{
	// Photon's Hashtable: a missing key reads as null
	public class Hashtable : Dictionary<object, object>
	{
		public Hashtable() { }
		public new object this[object key] { get { object v; return TryGetValue(key, out v) ? v : null; } set { base[key] = value; } }
		public override string ToString()
		{
			var sb = new StringBuilder("{");
			foreach (var kv in this) { if (sb.Length > 1) sb.Append(", "); sb.Append("(").Append(kv.Key?.GetType().Name).Append(")").Append(kv.Key).Append("=(").Append(kv.Value?.GetType().Name).Append(")").Append(kv.Value); }
			return sb.Append("}").ToString();
		}
		// merge string keys; a null value removes the key
		internal Hashtable MergeStringKeys(Hashtable i_Props)
		{
			var changed = new Hashtable();
			foreach (var kv in i_Props) {
				if (!(kv.Key is string)) { continue; }
				changed[kv.Key] = kv.Value;
				if (kv.Value == null) { Remove(kv.Key); } else { this[kv.Key] = kv.Value; }
			}
			return changed;
		}
	}

	public class OperationResponse { }
}

namespace ExitGames.Client.GUI
{
	public enum GizmoType { WireSphere, Sphere, WireCube, Cube }
}

namespace Photon
{
	public class FriendInfo
	{
		public string Name { get; internal set; }
		public bool IsOnline { get; internal set; }
		public string Room { get; internal set; }
		public bool IsInRoom { get { return IsOnline && !string.IsNullOrEmpty(Room); } }
	}
}

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }
public enum LobbyType : byte { Default = 0, SqlLobby = 2, AsyncRandomLobby = 3 }
public enum MatchmakingMode : byte { FillRoom = 0, SerialMatching = 1, RandomMatching = 2 }
/// <summary>
/// Only the states this stub reaches; PUN's ClientState also has others, such as Joining, Leaving
/// and Disconnected.
/// </summary>
public enum ClientState { PeerCreated, JoinedLobby, Joined, ConnectingToMasterserver, ConnectedToMaster, ConnectingToNameServer }
public enum ConnectionState { Disconnected, Connecting, Connected, Disconnecting, InitializingApplication }
/// <summary>
/// Only Exception is declared, while PUN's DisconnectCause lists many other causes, such as
/// timeouts.
/// </summary>
public enum DisconnectCause { Exception = 1026 }
public enum CustomAuthenticationType : byte { Custom = 0, None = byte.MaxValue }

public class TypedLobby
{
	public string Name;
	public LobbyType Type;
	public static readonly TypedLobby Default = new TypedLobby();
	public TypedLobby() { Name = string.Empty; Type = LobbyType.Default; }
	public TypedLobby(string i_Name, LobbyType i_Type) { Name = i_Name; Type = i_Type; }
}

public class RoomOptions
{
	public bool IsVisible = true;
	public bool IsOpen = true;
	public byte MaxPlayers;
	public int PlayerTtl;
	public bool CleanupCacheOnLeave = true;
	public bool PublishUserId;
	public ExitGames.Client.Photon.Hashtable CustomRoomProperties;
	public string[] CustomRoomPropertiesForLobby = new string[0];
}

public class AuthenticationValues
{
	public CustomAuthenticationType AuthType = CustomAuthenticationType.None;
	public string UserId;
}

public class ServerSettings
{
	public enum HostingOption { NotSet, PhotonCloud, SelfHosted, OfflineMode, BestRegion }
	public HostingOption HostType = HostingOption.PhotonCloud;
	public string ServerAddress = string.Empty;
	public int ServerPort = 5055;
	public string AppID = string.Empty;
	public void UseMyServer(string i_Address, int i_Port, string i_Application)
	{
		HostType = HostingOption.SelfHosted;
		ServerAddress = i_Address;
		ServerPort = i_Port;
		AppID = i_Application;
	}
}

public class Region
{
	public string Code;
	public override string ToString() { return Code; }
}

// connection details and traffic counters kept as plain values (no peer in this process)
public class NetworkingPeer
{
	public bool CrcEnabled;
	public int SentCountAllowance = 7;
	public int DisconnectTimeout = 10000;
	public bool TrafficStatsEnabled;
	public int TrafficStatsElapsedMs;
	/// <summary>
	/// BytesIn and BytesOut are never updated here, so they stay zero, unlike PUN, where they count
	/// the bytes the peer received and sent.
	/// </summary>
	public long BytesIn;
	public long BytesOut;
	public List<Region> AvailableRegions;
	public string CloudRegion = "none";
}
