/*
 * Extension methods that read and write Photon room and player custom properties under key names.
 * Each setter sends a one-entry Hashtable through SetCustomProperties, so only that key is
 * updated. Most getters check ContainsKey and return a fallback (empty string, -1, 0, false, None
 * or null), then unbox the stored object to the type its setter wrote. Some getters read the key
 * without a presence check.
 */
using ExitGames.Client.Photon;

public static class TALLERIAPhotonExtensions
{
	/// <summary>
	/// Player property keys for callsign, ping and background flag; room keys come from
	/// CNetworkManager.
	/// </summary>
	private const string KEY_CALLSIGN = "NN";
	private const string KEY_PING = "PING";
	private const string KEY_PLAYER_ISBACKGROUND = "BG";

	public static string GetInviteCodeTeam0(this RoomInfo r)
	{
		if (r.customProperties.ContainsKey(CNetworkManager.KEY_INVITECODE_T0))
		{
			return r.customProperties[CNetworkManager.KEY_INVITECODE_T0].ToString();
		}
		return string.Empty;
	}

	public static string GetInviteCodeTeam1(this RoomInfo r)
	{
		if (r.customProperties.ContainsKey(CNetworkManager.KEY_INVITECODE_T1))
		{
			return r.customProperties[CNetworkManager.KEY_INVITECODE_T1].ToString();
		}
		return string.Empty;
	}

	/// <summary>
	/// Presence of the team-0 key gates clearing both codes. This only edits this client's
	/// customProperties table and sends nothing through SetCustomProperties.
	/// </summary>
	public static void ClearInviteCodes(this RoomInfo r)
	{
		if (r.customProperties.ContainsKey(CNetworkManager.KEY_INVITECODE_T0))
		{
			r.customProperties[CNetworkManager.KEY_INVITECODE_T1] = string.Empty;
			r.customProperties[CNetworkManager.KEY_INVITECODE_T0] = string.Empty;
		}
	}

	/// <summary>
	/// Stored as int, which GetRoomStatus casts back to the enum.
	/// </summary>
	public static void SetRoomStatus(this Room r, ERoomStatus status)
	{
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { CNetworkManager.KEY_ROOMSTATUS, (int)status } };
		r.SetCustomProperties(customProperties);
	}

	public static bool GetRoomInvite(this RoomInfo r)
	{
		if(!r.customProperties.ContainsKey(CNetworkManager.KEY_ROOMINVITE))
		{
			return false;
		}

		return (bool)r.customProperties[CNetworkManager.KEY_ROOMINVITE];
	}

	public static int GetRuleId(this RoomInfo r)
	{
		if(!r.customProperties.ContainsKey(CNetworkManager.KEY_RULEID))
		{
			return -1;
		}

		return (int)r.customProperties[CNetworkManager.KEY_RULEID];
	}

	public static int GetStoryId(this RoomInfo r)
	{
		if(!r.customProperties.ContainsKey(CNetworkManager.KEY_STORYID))
		{
			return -1;
		}

		return (int)r.customProperties[CNetworkManager.KEY_STORYID];
	}

	/// <summary>
	/// Reads without a ContainsKey check; a null value maps to EXIT.
	/// </summary>
	public static ERoomStatus GetRoomStatus(this RoomInfo r)
	{
		var status = r.customProperties[CNetworkManager.KEY_ROOMSTATUS];
		if (status != null){
			return (ERoomStatus)status;
		}

		return ERoomStatus.EXIT;
	}

	/// <summary>
	/// Also tolerates a null room, returning Unknown.
	/// </summary>
	public static EMultiPlayMode GetMatchingType(this RoomInfo r)
	{
		if (r != null)
		{
			if (r.customProperties.ContainsKey(CNetworkManager.KEY_MATCHTYPE))
			{
				var status = r.customProperties[CNetworkManager.KEY_MATCHTYPE];
				if (status != null)
				{
					return (EMultiPlayMode)status;
				}
			}
		}
		return EMultiPlayMode.Unknown;
	}

	/// <summary>
	/// Written on the player, while GetMatchingType reads the same key from a room.
	/// </summary>
	public static void SetMatchingType(this PhotonPlayer p, EMultiPlayMode val)
	{
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { CNetworkManager.KEY_MATCHTYPE, val } };
		p.SetCustomProperties(customProperties);
	}

	/// <summary>
	/// Stores the web request manager's current time as int Unix seconds, which GetCreatedTime and
	/// GetCreatedTicks convert back.
	/// </summary>
	public static void RefreshDateTime(this Room r)
	{
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { CNetworkManager.KEY_ROOMTIME, (int)CSystemManager.DateTimeToUnixTime(CMonoSingleton<CWebRequestManager>.Instance.NowTime) } };
		r.SetCustomProperties(customProperties);
	}

	/// <summary>
	/// Converts the stored seconds to a DateTime in local time; the key must be present and hold an
	/// int.
	/// </summary>
	public static System.DateTime GetCreatedTime(this RoomInfo r)
	{
		return CSystemManager.UnixTimeToDateTime((int)r.customProperties[CNetworkManager.KEY_ROOMTIME]).ToLocalTime();
	}

	/// <summary>
	/// Same conversion as GetCreatedTime, but returned as local-time ticks, a plain long for
	/// comparing or sorting rooms.
	/// </summary>
	public static long GetCreatedTicks(this RoomInfo r)
	{
		var t = CSystemManager.UnixTimeToDateTime((int)r.customProperties[CNetworkManager.KEY_ROOMTIME]);
		return t.ToLocalTime().Ticks;
	}

	/// <summary>
	/// Returns null, not an empty string, when no leader name is set.
	/// </summary>
	public static string GetLeaderName(this RoomInfo r)
	{
		if(!r.customProperties.ContainsKey(CNetworkManager.KEY_LEADERNAME))
		{
			return null;
		}

		return r.customProperties[CNetworkManager.KEY_LEADERNAME].ToString();
	}

	public static int GetLeaderCharaId(this RoomInfo r)
	{
		if (!r.customProperties.ContainsKey(CNetworkManager.KEY_CHARA))
		{
			return 0;
		}

		return (int)r.customProperties[CNetworkManager.KEY_CHARA];
	}

	public static int GetPlayerCountTeam0(this RoomInfo r)
	{
		if (r.customProperties.ContainsKey(CNetworkManager.KEY_PLAYETCOUNT_T0))
		{
			return (int)r.customProperties[CNetworkManager.KEY_PLAYETCOUNT_T0];
		}
		return 0;
	}

	public static int GetPlayerCountTeam1(this RoomInfo r)
	{
		if (r.customProperties.ContainsKey(CNetworkManager.KEY_PLAYETCOUNT_T1))
		{
			return (int)r.customProperties[CNetworkManager.KEY_PLAYETCOUNT_T1];
		}
		return 0;
	}

	public static void SetPlayerCountTeam0(this Room r, int count)
	{
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { CNetworkManager.KEY_PLAYETCOUNT_T0, count } };
		r.SetCustomProperties(customProperties);
	}

	public static void SetPlayerCountTeam1(this Room r, int count)
	{
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { CNetworkManager.KEY_PLAYETCOUNT_T1, count } };
		r.SetCustomProperties(customProperties);
	}

	public static void SetUniqueBattleId(this Room r, long uniqueId)
	{
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { CNetworkManager.KEY_UNIQUE_BATTLE_ID, uniqueId } };
		r.SetCustomProperties(customProperties);
	}

	/// <summary>
	/// The value must have been stored as a long, as SetUniqueBattleId does; a stored int would
	/// fail the unboxing cast.
	/// </summary>
	public static long GetUniqueBattleId(this RoomInfo r)
	{
		if (r.customProperties.ContainsKey(CNetworkManager.KEY_UNIQUE_BATTLE_ID))
		{
			return (long)r.customProperties[CNetworkManager.KEY_UNIQUE_BATTLE_ID];
		}
		return 0L;
	}

	public static int GetMapIdTeam0(this RoomInfo r)
	{
		if (r.customProperties.ContainsKey(CNetworkManager.KEY_MAP_ID_T0))
		{
			return (int)r.customProperties[CNetworkManager.KEY_MAP_ID_T0];
		}
		return 0;
	}

	public static int GetMapIdTeam1(this RoomInfo r)
	{
		if (r.customProperties.ContainsKey(CNetworkManager.KEY_MAP_ID_T1))
		{
			return (int)r.customProperties[CNetworkManager.KEY_MAP_ID_T1];
		}
		return 0;
	}

	public static void SetMapIdTeam0(this Room r, int id)
	{
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { CNetworkManager.KEY_MAP_ID_T0, id } };
		r.SetCustomProperties(customProperties);
	}

	public static void SetMapIdTeam1(this Room r, int id)
	{
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { CNetworkManager.KEY_MAP_ID_T1, id } };
		r.SetCustomProperties(customProperties);
	}

	public static CNetworkManager.ERecruitTeam GetRecruitTeam(this RoomInfo r)
	{
		if (r.customProperties.ContainsKey(CNetworkManager.KEY_RECRUITTEAM))
		{
			return (CNetworkManager.ERecruitTeam)r.customProperties[CNetworkManager.KEY_RECRUITTEAM];
		}
		return CNetworkManager.ERecruitTeam.None;
	}

	/// <summary>
	/// Stores the enum value itself, and GetRecruitTeam casts it straight back.
	/// </summary>
	public static void SetRecruitTeam(this Room r, CNetworkManager.ERecruitTeam t)
	{
		UnityEngine.Debug.Log("SetRecruitTeam: " + t);
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { CNetworkManager.KEY_RECRUITTEAM, t } };
		r.SetCustomProperties(customProperties);
	}

	public static int GetRating(this RoomInfo r)
	{
		if (r.customProperties.ContainsKey(CNetworkManager.KEY_ROOMRATING))
		{
			return (int)r.customProperties[CNetworkManager.KEY_ROOMRATING];
		}
		return 0;
	}

	public static void SetRating(this Room r, int rating)
	{
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { CNetworkManager.KEY_ROOMRATING, rating } };
		r.SetCustomProperties(customProperties);
	}

	public static void SetIsBackground(this PhotonPlayer p, bool val)
	{
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { KEY_PLAYER_ISBACKGROUND, val } };
		p.SetCustomProperties(customProperties);
	}

	/// <summary>
	/// Goes through the value's string form, so a stored bool prints as "True" or "False" and
	/// bool.Parse accepts either.
	/// </summary>
	public static bool GetIsBackground(this PhotonPlayer p)
	{
		return bool.Parse(p.customProperties[KEY_PLAYER_ISBACKGROUND].ToString());
	}

	public static void SetCallsign(this PhotonPlayer p, string val)
	{
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { KEY_CALLSIGN, val } };
		p.SetCustomProperties(customProperties);
	}

	public static string GetCallsign(this PhotonPlayer p)
	{
		return p.customProperties[KEY_CALLSIGN].ToString();
	}

	public static void SetPing(this PhotonPlayer p, int val)
	{
		ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable { { KEY_PING, val } };
		p.SetCustomProperties(customProperties);
	}

	/// <summary>
	/// Returns -1 when no ping has been published for this player.
	/// </summary>
	public static int GetPing(this PhotonPlayer p)
	{
		if (p.customProperties.ContainsKey(KEY_PING))
		{
			return (int)p.customProperties[KEY_PING];
		}
		return -1;
	}
}
