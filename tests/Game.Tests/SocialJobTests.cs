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
	public class SocialJobTests : EngineTest
	{
		[Fact]
		public void PurchaseHistory_ShowsTheUseGoldTab_AndAnEmptyTabSaysNone()
		{
			using var server = new LocalGameServer(true).ReplyTo(new PBPlayerBalanceHistoryList().CmdNo, new PBPlayerBalanceHistoryListResp { status = PBPlayerBalanceHistoryListResp.Status.SUCCESS,
				UseGolds = new List<PBPlayerBalanceHistoryListResp.Gold> { new PBPlayerBalanceHistoryListResp.Gold { Name = "pack", Price = 120 } } });
			Screens();
			User.RGiftMoney = 10;
			User.RBuyMoney = 25;
			SceneManager.LoadScene("Purchase_history");
			EngineHost.Step();
			var detail = UnityEngine.Object.FindObjectOfType<CUIPurchaseHistoryDetail>();
			var tabs = Get<List<CUIPurchaseHistoryDetail.CTab>>(detail, "m_TabList");
			// the screen asks for the history as it starts
			Assert.True(detail.IsConneecting);
			RunUntil(() => !detail.IsConneecting);

			Assert.Equal("pack", detail.GetScrollItemData_Gold(0).Name);
			Assert.Same(tabs[0], detail.CurrentTab);
			Assert.False(Get<GameObject>(tabs[0], "m_NoneItemText").activeSelf);
			Assert.Equal("35", Get<Text>(detail, "m_TotalGoldText").text);
			detail.OnClick_TabButton((int)CUIPurchaseHistoryDetail.ETabTypes.USEMEDAL);
			Assert.Same(tabs[1], detail.CurrentTab);
			Assert.True(Get<GameObject>(tabs[1], "m_NoneItemText").activeSelf);
		}

		[Fact]
		public void Clan_KeywordSearchListsTheClans_AndJoinAsksForTheChosenOne()
		{
			using var server = new LocalGameServer()
				.ReplyTo(new PBMyClan().CmdNo, new PBMyClanResp { status = PBMyClanResp.Status.ERROR_NOT_HAVE_JOINED, Name = "", Motto = "", BgEmblemPath = "", MainEmblemPath = "", Message = "" })
				.ReplyTo(new PBClanInviteLog().CmdNo, new PBClanInviteLogResp { status = PBClanInviteLogResp.Status.SUCCESS })
				.ReplyTo(new PBClanSearch().CmdNo, new PBClanSearchResp { status = PBClanSearchResp.Status.SUCCESS, ClanList = new List<PBClanSearchResp.Clan> {
					new PBClanSearchResp.Clan { ClanId = 7, Name = "Owls", Motto = "hoot", MemberNum = 3, MemberMaxNum = 30, place = (PBClanSearchResp.Clan.Place)1, BgEmblemPath = "", MainEmblemPath = "" } } })
				.ReplyTo(new PBJoinClan().CmdNo, new PBJoinClanResp { status = PBJoinClanResp.Status.SUCCESS });
			Host.SceneTable.Register();
			Host.SceneTable.Managers();
			UnityEngine.SceneManagement.SceneManager.LoadScene("Clan");
			RunUntil(() => server.Requests.Count == 2);
			var search = UnityEngine.Object.FindObjectOfType<CClan_ClanSearchControl>();
			var list = Get<CClan_SearchList>(search, "m_SearchList");
			Get<InputField>(search, "m_KeywordField").text = "Ow";

			search.OnSearch();
			RunUntil(() => list.FindUnitFromTree(7) != null);
			Assert.Equal("Owls", list.FindUnitFromTree(7).ClanName);
			list.OnJoinClan(7);
			RunUntil(() => server.Requests.Count == 4);

			Assert.Equal("Ow", Sent(server.Requests.ElementAt(2), new PBClanSearch()).Keyword);
			Assert.Equal(7, Sent(server.Requests.ElementAt(3), new PBJoinClan()).ClanId);
		}
	}
}
