// The upgrade room's other buttons and the windows they open (repair, decompose, character upgrade), the gold shop's
// top window, the treasure list, the matching room's chat and boosts, with the rows and buttons that their scenes and
// prefabs wire in the inspector (persistent calls: copied with its row, a row's button passes the copy to the handler of
// the window above it).
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameRooms()
		{
			// the room's menu buttons
			Scene("UpgradeRoom", null, roots =>
			{
				foreach (var (name, method) in new[] { ("CharacterUpgrade", "OnClickCharacterUpGrade"), ("WeaponBreakUp", "OnClickWeaponBreakUp"), ("WeaponRepair", "OnClickWeaponRepair"), ("ChipCreate", "OnClickChipCreate") })
					Wire(roots[1], name, method);
			});
			// a weapon list: its scroll and a row template whose button passes the row to the window's OnClickWeaponList
			Blanks.Shape<SelectWeaponList>(l => Blanks.SetIfNull(l, "dataListController", RowList<SelectWeaponListController, SelectWeaponListNode>(l.gameObject, "OnClickWeaponList")));
			// a weapon category list: a button for all weapons and one for each type, passing its category to the window's
			// OnClickCategoryButton; the decompose panel's decompose button
			// a category list: in the clothes window a button for each position (OnClickPositionButton), else one for all weapons
			// and one for each weapon type (OnClickCategoryButton), each passing its category
			Blanks.Shape<CategoryObjectController>(c =>
			{
				var objects = new System.Collections.Generic.List<GameObject>();
				if (c.transform.parent != null && c.transform.parent.GetComponent<SelectClothesWindow>() != null)
					foreach (var position in new[] { EClothesPosition.AccessoryHead, EClothesPosition.AccessoryFace, EClothesPosition.Tops, EClothesPosition.Bottoms })
					{
						var category = Blanks.Add<SelectClothesCategoryList>(c.gameObject, "Category" + position);
						Blanks.Set(category, "position", position);
						Wire(category.gameObject.AddComponent<Button>(), "OnClickPositionButton", category);
						objects.Add(category.gameObject);
					}
				else
					foreach (EWeaponType type in System.Enum.GetValues(typeof(EWeaponType)))
					{
						var category = Blanks.Add<SelectWeaponCategoryList>(c.gameObject, "Category" + type);
						Blanks.Set(category, "type", type);
						Wire(category.gameObject.AddComponent<Button>(), "OnClickCategoryButton", category);
						objects.Add(category.gameObject);
					}
				Blanks.Set(c, "categoryObjectList", objects);
			});
			Blanks.Shape<WeaponDecomposeStatusPanel>(p => Blanks.Set(p, "m_DecomposeButton", Wire(Blanks.Add<TemplateButtonController>(p.gameObject, "DecomposeButton"), "OnClickDecomposeButton")));
			// the repair status panel's buttons, one set a repair state (ERepairState's order): repair for Medal or at once
			// for Gold; speed up; receive
			Blanks.Shape<WeaponRepairStatusPanel>(p =>
			{
				var states = new[] { "None", "Repairing", "Repaired" }.Select(s => Blanks.Child(p.gameObject, s).gameObject).ToArray();
				Blanks.Set(p, "SwitchButtonBase", states);
				Blanks.Set(p, "RepairButton", Wire(Blanks.Add<TemplateButtonController>(states[0], "RepairButton"), "OnClickRepairButton"));
				Wire(states[0], "ImmediateCompletionButton", "OnClickImmediateCompletionButton");
				Wire(states[1], "SpeedRepairButton", "OnClickSpeedRepairButton");
				Wire(states[2], "FinishRepairButton", "OnClickFinishRepairButton");
			});
			// the gold shop: its top window opens the gold list on entry; a category row a list (Gold, the passes)
			Scene("Shop_gold", new[] { "CGameInfo_ShopGold", "ShopGoldListPanel", "ShopTopWindow" }, roots =>
			{
				var top = roots[2].GetComponent<ShopTopWindow>();
				var pass = Blanks.Add<ShopPassListPanel>(roots[2], "PassListPanel");
				foreach (var (field, node) in new[] { ("weeklyNode", "Weekly"), ("monthlyNode", "Monthly") })
				{
					var n = Blanks.Add<ShopPassListNode>(pass.gameObject, node);
					Blanks.Set(n, "isWeekly", node == "Weekly");
					Blanks.Set(pass, field, n);
					Blanks.Set(n, "SaleButton", Wire(Blanks.Add<TemplateButtonController>(n.gameObject, "SaleButton"), "OnClickBuyPassButton", n));
				}
				var panels = new System.Collections.Generic.List<ShopTopWindow.ListPanelSet> { new ShopTopWindow.ListPanelSet { category = ShopTopWindow.ShopCategory.Gold, ShopListPanel = roots[1].GetComponent<ShopGoldListPanel>() },
					new ShopTopWindow.ListPanelSet { category = ShopTopWindow.ShopCategory.Ticket, ShopListPanel = pass } };
				Blanks.Set(top, "shopPanelList", panels);
				var list = Blanks.Add<ShopCategoryList>(roots[2], "CategoryList");
				Blanks.Set(top, "categoryList", list);
				Blanks.Set(list, "nodeList", new[] { ShopTopWindow.ShopCategory.Gold, ShopTopWindow.ShopCategory.Ticket }.Select(category => CategoryRow(list, category)).ToList());
			});
			// the treasure list: the popup that home opens, and the scene's (DebugHome's treasure box)
			Prefab("Prefabs/UI/OutGame/TreasureOpenWindow", new[] { "TreasureBoxList" }, root => TreasureList(root.GetComponent<TreasureBoxList>()));
			Scene("TreasureBox", null, roots => TreasureList(roots[1].GetComponent<TreasureBoxList>()));
			// the treasure windows' buttons: a box's open, speed-open, receive, close and delete (in the order of its button sets),
			// the gold open's OK, shop and cancel
			Blanks.Shape<TreasureBoxOpenWin>(w =>
			{
				var sets = System.Enum.GetNames(typeof(TreasureBoxOpenWin.OpenTreasureType)).Select(t => Blanks.Child(w.gameObject, t).gameObject).ToArray();
				Blanks.Set(w, "ButtonSet", sets);
				foreach (var set in sets) Wire(set, "CloseButton", "OnClickTreasureBoxOpenWinCloseButton");
				foreach (int i in new[] { 0, 3 })
				{
					Wire(sets[i], "OpenStartButton", "OnClickOpenStartButton");
					Wire(sets[i], "SpeedOpenButton", "OnClickSpeedOpenButton");
				}
				Wire(sets[4], "RecieveButton", "OnClickRecieveButton");
				foreach (int i in new[] { 1, 5 }) Wire(sets[i], "DeleteButton", "OnClickDeleteButton");
			});
			Blanks.Shape<TreasureGoldOpenWindow>(w =>
			{
				Wire(Blanks.Child(w.gameObject, "OKObject").gameObject, "OKButton", "OnClickOKButton");
				Blanks.Set(w, "GoShopButton", Wire(w.gameObject, "GoShopButton", "OnClickShopButton"));
				Blanks.Set(w, "CancelButton", Wire(Blanks.Add<TemplateButtonController>(w.gameObject, "CancelButton"), "OnClickCloseButton"));
			});
			// the weapon page's bullet icon for each weapon type (the art is left out)
			Blanks.Shape<CUI_NewCharacterCustom_MenuWeapon>(m => Blanks.Set(m, "m_BulletsSprite", new Sprite[9]));
			// the character custom's weapon select window (a slot opens it): its status panel equips or removes the picked weapon;
			// the upgrade windows' status panels have neither button
			Prefab("Prefabs/UI/OutGame/SelectWeaponWindowNew", new[] { "SelectWeaponWindow" }, root => root.AddComponent<RectTransform>());
			Blanks.Shape<SelectWeaponStatusPanel>(p =>
			{
				if (p.gameObject.GetComponentInParent(typeof(SelectWeaponWindow), true) == null) { Blanks.Keep(p, "equipButton", "removeButton"); return; }
				Blanks.SetIfNull(p, "equipButton", Wire(Blanks.Add<TemplateButtonController>(p.gameObject, "equipButton"), "OnClickEquipButton"));
				Blanks.SetIfNull(p, "removeButton", Wire(Blanks.Add<TemplateButtonController>(p.gameObject, "removeButton"), "OnClickRemoveWeapon"));
			});
			// the clothes window that the custom's clothes button opens: its list's rows, equip and remove
			Scene("CharacterCustom", null, roots =>
			{
				Wire(roots[0], "SelectClothes", "OnClick_SelectClothes");
				Wire(roots[0], "SelectChat", "OnClick_SelectChat");
				Wire(roots[0], "SelectCharacter", "OnClick_SelectCharacter");
			});
			// the character select that the custom's character button opens: a page a character in a scroll, copied from its
			// item (whose button, like the window's decide, unlock and arrows, its code wires)
			Prefab("Prefabs/UI/OutGame/SelectCharacterWindow", new[] { "SelectCharacterManager" }, root =>
			{
				root.AddComponent<RectTransform>();
				var manager = root.GetComponent<SelectCharacterManager>();
				PageScroll(manager, Blanks.Add<UnityEngine.UI.CustomForcusScrollRect>(root, "Scroll"), new Vector2(400, 600));
				var item = Blanks.Add<CharaScrollItem>(root, "CharaItem");
				item.gameObject.SetActive(false);
				Blanks.Set(manager, "baseItem", item.gameObject);
			});
			// the chat window that the custom's chat button opens: its three slots and its list's rows (a row equips its chat
			// in the picked slot, or buys it; its play button plays the voice)
			Prefab("Prefabs/UI/OutGame/SelectChatWindow", new[] { "SelectChatWindow" }, root =>
			{
				root.AddComponent<RectTransform>();
				var slots = new System.Collections.Generic.List<SelectChatListNode>();
				for (int i = 0; i < 3; i++)
				{
					var slot = Blanks.Add<SelectChatListNode>(root, "Slot" + i);
					Wire(slot.gameObject.AddComponent<Button>(), "OnClickSlotButton", slot);
					slots.Add(slot);
				}
				Blanks.Set(root.GetComponent<SelectChatWindow>(), "slotList", slots);
			});
			Blanks.Shape<SelectChatList>(l => Blanks.Set(l, "dataListController", RowList<SelectChatListController, SelectChatListNode>(l.gameObject, "OnClickChatNodeButton",
				row => Blanks.Set(row, "PlayButton", Wire(row.gameObject, "PlayButton", "OnClickVoicePlayButton", row)))));
			Prefab("Prefabs/UI/OutGame/SelectClothesWindow", new[] { "SelectClothesWindow" }, root =>
			{
				root.AddComponent<RectTransform>();
				Blanks.Set(root.GetComponent<SelectClothesWindow>(), "EquipButton", Wire(root, "EquipButton", "OnClickEquipButton"));
				Blanks.Set(root.GetComponent<SelectClothesWindow>(), "RemoveButton", Wire(root, "RemoveButton", "OnClickRemoveButton"));
			});
			Blanks.Shape<SelectClothesList>(l => Blanks.SetIfNull(l, "dataListController", RowList<SelectClothesListController, SelectClothesListNode>(l.gameObject, "OnClickClothesList")));
			// each item box page's category strip moves on and back
			Blanks.Shape<CUI_NewItemBoxWeapon>(CategoryArrows);
			Blanks.Shape<CUI_NewItemBoxCostume>(CategoryArrows);
			Blanks.Shape<CUI_NewItemBoxBaseMap>(CategoryArrows);
			Blanks.Shape<CUI_NewItemBoxMaterial>(CategoryArrows);
			Blanks.Shape<CUI_NewItemBoxRadioChat>(CategoryArrows);
			// a matching room's chat window (its input, the first row of its log, its close and send buttons, which the room's
			// chat buttons are) and the button that opens it; the boost slots (a slot a carried item), each opening the boost
			// list on it, and the list's rows, whose button sets the row's item in the slot and whose buy button buys it
			foreach (string room in new[] { "Matching", "MatchingScene", "Matching_CreateParty" })
				Scene(room, null, roots =>
				{
					var ui = roots[3].GetComponent<CUIMatchingRoom>();
					var chat = ui.m_UIChatWindow = Blanks.Add<CUIMR_ChatWindow>(ui.gameObject, "ChatWindow");
					Blanks.Add<Button>(ui.gameObject, "ChatButton").onClick.AddListener(() => chat.Open());
					var buttons = new CUIMR_ChatWindow.Buttons { m_Close = Blanks.Add<Button>(chat.gameObject, "Close"), m_Send = Blanks.Add<Button>(chat.gameObject, "Send") };
					Blanks.Set(chat, "m_Buttons", buttons);
					Blanks.Set(Part(ui, "m_Buttons"), "m_Chat", buttons);
					Blanks.Set(chat, "m_FirstListItem", new CUIMR_ChatWindow.LogListItem { m_Root = Blanks.Add<CUIListItem_ChatLog>(chat.gameObject, "Log/Item").gameObject });
					ui.BoostSelectSlots = new System.Collections.Generic.List<CUIBoostSelectSlot>();
					for (int i = 0; i < 3; i++)
					{
						var slot = Blanks.Add<CUIBoostSelectSlot>(ui.gameObject, "BoostSlot" + i);
						slot.gameObject.AddComponent<Button>().onClick.AddPersistentCall(ui, "OnClickBoostItemList", i);
						ui.BoostSelectSlots.Add(slot);
					}
					var list = Blanks.Add<MatchingBoostItemList>(ui.gameObject, "BoostItemList");
					Blanks.Set(list, "listController", RowList<MatchingBoostItemListController, MatchingBoostItemListNode>(list.gameObject, "OnClickSetBoostItemList", row =>
					{
						Blanks.Set(row, "SelectButton", row.transform.Find("Button").GetComponent<Button>());
						Blanks.Set(row, "BuyButton", Wire(row.gameObject, "BuyButton", "OnClickBuyItemButton", row));
					}));
					list.gameObject.SetActive(false);
				});
			// the age window's decide and close buttons
			Blanks.Shape<ShopGoldAgeCheckWindow>(w =>
			{
				Wire(w.gameObject, "DecideButton", "OnClickDecideButton");
				Wire(w.gameObject, "CloseButton", "OnClickCloseButton");
			});
		}

		// a button at path under parent whose persistent call (as a scene or prefab serializes it) goes to the nearest object
		// above that has the handler, with the argument (the row it is on); a copied row's call passes the copy
		static Button Wire(GameObject parent, string path, string method, Object argument = null) => Wire(Blanks.Add<Button>(parent, path), method, argument);

		static T Wire<T>(T button, string method, Object argument = null) where T : Button
		{
			for (var t = button.transform; t != null; t = t.parent)
				foreach (var c in t.GetComponents<MonoBehaviour>())
					if (c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public) != null)
					{
						button.onClick.AddPersistentCall(c, method, argument == null ? new object[0] : new object[] { argument });
						return button;
					}
			Debug.LogWarning("host: no " + method + " above " + button.name + ": its button calls nothing");
			return button;
		}

		// a list in a scroll view under parent, with its row template, whose button passes the row to method of the window above
		// (no button where method is null; more sets what else the row holds)
		static TList RowList<TList, TRow>(GameObject parent, string method, System.Action<TRow> more = null) where TList : Component where TRow : Component
		{
			var list = Blanks.Add<TList>(ScrollView(parent, "List"), "Content");
			var row = Blanks.Add<TRow>(list.gameObject, "Item");
			if (method != null) Wire(row.gameObject, "Button", method, row);
			more?.Invoke(row);
			Blanks.Fill(row.gameObject);
			list.GetComponent<InfiniteScroll>().itemBase = (RectTransform)row.transform;
			return list;
		}

		// a scroll a page a cell (the cell's size), its content a grid, as the page's owner holds them (scroll, content)
		static void PageScroll(Component owner, CustomForcusScrollRect scroll, Vector2 cell)
		{
			var grid = Blanks.Add<GridLayoutGroup>(scroll.gameObject, "Content");
			grid.cellSize = cell;
			scroll.content = (RectTransform)grid.transform;
			Blanks.Set(owner, "scroll", scroll);
			Blanks.Set(owner, "content", grid.gameObject);
		}

		// the treasure list's four box slots: each frame of a box's state with its button (open, speed-open, receive)
		static void TreasureList(TreasureBoxList list)
		{
			Blanks.SetIfNull(list, "treasureOpenWindowController", Blanks.Add<TreasureOpenWindowController>(list.gameObject, "OpenWindow"));
			var nodes = new System.Collections.Generic.List<TreasureBoxNode>();
			for (int i = 0; i < 4; i++)
			{
				var node = Blanks.Add<TreasureBoxNode>(list.gameObject, "Box" + i);
				Blanks.Set(node, "NormalOpenButton", Wire(Blanks.Add<TemplateButtonController>(node.gameObject, "UnopenedFrame/OpenButton"), "OpenTreasureBox", node));
				Wire(node.gameObject, "UnopenedFrame/SpeedOpenButton", "OpenTreasureBoxImmediately", node);
				Wire(node.gameObject, "OpeningFrame/SpeedOpenButton", "OpenTreasureBoxImmediately", node);
				Wire(node.gameObject, "OpenedFrame/ReceiveButton", "ReceiveTreasureBox", node);
				nodes.Add(node);
			}
			Blanks.Set(list, "nodeList", nodes);
		}

		static void CategoryArrows(Component page)
		{
			Wire(page.gameObject, "NextCategoryButton", "OnClick_MoveNextCategory");
			Wire(page.gameObject, "PrevCategoryButton", "OnClick_MovePrevCategory");
		}
	}
}
