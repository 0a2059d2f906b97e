using System.Collections.Generic;
using System.Linq;
using Pb;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	// the out-game screens' jobs as the user does them: from Title to home, then typed presses
	public class OutGameJobTests : EngineTest
	{
		// the active rows a list holds, by the text the row's component keeps in field
		static string[] Rows<T>(Transform list, string field) where T : Component =>
			list.Cast<Transform>().Where(t => t && t.gameObject.activeSelf && t.GetComponent<T>()).Select(t => Get<Text>(t.GetComponent<T>(), field).text).ToArray();

		// from home: a row's receive button picks up its item, receive-all the rest (over the cap: the warning), the history tab lists the log
		[Fact]
		public void ReceivingBox_ARowsButtonPicksUpItsItem_ReceiveAllTheRest_TheCapIsWarned_AndTheHistoryTabShowsTheLog()
		{
			PastTheTutorial(",\"ReceiveItemList\":[{\"Id\":11,\"Name\":\"medals\",\"ItemType\":6,\"Num\":300,\"ExpireDate\":-1},{\"Id\":12,\"Name\":\"gold\",\"ItemType\":7,\"Num\":500,\"ExpireDate\":-1}],"
				+ "\"ReceiveHistoryItemList\":[{\"Name\":\"medals\",\"ItemType\":6,\"Num\":300}]");
			uint pickUp = new PBGetReceiveItem().CmdNo;
			using var server = new LocalGameServer(true)
				.ReplyTo(pickUp, new PBGetReceiveItemResp { ReceiveItems = new List<PBGetReceiveItemResp.ReceiveItem> { new PBGetReceiveItemResp.ReceiveItem { ItemId = 11, Status = PBGetReceiveItemResp.Status.SUCCESS } } })
				.ReplyTo(pickUp, new PBGetReceiveItemResp { ReceiveItems = new List<PBGetReceiveItemResp.ReceiveItem> { new PBGetReceiveItemResp.ReceiveItem { ItemId = 12, Status = PBGetReceiveItemResp.Status.SAVE_ERROR } } });
			TitleToHome();
			uint medals = User.GMoney;
			var ui = Pressed<CUIReceivingBox>("ReceivingBox");
			Transform box = Get<CScrollEx>(ui, "m_BoxScrollEx").transform, log = Get<CScrollEx>(ui, "m_LogScrollEx").transform;
			RunUntil(() => Rows<CUIListItem_ReceivingData>(box, "m_TitleText").SequenceEqual(new[] { "medals", "gold" }));
			Pressed<CUIReceivingBox>("Content/0/RecieveButton");
			RunUntil(() => Rows<CUIListItem_ReceivingData>(box, "m_TitleText").SequenceEqual(new[] { "gold" }));
			Assert.Equal(medals + 300, User.GMoney);
			Pressed<CUIReceivingBox>("ReceiveButton");
			var win = Get<CUICmnMessageWin>(ui, "m_CmnMessageWin");
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal(("所持上限", "所持Goldの上限を超えるため受け取れません。"), (win.TitleText, Message(win)));
			Assert.Equal(new[] { 11L, 12L }, server.Requests.Where(r => LocalGameServer.CommandOf(r) == pickUp).Select(r => Sent(r, new PBGetReceiveItem()).ItemIdList.Single()));
			Pressed<CUIReceivingBox>("LogTab");
			RunUntil(() => Rows<CUIListItem_ReceivingLogData>(log, "m_TitleText").SequenceEqual(new[] { "medals" }));
		}

		// a row's Gold gift that would pass the cap (99,999,999) is warned at its button, and no pick-up is sent
		[Fact]
		public void ReceivingBox_ARowsGoldGiftPastTheCap_IsWarned_AndNotSent()
		{
			PastTheTutorial(",\"GiftGold\":99999900,\"ReceiveItemList\":[{\"Id\":21,\"Name\":\"gold\",\"ItemType\":7,\"Num\":500,\"ExpireDate\":-1}]");
			using var server = new LocalGameServer(true);
			TitleToHome();
			var ui = Pressed<CUIReceivingBox>("ReceivingBox");
			RunUntil(() => Rows<CUIListItem_ReceivingData>(Get<CScrollEx>(ui, "m_BoxScrollEx").transform, "m_TitleText").SequenceEqual(new[] { "gold" }));
			Pressed<CUIReceivingBox>("Content/0/RecieveButton");
			var win = Get<CUICmnMessageWin>(ui, "m_CmnMessageWin");
			RunUntil(() => win.WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.Equal(("所持上限", "所持Goldの上限を超えるため受け取れません。"), (win.TitleText, Message(win)));
			Assert.Equal((99999900u, 0), (User.RMoney, server.Requests.Count(r => LocalGameServer.CommandOf(r) == new PBGetReceiveItem().CmdNo)));
		}

		// my page's name window: an empty name leaves OK unpressable, a new one is sent and kept; each history tab shows its column
		[Fact]
		public void MyPage_AnEmptyNameIsRefused_ARealOneKept_AndEachHistoryTabShowsItsColumn()
		{
			PastTheTutorial();
			using var server = new LocalGameServer(true);
			TitleToHome();
			Pressed<CUIHome>("SubMenu");
			var page = Pressed<CUI_MyPage>("MyPage");
			Pressed<CUI_MyPage>("Btn_NameEdit");
			RunUntil(() => Get<CUICmnMessageWin>(page, "m_NameEditParent").WindowState == AUIMessageWin.EWindowState.Opened);
			Assert.StartsWith("typed", Host.Presses.Handle("type NameInputField"));
			Assert.EndsWith("can't be used now (hidden or not interactable)", Host.Presses.Handle("press OkButton"));
			Assert.StartsWith("typed", Host.Presses.Handle("type NameInputField Carl"));
			Pressed<CUI_MyPage>("OkButton");
			RunUntil(() => User.UserName == "Carl");
			Pressed<CUI_MyPage>("multiTab");
			RunUntil(() => Get<GameObject>(page, "multiColum").activeSelf && !Get<GameObject>(page, "storyColum").activeSelf);
			Pressed<CUI_MyPage>("storyTab");
			RunUntil(() => !Get<GameObject>(page, "multiColum").activeSelf && Get<GameObject>(page, "storyColum").activeSelf);
		}

		// the options: a slider, a mute's Off (its On goes off) and a notification's Off are kept after a relaunch
		[Fact]
		public void Options_ASliderAMuteAndANotificationToggle_AreKeptAfterARelaunch()
		{
			PastTheTutorial();
			using var server = new LocalGameServer(true);
			TitleToHome();
			Pressed<CUIHome>("SubMenu");
			Pressed<OptionManager>("Option");
			Assert.StartsWith("set", Host.Presses.Handle("set BGM/Slider 40"));
			Pressed<OptionManager>("BGM/Off");
			Pressed<OptionManager>("notificationButton");
			Pressed<OptionManager>("Battle/Off");
			EngineHost.Step();
			var battle = UnityEngine.Object.FindObjectsOfType<COption_InfoNotification>().Single(n => n.type == NotificationManager.LocalNotificationType.Battle);
			Assert.Equal((false, false), (Get<Toggle>(UnityEngine.Object.FindObjectOfType<COption_VolumeBGM>(), "m_OnObject").isOn, Get<Toggle>(battle, "m_OnObject").isOn));
			Pressed<CUIHome>("HomeButton");
			EngineHost.Reset();
			var config = CMonoSingleton<CSaveDataManager>.Instance.UserData.ConfigData;
			Assert.Equal((0.4f, true, false), (config.BgmVolume, config.BgmMute, CMonoSingleton<NotificationManager>.Instance.IsActiveLocalNotification(NotificationManager.LocalNotificationType.Battle)));
		}

		// the clan: a keyword search lists the server's clans; a create with no name is refused, one with a name and the
		// emblem's two parts picked in its window is sent, and the clan's page lists the player as its leader, with the
		// information and greet pop-ups
		[Fact]
		public void Clan_SearchListsTheClans_ACreateWithItsEmblemIsSent_AndThePageOpensItsPopUps()
		{
			PastTheTutorial(",\"ClanList\":[{\"Name\":\"Hawks\",\"ClanId\":8}],\"ClanEmblems\":[{\"EmblemId\":3,\"possession_type\":\"MINE\",\"Type\":\"BACK\"},{\"EmblemId\":5,\"possession_type\":\"MINE\",\"Type\":\"MAIN\"}]");
			// the greet pop-up's sent history, then its received
			PBGreetingHistoryResp Greets(string i_Name) => new PBGreetingHistoryResp { GreetingHistoryList = new List<PBGreetingHistoryResp.GreetingHistory> { new PBGreetingHistoryResp.GreetingHistory { GreetingPlayerName = i_Name, GreetingDate = 1 } } };
			using var server = new LocalGameServer(true).ReplyTo(new PBGreetingHistory().CmdNo, Greets("Kay")).ReplyTo(new PBGreetingHistory().CmdNo, Greets("Lee"));
			TitleToHome();
			var root = Pressed<CClan_Root>("Clan");
			RunUntil(() => Host.Presses.Handle("").Contains("KeywordField"));
			Assert.StartsWith("typed", Host.Presses.Handle("type KeywordField Haw"));
			Pressed<CClan_Root>("SearchButton");
			RunUntil(() => root.GetComponentsInChildren<Text>().Any(t => t.text == "Hawks"));
			Pressed<CClan_Root>("CreateClanButton");
			// the form's message window takes its OK once open
			var message = root.transform.Find("NotBelongRoot/Create/CommonWindow").GetComponent<CUICmnMessageWin>();
			void Ok(string i_Message)
			{
				RunUntil(() => message.WindowState == AUIMessageWin.EWindowState.Opened);
				Assert.Equal(i_Message, Message(message));
				Pressed<CClan_Root>("CommonWindow/ButtonSetA/OkButton");
			}
			Pressed<CClan_Root>("CreateButton");
			Ok("クラン名を入力して下さい。");
			Pressed<CClan_Root>("EmblemButton");
			Pressed<CClan_Root>("bgBaseIcon(Clone)");
			Pressed<CClan_Root>("emblemBaseIcon(Clone)");
			Pressed<CClan_Root>("CreateEmblemWindow/ButtonSetA/OkButton");
			Assert.StartsWith("typed", Host.Presses.Handle("type ClanNameField Owls"));
			Pressed<CClan_Root>("CreateButton");
			Ok("クランを作成しました。クランページに移動します。");
			RunUntil(() => root.GetComponentsInChildren<Text>().Any(t => t.text == "Owls"));
			var emblem = root.transform.Find("NotBelongRoot/Create/CreateEmblemWindow").GetComponent<global::Clan.ClanEmblemPreviewManager>();
			Assert.Equal((5, 3), (emblem.MainIconId, emblem.BgIconId));
			Pressed<CClan_Root>("InformationButton");
			RunUntil(() => root.GetComponentInChildren<CClan_MainInformation>()?.gameObject.activeInHierarchy == true);
			Assert.Contains(root.GetComponentsInChildren<CClan_MemberUnit>(), u => Get<Text>(u, "m_PlayerName").text == "Ann" && Get<GameObject>(u, "m_LeaderMark").activeSelf);
			Pressed<CClan_Root>("GreetButton");
			RunUntil(() => root.GetComponentInChildren<CClan_Greet>()?.gameObject.activeInHierarchy == true);
			// it lists the sent greetings; its received tab lists those
			string Listed() => string.Join(",", UnityEngine.Object.FindObjectsOfType<CClan_GreetUnit>().Where(u => u.gameObject.activeSelf).Select(u => Get<Text>(u, "m_PlayerName").text));
			RunUntil(() => Listed() == "Kay");
			Pressed<CClan_Greet>("GreetedTab");
			Assert.Equal("Lee", Listed());
		}

		// a typed press once its control is there; the screen's T
		static T Pressed<T>(string i_Name) where T : Component
		{
			Press(i_Name);
			RunUntil(() => UnityEngine.Object.FindObjectOfType<T>() != null, 1800);
			return UnityEngine.Object.FindObjectOfType<T>();
		}
	}
}
