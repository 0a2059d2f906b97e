// Stand-in for Photon PUN classic: players and rooms, held in this process; custom properties kept and merged.
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PhotonPlayer
{
	public int ID { get; internal set; }
	public string name { get; set; }
	public string userId { get; internal set; }
	public bool isInactive { get; internal set; }
	public Hashtable customProperties { get; internal set; }

	internal PhotonPlayer(int i_ID, string i_Name)
	{
		ID = i_ID;
		name = i_Name;
		customProperties = new Hashtable();
	}

	/// <summary>
	/// expectedValues and webForward are ignored, so every call applies; PUN sends expectedValues
	/// for a check-and-set and drops the change on a mismatch.
	/// </summary>
	public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
	{
		if (propertiesToSet == null) { return; }
		var changed = customProperties.MergeStringKeys(propertiesToSet);
		PhotonNetwork.SendMonoMessage("OnPhotonPlayerPropertiesChanged", this, changed);
	}

	public override string ToString()
	{
		return "#" + ID.ToString("00") + " '" + name + "'" + (isInactive ? " (inactive)" : "") + (PhotonNetwork.masterClient == this ? "(master)" : "");
	}
}

public class RoomInfo
{
	protected string m_Name;
	protected bool m_Open = true;
	protected bool m_Visible = true;
	protected byte m_MaxPlayers;
	public string name { get { return m_Name; } }
	public bool open { get { return m_Open; } }
	public bool visible { get { return m_Visible; } }
	public virtual int playerCount { get { return 0; } }
	public Hashtable customProperties { get; } = new Hashtable();

	internal RoomInfo(string i_Name) { m_Name = i_Name; }

	public override string ToString()
	{
		return "Room: '" + m_Name + "' " + (m_Visible ? "visible" : "hidden") + "," + (m_Open ? "open" : "closed") + " " + playerCount + "/" + m_MaxPlayers + " players.";
	}
}

public class Room : RoomInfo
{
	public int PlayerTtl;

	internal Room(string i_Name, RoomOptions i_Options) : base(i_Name)
	{
		if (i_Options == null) { i_Options = new RoomOptions(); }
		m_Open = i_Options.IsOpen;
		m_Visible = i_Options.IsVisible;
		m_MaxPlayers = i_Options.MaxPlayers;
		PlayerTtl = i_Options.PlayerTtl;
		if (i_Options.CustomRoomProperties != null) { customProperties.MergeStringKeys(i_Options.CustomRoomProperties); }
	}

	public new bool open { get { return m_Open; } set { m_Open = value; } }
	public new bool visible { get { return m_Visible; } set { m_Visible = value; } }
	public new int maxPlayers { get { return m_MaxPlayers; } set { m_MaxPlayers = (byte)value; } }
	public override int playerCount { get { return PhotonNetwork.playerList.Length; } }

	public bool SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
	{
		if (propertiesToSet == null) { return false; }
		var changed = customProperties.MergeStringKeys(propertiesToSet);
		PhotonNetwork.SendMonoMessage("OnPhotonCustomRoomPropertiesChanged", changed);
		return true;
	}
}
