/*
 * Drives the Clan scene against a local server that answers the own-clan, application-log and
 * invitation-log requests, then reads the scene's private UI fields to check what the user would
 * see. A scene-load handler captures the component references once the scene exists. The test
 * waits for rows to appear, checks the own-clan page, then reloads and expects the invitation page
 * instead. Two replies are registered for the own-clan command, a joined clan and then a
 * not-joined error, so the reload gets a different answer from the first open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class ReceivingClanJobTests : EngineTest
	{
		public ReceivingClanJobTests() => Screens();

		// the active rows a list holds, by the text the row's component keeps in field
		static string[] Rows<T>(Transform list, string field) where T : Component =>
			list.Cast<Transform>().Where(t => t && t.gameObject.activeSelf && t.GetComponent<T>()).Select(t => Get<Text>(t.GetComponent<T>(), field).text).ToArray();

		[Fact]
		public void Clan_OpensOnTheOwnClanWithItsMembersAndApplications_AndAReloadWithoutAClanShowsTheInvitations()
		{
			uint myClan = new PBMyClan().CmdNo;
			using var server = new LocalGameServer()
				.ReplyTo(myClan, new PBMyClanResp { status = PBMyClanResp.Status.SUCCESS, Name = "Owls", Motto = "hoot", MaxMemberNum = 10, place = PBMyClanResp.Place.TOKYO, BgEmblemPath = "", MainEmblemPath = "", Message = "",
					Emblem = new PBMyClanResp.ClanEmblem { MainEmblemId = 5, BgEmblemId = 2 }, Members = new List<PBMyClanResp.Member> {
						new PBMyClanResp.Member { PlayerId = 1, Name = "Me", Level = 7, GreetingFlg = -1, position = PBMyClanResp.Member.Position.LEADER },
						new PBMyClanResp.Member { PlayerId = 2, Name = "Ann", Level = 3, GreetingFlg = 0, position = PBMyClanResp.Member.Position.NORMAL } } })
				.ReplyTo(new PBClanApplyLog().CmdNo, new PBClanApplyLogResp { status = PBClanApplyLogResp.Status.SUCCESS, ApplyLogs = new List<PBClanApplyLogResp.ApplyLog> {
					new PBClanApplyLogResp.ApplyLog { PlayerId = 21, PlayerName = "Bob", Level = 4, SendDate = DateTime.UtcNow.Ticks } } })
				.ReplyTo(myClan, new PBMyClanResp { status = PBMyClanResp.Status.ERROR_NOT_HAVE_JOINED, Name = "", Motto = "", BgEmblemPath = "", MainEmblemPath = "", Message = "" })
				.ReplyTo(new PBClanInviteLog().CmdNo, new PBClanInviteLogResp { status = PBClanInviteLogResp.Status.SUCCESS, InviteLogs = new List<PBClanInviteLogResp.InviteLog> {
					new PBClanInviteLogResp.InviteLog { ClanId = 8, ClanName = "Hawks", MemberNum = 3, MaxMemberNum = 5, Motto = "fly", LimitDate = DateTime.UtcNow.AddDays(1).Ticks } } });
			CClan_Root root = null;
			Text members = null;
			Transform memberRows = null, applyRows = null, invitedRows = null;
			CClan_Belong belong = null;
			// The handler is subscribed before LoadScene so it runs as soon as the Clan scene has
			// loaded. Until then every captured field stays null, which is why the first wait
			// checks applyRows for null.
			SceneManager.sceneLoaded += (s, m) =>
			{
				// the host's own-clan page (members, applications) and invitation page
				root = UnityEngine.Object.FindObjectOfType<CClan_Root>();
				belong = Get<CClan_Belong>(root, "m_Belong");
				memberRows = Get<Transform>(Get<CClan_MyClan>(belong, "m_BaseFrame"), "m_TreeRoot");
				var confirm = Get<CClan_Confirm>(belong, "m_ApprovePop");
				applyRows = Get<Transform>(confirm, "m_TreeRoot");
				members = Get<Text>(confirm, "m_Members");
				invitedRows = Get<Transform>(Get<CClan_ClanInvited>(root, "m_Invited"), "m_TreeRoot");
			};

			SceneManager.LoadScene("Clan");
			// Waits for exactly one active application row, Bob from the apply-log reply. Member
			// and clan-name checks follow only after that.
			RunUntil(() => applyRows != null && Rows<CClan_ConfirmUnit>(applyRows, "m_PlayerName").Length == 1);
			Assert.Equal(new[] { "Me", "Ann" }, Rows<CClan_MemberUnit>(memberRows, "m_PlayerName"));
			// Only the LEADER member gets the leader label; the NORMAL member's label text is
			// empty.
			Assert.Equal(new[] { "リーダー", "" }, Rows<CClan_MemberUnit>(memberRows, "mLeaderText"));
			Assert.True(belong.IsOwnerLeader);
			// The 2 is the number of members in the reply and the 10 is its MaxMemberNum.
			Assert.Equal("クランメンバー（2／10）", members.text);
			Assert.Equal("Bob", Rows<CClan_ConfirmUnit>(applyRows, "m_PlayerName").Single());
			Assert.Equal("Owls", Get<Text>(Get<CClan_MyClan>(belong, "m_BaseFrame"), "m_ClanName").text);

			// The second own-clan reply, the not-joined error, answers this reload, so the
			// invitation list fills with Hawks and BelongClan turns false.
			root.ReloadClanInformation();
			RunUntil(() => Rows<CClan_InvitedUnit>(invitedRows, "m_ClanName").Length == 1);
			Assert.Equal("Hawks", Rows<CClan_InvitedUnit>(invitedRows, "m_ClanName").Single());
			Assert.False(root.BelongClan());
		}
	}
}
