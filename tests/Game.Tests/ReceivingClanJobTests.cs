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
		public void ReceivingBox_ListsTheServersBox_ReceivesTheSelectedRows_WarnsOfTheCapTheServerRefuses_AndTheLogTabShowsTheHistory()
		{
			using var server = new LocalGameServer()
				.Reply(new PBReceiveItemBoxListResp { status = PBReceiveItemBoxListResp.Status.SUCCESS, TotalItemNum = 2, ReceiveItemList = new List<PBReceiveItemBoxListResp.ReceiveItem> {
					new PBReceiveItemBoxListResp.ReceiveItem { Id = 11, Name = "medals", ItemType = (int)ItemType.ITEM_TYPE_MEDAL, Num = 300, ExpireDate = -1, Description = "" },
					new PBReceiveItemBoxListResp.ReceiveItem { Id = 12, Name = "gold", ItemType = (int)ItemType.ITEM_TYPE_GIFT_GOLD, Num = 500, ExpireDate = -1, Description = "" } } })
				.Reply(new PBGetReceiveItemResp { ReceiveItems = new List<PBGetReceiveItemResp.ReceiveItem> {
					new PBGetReceiveItemResp.ReceiveItem { ItemId = 11, Status = PBGetReceiveItemResp.Status.SUCCESS },
					new PBGetReceiveItemResp.ReceiveItem { ItemId = 12, Status = PBGetReceiveItemResp.Status.SAVE_ERROR } } })
				.Reply(new PBReceiveItemHistoryListResp { status = PBReceiveItemHistoryListResp.Status.SUCCESS, TotalItemNum = 1, ReceiveHistoryItemList = new List<PBReceiveItemHistoryListResp.ReceiveHistoryItem> {
					new PBReceiveItemHistoryListResp.ReceiveHistoryItem { Name = "bonus", ItemType = (int)ItemType.ITEM_TYPE_MEDAL, Num = 10, Description = "", ReceiveDate = DateTime.UtcNow.Ticks } } });
			uint medals = User.GMoney;
			// the screen's funds panel syncs the player's funds as it opens
			server.ReplyTo(new PBPlayerInfoLW().CmdNo, new PBPlayerInfoLWResp { Medal = (int)medals });

			SceneManager.LoadScene("ReceivingBox");
			EngineHost.Step();
			var ui = UnityEngine.Object.FindObjectOfType<CUIReceivingBox>();
			var win = Get<CUICmnMessageWin>(ui, "m_CmnMessageWin");
			Transform box = Get<CScrollEx>(ui, "m_BoxScrollEx").transform, log = Get<CScrollEx>(ui, "m_LogScrollEx").transform;
			RunUntil(() => Rows<CUIListItem_ReceivingData>(box, "m_TitleText").Length == 2);
			Assert.Equal(new[] { "medals", "gold" }, Rows<CUIListItem_ReceivingData>(box, "m_TitleText"));

			foreach (Transform row in box.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList()) Click(Get<Button>(row.GetComponent<CUIListItem_ReceivingData>(), "RecieveButton"));
			ui.OnClick_Receive();
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal(("所持上限", "所持Goldの上限を超えるため受け取れません。"), (win.TitleText, Message(win)));
			RunUntil(() => Rows<CUIListItem_ReceivingData>(box, "m_TitleText").SequenceEqual(new[] { "gold" }));
			Assert.Equal(medals + 300, User.GMoney);
			Assert.Equal(new[] { 11L, 12L }, Sent(server.Requests.Single(r => LocalGameServer.CommandOf(r) == new PBGetReceiveItem().CmdNo), new PBGetReceiveItem()).ItemIdList.OrderBy(i => i));

			ui.OnClick_LogTab();
			RunUntil(() => Rows<CUIListItem_ReceivingLogData>(log, "m_TitleText").SequenceEqual(new[] { "bonus" }));
			Assert.Equal(new[] { new PBReceiveItemBoxList().CmdNo, new PBPlayerInfoLW().CmdNo, new PBGetReceiveItem().CmdNo, new PBReceiveItemHistoryList().CmdNo }, Commands(server));
		}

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
			RunUntil(() => applyRows != null && Rows<CClan_ConfirmUnit>(applyRows, "m_PlayerName").Length == 1);
			Assert.Equal(new[] { "Me", "Ann" }, Rows<CClan_MemberUnit>(memberRows, "m_PlayerName"));
			Assert.Equal(new[] { "リーダー", "" }, Rows<CClan_MemberUnit>(memberRows, "mLeaderText"));
			Assert.True(belong.IsOwnerLeader);
			Assert.Equal("クランメンバー（2／10）", members.text);
			Assert.Equal("Bob", Rows<CClan_ConfirmUnit>(applyRows, "m_PlayerName").Single());
			Assert.Equal("Owls", Get<Text>(Get<CClan_MyClan>(belong, "m_BaseFrame"), "m_ClanName").text);

			root.ReloadClanInformation();
			RunUntil(() => Rows<CClan_InvitedUnit>(invitedRows, "m_ClanName").Length == 1);
			Assert.Equal("Hawks", Rows<CClan_InvitedUnit>(invitedRows, "m_ClanName").Single());
			Assert.False(root.BelongClan());
		}
	}
}
