// The item box's rows as its scene wires them: a weapon plate's sell and repair buttons open the weapon page's sell
// window and repair confirm, a repaired plate's button receives the weapon. The shop's top window: its Shop row opens
// the sub categories (weapons, items, maps, and a back button), each a list panel whose rows' buy buttons pass the row
// to the panel.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class SceneTable
	{
		[Entries]
		static void OutGameItemBox()
		{
			// a weapon plate's sell button passes the plate to the page above it that sells (the item box's weapon page), its
			// repair button to the page's repair confirm, its repaired plate's button to the page's receipt (once: the blank rule
			// fills the plate again through its scroll)
			Blanks.Shape<CUI_NCC_WeaponItem>(p =>
			{
				if (Blanks.Field(p.GetType(), "m_SellActiveButton").GetValue(p) != null) return;
				Blanks.Set(p, "m_SellActiveButton", Wire(p.gameObject, "SellActiveButton", "OnClick_OpenSellWindow", p));
				Blanks.Set(p, "m_RepairStartButton", Wire(p.gameObject, "RepairStartButton", "OnClick_RepairConf", p));
				Wire(p.gameObject, "RepairAnim/RepairEndButton", "OnClick_GetRepairEndWeapon", p);
			});
			// the gold shop: the icon pool that the rows' weapon icons come from, the funds panel that a purchase refreshes, and
			// the list panels' buy: its detail window with a part for each kind of product, short of gold the scene's gold list
			Scene("Shop_gold", null, roots =>
			{
				Blanks.Add<IconPool>(roots[2], "IconPool");
				// the scene's home button is its game info's: the funds panel's stays hidden
				var funds = Blanks.Add<CUIFundagePanel>(roots[2], "FundagePanel");
				Blanks.Set(funds, "m_HomeButton", Blanks.Add<TemplateButtonController>(funds.gameObject, "HomeButton"));
				funds.transform.Find("HomeButton").gameObject.SetActive(false);
				var buy = Blanks.Add<ShopBuyController>(roots[2], "BuyController");
				Blanks.Set(buy, "goldBuyPanel", roots[1].GetComponent<ShopGoldListPanel>());
				ProductParts(Blanks.Child(buy.gameObject, "detailWin").gameObject, "Win", typeof(CUIShopProductDetailWeapon), typeof(CUIShopProductDetailMap), typeof(CUIShopProductDetailOther), typeof(CUIShopProductDetailChat), typeof(CUIShopProductDetailCostume));
			});
			// after the scene's build, which gives the top window its top rows and panels
			Blanks.Shape<ShopTopWindow>(top =>
			{
				var panels = Blanks.Field(typeof(ShopTopWindow), "shopPanelList").GetValue(top) as List<ShopTopWindow.ListPanelSet>;
				var list = Blanks.Field(typeof(ShopTopWindow), "categoryList").GetValue(top) as ShopCategoryList;
				if (panels == null || list == null || Blanks.Field(typeof(ShopTopWindow), "subCategoryList").GetValue(top) != null) return;
				(Blanks.Field(typeof(ShopCategoryList), "nodeList").GetValue(list) as List<ShopCategoryListNode>).Add(CategoryRow(list, ShopTopWindow.ShopCategory.Shop));
				var sub = Blanks.Add<ShopCategoryList>(top.gameObject, "SubCategoryList");
				Blanks.Set(top, "subCategoryList", sub);
				var rows = new List<ShopCategoryListNode>();
				var buy = top.GetComponentInChildren<ShopBuyController>(true);
				foreach (var (category, type, node) in new[] { (ShopTopWindow.ShopCategory.Weapon, EShopItemType.Weapon, typeof(ShopWeaponScrollNode)),
					(ShopTopWindow.ShopCategory.Item, EShopItemType.BoostItem, typeof(ShopItemScrollNode)), (ShopTopWindow.ShopCategory.Map, EShopItemType.BaseMap, typeof(ShopMapScrollNode)) })
				{
					rows.Add(CategoryRow(sub, category));
					var panel = Blanks.Add<ShopListPanel>(top.gameObject, category + "ListPanel");
					Blanks.Set(panel, "type", type);
					Blanks.Set(panel, "multiCount", 1);
					Blanks.Set(panel, "buyController", buy);
					var scroll = Blanks.Add<ShopMultiScrollController>(ScrollView(panel.gameObject, "List"), "Content");
					Blanks.Set(panel, "listController", scroll);
					var row = Blanks.Add<ShopMultiScrollNode>(scroll.gameObject, "Item");
					var cell = (AUIShopDataNodeBase)Blanks.Child(row.gameObject, "Node").gameObject.AddComponent(node);
					Blanks.Set(row, "setNodeList", new List<AUIShopDataNodeBase> { cell });
					Wire(cell.gameObject, "BuyButton", "OnClickBuyButton", cell);
					scroll.GetComponent<InfiniteScroll>().itemBase = (RectTransform)row.transform;
					panels.Add(new ShopTopWindow.ListPanelSet { category = category, ShopListPanel = panel });
					Blanks.Fill(panel.gameObject);
					panel.gameObject.SetActive(false);
				}
				Blanks.Set(sub, "nodeList", rows);
				Wire(sub.gameObject, "BackButton", "CloseSubCategory");
				Blanks.Fill(sub.gameObject);
			});
		}

		// a category row of a top window's list, passing itself to the window's OnClickShopTopCategory
		static ShopCategoryListNode CategoryRow(ShopCategoryList list, ShopTopWindow.ShopCategory category)
		{
			var n = Blanks.Add<ShopCategoryListNode>(list.gameObject, category.ToString());
			Blanks.Set(n, "nodeCategory", category);
			Wire(n.gameObject.AddComponent<Button>(), "OnClickShopTopCategory", n);
			Blanks.Fill(n.gameObject);
			return n;
		}
	}
}
