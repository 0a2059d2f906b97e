using System.Linq;
using Pb;
using UnityEngine;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	// The item box's jobs as the user does them: typed presses from home
	public class ItemBoxJobTests : EngineTest
	{
		public override void Dispose()
		{
			HomeSceneManager.instance = null;
			base.Dispose();
		}

		[Fact]
		public void AWeaponRowsSellButton_OpensTheSellWindow_WhoseSaleSellsTheWeapon()
		{
			PastTheTutorial(",\"PBPlayerWeaponResp\":{\"Weapons\":[{\"Id\":101,\"WeaponId\":16777472,\"Level\":1},{\"Id\":102,\"WeaponId\":16777472,\"Level\":1}]}");
			using var server = new LocalGameServer(true);
			TitleToHome();
			foreach (string name in new[] { "SubMenu", "ItemBox", "ScrollEx/1/Plate0/SellActiveButton", "SellButton" }) Press(name);
			var confirm = Object.FindObjectOfType<CUIBuyWindowController>().GetCmnMessageWin();
			RunUntil(() => confirm.WindowState == AUIMessageWin.EWindowState.Opened);
			Press("ButtonSetB/OkButton");
			// the sale's answer leaves one of the two
			RunUntil(() => (User.GetWeaponData(101) == null) != (User.GetWeaponData(102) == null));
			Assert.Contains(new PBSellItem().CmdNo, Commands(server));
		}

		[Fact]
		public void TheGoldShopsShopRow_OpensTheWeaponList_WhoseRowsBuyButtonBuysAWeaponWithMedals()
		{
			PastTheTutorial(",\"Medal\":1200,\"GiftGold\":0,\"BuyGold\":0");
			using var server = new LocalGameServer(true);
			TitleToHome();
			// the shop's boost item, short of Gold, offers the gold shop
			foreach (string name in new[] { "SubMenu", "Shop", "TabBOOSTITEM/Button", "TabBOOSTITEM/Page/List/Content/0" }) Press(name);
			var shop = Object.FindObjectOfType<CUIShopManager>();
			RunUntil(() => Get<CUIShopProductDetailWin>(shop, "ProductDetailWin").WindowState == AUIMessageWin.EWindowState.Opened);
			Press("GoldButotn");
			var offer = Get<CUICmnMessageWin>(shop, "m_UICmnMsgWin");
			RunUntil(() => offer.WindowState == AUIMessageWin.EWindowState.Opened);
			Press("UICmnMsgWin/ButtonSetB/OkButton");
			foreach (string name in new[] { "ShopTopWindow/CategoryList/Shop", "SubCategoryList/Weapon", "WeaponListPanel/List/Content/0/Node/BuyButton" }) Press(name);
			var buy = Object.FindObjectOfType<ShopTopWindow>().GetComponentInChildren<ShopBuyController>(true);
			RunUntil(() => Get<CUIShopProductDetailWin>(buy, "detailWin").WindowState == AUIMessageWin.EWindowState.Opened);
			Press("MedalButton");
			var confirm = Get<CUICmnMessageWin>(buy, "m_UICmnMsgWin");
			RunUntil(() => confirm.WindowState == AUIMessageWin.EWindowState.Opened);
			Press("BuyController/UICmnMsgWin/ButtonSetB/OkButton");
			RunUntil(() => Commands(server).Contains(new PBShoppingItem().CmdNo));
		}
	}
}
