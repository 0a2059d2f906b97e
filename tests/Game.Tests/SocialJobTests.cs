using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pb;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class SocialJobTests : EngineTest
	{
		[Fact]
		public void ReceiveBox_ListsTheGifts_PickUpPaysTheGold_AndTheExpiredOneIsRefused()
		{
			using var server = new LocalGameServer()
				.Reply(new PBReceiveItemBoxListResp { status = PBReceiveItemBoxListResp.Status.SUCCESS, TotalItemNum = 2, ReceiveItemList = new List<PBReceiveItemBoxListResp.ReceiveItem> {
					new PBReceiveItemBoxListResp.ReceiveItem { Id = 11, Name = "gift", ItemType = (int)ItemType.ITEM_TYPE_MEDAL, Num = 300, ExpireDate = -1, Description = "" },
					new PBReceiveItemBoxListResp.ReceiveItem { Id = 12, Name = "old", ItemType = (int)ItemType.ITEM_TYPE_MEDAL, Num = 50, ExpireDate = DateTime.UtcNow.AddDays(-1).Ticks, Description = "" } } })
				.Reply(new PBGetReceiveItemResp { ReceiveItems = new List<PBGetReceiveItemResp.ReceiveItem> {
					new PBGetReceiveItemResp.ReceiveItem { ItemId = 11, Status = PBGetReceiveItemResp.Status.SUCCESS },
					new PBGetReceiveItemResp.ReceiveItem { ItemId = 12, Status = PBGetReceiveItemResp.Status.EXPIRED_ERROR } } });
			var save = CMonoSingleton<CSaveDataManager>.Instance;
			uint medals = save.UserData.GMoney;
			List<IUserReceiveBoxData> box = null;
			int total = 0;

			Assert.True(save.GetUserDataReceiveBoxDataAsync((r, list, n) => { box = list; total = n; }));
			Assert.False(save.GetUserDataReceiveBoxDataAsync(null));
			RunUntil(() => box != null);
			Assert.Equal((2, "gift"), (total, box[0].Title));

			List<KeyValuePair<Guid, CUserData.EDBResult>> errors = null;
			var result = CUserData.EDBResult.None;
			save.PickUpUserDataReceiveBoxDataAsync(box.Select(b => b.Id).ToList(), (r, e) => { result = r; errors = e; });
			RunUntil(() => errors != null);

			Assert.Equal(CUserData.EDBResult.FailedUnknown, result);
			Assert.Equal(new[] { new KeyValuePair<Guid, CUserData.EDBResult>(CSystemManager.ToGuid(12), CUserData.EDBResult.FailedExpiration) }, errors);
			Assert.Equal(medals + 300, save.UserData.GMoney);
			Assert.Null(save.UserData.GetReceiveBoxData(CSystemManager.ToGuid(11)));
			Assert.Equal(new[] { new PBReceiveItemBoxList().CmdNo, new PBGetReceiveItem().CmdNo }, server.Requests.Select(LocalGameServer.CommandOf));
		}

		[Fact]
		public void Missions_GetMissionsCachesTheServerList()
		{
			using var server = new LocalGameServer().Reply(new PBMissionResp { Daily = new List<PBMissionResp.Mission> {
				new PBMissionResp.Mission { MissionId = 1, MissionName = "", Description = "", mission_achieved = PBMissionResp.Mission.MissionAchieved.ACHIEVED },
				new PBMissionResp.Mission { MissionId = 2, MissionName = "", Description = "", mission_achieved = PBMissionResp.Mission.MissionAchieved.ACHIEVE_CONFIRMED } } });

			CUIMissions.RefreshMissionNetData();
			Assert.False(CUIMissions.HasNetData());
			RunUntil(CUIMissions.HasNetData);

			Assert.Equal(1, CUIMissions.WaitingClaimDaily());
		}

		CUIPurchaseHistoryDetail.CTab HistoryTab(CUIPurchaseHistoryDetail.ETabTypes kind)
		{
			var tab = new CUIPurchaseHistoryDetail.CTab { m_TabButton = Make<Button>(), m_On = new GameObject("on"), m_Off = new GameObject("off") };
			Set(tab, "m_NoneItemText", new GameObject("none"));
			Set(tab, "m_Kind", kind);
			return tab;
		}

		[Fact]
		public void PurchaseHistory_GetDataToSetShowsTheUseGoldTab_AndAnEmptyTabSaysNone()
		{
			using var server = new LocalGameServer().Reply(new PBPlayerBalanceHistoryListResp { status = PBPlayerBalanceHistoryListResp.Status.SUCCESS,
				UseGolds = new List<PBPlayerBalanceHistoryListResp.Gold> { new PBPlayerBalanceHistoryListResp.Gold { Name = "pack", Price = 120 } } });
			var go = new GameObject("history");
			go.SetActive(false);
			var detail = go.AddComponent<CUIPurchaseHistoryDetail>();
			var tabs = Enum.GetValues<CUIPurchaseHistoryDetail.ETabTypes>().Select(HistoryTab).ToList();
			Set(detail, "m_TabList", tabs);
			Set(detail, "m_Page", new GameObject("page"));
			foreach (var f in new[] { "m_GiftGoldText", "m_BuyGoldText", "m_TotalGoldText" }) Set(detail, f, Make<Text>(f));
			go.SetActive(true);
			EngineHost.Step();
			CMonoSingleton<CSaveDataManager>.Instance.UserData.RGiftMoney = 10;
			CMonoSingleton<CSaveDataManager>.Instance.UserData.RBuyMoney = 25;

			detail.GetDataToSet();
			Assert.True(detail.IsConneecting);
			RunUntil(() => detail.IsVisible);

			Assert.Equal("pack", detail.GetScrollItemData_Gold(0).Name);
			Assert.Same(tabs[0], detail.CurrentTab);
			Assert.False(Get<GameObject>(tabs[0], "m_NoneItemText").activeSelf);
			Assert.Equal("35", Get<Text>(detail, "m_TotalGoldText").text);
			detail.OnClick_TabButton((int)CUIPurchaseHistoryDetail.ETabTypes.USEMEDAL);
			Assert.Same(tabs[1], detail.CurrentTab);
			Assert.True(Get<GameObject>(tabs[1], "m_NoneItemText").activeSelf);
		}

		[Fact]
		public void Adventure_PlaysTheScriptLineByLine_WithDefinedNames_ThenEnds()
		{
			typeof(CUIAdventure).GetField("s_DefineTextAsset", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			var go = new GameObject("scenario");
			go.SetActive(false);
			var adv = go.AddComponent<CUIAdventure>();
			foreach (var f in new[] { "m_Talk", "m_Telop" })
				Set(adv, f, new CUIAdventure.CTextField { m_Parent = new GameObject(f), m_Text = Make<Text>(), m_Name = Make<Text>() });
			var tap = new GameObject("tap", typeof(RectTransform));
			Set(adv, "tapToNextGameObject", tap);
			Set(adv, "tapToNext", tap.GetComponent<RectTransform>());
			var lines = new List<string>();
			adv.m_TextUpdateDelegate = (name, text) => lines.Add(name + ": " + text);
			CUIAdventure.SetText(CMonoSingleton<CResourceManager>.Instance.Load("Text/Story1") as TextAsset);
			go.SetActive(true);
			EngineHost.Step();

			adv.UpdateScript();
			Assert.Equal(new[] { "Tohka: Training starts now." }, lines);
			Assert.False(adv.IsEndScript);
			adv.NextText();
			adv.UpdateScript();
			Assert.Equal("Yuzuki: Ready when you are, Tohka.", lines.Last());
			adv.NextText();
			adv.UpdateScript();
			Assert.True(adv.IsEndScript);
			Assert.Equal(2, lines.Count);
		}

		[Fact]
		public void StorySelect_BattleStartSetsTheStory_AndGoesToTheScenarioScene()
		{
			Host.SceneTable.Managers();
			Host.SceneTable.Register();
			UnityEngine.SceneManagement.SceneManager.LoadScene("StorySelect");
			RunUntil(() => UnityEngine.Object.FindObjectOfType<CGameInfo_StorySelect>() != null);
			var panel = Make<SelectStoryDetailPanel>();
			typeof(SelectStoryDetailPanel).GetProperty("NowOpenStoryListData").SetValue(panel, new SelectStoryListData(1));

			UnityEngine.Object.FindObjectOfType<CGameInfo_StorySelect>().OnClickBattleStart(panel);
			RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scenario");

			Assert.Equal(1, CMonoSingleton<CSystemManager>.Instance.GameConfig.m_GameSettings.storyId);
			Assert.Equal(1, CMonoSingleton<CSaveDataManager>.Instance.UserData.GetLastPlayStoryId(EStoryType.Main));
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
