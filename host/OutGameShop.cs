// The table's shop windows beyond the home entries: the repair window that the upgrade room loads by path, the
// treasure key list's scroll with its row template, the item box's tab pages, the option and purchase history
// screens' controls.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameShop()
		{
			Prefab("Prefabs/UI/OutGame/WeaponRepairWindow", new[] { "WeaponRepairWindow" }, root => root.AddComponent<RectTransform>());
			// the row template is made after the rule's pass over the window, so its parts are set here
			Blanks.Shape<TreasureOpenKeySelectWin>(w =>
			{
				var list = Blanks.Add<TreasureOpenKeyListController>(ScrollView(w.gameObject, "List"), "Content");
				Blanks.SetIfNull(w, "keyListController", list);
				var node = Blanks.Add<TreasureOpenKeyListNode>(list.gameObject, "Item");
				foreach (string f in new[] { "m_TitleText", "m_CountText" }) Blanks.Set(node, f, Blanks.Add<Text>(node.gameObject, f));
				Blanks.Set(node, "m_ItemIcon", Blanks.Add<Image>(node.gameObject, "Icon"));
				Blanks.Set(node, "m_Button", Wire(Blanks.Add<Button>(node.gameObject, "Button"), "OnClickKeyNode", node));
				list.GetComponent<InfiniteScroll>().itemBase = (RectTransform)node.transform;
			});
			// the item box: a tab a kind of item, in the order of ETabTypes, each page its list of that kind; the icons its plates
			// show; the funds panel whose home button goes home, and which a sale refreshes
			Scene("ItemBox", new[] { "CGameInfo_NewItemBox", "CUI_NewItemBox+CUIFundagePanel", "IconPool" }, roots =>
			{
				var panel = roots[1].GetComponent<CUIFundagePanel>();
				var tabs = Blanks.Field(typeof(CUI_NewItemBox), "m_TabList").GetValue(roots[1].GetComponent<CUI_NewItemBox>()) as System.Collections.Generic.List<CUI_NewItemBox.CTab>;
				var pages = new[] { typeof(CUI_NewItemBoxWeapon), typeof(CUI_NewItemBoxCostume), typeof(CUI_NewItemBoxBaseMap), typeof(CUI_NewItemBoxMaterial), typeof(CUI_NewItemBoxBooster), typeof(CUI_NewItemBoxRadioChat) };
				foreach (CUI_NewItemBox.ETabTypes kind in System.Enum.GetValues(typeof(CUI_NewItemBox.ETabTypes)))
				{
					var tab = Tab<CUI_NewItemBox.CTab>(roots[1], "Tab" + kind);
					var list = tab.m_Page.AddComponent(pages[(int)kind]);
					pages[(int)kind].GetField("m_CUIFundagePanel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.SetValue(list, panel);
					tabs.Add(tab);
				}
				// the costume, map, material and chat pages' lists, enabled by the page once it holds its item view: a row of
				// two plates, whose button opens the plate's detail (the page's OnClick_OpenDetailWindow, whose sale refreshes the
				// list; the chat page's OnClick_Item)
				foreach (var (kind, plate) in new[] { (CUI_NewItemBox.ETabTypes.CLOTHES, typeof(CUI_NCC_CostumeItem)), (CUI_NewItemBox.ETabTypes.MAP, typeof(CUI_NCC_MyMapItem)),
					(CUI_NewItemBox.ETabTypes.MATERIAL, typeof(CUI_HaveBasicItem)), (CUI_NewItemBox.ETabTypes.RADIO_CHAT, typeof(CUI_HaveBasicItem)) })
				{
					var page = tabs[(int)kind].m_Page.GetComponent(pages[(int)kind]);
					string open = pages[(int)kind].GetMethod("OnClick_OpenDetailWindow") != null ? "OnClick_OpenDetailWindow" : "OnClick_Item";
					var scroll = Blanks.Add<CScrollEx>(ScrollView(page.gameObject, "Scroll"), "Content");
					scroll.enabled = false;
					var row = Blanks.Child(scroll.gameObject, "Item");
					for (int i = 0; i < 2; i++)
					{
						var item = Blanks.Child(row.gameObject, "Plate" + i).gameObject.AddComponent(plate);
						var button = Wire(item.gameObject, "Button", open, item);
						if (item is CUI_NCC_CostumeItem) Blanks.Set(item, "m_ThisButton", button);
					}
					Blanks.Set(scroll, "m_ScrollItemBase", (RectTransform)row);
					Blanks.Set(page, "m_ScrollEx", scroll);
				}
				// each page's category strip: its item passes itself to the page's OnClick_CategoryTab
				foreach (var tab in tabs)
				{
					var page = tab.m_Page.GetComponent<MonoBehaviour>();
					if (page.GetType().GetMethod("OnClick_CategoryTab") == null) continue;
					var item = Blanks.Add<CInfiniteScrollExSimpleItem>(Blanks.Add<CInfiniteScrollEx>(page.gameObject, "CategoryTabScrollEx").gameObject, "ItemBase");
					Wire(item.gameObject.AddComponent<Button>(), "OnClick_CategoryTab", item);
				}
			});
			// the options: a slider each for the sensitivity (in percent, up to twice, with its + and - buttons) and the
			// volumes, On and Off for each mute, wired as the scene's events: a change saves the config; the voice's test
			// button, and the back button
			Scene("Option", null, roots =>
			{
				var sensitivity = Blanks.Add<COption_Sentensitivity>(roots[1], "Sensitivity");
				OptionSlider(sensitivity, 200);
				Wire(sensitivity.gameObject, "IncreaseButton", "OnIncrease");
				Wire(sensitivity.gameObject, "DecreaseButton", "OnDecrease");
				foreach (COption_VolumeBase volume in new COption_VolumeBase[] { Blanks.Add<COption_VolumeBGM>(roots[1], "BGM"), Blanks.Add<COption_VolumeSE>(roots[1], "SE"), Blanks.Add<COption_VolumeVoice>(roots[1], "Voice") })
				{
					OptionSlider(volume, 100);
					OnOff(volume);
				}
				Wire(roots[1], "Voice/TestVoiceButton", "OnClickTestVoice");
				Wire(roots[1], "BackButton", "OnClicKBackButton");
			});
			// the purchase history's back button and its gold detail tab
			Scene("Purchase_history", null, roots =>
			{
				Wire(roots[1], "BackButton", "OnClicKBackButton");
				Wire(roots[1], "GoldDetaileTab", "OnClickGoldDetaileTab");
			});
			// the sale price's text under the part that the window shows or hides
			Blanks.Shape<CUI_CostumeDataWindow>(w => Blanks.SetIfNull(w, "m_SellPriceText", Blanks.Add<Text>(w.gameObject, "SellPrice/Text")));
		}

		static void OptionSlider(Component option, float max)
		{
			var slider = Blanks.Add<Slider>(option.gameObject, "Slider");
			slider.maxValue = max;
			Blanks.Set(option, "m_Slider", slider);
			var change = option.GetType().GetMethod("OnSentensitivityChange");
			slider.onValueChanged.AddListener(_ => change.Invoke(option, new object[] { slider }));
		}
	}
}
