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
			// a scroll controller measures the Mask above it
			Blanks.Shape<ShopGoldListPanel>(p => Blanks.SetIfNull(p, "listController", Blanks.Add<ShopGoldListController>(ScrollView(p.gameObject, "List"), "Content")));
			Blanks.Shape<RankRankingManager>(m => Blanks.SetIfNull(m, "listController", Blanks.Add<RankRankingEntryListController>(ScrollView(m.gameObject, "List"), "Content")));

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
					GameObject go = Blanks.Child(roots[1], "Tab" + kind).gameObject;
					var tab = new CUIPurchaseHistoryDetail.CTab { m_TabButton = Blanks.Add<Button>(go, "Button"), m_On = Blanks.Child(go, "On").gameObject, m_Off = Blanks.Child(go, "Off").gameObject, m_Page = Blanks.Child(go, "Page").gameObject };
					Blanks.Set(tab, "m_NoneItemText", Blanks.Child(go, "None").gameObject);
					Blanks.Set(tab, "m_Kind", kind);
					ScrollEx<CUIPurchaseHistoryDetailScrollExItemView, CUIPurchaseHistoryDetailItem>(tab.m_Page, "Scroll", detail, true).GetComponent<CUIPurchaseHistoryDetailScrollExItemView>().Kind = kind;
					tabs.Add(tab);
				}
			});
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
