/*
 * Enters the matching room by creating a new room, with no invitation handling.
 */
using UnityEngine;

[RequireComponent(typeof(CNetworkView))]
public class CGameInfo_MatchingRoomCreateParty : CGameInfo_MatchingRoom
{
	protected override void ProcessJoinRoom()
	{
		CNetworkManager.Instance.CreateRoom();
	}
}
