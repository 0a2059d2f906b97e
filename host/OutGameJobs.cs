// The controls that the out-game screens' scenes wire to their handlers: home's sync windows (unlock panels, rank
// change, review, information) and its rank window button, the receiving box's buttons, the options' notification
// tab and On/Off pairs, the story select's rows and detail panel, the scenario's log row; what their code needs
// beyond the blank rule.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameJobs()
		{
			Scene("home", null, roots =>
			{
				var manager = roots[2].GetComponent<HomeSceneManager>();
				var (story, chara) = UnlockPanels(roots[1]);
				Blanks.Set(manager, "storyUnlockPanel", story);
				Blanks.Set(manager, "characterUnlockPanel", chara);
				// the rank change window that the sync makes its copy of
				var rank = Blanks.Add<HomeRankChangeWindow>(roots[1], "HomeRankChangeWindow");
				rank.gameObject.SetActive(false);
				Blanks.Set(manager, "homeRankChangeWindow", rank.gameObject);
				// the review window's three button sets: the first question, then the satisfied and the dissatisfied answers
				var review = Blanks.Add<ReviewWindow>(roots[1], "ReviewWindow");
				review.gameObject.SetActive(false);
				Blanks.Set(roots[1].GetComponent<CUIHome>(), "reviewWindow", review);
				var sets = new List<GameObject>();
				foreach (var set in new (string, UnityEngine.Events.UnityAction, string, UnityEngine.Events.UnityAction, string, UnityEngine.Events.UnityAction)[] {
					("SatisfiedButton", review.OnClickSatisfiedButton, "DissatisfiedButton", review.OnClickDissatisfiedButton, null, null),
					("ReviewButton", review.OnClickReviewButton, "AfterButton", review.OnClickAfterButton, "SatisfiedCloseButton", review.OnClickSatisfiedCloseButton),
					("RequestButton", review.OnClickRequestButton, "DissatisfiedCloseButton", review.OnClickDissatisfiedCloseButton, null, null) })
				{
					var go = Blanks.Child(review.gameObject, "ButtonSet" + sets.Count).gameObject;
					Button(go.transform, set.Item1, set.Item2);
					Button(go.transform, set.Item3, set.Item4);
					if (set.Item5 != null) Button(go.transform, set.Item5, set.Item6);
					sets.Add(go);
				}
				Blanks.Set(review, "buttonSet", sets);
				// its request view is home's information window
				var banner = Blanks.Add<HomeSceneEventBannerController>(roots[1], "eventBannerController");
				Blanks.Set(roots[1].GetComponent<CUIHome>(), "eventBannerController", banner);
				Blanks.Set(review, "eventcontroller", banner);
				// the rank window's button on the funds panel's rank
				var funds = Blanks.Add<CUIFundagePanel>(roots[1], "FundagePanel");
				Button(funds, "PlayerRankButton", funds.OpenPlayerRankWindow);
			});
			// the receiving box's receive-all button and its history tab
			Scene("ReceivingBox", null, roots =>
			{
				var ui = roots[1].GetComponent<CUIReceivingBox>();
				Button(ui, "ReceiveButton", ui.OnClick_Receive);
				Button(ui, "LogTab", ui.OnClick_LogTab);
			});
			// the options' notification tab (hidden until its button shows it): an On/Off pair for each kind of local
			// notification, which the manager keeps as the screen closes
			Scene("Option", null, roots =>
			{
				var manager = Blanks.Add<COption_NotificationManager>(roots[1], "Notification");
				var window = Blanks.Child(manager.gameObject, "notificationWindow").gameObject;
				window.SetActive(false);
				Blanks.Set(manager, "notificationWindow", window);
				var list = new List<COption_InfoNotification>();
				foreach (NotificationManager.LocalNotificationType type in System.Enum.GetValues(typeof(NotificationManager.LocalNotificationType)))
				{
					var n = Blanks.Add<COption_InfoNotification>(window, type.ToString());
					n.type = type;
					OnOff(n);
					list.Add(n);
				}
				Blanks.Set(manager, "localNotificationList", list);
			});
			// the story pages that the resource manager's inspector holds: the shipped ones
			Blanks.Shape<CResourceManager>(m => Blanks.SetIfNull(m, "m_soStoryPageSettings", Resources.Load<CSO_StoryPageSettings>("ScriptableObjects/StoryDef/StoryPageSettings")));
			// the story select over home: its top panel's main and character story buttons (each passing its node) and party
			// list (whose entry goes on to the matching room); the story window's chapter and story lists, whose rows pass
			// themselves to the window, and its detail panel, whose start button starts the shown story
			Scene("StorySelect", null, roots =>
			{
				var info = roots[0].GetComponent<CGameInfo_StorySelect>();
				var top = roots[1].GetComponent<StoryTopPanel>();
				Blanks.Set(roots[1].GetComponent<HomeSubScene>(), "SceneRoot", roots[1]);
				foreach (var (field, type) in new[] { ("mainStoryButton", EStoryType.Main), ("charaStoryButton", EStoryType.Character) })
				{
					var node = Blanks.Add<StoryTopPanelNode>(roots[1], field);
					node.storyType = type;
					Blanks.Set(top, field, Wire(node.gameObject.AddComponent<TemplateButtonController>(), "OnClickOpenStoryButton", node));
				}
				Blanks.Set(top, "partyListButton", Wire(Blanks.Add<TemplateButtonController>(roots[1], "partyListButton"), "OnClickPartyList"));
				top.moveScene = new UnityEngine.Events.UnityEvent();
				top.moveScene.AddPersistentCall(info, "OnClickPartyList");
				var window = Blanks.Add<SelectStoryWindow>(roots[1], "selectStoryWindow");
				Blanks.Set(top, "selectStoryWindow", window);
				var chapters = Blanks.Add<SelectChapterListWindow>(window.gameObject, "capterListWindow");
				foreach (string kind in new[] { "capter", "chara" })
				{
					var root = Blanks.Child(chapters.gameObject, kind + "ListRoot").gameObject;
					Blanks.Set(chapters, kind + "ListRoot", root);
					// a main chapter's background, one for all (the art is left out)
					Blanks.Set(chapters, kind + "ListController", RowList<SelectChapterListController, SelectChapterListNode>(root, "OnClickChapterNode", row => Blanks.Set(row, "MainStoryBackImageList", new List<Sprite> { null })));
				}
				var stories = Blanks.Add<SelectStoryListWindow>(window.gameObject, "storyListWindow");
				Blanks.Set(stories, "storyListController", RowList<SelectStoryListController, SelectStoryListNode>(stories.gameObject, "OnClickStoryNode"));
				// its view holds the pool's nine rows (a row a hundred high), so a shorter list does not scroll
				((RectTransform)stories.transform.Find("List")).sizeDelta = new Vector2(100, 900);
				var panel = Blanks.Add<SelectStoryDetailPanel>(window.gameObject, "storyDetailPanel");
				Blanks.Add<Button>(panel.gameObject, "BattleStartButton").onClick.AddPersistentCall(info, "OnClickBattleStart", panel);
				Wire(panel.gameObject, "StageTitle", "OnClickStageTitle");
				// the window, its parts and the party list open when called
				foreach (var part in new Component[] { window, chapters, stories, panel, Blanks.Add<CUIPartyList>(roots[1], "partyList") }) part.gameObject.SetActive(false);
			});
			// the scenario's log row, with the texts the log fills
			Scene("scenario", null, roots =>
			{
				var row = Blanks.Child(roots[0], "CommunicationLog/Item").gameObject;
				Blanks.Add<Text>(row, "txt_Log");
				Blanks.Add<Text>(row, "txt_PersonName");
				Blanks.Set(Part(roots[0].GetComponent<CLogController>(), "m_Scroll"), "m_ItemOrigin", row);
			});
			// the information window, hidden until opened, with its close button inside it
			Blanks.Shape<HomeSceneEventBannerController>(c =>
			{
				var root = Blanks.Child(c.gameObject, "Information").gameObject;
				root.SetActive(false);
				Blanks.SetIfNull(c, "m_EventInformation", new CEventInformationParts { m_Root = root, m_CloseButton = Blanks.Add<Button>(root, "CloseButton") });
			});
		}

		// an option's On and Off toggles, one of the two on (a ToggleGroup), wired as the scene's events
		static void OnOff(COption_VolumeBase option)
		{
			var group = option.gameObject.AddComponent<ToggleGroup>();
			Toggle on = Blanks.Add<Toggle>(option.gameObject, "On"), off = Blanks.Add<Toggle>(option.gameObject, "Off");
			Blanks.Set(on, "m_Group", group);
			Blanks.Set(off, "m_Group", group);
			Blanks.Set(option, "m_OnObject", on);
			Blanks.Set(option, "m_OffObject", off);
			on.onValueChanged.AddListener(_ => option.OnChangeOn(on));
			off.onValueChanged.AddListener(_ => option.OnChangeOff(off));
		}

		// home's and the result's unlock panels, hidden: the story unlock panel ends (Exit) at a tap on it; the character
		// unlock panel shows the next character
		static (StoryUnlockPanel, CharacterUnlockPanel) UnlockPanels(GameObject i_Parent)
		{
			var story = Blanks.Add<StoryUnlockPanel>(i_Parent, "StoryUnlockPanel");
			story.gameObject.AddComponent<Button>().onClick.AddListener(story.Exit);
			story.gameObject.SetActive(false);
			var chara = Blanks.Add<CharacterUnlockPanel>(i_Parent, "CharacterUnlockPanel");
			chara.gameObject.AddComponent<Button>().onClick.AddListener(chara.ButtonOpenShowNext);
			// its first skill line, which the lines beyond are copied from
			Blanks.Set(chara, "characterSkillList", new List<Text> { Blanks.Add<Text>(chara.gameObject, "Skill") });
			chara.gameObject.SetActive(false);
			return (story, chara);
		}
	}
}
