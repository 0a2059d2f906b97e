// The table's home and the screens of its shop and box menus: what their code needs beyond blanks (scroll views with
// their row templates, tabs, objects found by name).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameHome()
		{
			Prefab("Prefabs/UI/Common/GoldListPanel", new[] { "ShopGoldListPanel" });
			Prefab("Prefabs/UI/Tutorial/VideoManagerWindow", new[] { "MoviePlayWindow" });
			Prefab("Prefabs/UI/OutGame/TutorialSelectWeaponWindow", new[] { "TutorialSelectWeaponWindow" });
			// the first-view guide that a screen shows a player who has not seen it
			Prefab("Prefabs/UI/Tutorial/Tutorial_AdvCanvas", new[] { "CUITutorialAdventure+CUIAdventure" });
			// home shows the played character as an event pawn, its clothes as meshes of the same kind
			foreach (var so in Resources.LoadAll<CSO_CharacterDef>("ScriptableObjects/CharaDef"))
				Prefab(so.m_Def.eventModelResPath, new[] { "CEventPlayerPawn+CNetworkView" }, root => root.AddComponent<PhotonView>());
			foreach (var so in Resources.LoadAll<CSO_ClothesDef>("ScriptableObjects/ClothesDef"))
				Prefab(so.m_Def.eventModelResPath, new string[0]);
			// a scroll controller measures the Mask above it
			Blanks.Shape<ShopGoldListPanel>(p =>
			{
				var list = Blanks.Add<ShopGoldListController>(ScrollView(p.gameObject, "List"), "Content");
				Blanks.SetIfNull(p, "listController", list);
				// the row template: made after the rule's pass over the panel, so its texts are set here
				if (list.GetComponent<InfiniteScroll>().itemBase != null) return;
				var node = Blanks.Add<ShopGoldListNode>(list.gameObject, "Item");
				foreach (string f in new[] { "Name", "ValueText", "DescriptionText" }) Blanks.Set(node, f, Blanks.Add<Text>(node.gameObject, f));
				Blanks.Set(node, "Icon", Blanks.Add<Image>(node.gameObject, "Icon"));
				Wire(node.gameObject, "BuyButton", "OnClickGoldBuyButton", node);
				list.GetComponent<InfiniteScroll>().itemBase = (RectTransform)node.transform;
			});
			Blanks.Shape<RankRankingManager>(m => Blanks.SetIfNull(m, "listController", Blanks.Add<RankRankingEntryListController>(ScrollView(m.gameObject, "List"), "Content")));

			// the battle-royal matching, a sub scene over home: its matching and its UI's ready and cancel buttons
			Scene("BattleRoyalMatching", new[] { "CBattleRoyalMatching+CUIBattleRoyalMatching+HomeSubScene" }, roots =>
			{
				var ui = roots[0].GetComponent<CUIBattleRoyalMatching>();
				roots[0].GetComponent<CBattleRoyalMatching>().UI = ui;
				Blanks.Set(roots[0].GetComponent<HomeSubScene>(), "SceneRoot", roots[0]);
				ui.Buttons = new CUIBattleRoyalMatching.MyButtons { Ready = Blanks.Add<Button>(roots[0], "Ready"), CancelMatching = Blanks.Add<TemplateButtonController>(roots[0], "CancelMatching") };
			});
			// home's canvas holds the funds panel that the home's sync refreshes (Main_Canvas/FundagePanel)
			Scene("home", null, roots =>
			{
				var home = roots[1].GetComponent<CUIHome>();
				MainCanvas(roots[1]);
				HomeButtons(home, roots[2].GetComponent<HomeSceneManager>());
				Blanks.Set(roots[0].GetComponent<CGameInfo_Home>(), "m_Home", home);
				Blanks.Set(roots[2].GetComponent<HomeSceneManager>(), "m_Home", home);
				Blanks.Set(roots[2].GetComponent<HomeSceneManager>(), "home", home);
				// home dozes after a while without input; a tap on its wake panel wakes it
				var sleep = Blanks.Add<HomeSceneSleepController>(roots[2], "SleepController");
				var wake = Blanks.Add<Button>(sleep.gameObject, "ForceWakePanel");
				wake.onClick.AddListener(sleep.Wake);
				wake.gameObject.SetActive(false);
				Blanks.Set(sleep, "ForceWakePanelRoot", wake.gameObject);
			});
			// the gacha, a sub scene over home: its canvas executes a drawing (CGameInfo_Gacha finds it by name)
			Scene("Gacha_Simple", new[] { "CGacha_Root+CGacha_Execute+HomeSubScene" }, roots =>
			{
				roots[0].name = "Main_Canvas";
				Blanks.Set(roots[0].GetComponent<HomeSubScene>(), "SceneRoot", roots[0]);
			});
			Scene("ReceivingBox", null, roots =>
			{
				var ui = roots[1].GetComponent<CUIReceivingBox>();
				Blanks.Set(ui, "m_BoxScrollEx", ScrollEx<CUIReceivingBoxScrollExItemView, CUIListItem_ReceivingData>(roots[1], "Box", ui, false));
				Blanks.Set(ui, "m_LogScrollEx", ScrollEx<CUIReceivingBoxScrollEx_GetLogItemView, CUIListItem_ReceivingLogData>(roots[1], "Log", ui, false));
			});
			// the detail page is on the history's own object; a tab a kind of history, in the order of ETabTypes
			Scene("Purchase_history", new[] { "CGameInfo_PurchaseHistory", "CUIPurchaseHistory+CUIPurchaseHistoryDetail" }, roots =>
			{
				var detail = roots[1].GetComponent<CUIPurchaseHistoryDetail>();
				var tabs = Blanks.Field(typeof(CUIPurchaseHistoryDetail), "m_TabList").GetValue(detail) as System.Collections.Generic.List<CUIPurchaseHistoryDetail.CTab>;
				foreach (CUIPurchaseHistoryDetail.ETabTypes kind in System.Enum.GetValues(typeof(CUIPurchaseHistoryDetail.ETabTypes)))
				{
					var tab = Tab<CUIPurchaseHistoryDetail.CTab>(roots[1], "Tab" + kind);
					Blanks.Set(tab, "m_NoneItemText", Blanks.Child(tab.m_TabButton.transform.parent.gameObject, "None").gameObject);
					Blanks.Set(tab, "m_Kind", kind);
					ScrollEx<CUIPurchaseHistoryDetailScrollExItemView, CUIPurchaseHistoryDetailItem>(tab.m_Page, "Scroll", detail, true).GetComponent<CUIPurchaseHistoryDetailScrollExItemView>().Kind = kind;
					tabs.Add(tab);
				}
			});
			// the shop's tabs in the order of ETabTypes; each page but the recommendations' a column of its item type with
			// its list (a product node with a button), the clothes page with a tab for each position
			Scene("ShopDev", null, roots =>
			{
				Blanks.Set(roots[0].GetComponent<CGameInfo_Shop>(), "m_UIFundagePanel", MainCanvas(roots[2]));
				var tabs = Blanks.Field(typeof(CUIShopManager), "m_TabList").GetValue(roots[2].GetComponent<CUIShopManager>()) as System.Collections.Generic.List<CUIShopManager.CTab>;
				foreach (CUIShopManager.ETabTypes kind in System.Enum.GetValues(typeof(CUIShopManager.ETabTypes)))
					tabs.Add(Tab<CUIShopManager.CTab>(roots[2], "Tab" + kind));
				foreach (var (kind, type) in new[] { (CUIShopManager.ETabTypes.WEAPON, EShopItemType.Weapon), (CUIShopManager.ETabTypes.CLOTHES, EShopItemType.Clothes),
					(CUIShopManager.ETabTypes.BASEMAP, EShopItemType.BaseMap), (CUIShopManager.ETabTypes.BOOSTITEM, EShopItemType.BoostItem), (CUIShopManager.ETabTypes.LIMITINCREASER, EShopItemType.LimitIncreaser) })
				{
					GameObject page = tabs[(int)kind].m_Page;
					AUIShopColumnBase column = type == EShopItemType.Clothes ? page.AddComponent<CUIShopColumnClothes>() : page.AddComponent<CUIShopColumnProduct>();
					Blanks.Set(column, "m_ItemType", type);
					var list = Blanks.Add<CUIShopScrollController>(ScrollView(page, "List"), "Content");
					var item = Blanks.Add<CUIShopScrollNode>(list.gameObject, "Item");
					item.gameObject.AddComponent<Button>();
					ProductParts(item.gameObject, "Base", typeof(CUIShopProductNodeWeapon), typeof(CUIShopProductNodeMap), typeof(CUIShopProductNodeOther), typeof(CUIShopProductNodeEvent), null);
					list.GetComponent<InfiniteScroll>().itemBase = (RectTransform)item.transform;
					Blanks.Set(column, "m_ScrollController", list);
				}
				ProductParts(Blanks.Child(roots[2], "ProductDetailWin").gameObject, "Win", typeof(CUIShopProductDetailWeapon), typeof(CUIShopProductDetailMap), typeof(CUIShopProductDetailOther), typeof(CUIShopProductDetailChat), typeof(CUIShopProductDetailCostume));
				var positions = Blanks.Field(typeof(CUIShopColumnClothes), "m_PositionTabList").GetValue(tabs[(int)CUIShopManager.ETabTypes.CLOTHES].m_Page.GetComponent<CUIShopColumnClothes>()) as System.Collections.Generic.List<CUI_NewItemBox.CTabBasic>;
				foreach (CUIShopColumnClothes.ShopClothePosition position in System.Enum.GetValues(typeof(CUIShopColumnClothes.ShopClothePosition)))
				{
					var tab = Tab<CUI_NewItemBox.CTabBasic>(tabs[(int)CUIShopManager.ETabTypes.CLOTHES].m_Page, "Tab" + position);
					tab.m_Page = null;
					positions.Add(tab);
				}
			});
			Blanks.Shape<AUIItemList_Shop>(OnOffTabs);
		}

		// a product node's or the detail window's parts, one for each kind of product, under the names of their fields
		static void ProductParts(GameObject parent, string suffix, System.Type weapon, System.Type map, System.Type other, System.Type last, System.Type costume)
		{
			Blanks.Child(parent, "weapon" + suffix).gameObject.AddComponent(weapon);
			Blanks.Child(parent, "map" + suffix).gameObject.AddComponent(map);
			Blanks.Child(parent, "other" + suffix).gameObject.AddComponent(other);
			Blanks.Child(parent, (costume == null ? "event" : "chat") + suffix).gameObject.AddComponent(last);
			if (costume != null) Blanks.Child(parent, "costume" + suffix).gameObject.AddComponent(costume);
		}

		// home's buttons: the main and side menus' and the sub menu's each load their screen (the side menu's parts
		// each under its own child); Information has its code's own listener
		static void HomeButtons(CUIHome home, HomeSceneManager manager)
		{
			const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
			object Part(object o, string field)
			{
				var f = Blanks.Field(o.GetType(), field);
				var part = System.Activator.CreateInstance(f.FieldType, true);
				f.SetValue(o, part);
				return part;
			}
			object buttons = Part(home, "m_Buttons"), main = Part(buttons, "m_MainMenu"), side = Part(buttons, "m_SideMenu");
			foreach (var (name, scene) in new[] { ("Matching", "Matching"), ("Clan", "Clan") })
				Blanks.Set(main, "m_" + name, SceneButton(home.gameObject, "MainMenu/" + name, scene));
			// the story select and the upgrade room open over home, whose state machine their windows step
			Blanks.Set(main, "m_Story", SubSceneButton(home.gameObject, "MainMenu/Story", "StorySelect"));
			Blanks.Set(main, "m_WeaponUpgrade", SubSceneButton(home.gameObject, "MainMenu/WeaponUpgrade", "UpgradeRoom"));
			// the story button also sets the matching type of the co-op rooms that the stories lead to
			home.transform.Find("MainMenu/Story").gameObject.AddComponent<InGameSettingButton>().matchingType = EMultiPlayMode.CoopStory;
			// and Matching the quick matching type, whose failed random join makes the room
			home.transform.Find("MainMenu/Matching").gameObject.AddComponent<InGameSettingButton>().matchingType = EMultiPlayMode.Quick;
			// the battle-royal button (its animator takes the schedule's MatchingEnabled) opens, while a battle
			// schedule is open, the battle-royal matching over home
			var royal = Blanks.Add<Button>(home.gameObject, "MainMenu/BattleRoyal").gameObject;
			Blanks.Set(manager, "BattleRoyalButtonAnimator", royal.AddComponent<Animator>());
			var rt = royal.AddComponent<HomeSceneRTBattleUIStatusButton>();
			Blanks.Set(rt, "targetScene", "BattleRoyalMatching");
			Blanks.Set(rt, "scceneTitle", "");
			var royalState = new HomeSceneState();
			royalState.SetShowComponentList(HomeSceneComponent.HeaderTitle);
			Blanks.Set(rt, "_state", royalState);
			// Equip opens the character custom over home, and Mission the missions
			Blanks.Set(main, "m_Equip", SubSceneButton(home.gameObject, "MainMenu/Equip", "CharacterCustom"));
			foreach (var (name, scene) in new[] { ("Mission", "Mission_d"), ("Coop", "Cooperation"), ("Information", null), ("ReceivingBox", "ReceivingBox") })
				Blanks.Set(Part(side, "m_" + name), "m_Button", name == "Mission" ? SubSceneButton(home.gameObject, "SideMenu/" + name, scene) : SceneButton(home.gameObject, "SideMenu/" + name, scene));
			// TreasureBox opens the treasure list over home, in the state that the opened-box notice gives it
			var treasure = Blanks.Add<Button>(home.gameObject, "SideMenu/TreasureBox");
			treasure.onClick.AddPersistentCall(manager, "OpenTreasurePopup");
			var treasureState = new HomeSceneState { characterVisible = false };
			foreach (var c in new[] { HomeSceneComponent.HeaderTitle, HomeSceneComponent.TopRight, HomeSceneComponent.HomeButton }) treasureState.SetShowComponentList(c);
			Blanks.Set(treasure.gameObject.AddComponent<HomeSceneUIStatusButton>(), "_state", treasureState);
			Blanks.Set(Part(side, "m_TreasureBox"), "m_Button", treasure);
			var menu = Blanks.Child(home.gameObject, "MenuPanel").gameObject;
			Blanks.Set(manager, "menuPanel", menu);
			foreach (var (name, scene) in new[] { ("Shop", "ShopDev"), ("PartyList", "PartyList"), ("MyPage", "mypage"), ("ItemBox", "ItemBox"), ("Option", "Option"), ("PurchaseHistory", "Purchase_history"), ("DataConvert", "DataConvert") })
				SceneButton(menu, name, scene);
			// the gacha over home (its draw changes home's state)
			SubSceneButton(menu, "Gacha", "Gacha_Simple");
			menu.SetActive(false);
		}

		// a button that loads its scene in place of home (HomeSceneAddSceneButton), or a plain one
		static UnityEngine.UI.Button SceneButton(GameObject parent, string path, string scene)
		{
			var b = Blanks.Add<Button>(parent, path);
			if (scene != null)
			{
				var load = b.gameObject.AddComponent<HomeSceneAddSceneButton>();
				Blanks.Set(load, "targetScene", scene);
				Blanks.Set(load, "title", "");
				Blanks.Set(load, "useAdditive", false);
			}
			return b;
		}

		// a button that loads its scene over home, in a state that shows the home button
		static UnityEngine.UI.Button SubSceneButton(GameObject parent, string path, string scene)
		{
			var b = SceneButton(parent, path, scene);
			Blanks.Set(b.GetComponent<HomeSceneAddSceneButton>(), "useAdditive", true);
			var state = new HomeSceneState();
			state.SetShowComponentList(HomeSceneComponent.HeaderTitle);
			state.SetShowComponentList(HomeSceneComponent.HomeButton);
			Blanks.Set(b.gameObject.AddComponent<HomeSceneUIStatusButton>(), "_state", state);
			return b;
		}

		// a screen's canvas, found by name, with the funds panel that a purchase refreshes
		static CUIFundagePanel MainCanvas(GameObject root)
		{
			root.name = "Main_Canvas";
			return Blanks.Add<CUIFundagePanel>(root, "FundagePanel");
		}

		// a tab: its button, the On and Off looks and its page
		static T Tab<T>(GameObject parent, string name) where T : CUI_NewItemBox.CTabBasic, new()
		{
			GameObject go = Blanks.Child(parent, name).gameObject;
			return new T { m_TabButton = Blanks.Add<Button>(go, "Button"), m_On = Blanks.Child(go, "On").gameObject, m_Off = Blanks.Child(go, "Off").gameObject, m_Page = Blanks.Child(go, "Page").gameObject };
		}

		// the tab buttons (m_Tab...Button) of an item list: CUIItemList_ButtonOnOffController finds their On and Off
		// images, Text and im_tab by name
		static void OnOffTabs(Component list)
		{
			for (var t = list.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					if (f.FieldType == typeof(Button) && f.Name.StartsWith("m_Tab") && f.GetValue(list) == null)
					{
						var b = Blanks.Add<Button>(list.gameObject, f.Name.Substring(2));
						foreach (string image in new[] { "On", "Off", "im_tab" }) Blanks.Add<Image>(b.gameObject, image);
						Blanks.Add<Text>(b.gameObject, "Text");
						f.SetValue(list, b);
					}
		}

		// a scroll view: a ScrollRect with its Mask
		static GameObject ScrollView(GameObject parent, string name)
		{
			var go = Blanks.Add<ScrollRect>(parent, name).gameObject;
			go.AddComponent<Mask>();
			return go;
		}

		// a CScrollEx in a scroll view (disabled where its screen enables it) with its item view and its row template;
		// the view and rows that name their screen (m_UI) hold it
		static CScrollEx ScrollEx<TView, TRow>(GameObject parent, string name, Component ui, bool enabled) where TView : Component where TRow : Component
		{
			var scroll = Blanks.Add<CScrollEx>(ScrollView(parent, name), "Content");
			scroll.enabled = enabled;
			var view = scroll.gameObject.AddComponent<TView>();
			var row = Blanks.Add<TRow>(scroll.gameObject, "Item");
			foreach (Component c in new Component[] { view, row })
				for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					t.GetField("m_UI", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)?.SetValue(c, ui);
			Blanks.Set(scroll, "m_ScrollItemBase", row.GetComponent<RectTransform>());
			return scroll;
		}
	}
}
