// The table's social and play screens reached from home: clan, the chat over home, the story's scenario, party list,
// matching rooms, missions; what their code finds by name or needs beyond the blank rule.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameSocial()
		{
			Scene("Clan", null, Clan);
			Scene("home", null, roots => Chat(roots[1]));
			// the missions: a home sub-scene (home's Mission button loads it over home, whose funds panel it uses; it goes
			// back home with the back key)
			Scene("Mission_d", new[] { "CUIMissions+HomeSubScene" }, roots =>
			{
				Blanks.Set(roots[0].GetComponent<HomeSubScene>(), "SceneRoot", roots[0]);
				var all = Blanks.Add<TemplateButtonController>(roots[0], "AllRecieveButton");
				all.onClick.AddListener(roots[0].GetComponent<CUIMissions>().OnClickAllRecieveButton);
				Blanks.Set(roots[0].GetComponent<CUIMissions>(), "m_AllRecieveButton", all);
				// the missions' list: a scroll view whose content holds the controller and its item template
				var list = Blanks.Add<CUIMissionScrollController>(ScrollView(roots[0], "Scroll"), "Content");
				list.GetComponent<InfiniteScroll>().itemBase = (RectTransform)Blanks.Add<CUIMissionScrollNode>(list.gameObject, "Item").transform;
				Blanks.Set(roots[0].GetComponent<CUIMissions>(), "m_ScrollController", list);
			});
			Blanks.Shape<CUIFundagePanel>(panel =>
			{
				Blanks.SetIfNull(panel, "m_HomeButton", Blanks.Add<TemplateButtonController>(panel.gameObject, "HomeButton"));
				var home = Blanks.Field(typeof(CUIFundagePanel), "m_HomeButton").GetValue(panel) as Component;
				if (!home.GetComponent<HomeSceneReturnButton>()) home.gameObject.AddComponent<HomeSceneReturnButton>();
				Wire(panel.gameObject, "RecoverStaminaButton", "OpenRecoverStaminaWindow");
			});
			// the invite code's number keys (0 to 9, then the clear key) and the clan call list's first row
			Scene("Cooperation", null, roots =>
			{
				var ui = roots[1].GetComponent<CUICooperation>();
				var keys = Blanks.Child(ui.gameObject, "CodeInput/Tenkey").gameObject;
				Blanks.Set(Part(ui, "m_CodeInput"), "m_TenkeyButtons", Enumerable.Range(0, 11).Select(i => Blanks.Add<Button>(keys, i < 10 ? "Tenkey" + i : "TenkeyClear")).ToArray());
				Blanks.Set(Part(ui, "m_ClanCall"), "m_FirstListItem", Blanks.Add<CUIListItem_PartyList>(ui.gameObject, "ClanCall/List/Item"));
			});
			// CGameInfo_Adventure takes the script player and the log from its own object
			Scene("scenario", new[] { "CGameInfo_Adventure+CUIAdventure+CLogController" });
			// a matching room: its icons and its map pages (with their scroll) wake before the room fills them
			foreach (var room in new[] { ("Matching", "CGameInfo_MatchingRoom"), ("MatchingScene", "CGameInfo_MatchingRoomCoop"), ("Matching_CreateParty", "CGameInfo_MatchingRoomCreateParty") })
				Scene(room.Item1, new[] { "IconPool", room.Item2, "CUIMR_SelectMap+UnityEngine.UI.CustomForcusScrollRect", "CUIMatchingRoom" }, MatchingRoom);
			// the scene's icons, one for each class, weapon type and player rank (the art is left out)
			Blanks.Shape<IconPool>(pool =>
			{
				Blanks.Set(pool, "classIconList", System.Enum.GetValues<EClass>().Select(c => new ClassIcon { characterClass = c }).ToList());
				Blanks.Set(pool, "classIconDetailsList", System.Enum.GetValues<EClass>().Select(c => new ClassIcon { characterClass = c }).ToList());
				Blanks.Set(pool, "weaponIconList", System.Enum.GetValues<EWeaponType>().Select(w => new WeaponIcon { weaponType = w }).ToList());
				// a player rank's icon, ranks 0 to 8
				Blanks.Set(pool, "PlayerRankIconList", Enumerable.Repeat<Sprite>(null, 9).ToList());
			});
			// the panel and the wait window that a matching room makes from its prefabs
			Prefab("FundagePanel", new[] { "CUIFundagePanel" });
			Prefab("CmnMatchingWin", new[] { "CUIMatchingWaitWin" });
		}

		// the clan canvas, named as ReloadClanRoot finds it: the own clan's page (members, applications,
		// greetings, edit, ranking) while in a clan, else the invitations, the clan search and the clan making form;
		// each list's row template, whose buttons call their own row (as a scene's persistent call, kept in the row's copies)
		static void Clan(GameObject[] roots)
		{
			roots[1].name = "main_Canvas";
			var root = roots[1].GetComponent<CClan_Root>();
			var belong = Frame<CClan_Belong>(root, "m_Belong", "BelongRoot/Belong");
			Blanks.Set(root, "m_BelongRoot", belong.transform.parent.gameObject);
			var my = Frame<CClan_MyClan>(belong, "m_BaseFrame", "MyClan");
			Frame<CClan_MainInformationView>(my, "m_InformationView", "Information");
			var member = Row<CClan_MemberUnit>(my, "OnPlayer");
			// the member's greet button is the row's greet toggle look
			var greetButton = Blanks.Add<CClan_ButtonToggle>(member.gameObject, "GreetButton");
			Blanks.Set(member, "m_GreetButton", greetButton);
			greetButton.gameObject.AddComponent<Button>().onClick.AddPersistentCall(member, "OnGreet");
			Row<CClan_ConfirmUnit>(Frame<CClan_Confirm>(belong, "m_ApprovePop", "Approve"), "OnPermitButton", "OnRefusalButton");
			var greet = Frame<CClan_Greet>(belong, "m_GreetPop", "Greet");
			Row<CClan_GreetUnit>(greet);
			Toggles(greet, ("GreetingTab", "OnGreeting"), ("GreetedTab", "OnGreeted"));
			// a member's page pop-up; the clan's information, whose edit frame opens with it and whose update button sends the edit
			Frame<CClan_EditPop>(belong, "m_MemberPop", "Member");
			var information = Frame<CClan_MainInformation>(belong, "m_EditPop", "Information");
			Blanks.Set(information, "m_MyClan", my);
			var edit = Frame<CClan_MainInformationEdit>(information, "m_EditFreame", "Edit");
			Button(edit, "UpdateButton", information.OnUpdate);
			// the emblem ids it sends are the edit's emblem window's, which its ChangeEmblem button opens
			Blanks.Set(information, "previewManager", EmblemWindow(edit));
			Blanks.Set(edit, "m_ChangeEmblem", Button(edit, "ChangeEmblem", edit.OnCreateEmblem));
			Button(belong, "InformationButton", belong.OpenInformationPop);
			Button(belong, "GreetButton", belong.OpenGreetPop);
			Button(belong, "ApproveButton", belong.OpenApprovePop);
			// the clan ranking that the own clan's ranking button opens: the clans and the banners
			var ranking = Blanks.Add<ClanRankingRecordFrame>(roots[1], "Ranking");
			ranking.gameObject.SetActive(false);
			Blanks.Set(ranking, "m_RankingContoroller", Blanks.Add<ClanRankingRecordContoroller>(ScrollView(ranking.gameObject, "List"), "Content"));
			Blanks.Set(ranking, "m_BannerContoroller", Blanks.Add<BannerScrollController>(ScrollView(ranking.gameObject, "Banners"), "Content"));
			Blanks.Set(belong, "m_RankingButton", Button(belong, "RankingButton", ranking.Open));
			var invited = Frame<CClan_ClanInvited>(root, "m_Invited", "NotBelongRoot/Invited");
			Blanks.Set(root, "m_NotBelongRoot", invited.transform.parent.gameObject);
			Row<CClan_InvitedUnit>(invited, "OnJoin", "OnDefusal");
			// the search: its button, its two kinds (conditions, keyword) and keyword field
			var search = Blanks.Add<CClan_ClanSearchControl>(invited.transform.parent.gameObject, "Search");
			var button = Blanks.Add<CClan_ButtonToggle>(search.gameObject, "SearchButton");
			Blanks.Set(search, "m_SearchButton", button);
			button.gameObject.AddComponent<Button>().onClick.AddListener(search.OnSearch);
			var keyword = Blanks.Add<InputField>(search.gameObject, "KeywordField");
			Blanks.Set(search, "m_KeywordField", keyword);
			keyword.onEndEdit.AddListener(_ => search.OnKeywordEdit());
			Toggles(search, ("KeywordToggle", "OnKeyword"), ("TermsToggle", "OnTerms"));
			var list = Frame<CClan_SearchList>(search, "m_SearchList", "List");
			Blanks.Set(list, "m_SearchControl", search);
			Row<CClan_SearchUnit>(list, "OnJoin");
			// the form that makes a clan, hidden until its button opens it; the emblem window that it reads the emblem from,
			// opened by its button, with its rows (a background and a symbol template), which set the emblem
			var create = Blanks.Add<global::Clan.CClan_ClanCreate>(invited.transform.parent.gameObject, "Create");
			create.gameObject.SetActive(false);
			Button(invited.transform.parent, "CreateClanButton", create.Open);
			Button(create, "CreateButton", create.OnCreate);
			Button(create, "EmblemButton", create.OnCreateEmblem);
			EmblemWindow(create);
		}

		// a form's emblem window (createEmblemWindow), hidden, with its preview and its rows (a background and a symbol
		// template), which set the emblem
		static global::Clan.ClanEmblemPreviewManager EmblemWindow(Component form)
		{
			var emblem = Blanks.Add<CUICmnMessageWin>(form.gameObject, "CreateEmblemWindow");
			var preview = emblem.gameObject.AddComponent<global::Clan.ClanEmblemPreviewManager>();
			var nodes = emblem.gameObject.AddComponent<global::Clan.ClanEmblemNodeList>();
			foreach (string kind in new[] { "bg", "emblem" })
			{
				var content = Blanks.Child(emblem.gameObject, kind + "Content").gameObject;
				foreach (string part in new[] { "Free", "Gold", "Clan" }) Blanks.Child(content, part);
				Blanks.Set(nodes, kind + "Content", content);
				var node = Blanks.Add<global::Clan.ClanEmblemNode>(emblem.gameObject, kind + "BaseIcon");
				node.gameObject.SetActive(false);
				node.gameObject.AddComponent<Button>().onClick.AddPersistentCall(preview, "SetIcon", node);
				Blanks.Set(nodes, kind + "BaseIcon", node.gameObject);
			}
			emblem.gameObject.SetActive(false);
			Blanks.Set(form, "createEmblemWindow", emblem);
			return preview;
		}

		// the chat over home: its button (a toggle) shows and hides the panel, hidden at the start, and opens and closes it;
		// the global board's topics (a row a topic, which opens its board), its post and the return to the topics; the clan
		// board and its post; the rows the boards copy (another player's message and the player's own), under an inactive
		// holder as prefabs are
		static void Chat(GameObject canvas)
		{
			var panel = Blanks.Add<ChatPannelManager>(canvas, "ChatPannel");
			var open = Blanks.Add<Toggle>(canvas, "ChatButton");
			var button = open.gameObject.AddComponent<ClanChatButtonController>();
			Blanks.Set(button, "clanPannel", panel.gameObject.AddComponent<Animator>());
			open.onValueChanged.AddPersistentCall(panel.gameObject, "SetActive");
			open.onValueChanged.AddPersistentCall(button, "togglePannel");
			panel.gameObject.SetActive(false);
			var prefabs = Blanks.Child(panel.gameObject, "Prefabs").gameObject;
			prefabs.SetActive(false);
			var other = Blanks.Add<ChatMessageDetailsController>(prefabs, "Message").gameObject;
			var own = Blanks.Add<ChatMessageDetailsController>(prefabs, "OwnMessage");
			Blanks.Set(own, "self", true);
			var global = Frame<GlobalChatPannelController>(panel, "globalChatPannelController", "GlobalChat");
			var topics = Blanks.Child(global.gameObject, "Topics").gameObject;
			Blanks.Set(global, "globalTopicObject", topics);
			Blanks.Set(global, "globalChatTopicNode", Blanks.Child(topics, "List/Content"));
			var topic = Blanks.Add<GlobalChatTopicDetailsController>(prefabs, "Topic");
			topic.button = topic.gameObject.AddComponent<Button>();
			Blanks.Set(global, "topicPrefab", topic.gameObject);
			// a new topic; the search, whose field and button hide while its results show and whose back button lists all again
			Blanks.Set(global, "newTopicInputField", Blanks.Add<InputField>(topics, "newTopicInputField"));
			Wire(topics, "CreateTopicButton", "createNewTopic");
			var search = Blanks.Add<InputField>(topics, "searchField");
			Blanks.Set(global, "searchTopicInputField", search);
			Blanks.Set(global, "searchField", search.gameObject);
			Blanks.Set(global, "searchButton", Wire(topics, "searchButton", "searchTopic").gameObject);
			Blanks.Set(global, "backButton", Wire(topics, "backButton", "reloadTopic").gameObject);
			var board = Blanks.Child(global.gameObject, "Board").gameObject;
			board.SetActive(false);
			Blanks.Set(global, "globalContentObject", board);
			Blanks.Set(global, "globalChatContentNode", Blanks.Child(board, "List/Content"));
			Blanks.Set(global, "messageInputField", Blanks.Add<InputField>(board, "MessageInputField"));
			Wire(board, "PostButton", "createNewMessage");
			Wire(board, "ReturnButton", "OnReturnTopTopic");
			Blanks.Set(global, "otherPlayerGlobalChatPrefab", other);
			Blanks.Set(global, "playerGlobalChatPrefab", own.gameObject);
			var clan = Frame<ClanChatPannelController>(panel, "clanChatPannelController", "ClanChat");
			Blanks.Set(clan, "chatContentNode", Blanks.Child(clan.gameObject, "List/Content"));
			Blanks.Set(clan, "messageInputField", Blanks.Add<InputField>(clan.gameObject, "MessageInputField"));
			Wire(clan.gameObject, "PostButton", "createNewMessage");
			Blanks.Set(clan, "otherPlayerClanChatPrefab", other);
			Blanks.Set(clan, "playerClanlChatPrefab", own.gameObject);
		}

		// a group of toggles, the first on (as a scene holds it: no call), each calling the owner's method with itself
		static void Toggles(Component owner, params (string name, string method)[] toggles)
		{
			var group = owner.gameObject.AddComponent<ToggleGroup>();
			foreach (var (name, method) in toggles)
			{
				var toggle = Blanks.Add<Toggle>(owner.gameObject, name);
				Blanks.Set(toggle, "m_Group", group);
				Blanks.Set(toggle, "m_IsOn", name == toggles[0].name);
				toggle.onValueChanged.AddPersistentCall(owner, method, toggle);
			}
		}

		// a button whose press calls the screen's method (as a scene's button names it)
		static Button Button(Component parent, string name, UnityEngine.Events.UnityAction click)
		{
			var b = Blanks.Add<Button>(parent.gameObject, name);
			b.onClick.AddListener(click);
			return b;
		}

		// a frame of the given kind where the field names only the base
		static T Frame<T>(Component owner, string field, string path) where T : Component
		{
			var frame = Blanks.Add<T>(owner.gameObject, path);
			Blanks.Set(owner, field, frame);
			return frame;
		}

		// a list's row template (m_ListUnit), inactive, holding the row's component and a button for each of its
		// methods (OnJoin: JoinButton, OnPermitButton: PermitButton)
		static T Row<T>(Component list, params string[] methods) where T : Component
		{
			var row = Blanks.Add<T>(list.gameObject, "ListUnit");
			foreach (string method in methods)
				Blanks.Add<Button>(row.gameObject, method.Substring(2).Replace("Button", "") + "Button").onClick.AddPersistentCall(row, method);
			row.gameObject.SetActive(false);
			Blanks.Set(list, "m_ListUnit", row.gameObject);
			return row;
		}

		// the room's parts below the blank rule's depth: the map pages (a grid that the map items go in, with
		// its page dots), the boost item list's buy window (with its detail window's parts), the character window;
		// the prefabs it makes its panel and wait window from, and the canvas (with its FundageRoot) they go in
		static void MatchingRoom(GameObject[] roots)
		{
			var ui = roots[3].GetComponent<CUIMatchingRoom>();
			// the sortie voices that it picks one of as the battle starts
			Blanks.Set(roots[1].GetComponent<CGameInfo_MatchingRoom>(), "sortieVoiceIDList", new System.Collections.Generic.List<int> { 1 });
			// the order of the characters it lists: the playable ones
			Blanks.Set(ui, "SortList", System.Enum.GetValues<ECharacter>().Where(c => c != ECharacter.Unknown && c != ECharacter.All).ToList());
			var map = ui.SelectMap = roots[2].GetComponent<CUIMR_SelectMap>();
			map.scrollRect = map.GetComponent<CustomForcusScrollRect>();
			map.Content = Blanks.Add<GridLayoutGroup>(map.scrollRect.gameObject, "Content");
			map.scrollRect.content = (RectTransform)map.Content.transform;
			map.paginatedSelect = Blanks.Add<PaginatedSelect>(map.gameObject, "Pages");
			map.paginatedSelect.dot = Blanks.Add<Image>(map.paginatedSelect.gameObject, "Dot").gameObject;
			ui.BoostItemListPanel = Blanks.Add<MatchingBoostItemList>(ui.gameObject, "BoostItemList");
			var buy = Blanks.Add<ShopBuyController>(ui.BoostItemListPanel.gameObject, "Buy");
			Blanks.Set(ui.BoostItemListPanel, "buyController", buy);
			ProductParts(Blanks.Child(buy.gameObject, "detailWin").gameObject, "Win", typeof(CUIShopProductDetailWeapon), typeof(CUIShopProductDetailMap), typeof(CUIShopProductDetailOther), typeof(CUIShopProductDetailChat), typeof(CUIShopProductDetailCostume));
			// the character window: a message window, its remove button and the template of its character items
			object chara = Part(Part(ui, "m_SubWindows"), "m_SelectCharaParts");
			Blanks.Set(chara, "m_Root", Blanks.Add<CUICmnMessageWin>(ui.gameObject, "SelectChara").gameObject);
			Blanks.Set(chara, "m_ScrollItemRemove", Blanks.Add<Button>(ui.gameObject, "SelectChara/Remove").gameObject);
			Blanks.Set(chara, "m_ScrollItemChara", Blanks.Add<CUIMatchingRoom_SelectCharaNode>(ui.gameObject, "SelectChara/List/Chara").gameObject);
			Blanks.Child(Blanks.Add<Canvas>(ui.gameObject, "Canvas").gameObject, "FundageRoot");
			Blanks.Set(ui, "m_FundatePanelPrefab", Resources.Load<GameObject>("FundagePanel"));
			Blanks.Set(ui, "m_CmnMatchingWinPrefab", Resources.Load<GameObject>("CmnMatchingWin"));
		}

		// a serialized part of the game's own class (a private nested one too), made when still null
		static object Part(object owner, string field)
		{
			var f = Blanks.Field(owner.GetType(), field);
			if (f.GetValue(owner) == null) f.SetValue(owner, System.Activator.CreateInstance(f.FieldType, true));
			return f.GetValue(owner);
		}
	}
}
