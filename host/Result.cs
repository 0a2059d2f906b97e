// The table's result screen: the icons and the funds panel whose rank the flow sets, the rows that its lists
// copy (a reward panel, a character's weapon wear with a status a weapon slot, a ranking strip), and the back
// button that each final state shows, which leaves through the result's game info for the battle's back scene, the
// story host's rematch vote, and the online final state's rematch (ContinueBattle).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void ResultEntries()
		{
			// the flow plays the intro of the characters that the manager stands by: one character controller; the back
			// button holds the scene's game info
			Scene("result", new[] { "IconPool", "CGameInfo_Result", "ResultSceneManager", "CUIFundagePanel" }, roots =>
			{
				var manager = roots[2].GetComponent<ResultSceneManager>();
				var flow = Blanks.Add<ResultSceneFlowController>(roots[2], "Flow");
				var characters = Blanks.Add<ResultCharacterController>(roots[2], "Characters");
				Blanks.Set(manager, "resultFlow", flow);
				Blanks.Set(manager, "characterController", characters);
				Blanks.Set(flow, "characterController", characters);
				// the unlock panels that a cleared story's next stage opens, as home's
				var (story, chara) = UnlockPanels(roots[2]);
				Blanks.Set(flow, "storyUnlockPanel", story);
				Blanks.Set(flow, "characterUnlockPanel", chara);
				var back = Blanks.Add<Button>(flow.gameObject, "BackButton");
				back.onClick.AddListener(roots[1].GetComponent<CGameInfo_Result>().ToNext);
				back.gameObject.SetActive(false);
				foreach (string state in new[] { "storyHostFinalState", "storyGuestFinalState" })
					Blanks.Set(flow, state, new List<GameObject> { back.gameObject });
				// the story host's rematch vote, on its Photon view, and its wait window: hidden until the final state (and
				// the vote) shows them
				var vote = Blanks.Add<ResultRematchButtonController>(flow.gameObject, "RematchButton");
				vote.gameObject.AddComponent<PhotonView>();
				var wait = Blanks.Add<WaitForRematchWindowController>(roots[2], "WaitForRematchWindow");
				Blanks.Set(vote, "rematchWindow", wait);
				Blanks.Set(manager, "rematchButtonController", vote);
				Blanks.Set(flow, "rematchGameObject", vote.gameObject);
				vote.gameObject.SetActive(false);
				wait.gameObject.SetActive(false);
				// the online result's rematch: ContinueBattle on a Photon view, its action button asking for the room
				var rematch = Blanks.Add<ContinueBattle>(flow.gameObject, "ContinueBattle");
				rematch.gameObject.AddComponent<PhotonView>();
				var action = Blanks.Add<Button>(rematch.gameObject, "ActionButton");
				action.onClick.AddListener(rematch.DoContinueBattle);
				Blanks.Set(rematch, "ActionButton", action);
				rematch.gameObject.SetActive(false);
				Blanks.Set(flow, "multiPlayFinalState", new List<GameObject> { back.gameObject, rematch.gameObject });
			});
			Blanks.Shape<ReultAchievementController>(c => Blanks.SetIfNull(c, "pannelModel", Model<ResultAchievementPannelController>(c.gameObject, "PannelModel")));
			Blanks.Shape<ResultMaintenanceController>(c => Blanks.SetIfNull(c, "WeaponDeteriorationDetailModel", Model<WeaponDeteriorationDetail>(c.gameObject, "DetailModel")));
			Blanks.Shape<ResultRankingController>(c => Blanks.SetIfNull(c, "resultPlayerRankingPannel", Model<ResultRankingPannel>(c.gameObject, "RankingPannel")));
			Blanks.Shape<WeaponDeteriorationDetail>(d =>
			{
				var slots = new List<WeaponDamageStatus>();
				for (int i = 0; i < CUserCharacterData.MaxWeaponSlotCount; i++) slots.Add(Blanks.Add<WeaponDamageStatus>(d.gameObject, "Slot" + i));
				Blanks.SetIfNull(d, "statusList", slots);
			});
		}

		// a model that the code copies: a filled child holding T
		static GameObject Model<T>(GameObject parent, string name) where T : Component
		{
			var go = Blanks.Add<T>(parent, name).gameObject;
			Blanks.Fill(go);
			return go;
		}
	}
}
