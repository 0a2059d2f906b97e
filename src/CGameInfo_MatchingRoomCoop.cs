/*
 * Picks the scenes to load when a co-op matching room ends, and decides how the local player
 * enters that room. Leaving sends the room master to "StorySelect" and every other player to
 * "home". Starting the match loads a game field scene and then a game mode scene, both taken from
 * the shared game settings. Entry either creates an invited room named after the user or joins the
 * invited room by name. On the server, online human players still without a team are put on the
 * friend team.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CNetworkView))]
public class CGameInfo_MatchingRoomCoop : CGameInfo_MatchingRoom
{
	protected override List<string> SetupNextLoadScene()
	{
		switch (m_eNextstate)
		{
			case eNextstate.None:
				return null;
			case eNextstate.Exit:
				// A non-master player breaks out of the switch and gets the "home" list below, the
				// same as Home.
				if (CNetworkManager.Instance.IsRoomMaster)
				{
					var a_SceneList = new List<string>();
					a_SceneList.Add("StorySelect");
					return a_SceneList;
				}
				break;
			case eNextstate.Home:
				break;

			case eNextstate.InGame:
				var a_GameRuleDef = CResourceManager.Instance.DB.GetGameRuleDefByGameSettings(CSystemManager.Instance.GameConfig.m_GameSettings);
				// If no rule definition matches the current settings, the method returns null and
				// no scene list is produced.
				if (a_GameRuleDef == null)
					return null;
				var a_LoadingSceneNameList = new List<string>();
				a_LoadingSceneNameList.Add(GameDef.GetGameFieldSceneName_OrDebugGameFieldSceneName(CSystemManager.Instance.GameConfig.m_GameSettings.gameFieldId));
				a_LoadingSceneNameList.Add(GameDef.GetGameModeSceneName(a_GameRuleDef.GameRuleData.GameMode, true));
				return a_LoadingSceneNameList;

			default:
				return null;
		}

		{
			var a_SceneList = new List<string>();
			a_SceneList.Add("home");
			return a_SceneList;
		}
	}

	protected override CGameConfig.CGameSettings GetGameSettings()
	{
		CGameConfig.CGameSettings a_Settings = CSystemManager.Instance.GameConfig.m_GameSettings;
		return a_Settings;
	}

	protected override void ProcessJoinRoom()
	{
		CNetworkManager a_NetMan = CNetworkManager.Instance;
		// With no invitation pending, this player becomes the host of a new room. Otherwise it
		// takes the invited room's name and joins it.
		if (a_NetMan.InvitedRoomName.IsNull())
		{
			a_NetMan.RoomName = CSaveDataManager.Instance.UserData.UserName;
			a_NetMan.RoomType = CNetworkManager.ERoomType.vs4x4;
			a_NetMan.RoomInviting = true;
			a_NetMan.CreateRoom();
		}
		else
		{
			a_NetMan.RoomName = a_NetMan.InvitedRoomName;
			a_NetMan.RoomType = CNetworkManager.ERoomType.vs4x4;
			a_NetMan.JoinRoomRandom(null);
		}
	}

	protected override void SetTeamID2()
	{
		CNetworkManager a_NetMan = CNetworkManager.Instance;
		if (!a_NetMan.IsServer)
			return;

		a_NetMan.ForEachURI((uri) =>
		{
			// Every branch returns true, so the walk never stops early. Players who are offline or
			// outside the room, already on a team (TeamId 0 or more) or bots are left as they are.
			if (!uri.URD.IsOnline || !uri.URD.IsInMatchingRoom)
				return true;
			if (0 <= uri.URD.TeamId)
				return true;
			if (uri.URD.IsBot)
				return true;

			int a_iPlayerIdx = FindEmptyTeamPlayerIndex(0);
			uri.SetTeamId(ENetTargets.AllBuffered, SingleGameRuleExtraData.FriendTeamID, a_iPlayerIdx);
			return true;
		}, true, false);
	}
}
