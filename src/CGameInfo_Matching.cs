/*
 * Sets up a matching room for the local player. Awake fills the character selection list.
 * StoryRoutine goes online, creates a room and waits for the player's own replication info, then
 * marks it in game on team 0. It enters the reserved bots, wires the slots and enables the sortie
 * button only at the end. Clicking an empty slot records its index and opens the selection window,
 * and choosing a character there enters a bot for that character into that slot on team 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CGameInfo_Matching : AGameInfo_MatchingRoomBase
{
	public CUIMatching2 MatchingUI;

	/// <summary>
	/// Holds the player's own character id and is passed to every selection node.
	/// </summary>
	List<int> UsedCharaIds = new List<int>();

	void Awake()
	{
		SetupSelectCharaList();
	}

	// Use this for initialization
	void Start ()
	{
		base.Start();
		StartCoroutine(StoryRoutine());
	}

	IEnumerator StoryRoutine()
	{
		MatchingUI.Buttons.Sortie.onClick.AddListener(() => {
			GoToIngame();
		});
		MatchingUI.Buttons.Sortie.enabled = false;

		CNetworkManager netMan = CMonoSingleton<CNetworkManager>.Instance;
		netMan.OfflineMode = false;
		netMan.AutoJoinLobby = false;

		// This wait and the two that follow each poll once per frame and have no timeout.
		while(PhotonNetwork.connectionStateDetailed != ClientState.ConnectedToMaster)
		{
			yield return null;
		}

		CMonoSingleton<CNetworkManager>.Instance.CreateRoom();
		while(!CMonoSingleton<CNetworkManager>.Instance.IsInRoom)
		{
			yield return null;
		}

		CUserReplicationInfo myuri = null;

		while(myuri == null)
		{
			yield return null;
			myuri = netMan.GetMyUserReplicationInfo();
		}

		myuri.SetUserState( ENetTargets.All, EUserState.InGame );
		myuri.SetTeamId( ENetTargets.All, 0, 0 );

		EntryReservedBot(CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings);

		SetupSlots();
		MatchingUI.Buttons.Sortie.enabled = true;
	}

	void SetupSlots()
	{
		int index = 0;
		foreach (var slot in MatchingUI.Slots)
		{
			slot.index = index;

			// Each iteration captures its own slot, so a click reads that slot's index and fill
			// state at the time of the click.
			slot.button.onClick.AddListener(() => {
				if (!slot.IsFilled)
				{
					CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Ok);
					MatchingUI.SelectedCharaIndex = slot.index;
					MatchingUI.SelectCharaWindow.Open();
				}
			});
			index++;
		}
	}

	void SetupSelectCharaList()
	{
		var saveMan = CMonoSingleton<CSaveDataManager>.Instance;
		var ResMan = CMonoSingleton<CResourceManager>.Instance;

		if(!UsedCharaIds.Contains(saveMan.UserData.PlayCharacterId))
		{
			UsedCharaIds.Add(saveMan.UserData.PlayCharacterId);
		}

		saveMan.UserData.ForEachCharacterData((data)=> {
			var chara = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetCharacterData(data.CharacterId) as CUserCharacterData;
			var node = MatchingUI.SelectCharacterList.Instantiate<CUIMatchingRoom_SelectCharaNode>();
			node.SetData(chara.CharacterId, chara.WeaponType, UsedCharaIds, () => {
				var bot = ResMan.DB.GetBotDefForCharaId(chara.CharacterId);
				CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Ok);
				var uri = CMonoSingleton<CNetworkManager>.Instance.GetMyUserReplicationInfo();
				var botData = new CUserBotEntryData(uri.URD.UserId, chara.CharacterId);
				EntryBot( 0, MatchingUI.SelectedCharaIndex, bot.Id, botData );
				MatchingUI.SelectCharaWindow.Close();
			});

			return true;
		});
	}
}
