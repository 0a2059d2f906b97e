// The table's tool screens: options, treasure box, the upgrade room and its screens, item box, character custom,
// data transfer, and DebugHome's tools. What the code needs beyond the blank rule: the objects it finds on its
// own roots or under a scroll view, the item templates it copies, and the blanks deeper than the rule goes.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameTools()
		{
			// the treasure list on its own root; its open windows sit near enough to the root that the rule fills them
			Scene("TreasureBox", null, roots =>
			{
				var list = roots[1].GetComponent<TreasureBoxList>();
				Blanks.Set(roots[0].GetComponent<CGameInfo_TreasureBox>(), "m_TreasureBoxList", list);
				Blanks.Set(list, "treasureOpenWindowController", Blanks.Add<TreasureOpenWindowController>(roots[1], "OpenWindow"));
			});
			// the reinforce window's first child is its confirm dialogue
			Blanks.Shape<CharaReinforceWindow>(w => Blanks.SetIfNull(w, "upgradeConfirmWindow", Blanks.Child(w.gameObject, "ConfirmWindow/Dialogue").parent.gameObject));
			// each list copies its item
			Scene("CharaAnimCheck", null, roots =>
			{
				foreach (string f in new[] { "m_UICharacterList", "m_UIPCCharacterList", "m_UIExpressionList", "m_UIPostureList", "m_UIPCPostureList" })
					AnimCheckList(roots[0].GetComponent<CUICharaAnimCheck>(), f);
			});
			// the EVC test's lists (a weapon list for each weapon type, in the type's order), its change buttons (a weapon
			// list's passes its index) and exit
			Scene("EvcCustomTest", null, roots =>
			{
				var ui = roots[1].GetComponent<CUIEvcCustomTest>();
				foreach (string f in new[] { "m_UICharacterList", "m_UIClothesList" })
					AnimCheckList(ui, f);
				var info = roots[0].GetComponent<CGameInfo_EvcCustomTest>();
				Blanks.Add<Button>(roots[1], "CharacterChange").onClick.AddListener(info.OnCharacterChangeButtonClick);
				var weapons = new System.Collections.Generic.List<CUIItemList_CharaAnimCheck>();
				for (int i = 0; i < (int)EWeaponType.SubmachineGun; i++)
				{
					int index = i;
					var list = Blanks.Add<CUIItemList_CharaAnimCheck>(roots[1], "UIWeaponList" + (EWeaponType)(i + 1));
					Blanks.Set(list, "m_ItemPrefab", Blanks.Add<CUIListItem_CharaAnimCheck>(list.gameObject, "Item").gameObject);
					weapons.Add(list);
					Blanks.Add<Button>(roots[1], "WeaponChange" + (EWeaponType)(i + 1)).onClick.AddListener(() => info.OnWeaponChangeButtonClick(index));
				}
				Blanks.Set(ui, "m_UIWeaponList", weapons);
				Blanks.Set(ui, "m_WeaponListRoot", weapons.Select(l => l.gameObject).ToList());
				Blanks.Add<Button>(roots[1], "ClothesChange").onClick.AddListener(info.OnClothesChangeButtonClick);
				Blanks.Add<Button>(roots[1], "Exit").onClick.AddListener(info.OnExitButtonClick);
			});
			// the camera is on the viewer's object; the model's head is the bone it follows
			Scene("characterView", null, roots =>
			{
				roots[1].AddComponent<Camera>();
				var model = Blanks.Add<Animator>(roots[1], "Model");
				Blanks.Child(model.gameObject, "Head", false);
				roots[1].GetComponent<CCharacterViewCamera>().m_anime = model;
			});
			// one root; the cue list's scroll, whose row holds a cue button that passes its row (one column, as the display
			// mode's one toggle says), the volume sliders with their value and mute texts and mute buttons, the 3D position
			// window's two sliders (each with its value text), the display mode toggles with one on; the all-stop, sort order,
			// volume and 3D option buttons and the exit
			Scene("SoundTest", new[] { "CGameInfo_SoundTest+CUISoundTest" }, roots =>
			{
				GameObject go = roots[0];
				var ui = go.GetComponent<CUISoundTest>();
				var info = go.GetComponent<CGameInfo_SoundTest>();
				Blanks.Set(info, "m_UI", ui);
				Blanks.Add<Camera>(go, "Camera").gameObject.tag = "MainCamera";
				var scroll = Blanks.Add<CScrollEx>(go, "Scroll/Content");
				var row = Blanks.Add<CSoundTest_ScrollItemWideUseMng>(scroll.gameObject, "Item");
				var wide = Blanks.Add<CSoundTest_ScrollItemWideUse>(row.gameObject, "Wide1");
				var cue = Blanks.Add<CSoundTest_ScrollItem>(wide.gameObject, "Cue");
				cue.gameObject.AddComponent<Button>().onClick.AddPersistentCall(ui, "OnPress_CueButton", cue);
				wide.itemList.Add(cue);
				row.list.Add(wide);
				Blanks.Set(scroll, "m_ScrollItemBase", row.transform);
				var parents = new GameObject[3];
				for (int i = 0; i < 3; i++)
				{
					var slider = Blanks.Add<Slider>(go, "Volumes/Vol" + i + "/Slider");
					parents[i] = slider.transform.parent.gameObject;
					Blanks.Add<Text>(parents[i], "Text_Value");
					Blanks.Add<Text>(parents[i], "Text_Mute");
					slider.onValueChanged.AddListener(_ => ui.OnValueChange_Slider(slider));
					Blanks.Add<Button>(parents[i], "Mute").onClick.AddListener(() => ui.OnPress_MuteButton(slider));
				}
				Blanks.Set(ui, "m_sliderParentList", parents);
				foreach (var dir in new[] { Slider.Direction.LeftToRight, Slider.Direction.BottomToTop })
				{
					var s = Blanks.Add<Slider>(go, "3d/" + dir);
					s.direction = dir;
					Blanks.Add<Image>(s.gameObject, "Handle");
					Blanks.Add<Text>(s.gameObject, "Text");
					s.onValueChanged.AddListener(_ => ui.OnValueChange_3dPosSlider(s));
				}
				Blanks.Add<Image>(go, "3d/SoundPosImage");
				Blanks.Set(ui, "m_3dOpionWindow", go.transform.Find("3d").gameObject);
				Blanks.Add<Button>(go, "3d/Reset3dPosition").onClick.AddListener(ui.OnPress_Reset3dPosition);
				var effective = Blanks.Add<Text>(go, "3d/Effective/Text");
				effective.transform.parent.gameObject.AddComponent<Button>().onClick.AddListener(() => ui.OnPress_3dEffective(effective));
				var one = Blanks.Add<Toggle>(Blanks.Add<ToggleGroup>(go, "Disp").gameObject, "1");
				one.isOn = true;
				one.onValueChanged.AddListener(_ => ui.OnValueChange_DispMode(one));
				Blanks.Set(ui, "m_dispModeToggleGroup", go.transform.Find("Disp").GetComponent<ToggleGroup>());
				var order = Blanks.Add<Text>(go, "SortOrder/Text");
				order.transform.parent.gameObject.AddComponent<Button>().onClick.AddListener(() => ui.OnPress_SortOrderChange(order));
				Blanks.Add<Button>(go, "AllStop").onClick.AddListener(ui.OnPress_AllStopButton);
				Blanks.Add<Button>(go, "VolumeOption").onClick.AddListener(ui.OnPress_VolumeOptionButton);
				Blanks.Add<Button>(go, "3dOption").onClick.AddListener(ui.OnPress_3dOptionButton);
				Blanks.Add<Button>(go, "Exit").onClick.AddListener(info.OnExitButtonClick);
			});
			// home shows its character with the class icon, a title for each shipped character and the four weapon slots,
			// and its background panel passes taps on
			Scene("home", null, roots =>
			{
				Blanks.Add<IconPool>(roots[1], "IconPool");
				var chara = Blanks.Add<HomeSceneCharacterController>(roots[2], "characterController");
				Blanks.Add<EventCharacterTapMotionController>(chara.gameObject, "backgroundPannel");
				var details = Blanks.Add<HomeSceneCharacterDetails>(chara.gameObject, "characterPanelController");
				var headers = new System.Collections.Generic.List<CharacterDetailsHeader>();
				foreach (string name in new[] { "Tohka", "Yuzuki" })
					headers.Add(new CharacterDetailsHeader { CharacterName = name, CharacterNameObject = Blanks.Child(details.gameObject, "Header" + name).gameObject });
				Blanks.Set(details, "detailHeaderList", headers);
				var panels = new System.Collections.Generic.List<WeaponPanelController>();
				for (int i = 0; i < 4; i++) panels.Add(Blanks.Add<WeaponPanelController>(details.gameObject, "Weapon" + i));
				Blanks.Set(details, "weaponPannelList", panels);
			});
			Scene("CharacterCustom", null, roots =>
			{
				var page = Blanks.Add<CUI_NewCharacterCustom_MenuWeapon>(roots[0], "WeaponPage");
				var items = (System.Collections.Generic.List<CUI_HaveWeaponItem>)Blanks.Field(page.GetType(), "m_ItemList").GetValue(page);
				for (int i = 0; i < 4; i++) items.Add(Blanks.Add<CUI_HaveWeaponItem>(page.gameObject, "Item" + i));
			});
			// data transfer: the button that makes the code from the two password fields, and the funds panel whose home
			// button goes home
			Scene("DataConvert", new[] { "CGameInfo_DataConvert+CUIFundagePanel" }, roots =>
				Blanks.Add<Button>(roots[0], "GenerateButton").onClick.AddListener(roots[0].GetComponent<CGameInfo_DataConvert>().OnGenerate));
			// the map editor: its info adds the controller once the HUD's scene is loaded; the field holds the main
			// camera and the floor, the HUD's scene its canvas with the folders, texts and buttons that the HUD finds by name
			Scene("Proto_GameField_MapEditor", new[] { "" }, roots =>
			{
				Blanks.Add<Camera>(roots[0], "Main Camera").gameObject.tag = "MainCamera";
				Blanks.Add<UnityEngine.EventSystems.EventSystem>(roots[0], "EventSystem");
				// the floor under the editor's grid (a cell a unit, centred as CUserMapInfo.initialMapData centres it), the
				// size of the default base map's grid, its top at the grid's height 0
				SIVectorXZ cells = CResourceManager.Instance.DB.GetBaseMapDef(CBaseMapDef.DefaultId).MapSize;
				var floor = Blanks.Add<BoxCollider>(roots[0], "Floor");
				floor.center = new Vector3(-0.5f, -0.5f, -0.5f);
				floor.size = new Vector3(cells.x, 1f, cells.z);
			});
			Scene("Proto_UI_MapEditor", new[] { "CUIMapEditorHud" }, roots =>
			{
				GameObject canvas = roots[0];
				canvas.name = "BaseCanvas";
				foreach (string list in new[] { "Category", "Object", "BaseMap" })
					Blanks.Child(Blanks.Add<ScrollRect>(canvas, "BottomColumn/Category_Folder_alpha/bg_Window/ScrollView_" + list).gameObject, "Content");
				foreach (string text in new[] { "BottomColumn/Category_Folder_alpha/txt_CategoryTitle", "BottomColumn/Category_Folder_alpha/txt_CategoryValue",
					"BottomColumn/Category_Folder_alpha/txt_BaseMapTitle", "CostColumn/txt_CostMax", "CostColumn/txt_CostValue",
					"Object_Info/txt_ObjName", "Object_Info/txt_ObjStat", "MapSelect/txt_MapNumber_Value" })
					Blanks.Add<Text>(canvas, text);
				foreach (string button in new[] { "btn_Home", "btn_MapRoll", "btn_MapPitch", "btn_ObjectControl/btn_ObjectSet", "btn_ObjectControl/btn_ObjectReturn",
					"btn_ObjectControl/btn_ObjectDelete", "btn_ObjectControl/btn_ObjectRotate", "btn_ObjectFolder", "btn_BaseMaptFolder", "btn_Capture",
					"BottomColumn/btn_Back", "BottomColumn/btn_BaseMapSet", "BottomColumn/btn_Close", "BottomColumn/Category_Folder_alpha/btn_WindowArrow_Left",
					"BottomColumn/Category_Folder_alpha/btn_WindowArrow_Right", "MapSelect/btn_NextMap", "MapSelect/btn_PrevMap", "MapSelect/btn_Set_On",
					"MapSelect/btn_Set_Off", "Basemap_Info/btn_OK", "Basemap_Info/btn_Cancel" })
					Blanks.Add<Button>(canvas, button);
				Blanks.Child(canvas, "FundagePanel");
			});
			// a field object's prefab holds its footprint grid beside it (one placeable cell), which the editor's map stamps
			Blanks.Shape<CFieldObject>(o =>
			{
				var grid = o.GetComponent<CFieldGrid>() ?? o.gameObject.AddComponent<CFieldGrid>();
				grid.SetGridCount(1, 1, true);
				var cell = SFieldGridElement.ValidEmptyElement;
				grid.FillAllGridElements(ref cell);
				Blanks.Set(o, "m_FieldGrid", grid);
			});
			Prefab("Prefabs/3DUI/AreaIndicator", new string[0], root => root.AddComponent<MeshRenderer>());
			// the move arrow: its mesh with its material, and the touch trigger whose release and long press the editor listens to
			Prefab("Prefabs/3DUI/ME_ObjMoveArrow", new[] { "CUIEventTrigger" }, root => root.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("ME_ObjMoveArrow")));
			foreach (string name in new[] { "Category", "Object", "Basemap" })
				Prefab("Prefabs/UI/MapEditor/Btn" + name, new string[0], root =>
				{
					root.AddComponent<RectTransform>();
					root.AddComponent<Button>();
					foreach (string text in new[] { "CategoryNameValue", "txt_CategoryNumberValue", "BaseMapNameValue" }) Blanks.Add<Text>(root, text);
					Blanks.Add<Image>(root, "icon_ObjectCategory");
				});
			// a weapon list's row holds its plates, each a weapon item (of no character custom menu), under the scroll that
			// the rule makes for m_ScrollEx
			Blanks.Shape<CUI_NCC_WeaponMenu>(m =>
			{
				if (Blanks.Field(m.GetType(), "m_ScrollEx").GetValue(m) != null) return;
				var row = Blanks.Add<CUI_NCC_ListItemParent>(m.gameObject, "ScrollEx/ScrollItemBase");
				var plates = new[] { 0, 1 }.Select(i => Blanks.Add<CUI_NCC_WeaponItem>(row.gameObject, "Plate" + i)).ToArray();
				foreach (var plate in plates) Blanks.Keep(plate, "m_MenuWeapon", "CustumeMeue");
				Blanks.Set(row, "m_Items", plates.Select(p => p.gameObject).ToArray());
			});
			// the decompose list's weapon icons come from the scene's icon pool
			Scene("WeaponDecompose", null, roots => Blanks.Add<IconPool>(roots[1], "IconPool"));
			// a scroll finds its ScrollRect above it
			Blanks.Shape<CScrollEx>(s => Viewed(s));
			Blanks.Shape<CInfiniteScrollEx>(s =>
			{
				Viewed(s);
				// a category tab strip (m_CategoryTabScrollEx) copies a simple item
				if (s.name == "CategoryTabScrollEx") Blanks.Add<CInfiniteScrollExSimpleItem>(s.gameObject, "ItemBase");
			});
		}

		// a list of the animation check's kind, on the screen's field, with the item it copies
		static void AnimCheckList(Component ui, string field)
		{
			var list = Blanks.Add<CUIItemList_CharaAnimCheck>(ui.gameObject, field.Substring(2));
			Blanks.Set(ui, field, list);
			Blanks.Set(list, "m_ItemPrefab", Blanks.Add<CUIListItem_CharaAnimCheck>(list.gameObject, "Item").gameObject);
		}

		// the scroll view that a scroll's content sits in
		static void Viewed(Component content)
		{
			if (content.GetComponentInParent<ScrollRect>() == null && content.transform.parent != null) content.transform.parent.gameObject.AddComponent<ScrollRect>();
		}
	}
}
