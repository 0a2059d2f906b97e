/*
 * Drives the weapon upgrade and clan screens end to end against a LocalGameServer that answers
 * with queued replies. Each test seeds the stored player (PastTheTutorial) or queues replies with
 * ReplyTo, opens screens by pressing named objects, and runs frames until a condition holds. It
 * then decodes the requests the client sent and compares the client's saved data and window
 * states. Where one command has two replies queued, the tests expect the first request to get the
 * first reply and the second request the second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	/// <summary>
	/// Each test builds its own server in a using block, so nothing a test queues or records
	/// reaches the next test.
	/// </summary>
	public class UpgradeClanJobTests : EngineTest
	{
		// the shipped rifle and its material
		const int Rifle = 16777472, Parts = 902;

		/// <summary>
		/// The stored rifle has instance Id 31, and that Id, not the weapon id, is what the request
		/// and reply carry.
		/// </summary>
		[Fact]
		public void WeaponUpgrade_SendsTheWeaponAndMaterials_TheReplysLevelAndBonusesReachTheWeapon_AndAServerErrorChangesNothing()
		{
			// the stored player holds 1000 Medals, the rifle and seven parts
			PastTheTutorial(",\"Medal\":1000,\"PBPlayerWeaponResp\":{\"Weapons\":[{\"Id\":31,\"WeaponId\":" + Rifle + ",\"Level\":0,\"WeaponReinforceParam\":{}}]},\"PBPlayerItemResp\":{\"Items\":[{\"Id\":" + Parts + ",\"ItemType\":1,\"Num\":7}]}");
			uint reinforce = new PBWeaponReinforce().CmdNo;
			// The success reply serves the first upgrade and ERROR_MATERIAL_FAILED serves the
			// second; its Fatigue and the two reinforce params are what the weapon is later
			// expected to hold.
			using var server = new LocalGameServer(true)
				.ReplyTo(reinforce, new PBWeaponReinforceResp { status = PBWeaponReinforceResp.Status.SUCCESS, TargetWeapon = new PBWeaponReinforceResp.Weapon { WeaponId = 31, Level = 2, Fatigue = 5,
					WeaponReinforceParam = new PBWeaponReinforceResp.WeaponReinforceParam { DamageToHuman = 12, MaxMagazineAmmoCount = 4 } } })
				.ReplyTo(reinforce, new PBWeaponReinforceResp { status = PBWeaponReinforceResp.Status.ERROR_MATERIAL_FAILED });
			TitleToHome();
			RunUntil(() => Commands(server).Contains(new PBPlayerInfoHome().CmdNo));
			var user = CSaveDataManager.Instance.UserData;
			uint funds = new PBPlayerInfoLW().CmdNo;
			// Syncs already counted here let the wait below detect a fresh sync, not one from the
			// home screen.
			int synced = Commands(server).Count(c => c == funds);
			// home's upgrade button, then the room's weapon upgrade
			Press("MainMenu/WeaponUpgrade");
			RunUntil(() => UnityEngine.Object.FindObjectOfType<CUIUpgradeRoom>() != null, 900);
			Press("CUIUpgradeRoom/WeaponUpgrade");
			RunUntil(() => UnityEngine.Object.FindObjectOfType<CUIWeaponUpgrade>() != null, 900);
			var screen = UnityEngine.Object.FindObjectOfType<CUIWeaponUpgrade>();
			CUICmnMessageWin confirm = Get<CUICmnMessageWin>(screen, "m_AddMaterialWin"), message = Get<CUICmnMessageWin>(screen, "m_CmnMessageWin");
			var result = Get<WeaponReinforceResultWindow>(screen, "m_ReinforceCompleteWin");
			// the room's funds panel has synced; it syncs again after the upgrade: the server has booked the same cost
			RunUntil(() => Commands(server).Count(c => c == funds) > synced);
			EngineHost.Run(30);
			// The 950 Medal funds reply is queued only after the room's own sync has been seen, so
			// it is 1000 minus the 50 Medal cost the confirm window shows.
			server.ReplyTo(funds, new PBPlayerInfoLWResp { Medal = 950 });
			// the list's rifle row; its status panel's reinforce button opens the material screen
			Press("CategoryUnknown");
			SelectWeaponListNode row = null;
			// Row is assigned inside the predicate so the loop ends holding the row whose
			// BelongingId is the stored instance Id 31.
			RunUntil(() => (row = UnityEngine.Object.FindObjectsOfType<SelectWeaponListNode>().FirstOrDefault(n => n.CacheData?.BelongingId == 31)) != null);
			Press("Content/" + row.name + "/Button");
			Press("ReinforceButton");
			// the material screen's status animation has ended
			EngineHost.Run(70);
			Press("AddButton");
			// Two parts are added; the request's single material entry and the drop from 7 to 5
			// parts both follow from these two presses.
			Press("AddButton");
			var decide = Get<TemplateButtonController>(screen, "m_DecideButton");
			// Decide only becomes pressable once enough material is set, so pressing earlier would
			// do nothing.
			RunUntil(() => decide.interactable);

			Press("DecideButton");
			RunUntil(() => confirm.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("強化費用：50 Medal", Message(confirm));
			PressOk(confirm);
			RunUntil(() => result.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("武器強化が成功しました", result.TitleText);
			var sent = Sent(server.Requests.Single(f => LocalGameServer.CommandOf(f) == reinforce), new PBWeaponReinforce());
			Assert.Equal(31, sent.WeaponId);
			// Single fails if the parts were split into more than one entry.
			Assert.Equal((Parts, 2), (sent.NecessaryMaterials.Single().MaterialId, sent.NecessaryMaterials.Single().Num));
			Assert.Empty(sent.AdditionalMaterials);
			var weapon = user.GetWeaponData(31);
			Assert.Equal((1, 5f, 12f, 4), (weapon.Level, weapon.Fatigue, weapon.ReinforceDamageToHuman, weapon.ReinforceMaxMagazineAmmoCount));
			// Parts go from 7 to 5, and Medals from 1000 to 950 through the queued funds reply.
			Assert.Equal((5, 950u), (user.GetMaterialData(Parts).Count, user.GMoney));
			// the result's OK closes it; the next level takes four parts
			Press("ReinforceCompleteWin/ButtonSetA/OkButton");
			RunUntil(() => result.WindowState == AUIMessageWin.EWindowState.Closed);
			EngineHost.Run(70);
			// Four parts are needed for the next level, and the 5 still held cover them.
			for (int i = 0; i < 4; i++) Press("AddButton");
			RunUntil(() => decide.interactable);
			Press("DecideButton");
			PressOk(confirm);
			// The wait needs both the second reinforce request and the error window open, since
			// the window alone could still be an earlier one.
			RunUntil(() => Commands(server).Count(c => c == reinforce) == 2 && message.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal("データエラー", message.TitleText);
			// The failed upgrade leaves the level at 1, the parts at 5 and the Medals at 950.
			Assert.Equal((1, 5, 950u), (user.GetWeaponData(31).Level, user.GetMaterialData(Parts).Count, user.GMoney));

			// the screen's return (from the success-rate phase, then the materials) and the room's back (the reinforce button's back
			// action) refresh the weapon list
			var errors = new List<string>();
			// The handler is attached only now, so it collects exceptions from the return presses
			// alone.
			Application.logMessageReceived += (msg, trace, type) => { if (type == LogType.Exception) errors.Add(msg + trace); };
			PressOk(message);
			Press("ReturnButton");
			// The first return leaves the success-rate phase and the second leaves the material
			// screen.
			Press("ReturnButton");
			Press("CUIUpgradeRoom/BackButton");
			Assert.Empty(errors);
			// Leaving through the room's back button deactivates the upgrade screen rather than
			// destroying it.
			Assert.False(screen.gameObject.activeSelf);
		}

		// the own clan's information: the motto typed in its edit frame and the emblem picked in its emblem window (not a paid
		// one whose buy is cancelled) are sent once the update is confirmed, and the clan reloads
		[Fact]
		public void ClanInformation_TheTypedMottoAndPickedEmblemAreSentOnceTheUpdateIsConfirmed()
		{
			// Emblem 3 is an owned back, 5 an owned main, and 7 a main not owned, with a shop id
			// that makes picking it open a buy dialog.
			PastTheTutorial(",\"Clan.Name\":\"Kites\",\"Clan.Motto\":\"Fly\",\"Clan.MaxMemberNum\":\"20\",\"PBMyClanResp\":{\"Emblem\":{\"MainEmblemId\":1,\"BgEmblemId\":2}},\"ClanEmblems\":[{\"EmblemId\":3,\"possession_type\":\"MINE\",\"Type\":\"BACK\"},{\"EmblemId\":5,\"possession_type\":\"MINE\",\"Type\":\"MAIN\"},{\"EmblemId\":7,\"possession_type\":\"NONE\",\"Type\":\"MAIN\",\"ShopId\":50002}]");
			using var server = new LocalGameServer(true);
			TitleToHome();
			Press("Clan");
			// the clan's page, once its member row is there
			RunUntil(() => Host.Presses.Handle("").Contains("PlayerButton"));
			Press("InformationButton");
			Line("type MottoText Soar together");
			// Back 3 and free main 5 are picked, paid main 7 is tapped and its buy cancelled, and
			// the emblem window's OK keeps 5 and 3.
			foreach (string name in new[] { "ChangeEmblem", "bgBaseIcon(Clone)", "Free/emblemBaseIcon(Clone)", "Gold/emblemBaseIcon(Clone)", "BuyManager/UICmnMsgWin/ButtonSetB/CancelButton", "Edit/CreateEmblemWindow/ButtonSetA/OkButton" }) Press(name);
			Press("UpdateButton");
			var confirm = Get<CUICmnMessageWin>(UnityEngine.Object.FindObjectOfType<CClan_MainInformation>(), "m_CommonWindow");
			RunUntil(() => confirm.WindowState == AUIMessageWin.EWindowState.Opened);
			Press("Information/CommonWindow/ButtonSetB/OkButton");
			// The first PBMyClan is sent when the clan opens and the second is the reload after
			// the update.
			RunUntil(() => Commands(server).Count(c => c == new PBMyClan().CmdNo) == 2);
			var edit = Sent(server.Requests.Single(f => LocalGameServer.CommandOf(f) == new PBClanEditMode().CmdNo), new PBClanEditMode());
			Assert.Equal((PBClanEditMode.Orders.UPDATE_CLAN_INFO, "Soar together"), (edit.orders, edit.Motto));
			Assert.Contains(PBClanEditMode.UpdateStatus.MOTTO, edit.update_status);
			// Main 5 and back 3 are sent, so the cancelled buy of 7 left the pick unchanged.
			Assert.Equal((5, 3), (edit.Emblem.MainEmblemId, edit.Emblem.BgEmblemId));
		}

		/// <summary>
		/// Member 1 is the leader and the rest are normal; with MaxMemberNum 10, MyClan(9) makes
		/// the header read 9 of 10.
		/// </summary>
		static PBMyClanResp MyClan(int members) => new PBMyClanResp { status = PBMyClanResp.Status.SUCCESS, Name = "Owls", Motto = "hoot", MaxMemberNum = 10, BgEmblemPath = "", MainEmblemPath = "", Message = "",
			Emblem = new PBMyClanResp.ClanEmblem { MainEmblemId = 5, BgEmblemId = 2 }, Members = Enumerable.Range(1, members).Select(i => new PBMyClanResp.Member { PlayerId = i, Name = "M" + i,
				position = i == 1 ? PBMyClanResp.Member.Position.LEADER : PBMyClanResp.Member.Position.NORMAL }).ToList() };

		// the clan scene as the program opens it
		static CClan_Root OpenClan()
		{
			// Registering the scene table first lets the clan scene load as the program loads it.
			Host.SceneTable.Register();
			SceneManager.LoadScene("Clan");
			// The root is looked up again after the wait because the scene's objects only exist
			// once loading ends.
			RunUntil(() => UnityEngine.Object.FindObjectOfType<CClan_Root>() != null);
			return UnityEngine.Object.FindObjectOfType<CClan_Root>();
		}

		[Fact]
		public void ClanConfirm_PermitAddsTheMember_ARefusedApplicantInAnotherClanIsDroppedAfterTheNotice()
		{
			uint reply = new PBReplyClanApply().CmdNo;
			// The first apply reply succeeds for Ann (21); the second answers Bob's (22) refusal
			// with ERROR_CLAN_BELONG_ALREADY.
			using var server = new LocalGameServer(true)
				.ReplyTo(new PBMyClan().CmdNo, MyClan(9))
				.ReplyTo(new PBClanApplyLog().CmdNo, new PBClanApplyLogResp { status = PBClanApplyLogResp.Status.SUCCESS, ApplyLogs = new List<PBClanApplyLogResp.ApplyLog> {
					new PBClanApplyLogResp.ApplyLog { PlayerId = 21, PlayerName = "Ann", SendDate = DateTime.UtcNow.Ticks }, new PBClanApplyLogResp.ApplyLog { PlayerId = 22, PlayerName = "Bob", SendDate = DateTime.UtcNow.Ticks } } })
				.ReplyTo(reply, new PBReplyClanApplyResp { status = PBReplyClanApplyResp.Status.SUCCESS })
				.ReplyTo(reply, new PBReplyClanApplyResp { status = PBReplyClanApplyResp.Status.ERROR_CLAN_BELONG_ALREADY });
			var belong = Get<CClan_Belong>(OpenClan(), "m_Belong");
			var confirm = Get<CClan_Confirm>(belong, "m_ApprovePop");
			// Bob's row appearing shows the apply log has been loaded into the confirm tree.
			RunUntil(() => confirm.FindUnitFromTree(22) != null);
			Click(belong.transform.Find("ApproveButton").GetComponent<Button>());
			var (members, message) = (Get<Text>(confirm, "m_Members"), Get<CUICmnMessageWin>(confirm, "m_CommonWindow"));
			Assert.Equal("クランメンバー（9／10）", members.text);

			// the row's buttons
			Click(confirm.FindUnitFromTree(21).transform.Find("PermitButton").GetComponent<Button>());
			PressOk(message);
			RunUntil(() => confirm.FindUnitFromTree(21) == null);
			// One permit raises the count from 9 to 10.
			Assert.Equal("クランメンバー（10／10）", members.text);
			var permit = Sent(server.Requests.Single(f => LocalGameServer.CommandOf(f) == reply), new PBReplyClanApply());
			Assert.Equal((PBReplyClanApply.ApplyStatus.APPROVAL, 21L), (permit.apply_status, permit.JoinPlayerId));

			Click(confirm.FindUnitFromTree(22).transform.Find("RefusalButton").GetComponent<Button>());
			PressOk(message);
			// The wait needs the second reply request and the confirm window closed before the
			// error notice is handled.
			RunUntil(() => Commands(server).Count(c => c == reply) == 2 && message.WindowState == AUIMessageWin.EWindowState.Closed);
			PressOk(message);
			Assert.Equal("Bobはすでに別のクランに所属しています", Message(message));
			RunUntil(() => confirm.FindUnitFromTree(22) == null);
			// Last picks the refusal, since the permit was the first request of this command.
			Assert.Equal(PBReplyClanApply.ApplyStatus.REJECT, Sent(server.Requests.Last(f => LocalGameServer.CommandOf(f) == reply), new PBReplyClanApply()).apply_status);
			// Refusing leaves the member count at 10.
			Assert.Equal("クランメンバー（10／10）", members.text);
		}
	}
}
